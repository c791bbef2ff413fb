/*
 * Connects a Revit external command to the tool windows and to a room-to-AreaObject conversion.
 * Execute only stores the active document in a static field and reports success. CheckRulesExcute
 * reads the "PlannedCommands" journal entry and picks a tool from its tokens. For fire safety
 * codes it also builds a map of category to check steps, then opens Window1. With no recognised
 * tool it falls back to a ToolSelectionWindow picker. AreaObjectsCreator turns each room or area
 * from Collector.RoomsAndAreas that has non-zero area into an AreaObject, copying level data,
 * name, converted area, id and matching parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Phase2.Model.Calculation;
using DorriVel.Model.Report;
using Phase2.Service;
using Phase2.Core;
using DorriVel.UI.Windows;

namespace DorriVel.Core.Commands
{
    /// <summary>
    /// Manual mode means Revit opens no transaction around this command, so any model change made
    /// through it needs its own transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportCommand : IExternalCommand
    {
        /// <summary>
        /// Static, so every instance and any other class share the document from the latest Execute
        /// call; it stays null until Execute has run once.
        /// </summary>
        public static Document doc;

        /// <summary>
        /// Execute does nothing beyond capturing the document. Any exception raised while reading
        /// the active document is turned into the Revit error message and a Failed result.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                doc = commandData.Application.ActiveUIDocument.Document;
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// AreaObjectsCreator fills and returns a local list of the same name; it does not assign
        /// this property.
        /// </summary>
        public List<AreaObject> areaObjects { get; set; }

        /// <summary>
        /// Journal data takes priority. A recognised request opens Window1 directly and returns,
        /// and only otherwise is the interactive picker shown. The method returns nothing, so
        /// errors surface only as a dialog.
        /// </summary>
        public void CheckRulesExcute(ExternalCommandData _commandData)
        {
            try
            {
                string fromDesigner = null;
                // A token selects the fire safety tool only if it appears here, and every entry
                // here is also a key in requestedCategories below.
                var fireSafetyCodes = new[] { "MOE1_2", "MOE3", "MOE4", "MOE5", "FRC5_1", "FRC5_2", "FRC6", "FRC7", "MOA7", "MOA8", "MOA9" };

                Dictionary<string, List<string>> requestedFireSafetyMap = null;

                // A null command data or journal, or a missing key, leaves fromDesigner null and
                // leads straight to the picker.
                if (_commandData?.JournalData != null && _commandData.JournalData.ContainsKey("PlannedCommands"))
                {
                    fromDesigner = _commandData.JournalData["PlannedCommands"];
                }

                if (!string.IsNullOrWhiteSpace(fromDesigner))
                {
                    // Splits on commas and semicolons and trims each token, e.g. "MOE3; FRC6,MOE3"
                    // gives ["MOE3", "FRC6", "MOE3"].
                    var raw = fromDesigner.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                                          .Select(s => s.Trim()).ToList();
                    string selectedTool = null;

                    // Tools are checked in priority order: any "Area" token wins, then "SF", then
                    // fire codes. "SF,MOE3" therefore opens the sanitary tool and builds no
                    // category map.
                    if (raw.Any(t => string.Equals(t, "Area", StringComparison.OrdinalIgnoreCase)))
                        selectedTool = "Area Tools";
                    else if (raw.Any(t => string.Equals(t, "SF", StringComparison.OrdinalIgnoreCase)))
                        selectedTool = "Sanitary Fitments Tool";
                    else if (raw.Any(t => fireSafetyCodes.Any(c => string.Equals(t, c, StringComparison.OrdinalIgnoreCase))))
                    {
                        selectedTool = "Fire Safety Tools";
                        if (string.Equals(selectedTool, "Fire Safety Tools", StringComparison.Ordinal))
                        {
                            // Case-insensitive keys, so a token such as "moe3" still finds its
                            // category and step.
                            var requestedCategories = new Dictionary<string, Tuple<string, string>>(StringComparer.OrdinalIgnoreCase)
                            {
                                { "MOE1_2", new Tuple<string,string>("Means of Escape", "Check nos. and width of exits and discharge value") },
                                { "MOE3",   new Tuple<string,string>("Means of Escape", "Check travel and dead-end distance") },
                                { "MOE4",   new Tuple<string,string>("Means of Escape", "Check distance between required staircases") },
                                { "MOE5",   new Tuple<string,string>("Means of Escape", "Provision of refuge floors") },
                                { "FRC5_1", new Tuple<string,string>("Fire Resisting Construction", "Generate compartment table") },
                                { "FRC5_2", new Tuple<string,string>("Fire Resisting Construction", "Check fire separation between occupancies / uses") },
                                { "FRC6",   new Tuple<string,string>("Fire Resisting Construction", "Check fire protection for required staircases") },
                                { "FRC7",   new Tuple<string,string>("Fire Resisting Construction", "Separation between buildings") },
                                { "MOA7",   new Tuple<string,string>("Means of Access", "Check provision of fireman's lift/firefighting and rescue stairways") },
                                { "MOA8",   new Tuple<string,string>("Means of Access", "Check distance from fireman's lift/firefighting and rescue stairways") },
                                { "MOA9",   new Tuple<string,string>("Means of Access", "Generate major facade served by emergency vehicle") }
                            };

                            // Tokens that are not fire codes are skipped, and steps are grouped
                            // under their category in input order. "MOE3,MOE4,FRC6" yields two
                            // steps under "Means of Escape" and one under "Fire Resisting
                            // Construction".
                            foreach (var code in raw)
                            {
                                if (requestedCategories.TryGetValue(code, out var details))
                                {
                                    // Created lazily. Within this branch at least one token is a
                                    // key, so the map ends non-null here. For the Area and SF
                                    // tools it is passed to Window1 as null.
                                    if (requestedFireSafetyMap == null)
                                        requestedFireSafetyMap = new Dictionary<string, List<string>>();

                                    if (!requestedFireSafetyMap.TryGetValue(details.Item1, out var stepList))
                                    {
                                        stepList = new List<string>();
                                        requestedFireSafetyMap[details.Item1] = stepList;
                                    }

                                    // Repeated codes add their step only once.
                                    if (!stepList.Contains(details.Item2))
                                        stepList.Add(details.Item2);
                                }
                            }
                        }
                    }

                    // Returning here keeps the picker from also opening. When no token is
                    // recognised, selectedTool stays null and control falls through to the picker.
                    if (!string.IsNullOrEmpty(selectedTool))
                    {
                        var win = new Window1(_commandData, selectedTool, requestedFireSafetyMap);
                        win.ShowInFront();
                        return;
                    }
                }

                var picker = new ToolSelectionWindow();
                // ShowDialog returns a nullable bool, and only an explicit true counts; cancelling
                // or closing the picker opens nothing.
                var result = picker.ShowDialog();
                if (result == true && !string.IsNullOrEmpty(picker.SelectedTool))
                {
                    var win = new Window1(_commandData, picker.SelectedTool, picker.SelectedFireSafetyCategories);
                    win.ShowInFront();
                }
            }
            catch (Exception ex)
            {
                // Any exception in building or showing the windows is reported here and not passed
                // on to Revit.
                TaskDialog.Show("Error Message", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds a fresh list on each call from the elements yielded by Collector.RoomsAndAreas.
        /// </summary>
        public List<AreaObject> AreaObjectsCreator()
        {
            List<AreaObject> areaObjects = new List<AreaObject>();
            foreach (var room in Collector.RoomsAndAreas)
            {
                // A missing area parameter counts as 0, so such elements are skipped along with
                // zero-area ones.
                if ((room.get_Parameter(BuiltInParameter.ROOM_AREA)?.AsDouble() ?? 0) != 0)
                {
                    var object1 = new AreaObject();
                    object1.Level = room.Document.GetElement(room.LevelId) as Level;
                    object1.Elevation = object1.Level.Elevation;
                    object1.LevelName = object1.Level.Name;
                    object1.Name = room.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString();
                    // Revit stores area internally in square feet. The value is converted by
                    // UnitConversion.SqFeettom and rounded to three decimals.
                    object1.RoomArea = Math.Round(UnitConversion.SqFeettom(room.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble()), 3);
                    object1.ID = RevitElementIdUtil.ToInt(room.Id);
                    // Only parameters whose definition names appear in AreaObject.ParameterNames()
                    // are copied onto the object.
                    List<Parameter> parms = room.Parameters.Cast<Parameter>().Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();
                    foreach (var p in parms)
                    {
                        // Looks the name up again and takes the first match. If a room has two
                        // parameters with the same name, the first one's value is written for
                        // both.
                        Parameter p1 = room.Parameters.Cast<Parameter>().FirstOrDefault(s => s.Definition.Name == p.Definition.Name);
                        if (p1 != null)
                        {
                            // Storage types other than Integer, Double and String, such as
                            // ElementId, are not copied.
                            switch (p1.StorageType)
                            {
                                case StorageType.Integer:
                                    try
                                    {
                                        // Yes/No parameters stored as integers are passed as their
                                        // display text "Yes" or "No", and other integers as raw
                                        // values. If any call here throws, the catch repeats the
                                        // choice using only the display text.
                                        if (p1.AsValueString() == "No" || p1.AsValueString() == "Yes" || p1.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                        {
                                            AreaObject.SetTheValueBasedOnAttributeName(object1, p1.AsValueString(), p.Definition.Name);

                                        }
                                        else
                                        {
                                            AreaObject.SetTheValueBasedOnAttributeName(object1, p1.AsInteger(), p.Definition.Name);
                                        }

                                    }
                                    catch (Exception)
                                    {
                                        if (p1.AsValueString() == "No" || p1.AsValueString() == "Yes")
                                        {
                                            AreaObject.SetTheValueBasedOnAttributeName(object1, p1.AsValueString(), p.Definition.Name);

                                        }
                                        else
                                        {
                                            AreaObject.SetTheValueBasedOnAttributeName(object1, p1.AsInteger(), p.Definition.Name);
                                        }
                                    }

                                    break;
                                case StorageType.Double:
                                    // AsDouble returns Revit internal units, so doubles are passed
                                    // without the unit conversion applied to RoomArea.
                                    AreaObject.SetTheValueBasedOnAttributeName(object1, p1.AsDouble(), p.Definition.Name);
                                    break;
                                case StorageType.String:
                                    AreaObject.SetTheValueBasedOnAttributeName(object1, p1.AsString(), p.Definition.Name);
                                    break;
                            }
                        }
                    }

                    // Added only after all matching parameters have been written to it.
                    areaObjects.Add(object1);
                }


            }
            return areaObjects;
        }
    }
}
