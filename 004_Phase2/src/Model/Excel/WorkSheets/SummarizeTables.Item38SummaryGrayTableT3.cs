/*
 * Writes a gray-shaded summary table onto an Excel worksheet through COM interop. It renames the
 * sheet and writes each title cell from the sheet data, merging each title across as many columns
 * as there are header names. It then writes a bold header row at startRow and one row per
 * dictionary entry below it. Each data row fills only three recognised columns, chosen by matching
 * the header text, from the entry's key and the sum of its list. Any exception is caught and shown
 * in a message box, and whatever was already written stays on the sheet.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public static void Item38SummaryGrayTableT3(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, Dictionary<string, List<double>> keyValuePairs)
        {
            try
            {
                wksheet.Name = ExcelData.Name;
                // Each header tuple is read as row, column, font size and text. The merge width
                // comes from HeaderNames.Count, so a title at column 2 with three header names
                // spans columns 2 to 4.
                foreach (var item in ExcelData.HeadersCell)
                {
                    wksheet.Cells[item.Item1, item.Item2] = item.Item4;
                    wksheet.Cells[item.Item1, item.Item2].Font.Size = item.Item3;
                    wksheet.Cells[item.Item1, item.Item2].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    // 创建一个表格边框和颜色
                    wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    wksheet.Cells[item.Item1, item.Item2].RowHeight = 30;
                    wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].Merge();
                    wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                    wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                }

                // Header cells go in startRow, one per header name, from startCol to the right.
                // The width of 30 is set on the cell's column, so it applies to the whole column.
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = 30;
                    wksheet.Cells[startRow, i + startCol].Font.Bold = true;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                // j counts entries in dictionary enumeration order, so entry j lands in row
                // startRow + 1 + j.
                int j = 0;
                foreach (var kvp in keyValuePairs)
                {
                    for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                    {
                        // Matching uses the exact header text, including the embedded line break.
                        // A header spelled differently leaves its column blank, though still
                        // bordered and shaded.
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Premises Location":
                                wksheet.Cells[j + startRow + 1, i + startCol] = kvp.Key;
                                wksheet.Cells[j + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;

                            case "Total storey height of MiC floors\r\n(m)":
                                // An empty list sums to 0, so the cell shows 0 rather than being
                                // left blank.
                                wksheet.Cells[j + startRow + 1, i + startCol] = kvp.Value.Sum();
                                wksheet.Cells[j + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;

                            case "Max. eligible relaxation of BH restriction\r\n(m)":
                                // Relaxation is 4% of the summed height: a list of 3.0 and 3.2
                                // sums to 6.2 and gives 0.248.
                                wksheet.Cells[j + startRow + 1, i + startCol] = 0.04 * kvp.Value.Sum();
                                wksheet.Cells[j + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            default:
                                break;
                        }
                        wksheet.Cells[j + startRow + 1, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        wksheet.Cells[j + startRow + 2, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignRight;
                        wksheet.Cells[j + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    }
                    j++;
                }
            }
            catch (Exception e)
            {
                // The error text is shown to the user and the method returns normally, so callers
                // cannot tell that it failed.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
