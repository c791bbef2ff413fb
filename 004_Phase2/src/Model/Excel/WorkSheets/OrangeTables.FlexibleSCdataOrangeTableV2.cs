/*
 * Writes one row per site-coverage area group into an Excel worksheet, under a title and a
 * dark-orange header row, and fills each cell by matching its header name to a calculation. For
 * each group it sums the roof-over area, adds balcony or platform concessions, subtracts a tenth
 * of the MiC floor area, and compares the result, as a percentage of site area, with a
 * height-based permitted limit. A group that exceeds its limit or comes out negative has a
 * ComfortableCheck set on its first AreaObject, which records this sheet's name. TablesData
 * helpers draw the title, headers and per-cell formatting.
 */
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Color = System.Drawing.Color;
using ComfortableCheck = Phase2.Model.Report.ComfortableCheck;
using Element = Autodesk.Revit.DB.Element;
using Parameters = Phase2.Model.Parameters.Parameters;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// If SiteArea is zero and the sub-total is positive, the percentage becomes positive
        /// infinity, which is above any limit, so the row is marked as exceeded.
        /// </summary>
        public static void FlexibleSCdataOrangeTableV2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, string titleName, IEnumerable<IGrouping<object, AreaObject>> groupedSCAreas, double SiteArea, double StreelLevel, IEnumerable<IGrouping<string, AreaObject>> groupedSetBackAreas, IEnumerable<AreaObject> DomExemptAObjs, IEnumerable<AreaObject> NonDomExemptAObjs)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange);

                // The sheet is renamed after the title and headers are drawn, and this name is
                // later copied into each ComfortableCheck.SheetName.
                wksheet.Name = ExcelData.Name;
                // Para supplies the definition strings that areas are filtered against: domestic
                // and non-domestic coverage, the concessions to be modified, wider corridor, and
                // MiC.
                var Para = new Parameters.Parameters();
                // i counts data rows, so group i is written to row startRow + 1 + i, directly
                // under the header row.
                var i = 0;//index
                var LvName = "";
                double DomConcessionGFA = 0;
                double MiCGFA = 0;
                double WCGFA = 0;
                double SubtotalSC = 0;
                var PassorNot = groupedSetBackAreas.FirstOrDefault()?.FirstOrDefault()?.SiteSetbackPass;

                foreach (var group in groupedSCAreas)
                {
                    // These are reset for each group because (B), (C) and (D) only assign them
                    // when matching areas exist, so a floor without matches shows zero and does
                    // not inherit the previous floor's figures.
                    DomConcessionGFA = 0;
                    WCGFA = 0;
                    MiCGFA = 0;

                    // An empty group makes FirstOrDefault return null, and the property read then
                    // throws; the catch block below handles that exception.
                    var FlSimpHeight = group.FirstOrDefault().FlexibleSiteCoverageSimplifiedHeight;
                    double m = 0;
                    double totalSCAreamm = 0;
                    double TotalProposedSCinPerc = 0;

                    // If the group's definition matches neither pair in "Use", the limit stays 0,
                    // so any positive proposed SC is reported as exceeded.
                    double PermittedPercAPP132 = 0;
                    string useType = "";

                    // Domestic roof-over areas leave out areas whose concession is counted in (B)
                    // or (C), so those areas are not counted twice. The query runs when column (A)
                    // reads it.
                    var Domaareas = group.Where(w => w.SiteCoverageDefinition == Para.DomSCvalue && !Para.SCstobeModified.Contains(w.GFA_Concession_Definition) && w.GFA_Concession_Definition != Para.WiderCorridorValue);

                    var NonDomaareas = group.Where(w => w.SiteCoverageDefinition == Para.NonDomSCvalue && !Para.SCstobeModified.Contains(w.GFA_Concession_Definition) && w.GFA_Concession_Definition != Para.WiderCorridorValue);

                    // Columns are filled in header order, and later columns read values set by
                    // earlier ones: "Floor Level" sets LvName, "Use" sets useType and the
                    // permitted limit, and (A), (B) and (D) feed the sub-total, which feeds "Proposed
                    // SC" and "Remarks". If the header list is reordered so that a consumer comes
                    // before its producer, that column reads the previous floor's values or zero.
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Floor Level":
                                // The chained assignment both writes the level name and keeps it
                                // in LvName, which (B), (C) and (D) use to select areas on the
                                // same floor.
                                wksheet.Cells[i + startRow + 1, j + startCol] =
                                    LvName = group.FirstOrDefault()?.LevelName;
                                break;

                            case "Use":
                                var lSCdef = group.FirstOrDefault()?.SiteCoverageDefinition;

                                // Either of these two non-domestic definitions selects the
                                // non-domestic limit.
                                if (lSCdef == "Area for non-domestic site coverage calculations" || lSCdef == "Non-Domestic site coverage deducted from calculations")
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol]
                                  = "Non-Domestic";
                                    // The permitted percentage depends on the first area's
                                    // simplified flexible-coverage height, not on the measured
                                    // height column.
                                    PermittedPercAPP132 = NonDomesticBuildingPermitSCAtSpecificHeight(FlSimpHeight);
                                    useType = "nondomestic";
                                }
                                else if (lSCdef == "Domestic site coverage deducted from calculations" || lSCdef == "Area for domestic site coverage calculations")
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol]
                                    = "Domestic";
                                    PermittedPercAPP132 = DomesticBuildingPermitSCAtSpecificHeight(FlSimpHeight);
                                    useType = "domestic";
                                }

                                break;

                            case "Height from mean street level (m)":
                                // Elevation is converted from feet to metres before StreelLevel is
                                // subtracted, so StreelLevel must already be in metres. For
                                // example, an elevation of 12 m and a street level of 2 m give a
                                // height of 10 m.
                                var Elevation = UnitConversion.FeettoM(group.FirstOrDefault().Elevation);
                                wksheet.Cells[i + startRow + 1, j + startCol] =
                                    m = Elevation - StreelLevel; break;

                            case "Area ID":
                                // The IDs of every area in the group are combined into this one
                                // cell.
                                var combinedIDStr = CombinedIDStr(group.Select(s => s.General_Area_ID), false);
                                wksheet.Cells[i + startRow + 1, j + startCol] = combinedIDStr;
                                break;

                            case "(A)\r\nRoof over area (m²)":
                                // Any useType other than "domestic", including an empty one, sums
                                // the non-domestic areas.
                                if (useType == "domestic")
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol]
                                    = totalSCAreamm = Domaareas.Sum(s => s.RoomArea);
                                }
                                else
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol]
                                              = totalSCAreamm = NonDomaareas.Sum(s => s.RoomArea);
                                }

                                break;

                            case "(B)\r\nAccountable SC of Balcony/UP/Combined AC Platform":
                                if (useType == "domestic")
                                {
                                    // Areas are matched by level name across all of
                                    // DomExemptAObjs, not only within this group. This column uses
                                    // AccountableGFA rather than RoomArea.
                                    var h = DomExemptAObjs.Where(n => Para.SCstobeModified.Contains(n.GFA_Concession_Definition) && n.Level.Name == LvName);
                                    if (h.Any())
                                        DomConcessionGFA = h.Sum(s => s.AccountableGFA);
                                }
                                wksheet.Cells[i + startRow + 1, j + startCol] = DomConcessionGFA;

                                break;

                            case "(C)\r\nExempted SC of Wider Corridor":
                                if (useType == "domestic")
                                {
                                    // The wider-corridor exemption is shown for information only,
                                    // because the sub-total formula does not subtract (C).
                                    var wc = DomExemptAObjs.Where(n => n.GFA_Concession_Definition == Para.WiderCorridorValue && n.Level.Name == LvName);
                                    if (wc.Any())
                                        WCGFA = wc.Sum(s => s.RoomArea);
                                }

                                wksheet.Cells[i + startRow + 1, j + startCol] = WCGFA;
                                break;

                            case "(D)\r\nDisregarded SC for 10 % MiC Floor Area":
                                // Only a tenth of each MiC area is disregarded. For example, 50 m²
                                // of MiC floor gives 5 m².
                                var mi = group.Where(n => n.GFA_Concession_2_Definition == Para.MiCvalue && n.Level.Name == LvName);
                                if (mi.Any())
                                    MiCGFA = mi.Sum(s => s.RoomArea / 10);

                                wksheet.Cells[i + startRow + 1, j + startCol] = MiCGFA;
                                break;

                            case "Sub - total:\r\n(A) + (B) - (D)":
                                // The result is roof-over area plus balcony concession, minus the
                                // MiC allowance. For example, 100 + 20 - 5 = 115 m².
                                wksheet.Cells[i + startRow + 1, j + startCol]
                                        = SubtotalSC = totalSCAreamm + DomConcessionGFA - MiCGFA;
                                break;

                            case "Proposed SC":
                                // The ratio is rounded to three decimals. For example, 115 m² on a
                                // 1,000 m² site gives 11.5.
                                TotalProposedSCinPerc = Math.Round((SubtotalSC / SiteArea) * 100.00, 3);
                                wksheet.Cells[i + startRow + 1, j + startCol] =
                                TotalProposedSCinPerc + "%";
                                wksheet.Cells[i + startRow + 1, j + startCol].NumberFormat = "0.000%";

                                // The comparison uses the rounded number held in
                                // TotalProposedSCinPerc, not the text written to the cell.
                                if (TotalProposedSCinPerc > PermittedPercAPP132)
                                    wksheet.Cells[i + startRow + 1, j + startCol].Interior.Color
                                     = ColorTranslator.ToOle(Color.Red);
                                break;

                            case "Permitted SC under APP-132":
                                wksheet.Cells[i + startRow + 1, j + startCol]
                                     = PermittedPercAPP132 + "%";
                                wksheet.Cells[i + startRow + 1, j + startCol].NumberFormat = "0.000%";
                                break;

                            case "Remarks":
                                var Remarks = "";
                                // The negative case is tested first, so a negative percentage is
                                // never reported as "Ok", even though it is below the limit.
                                if (TotalProposedSCinPerc < 0)
                                {
                                    Remarks = "Actual SC < 0";
                                    wksheet.Cells[i + startRow + 1, j + startCol].Interior.Color
                                         = ColorTranslator.ToOle(Color.Red);

                                    // The check is attached only to the group's first area, and it
                                    // replaces any check that area already carried.
                                    group.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                    group.FirstOrDefault().ComfortableCheck.Message = "Actual SC < 0";
                                    group.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                }
                                else if (TotalProposedSCinPerc <= PermittedPercAPP132)
                                    Remarks = "Ok";
                                else
                                {
                                    Remarks = "Exceeded Permitted SC";
                                    wksheet.Cells[i + startRow + 1, j + startCol].Interior.Color
                                         = ColorTranslator.ToOle(Color.Red);
                                    group.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                    group.FirstOrDefault().ComfortableCheck.Message = "Exceeded Permitted SC";
                                    group.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                }

                                wksheet.Cells[i + startRow + 1, j + startCol] = Remarks;
                                break;
                        }

                        // The cell's displayed text, read after the write, is passed to
                        // FormatCells together with the column and row offsets.
                        var value2 = (string)wksheet.Cells[i + startRow + 1, j + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, value2, wksheet, j, i);
                    }

                    i++;
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the table with a message. Rows already written stay on the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                // Nothing is rethrown, so the caller continues as if the table had completed.
                return;
            }
        }
    }
}
