/*
 * Writes a colour value to the SelteVel colouring parameter of each Area in the active document,
 * choosing it from the area's GFA result, two concession strings and its function, all inside one
 * transaction. As in BDColoringCommand, Execute stores the document in the static doc field before
 * ColoringTool reads it. Each area passes through one ordered if/else chain in which the first
 * matching rule wins. Every branch, including the last, sets a value, so each area gets exactly
 * one write.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Phase2.LinQ;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Phase2.Core.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class NorriBexColoringCommand : IExternalCommand
    {
        /// <summary>
        /// A separate static field from BDColoringCommand.doc; only this command's Execute sets it.
        /// </summary>
        public static Document doc;
        public List<AreaObject> areaObjects { get; set; }
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            doc = uiDoc.Document;

            // ColoringTool catches its own errors and shows them, so Succeeded is returned even
            // after a rollback.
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
                    // Collects all Area instances in the document, not only those in the active
                    // view.
                    var allareas = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Areas).WhereElementIsNotElementType().Cast<Area>().ToList();
                    Parameters parameter = new Parameters(); // initial Parameter with different type classes
                   
                    foreach (var area in allareas)
                    {
                        var GFA_Result = area.LookupParameter(parameter.GFADefinitionParaName).AsString();
                        var concession01 = area.LookupParameter(parameter.GFAConcessionDefinitionParaName).AsString();
                        var Concession02 = area.LookupParameter(parameter.GFAConcession2DefinitionParaName).AsString();
                        // The area's function is read only for the office, shop and other-function
                        // red rules below.
                        var function = area.LookupParameter(parameter.GFAFunctionofAreaParaName).AsString();

                        // Writes to the SelteVel colouring parameter member, not the one the BD
                        // colouring uses.
                        Parameter ColoringProperty = area.LookupParameter(parameter.ColoringDigramPropertySelteVel);
                        // Checked first. A concession-14 counter value with a GFA in either exempt
                        // list (both lists joined with Enumerable.Concat) gets cross-hatched deep
                        // blue, ahead of the plain capped-concession blue below.
                        if ((concession01 == parameter.Concession14CounterDomValue || concession01 == parameter.Concession14CounterNonDomValue) && parameter.DomExemptAreavalues.Concat(parameter.NonDomExemptAreavalues).Contains(GFA_Result))
                        {
                            ColoringProperty.Set(parameter.DEEPBLUECROSSHATCHEDWHITEColor);
                        }
                        else if (parameter.ConcessionsWithCap.Contains(concession01) && (parameter.LNDDomExemptAreavalues.Contains(GFA_Result) || parameter.LNDNonDomExemptAreavalues.Contains(GFA_Result)))
                        {
                            if (parameter.LNDDomExemptAreavalues.Contains(GFA_Result))
                            {
                                ColoringProperty.Set(parameter.DeepBlueColor);
                            }
                            else if (parameter.LNDNonDomExemptAreavalues.Contains(GFA_Result))
                            {
                                ColoringProperty.Set(parameter.LightBlueColor);
                            }
                        }
                        else if (concession01 == parameter.BalConcessionValue || concession01 == parameter.UPConcessionValue)
                        {
                            ColoringProperty.Set(parameter.DEEPBLUEHATCHEDWHITEColor);
                        }
                        else if (concession01 == parameter.Concession14CareTakerQuarterValue)
                        {
                            ColoringProperty.Set(parameter.DEEPBLUECROSSHATCHEDBLACKColor);
                        }
                        else if (concession01 == parameter.Concession14OwnerOfficeValue)
                        {
                            ColoringProperty.Set(parameter.DEEPBLUESTIPPLEDWHITEColor);
                        }
                        else if (concession01 == parameter.Concession15ResidentRecreationalFacilitiesValue)
                        {
                            ColoringProperty.Set(parameter.DEEPBLUESTIPPLEDBLACKColor);
                        }
                        else if (parameter.LNDNonDomGFAvalues.Contains(GFA_Result) && function == parameter.OfficeValue)
                        {
                            ColoringProperty.Set(parameter.REDCROSSHATCHEDWHITEColor);
                        }
                        else if (parameter.LNDNonDomGFAvalues.Contains(GFA_Result) && function == parameter.FunctionofAreaShopValue)
                        {
                            ColoringProperty.Set(parameter.REDCROSSHATCHEDBLACKColor);
                        }
                        else if (parameter.LNDNonDomGFAvalues.Contains(GFA_Result) && parameter.FunctionOfArea.Contains(function))
                        {
                            ColoringProperty.Set(parameter.REDSTIPPLEDWHITEColor);
                        }
                        else if (parameter.LNDDomGFAvalues.Contains(GFA_Result))
                        {
                            ColoringProperty.Set(parameter.OrangeColor);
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
                    
                        else if (parameter.LNDNonDomGFAvalues.Contains(GFA_Result))
                        {
                            ColoringProperty.Set(parameter.RedColor);
                        }
                        else if (parameter.ConcessionsWithoutCap.Contains(concession01) || Concession02 == parameter.MiCvalue || Concession02 == parameter.BonusOthervalue || Concession02 == parameter.BonusGFvalue)
                        {
                            ColoringProperty.Set(parameter.PurpleColor);
                        }
                        else if (concession01 == "A1 Other GFA concession of BD subject to 10% cap" && (parameter.LNDDomExemptAreavalues.Contains(GFA_Result) || parameter.LNDNonDomExemptAreavalues.Contains(GFA_Result)))
                        {
                            if (parameter.LNDDomExemptAreavalues.Contains(GFA_Result))
                            {
                                ColoringProperty.Set(parameter.DeepBlueColor);
                            }
                            else if (parameter.LNDNonDomExemptAreavalues.Contains(GFA_Result))
                            {
                                ColoringProperty.Set(parameter.LightBlueColor);
                            }
                        }
                        else if (concession01 == "17 Horizontal screen/covered walkway with the provision of greenery not subject to 10% overall cap")
                        {
                            ColoringProperty.Set(parameter.PurpleColor);
                        }
                        else
                        {
                            // Clears the value so an area that fits no rule does not keep an old
                            // colour.
                            ColoringProperty.Set("");
                        }
                    }

                    // One commit covers all areas; an exception on any area rolls back every
                    // change.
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
