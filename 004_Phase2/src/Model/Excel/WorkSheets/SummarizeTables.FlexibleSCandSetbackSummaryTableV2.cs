/*
 * Writes a labelled summary block into an Excel worksheet. The first pass writes each header name
 * across row startRow from startCol, styled and sized to its text. The second pass works on the
 * same row. It puts StreetLevel beside the matching label, borders the cell to the right of every
 * header, and widens columns to fit text in the row below.
 */
using System;
using System.Data;
using ExcelInterop = Microsoft.Office.Interop.Excel;
using System.Drawing;
using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;
using DataTable = System.Data.DataTable;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public static void FlexibleSCandSetbackSummaryTableV2(ExcelSheetData ExcelData, ExcelInterop.Worksheet wksheet, int startRow, int startCol, double StreetLevel)
        {
            // Any failure stops the fill with a message, keeping cells already written.
            try
            {
                //Column Names
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightGray);
                    // Width follows the label length plus a margin, e.g. "Mean Street Level
                    // (mPD):" has 24 characters, giving width 27.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = (ExcelData.HeaderNames[i].Length + 3);
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, ExcelInterop.XlBorderWeight.xlThin, ExcelInterop.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = ExcelInterop.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = ExcelInterop.XlVAlign.xlVAlignCenter;
                }

                int TableEndRow;
                // Stays 0, so this pass addresses the header row and the row directly beneath it.
                TableEndRow = 0;
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    switch (ExcelData.HeaderNames[i])
                    {
                        // Only this label gets a value, placed one column to its right in the same
                        // row.
                        case "Mean Street Level (mPD):":
                            wksheet.Cells[TableEndRow + startRow, i + startCol + 1] = StreetLevel; //Input value into the cell
                            break;
                    }
                    // Runs for every header, not only the matched one, so each cell right of a
                    // label is bordered.
                    wksheet.Cells[TableEndRow + startRow, i + startCol + 1].BorderAround(Type.Missing, ExcelInterop.XlBorderWeight.xlThin, ExcelInterop.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[TableEndRow + startRow + 1, i + startCol + 1].HorizontalAlignment = ExcelInterop.XlHAlign.xlHAlignCenter;
                    string cellText = wksheet.Cells[TableEndRow + startRow + 1, i + startCol].Text;
                    // Only widens, never shrinks: text "12.35" in a column of width 4 gives width
                    // 7.
                    if (cellText != null && wksheet.Cells[TableEndRow + startRow + 1, i + startCol].ColumnWidth < cellText.Length)
                    {
                        wksheet.Cells[TableEndRow + startRow + 1, i + startCol].ColumnWidth = cellText.Length + 2;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is the only report of the failure; nothing is rethrown to the
                // caller.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
