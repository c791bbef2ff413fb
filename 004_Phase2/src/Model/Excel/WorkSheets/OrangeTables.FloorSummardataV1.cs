/*
 * Writes one titled table into an Excel worksheet through COM interop: a merged title row at
 * startRow - 1, a bold header row at startRow whose columns follow ExcelData.HeaderNames, one row
 * per area object in the group, then a sub-total row. Each column's content is picked by matching
 * its header text against a fixed set of captions, so header order sets the layout and an
 * unmatched header gets borders but no value. Area, accountable GFA and exempted GFA are summed
 * while the data rows are written, and the sums go into the sub-total row under their matching
 * headers. Autofit and wrapping are then applied to the whole sheet.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Media;
using Microsoft.Office.Interop.Excel;
namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// startRow must be at least 2, because the title goes one row above it and Excel rows
        /// start at 1. If areaObjects is null, only the title, header and sub-total rows are
        /// written, and the totals stay 0.
        /// </summary>
        public static void FloorSummardataV1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, string titleName, System.Linq.IGrouping<Object, Phase2.Model.Report.AreaObject> areaObjects)
        {

            //准备要写入的内容
            wksheet.Cells[startRow - 1, startCol] = titleName;
            wksheet.Cells[startRow - 1, startCol].Font.Size = 12;

            // The title range spans every header column; for example, startCol 2 with 5 headers
            // covers columns 2 to 6, which are then merged into one left-aligned, wrapped cell.
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(System.Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;

            // These captions are compared exactly with HeaderNames below, including the \r\n in
            // the area caption, so any difference in text means that total is not written.
            string Header_Accountable = "Accountable GFA (m²)";
            string Header_Exempted = "Exempted / Disregarded GFA (m²)";
            string Header_PremiseID = "Premises ID/ Multiplex ID / Name";
            string Header_Area = "Area for Single Storey\r\n(m²)";
            double Accountable_Total = 0;
            double Exempted_Total = 0;
            double Area_Total = 0;
            int rowIndex = 0;
            //写入表头
            for (int iColumn = 0; iColumn < ExcelData.HeaderNames.Count; iColumn++)
            {
                wksheet.Cells[startRow, iColumn + startCol] = ExcelData.HeaderNames[iColumn];
                var font = wksheet.Cells[startRow, iColumn + startCol].Font;
                font.Bold = true;
                // Initial width is header length plus 3, so "Area ID" (7 characters) gets width
                // 10; Columns.AutoFit at the end resizes it again.
                wksheet.Cells[startRow, iColumn + startCol].ColumnWidth = ExcelData.HeaderNames[iColumn].Length + 3;
                wksheet.Cells[startRow, iColumn + startCol].BorderAround(System.Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
                wksheet.Cells[startRow, iColumn + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow, iColumn + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
            }




            if (areaObjects != null)
                foreach (var area in areaObjects)
                {
                    //写入单行数据
                    for (int iColumn = 0; iColumn < ExcelData.HeaderNames.Count; iColumn++)
                    {
                        switch (ExcelData.HeaderNames[iColumn])
                        {
                            case "Premises ID/ Multiplex ID / Name":
                                // The name falls back in order: Multiplex_ID if non-empty, else
                                // PremiseID if non-empty, else Name.
                                string NAME = (!string.IsNullOrEmpty(area.Multiplex_ID)) ? area.Multiplex_ID : ((!string.IsNullOrEmpty(area.PremiseID)) ? area.PremiseID : area.Name);
                                wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol] = NAME;
                                break;
                            case "Area ID":
                                wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol] = area.General_Area_ID;
                                break;
                            case "Area for Single Storey\r\n(m²)":
                                Area_Total += area.RoomArea;
                                wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol] = area.RoomArea;
                                break;
                            case "Accountable GFA (m²)":
                                double A = 0;
                                // The chained assignment writes the value to the cell and keeps it
                                // in A so the same number is added to the total.
                                wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol] = A = area.AccountableGFA;
                                Accountable_Total += A;
                                break;
                            case "Exempted / Disregarded GFA (m²)":
                                double B = 0;
                                wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol] = B = area.ExemptedGFAarea;
                                Exempted_Total += B;
                                break;
                            case "GFA Concession Definition":
                                wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol] = area.GFA_Concession_Definition;
                                break;
                            case "GFA Concession 2 Definition":
                                wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol] = area.GFA_Concession_2_Definition;
                                break;
                        }

                        // 设置边框
                        wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol].BorderAround(System.Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
                        wksheet.Cells[rowIndex + startRow + 1, iColumn + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }

                    // rowIndex counts the data rows written; data row n (from 0) lands on sheet
                    // row startRow + 1 + n.
                    rowIndex += 1;
                }

            // 设置sub-total
            rowIndex += 1;
            // After the extra increment, the sub-total row sits right after the last data row;
            // with 3 areas, rowIndex becomes 4, so data is on startRow + 1 to + 3 and the
            // sub-total is on startRow + 4.
            if (ExcelData.HeaderNames.Contains(Header_PremiseID))
            {
                wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_PremiseID) + startCol] = "Sub-total (for each storey):";
                // The label cell is merged with the next column to its right so the longer label
                // has room.
                wksheet.Range[wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_PremiseID) + startCol], wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_PremiseID) + startCol + 1]].Merge();
                wksheet.Range[wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_PremiseID) + startCol], wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_PremiseID) + startCol + 1]].WrapText = true;
            }


            if (ExcelData.HeaderNames.Contains(Header_Area))
            {
                // Each total is written only when its header exists, and it is accumulated only
                // from that same column, so both depend on the same caption.
                wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_Area) + startCol] = Area_Total;
                wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_Area) + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            if (ExcelData.HeaderNames.Contains(Header_Accountable))
            {
                wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_Accountable) + startCol] = Accountable_Total;
                wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_Accountable) + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            if (ExcelData.HeaderNames.Contains(Header_Exempted))
            {
                wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_Exempted) + startCol] = Exempted_Total;
                wksheet.Cells[rowIndex + startRow, ExcelData.HeaderNames.IndexOf(Header_Exempted) + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }

            // AutoFit and WrapText act on all rows and columns of the sheet, not just this table,
            // so they also reformat any other table already on the same sheet.
            wksheet.Rows.AutoFit();
            wksheet.Rows.WrapText = true;
            wksheet.Columns.AutoFit();
            wksheet.Columns.WrapText = true;
        }
    }
}
