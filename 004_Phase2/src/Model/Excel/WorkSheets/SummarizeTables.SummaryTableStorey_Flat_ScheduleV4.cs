/*
 * Writes a titled schedule table into an Excel worksheet through COM interop. A merged title bar
 * goes one row above startRow, and a gray header row from ExcelData.HeaderNames goes at startRow.
 * Below that, each group gets one bordered row, with values taken from the group's first
 * AreaObject. Only columns whose header matches one of four known names get a value; the others
 * are left blank but still bordered. Any exception is shown in a message box rather than passed to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public static void SummaryTableStorey_Flat_ScheduleV4(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> GroupPremiseDomHotelAObjs, IEnumerable<AreaObject> AllAObjs, string titleName)
        {
            try
            {
                // The title sits at startRow - 1, so startRow must be at least 2, because Excel
                // rows start at 1.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                // The title range spans one column per header; for example, startCol 2 with 5
                // headers covers columns 2 through 6. The border is drawn before the cells are
                // merged.
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;

                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;

                for (int i = 0; i < ExcelData.HeaderNames.Count; i++) //move to right
                {
                    //Head of table
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);

                    // A header containing a line break gets a fixed width of 42. Any other header
                    // gets its length plus 3, so "Level" gives a width of 8. ColumnWidth applies
                    // to the whole worksheet column, not just this cell.
                    if (ExcelData.HeaderNames[i].Contains("\r\n"))
                    {
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = 42;
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    }

                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;

                }

                //Afler that every row in Schedule
                int counter = 0;
                // counter sets each group's row offset in enumeration order: the first group lands
                // at startRow + 1, the second at startRow + 2, and so on.
                foreach (var x in GroupPremiseDomHotelAObjs)
                {
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Premises Location":
                                // FirstOrDefault with ?. and ?? writes an empty string for an
                                // empty group. Otherwise only the first object's value appears,
                                // even if the group holds more.
                                wksheet.Cells[counter + startRow + 1, j + startCol] = x.FirstOrDefault()?.PremiseLocation ?? "";
                                wksheet.Cells[counter + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;

                            case "Level":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = x.FirstOrDefault()?.LevelName ?? "";
                                break;

                            case "Premise ID":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = x.FirstOrDefault()?.PremiseID ?? "";
                                break;

                            case "Multiplex ID":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = x.FirstOrDefault()?.Multiplex_ID ?? "";
                                break;

                            // Headers with no matching case leave the cell unwritten, though it
                            // still receives the border and centering below.
                            default:
                                break;
                        }

                        wksheet.Cells[counter + startRow + 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        wksheet.Cells[counter + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }

                    counter++;
                }
            }
            catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
        }
    }
}
