using Autodesk.Revit.DB;
using System;

namespace Phase2.Model
{
    /// <summary>
    /// Flat record of an element's details. RevitLinkInstanceId of 0 marks an element of the host
    /// document, which GetElement relies on.
    /// </summary>
    public class FamilyInstanceObj
    {
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public int Element_Id { get; set; }     
        public bool IsLinkedFamily { get; set; }
        public int Room_Id { get; set; }
        public int Level_Id { get; set; }
        public string LevelName { get; set; }
        public double Elevation { get; set; }
        /// <summary>
        /// SF_Zone of the element
        /// </summary>
        public string Obj_SF_Zone { get; set; } = string.Empty;

        /// <summary>
        /// SF_Zone of the FamilySymbol
        /// </summary>
        public string Doc_SF_Zone { get; set; } = string.Empty;

        /// <summary>
        /// Type property info
        /// </summary>
        public string ToiltetType { get; set; } = string.Empty;

        /// <summary>
        /// Type property info
        /// </summary>
        public double BenchWidth { get; set; } = 0;

        /// <summary>
        /// The room name where the family is placed
        /// </summary>
        public string RoomName { get; set; } = string.Empty;

        /// <summary>
        /// TYPE property
        /// </summary>
        public string Carpark_Carpark_Provision { get; set; } = string.Empty;

        public string PermiseLocation { get; set; } = string.Empty;

        /// <summary>
        /// TYPE property
        /// </summary>
        public string PremiseID { get; set; } = string.Empty;

        /// <summary>
        /// TYPE property
        /// </summary>
        public string MultiplexID { get; set; } = string.Empty;

        /// <summary>
        /// Symbol Id if this object is a FamilyInstance
        /// </summary>
        public int Symbol_Id { get; set; }
        /// <summary>
        /// Element Id of the linked geometry, If it is not linked geometry, the parameter will be 0
        /// </summary>
        public int RevitLinkInstanceId { get; set; }


      

        public FamilyInstanceObj()
        {

        }
    }
    public static class ExtensionforFamilyInstanceObj
    {
        /// <summary>
        /// Looks up Id in the host document when RevitLinkInstanceId is 0, otherwise in the
        /// document of that link instance. The obj argument is not read.
        /// </summary>
        public static Element GetElement(this FamilyInstanceObj obj, int Id, int RevitLinkInstanceId)
        {
            Element e;
            if (RevitLinkInstanceId != 0)
            {
                // Throws a NullReferenceException when the id is not a RevitLinkInstance or its
                // linked document is not loaded.
                var link = Core.Commands.BDExportCommand.doc.GetElement(new ElementId(RevitLinkInstanceId)) as RevitLinkInstance;
                e = link.GetLinkDocument().GetElement(new ElementId(Id));

                return e;
            }
            else
            {
                e = Core.Commands.BDExportCommand.doc.GetElement(new ElementId(Id));
                return e;
            }
        }
    }

    public class RvtLinkObj
    {
        public string Name { get; set; }
        public string SF_Zone { get; set; }
        public string SF_Category { get; set; }
        public ElementId Id { get; set; }
    }
}
