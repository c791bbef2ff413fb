/*
 * Exports a sanitary fitment report for the active Revit model to a new Excel workbook. Execute
 * stores the model document and runs SanfitCreator. SanfitCreator asks for a save path, loads area
 * objects and sanitary and furniture family instances, and sets storey counts, typical-level name
 * ranges and heights on the area objects. It then fills three sheets with raw-data and calculation
 * tables through SummarizeTables and OrangeTables, and names each calculation table as a workbook
 * range. Several groupings are first built and then emptied, so that their typed lists can collect
 * only the groups that pass a later match. The workbook is saved and Excel is quit in a finally
 * block, even when the export fails.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Excel = Microsoft.Office.Interop.Excel;
using Color = System.Drawing.Color;
using Phase2.Model;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using Phase2.Model.Calculation;
using Phase2.Model.Excel;
using Phase2.Model.Excel.WorkSheets;
using Phase2.ViewModel;
using Phase2.Service;
#endregion

namespace Phase2.Core.Commands
{
    /// <summary>
    /// Manual mode leaves transactions to the command itself; no transaction is opened anywhere in
    /// this class.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class SanFitCommand  : IExternalCommand
    {
        public static Document doc = null;
        /// <summary>
        /// Revit entry point. It stores the active document in the static field that SanfitCreator
        /// reads for the default file name, then runs the export.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            // This must be set before SanfitCreator runs, because the save dialog reads
            // ProjectInformation.Name through this static field.
            BDExportCommand.doc = uidoc.Document;
            try
            {
                // SanfitCreator catches its own exceptions and shows them in a message box, so
                // most export failures never reach the catch below.
                SanfitCreator();
                return Result.Succeeded;

            }
            catch (Exception ex)
            {

                // Revit shows the returned message to the user when the result is Failed.
                message = ex.Message;
                return Result.Failed;
            }
        }
        /// <summary>
        /// Builds the whole workbook in one pass. The order matters: area objects are corrected and
        /// given storey data first, then the three sheets are filled, then fonts are set, and the
        /// file is saved last. Every step after the dialog runs only when the user confirms a path.
        /// </summary>
        public void SanfitCreator()
        {
            // This is declared outside the try so that the finally block can quit Excel even after
            // an exception.
            Excel.Application app = null;
            try
            {
                // Supplies the parameter names and value lists (GFA definitions, toilet types,
                // family names) that every filter below compares against.
                Parameters Para = new Parameters();
                List<AreaObject> AreaObjs = new List<AreaObject>();
                MainViewModel mainViewModel = new MainViewModel();

                // The dialog is configured before any Excel work, so cancelling costs nothing: app
                // stays null and the finally block does nothing.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Execl files (*..xlsx)|*.xlsx";
                saveFileDialog.FilterIndex = 0;
                saveFileDialog.RestoreDirectory = true;
                // CreatePrompt makes the dialog ask for confirmation when the chosen file does not
                // yet exist.
                saveFileDialog.CreatePrompt = true;
                // The suggested file name is the project name from Project Information.
                saveFileDialog.FileName = BDExportCommand.doc.ProjectInformation.Name;
                saveFileDialog.Title = "Save path of the file to be exported";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Excel is started only after the user has picked a path. The new workbook
                    // starts with its default sheets, and the three report sheets are added to it.
                    app = new Excel.Application();
                    Excel.Workbooks workbooks = app.Workbooks;
                    Excel.Workbook workbook = workbooks.Add();
                    Excel.Sheets Sheets = workbook.Sheets;
                    try
                    {
                        // AreaObjectsCreatorForRevit2020 is used as a fallback whenever this call
                        // throws, whatever the exception.
                        AreaObjs = mainViewModel.AreaObjectsCreator();
                    }
                    catch (Exception)
                    {
                        AreaObjs = mainViewModel.AreaObjectsCreatorForRevit2020();
                    }
                    // Sheets.Add with no arguments inserts the new sheet before the active one and
                    // activates it. The tab order therefore ends up as OrangeTables3,
                    // OrangeTables2, OrangeTables1, followed by the default sheet. All three tabs
                    // get the same colour.
                    Excel.Worksheet OrangeTables1 = Sheets.Add();
                    OrangeTables1.Tab.Color = Color.FromArgb(0, 94, 151);
                    Excel.Worksheet OrangeTables2 = Sheets.Add();
                    OrangeTables2.Tab.Color = Color.FromArgb(0, 94, 151);
                    Excel.Worksheet OrangeTables3 = Sheets.Add();
                    OrangeTables3.Tab.Color = Color.FromArgb(0, 94, 151);

                    // This rewrites GFA_Definition in place on the shared area objects: a
                    // 14-counter domestic concession becomes the domestic exempt area value, and
                    // the next loop does the same for the non-domestic case. It must run before
                    // the classifications below, because they all test GFA_Definition.
                    var Groupbywithdomexepmt = AreaObjs.Where(w => w.GFA_Concession_Definition == Para.Concession14CounterDomValue);
                    foreach (var item in Groupbywithdomexepmt
                        )
                    {
                        item.GFA_Definition = Para.DomExemptAreavalue;
                    }
                    var Groupbywithnondomexepmt = AreaObjs.Where(w => w.GFA_Concession_Definition == Para.Concession14CounterNonDomValue);
                    foreach (var item in Groupbywithnondomexepmt
                        )
                    {
                        item.GFA_Definition = Para.NonDomExemptAreavalue;
                    }

                    // These two lists are materialised now, so they hold the exempt objects as
                    // classified after the rewrite above.
                    var Groupbywithdomexepmt1 = AreaObjs.Where(pr => Para.DomExemptAreavalues.Contains(pr.GFA_Definition)).ToList();
                    var Groupbywithnondomexepmt1 = AreaObjs.Where(pr => Para.NonDomExemptAreavalues.Contains(pr.GFA_Definition)).ToList();
                    // Domestic set: objects with a domestic GFA definition, plus domestic exempt
                    // objects whose concession is LSDomValue. The query is deferred and is
                    // re-evaluated each time it is enumerated.
                    var builddomapp = AreaObjs.Where(pr => Para.DomGFAvalues.Contains(pr.GFA_Definition)
                    || (Para.DomExemptAreavalues.Contains(pr.GFA_Definition) && pr.GFA_Concession_Definition == Para.LSDomValue));
                    // Because && binds tighter than ||, this keeps objects with a non-domestic GFA
                    // definition, plus non-domestic exempt objects whose concession is the LS
                    // hotel or LS office value.
                    var buildnondomapp = AreaObjs.Where(pr => Para.NonDomGFAvalues.Contains(pr.GFA_Definition) || Para.NonDomExemptAreavalues.Contains(pr.GFA_Definition) && (pr.GFA_Concession_Definition == Para.LSHotelValue || pr.GFA_Concession_Definition == Para.LSOfficeValue));

                    // These add the exempt objects that are not LS-conceded to the domestic and
                    // non-domestic sets. The two combined sequences feed only the UFA table on the
                    // "Not separated" sheet. Concat binds the sequence objects that exist at this
                    // point, so later reassignment of the source variables does not change these
                    // sequences.
                    var GroupbydomappwithExemption = builddomapp.Concat(Groupbywithdomexepmt1.Where(w => w.GFA_Concession_Definition != Para.LSDomValue));
                    var GroupbynondomappExemption = buildnondomapp.Concat(Groupbywithnondomexepmt1.Where(w => !(Para.NonDomLSValues.Contains(w.GFA_Concession_Definition))));

                    var OrderedLevels = Collector.LevelsFromRevit.OrderBy(n => n.Elevation);
                    // Typical-level candidates are sorted by elevation. Levels whose invalid-level
                    // parameter is "Subfloor Level" are dropped. A level is also dropped when its
                    // roof-over-highest-UFS flag is set; a missing flag counts as 0, so such a
                    // level is kept.
                    var Levels1 = OrderedLevels
                                        .Where(w => w.LookupParameter(Para.NameBUDGBPLevelInvalidLevel)?.AsString() != "Subfloor Level"
                                                      && ((w.LookupParameter(Para.NameBUDGBPLevelRoofOverhighestUFS)?.AsInteger() ?? 0) == 0));

                    // Roof levels are those with a non-zero roof-over-highest-UFS flag. A level
                    // without the parameter gives null, and null != 0 is true, so such a level is
                    // also included here.
                    var HighestLv = OrderedLevels.Where(w => w.LookupParameter(Para.NameBUDGBPLevelRoofOverhighestUFS)?.AsInteger() != 0);
                    // These are the levels that hold area objects of the four classified sets,
                    // sorted by elevation. Each one starts a run of typical levels.
                    var levelswAreaobj = AreaObject.GetLevelwAObj(builddomapp.Concat(buildnondomapp)
                                                         .Concat(Groupbywithdomexepmt1)
                                                         .Concat(Groupbywithnondomexepmt1)).OrderBy(o => o.Elevation).ToList();
                    // The levels are grouped by premises location, and a level without that
                    // parameter falls into the null-key group. GroupBy keeps source order, so each
                    // group stays in ascending elevation, which the loop below relies on.
                    var GroupbylNameSource = levelswAreaobj.GroupBy(n => n.LookupParameter("BUD-GBP-Common-Premises_Location")?.AsString());

                    List<LevelObject> levelObjects = new List<LevelObject>();
                    // For each location, every level that holds area objects is paired with the
                    // next such level above it. Each pair gives the storey count, the name range
                    // and the total height for the area objects on the lower level.
                    foreach (var GA in GroupbylNameSource)
                    {
                        var cusLevelList = GA.AsEnumerable();
                        // Count() and ElementAt re-enumerate the group on each call. The group is
                        // small, and the result is correct either way.
                        for (int i = 0; i < cusLevelList.Count(); i++)
                        {
                            var ThisLevel = cusLevelList.ElementAt(i);
                            // The modulo wraps the last level back to the first. With elevations
                            // 0, 10 and 20, index 2 pairs with index 0, so AboveLvEle is less than
                            // ThisLvEle and the else branch handles the top level. A group with a
                            // single level pairs with itself, gives equal elevations, and also
                            // takes the else branch.
                            var AboveLevel = cusLevelList.ElementAt((i + 1) % cusLevelList.Count());
                            double ThisLvEle = ThisLevel.Elevation;
                            double AboveLvEle = AboveLevel.Elevation;
                            double AllTypLvTotalHght = AboveLvEle - ThisLvEle;
                            int TypicalLvCount = 0;
                            IEnumerable<Level> typicallvs;
                            // A strictly higher level above means a bounded run; equal or lower
                            // elevation means this is the top area-object level of the location.
                            if (AboveLvEle > ThisLvEle)
                            {
                                // This counts the candidate levels of the same location from this
                                // level up to, but not including, the next area-object level,
                                // leaving out "Subfloor Level with GFA". For example, candidates
                                // at 0, 4, 8 and 12 ft with area-object levels at 0 and 12 give a
                                // count of 3 and a height of 12 ft for the level at 0.
                                typicallvs = Levels1.Where(n => n.LookupParameter("BUD-GBP-Common-Premises_Location")?.AsString() == GA.Key
                                                     && n.Elevation >= ThisLvEle && n.Elevation < AboveLvEle
                                                     && n.LookupParameter(Para.NameBUDGBPLevelInvalidLevel)?.AsString() != "Subfloor Level with GFA");
                            }
                            else //Consider this as last level to mention number of storeys
                            {
                                // For the top level, every candidate of the same location at or
                                // above it counts as a storey.
                                typicallvs = Levels1.Where(n => n.LookupParameter("BUD-GBP-Common-Premises_Location")?.AsString() == GA.Key
                                                        && n.Elevation >= ThisLvEle
                                                        && n.LookupParameter(Para.NameBUDGBPLevelInvalidLevel)?.AsString() != "Subfloor Level with GFA");
                                // When a roof level exists at or above this level, the height runs
                                // from this level to the first such roof level. That roof level is
                                // the lowest one, because OrderedLevels is ascending.
                                var RoofLevels = HighestLv.Where(w => w.LookupParameter(Para.NameBUDGBPCommonPremisesLocation)?.AsString() == GA.Key
                                                        && w.Elevation >= ThisLvEle);
                                if (RoofLevels.Any())
                                {
                                    double ThisLvRoofEle = RoofLevels.FirstOrDefault().Elevation;
                                    AllTypLvTotalHght = (ThisLvRoofEle - ThisLvEle);
                                    levelObjects.Add(new LevelObject()

                                    {
                                        PremiseLocation = GA.Key,
                                        LevelOverHighestUFS = ThisLvRoofEle,
                                        BldgHeightRestriction = RoofLevels.FirstOrDefault()?.LookupParameter(Para.NameBUDGBPLevelBuildingHeightRestrictionunderOZPLease)?.AsDouble() ?? 0,
                                    }
                                    );
                                }
                            }
                            // Count() runs the deferred query here, against the elevations
                            // captured for this iteration.
                            TypicalLvCount = (typicallvs.Count());
                            string TypLvNameRange = "";
                            // For example, with ThisLevel "3/F", three storeys and a last storey
                            // "5/F", the range is "3/F-5/F". A single storey, or none, gives just
                            // the level name.
                            if (TypicalLvCount > 1)
                            {
                                TypLvNameRange = ThisLevel.Name + "-" + typicallvs.Last().Name;
                            }
                            else
                            {
                                TypLvNameRange = ThisLevel.Name;
                            }
                            // All area objects of the location at this elevation receive the
                            // storey data, not only the classified ones. The elevation tolerance
                            // absorbs floating-point differences between the level elevation
                            // stored on each object and the level's own elevation.
                            var getlevelswithssSF = AreaObjs.Where(n => n.PremiseLocation == GA.Key && Math.Abs(n.Level.Elevation - ThisLvEle) < 0.0000001);
                            if (getlevelswithssSF.Any())
                            {
                                getlevelswithssSF.ToList().ForEach(n => { n.NoofStory = TypicalLvCount; n.TypLvNameRange = TypLvNameRange; n.TypLvTotalHghtinM = UnitConversion.FeettoM(AllTypLvTotalHght); });
                            }
                        }
                    }

                    builddomapp = builddomapp.Where(n => levelswAreaobj.Select(x=>x.Name).Contains(n.Level.Name));
                    buildnondomapp = buildnondomapp.Where(n => levelswAreaobj.Select(x=>x.Name).Contains(n.Level.Name));
                    Groupbywithdomexepmt1 = Groupbywithdomexepmt1.Where(n => levelswAreaobj.Select(x=>x.Name).Contains(n.Level.Name)).ToList(); 
                    Groupbywithnondomexepmt1 = Groupbywithnondomexepmt1.Where(n => levelswAreaobj.Select(x=>x.Name).Contains(n.Level.Name)).ToList();
                    // This groups all area objects by sanitary fitment zone, to detect zones that
                    // span both typical and single-storey levels.
                    var storiestest = AreaObjs.GroupBy(w => w.Object_SF_Zone);
         
                    //mixed basement and typicals
                    foreach (var objstest in storiestest)
                    {
                        // The two flags record whether the zone has any object with more than one
                        // storey and any object with exactly one storey. Objects with other values
                        // set neither flag.
                        bool objtypical = false;
                        bool objnontypical = false;
                           
                        foreach (var roomObj in objstest)
                        {
                           
                            if(roomObj !=null)
                            {
                                if (Convert.ToInt32(roomObj.NoofStory) > 1)
                                {
                                    objtypical = true;
                                }
                                if (Convert.ToInt32(roomObj.NoofStory) == 1)
                                {
                                    
                                    objnontypical = true;
                                }
                                
                            }
                           
                        }
                        // Only a zone that has both kinds is flagged, and then every area object
                        // in that zone is flagged, including any null-zone group members matched
                        // by key.
                        if (objtypical && objnontypical)
                        {
                            
                            foreach(var roomObj1 in AreaObjs.Where(w => w.Object_SF_Zone == objstest.Key)) 
                            {
                                roomObj1.SF_TypicalAndNonTypical= true;
                            }
                        }
                    }
                   
                    // This runs after the storey data is set and before any sheet reads the area
                    // objects' premises and multiplex fields.
                    AreaObject.MultiplexIDPremiseID(AreaObjs);
                    ExcelSheetData sheetData = new ExcelSheetData();
                    OrangeTables2.Name = "Separated for male & female";
                    OrangeTables3.Name = "Not separated for male & female";
                    OrangeTables1.Name = "Acc WC and Urinal provision";

                    // Deferred query: it keeps only area objects with a Use 1 value and is
                    // re-evaluated each time a table or loop enumerates it.
                    var AllUFAAreadetails = AreaObjs.Where(w => !string.IsNullOrEmpty(w.UFA_Use_1));

                    // The fitment and furniture family instances are collected once and
                    // materialised, then shared by every table on all three sheets.
                    var SanitaryFamilies = Collector.GetFamilyInstancesObjs(Para.SanFitFamilies, AllUFAAreadetails.ToList()).ToList();
                    var FuritureSanitaryFamilies = Collector.GetFamilyInstancesObjs(Para.funritureSanFitFamilies, AllUFAAreadetails.ToList()).ToList();

                    #region Not separated for male & female

                    // EndColumn is the first column of the next table. Tables on a sheet are
                    // placed side by side, all starting at row 2.
                    int EndColumn = 2;

                    sheetData.HeaderNames = new List<string>() { "Level","No. of Storey (Quantity)" };
                    SummarizeTables.SummaryTableSF_2(sheetData, OrangeTables3, 2, EndColumn, GroupbylNameSource, AreaObjs, "Storey Schedule of ");

                    // This stops Excel from raising prompts, such as the one for merging cells
                    // that hold data, while the tables are written.
                    app.DisplayAlerts = false;

                    EndColumn = 5;
                    sheetData.HeaderNames = new List<string>() { "Premises Location","Level","Premises ID/\r\nMultiplex ID", "Room Name",
                    "Toilet Type","Fitment Name","Number of fitment","Remark" };
                    // Raw-data rows come from fitments placed in a room (Room_Id > 0) with one of
                    // the three non-separated or domestic toilet types. The zone and toilet type
                    // in the key are read from the room element, which can sit in a linked model,
                    // so GetElement is called for each fitment. The sort runs before grouping, so
                    // the groups come out in location, elevation, premises and multiplex order.
                    var GroupByF2 = SanitaryFamilies
                               .Where(g => g.Room_Id > 0 && (Para.SFNotSeparateForMaleOrFemale == g.ToiltetType || Para.SFNotSeparateForMaleOrFemaleAccessible == g.ToiltetType || Para.SFDomestic == g.ToiltetType))
                               .OrderBy(o => o.PermiseLocation)
                               .ThenBy(o => o.Elevation)
                               .ThenBy(o => o.PremiseID)
                               .ThenBy(o => o.MultiplexID)
                               .GroupBy(g => new
                               {
                                   sFZone = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString(),
                                   PremiseLocation = g.PermiseLocation,
                                   g.PremiseID,
                                   Multiplex_ID = g.MultiplexID,
                                   level = g.LevelName,
                                   g.RoomName,
                                   ToiletType = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).LookupParameter("BUD-GBP-SanFit-Toilet_Type")?.AsString(),
                                   g.FamilyName
                               }).ToList();
                     
                    SummarizeTables.SanFitFamiliesTableT1(sheetData, OrangeTables3, 2, EndColumn, GroupByF2, AreaObjs, "Provided Toilet and Sanitary Fitment (for Not separate for Male/Female or Domestic) - Raw Data");

                    EndColumn = 14;
                    // This gives one group per zone, location, premises, multiplex and level that
                    // has such fitments. These groups decide which UFA areas count as served
                    // below.
                    var GroupByC2 = SanitaryFamilies
                               .Where(g => g.Room_Id > 0 && (Para.SFNotSeparateForMaleOrFemale == g.ToiltetType || Para.SFNotSeparateForMaleOrFemaleAccessible == g.ToiltetType || Para.SFDomestic == g.ToiltetType))
                               .GroupBy(g => new
                               {
                                   sFZone = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString(),
                                   PremiseLocation = g.PermiseLocation,
                                   g.PremiseID,
                                   Multiplex_ID = g.MultiplexID,
                                   level = g.LevelName
                               }).ToList();

                    // All UFA area objects, grouped with the same key shape that GroupByUFA uses.
                    // This is the pool from which served areas are picked.
                    var GroupBAAreaObj = AllUFAAreadetails
                               .OrderBy(o => o.Object_SF_Zone)
                               .ThenBy(o => o.SF_Category)
                               .ThenBy(o => o.LevelName)
                               .ThenBy(o => o.General_Area_ID)
                               .GroupBy(g => new
                               {
                                   g.PremiseLocation,
                                   g.LevelName,
                                   g.PremiseID,
                                   g.Multiplex_ID,
                                   g.Toilet_Type,
                                   g.General_Area_ID,
                                   g.Object_SF_Zone
                               }).ToList();

                    var GroupByUFA = AllUFAAreadetails.Where(o => string.IsNullOrEmpty(o.Toilet_Type))
                               .OrderBy(o => o.Object_SF_Zone)
                               .ThenBy(o => o.SF_Category)
                               .ThenBy(o => o.LevelName)
                               .ThenBy(o => o.General_Area_ID)
                               .GroupBy(g => new
                               {
                                   g.PremiseLocation,
                                   g.LevelName,
                                   g.PremiseID,
                                   g.Multiplex_ID,
                                   g.Toilet_Type,
                                   g.General_Area_ID,
                                   g.Object_SF_Zone
                               }).ToList();
                    // The query result is emptied at once. Only the list, typed by the anonymous
                    // key, is kept and refilled with matching groups from GroupBAAreaObj.
                    // Anonymous types with identical member names and types in one assembly share
                    // a type, so those groups can be added.
                    GroupByUFA.Clear();
                    foreach (var sfInfo in GroupByC2)
                    {
                        // An area group matches in one of two ways. The first needs the same
                        // location and level, the same premises and multiplex IDs with null
                        // treated as "", no toilet type, and the same zone. The second needs an
                        // area with no premises or multiplex ID and a non-empty zone equal to the
                        // fitment zone, with location and level ignored. For example, a PremiseID
                        // of null on one side and "" on the other still match.
                        var gUFA = GroupBAAreaObj
                            .Where(g => g.Key.PremiseLocation == sfInfo.Key.PremiseLocation &&
                                        g.Key.LevelName == sfInfo.Key.level && 
                                        (string.IsNullOrEmpty(g.Key.PremiseID) ? "" : g.Key.PremiseID) == (string.IsNullOrEmpty(sfInfo.Key.PremiseID) ? "" : sfInfo.Key.PremiseID) && (string.IsNullOrEmpty(g.Key.Multiplex_ID) ? "" : g.Key.Multiplex_ID) == (string.IsNullOrEmpty(sfInfo.Key.Multiplex_ID)? "": sfInfo.Key.Multiplex_ID)
                                        && string.IsNullOrEmpty(g.Key.Toilet_Type)
                                        && (string.IsNullOrEmpty(g.Key.Object_SF_Zone) ? "" : g.Key.Object_SF_Zone) == (string.IsNullOrEmpty(sfInfo.Key.sFZone) ? "" : sfInfo.Key.sFZone)
                            ||
                                        (string.IsNullOrEmpty(g.Key.PremiseID)
                                        && string.IsNullOrEmpty(g.Key.Multiplex_ID)
                                        &&!string.IsNullOrEmpty(g.Key.Object_SF_Zone) &&
                                        (string.IsNullOrEmpty(g.Key.Object_SF_Zone) ? "" : g.Key.Object_SF_Zone) ==(string.IsNullOrEmpty(sfInfo.Key.sFZone) ? "" : sfInfo.Key.sFZone))
                            )
                        .ToList();
                        // A group matched by several fitment groups is added once for each of
                        // them.
                        foreach (var g in gUFA)
                        {
                            GroupByUFA.Add(g);
                        };
                    }
                    // All fitments, whatever their toilet type or room, grouped by location,
                    // premises, multiplex, level and room. This is used only to check whether a
                    // premises level has any fitment at all.
                    var GroupByC22 = SanitaryFamilies
                               .GroupBy(g => new
                               {
                                   PremiseLocation = g.PermiseLocation,
                                   g.PremiseID,
                                   Multiplex_ID = g.MultiplexID,
                                   level = g.LevelName,
                                   g.RoomName
                               }).ToList();
                    // Candidates are areas with a listed Use 1 other than the domestic kitchen
                    // value, with a zone and no toilet type. They are sorted before grouping, so
                    // the appended groups come out in location, elevation and premises order.
                    var GroupByUFA2 = AllUFAAreadetails.Where(w => Para.SFUFA_Use_1NotNA.Contains(w.UFA_Use_1)
                                                                 && w.UFA_Use_1 != Para.SFUFA_Use_1DomesticKitchenUFS
                                                                 && !string.IsNullOrEmpty(w.Object_SF_Zone)
                                                                 && string.IsNullOrEmpty(w.Toilet_Type))
                               .OrderBy(o => o.PremiseLocation)
                               .ThenBy(o => o.Elevation)
                               .ThenBy(o => o.PremiseID)
                               .ThenBy(o => o.Multiplex_ID)
                               .ThenBy(o => o.Object_SF_Zone)
                               .ThenBy(o => o.SF_Category)
                               .ThenBy(o => o.LevelName)
                               .ThenBy(o => o.General_Area_ID)
                               .GroupBy(g => new
                               {
                                   g.PremiseLocation,
                                   g.LevelName,
                                   g.PremiseID,
                                   g.Multiplex_ID,
                                   g.Toilet_Type,
                                   g.General_Area_ID,
                                   g.Object_SF_Zone
                               })
                               .ToList();
                    foreach (var gUFA in GroupByUFA2)
                    {
                        // An area is added only when its location and level have no fitment group
                        // for the same premises. The premises ID treats null and "" as equal, but
                        // the multiplex ID is compared directly, so null and "" differ there.
                        if (GroupByC22
                            .Where(g => g.Key.PremiseLocation == gUFA.Key.PremiseLocation &&
                                        g.Key.level == gUFA.Key.LevelName &&
                                        (string.IsNullOrEmpty(g.Key.PremiseID)?"": g.Key.PremiseID) == (string.IsNullOrEmpty(gUFA.Key.PremiseID)? "": gUFA.Key.PremiseID) && g.Key.Multiplex_ID == gUFA.Key.Multiplex_ID
                            ).Count() == 0)
                        {
                            GroupByUFA.Add(gUFA);
                        }
                    }
                    // These headers are used by the UFA table next to the raw fitment table. The
                    // table gets the served groups, the furniture instances and the domestic and
                    // non-domestic sets built earlier.
                    sheetData.HeaderNames = new List<string>() { "Premises Location","Level","Premises ID/\r\nMultiplex ID", "Room Name","Use 1","Sanitary Fitment Category under Cap 123i","Area ID","UFA \r\n(sq.m)","Remark" };
                    SummarizeTables.SanFitFamiliesTableT2(sheetData, OrangeTables3, 2, EndColumn, GroupByUFA, FuritureSanitaryFamilies, GroupbydomappwithExemption.Concat(GroupbynondomappExemption), "UFA and Use 1 (for rooms served by Not separate for Male/Female or Domestic) - Raw Data");

                    EndColumn = 24;
                    // The same fitment filter is used, but here the zone comes from the fitment
                    // object's own Obj_SF_Zone and not from the room parameter.
                    var GroupByC3 = SanitaryFamilies
                              .Where(g => g.Room_Id > 0 && (Para.SFNotSeparateForMaleOrFemale == g.ToiltetType || Para.SFNotSeparateForMaleOrFemaleAccessible == g.ToiltetType || Para.SFDomestic == g.ToiltetType))
                              .GroupBy(g => new
                              {
                                  sfZone = g.Obj_SF_Zone,
                                  PremiseLocation = g.PermiseLocation,
                                  g.PremiseID,
                                  Multiplex_ID = g.MultiplexID,
                                  level = g.LevelName
                              }).ToList();

                    var GroupByUFA3 = new List<AreaObject>();
                    // Only areas with a premises ID, multiplex ID or name value can be linked to a
                    // fitment group by the rules below.
                    var GroupAreaObjByLevelArr = AllUFAAreadetails.Where( w => !string.IsNullOrEmpty(w.MulitplexIDorPremiseIDorName));

                    foreach (var SFinstance in GroupByC3)
                    {
                        foreach (var UFAObj in GroupAreaObjByLevelArr)
                        {
                            // First rule: the same location and premises ID on the same level,
                            // with a non-empty premises ID. The alternative is the same location
                            // and the same non-empty multiplex ID, on any level.
                            if ((UFAObj.PremiseLocation == SFinstance.Key.PremiseLocation &&
                                UFAObj.PremiseID == SFinstance.Key.PremiseID &&
                                UFAObj.LevelName == SFinstance.Key.level && !string.IsNullOrEmpty(UFAObj.PremiseID))
                            || (UFAObj.PremiseLocation == SFinstance.Key.PremiseLocation && UFAObj.Multiplex_ID == SFinstance.Key.Multiplex_ID && !string.IsNullOrEmpty(UFAObj.Multiplex_ID)))
                            {
                                // The Any check keeps GroupByUFA3 free of repeats when the same
                                // area is matched by several fitment groups or by both rules.
                                if (!GroupByUFA3.Any(item => 
                                (item.Id == UFAObj.Id)
                                && (item.PremiseLocation == UFAObj.PremiseLocation) 
                                && (item.PremiseID == UFAObj.PremiseID)
                                && (item.Multiplex_ID == UFAObj.Multiplex_ID) 
                                && (item.LevelName == UFAObj.LevelName)))
                                {
                                    GroupByUFA3.Add(UFAObj);
                                }
                            }
                            // Second rule: the same location, an area with a premises or multiplex
                            // ID, and equal non-empty zones, on any level.
                            if (UFAObj.PremiseLocation == SFinstance.Key.PremiseLocation && 
                            (!string.IsNullOrEmpty(UFAObj.PremiseID) || !string.IsNullOrEmpty(UFAObj.Multiplex_ID))
                                && (!string.IsNullOrEmpty(SFinstance.Key.sfZone) 
                                    && !string.IsNullOrEmpty(UFAObj.Object_SF_Zone))
                            && SFinstance.Key.sfZone == UFAObj.Object_SF_Zone)
                            {
                                if (!GroupByUFA3.Any(item
                                => (item.Id == UFAObj.Id) 
                                && (item.PremiseLocation == UFAObj.PremiseLocation)
                                && (item.PremiseID == UFAObj.PremiseID) 
                                && (item.Multiplex_ID == UFAObj.Multiplex_ID) 
                                && (item.LevelName == UFAObj.LevelName)))
                                {
                                    GroupByUFA3.Add(UFAObj);
                                }
                            }
                        };
                    }
                    // The matched areas are grouped by location, and each location gets its own
                    // calculation tables.
                    var GroupByPremiseLocation = GroupByUFA3.GroupBy(g => new { g.PremiseLocation });
                    // These toilet-type areas are passed to every calculation table, whatever the
                    // current location group is.
                    var NotSeparatedToiletAreaObjs = AreaObjs.Where(w => (w.Toilet_Type == Para.SFNotSeparateForMaleOrFemale || w.Toilet_Type == Para.SFNotSeparateForMaleOrFemaleAccessible || w.Toilet_Type == Para.SFDomestic)).ToList();

                    int RowS1T1 = 2;
                    int TableNo = 1;
                    foreach (var premisesGroup in GroupByPremiseLocation)
                    {
                        // A Use 1 value in this set puts the area into its own table, with a
                        // "Largest population/ unit size" column in place of the premises ID
                        // column.
                        var specialGroup = new HashSet<string>() { "1a_Single family house", "1b_Flats (five or more flats per staircase)", "1b_Flats", "1c_Tenement houses",
                            "2_Boarding houses", "2_Hostels or hotels", "2_Dormitories", "2_Transient Accommodation (Others)" };
                        // Each location yields up to two tables. GroupBy keeps first-appearance
                        // order, so whichever group appears first in the location's areas is
                        // written first.
                        var useGroups = premisesGroup.GroupBy(obj => specialGroup.Contains(obj.UFA_Use_1) ? "Special Group" : "Other Group");
                        foreach (var useGroup in useGroups)
                        {
                            int tableStartRow = RowS1T1;
                            string tableTitle = "";
                            if (useGroup.Key == "Special Group")
                            {
                                tableTitle = "Sanitary Fitment Calculation of ";
                                sheetData.HeaderNames = new List<string>() { "Level", "Largest population/ unit size", "Use 1", "UFA\r\n(sq.m)", "Population \r\nFactor", "Total Population",
                                    "No. of WC\r\n(Req'd)", "No. of WC\r\n(Pro'd)", "No. of Urinal\r\n(Req'd)", "No. of Urinal\r\n(Pro'd)", "No. of Basin\r\n(Req'd)", "No. of Basin\r\n(Pro'd)",
                                    "No. of Bath/\r\nShower\r\n(Req'd)", "No. of Bath/\r\nShower\r\n(Pro'd)", "Non-Comformity check" };
                            }
                            else
                            {
                                tableTitle = "Sanitary Fitment Calculation (not separate for Male/Female) of ";
                                sheetData.HeaderNames = new List<string>() { "Level", "Premises ID/Multiplex ID", "Use 1", "UFA\r\n(sq.m)", "Population \r\nFactor", "Total Population",
                                    "No. of WC\r\n(Req'd)", "No. of WC\r\n(Pro'd)", "No. of Urinal\r\n(Req'd)", "No. of Urinal\r\n(Pro'd)", "No. of Basin\r\n(Req'd)", "No. of Basin\r\n(Pro'd)",
                                    "No. of Bath/\r\nShower\r\n(Req'd)", "No. of Bath/\r\nShower\r\n(Pro'd)", "Non-Comformity check" };
                            }
                            // The table writer returns the row where the next table starts, so the
                            // tables stack downward in the same columns.
                            RowS1T1 = OrangeTables.SFOrangeTableScenario1T1(sheetData, app, OrangeTables3, RowS1T1, EndColumn, useGroup, NotSeparatedToiletAreaObjs, SanitaryFamilies, tableTitle);
                            // The name covers one row above the table start through three rows
                            // above the returned row, across the 15 header columns. For example, a
                            // start at row 2 with 20 returned gives rows 1 to 17. The number
                            // suffix keeps each workbook name distinct.
                            AddingNameForRange(workbook, OrangeTables3, tableStartRow - 1, RowS1T1 - 3, EndColumn, EndColumn + 14, "sf_not_separated_table" + TableNo.ToString());
                            TableNo++;
                        }
                    }

                    #endregion

                    #region Separated for male & female

                    // The "Separated" sheet starts with the same storey summary, this time with a
                    // zone column.
                    EndColumn = 2;
                    sheetData.HeaderNames = new List<string>() { "Level", "No. of Storey (Quantity)", "Sanitary Fitment \r\nZone" };
                    SummarizeTables.SummaryTableSF_2(sheetData, OrangeTables2, 2, EndColumn, GroupbylNameSource, AreaObjs, "Level with Area Plan");

                    EndColumn = 6;
                    sheetData.HeaderNames = new List<string>() { "Sanitary Fitment \r\nZone", "Premises Location", "Level", "Premises ID", "Room Name", "Toilet Type", "Fitment Name",
                        "Sanitary Fitment \r\nZone involves typical floors and non-typical floors?", "Number of fitment", "No. of Storey (Quantity)", "Total Number of fitment" };
                    // Raw data here covers fitments in a room whose toilet type is set and is not
                    // one of the three non-separated or domestic types. The room name is taken
                    // from the room element itself.
                    var GroupByF3 = SanitaryFamilies
                               .Where(g => g.Room_Id > 0 && !string.IsNullOrEmpty(g.ToiltetType)
                                           && Para.SFNotSeparateForMaleOrFemale != g.ToiltetType
                                           && Para.SFNotSeparateForMaleOrFemaleAccessible != g.ToiltetType
                                           && Para.SFDomestic != g.ToiltetType)
                               .GroupBy(g => new
                               {
                                   sFZone = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString(),
                                   PremiseLocation = g.PermiseLocation,
                                   level = g.LevelName,
                                   RoomName = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).Name,
                                   ToiletType = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).LookupParameter("BUD-GBP-SanFit-Toilet_Type")?.AsString(),
                                   g.FamilyName
                               }).ToList();
                    SummarizeTables.SanFitFamiliesTableT1(sheetData, OrangeTables2, 2, EndColumn, GroupByF3, AreaObjs, "Provided Toilet and Sanitary Fitment (Others) - Raw Data");

                    EndColumn = 18;
                    // Areas without a toilet type are grouped by zone, category, level, use,
                    // override and area ID. Below, only the groups whose zone has separated
                    // fitments are kept.
                    var GroupByUFAOthers = AllUFAAreadetails.Where(g => string.IsNullOrEmpty(g.Toilet_Type))
                               .OrderBy(o => o.Object_SF_Zone)
                               .ThenBy(o => o.SF_Category)
                               .ThenBy(o => o.LevelName)
                               .ThenBy(o => o.General_Area_ID)
                               .GroupBy(g => new
                               {
                                   g.Object_SF_Zone,
                                   g.SF_Category,
                                   g.LevelName,
                                   g.UFA_Use_1,
                                   g.Overriding_Occupancy_Factor,
                                   g.General_Area_ID
                               }).ToList();
                    var GroupByUFAServed = AllUFAAreadetails
                               .OrderBy(o => o.Object_SF_Zone)
                               .ThenBy(o => o.SF_Category)
                               .ThenBy(o => o.LevelName)
                               .ThenBy(o => o.General_Area_ID)
                               .GroupBy(g => new
                               {
                                   g.Object_SF_Zone,
                                   g.SF_Category,
                                   g.LevelName,
                                   g.UFA_Use_1,
                                   g.Overriding_Occupancy_Factor,
                                   g.General_Area_ID
                               }).ToList();
                    // The list is emptied at once and refilled through the zone match below; this
                    // is the same typed-list reuse as earlier.
                    GroupByUFAServed.Clear();
                    var GroupByC4 = SanitaryFamilies
                               .Where(g => g.Room_Id > 0 && !string.IsNullOrEmpty(g.Obj_SF_Zone)
                                           && (Para.SFNotSeparateForMaleOrFemale != g.ToiltetType && Para.SFNotSeparateForMaleOrFemaleAccessible != g.ToiltetType && Para.SFDomestic != g.ToiltetType))
                               .GroupBy(g => new
                               {
                                   sFZone = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString(),
                                   PremiseLocation = g.PermiseLocation,
                                   g.PremiseID,
                                   Multiplex_ID = g.MultiplexID,
                                   level = g.LevelName
                               }).ToList();
                    // An area group is served when any separated fitment group has the same zone
                    // as read from the room parameter. Location and level are not compared.
                    foreach (var gUFA in GroupByUFAOthers)
                    {
                        if (GroupByC4.Where(g => g.Key.sFZone == gUFA.Key.Object_SF_Zone).Count() > 0)
                        {
                            GroupByUFAServed.Add(gUFA);
                        }
                    }
                    sheetData.HeaderNames = new List<string>() { "Sanitary Fitment \r\nZone", "Premises Location", "Level", "Room Name", "Use 1", "Sanitary Fitment Category under Cap 123i", "Area ID",
                        "Sanitary Fitment \r\nZone involves typical floors and non-typical floors?", "UFA for Single Storey\r\n(sq.m)", "No. of Storey (Quantity)", "Total UFA (m²)",
                        "Actual Count", "No. of Seats", "Bench Length\r\n(m)", "Population \r\nFactor\r\n(For uses not under Cap 123i)",
                        "Male to Female Ratio\r\n(For uses not under Cap 123i)", "Non-Comformity check" };
                    SummarizeTables.SanFitFamiliesTableT2(sheetData, OrangeTables2, 2, EndColumn, GroupByUFAServed, FuritureSanitaryFamilies, AreaObjs, "UFA and Use 1 (for rooms served by (others) toilets) - Raw Data");

                    EndColumn = 36;
                    string patternStr = "";
                    // These seat and bench flags are set on the shared area objects before the
                    // calculation tables are written.
                    foreach (var Ufao in AllUFAAreadetails)
                    {
                        if (Para.seatsClassifcations.Contains(Ufao.UFA_Use_1))
                        {
                            // The family name setting must contain at least three '-'-separated
                            // parts. Fewer parts throw an IndexOutOfRangeException, which the
                            // outer catch reports.
                            string[] seatNameParts = Para.funritureSeatsbSanFitFamily.Split('-');
                            // The inline (?i) makes the rest of the pattern case-insensitive, and
                            // the parts are not escaped. With parts "A", "B" and "C" the pattern
                            // is ^.*(?i)A-B.*(?i)C.*$, which matches "xa-b_yc".
                            patternStr = "^.*(?i)" + seatNameParts[0] + "-" + seatNameParts[1] + ".*(?i)" + seatNameParts[2] + ".*$";
                            // A seat counts only when it sits in this area's room (Room_Id equals
                            // the area Id) and has the same document zone.
                            int seatCount = FuritureSanitaryFamilies.Count(w => Regex.IsMatch(w.FamilyName, patternStr) && Ufao.Id == w.Room_Id && Ufao.Doc_SF_Zone == w.Doc_SF_Zone);
                            if (seatCount > 0)
                            {
                                Ufao.isExistNoofSeats = true;
                            }
                        }
                        if (Para.benchClassifcations.Contains(Ufao.UFA_Use_1))
                        {
                            string[] benchNameParts = Para.funritureBenchsbSanFitFamily.Split('-');
                            patternStr = "^.*(?i)" + benchNameParts[0] + "-" + benchNameParts[1] + ".*(?i)" + benchNameParts[2] + ".*$";
                            // Any matching bench in the room with a positive width sets the flag.
                            // The loop keeps going, but a later bench cannot clear the flag.
                            var benchInstances = FuritureSanitaryFamilies.Where(w => Regex.IsMatch(w.FamilyName, patternStr) && Ufao.Id == w.Room_Id && Ufao.Doc_SF_Zone == w.Doc_SF_Zone);
                            double benchWidth = 0.0;
                            foreach (var bench in benchInstances)
                            {
                                benchWidth = bench.BenchWidth;
                                if (benchWidth > 0.0)
                                {
                                    Ufao.isExistNoofSeats = true;
                                }
                            }
                        }
                        // This check runs after both seat tests, so an overriding person count
                        // always wins and clears the flag.
                        if (Ufao.Overriding_Person_Count > 0.0)
                        {
                            Ufao.isExistNoofSeats = false;
                        }
                    }

                    sheetData.HeaderNames = new List<string>() { "Sanitary Fitment \r\nZone", "Level (Room Name)", "Sanitary Fitment Category under Cap 123i", "UFA\r\n(sq.m)",
                        "Population Factor/\r\nActual Count", "Total Population" };
                    // GetOccupancyFactor is placed in the grouping key, so areas in the same zone
                    // and category that share a factor and overrides are combined into one
                    // population row across levels.
                    var objNUFA = new SanFit();
                    // Areas without a toilet type and with a real Use 1 (not empty and not
                    // "(none)") are kept. The sort before grouping fixes the row order of the
                    // calculation table.
                    var GroupBySACat = AllUFAAreadetails.Where(w => string.IsNullOrEmpty(w.Toilet_Type) && !string.IsNullOrEmpty(w.UFA_Use_1) && w.UFA_Use_1 != "(none)")
                    .OrderBy(o => o.Object_SF_Zone)
                    .ThenBy(o => o.SF_Category)
                    .ThenBy(o => o.LevelName)
                    .ThenBy(o => o.General_Area_ID)
                    .GroupBy(g => new
                    {
                        Object_SF_Zone = g.Object_SF_Zone,
                        SF_Category = g.SF_Category,
                        Factor = objNUFA.GetOccupancyFactor(g.UFA_Use_1 ?? ""),
                        OverridePersonCount = g.Overriding_Occupancy_Factor,
                        MaleFemaleRatio = g.MaleFemaleRatio,
                        SFOverridingMaleToFemaleRatio = g.SF_Overriding_Male_to_Female_Ratio,
                        CapacityofSFZObj = g.SFZoneCapacity
                    }).ToList();
                    var GroupBySACat1 = AllUFAAreadetails
                              .OrderBy(o => o.Object_SF_Zone)
                              .ThenBy(o => o.SF_Category)
                              .ThenBy(o => o.LevelName)
                              .ThenBy(o => o.General_Area_ID)
                              .GroupBy(g => new
                              {
                                  Object_SF_Zone=g.Object_SF_Zone,
                                  SF_Category = g.SF_Category,
                                  Factor = objNUFA.GetOccupancyFactor(g.UFA_Use_1??""),
                                  OverridePersonCount = g.Overriding_Occupancy_Factor,
                                  MaleFemaleRatio = g.MaleFemaleRatio,
                                  SFOverridingMaleToFemaleRatio = g.SF_Overriding_Male_to_Female_Ratio,
                                  CapacityofSFZObj = g.SFZoneCapacity

                              })

                              .ToList();

                    // The list is emptied at once and refilled with groups whose zone has
                    // separated fitments, using the same key-shape reuse as earlier.
                    GroupBySACat1.Clear();
                    var GroupByC23 = SanitaryFamilies
                               .Where(g => g.Room_Id > 0 && !string.IsNullOrEmpty(g.Obj_SF_Zone)
                                           && (Para.SFNotSeparateForMaleOrFemale != g.ToiltetType && Para.SFNotSeparateForMaleOrFemaleAccessible != g.ToiltetType && Para.SFDomestic != g.ToiltetType))
                               .GroupBy(g => new
                               {
                                   sFZone = ExtensionforFamilyInstanceObj.GetElement(g, g.Room_Id, g.RevitLinkInstanceId).LookupParameter("BUD-GBP-SanFit-SF_Zone")?.AsString(),
                                   PremiseLocation = g.PermiseLocation,
                                   g.PremiseID,
                                   Multiplex_ID = g.MultiplexID,
                                   level = g.LevelName
                               }).ToList();
                    foreach (var gUFA in GroupBySACat)
                    {
                        if (GroupByC23.Where(g => g.Key.sFZone == gUFA.Key.Object_SF_Zone).Count() > 0)
                        {
                            GroupBySACat1.Add(gUFA);
                        }
                    }

                    // The zero-factor groups are removed from a copy, because removing them from
                    // the list being looped over would throw an InvalidOperationException.
                    var exceptZeroFactorGroup = GroupBySACat1.Select(item => item).ToList();
                    foreach (var group in GroupBySACat1)
                    {
                        if (group.Key.Factor == 0)
                        {
                            exceptZeroFactorGroup.Remove(group);
                        }
                    }

                    // The returned DataTable must contain the Object_SF_Zone, SF_Category,
                    // OverrideMaleFemaleRatio and TotalPopulation columns that the consolidation
                    // below reads by name.
                    DataTable resultTable = OrangeTables.SFOrangeTableT1(sheetData, OrangeTables2, app, 2, EndColumn, exceptZeroFactorGroup, FuritureSanitaryFamilies, "Sanitary Fitment Calculation");

                    // The name spans rows 2 through 2 plus the row count, across six columns. For
                    // example, 10 rows give rows 2 to 12 in columns 36 to 41.
                    AddingNameForRange(workbook, OrangeTables2, 2, 2 + resultTable.Rows.Count, EndColumn, EndColumn + 5, "sf_separated_table1");    

                    // The rows are summed into one total population per zone, category and
                    // male-to-female ratio. Sum over double? skips nulls and returns 0 when
                    // nothing is left.
                    var consolidatedResults = resultTable.AsEnumerable()
                        .GroupBy(row => new
                        {
                            Category = row.Field<string>("Object_SF_Zone"),
                            SubCategory = row.Field<string>("SF_Category"),
                            SubCategory2 = row.Field<string>("OverrideMaleFemaleRatio")
                        })
                        .Select(grp => new
                        {
                            grp.Key.Category,
                            grp.Key.SubCategory,
                            grp.Key.SubCategory2,
                            TotalValue = grp.Sum(r => r.Field<double?>("TotalPopulation"))
                        });

                    var result = new DataTable("GroupedTable");
                    result.Columns.Add("Object_SF_Zone", typeof(string));
                    result.Columns.Add("SF_Category", typeof(string));
                    result.Columns.Add("OverrideMaleFemaleRatio", typeof(string));
                    result.Columns.Add("TotalPopulation", typeof(double));

                    foreach (var consolidated in consolidatedResults)
                    {
                      // Combinations with a zero total population are left out of the fitment
                      // table.
                      if (consolidated.TotalValue != 0.0)
                          result.Rows.Add(consolidated.Category, consolidated.SubCategory, consolidated.SubCategory2, consolidated.TotalValue);
                    }

                    // A single SF_Category of "4" switches the fitment table to the wider header
                    // with the extra bath/shower columns and the residential banner.
                    bool chelper = false;
                    int HelperRowsColumn1 = 15;
                    foreach (DataRow row in result.Rows)
                    {
                        if (row[1].ToString() == "4")
                        {
                            chelper = true;
                            break;
                        }
                    }
                    // The repeated labels differ by leading or trailing spaces, so every header
                    // string stays distinct.
                    EndColumn = 43;
                    if (chelper)
                    {
                        sheetData.HeaderNames = new List<string>() { "Sanitary Fitment \r\nZone",
                                                                                       "Sanitary Fitment Category under Cap 123i",
                                                                                       "Total Population",
                                                                                       "Male to Female Ratio",
                                                                                       "No. of Male",
                                                                                       "No. of Female",
                                                                                       "No. of WC\r\n(Req'd)",
                                                                                       "No. of WC\r\n(Pro'd)",
                                                                                       "No. of Urinal\r\n(Req'd)",
                                                                                       "No. of Urinal\r\n(Pro'd)",
                                                                                       "No. of Basin\r\n(Req'd)",
                                                                                       "No. of Basin\r\n(Pro'd)",
                                                                                       "No. of WC\r\n(Req'd) ",
                                                                                       "No. of WC\r\n(Pro'd) ",
                                                                                       "No. of Basin\r\n(Req'd) ",
                                                                                       "No. of Basin\r\n(Pro'd) ",
                                                                                       " No. of Basin\r\n(Req'd) ",
                                                                                       " No. of Basin\r\n(Pro'd) ",
                                                                                       "No. of Bath/\r\nShower\r\n(Req'd) ",
                                                                                       "No. of Bath/\r\nShower\r\n(Pro'd) ",
                                                                                       "Non-Comformity check" };
                    }
                    else
                    {
                        sheetData.HeaderNames = new List<string>() { "Sanitary Fitment \r\nZone",
                                                                                       "Sanitary Fitment Category under Cap 123i",
                                                                                       "Total Population",
                                                                                       "Male to Female Ratio",
                                                                                       "No. of Male",
                                                                                       "No. of Female",
                                                                                       "No. of WC\r\n(Req'd)",
                                                                                       "No. of WC\r\n(Pro'd)",
                                                                                       "No. of Urinal\r\n(Req'd)",
                                                                                       "No. of Urinal\r\n(Pro'd)",
                                                                                       "No. of Basin\r\n(Req'd)",
                                                                                       "No. of Basin\r\n(Pro'd)",
                                                                                       "No. of WC\r\n(Req'd) ",
                                                                                       "No. of WC\r\n(Pro'd) ",
                                                                                       "No. of Basin\r\n(Req'd) ",
                                                                                       "No. of Basin\r\n(Pro'd) ",
                                                                                       "Non-Comformity check" };
                    }

                    // The banner on row 1 sits above the header columns. With EndColumn 43, "Male"
                    // spans columns 49 to 54, which cover the WC, urinal and basin pairs, and
                    // "Female" spans columns 55 to 58.
                    OrangeTables2.Cells[1, EndColumn+ 6] = "Male";
                    // Alerts are turned off again because merging can prompt when the range
                    // already holds values.
                    app.DisplayAlerts = false;
                    OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn +6], OrangeTables2.Cells[1, EndColumn + 11]].Merge();
                    OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 6], OrangeTables2.Cells[1, EndColumn + 11]].WrapText = true;
                    OrangeTables2.Cells[1, EndColumn + 6].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                   
                    OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 6], OrangeTables2.Cells[1, EndColumn + 11]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                    OrangeTables2.Cells[1, EndColumn + 12] = "Female";
                    OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 12], OrangeTables2.Cells[1, EndColumn + 15]].Merge();
                    OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 12], OrangeTables2.Cells[1, EndColumn + 15]].WrapText = true;
                    OrangeTables2.Cells[1, EndColumn +12].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                 
                    OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 12], OrangeTables2.Cells[1, EndColumn + 15]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                    // The residential banner (columns 59 to 62 with EndColumn 43) is added only
                    // when the table has the bath/shower columns.
                    if (chelper)
                    {
                        OrangeTables2.Cells[1, EndColumn + 16] = "For Residential Buildings only";
                        OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 16], OrangeTables2.Cells[1, EndColumn + 19]].Merge();
                        OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 16], OrangeTables2.Cells[1, EndColumn + 19]].WrapText = true;
                        OrangeTables2.Cells[1, EndColumn + 16].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                      
                        OrangeTables2.Range[OrangeTables2.Cells[1, EndColumn + 16], OrangeTables2.Cells[1, EndColumn + 19]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    }
                    app.DisplayAlerts = true;

                    // This receives the consolidated table and not the raw one, so each fitment
                    // row corresponds to one zone, category and ratio total.
                    OrangeTables.SFOrangeTableT2(sheetData, app, OrangeTables2, 2, EndColumn, result, SanitaryFamilies, AllUFAAreadetails, AreaObjs, chelper);

                    // The width of the named range follows the header set: 19 extra columns with
                    // the residential columns, 15 without.
                    if (chelper)
                    {
                        HelperRowsColumn1 = 19;
                    }
                    else
                    {
                        HelperRowsColumn1 = 15;
                    }
                    // The name starts at banner row 1. Its end row uses the row count of the first
                    // calculation table.
                    AddingNameForRange(workbook, OrangeTables2, 1, 2 + resultTable.Rows.Count, EndColumn, EndColumn + HelperRowsColumn1, "sf_separated_table2");

                    #endregion

                    #region Accessible WC Provision

                    EndColumn = 2;
                    sheetData.HeaderNames = new List<string>() { "Provided Sanitary Fitment \r\n - Level",
                                                                                  "Total No. of WC\r\n(Pro'd)",
                                                                                  "No. of accessible WC\r\n(Req'd)",
                                                                                  "No. of accessible WC\r\n(Pro'd)",
                                                                                  "Non-Comformity check"
                                
                                                                                 };

                    // Each location group gets one accessible WC table, stacked downward. The
                    // returned row is the start of the next table.
                    int AccTableNo = 1;
                    int AccStartRow = 2;
                    foreach (var levelGroup in GroupbylNameSource)
                    {
                        int nextRow = OrangeTables.SFOrangeTableT5(sheetData, app, OrangeTables1, AccStartRow, EndColumn, levelGroup, SanitaryFamilies, AreaObjs, "Accessible WC provision");
                        // As with the other named ranges, the name ends three rows above the next
                        // start and carries a running number.
                        AddingNameForRange(workbook, OrangeTables1, AccStartRow, nextRow - 3, EndColumn, EndColumn + 3, "sf_accessibleWC_table" + AccTableNo.ToString());
                        AccStartRow = nextRow;
                        AccTableNo++;
                    }

                    EndColumn = 8;
                    sheetData.HeaderNames = new List<string>() { "Level","Toilet Name","Total No. of Urinal\r\n(Pro'd)",
                                                                                  "No. of accessible urinal\r\n(Req'd)",
                                                                                  "No. of accessible urinal\r\n(Pro'd)",
                                                                                  "Non-Comformity check" };
                    // This matches any family name that contains the urinal family setting,
                    // ignoring case.
                    patternStr = "^.*(?i)" + Para.UrinalSanFitFamily + ".*$";
                    // Only urinals in a room and outside domestic toilets are counted, grouped by
                    // location.
                    var GroupbyLevelArrurinal = SanitaryFamilies.Where(g => g.Room_Id > 0 &&
                                                Regex.IsMatch(g.FamilyName, patternStr) && Para.SFDomestic != g.ToiltetType
                                              ).GroupBy(g => new
                                              {
                                                  PremiseLocation = g.PermiseLocation,
                                              }).ToList();
                    AccTableNo = 1;
                    // The start row resets to 2, so the urinal tables at column 8 run alongside
                    // the WC tables.
                    AccStartRow = 2;
                    foreach (var urinalGroup in GroupbyLevelArrurinal)
                    {
                        int nextRow = OrangeTables.SFOrangeTableT6(sheetData, OrangeTables1, AccStartRow, EndColumn, urinalGroup, SanitaryFamilies, AreaObjs, "Accessible urinal provision ");
                        AddingNameForRange(workbook, OrangeTables1, AccStartRow, nextRow - 3, EndColumn, EndColumn + 4, "sf_accessibleUrinal_table" + AccTableNo.ToString());
                        AccStartRow = nextRow;
                        AccTableNo++;
                    }

                    #endregion
                    // With alerts off, SaveAs overwrites an existing file without asking.
                    app.DisplayAlerts = false;

                    #region Release Excel Objects
                    // The font is applied to every sheet in the workbook, including the default
                    // one.
                    foreach (Excel.Worksheet ws in workbook.Worksheets)
                    {
                        ws.Cells.Font.Size = 12;
                        ws.Cells.Font.Name = "Times New Roman";
                    }

                    // The path is the one chosen in the dialog. Only the path and the access mode
                    // are given; every other argument is left at its default.
                    workbook.SaveAs(saveFileDialog.FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    // Closing all workbooks here leaves only the Excel application for the finally
                    // block to quit.
                    workbooks.Close();
                    #endregion
                    // The file is offered for opening only after it is saved and closed, so no
                    // workbook is open in this process when it opens.
                    var openAnswer = MessageBox.Show("Do You Want to open the File", "Open", MessageBoxButtons.YesNo);
                    if (openAnswer == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // UseShellExecute opens the file with whatever program is registered
                            // for .xlsx. A failure is shown here and does not reach the outer
                            // catch.
                            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo
                            {
                                FileName = saveFileDialog.FileName,
                                UseShellExecute = true
                            };
                            System.Diagnostics.Process.Start(processStartInfo);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Unable to open Excel file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                }
            }

            catch (Exception ex)
            {

                // Any failure in the export, including errors from the table writers, ends here
                // with the full exception text. Execute still receives a normal return.
                MessageBox.Show("An Error has occurred.\r\nPlease contact the BIM Helpdesk at helpdesk@support.example\r\n\r\nError details:\r\n" + ex.ToString(), "Error", MessageBoxButtons.OK);

            }
            finally
            {
                // Quits the hidden Excel without asking to save, whether the export ended or failed.
                if (app != null)
                {
                    app.DisplayAlerts = false;
                    app.Quit();
                }
            }
        }
        
        /// <summary>
        /// Adds a workbook-level name for the rectangle whose corners are (startRow, startColumn)
        /// and (endRow, endColumn), both inclusive. For example, rows 2 to 12 and columns 36 to 41
        /// make a range of 11 by 6 cells. The name must be valid in Excel, and each caller adds a
        /// running number to keep its names apart.
        /// </summary>
        public void AddingNameForRange(Excel.Workbook workbook, Excel.Worksheet worksheet, int startRow, int endRow, int startColumn, int endColumn, string rangeName)
        {
            Excel.Range range = worksheet.Range[worksheet.Cells[startRow, startColumn], worksheet.Cells[endRow, endColumn]];
            workbook.Names.Add(rangeName, range);
        }
    }
}
