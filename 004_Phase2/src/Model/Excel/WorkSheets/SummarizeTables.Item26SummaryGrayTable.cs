/*
 * Builds a small gray summary table on an Excel worksheet: one header row, with one value row
 * directly beneath it. The header row is written and formatted first. The value row is then filled
 * by matching each header's exact text against two void-area captions, taking the first or last
 * entry of Areas. Any exception stops the work and is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Analysis;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
using System.Windows;
using Window = System.Windows.Window;
using Exception = System.Exception;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {

        #region Item 26
        /// <summary>
        /// Interop cell indices are 1-based. For example, with startRow 5, startCol 2 and three
        /// headers, the headers land in B5:D5 and the values in B6:D6.
        /// </summary>
        public static void Item26SummaryGrayTable(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, List<string> HeaderNames, List<AreaObject> areaObjects, List<double> Areas)
        {
            try
            {
                // Width and height are set through each header cell, so the last ones written
                // apply to the whole column and to the whole header row.
                for (int c = 0; c < HeaderNames.Count; c++)
                {
                    wksheet.Cells[startRow, c + startCol] = HeaderNames[c];
                    wksheet.Cells[startRow, c + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle((System.Drawing.Color.LightGray));
                    wksheet.Cells[startRow, c + startCol].ColumnWidth = 40;
                    wksheet.Cells[startRow, c + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle((System.Drawing.Color.Black)));
                    wksheet.Cells[startRow, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, c + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                    wksheet.Cells[startRow, c + startCol].RowHeight = 60;
                }

                // j is never changed, so values always go in the row immediately below the
                // headers.
                int j = 0;
                //Set Item 26 summary values.
                for (int c = 0; c < HeaderNames.Count; c++)
                {
                    // A match needs the exact text, including the "\r\n" break and the "m²"
                    // character. Any other header falls to default and its value cell stays empty.
                    switch (HeaderNames[c])
                    {
                        case "Total GFA of Void in Duplex \r\nFlat (Item 26) Exempted (m²)":
                            // Duplex takes the first area and house the last, so a one-item list
                            // puts the same value in both. An empty list throws, and the catch
                            // then ends the method with a message, leaving later cells unwritten.
                            wksheet.Cells[j + startRow + 1, c + startCol] = Areas.First(); break;
                        case "Total GFA of Void in \r\nHouse (Item 26) Exempted (m²)":
                            wksheet.Cells[j + startRow + 1, c + startCol] = Areas.Last(); break;
                        default: break;
                    }

                    // Every column gets this formatting, matched or not, so the value row is
                    // bordered and shaded across its full width.
                    wksheet.Cells[j + startRow + 1, c + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle((System.Drawing.Color.Black)));
                    wksheet.Cells[j + startRow + 1, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[j + startRow + 1, c + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle((System.Drawing.Color.LightGray));
                }
            }
            catch (Exception ex)
            {
                // The error is shown but not rethrown, so the caller cannot tell that the table
                // was left incomplete.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion

    }
}
