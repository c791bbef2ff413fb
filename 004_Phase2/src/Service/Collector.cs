/*
 * Gathers data from the active Revit document in BDExportCommand.doc and from its loaded linked
 * documents, and returns it as element lists or model objects for the export. Static lists cache
 * rooms, areas, filled regions, shared parameters and levels, and every read of RoomsAndAreas
 * queries all of them again. The family instance methods select instances by parking category or
 * by a name pattern, read named parameters into FamilyInstanceObj records, and give linked ones
 * the id of their link instance. The fixture method also copies a zone value onto the room objects
 * passed in. The global-parameter readers return 0.0 or an empty string when the parameter is
 * absent.
 */
using Autodesk.Revit.DB;
using Phase2.Model;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using Phase2.Core.Commands;
using System.Text.RegularExpressions;

namespace Phase2.Service
{
    /// <summary>
    /// Every member is static and reads BDExportCommand.doc, which must hold a document before the
    /// class is first used, because the static initializers below build collectors on it as soon as
    /// the type is first used.
    /// </summary>
    public class Collector
    {
        /// <summary>
        /// These initial values come from the host document alone, when the type is first used. The
        /// rooms list gets linked rooms only after GetRoomsAndAreas refills it.
        /// </summary>
        public static List<Element> RoomsFromRevitAndLinkedFiles { get; set; } = new FilteredElementCollector(BDExportCommand.doc).OfCategory(BuiltInCategory.OST_Rooms).WhereElementIsNotElementType().ToList();
        public static List<Element> AreasFromRevit { get; set; } = new FilteredElementCollector(BDExportCommand.doc).OfCategory(BuiltInCategory.OST_Areas).WhereElementIsNotElementType().ToList();
        public static List<Element> FilledRegionFromRevit { get; set; } = new FilteredElementCollector(BDExportCommand.doc).OfCategory((BuiltInCategory)(-2000190)).WhereElementIsNotElementType().ToList();
        public static List<Element> SharedParameters { get; set; } = new FilteredElementCollector(BDExportCommand.doc).OfClass(typeof(SharedParameterElement)).ToElements().ToList();
        public static List<Autodesk.Revit.DB.Level> LevelsFromRevit { get; set; } = new FilteredElementCollector(BDExportCommand.doc).OfCategory(BuiltInCategory.OST_Levels).WhereElementIsNotElementType().Cast<Autodesk.Revit.DB.Level>().ToList();
        /// <summary>
        /// Each read is not a cached value: it runs GetRoomsAndAreas, which queries the documents
        /// again and replaces all five static lists as a side effect.
        /// </summary>
        public static List<Element> RoomsAndAreas { get { return GetRoomsAndAreas(); } }

        /// <summary>
        /// Instances carry no state; all work is done through the static members.
        /// </summary>
        public Collector() { }

        /// <summary>
        /// This method extracts all the rooms, areas and filled regions present in the Revit file.
        /// </summary>
        private static List<Element> GetRoomsAndAreas()
        {
            // Every list is rebuilt from a new collector rather than appended to. Without this,
            // each read of RoomsAndAreas would add the linked rooms again on top of the previous
            // result.
            AreasFromRevit = new FilteredElementCollector(BDExportCommand.doc).OfCategory(BuiltInCategory.OST_Areas).WhereElementIsNotElementType().ToList(); // Collecting all the areas from Revit
            RoomsFromRevitAndLinkedFiles = new FilteredElementCollector(BDExportCommand.doc).OfCategory(BuiltInCategory.OST_Rooms).WhereElementIsNotElementType().ToList(); // Collecting all the rooms from Revit
            // Linked rooms keep their own document, so their ids are only unique within that
            // linked file and not within the host.
            RoomsFromRevitAndLinkedFiles.AddRange(RoomsinLinkedFiles()); // Fetching Rooms from Linked files and Adding to Rooms From Revit and Linked Files
            FilledRegionFromRevit = new FilteredElementCollector(BDExportCommand.doc).OfClass(typeof(FilledRegion)).ToList(); // Collecting all Filled Region from Revit
            // Shared parameters and levels are refreshed here too, but they are not part of the
            // returned list.
            SharedParameters = new FilteredElementCollector(BDExportCommand.doc).OfClass(typeof(SharedParameterElement)).ToElements().ToList(); // Collecting all Shared Parameters from Revit Elements
            LevelsFromRevit = new FilteredElementCollector(BDExportCommand.doc).OfCategory(BuiltInCategory.OST_Levels).WhereElementIsNotElementType().Cast<Autodesk.Revit.DB.Level>().ToList(); // Collecting all the Levels from the Revit
            // The result holds rooms (host first, then linked), then areas, then filled regions.
            // Callers that need one kind must filter by type or category.
            var AreaandRooms = new List<Element>();
            AreaandRooms.AddRange(RoomsFromRevitAndLinkedFiles);
            AreaandRooms.AddRange(AreasFromRevit);
            AreaandRooms.AddRange(FilledRegionFromRevit);
            return AreaandRooms;
        }

        /// <summary>
        /// Extracts Rooms from Linked files
        /// </summary>
        public static List<Element> RoomsinLinkedFiles()
        {
            // Link instances are taken from the host document only, so links nested inside linked
            // files are not visited.
            var linkedFiles = new FilteredElementCollector(BDExportCommand.doc).OfCategory(BuiltInCategory.OST_RvtLinks).WhereElementIsNotElementType().ToElements();
            var SpatialElements = new List<Element>();
            foreach (var linkedFile in linkedFiles.OfType<RevitLinkInstance>())
            {
                // GetLinkDocument gives null for a link that is not loaded, and such links are
                // skipped without error.
                var linkeddoc = linkedFile.GetLinkDocument();
                if (linkeddoc != null)
                {
                    // The collector is disposable, so the using block releases it after its rooms
                    // are copied. A linked file placed by several instances has its rooms added
                    // once per instance.
                    using (FilteredElementCollector collector = new FilteredElementCollector(linkeddoc).OfCategory(BuiltInCategory.OST_Rooms).WhereElementIsNotElementType())
                    {
                        foreach (var room in collector)
                        {
                            SpatialElements.Add(room);
                        }
                    }
                }

            }
            return SpatialElements;
        }
        /// <summary>
        /// Gets the names of the GFA definitions.
        /// </summary>
        public static List<string> GetNamesofGFADefiniations()
        {
            // A new list is built on every call, so a caller may change its copy without affecting
            // others. Entries keep this written order, which is not sorted by their leading codes,
            // and the text must be matched exactly by any code that compares against it.
            return new List<string> {
                "01 carpark and loading/unloading areas that are 100% disregarded (to be reviewed)",
"01 carpark and loading/unloading areas that are 50% disregarded (to be reviewed)",
"01 driveway/carpark ancillary areas that are disregarded on pro rata (to be reviewed)",
"02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc.",
"02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc.",
"02.3 A/C plant room",
"02.3 AHU room",
"02.3 other Non-mandatory/non-essential plant rooms disregarded under B(P)R 23(3)(b)",
"05 Balcony",
"05 Covered area underneath Balcony",
"06 Wider common corridor and lift lobby for residential buildings",
"07 Communal sky garden (non-greenery area)",
"07 Communal sky garden (greenery area)",
"09 Acoustic fin",
"10 Wing wall, wind catcher and funnel",
"11 Non-structural prefabricated external wall",
"12 Utility platform",
"12 Covered area underneath Utility Platform",
"13 Noise barrier",
"14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving domestic)",
"14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving non-domestic)",
"14 Caretakers' Quarters",
"14 Owners' Corporation Office",
"15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities",
"16 Covered landscaped and play area",
"17 Horizontal screen/covered walkway subject to 10% overall cap",
"17 Horizontal screen/covered walkway with the provision of greenery not subject to 10% overall cap",
"17 Trellis - Private",
"17 Trellis - Common",
"18 Larger lift shaft - Domestic",
"19 Chimney shaft",
"20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room",
"21 Pipe duct, air duct for mandatory feature or essential plant room",
"22 Pipe duct, air duct for non-mandatory or non-essential plant room",
"23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels",
"26 Void in duplex domestic flat",
"26 Void in house",
"27 Sunshade and reflector",
"28 A/C platform in combined Balcony and/or UP",
"29 Other projection not covered in paragraph 3(b) and (c) of PNAP APP-19",
"30 Refuge floor including refuge floor cum sky garden",
"31 Covered area under large projecting/overhanging feature",
"33 Party structure and common staircase",
"34 Horizontal area of staircase, lift shaft and vertical duct solely serving floor accepted as not being accountable for GFA",
"36 Covered set back area",
"A1 Other GFA concession of BD subject to 10% cap",
"A2 Other GFA concession of BD not subject to 10% cap",
"37 Dedication or surrendered area for use as public passage at G/F with bonus",
"37 Dedication for use as public passage at other floor levels with bonus",
"38 MiC floor area - 10% concession",
"24 High headroom/void in shopping arcade",
"08 Communal podium garden for non-residential buildings (greenery area)",
"08 Communal podium garden for non-residential buildings (non-greenery area)",
"18 Larger lift shaft - Office"
                };
        }

        /// <summary>
        /// Reads the numeric global parameter value.
        /// </summary>
        public static double ReadNumericalGlobalParameterValue(Document doc, string parameterName)
        {
            // An unknown name gives an id that resolves to no element, so the as-cast yields null
            // and the method returns 0.0.
            var globalParameterId = GlobalParametersManager.FindByName(doc, parameterName);
            var globalParameter = doc.GetElement(globalParameterId) as GlobalParameter;
            if (globalParameter == null)
                return 0.0;

            var parameterDefinition = globalParameter.GetDefinition();
            if (parameterDefinition == null)
                return 0.0;

            var parameterValue = globalParameter.GetValue();

            // The parameter must hold a double. Any other value type makes the as-cast null, and
            // reading Value then throws a NullReferenceException. The number is returned in
            // Revit's internal units.
            return (parameterValue as DoubleParameterValue).Value;
        }

        /// <summary>
        /// Reads the string global parameter value.
        /// </summary>
        public static string ReadStringGlobalParameterValue(Document doc, string parameterName)
        {
            // This follows the same lookup as the numeric reader, but the missing-parameter result
            // is an empty string.
            var globalParameterId = GlobalParametersManager.FindByName(doc, parameterName);
            var globalParameter = doc.GetElement(globalParameterId) as GlobalParameter;
            if (globalParameter == null)
                return "";

            var parameterDefinition = globalParameter.GetDefinition();
            if (parameterDefinition == null)
                return "";

            var parameterValue = globalParameter.GetValue();

            // The parameter must hold a string value. Otherwise the as-cast gives null and reading
            // Value throws.
            return (parameterValue as StringParameterValue).Value; // fetches string value
        }    

        /// <summary>
        /// Gets the loadable families(eg:Toiletfixture,Softscape,Parking,Lift) from revit file.
        /// </summary>
        public static List<FamilySymbol> GetLoadableFamilies(Document doc)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // The query runs on BDExportCommand.doc. It keeps only family types whose family can
            // be opened for editing, so types of non-editable families are left out.
            return new FilteredElementCollector(BDExportCommand.doc).OfClass(typeof(FamilySymbol)).WhereElementIsElementType().Cast<FamilySymbol>().Where(symbol => symbol.Family.IsEditable).ToList();
        }

        /// <summary>
        /// Gets the count of familyinstance from revit file.
        /// </summary>
        public static double GetTheCountOfFamilyinstance(string familyName, Document doc)
        {
            // Both filters apply, so only placed instances in the parking category are counted,
            // whatever their family.
            var familyInstances = new FilteredElementCollector(doc)
                     .OfClass(typeof(FamilyInstance))
                     .OfCategory(BuiltInCategory.OST_Parking)
                     .WhereElementIsNotElementType()
                     .ToElements();
            int count = 0;
            foreach (FamilyInstance fi in familyInstances)
            {
                // The comparison is exact and case-sensitive. For example, "Parking" does not
                // count instances of a family named "parking".
                if (fi.Symbol.Family.Name == familyName)
                {
                    count++;
                }

            }
            // The integer count is widened to double. For example, three matches give 3.0.
            return count;
        }

        /// <summary>
        /// Gets the parking familyinstances from revit file and its linked files.
        /// </summary>
        public static List<FamilyInstanceObj> GetParkingFamilyinstance(Document doc)
        {
            // Host instances are added first, then each loaded link's instances in collector
            // order.
            var FamilyInstanceObjList = new List<FamilyInstanceObj>();

            var familyInstances = new FilteredElementCollector(doc)
                     .OfClass(typeof(FamilyInstance))
                     .OfCategory(BuiltInCategory.OST_Parking)
                     .WhereElementIsNotElementType().Cast<FamilyInstance>();
            foreach (FamilyInstance fi in familyInstances)
            {
                    // The false flag and null link mark the record as belonging to the host
                    // document.
                    FamilyInstanceObjList.Add(CreateParkingObj(fi, false, null));
            }

          // Every link instance is visited, so a file linked twice contributes its parking
          // instances twice, each time with a different link instance id.
          var  RevitLinkInstances = new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>();
            foreach (RevitLinkInstance revitLinkInstance in RevitLinkInstances)
            {
                var linkedDocument = revitLinkInstance.GetLinkDocument();
                // Unloaded links have no document and are skipped.
                if (linkedDocument == null) continue;
                var linkedInstances = new FilteredElementCollector(linkedDocument)
                     .OfClass(typeof(FamilyInstance))
                     .OfCategory(BuiltInCategory.OST_Parking)
                     .WhereElementIsNotElementType().Cast<FamilyInstance>();
                foreach (FamilyInstance fi in linkedInstances)
                {
                    // The link instance is passed in because an element id from a linked file is
                    // meaningful only together with the link that holds it.
                    FamilyInstanceObjList.Add(CreateParkingObj(fi, true, revitLinkInstance));
                }
            }
            return FamilyInstanceObjList;
        }

        private static FamilyInstanceObj CreateParkingObj(FamilyInstance instance, bool isLinked, RevitLinkInstance linkInstance = null)
        {
            FamilyInstanceObj fi = new FamilyInstanceObj();
            fi.Name = instance.Name;
            fi.FamilyName = instance.Symbol.Family?.Name;
            // These ids are local to the document that owns the instance. For a linked instance
            // they refer to the linked file, not the host.
            fi.Element_Id = instance.Id.IntegerValue;
            fi.Level_Id = instance.LevelId.IntegerValue;
            // The level is resolved in the instance's own document, so linked instances get the
            // level name from their linked file. A missing level gives null.
            fi.LevelName = instance.Document.GetElement(instance.LevelId)?.Name;
            fi.Symbol_Id = instance.Symbol.Id.IntegerValue;
            // LookupParameter returns null when the instance lacks the parameter, so each of these
            // fields is then null rather than an error.
            fi.Carpark_Carpark_Provision = instance.LookupParameter("BUD-GBP-Carpark-Carpark_Provision")?.AsString();            
            fi.PermiseLocation = instance.LookupParameter("BUD-GBP-Common-Premises_Location")?.AsString();
            fi.PremiseID = instance.LookupParameter("BUD-GBP-Common-Premises_ID")?.AsString();
            fi.MultiplexID = instance.LookupParameter("BUD-GBP-Common-Multiplex_ID")?.AsString();
            fi.IsLinkedFamily = isLinked;
            // The link id is set only for linked records with a link instance. Host records keep
            // the model's default.
            if (isLinked && linkInstance != null) fi.RevitLinkInstanceId = linkInstance.Id.IntegerValue;
            return fi;
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        public static Element GetElement(int id)
        {
            // The id is resolved in the host document only. An id from a linked file therefore
            // finds an unrelated element or none, and no element gives null.
            var elementid = new ElementId(id);
            var element = BDExportCommand.doc.GetElement(elementid);
            return element;
        }

        /// <summary>
        /// Gets the all the familyinstaces(as FamilyInstanceObj model).
        /// </summary>
        public static List<FamilyInstanceObj> GetFamilyInstancesObjs(List<string> FamilyNames, List<AreaObject> rooms)
        {
            var FamilyInstanceObjList = new List<FamilyInstanceObj>();
            // Linked documents are scanned first, and the host document follows after this loop.
            foreach (var item in new FilteredElementCollector(BDExportCommand.doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>())
            {
                var linkeddoc = item.GetLinkDocument();
                if (linkeddoc != null)
                {
                    var FamilyInstances = new FilteredElementCollector(linkeddoc).OfClass(typeof(FamilyInstance)).WhereElementIsNotElementType().Cast<FamilyInstance>().ToList();
                    var Myfamilyinstance = new List<FamilyInstance>();
                    foreach (var familyInstance in FamilyInstances)
                    {
                        foreach (var name in FamilyNames)
                        {
                            string pattern = "";
                            // A name with three or more hyphen-separated parts keeps its first
                            // hyphen and allows any text before the third part. For example,
                            // "WC-Pan-Std" becomes "^.*(?i)WC-Pan.*(?i)Std.*$". Parts after the
                            // third are ignored, so "A-B-C-D" matches like "A-B-C".
                            var splittedfam = name.Split('-');
                            if (splittedfam.Length > 2)
                            {
                                pattern = "^.*(?i)" + splittedfam[0] + "-" + splittedfam[1] + ".*(?i)" + splittedfam[2] + ".*$";
                            }
                            else
                            {
                                // A name with fewer than three parts becomes a case-insensitive
                                // "contains" test. The name is placed into the pattern unescaped,
                                // so regex characters in it act as syntax.
                                pattern = "^.*(?i)" + name + ".*$";
                            }

                            // The inner loop does not stop at the first match, so an instance is
                            // added once for each name it matches. It then produces that many
                            // records.
                            if (Regex.IsMatch(familyInstance.Symbol.FamilyName, pattern))
                            {
                                Myfamilyinstance.Add(familyInstance);
                            }
                        }
                    }
                    foreach (var _familyInstance in Myfamilyinstance)
                    {
                        // Without a room, every room-based field is null or 0. RoomName keeps the
                        // text before the first place the room number appears in the room's name;
                        // for example, name "Toilet 12" with number "12" gives "Toilet " with its
                        // trailing space. The room's name must contain its number, since IndexOf
                        // would return -1 and Substring would throw.
                        var familyInstanceObj = new FamilyInstanceObj
                        {
                            Name = _familyInstance.Name,
                            LevelName = _familyInstance.Room?.Level?.Name,
                            FamilyName = _familyInstance.Symbol.Family?.Name,
                            Element_Id = _familyInstance.Id.IntegerValue,
                            Room_Id = _familyInstance.Room?.Id?.IntegerValue ?? default,
                            Level_Id = _familyInstance.Room?.Level?.Id?.IntegerValue ?? default,
                            Symbol_Id = _familyInstance.Symbol.Id.IntegerValue,
                            IsLinkedFamily = true,
                            RevitLinkInstanceId = item.Id.IntegerValue,
                            Doc_SF_Zone = item?.LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString(),
                            RoomName = _familyInstance?.Room?.Name.Substring(0, _familyInstance.Room.Name.IndexOf(_familyInstance.Room.Number)),
                            PermiseLocation = _familyInstance?.Room?.LookupParameter("BUD-GBP-Common-Premises_Location")?.AsString(),
                            PremiseID = _familyInstance?.Room?.LookupParameter("BUD-GBP-Common-Premises_ID")?.AsString(),
                            MultiplexID = _familyInstance?.Room?.LookupParameter("BUD-GBP-Common-Multiplex_ID")?.AsString(),
                            Elevation = _familyInstance?.Room?.Level?.Elevation ?? default,
                        };
                        // The update runs once per linked record. Every room whose element shares
                        // a document title with the document reached by GetElement for this record
                        // receives the link's zone, and later records overwrite earlier ones.
                        var UpdatedRooms = rooms.Where(r => r.Element.Document.Title == familyInstanceObj.GetElement(familyInstanceObj.Element_Id, familyInstanceObj.RevitLinkInstanceId).Document.Title).ToList();
                        foreach (var r in UpdatedRooms)
                        {
                            r.Doc_SF_Zone = familyInstanceObj.Doc_SF_Zone;
                        }
                        // The width is read from the family type, not the instance, and stays in
                        // Revit's internal units. Records whose type lacks the parameter keep the
                        // model's default.
                        if (_familyInstance?.Symbol?.LookupParameter("Total Width") != null)
                        {
                            familyInstanceObj.BenchWidth = _familyInstance.Symbol.LookupParameter("Total Width").AsDouble();
                        }
                        // Obj_SF_Zone is the zone of the room that holds the fixture, while
                        // Doc_SF_Zone is the zone of the whole document or link.
                        familyInstanceObj.Obj_SF_Zone = _familyInstance?.Room?.LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString();
                        familyInstanceObj.ToiltetType = _familyInstance?.Room?.LookupParameter("BUD-GBP-SanFit-Toilet_Type")?.AsString();
                        FamilyInstanceObjList.Add(familyInstanceObj);
                    }
                }
            }
            // Host instances go through the same name matching as linked ones, with the same
            // duplicate rule.
            var MyfamilyInstanceFromRevit = new FilteredElementCollector(BDExportCommand.doc).OfClass(typeof(FamilyInstance)).WhereElementIsNotElementType().Cast<FamilyInstance>().ToList();
            var Myfamilyinstance1 = new List<FamilyInstance>();
            foreach (var _familyInstance1 in MyfamilyInstanceFromRevit) {
                foreach (var name in FamilyNames)
                {
                    string pattern = "";
                    var splittedfam = name.Split('-');
                    if (splittedfam.Length > 2)
                    {
                        pattern = "^.*(?i)" + splittedfam[0] + "-" + splittedfam[1] + ".*(?i)" + splittedfam[2] + ".*$";
                    }
                    else
                    {
                        pattern = "^.*(?i)" + name + ".*$";
                    }

                    if (Regex.IsMatch(_familyInstance1.Symbol.FamilyName, pattern))
                    {
                        Myfamilyinstance1.Add(_familyInstance1);
                    }
                }
            }

            // In the host loop Doc_SF_Zone always comes from the same project information
            // parameter, so updating the rooms once with the first record gives every later record
            // the same result. The flag makes sure the update runs only once.
            bool flag = false;
            foreach (var _familyInstance in Myfamilyinstance1)
            {
                var familyInstanceObj = new FamilyInstanceObj
                {
                    Name = _familyInstance.Name,
                    LevelName = _familyInstance.Room?.Level?.Name,
                    FamilyName = _familyInstance.Symbol.Family?.Name,
                    Element_Id = _familyInstance.Id.IntegerValue,
                    Room_Id = _familyInstance.Room?.Id?.IntegerValue ?? default,
                    Level_Id = _familyInstance.Room?.Level?.Id?.IntegerValue ?? default,
                    Symbol_Id = _familyInstance.Symbol.Id.IntegerValue,
                    RoomName = _familyInstance.Room?.Name.Substring(0, _familyInstance.Room.Name.IndexOf(_familyInstance.Room.Number)),
                    PermiseLocation = _familyInstance?.Room?.LookupParameter("BUD-GBP-Common-Premises_Location")?.AsString(),
                    PremiseID = _familyInstance?.Room?.LookupParameter("BUD-GBP-Common-Premises_ID")?.AsString(),
                    MultiplexID = _familyInstance?.Room?.LookupParameter("BUD-GBP-Common-Multiplex_ID")?.AsString(),
                    Elevation = _familyInstance?.Room?.Level?.Elevation ?? default,
                    Doc_SF_Zone = BDExportCommand.doc.ProjectInformation.LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString() 

                };
                // The zone is the host project's own value, not one read from a link instance.
                familyInstanceObj.Doc_SF_Zone = BDExportCommand.doc.ProjectInformation.LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString();
                if (flag==false)
                {
                    var UpdatedRooms = rooms.Where(r => r.Element.Document.Title == familyInstanceObj.GetElement(familyInstanceObj.Element_Id, familyInstanceObj.RevitLinkInstanceId).Document.Title).ToList();
                    foreach (var r in UpdatedRooms)
                    {
                        r.Doc_SF_Zone = familyInstanceObj.Doc_SF_Zone;
                    }
                    flag = true;
                }
                familyInstanceObj.Obj_SF_Zone = _familyInstance?.Room?.LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString();
                if (_familyInstance?.Symbol?.LookupParameter("Total Width") != null)
                {
                    familyInstanceObj.BenchWidth = _familyInstance.Symbol.LookupParameter("Total Width").AsDouble();
                }
                // Host records do not set RevitLinkInstanceId, so that field keeps the model's
                // default.
                familyInstanceObj.IsLinkedFamily = false;
                familyInstanceObj.ToiltetType = _familyInstance?.Room?.LookupParameter("BUD-GBP-SanFit-Toilet_Type")?.AsString();
                FamilyInstanceObjList.Add(familyInstanceObj);
            }
            return FamilyInstanceObjList;
        }

        /// <summary>
        /// Gets the item linkfile type (as RvtLinkObj model).
        /// </summary>
        public static List<RvtLinkObj> GetRvtLinkObjs(Document doc)
        {
            // No element-type filter is applied here, so the collector may also return link types.
            // The as-cast below keeps only link instances.
            var fec = new FilteredElementCollector(doc);
            var rvtLinkCollectionList = new List<RvtLinkObj>();
            var linkedFiles = fec.OfCategory(BuiltInCategory.OST_RvtLinks).ToElements();
            foreach (var linkedFile in linkedFiles)
            {
                // Unloaded links are still listed, because the linked document is fetched but not
                // used to filter the result.
                var rvtLink = linkedFile as RevitLinkInstance;
                if (rvtLink != null)
                {
                    var rvtDoc = rvtLink.GetLinkDocument();
                    var rvtlink = new RvtLinkObj();
                    // The zone is read from the link instance, so two instances of the same file
                    // can carry different zones. A missing parameter gives null.
                    rvtlink.SF_Zone = linkedFile.LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString();
                    rvtlink.Name = linkedFile.Name;
                    rvtlink.Id = linkedFile.Id;
                    rvtLinkCollectionList.Add(rvtlink);
                }
            }
            return rvtLinkCollectionList;
        }
    }
}
