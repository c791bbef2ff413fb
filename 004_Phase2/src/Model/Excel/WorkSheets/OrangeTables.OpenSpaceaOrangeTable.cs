/*
 * Writes a header row and one data row per area object to an Excel worksheet, then a totals row
 * underneath. Each header name chooses which area property fills its column, so column order
 * follows ExcelData.HeaderNames. The two flagged columns hold area times quantity only for objects
 * marked with the Yes value. Those amounts are summed into running subtotals, and the totals row
 * places labels and sums beside those two columns by their header positions.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using Phase2.Model.Excel;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// The header row goes at startRow from startCol and data rows follow directly below it.
        /// The totals row lands at startRow plus the object count plus one, so startRow 3 with 5
        /// objects puts the totals on row 9.
        /// </summary>
        public static void OpenSpaceaOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<AreaObject> nofaAreaObjs)
        {
            try
            {
                // 表头格式
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Width is the header text length plus 3, so a "Name" column gets width 7.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                // 写入表格数据
                int j = 0;
                // Supplies the Yes value that the two flag properties are compared against below.
                Parameters.Parameters _m_para = new Parameters.Parameters();
                IEnumerable<string> transferToOpenspaceClassification =
                    _m_para.DomGFAvalues.Concat(_m_para.NonDomGFAvalues).Concat(_m_para.DomExemptAreavalues)
                        .Concat(_m_para.NonDomExemptAreavalues);
                // Running sums for the two flagged columns, written to the totals row after the
                // loop.
                double subTotleRoomAreas = 0.0;
                double subTotleRoomAreasMisc = 0.0;
                foreach (AreaObject areaObj in nofaAreaObjs)
                {
                    // A header matched by no case leaves its cell unwritten, but that cell still
                    // goes through the formatting step at the end of this loop.
                    for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                    {
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Level Name":
                                wksheet.Cells[j + startRow + 1, i + startCol] = areaObj.LevelName;
                                break;
                            case "BIM Object ID":
                                wksheet.Cells[j + startRow + 1, i + startCol] = areaObj.Id;
                                break;
                            case "Name":
                                wksheet.Cells[j + startRow + 1, i + startCol] = areaObj.Name;
                                break;
                            case "Quantity":
                                double quantity = 0.0;
                                // 将数量改为：复杂房间融合后的数量
                                quantity = areaObj.SelteVelQuantity;
                                wksheet.Cells[j + startRow + 1, i + startCol] = quantity;
                                break;
                            case "Area":
                                wksheet.Cells[j + startRow + 1, i + startCol] = areaObj.RoomArea;
                                break;
                            case "Open Space Classification":
                                double value = 0.0;
                                // Only an exact match with the Yes value counts; otherwise 0 is
                                // written and nothing is added. For example, RoomArea 12.5 with
                                // SelteVelQuantity 2 writes 25 and adds 25 to the subtotal.
                                if (areaObj.OpenSpaceClassification == _m_para.RevitBoolParaYesValue)
                                {
                                    value = areaObj.RoomArea* areaObj.SelteVelQuantity;
                                }

                                wksheet.Cells[j + startRow + 1, i + startCol] = value;
                                subTotleRoomAreas += value;
                                break;
                            case "Ad hoc items under lease":
                                double value1 = 0.0;
                                // Same rule as the classification column, but the amount feeds the
                                // separate misc subtotal.
                                if (areaObj.OpenSpace_Misc_Deduction == _m_para.RevitBoolParaYesValue)
                                {
                                    value1 = areaObj.RoomArea * areaObj.SelteVelQuantity;
                                }

                                wksheet.Cells[j + startRow + 1, i + startCol] = value1;
                                subTotleRoomAreasMisc += value1;
                                break;
                        }

                        // 表格美化设置
                        string strText = wksheet.Cells[j + startRow + 1, i + startCol].Text;
                        // The cell's displayed text is read back after writing and handed, with
                        // the column index i and row offset j, to the formatting helper.
                        TablesData.FormatCells(startRow, startCol, strText, wksheet, i, j);
                    }

                    // j counts data rows written, so after the loop it equals the number of area
                    // objects and fixes the totals row position.
                    j++;
                }

                // 增加Open Space Classification的小计和Miscellaneous的小计
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Open Space Classification") - 1] =
                    "Sub-Total";
                // The Sub-Total label sits one column left of the classification column, and its
                // sum goes in the classification column itself.
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Open Space Classification") - 1].HorizontalAlignment =
                    XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Open Space Classification")] =
                    subTotleRoomAreas;
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Open Space Classification")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                // The misc subtotal goes in its own column on the same totals row.
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")] = subTotleRoomAreasMisc;
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 1] = "Grand Total";
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                // The Grand Total label and value sit one and two columns right of the misc
                // column; subtotals of 25 and 10 give 35.
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 2] = subTotleRoomAreas + subTotleRoomAreasMisc;
                wksheet.Cells[startRow + j + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            catch (Exception ex)
            {
                // Any exception shows its message and ends the method early, and cells already
                // written stay on the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
