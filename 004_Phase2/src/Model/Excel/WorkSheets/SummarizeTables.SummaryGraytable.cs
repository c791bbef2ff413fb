/*
 * Draws a small two-row summary table onto an Excel worksheet through Office interop. An optional
 * merged title goes one row above startRow. The startRow row gets gray, bordered, centered labels,
 * and the row below it gets the matching numbers. The number of columns comes from rowNames, and
 * summaryVal is read by the same index, so it needs at least as many entries as rowNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Excel = Microsoft.Office.Interop.Excel;
using MessageBox = System.Windows.MessageBox;
using System.Windows;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        /// <summary>
        /// startRow must be at least 2 when a title is given, because the title goes into row
        /// startRow - 1 and Excel rows start at 1.
        /// </summary>
        public static void SummaryGraytable(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, List<string> rowNames, int startRow, int startCol, List<double> summaryVal, string titleName=null)
        {
            // Any exception ends drawing with a message, and cells written before it stay on the sheet.
            try
            {
                // A null or empty title skips the title row entirely, leaving row startRow - 1
                // untouched.
                if (!string.IsNullOrEmpty(titleName))
                {
                    wksheet.Cells[startRow - 1, startCol] = titleName;
                    wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                    // The title width comes from ExcelData.HeaderNames.Count, not rowNames.Count.
                    // For example, startCol 2 with five header names spans columns 2 through 6.
                    // The border is drawn before the cells are merged.
                    wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                    wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                    wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                }


                for (int i = 0; i < rowNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = rowNames[i];
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;

                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);
                    // A label with a line break gets a fixed width of 40. Otherwise the width
                    // equals its character count, so "Total" gives width 5.
                    if (rowNames[i].Contains("\r\n"))
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = 40;
                    else
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = rowNames[i].Length;
                    // Row height is only raised to 30, never lowered, so a taller row keeps its
                    // height.
                    if (wksheet.Cells[startRow, i + startCol].RowHeight < 30)
                        wksheet.Cells[startRow, i + startCol].RowHeight = 30;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
                }
                // valueIndex moves in step with i, so value k sits directly under label k.
                var valueIndex = 0;
                for (int i = 0; i < rowNames.Count; i++)
                {
                    // Values go in as raw doubles with no number format applied.
                    wksheet.Cells[startRow + 1, startCol + valueIndex] = summaryVal[valueIndex];
                    wksheet.Cells[startRow + 1, startCol + valueIndex].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow + 1, startCol + valueIndex].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                    wksheet.Cells[startRow + 1, startCol + valueIndex].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
                    valueIndex++;
                }
            }
            catch (Exception ex)
            {
                // Only the message text is shown, and the method then returns normally, so the
                // caller cannot tell that drawing failed.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
