/*
 * Builds one sheet table that checks provided floor areas against allowed GFA exemptions. It
 * writes a header row coloured by column kind, then one row per area group, filling each cell by
 * matching the header text. Columns depend on each other through shared local totals, so a limit
 * or comparison is right only if the columns that feed it come earlier in the header list. After
 * each row, the group's exempted area is shared out across its areas, and their ExemptedGFAarea
 * and AccountableGFA are rewritten. Any exception stops the table part way and shows its message.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static void Item14dataOrangeTableT1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName, double FlatsCount, IEnumerable<AreaObject> AllDomOrNonDomesticAreas)
        {

            #region Table performa

            try
            {
                // The title gets every header name except the last two.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 2).ToList(), wksheet);
                #region Table
                // Sets the row above the header to 50 points and the header row itself to 30.
                wksheet.Cells[startRow - 1, startCol].RowHeight = 50;
                wksheet.Cells[startRow, startCol].RowHeight = 30;
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    if (ExcelData.HeaderNames[i].Contains("Exempted GFA area"))
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    }
                    else if (ExcelData.HeaderNames[i].Contains("Non-Comformity check"))
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    }
                    // Sizes each column to fit its header text plus 3 characters, so a long
                    // multi-line header gives a wide column.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                #endregion
                // Row offset of the current group; data rows start one row below the header, at
                // startRow + 1 + sn.
                int sn = 0;
                // These totals are declared outside the group loop, so they carry from one group's
                // row to the next. A column that reads one before its own column has set it in
                // this row gets the previous group's value, or 0 for the first group.
                double TotalDomesticGFA = 0,
                percentageAdomesticGFA = 0,
                Totalnondomesticgfa = 0,
                noOFflats = 0,
                flatAreapercentage = 0,
                exemptedAreavalue = 0;
                double ExemptedArea = 0;
                string Greater_Lesser = "";


                #region Results
                // Each group of area objects becomes one table row.
                foreach (var items in groupedareaObjects)
                {
                    #region Summary All bublic Areas
                    for (int y = 0; y < ExcelData.HeaderNames.Count; y++)
                    {
                        // Recomputed at the start of every column: the group's provided area is
                        // the sum of RoomArea × NoofStory. For example, 10 m² on 3 storeys plus 5
                        // m² on 1 storey gives 35.
                        if (items.Any()) ExemptedArea = Math.Round(items.Sum(s => s.RoomArea * s.NoofStory), 3);
                        switch (ExcelData.HeaderNames[y])
                        {
                            case "Premises Location":
                                var premiceLocation = items.Select(s => s.PremiseLocation).Distinct();
                                var premilocationID = CombinedIDStr(premiceLocation, false);
                                wksheet.Cells[sn + startRow + 1, y + startCol] = premilocationID;
                                break;
                            case "Floor Level":
                                var Levelorders = items.OrderBy(o => o.Elevation).Select(s => s.TypLvNameRange).Distinct();
                                var levelIDs = CombinedIDStr(Levelorders, true);
                                wksheet.Cells[sn + startRow + 1, y + startCol] = levelIDs;
                                break;
                            case "Area ID":
                                var ids = items.Select(s => s.General_Area_ID).Distinct();
                                var areaIDs = CombinedIDStr(ids, false);
                                wksheet.Cells[sn + startRow + 1, y + startCol] = areaIDs;
                                break;
                            case "Total Domestic GFA of the Building Served\r\n(m²)":
                            case "Total Non-domestic GFA of the Building Served\r\n(m²)":
                                // Both header variants use the same sum of NoofStory ×
                                // AccountableGFA over every area passed in, not just this group.
                                // The result feeds both percentage limits below.
                                TotalDomesticGFA = AllDomOrNonDomesticAreas.Select(s => s.NoofStory * s.AccountableGFA).Sum();
                                wksheet.Cells[sn + startRow + 1, y + startCol] = TotalDomesticGFA;
                                break;

                            case "(A)\r\n0.2% of the Total Domestic GFA\r\n(m²)":
                                // Limit (A) is 0.2% of the total, so a total of 50,000 m² gives
                                // 100.
                                wksheet.Cells[sn + startRow + 1, y + startCol] = percentageAdomesticGFA = Math.Round(TotalDomesticGFA * 0.002, 3);
                                break;

                            case "0.2% of the Total Non-domestic GFA subject to Max. Cap at 120m²\r\n(m²)":
                                // Capped limit: a total of 80,000 m² gives 160, which is cut to
                                // 120. A total of 40,000 m² gives 80.
                                wksheet.Cells[sn + startRow + 1, y + startCol] = Totalnondomesticgfa = Math.Round(Math.Min(120, TotalDomesticGFA * 0.002), 3);
                                break;

                            case "No. of Flats of the Building Served":
                                wksheet.Cells[sn + startRow + 1, y + startCol] = noOFflats = FlatsCount;
                                break;

                            case "(B)\r\n5m² for every 50 flats\r\n(m²)":
                                // Limit (B) counts only complete blocks of 50 flats. For example,
                                // 120 flats gives floor(2.4) = 2 blocks, so 10 m².
                                var xx = Math.Floor(noOFflats / 50) * 5;
                                wksheet.Cells[sn + startRow + 1, y + startCol] = flatAreapercentage = xx;
                                break;

                            case "Smaller Value of (A) & (B)\r\n(m²)":
                                // Below 50 flats, (B) would be 0, so (A) is used on its own
                                // instead of the smaller of the two.
                                if (noOFflats >= 50)
                                {
                                    wksheet.Cells[sn + startRow + 1, y + startCol] = exemptedAreavalue = ((percentageAdomesticGFA > flatAreapercentage) ? flatAreapercentage : percentageAdomesticGFA);
                                }
                                else
                                {
                                    wksheet.Cells[sn + startRow + 1, y + startCol] = exemptedAreavalue = percentageAdomesticGFA;
                                }
                                break;

                            case " ":

                                // The group passes if either the smaller of (A) and (B) or the
                                // capped limit reaches the provided area. Only a failure turns the
                                // cell red and leaves "<" for the later columns to read.
                                if (exemptedAreavalue >= ExemptedArea || Totalnondomesticgfa >= ExemptedArea)
                                {
                                    Greater_Lesser = " ≥";
                                }
                                else
                                {
                                    Greater_Lesser = "<";
                                    wksheet.Cells[sn + startRow + 1, y + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                }
                                wksheet.Cells[sn + startRow + 1, y + startCol] = Greater_Lesser;
                                break;

                            case "GFA Exempted / Area Provided\r\n(m²)":
                                wksheet.Cells[sn + startRow + 1, y + startCol] = ExemptedArea;
                                break;

                            case "Non-Comformity check":
                                // Relies on Greater_Lesser from the " " column earlier in the same
                                // row. The message is stored on the group's first area object
                                // only.
                                if (Greater_Lesser == "<")
                                {
                                    wksheet.Cells[sn + startRow + 1, y + startCol] = $"Provided size exceeds max. permitted size";
                                    wksheet.Cells[sn + startRow + 1, y + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);

                                    //comfertable view update
                                    items.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                    items.FirstOrDefault().ComfortableCheck.Message = $"Provided size exceeds max. permitted size";
                                    items.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                }
                                break;

                            case "Exempted GFA area\r\n(m²)":
                                if (Greater_Lesser == "<")
                                {
                                    // On failure, nothing is exempted. This zero is still in
                                    // ExemptedArea at the sharing step below only if no later
                                    // column follows, because each new column recomputes
                                    // ExemptedArea first.
                                    wksheet.Cells[sn + startRow + 1, y + startCol] = ExemptedArea = 0;
                                    foreach (var comm in items)
                                    {
                                        comm.ExemptedGFAarea = comm.MiCExemptedArea;
                                    }
                                }
                                else
                                {
                                    wksheet.Cells[sn + startRow + 1, y + startCol] = ExemptedArea;
                                }
                                break;

                            default:
                                break;
                        }
                        // The cell's displayed text is read back and passed to the shared
                        // formatter along with the cell's row and column offsets.
                        string result = wksheet.Cells[sn + startRow + 1, y + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, result, wksheet, y, sn);

                    }

                    // Moves the next group down one row.
                    sn++;
                    var areaLists = items.AsEnumerable().ToList();
                    // Weighted by storeys, as in the provided-area sum, so the shares below add
                    // back up to ExemptedArea only when each NoofStory is 1.
                    var TotalRmAreas = areaLists.Sum(n => n.RoomArea * n.NoofStory);

                    // Shares the exemption in proportion to RoomArea. For example, 12 m² exempted
                    // over rooms of 10 and 20 m² on one storey gives 4 and 8. A zero total makes
                    // each share NaN.
                    areaLists.ForEach(n => n.ExemptedGFAarea = ExemptedArea * n.RoomArea / TotalRmAreas);
                    // Accountable GFA is the single-storey room area minus its share, not
                    // multiplied by storeys.
                    areaLists.ForEach(n => n.AccountableGFA = n.RoomArea - n.ExemptedGFAarea);
                }


                #endregion
                #endregion
            }
            catch (Exception e)
            {
                // Rows written before the failure stay on the sheet, and the rest of the table is
                // not written.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            #endregion
        }
    }
}
