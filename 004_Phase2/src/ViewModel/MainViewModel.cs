/*
 * Turns the Revit rooms, areas and filled regions held by Collector into AreaObject records, and
 * one variant also writes areas, levels and global parameters as JSON files next to a given path.
 * Each element with a zero ROOM_AREA is skipped; for the rest, the code resolves a level, converts
 * the area to metres, trims long elevation fractions and copies the matching shared parameters by
 * their storage type. AreaObjectsCreator and AreaObjectsCreatorForRevit2020 build objects in
 * memory, while AreaObjectsCreator1 writes three files, each replaced on every run.
 * AddingNameForRange gives a workbook-level name to a block of worksheet cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Phase2.Model.Parameters;
using System.Text.RegularExpressions;
using Phase2.Model.Report;
using Phase2.Model.Calculation;
using Phase2.Service;

using Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using System.IO;

using Autodesk.Revit.DB;
using Phase2.Core.Commands;
using Newtonsoft.Json.Linq;
using Autodesk.Revit.DB.Architecture;

namespace Phase2.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        #region One time run function to create the .json file for areas and levels

        /// <summary>
        /// Builds one AreaObject per element in Collector.RoomsAndAreas, copying name, area, level
        /// and the shared parameters listed by AreaObject.ParameterNames into it.
        /// </summary>
        public List<AreaObject> AreaObjectsCreator()
        {
            var areaObjectList = new List<AreaObject>();
            var sharedParameters = new List<Autodesk.Revit.DB.Parameter>();
            foreach (var area in Collector.RoomsAndAreas)
            {
                sharedParameters = new List<Autodesk.Revit.DB.Parameter>();

                //// Process the element
                if (area.get_Parameter(BuiltInParameter.ROOM_AREA)?.AsDouble() == 0)
                {
                    // An element without a ROOM_AREA parameter gives null, and null == 0 is false,
                    // so such elements, for example filled regions, are kept rather than skipped
                    // here.
                    continue;
                }
                var areaObject = new AreaObject();
                areaObject.Element = area;
                // Rooms and areas take their level straight from LevelId; a missing level leaves
                // Elevation at 0 and LevelName empty.
                if (area is Room || area is Autodesk.Revit.DB.Area)
                {
                    // likely have non-null parameters
                    areaObject.Name = area.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString();
                    // ROOM_AREA is read in square feet and converted; this branch assumes the
                    // parameter exists because only room and area types reach it.
                    areaObject.RoomArea = UnitConversion.SqFeettom(area.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble());
                    var levelId = area.LevelId;
                    var level = area.Document.GetElement(levelId) as Autodesk.Revit.DB.Level;
                    areaObject.Level = level;
                    areaObject.Elevation = level?.Elevation ?? 0;
                    areaObject.LevelName = level?.Name ?? string.Empty;
                }
                else if (area is FilledRegion region)
                {
                    // Filled regions have no LevelId of their own, so the level comes from the
                    // GenLevel of the view that owns the region.
                    areaObject.Name = region.Name;
                    areaObject.RoomArea = UnitConversion.SqFeettom(area.get_Parameter(BuiltInParameter.HOST_AREA_COMPUTED).AsDouble());
                    var view = area.Document.GetElement(region.OwnerViewId) as Autodesk.Revit.DB.View;
                    var levelId = view?.GenLevel?.Id;
                    // An invalid or missing GenLevel id gives a null level, which gives elevation
                    // 0 and an empty level name below.
                    var level = (levelId != null && levelId != ElementId.InvalidElementId) ? area.Document.GetElement(levelId) as Autodesk.Revit.DB.Level : null;
                    areaObject.Level = level;
                    areaObject.Elevation = level?.Elevation ?? 0;
                    areaObject.LevelName = level?.Name ?? string.Empty;
                }

                // Check if elevation string is like decimal(double) and it has more than 6 decimals drop its last two decimals
                Regex decNumberRx = new Regex(@"^\-?[0-9]+(?:\.[0-9]+)?$");
                // Applies only to plain decimal text: exponent forms such as "1E-07" fail the
                // regex, and a culture whose decimal separator is not a period fails the Contains
                // check, so those values stay unchanged.
                if (areaObject.Elevation.ToString().Contains(".") && decNumberRx.IsMatch(areaObject.Elevation.ToString()))
                {
                    string level = areaObject.Elevation.ToString();
                    string[] s = level.Split('.');
                    int decimalplace = s[1].Length;
                    if (decimalplace > 6)
                    {
                        // Drops the last two fraction digits without rounding: 12.123456789 has 9
                        // digits, Substring(0, 7) keeps "1234567", giving 12.1234567; a value with
                        // 6 digits or fewer is left alone.
                        level = s[0] + "." + s[1].Substring(0, decimalplace - 2);
                        areaObject.Elevation = Double.Parse(level);
                    }
                }
                #region Shared Parameters
                // Id is the element's integer id, so records can be matched back to the Revit
                // element.
                areaObject.Id = area.Id.IntegerValue;

                // Get shared parameters
                sharedParameters = area.Parameters.Cast<Autodesk.Revit.DB.Parameter>().Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();




                // Only parameters whose definition name appears in AreaObject.ParameterNames reach
                // this loop, and each is copied by name through SetTheValueBasedOnAttributeName.
                foreach (var parameter in sharedParameters)
                {
                    if (parameter != null)
                    {
                        switch (parameter.StorageType)
                        {
                            case StorageType.Integer:
                                // Yes/no parameters are stored as integers, so they are passed as
                                // their display text instead of 0 or 1 when the text reads Yes or
                                // No or the data type is the yes/no spec.
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes" || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsValueString(), parameter.Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsInteger(), parameter.Definition.Name);
                                }
                                break;

                            case StorageType.Double:
                                AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsDouble(), parameter.Definition.Name);
                                break;

                            case StorageType.String:
                                AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsString(), parameter.Definition.Name);
                                break;

                            case StorageType.ElementId:
                                var paramElementId = parameter.AsElementId();
                                // An id of -1 is the invalid element id, meaning the parameter
                                // points at nothing; in that case no value is set.
                                if (paramElementId.IntegerValue != -1)
                                {
                                    var paramElement = area.Document.GetElement(paramElementId);
                                    // For element references, the name of the referenced element
                                    // is stored, not its id.
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, paramElement.Name, parameter.Definition.Name);
                                }
                                break;
                        }
                    }
                }
                #endregion
                // Only elements that passed the zero-area check reach this point.
                areaObjectList.Add(areaObject);
            }
            return areaObjectList;
        }
        /// <summary>
        /// Writes areas.json, levels.json and globals.json into the folder of name1, replacing any
        /// earlier files, in that order.
        /// </summary>
        public List<AreaObject> AreaObjectsCreator1(String name1)
        {
            // The files go into the directory that holds name1, not into name1 itself.
            string projectPath = Path.GetDirectoryName(name1);

            var areaObjectList = new List<AreaObject>();
            var sharedParameters = new List<Autodesk.Revit.DB.Parameter>();

            var sharedParametersForLevels = new List<Autodesk.Revit.DB.Level>();
            var levelIndexList = new List<System.Int32>();
            // FileMode.Create truncates an existing areas.json, so each run writes a fresh array.
            FileStream areaFile = new FileStream(projectPath + @"/areas.json", FileMode.Create);
            StreamWriter sw = new StreamWriter(areaFile);
            JArray jarray = new JArray();

            foreach (var area in Collector.RoomsAndAreas)
            {
                JObject schemaValues = new JObject();
                sharedParameters = new List<Autodesk.Revit.DB.Parameter>();
                //// Process the element
                if (area.get_Parameter(BuiltInParameter.ROOM_AREA)?.AsDouble() == 0)
                {
                    continue;
                }
                var areaObject = new AreaObject();

                // likely have non-null parameters
                areaObject.Level = area.Document.GetElement(area.LevelId) as Autodesk.Revit.DB.Level;
                // Unlike the other builders, the level always comes from LevelId, so filled
                // regions, which have no LevelId, get elevation 0 and an empty level name.
                areaObject.Elevation = areaObject.Level?.Elevation ?? 0;
                areaObject.LevelName = areaObject.Level?.Name ?? string.Empty;
                // Check if elevation string is like decimal(double) and it has more than 6 decimals drop its last two decimals
                Regex decNumberRx = new Regex(@"^\-?[0-9]+(?:\.[0-9]+)?$");
                // Same trimming as in AreaObjectsCreator: a plain decimal with more than six
                // fraction digits loses its last two digits.
                if (areaObject.Elevation.ToString().Contains(".") && decNumberRx.IsMatch(areaObject.Elevation.ToString()))
                {
                    string level = areaObject.Elevation.ToString();
                    string[] s = level.Split('.');
                    int decimalplace = s[1].Length;
                    if (decimalplace > 6)
                    {
                        level = s[0] + "." + s[1].Substring(0, decimalplace - 2);
                        areaObject.Elevation = Double.Parse(level);
                    }
                }
                areaObject.LevelName = areaObject.Level?.Name ?? string.Empty;
                areaObject.Name = area.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString();
                // Falls back to HOST_AREA_COMPUTED when ROOM_AREA is missing, so filled regions
                // also get an area value here.
                areaObject.RoomArea = UnitConversion.SqFeettom((area.get_Parameter(BuiltInParameter.ROOM_AREA) ?? area.get_Parameter(BuiltInParameter.HOST_AREA_COMPUTED)).AsDouble());

                // These fixed keys are added first, so a shared parameter with the same name is
                // skipped later by the ContainsKey check.
                schemaValues.Add(new JProperty("Elevation", areaObject.Elevation));
                schemaValues.Add(new JProperty("LevelName", areaObject.LevelName));
                schemaValues.Add(new JProperty("Name", areaObject.Name));
                schemaValues.Add(new JProperty("RoomArea", areaObject.RoomArea));
                // ID is the element id; levelIndex is the level id as an integer, and it matches
                // the levelIndex written for each level in levels.json, which links the two files.
                schemaValues.Add(new JProperty("ID", area.Id.IntegerValue));

                //Adding leveIndex value in JSON under areas
                schemaValues.Add(new JProperty("levelIndex", int.Parse(area.LevelId.ToString())));
                // GUID is null in the JSON when the element has no IfcGUID parameter.
                schemaValues.Add(new JProperty("GUID", area.LookupParameter("IfcGUID")?.AsString()));

                //Storing unique level indexes..
                if (!levelIndexList.Contains(int.Parse(area.LevelId.ToString())))
                {
                    levelIndexList.Add(int.Parse(area.LevelId.ToString()));
                    sharedParametersForLevels.Add(areaObject.Level);
                }

                #region Shared Parameters for Areas

                // Get shared parameters
                sharedParameters = area.Parameters.Cast<Autodesk.Revit.DB.Parameter>().Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();

                // Each shared parameter is looked up again by name, so when several parameters
                // share a name, the first one in the element's parameter set is the one written.
                foreach (var shParameter in sharedParameters)
                {
                    var parameter = area.Parameters.Cast<Autodesk.Revit.DB.Parameter>().FirstOrDefault(s => s.Definition.Name == shParameter.Definition.Name);
                    if (parameter != null)
                    {
                        // JObject.Add throws on a duplicate property name, so a name already
                        // present, whether fixed or an earlier parameter, is skipped.
                        if (schemaValues.ContainsKey(shParameter.Definition.Name))
                        {
                            continue;
                        }
                        switch (parameter.StorageType)
                        {

                            // Yes/no values are written as their display text; other integers are
                            // written as numbers. ElementId parameters have no case here, so they
                            // are left out of the JSON.
                            case StorageType.Integer:
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    schemaValues.Add(new JProperty(shParameter.Definition.Name, parameter.AsValueString()));
                                }
                                else
                                {
                                    schemaValues.Add(new JProperty(shParameter.Definition.Name, parameter.AsInteger()));
                                }
                                break;

                            case StorageType.Double:
                                schemaValues.Add(new JProperty(shParameter.Definition.Name, parameter.AsDouble()));
                                break;

                            // Only string parameters are copied onto areaObject as well as into
                            // the JSON.
                            case StorageType.String:
                                AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsString(), shParameter.Definition.Name);
                                schemaValues.Add(new JProperty(shParameter.Definition.Name, parameter.AsString()));
                                break;
                        }
                    }
                }
                #endregion

                // One JSON object per kept element, in the order of Collector.RoomsAndAreas.
                jarray.Add(schemaValues);
            }

            // Closing the writer also closes the underlying FileStream and flushes the text to
            // disk.
            sw.Write(jarray.ToString());
            sw.Close();


            //LevelsFile
            FileStream levelFile = new FileStream(projectPath + @"/levels.json", FileMode.Create);
            StreamWriter sw1 = new StreamWriter(levelFile);
            JArray jarray1 = new JArray();

            // Writes every level in Collector.LevelsFromRevit, whether or not any area refers to
            // it.
            foreach (var area in Collector.LevelsFromRevit)
            {
                JObject schemaValues = new JObject();
                sharedParameters = new List<Autodesk.Revit.DB.Parameter>();

                //Getting levelIndex for shared parameters..
                schemaValues.Add(new JProperty("levelIndex", area.Id.IntegerValue));

                #region Shared Parameters for Levels
                // Get all parameters
                sharedParameters = area.Parameters.Cast<Autodesk.Revit.DB.Parameter>().Where(s => true).ToList();

                // Unlike the area loop, every parameter of the level is written, not only the
                // shared ones; repeated names keep their first value.
                foreach (var shParameter in sharedParameters)
                {
                    var parameter = area.Parameters.Cast<Autodesk.Revit.DB.Parameter>().FirstOrDefault(s => s.Definition.Name == shParameter.Definition.Name);
                    if (parameter != null)
                    {
                        if (schemaValues.ContainsKey(shParameter.Definition.Name))
                        {
                            continue;
                        }
                        switch (parameter.StorageType)
                        {

                            // Level integer parameters are written as strings, while doubles stay
                            // numeric, so readers of levels.json see different JSON types for the
                            // two.
                            case StorageType.Integer:
                                schemaValues.Add(new JProperty(shParameter.Definition.Name, parameter.AsInteger().ToString()));
                                break;

                            case StorageType.Double:
                                schemaValues.Add(new JProperty(shParameter.Definition.Name, parameter.AsDouble()));
                                break;

                            case StorageType.String:
                                schemaValues.Add(new JProperty(shParameter.Definition.Name, parameter.AsString()));
                                break;
                        }
                    }
                }
                #endregion

                jarray1.Add(schemaValues);
            }

            sw1.Write(jarray1.ToString());
            sw1.Close();

            //for getting shared parameters from globalparameters
            Phase2.Model.Parameters.Parameters parameters = new Phase2.Model.Parameters.Parameters();



            FileStream globalFile = new FileStream(projectPath + @"/globals.json", FileMode.Create);
            StreamWriter sw2 = new StreamWriter(globalFile);
            JObject jarray2 = new JObject();
            // globals.json is a single JSON object keyed by each global parameter's label name,
            // read from the document held in BDExportCommand.doc.
            ISet<ElementId> globalParameterIds = GlobalParametersManager.GetAllGlobalParameters(BDExportCommand.doc);

            foreach (ElementId elementId in globalParameterIds)
            {
                GlobalParameter gp = BDExportCommand.doc.GetElement(elementId) as GlobalParameter;
                if (gp == null) { continue; }
                InternalDefinition definition = gp.GetDefinition();

                if (definition == null) { continue; }
                // A second global parameter with a label already used is skipped, because
                // JObject.Add would throw on the duplicate key.
                if (jarray2.ContainsKey(gp.GetLabelName())) { continue; }
                // Get the value of the global parameter
                ParameterValue paramValue = gp.GetValue();

                // Convert the value based on its datatype to the appropriate c# data type
                object convertedValue = null;
                // Each value is unwrapped to a plain number, string or integer id, so the JSON
                // holds values rather than Revit wrapper objects; an ElementId value with no Value
                // gives null.
                if (paramValue is DoubleParameterValue doubleValue) { convertedValue = doubleValue.Value; }
                else if (paramValue is IntegerParameterValue intValue) { convertedValue = intValue.Value; }
                else if (paramValue is StringParameterValue stringValue) { convertedValue = stringValue.Value; }
                else if (paramValue is ElementIdParameterValue elementIdValue) { convertedValue = elementIdValue.Value?.IntegerValue; }
                else { convertedValue = paramValue?.ToString(); }

                jarray2.Add(new JProperty(gp.GetLabelName(), convertedValue));
            }

            // Adds one project-information parameter whose name comes from the Parameters model,
            // written as an empty string when the parameter is missing or has no value.
            jarray2.Add(new JProperty(parameters.BUDGBPSCBonusSiteCoverageParaName, BDExportCommand.doc.ProjectInformation.LookupParameter(parameters.BUDGBPSCBonusSiteCoverageParaName)?.AsString() ?? ""));

            sw2.Write(jarray2.ToString());
            sw2.Close();


            return areaObjectList;
        }
        /// <summary>
        /// Does the same work as AreaObjectsCreator, except that the id falls back to 0, each
        /// shared parameter is looked up again by name, and yes/no values are recognised only by
        /// their display text.
        /// </summary>
        public List<AreaObject> AreaObjectsCreatorForRevit2020()
        {
            var areaObjectList = new List<AreaObject>();
            var sharedParameters = new List<Autodesk.Revit.DB.Parameter>();


            foreach (var area in Collector.RoomsAndAreas)
            {
                sharedParameters = new List<Autodesk.Revit.DB.Parameter>();

                //// Process the element
                if (area.get_Parameter(BuiltInParameter.ROOM_AREA)?.AsDouble() == 0)
                {
                    continue;
                }
                var areaObject = new AreaObject();
                areaObject.Element = area;
                if (area is Room || area is Autodesk.Revit.DB.Area)
                {
                    // likely have non-null parameters
                    areaObject.Name = area.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString();
                    areaObject.RoomArea = UnitConversion.SqFeettom(area.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble());
                    var levelId = area.LevelId;
                    var level = area.Document.GetElement(levelId) as Autodesk.Revit.DB.Level;
                    areaObject.Level = level;
                    areaObject.Elevation = level?.Elevation ?? 0;
                    areaObject.LevelName = level?.Name ?? string.Empty;
                }
                else if (area is FilledRegion region)
                {
                    areaObject.Name = region.Name;
                    areaObject.RoomArea = UnitConversion.SqFeettom(area.get_Parameter(BuiltInParameter.HOST_AREA_COMPUTED).AsDouble());
                    var view = area.Document.GetElement(region.OwnerViewId) as Autodesk.Revit.DB.View;
                    var levelId = view?.GenLevel?.Id;
                    var level = (levelId != null && levelId != ElementId.InvalidElementId) ? area.Document.GetElement(levelId) as Autodesk.Revit.DB.Level : null;
                    areaObject.Level = level;
                    areaObject.Elevation = level?.Elevation ?? 0;
                    areaObject.LevelName = level?.Name ?? string.Empty;
                }

                // Check if elevation string is like decimal(double) and it has more than 6 decimals drop its last two decimals
                Regex decNumberRx = new Regex(@"^\-?[0-9]+(?:\.[0-9]+)?$");
                if (areaObject.Elevation.ToString().Contains(".") && decNumberRx.IsMatch(areaObject.Elevation.ToString()))
                {
                    string level = areaObject.Elevation.ToString();
                    string[] s = level.Split('.');
                    int decimalplace = s[1].Length;
                    if (decimalplace > 6)
                    {
                        level = s[0] + "." + s[1].Substring(0, decimalplace - 2);
                        areaObject.Elevation = Double.Parse(level);
                    }
                }
                #region Shared Parameters
                // A null Id gives 0 instead of throwing.
                areaObject.Id = area.Id?.IntegerValue ?? 0;

                // Get shared parameters
                sharedParameters = area.Parameters.Cast<Autodesk.Revit.DB.Parameter>().Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();




                foreach (var shParameter in sharedParameters)
                {
                    // The re-lookup by name means that the first parameter with a given name
                    // supplies the value for every parameter with that name.
                    var parameter = area.Parameters.Cast<Autodesk.Revit.DB.Parameter>().FirstOrDefault(s => s.Definition.Name == shParameter.Definition.Name);
                    if (parameter != null)
                    {
                        switch (parameter.StorageType)
                        {
                            case StorageType.Integer:
                                // No data-type check is made here, so a yes/no parameter is passed
                                // as its text only when that text is exactly Yes or No.
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsValueString(), shParameter.Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsInteger(), shParameter.Definition.Name);
                                }
                                break;

                            case StorageType.Double:
                                AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsDouble(), shParameter.Definition.Name);
                                break;

                            case StorageType.String:
                                AreaObject.SetTheValueBasedOnAttributeName(areaObject, parameter.AsString(), shParameter.Definition.Name);
                                break;

                            case StorageType.ElementId:
                                var paramElementId = parameter.AsElementId();
                                if (paramElementId.IntegerValue != -1)
                                {
                                    var paramElement = area.Document.GetElement(paramElementId);
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, paramElement.Name, shParameter.Definition.Name);
                                }
                                break;
                        }
                    }
                }
                #endregion
                areaObjectList.Add(areaObject);
            }
            return areaObjectList;
        }

        #endregion
        /// <summary>
        /// Names the rectangle from (startRow, startColumn) to (endRow, endColumn) as a
        /// workbook-level name, so formulas on any sheet can refer to it by rangeName.
        /// </summary>
        public void AddingNameForRange(Workbook workbook, Worksheet worksheet, int startRow, int endRow, int startColumn, int endColumn, string rangeName)
        {
            // The two corner cells define the range, and Excel rows and columns count from 1.
            Range range = worksheet.Range[worksheet.Cells[startRow, startColumn], worksheet.Cells[endRow, endColumn]];
            workbook.Names.Add(rangeName, range);
        }
    }
}
