using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace DorriVel.Model.Report
{
    /// <summary>
    /// The members ExportCommand.AreaObjectsCreator, Smart Input and Smart Check use: where the
    /// area is, its id, and the values Smart Input wrote.
    /// </summary>
    public partial class AreaObject
    {
        /// <summary>The element id of the room or area, as an int.</summary>
        public int ID { get; set; }
        public Level Level { get; set; }
        /// <summary>Level elevation in Revit internal units (feet).</summary>
        public double Elevation { get; set; }
        public string LevelName { get; set; }
        /// <summary>Area in m², rounded to 3 places.</summary>
        public double RoomArea { get; set; }

        /// <summary>Values Smart Input wrote to the model in this run; null when it wrote none.</summary>
        public string UpdatedGFA_Definition { get; set; }
        public string UpdatedGFA_Concession_Definition { get; set; }
        public string UpdatedFunction_of_Area { get; set; }

        /// <summary>
        /// Shared parameter name → the property that holds its value. Smart Input and Smart Check
        /// read these properties, and the export of MainViewModel.CheckRules reads the same values under
        /// these parameter names.
        /// </summary>
        private static readonly Dictionary<string, string> PropertyOfParameter = new Dictionary<string, string>
        {
            ["BUD-GBP-GFA-GFA_Definition"] = nameof(GFA_Definition),
            ["BUD-GBP-GFA-GFA_Concession_Definition"] = nameof(GFA_Concession_Definition),
            ["BUD-GBP-GFA-GFA_Concession_2_Definition"] = nameof(GFA_Concession_2_Definition),
            ["BUD-GBP-GFA-Function_of_Area"] = nameof(Function_of_Area),
            ["BUD-GBP-GFA-AHU_Serving_Zone"] = nameof(Air_Handling_Unit_Serving_Zone),
            ["BUD-GBP-Common-Premises_ID"] = nameof(PremiseID)
        };

        /// <summary>
        /// The parameter names AreaObjectsCreator copies into an AreaObject.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return PropertyOfParameter.Keys.ToList();
        }

        /// <summary>
        /// Stores val as text (null stays null) in the property that holds parameter paramName;
        /// a name with no property leaves the object unchanged.
        /// </summary>
        public static AreaObject SetTheValueBasedOnAttributeName(AreaObject aobj, object val, string paramName)
        {
            if (PropertyOfParameter.TryGetValue(paramName, out var propertyName))
                typeof(AreaObject).GetProperty(propertyName).SetValue(aobj, val == null ? null : Convert.ToString(val, CultureInfo.InvariantCulture));
            return aobj;
        }
    }
}
