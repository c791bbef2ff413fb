/*
 * Writes formatted tables into an Excel worksheet through COM interop: a merged, bordered title
 * row, a header row of column names, and per-cell formatting for data cells. The three static
 * methods share a 1-based row/column origin. TitleofTable writes at startRow - 1,
 * CreateTableColumnsNames at startRow, and FormatCells at startRow + io + 1, so data row io = 0
 * sits directly under the header. FormatCells only ever widens the column widths that the header
 * set.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using Color = System.Drawing.Color;

namespace Phase2.Model.Excel
{
    public class TablesData
    {
        public TablesData()
        {
        }

        /// <summary>
        /// The title spans as many columns as titleNames has entries, and the names themselves are
        /// not written. For example, startCol 2 with three names merges columns 2 to 4 of row
        /// startRow - 1, so startRow must be at least 2.
        /// </summary>
        public static void TitleofTable(string titleName, int startRow, int startCol, List<String> titleNames, Worksheet wksheet)
        {
            wksheet.Cells[startRow - 1, startCol] = titleName;
            wksheet.Cells[startRow - 1, startCol].Font.Size = 12;

            // The border is drawn around the whole span before the cells are merged into one.
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + titleNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                ColorTranslator.ToOle(Color.Black));

            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + titleNames.Count - 1]].Merge();

            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + titleNames.Count - 1]].WrapText = true;
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + titleNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;
        }


        public static void CreateTableColumnsNames(int startRow, int startCol, List<string> headerNames, Worksheet wksheet, Color color, bool IsBold = false)
        {

            for (int i = 0; i < headerNames.Count; i++)
            {
                wksheet.Cells[startRow, i + startCol] = headerNames[i];

                // The match is case-sensitive and uses this exact spelling; matching headers get a
                // red fill in place of the given color.
                if (headerNames[i].Contains("Non-Comformity"))
                {
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                }
                else
                {
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(color);
                }

                // Only the text before the first line break sizes the column, so "Total\r\nkg"
                // gives a width of 5 + 5 = 10.
                int firstIndex = headerNames[i].IndexOf("\r\n");
                string cellText = firstIndex >= 0 ? headerNames[i].Substring(0, firstIndex) : headerNames[i];

                // Headers longer than 50 characters get a fixed width of 20 instead, and their row
                // height is set to 110.
                if (cellText.Length > 50)
                {
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = 20;
                    wksheet.Cells[startRow, i + startCol].RowHeight = 110;
                }
                else
                {
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = cellText.Length + 5;
                }
                if (IsBold)
                {
                    wksheet.Cells[startRow, i + startCol].Font.Bold = true;
                }
                wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                    ColorTranslator.ToOle(System.Drawing.Color.Black));
                wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;

            }
        }

        /// <summary>
        /// The cell addressed is row startRow + io + 1, column startCol + j. Its column widens to
        /// the text length + 3 only if the text is longer than the current width and shorter than
        /// 150 characters, so width 10 with 12 characters becomes 15. Null text skips the resizing,
        /// but the cell is still aligned and bordered.
        /// </summary>
        public static void FormatCells(int startRow, int startCol, string cellText, Worksheet wksheet, int j, int io)
        {
            double cellWidth = wksheet.Cells[(io + startRow) + 1, j + startCol].ColumnWidth;

            if (cellText != null && cellWidth < cellText.Length && 150 > cellText.Length)
            {
                wksheet.Cells[(io + startRow) + 1, j + startCol].ColumnWidth = cellText.Length + 3;
            }
            wksheet.Cells[(io + startRow) + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
            wksheet.Cells[(io + startRow) + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

            wksheet.Cells[(io + startRow) + 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                ColorTranslator.ToOle(Color.Black));
        }
    }
}
