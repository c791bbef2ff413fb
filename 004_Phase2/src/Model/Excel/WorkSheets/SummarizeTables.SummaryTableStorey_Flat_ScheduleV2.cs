/*
 * Writes one summary table into an Excel worksheet through Office interop: a merged title row, a
 * gray header row built from ExcelData.HeaderNames, then one row per group of AreaObject items.
 * The exact text of each header decides what its column holds for a group, so column order follows
 * HeaderNames and unrecognised names give empty bordered cells. Cells are filled and styled one at
 * a time. Any exception stops the writing and is shown in a message box.
 */
using Autodesk.Revit.DB;
using Phase2.Model.Excel;
using Phase2.Model.Report;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public static void SummaryTableStorey_Flat_ScheduleV2(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, Level>> groupedlevels, IEnumerable<IGrouping<object, AreaObject>> AllAObjs, string titleName)
        {
            try
            {
                // The title sits one row above startRow, so startRow must be at least 2. Its range
                // spans as many columns as there are headers: 4 headers from column 2 merge
                // columns 2 to 5.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;

                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;

                // header //
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);
                    // A header with a line break gets a fixed width of 42, because its length
                    // counts both lines. Others are sized to their length plus 3, so "Level" gives
                    // width 8.
                    if (ExcelData.HeaderNames[i].Contains("\r\n"))
                    {
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = 42;
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = (ExcelData.HeaderNames[i].Length + 3);
                    }
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                }

                // j is the offset of the data row below the header, so group k goes to row
                // startRow + 1 + k. With no groups, only the title and header rows are written.
                int j = 0;
                if (AllAObjs.Any())
                {
                    foreach (var group in AllAObjs)
                    {
                        for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                        {
                            // content //
                            // each item in the level
                            switch (ExcelData.HeaderNames[i])
                            {

                                case "Premises Location":
                                    // building
                                    wksheet.Cells[j + startRow + 1, i + startCol] = group.AsEnumerable().FirstOrDefault()?.PremiseLocation;
                                    wksheet.Cells[j + startRow + 1, i + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                                    break;

                                case "Level":
                                    // level
                                    wksheet.Cells[j + startRow + 1, i + startCol] = group.AsEnumerable().FirstOrDefault()?.LevelName;


                                    break;

                                case "GFA Concession Definition":
                                    // The group's distinct values are merged into one string by
                                    // OrangeTables.CombinedIDStr. A null result leaves the cell
                                    // empty.
                                    IEnumerable<string> gfaConcessions = group.AsEnumerable().Select(s => s.GFA_Concession_Definition).Distinct();
                                    string text = OrangeTables.CombinedIDStr(gfaConcessions);
                                    if (text != null)
                                    {
                                        wksheet.Cells[j + startRow + 1, i + startCol] = text;
                                        // Width is set again for each row, so the last group with
                                        // text decides the column width, overriding the
                                        // header-based width set above.
                                        wksheet.Cells[j + startRow + 1, i + startCol].ColumnWidth = text.Count() + 3;
                                    }


                                    break;

                                default:
                                    break;
                            }
                            // cell borders //
                            wksheet.Cells[j + startRow + 1, i + startCol].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                            wksheet.Cells[j + startRow + 1, i + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        }

                        j++;

                    }
                }

            }
            catch (Exception ex)
            {
                // Rows written before the failure stay in the sheet, and the method returns
                // normally after the message.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
