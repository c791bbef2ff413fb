/*
 * Writes a floor-by-floor GFA schedule into an Excel worksheet, starting at column 12 (L). It
 * renames the sheet, puts a bold underlined heading one row above startRow, and builds an orange,
 * bordered header row. It then adds one data row per area object, taking each cell's value from
 * the header text, and finishes with a sub-total row for the accountable and disregarded GFA
 * columns. Any exception is shown in a message box instead of being thrown, so the sheet may be
 * left partly written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Excel rows start at 1, so startRow must be at least 2 for the heading cell at startRow -
        /// 1 to exist.
        /// </summary>
        public static void GFA_SCFloorSummarydata2(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, IEnumerable<AreaObject> areaObjects, string shceduleTextHeader)
        {
            try
            {
                wksheet.Name = ExcelData.Name;

                wksheet.Cells[startRow - 1, 12] = shceduleTextHeader;

                wksheet.Cells[startRow - 1, 12].Font.Size = 12;
                wksheet.Cells[startRow - 1, 12].Font.Underline = true;
                wksheet.Cells[startRow - 1, 12].Font.Bold = true;

                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + 12] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + 12].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);

                    wksheet.Cells[startRow, i + 12].Font.Bold = true;
                    // Starts each column's width from its header text, e.g. "Level" (5 characters)
                    // gives width 12.
                    wksheet.Cells[startRow, i + 12].ColumnWidth = ExcelData.HeaderNames[i].Length + 7;
                    wksheet.Cells[startRow, i + 12].BorderAround(System.Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + 12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                }
                string accountableCritrea = "Accountable GFA";
                string disregardedCritrea = "Disregarded GFA";
                int count = 0;
                foreach (var item in areaObjects)
                {
                    for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                    {
                        // The header text alone decides which property fills the cell. A header
                        // that no case matches leaves the cell empty, but it still gets a border
                        // below.
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Premises Location":
                                wksheet.Cells[count + startRow + 1, i + 12] = item.PremiseLocation;
                                wksheet.Cells[count + startRow + 1, i + 12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            case "Level":
                                wksheet.Cells[count + startRow + 1, i + 12] = item.LevelName;
                                wksheet.Cells[count + startRow + 1, i + 12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            case "Area ID":
                                wksheet.Cells[count + startRow + 1, i + 12] = item.General_Area_ID;
                                break;
                            case "Name":
                                wksheet.Cells[count + startRow + 1, i + 12] = item.Name;
                                wksheet.Cells[count + startRow + 1, i + 12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            case "Area (m²)":
                                wksheet.Cells[count + startRow + 1, i + 12] = item.RoomArea;
                                wksheet.Cells[count + startRow + 1, i + 12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            case "Disregarded GFA":
                                wksheet.Cells[count + startRow + 1, i + 12] = item.ExemptedGFAarea;
                                wksheet.Cells[count + startRow + 1, i + 12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            case "Accountable GFA":
                                wksheet.Cells[count + startRow + 1, i + 12] = item.AccountableGFA;
                                wksheet.Cells[count + startRow + 1, i + 12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            default:
                                break;
                        }

                        // Widens the column when the written text is longer than the current
                        // width. For example, a 20-character name in a width-12 column sets the
                        // width to 23.
                        var cellValue = wksheet.Cells[count + startRow + 1, i + 12].Value;
                        int cellBitCount = 0;
                        if (cellValue != null)
                        {
                            cellBitCount = cellValue.ToString().Length;
                        }

                        if (cellBitCount > wksheet.Cells[count + startRow + 1, i + 12].ColumnWidth)
                        {
                            wksheet.Cells[count + startRow + 1, i + 12].ColumnWidth = cellBitCount + 3;
                        }

                        wksheet.Cells[count + startRow + 1, i + 12].BorderAround(System.Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        // Right-aligns the cell one row below. That cell is either the next item's
                        // row, where the switch may re-center it, or the sub-total row.
                        wksheet.Cells[count + startRow + 2, i + 12].HorizontalAlignment = XlHAlign.xlHAlignRight;

                    }

                    count++;
                }
                // With n items, the data sits in rows startRow+1 to startRow+n. Raising count to
                // n+1 puts the sub-total row at startRow+n+1, directly below the last item.
                count++;

                // Tracks which column the "Sub - total:" label should sit left of. When both GFA
                // headers are present, the disregarded column, checked second, wins. When neither
                // is present, it stays 0 and the label lands in column 11.
                int columnNameIndex = 0;
                if (ExcelData.HeaderNames.Contains(accountableCritrea))
                {
                    // Enumerates areaObjects a second time to total it. Each sum is written under
                    // its own header's column.
                    wksheet.Cells[count + startRow, ExcelData.HeaderNames.IndexOf(accountableCritrea) + 12] = areaObjects.AsEnumerable().Sum(n => n.AccountableGFA);
                    columnNameIndex = ExcelData.HeaderNames.IndexOf(accountableCritrea);

                }

                if (ExcelData.HeaderNames.Contains(disregardedCritrea))
                {
                    wksheet.Cells[count + startRow, ExcelData.HeaderNames.IndexOf(disregardedCritrea) + 12] = areaObjects.AsEnumerable().Sum(n => n.ExemptedGFAarea);
                    columnNameIndex = ExcelData.HeaderNames.IndexOf(disregardedCritrea);
                }

                wksheet.Cells[startRow + count, columnNameIndex + 11] = "Sub - total:";

                // Auto-fits every column in the sheet after all values are written, so it can
                // replace the widths set by hand above.
                wksheet.Cells.Columns.AutoFit();
            }
            catch (Exception ex)
            {
                // Reports the failure to the user and returns normally, so the caller cannot tell
                // that the table may be incomplete.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
