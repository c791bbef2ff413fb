using Phase2.Core.Commands;
using Phase2.Model.Calculation;
using Phase2.Model.Excel;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Report;
using Phase2.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Color = System.Drawing.Color;

namespace Phase2.ViewModel
{
    /// <summary>
    /// ExcuteSummary, the workbook job of the export commands: mode 2 is the Lands Department
    /// (SelteVel) area checking report of NorriBexExportCommand ("Area Checking"), mode 1 the BD
    /// workbook of BDExportCommand. As SanFitCommand.SanfitCreator does, it asks for the file,
    /// builds the area objects, writes the tables (mode 2: SelteVelCheckingTable and
    /// NOFAaOrangeTable to GFAaOrangeTable, the summary's rows from the CheckingReportRowData
    /// builders), saves, and offers to open the file. The steps both modes share sit in the
    /// methods below ExcuteSummary.
    /// </summary>
    public partial class MainViewModel
    {
        public void ExcuteSummary(int mode)
        {
            string path = AskSummaryPath();
            // Cancel does nothing, as in SanFit.
            if (path == null) { return; }

            Excel.Application app = new Excel.Application();
            Excel.Workbooks workbooks = app.Workbooks;
            Excel.Workbook workbook = workbooks.Add();
            List<AreaObject> AreaObjs = CreateSummaryAreaObjects(out List<LevelObject> levelObjects);
            // The checking table merges cells that hold text; Excel would ask about each.
            app.DisplayAlerts = false;
            if (mode == 1) { BuildingsDepartmentSummary(workbook, AreaObjs, levelObjects); }
            else { LandsDepartmentSummary(workbook, AreaObjs); }
            app.DisplayAlerts = true;
            SaveSummaryWorkbook(workbooks, workbook, path);
            AskToOpenSummary(path);
        }

        #region Mode 2: Lands Department area checking report

        /// <summary>
        /// The summary sheet (tables 1-5 of OrangeTables.SelteVelCheckingTable) and the five
        /// raw-data sheets behind it.
        /// </summary>
        private void LandsDepartmentSummary(Excel.Workbook workbook, List<AreaObject> AreaObjs)
        {
            var Para = new Phase2.Model.Parameters.Parameters();
            string yes = Para.RevitBoolParaYesValue;

            // BD scheme GFA plus exempt areas per side: SanFit's GroupbydomappwithExemption and
            // GroupbynondomappExemption come to exactly these unions. SelteVel exempt areas: the
            // LND exempt lists.
            var BDdom = AreaObjs.Where(a => Para.DomGFAvalues.Contains(a.GFA_Definition) || Para.DomExemptAreavalues.Contains(a.GFA_Definition)).ToList();
            var BDnon = AreaObjs.Where(a => Para.NonDomGFAvalues.Contains(a.GFA_Definition) || Para.NonDomExemptAreavalues.Contains(a.GFA_Definition)).ToList();
            var SVdom = AreaObjs.Where(a => Para.LNDDomExemptAreavalues.Contains(a.GFA_Definition)).ToList();
            var SVnon = AreaObjs.Where(a => Para.LNDNonDomExemptAreavalues.Contains(a.GFA_Definition)).ToList();

            // Sheets.Add inserts before the active sheet, so they are added last tab first: the
            // tabs run Summary Report, SC, GFA, NOFA, Greenery, Open Space, then Excel's Sheet1.
            Excel.Worksheet openSpaceSheet = AddSummarySheet(workbook, "Open Space Raw Data");
            Excel.Worksheet greenerySheet = AddSummarySheet(workbook, "Greenery Raw Data");
            Excel.Worksheet nofaSheet = AddSummarySheet(workbook, "NOFA Raw Data");
            Excel.Worksheet gfaSheet = AddSummarySheet(workbook, "GFA Raw Data");
            Excel.Worksheet scSheet = AddSummarySheet(workbook, "SC Raw Data");
            Excel.Worksheet summarySheet = AddSummarySheet(workbook, "Summary Report");

            ExcelSheetData data = new ExcelSheetData();
            var rawHeaders = new List<string> { "Level Name", "BIM Object ID", "Name", "Quantity", "Area" };

            #region Raw data sheets
            // Each table gets the areas its flag columns read, with the headers its body switches on.
            data.HeaderNames = rawHeaders.Concat(new[] { "Curtain walling system", "Caretaker's/watchman office", "Caretaker's/watchman quarters",
                "Owners' corporation / owners' committee office", "Domestic Ad hoc items under lease", "Non Domestic Ad hoc items under lease" }).ToList();
            var scAreas = AreaObjs.Where(a => new[] { a.Sc_Curtain_Wall, a.SC_Caretaker_Office, a.SC_Caretaker_Quarter, a.SC_Owner_Office, a.Dom_SC_Misc_Deduction, a.NonDom_SC_Misc_Deduction }.Contains(yes));
            OrangeTables.ScCalcaOrangeTable(data, scSheet, 2, 2, scAreas);
            AddingNameForRange(workbook, scSheet, 2, LastRow(scSheet), 2, 1 + data.HeaderNames.Count, "lnd_sc_raw_data");

            data.HeaderNames = rawHeaders.Concat(new[] { "GFA Definition", "Private car parking spaces, \r\nloading and unloading spaces", "Covered walkways required under lease",
                "Residential Care Homes for the Elderly", "Government Accommodation", "Public transport terminus", "Public Vehicle Park", "Ad hoc items under lease",
                "Area to be disregarded from SelteVel \r\nGFA calculations only", "Area to be disregarded from BD GFA calculations only" }).ToList();
            OrangeTables.GFAaOrangeTable(data, gfaSheet, 2, 2, BDdom, BDnon, SVdom, SVnon, AreaObjs);
            AddingNameForRange(workbook, gfaSheet, 2, LastRow(gfaSheet), 2, 1 + data.HeaderNames.Count, "lnd_gfa_raw_data");

            data.HeaderNames = rawHeaders.Concat(new[] { "NOFA Classification", "Ad hoc items under lease" }).ToList();
            OrangeTables.NOFAaOrangeTable(data, nofaSheet, 2, 2, AreaObjs.Where(a => a.NOFAClassification == yes || a.NOFA_Misc_Deduction == yes));
            AddingNameForRange(workbook, nofaSheet, 2, LastRow(nofaSheet), 2, 1 + data.HeaderNames.Count, "lnd_nofa_raw_data");

            // Greenery areas: a greenery definition (counted at GreeneryPercent by the summary),
            // a green roof or an ad hoc item.
            var greeneries = AreaObjs.Where(a => Para.GreeneryValues.Contains(a.GreeneryDefinition)).OrderBy(a => a.Elevation);
            data.HeaderNames = rawHeaders.Concat(new[] { "Area for green roof calculations", "Ad hoc items under lease" }).ToList();
            OrangeTables.GreeneryOrangeTable(data, greenerySheet, 2, 2, AreaObjs.Where(a => Para.GreeneryValues.Contains(a.GreeneryDefinition) || a.GreeneryGreenRoof == yes || a.Greenery_Misc_Deduction == yes));
            AddingNameForRange(workbook, greenerySheet, 2, LastRow(greenerySheet), 2, 1 + data.HeaderNames.Count, "lnd_greenery_raw_data");

            data.HeaderNames = rawHeaders.Concat(new[] { "Open Space Classification", "Ad hoc items under lease" }).ToList();
            OrangeTables.OpenSpaceaOrangeTable(data, openSpaceSheet, 2, 2, AreaObjs.Where(a => a.OpenSpaceClassification == yes || a.OpenSpace_Misc_Deduction == yes));
            AddingNameForRange(workbook, openSpaceSheet, 2, LastRow(openSpaceSheet), 2, 1 + data.HeaderNames.Count, "lnd_openspace_raw_data");
            #endregion

            #region Summary inputs
            // ActualSCPR: its producer, OverallPRSCCal, writes the BD "Overall PR & SC Cal." sheet
            // and needs the BD tables first, so the figures are computed here the way it does:
            // GFA = accountable GFA x storeys of the BD GFA areas (no lift-shaft apportionment in
            // this report). SC (the SC tables of ItemScCalculationOrangeTable1 are BD only): the areas
            // for site coverage calculations less those deducted from it, drawn once.
            var actual = new ActualSCPR
            {
                GFA_D = AreaObjs.Where(a => Para.DomGFAvalues.Contains(a.GFA_Definition)).Sum(a => a.AccountableGFA * a.NoofStory),
                GFA_ND = AreaObjs.Where(a => Para.NonDomGFAvalues.Contains(a.GFA_Definition)).Sum(a => a.AccountableGFA * a.NoofStory),
                SC_D_Over15mInArea = AreaObjs.Where(a => a.SiteCoverageDefinition == Para.DomSCvalue).Sum(a => a.RoomArea)
                                   - AreaObjs.Where(a => a.SiteCoverageDefinition == Para.DomSCDeductvalue).Sum(a => a.RoomArea),
                SC_ND_Over15mInArea = AreaObjs.Where(a => a.SiteCoverageDefinition == Para.NonDomSCvalue).Sum(a => a.RoomArea)
                                    - AreaObjs.Where(a => a.SiteCoverageDefinition == Para.NonDomSCDeductvalue).Sum(a => a.RoomArea),
            };
            // ActualConcession: each figure is AreaObject.ExemptArea of the BD exempt areas for
            // its concession number (the three "14" items by their own label).
            ActualConcession domConcession = ConcessionAreas(AreaObjs.Where(a => Para.DomExemptAreavalues.Contains(a.GFA_Definition)), Para.Concession14CounterDomValue);
            ActualConcession nonDomConcession = ConcessionAreas(AreaObjs.Where(a => Para.NonDomExemptAreavalues.Contains(a.GFA_Definition)), Para.Concession14CounterNonDomValue);
            // The Max./Min. row: the LND_Lease_Req_*_Max/Min_SC/GFA_Area global parameters.
            var maxMin = new CheckingReportRowData
            {
                DomMaxValForSc = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Max_SC_Area),
                DomMinValForSc = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Min_SC_Area),
                NonDomMaxValForSc = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Max_SC_Area),
                NonDomMinValForSc = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Min_SC_Area),
                DomMaxValForGFA = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Max_GFA_Area),
                DomMinValForGFA = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Min_GFA_Area),
                NonDomMaxValForGFA = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Max_GFA_Area),
                NonDomMinValForGFA = Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Min_GFA_Area),
            };
            #endregion

            #region Summary Report
            // The table reads values at offsets 1, 2, 5 and 6 (SelteVelCheckingTable); offset 4, which
            // it has no case for, is "Remarks", and each "Non-domestic ..." header follows its
            // domestic partner.
            data.HeaderNames = new List<string> { "Description", "Area required/permitted \r\nunder lease", "Non-domestic area required/permitted \r\nunder lease",
                "GBP Drawing No.", "Remarks", "Area on BIM", "Non-domestic area on BIM", "Compliance Checklist\r\n(Y/ N/ N.A.)" };
            // Table 1 starts at row 9 (its Domestic/Non-domestic labels are fixed there) and
            // table 2 at row 18 (its section rows are fixed at 23 and 34); tables 3-5 follow with
            // one blank row each, so table 5 ends at row 66, above the sign-off block at row 67.
            var tables = new[]
            {
                (startRow: 9, rows: 3, title: "1. SC", rowData: CheckingReportRowData.LandsDSCData(actual, BDdom, BDnon, SVdom, SVnon, AreaObjs)),
                (startRow: 18, rows: 24, title: "2. GFA", rowData: CheckingReportRowData.LandsDGFAData(actual, domConcession, nonDomConcession, BDdom, BDnon, SVdom, SVnon, AreaObjs)),
                (startRow: 46, rows: 3, title: "3. NOFA", rowData: CheckingReportRowData.LandsDNOFAData(BDdom, BDnon, AreaObjs)),
                (startRow: 53, rows: 6, title: "4. Greenery", rowData: CheckingReportRowData.SelteVelGreeneryData(BDdom, BDnon, AreaObjs, greeneries)),
                (startRow: 63, rows: 3, title: "5. Open Space", rowData: CheckingReportRowData.SelteVelOpenSpaceData(BDdom, BDnon, AreaObjs)),
            };
            for (int t = 0; t < tables.Length; t++)
            {
                OrangeTables.SelteVelCheckingTable(data, summarySheet, tables[t].startRow, 2, t + 1, tables[t].rows, tables[t].title, tables[t].rowData, maxMin);
                AddingNameForRange(workbook, summarySheet, tables[t].startRow - 1, tables[t].startRow + tables[t].rows, 2, 1 + data.HeaderNames.Count, "lnd_summary_table" + (t + 1));
            }
            // Compliance of the Max./Min. rows: within the lease's range on both sides;
            // the other rows' checklist is left to the checking officer, as the table leaves it.
            summarySheet.Cells[10, 9] = MaxMinCompliance(actual.SC_D_Over15mInArea, maxMin.DomMaxValForSc, maxMin.DomMinValForSc, actual.SC_ND_Over15mInArea, maxMin.NonDomMaxValForSc, maxMin.NonDomMinValForSc);
            summarySheet.Cells[19, 9] = MaxMinCompliance(actual.GFA_D, maxMin.DomMaxValForGFA, maxMin.DomMinValForGFA, actual.GFA_ND, maxMin.NonDomMaxValForGFA, maxMin.NonDomMinValForGFA);
            summarySheet.Cells[10, 9].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            summarySheet.Cells[19, 9].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            #endregion
        }

        /// <summary>
        /// The ActualConcession figures of one side: AreaObject.ExemptArea per concession number of
        /// the rows of LandsDGFAData; the "14" items share a number, so each is taken by its label.
        /// </summary>
        private static ActualConcession ConcessionAreas(IEnumerable<AreaObject> exemptAreas, string counterValue)
        {
            var Para = new Phase2.Model.Parameters.Parameters();
            // ExemptArea splits GFA_Concession_Definition, so areas without one stay out.
            var areas = exemptAreas.Where(a => !string.IsNullOrEmpty(a.GFA_Concession_Definition)).ToList();
            Func<string, double> byNo = no => AreaObject.ExemptArea(areas, no);
            Func<string, double> byLabel = label => AreaObject.ExemptArea(areas.Where(a => a.GFA_Concession_Definition == label), "14");
            return new ActualConcession
            {
                NonMandatoryPlantRoom = byNo("20"),
                NonMandatoryPipeDuct = byNo("22"),
                Chimney = byNo("19"),
                LiftShaft = byNo("18"),
                CoveredWalkwayTrellisHorizontalScreen = byNo("17"),
                WiderCorridor = byNo("06"),
                Balcony = byNo("05"),
                UtilityPlatform = byNo("12"),
                NonStructuralWall = byNo("11"),
                VoidforDuplex = byNo("26"),
                VoidoverEntrance = byNo("25"),
                CaretakerWatchmanOffice = byLabel(counterValue),
                OwnerCorporationOffice = byLabel(Para.Concession14OwnerOfficeValue),
                CareTakerQuarter = byLabel(Para.Concession14CareTakerQuarterValue),
            };
        }

        /// <summary>
        /// "Y" when each side with a lease Max./Min. lies within it (a Max. of 0 sets no upper
        /// bound), "N" when one does not, "N.A." when the lease gives neither side a figure.
        /// </summary>
        private static string MaxMinCompliance(double dom, double domMax, double domMin, double nonDom, double nonDomMax, double nonDomMin)
        {
            if (domMax <= 0 && domMin <= 0 && nonDomMax <= 0 && nonDomMin <= 0) { return "N.A."; }
            Func<double, double, double, bool> within = (value, max, min) => value >= min - 0.0005 && (max <= 0 || value <= max + 0.0005);
            return within(dom, domMax, domMin) && within(nonDom, nonDomMax, nonDomMin) ? "Y" : "N";
        }

        #endregion

        #region Steps both modes share

        /// <summary>
        /// The save dialog of SanFit: default name the project's name; null when cancelled.
        /// </summary>
        private static string AskSummaryPath()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CreatePrompt = true;
            saveFileDialog.FileName = BDExportCommand.doc.ProjectInformation.Name;
            saveFileDialog.Title = "Save path of the file to be exported";
            return saveFileDialog.ShowDialog() == DialogResult.OK ? saveFileDialog.FileName : null;
        }

        /// <summary>
        /// The area objects with SanFit's pre-processing: the AreaObjectsCreator fallback, the
        /// "14 Counters" concessions made exempt, storeys per area-plan level (levelObjects: the
        /// roof levels, for the BD tables) and MulitplexIDorPremiseIDorName.
        /// </summary>
        private List<AreaObject> CreateSummaryAreaObjects(out List<LevelObject> levelObjects)
        {
            var Para = new Phase2.Model.Parameters.Parameters();
            List<AreaObject> AreaObjs;
            try
            {
                AreaObjs = AreaObjectsCreator();
            }
            catch (Exception)
            {
                AreaObjs = AreaObjectsCreatorForRevit2020();
            }
            foreach (var item in AreaObjs.Where(w => w.GFA_Concession_Definition == Para.Concession14CounterDomValue)) { item.GFA_Definition = Para.DomExemptAreavalue; }
            foreach (var item in AreaObjs.Where(w => w.GFA_Concession_Definition == Para.Concession14CounterNonDomValue)) { item.GFA_Definition = Para.NonDomExemptAreavalue; }

            // Accountable and exempted GFA are otherwise set only by the BD concession tables
            // (e.g. Item5_12Areat1Backup, Item14dataOrangeTableT1, Item26dataOrangeTable1), which may refine them: as a start an area in a BD
            // GFA list is wholly accountable and one in a BD exempt list wholly exempted.
            var gfaValues = Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).ToList();
            var exemptValues = Para.DomExemptAreavalues.Concat(Para.NonDomExemptAreavalues).ToList();
            foreach (var item in AreaObjs)
            {
                if (gfaValues.Contains(item.GFA_Definition)) { item.AccountableGFA = item.RoomArea; }
                else if (exemptValues.Contains(item.GFA_Definition)) { item.ExemptedGFAarea = item.RoomArea; }
            }

            levelObjects = SetStoreys(AreaObjs, Para);
            AreaObject.MultiplexIDPremiseID(AreaObjs);
            return AreaObjs;
        }

        /// <summary>
        /// SanFit's storey block: an area-plan level (a level with GFA or exempt areas) stands for
        /// the valid levels of its premises location from it up to the next area-plan level; the
        /// last one up to the top. Its areas get that count as NoofStory, the level range and the
        /// height in metres.
        /// </summary>
        private static List<LevelObject> SetStoreys(List<AreaObject> AreaObjs, Phase2.Model.Parameters.Parameters Para)
        {
            var levelObjects = new List<LevelObject>();
            string location = Para.NameBUDGBPCommonPremisesLocation;
            var orderedLevels = Collector.LevelsFromRevit.OrderBy(n => n.Elevation).ToList();
            var validLevels = orderedLevels.Where(w => w.LookupParameter(Para.NameBUDGBPLevelInvalidLevel)?.AsString() != "Subfloor Level"
                                                    && (w.LookupParameter(Para.NameBUDGBPLevelRoofOverhighestUFS)?.AsInteger() ?? 0) == 0).ToList();
            // As in SanFit, a level without the roof flag counts as a roof level here.
            var roofLevels = orderedLevels.Where(w => w.LookupParameter(Para.NameBUDGBPLevelRoofOverhighestUFS)?.AsInteger() != 0).ToList();
            var gfaAndExempt = Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).Concat(Para.DomExemptAreavalues).Concat(Para.NonDomExemptAreavalues).ToList();
            var planLevels = AreaObject.GetLevelwAObj(AreaObjs.Where(a => a.Level != null && gfaAndExempt.Contains(a.GFA_Definition))).OrderBy(o => o.Elevation).ToList();

            foreach (var group in planLevels.GroupBy(n => n.LookupParameter(location)?.AsString()))
            {
                var levels = group.ToList();
                for (int i = 0; i < levels.Count; i++)
                {
                    double thisEle = levels[i].Elevation;
                    double aboveEle = levels[(i + 1) % levels.Count].Elevation;
                    double height = aboveEle - thisEle;
                    bool top = !(aboveEle > thisEle);
                    var storeys = validLevels.Where(n => n.LookupParameter(location)?.AsString() == group.Key && n.Elevation >= thisEle && (top || n.Elevation < aboveEle)
                                                      && n.LookupParameter(Para.NameBUDGBPLevelInvalidLevel)?.AsString() != "Subfloor Level with GFA").ToList();
                    var roof = top ? roofLevels.FirstOrDefault(w => w.LookupParameter(location)?.AsString() == group.Key && w.Elevation >= thisEle) : null;
                    if (roof != null)
                    {
                        height = roof.Elevation - thisEle;
                        levelObjects.Add(new LevelObject
                        {
                            PremiseLocation = group.Key,
                            LevelOverHighestUFS = roof.Elevation,
                            BldgHeightRestriction = roof.LookupParameter(Para.NameBUDGBPLevelBuildingHeightRestrictionunderOZPLease)?.AsDouble() ?? 0,
                        });
                    }
                    string range = storeys.Count > 1 ? levels[i].Name + "-" + storeys.Last().Name : levels[i].Name;
                    foreach (var n in AreaObjs.Where(n => n.PremiseLocation == group.Key && n.Level != null && Math.Abs(n.Level.Elevation - thisEle) < 0.0000001))
                    {
                        n.NoofStory = storeys.Count;
                        n.TypLvNameRange = range;
                        n.TypLvTotalHghtinM = UnitConversion.FeettoM(height);
                    }
                }
            }
            return levelObjects;
        }

        /// <summary>A new sheet before the active one, with SanFit's tab colour.</summary>
        private static Excel.Worksheet AddSummarySheet(Excel.Workbook workbook, string name)
        {
            Excel.Worksheet sheet = workbook.Sheets.Add();
            sheet.Tab.Color = Color.FromArgb(0, 94, 151);
            sheet.Name = name;
            return sheet;
        }

        /// <summary>The last row a table wrote (the sheet's used range ends there).</summary>
        private static int LastRow(Excel.Worksheet sheet)
        {
            Excel.Range used = sheet.UsedRange;
            return used.Row + used.Rows.Count - 1;
        }

        /// <summary>
        /// Three decimals on every sheet, SanFit's font, then SaveAs and Close.
        /// </summary>
        private static void SaveSummaryWorkbook(Excel.Workbooks workbooks, Excel.Workbook workbook, string path)
        {
            foreach (Excel.Worksheet ws in workbook.Worksheets)
            {
                FormatDecimalPlaces(ws);
                ws.Cells.Font.Size = 12;
                ws.Cells.Font.Name = "Times New Roman";
            }
            workbook.SaveAs(path, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            workbooks.Close();
        }

        /// <summary>SanFit's "open the file?" prompt; Yes opens it in the program for .xlsx.</summary>
        private static void AskToOpenSummary(string path)
        {
            if (MessageBox.Show("Do You Want to open the File", "Open", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = path, UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Unable to open Excel file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion
    }
}
