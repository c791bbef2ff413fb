/*
 * Sets a colouring parameter on each Area in the active Revit document that has one, using the
 * area's GFA result and two concession strings, all inside one transaction. Execute stores the
 * active document in the static doc field and then calls ColoringTool, which reads that field, so
 * ColoringTool must not run before doc is set. Names and matching values come from a fresh
 * Parameters instance. Each area is cleared, given a colour by the first rule that matches, and
 * may then be overridden by a bonus rule.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using Phase2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Phase2.Core.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class BDColoringCommand : IExternalCommand
    {
        /// <summary>
        /// Static, so it is shared by every instance and by any other code that reads
        /// BDColoringCommand.doc; each Execute call overwrites it.
        /// </summary>
        public static Document doc;
        public List<AreaObject> areaObjects { get; set; }
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            doc = uiDoc.Document;

            // ColoringTool catches errors inside its own transaction and shows them in a dialog,
            // so this catch only sees exceptions that escape it, and Succeeded is returned even
            // when the transaction was rolled back.
            try
            {
                ColoringTool();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }
        public void ColoringTool()
        {
            using (Transaction trans = new Transaction(doc, "Coloring Tool"))
            {
                try
                {
                    trans.Start();
                    // Collects placed Area instances, not types, across the whole document rather
                    // than only the active view.
                    var allareas = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Areas).WhereElementIsNotElementType().Cast<Area>().ToList();
                    Parameters parameter = new Parameters(); // initial Parameter with different type classes

                    foreach (var area in allareas)
                    {
                        var GFA_Result = area.LookupParameter(parameter.GFADefinitionParaName).AsString();
                        var concession01 = area.LookupParameter(parameter.GFAConcessionDefinitionParaName).AsString();
                        var Concession02 = area.LookupParameter(parameter.GFAConcession2DefinitionParaName).AsString();

                        Parameter ColoringProperty = area.LookupParameter(parameter.ColoringDigramProperty);

                        if (ColoringProperty != null)
                        {
                            // Clears the old colour first. An area that matches none of the rules
                            // below ends up empty instead of keeping a stale value, for example a
                            // capped concession whose GFA is in neither exempt list.
                            ColoringProperty.Set(string.Empty);
                            // Rules are tried in order and the first match wins. The GFA domestic
                            // and non-domestic values outrank every concession rule, so an area
                            // whose GFA is in DomGFAvalues is orange whatever its concession.
                            if (parameter.DomGFAvalues.Contains(GFA_Result))
                            {
                                ColoringProperty.Set(parameter.OrangeColor);
                            }
                            else if (parameter.NonDomGFAvalues.Contains(GFA_Result))
                            {
                                ColoringProperty.Set(parameter.RedColor);
                            }

                            else if (concession01 == parameter.Concession01Carpark100PercentValue)
                            {
                                ColoringProperty.Set(parameter.WoodColor);
                            }
                            else if (concession01 == parameter.Concession01Carpark50PercentValue)
                            {
                                ColoringProperty.Set(parameter.WOODHATCHEDBLACKColor);
                            }
                            else if (concession01 == parameter.Concession01CarparkProRataPercentValue)
                            {
                                ColoringProperty.Set(parameter.WOODHATCHEDWHITEColor);
                            }
                            else if (parameter.ConcessionsWithCap.Contains(concession01))
                            {
                                if (parameter.DomExemptAreavalues.Contains(GFA_Result))
                                {
                                    ColoringProperty.Set(parameter.DeepBlueColor);
                                }
                                else if (parameter.NonDomExemptAreavalues.Contains(GFA_Result))
                                {
                                    ColoringProperty.Set(parameter.LightBlueColor);
                                }
                            }
                            else if (parameter.ConcessionsWithoutCap.Contains(concession01) || Concession02 == parameter.MiCvalue)
                            {
                                ColoringProperty.Set(parameter.PurpleColor);
                            }

                            // Runs after the chain above and overwrites its result. For example,
                            // an orange domestic area with Concession02 equal to BonusGFvalue ends
                            // up white-hatched-black, or purple-hatched-black if concession01
                            // equals Dedicationvalue; only the last Set in the transaction
                            // remains.
                            if (Concession02 == parameter.BonusGFvalue || Concession02 == parameter.BonusOthervalue)
                            {
                                if (concession01 == parameter.Dedicationvalue)
                                {
                                    ColoringProperty.Set(parameter.PURPLEHATCHEDBLACKColor);
                                }
                                else
                                {
                                    ColoringProperty.Set(parameter.WHITEHATCHEDBLACKColor);
                                }
                            }
                        }

                    }

                    // A single commit covers all areas, so an exception on any one area rolls back
                    // every change.
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.RollBack();
                    TaskDialog.Show("Error", ex.Message);
                }
            }
        }
    }
}
