/*
 * Writes a two-column table into an Excel worksheet: a title and dark-orange header at startRow,
 * one row per (value, label) pair sorted by label, then a closing total row. Labels go in startCol
 * and values in startCol + 1, with a thin black border around each row. Any exception is
 * swallowed, so cells already written stay on the sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace Phase2.Model.Excel.WorkSheets

{
    public partial class OrangeTables
    {
        public static void Item4datOrangeTableT1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow,
           int startCol, List<(double, string)> results, string titleName)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet,
                    System.Drawing.Color.DarkOrange, false);
                // Sorts rows by label into a new list; the caller's list keeps its order.
                results = results.OrderBy(x => x.Item2).ToList();
                // RowIndex starts at 1 so data begins just below the header row, reading element
                // RowIndex - 1. With startRow 5 and three results, data fills rows 6 to 8.
                for (int RowIndex = 1; RowIndex < results.Count + 1; RowIndex++)
                {

                    wksheet.Cells[startRow + RowIndex, startCol] = results.ElementAt(RowIndex - 1).Item2;
                    wksheet.Cells[startRow + RowIndex, startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    // Widening only grows the shared column. A 12-character label in a column
                    // narrower than 12 sets the width to 14, and shorter later labels never shrink
                    // it.
                    if (wksheet.Cells[startRow + RowIndex, startCol].ColumnWidth < results.ElementAt(RowIndex - 1).Item2.Length)
                    {
                        wksheet.Cells[startRow + RowIndex, startCol].ColumnWidth = results.ElementAt(RowIndex - 1).Item2.Length + 2;
                    }
                    wksheet.Cells[startRow + RowIndex, startCol + 1] = results.ElementAt(RowIndex - 1).Item1;
                    wksheet.Cells[startRow + RowIndex, startCol + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow + RowIndex, startCol + 1].VerticalAlignment = XlVAlign.xlVAlignCenter;
                    wksheet.Range[wksheet.Cells[startRow + RowIndex, startCol],
                            wksheet.Cells[startRow + RowIndex, startCol + 1]].BorderAround(Type.Missing,
                        XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                        System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                }
                // The total row follows the last data row. With startRow 5 and three results it is
                // row 9; with no results it is row 6, showing a total of 0.
                wksheet.Cells[startRow + results.Count + 1, startCol] = "Total GFA of the Hotel";
                wksheet.Cells[startRow + results.Count + 1, startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);
                // Width 24 leaves room for the fixed caption.
                if (wksheet.Cells[startRow + results.Count + 1, startCol].ColumnWidth < 24)
                {
                    wksheet.Cells[startRow + results.Count + 1, startCol].ColumnWidth = 24;
                }
                // Sums every value shown above.
                wksheet.Cells[startRow + results.Count + 1, startCol + 1] = results.Sum(s => s.Item1);
                wksheet.Cells[startRow + results.Count + 1, startCol + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Range[wksheet.Cells[startRow + results.Count + 1, startCol],
                            wksheet.Cells[startRow + results.Count + 1, startCol + 1]].BorderAround(Type.Missing,
                        XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                        System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
            }
            catch (Exception)
            {
                //ignore
            }
        }
    }

}
