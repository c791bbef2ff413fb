/*
 * Writes a greenery table into an Excel worksheet through interop, starting at a given row and
 * column. It fills a bordered header row from ExcelData.HeaderNames, then one row per area object,
 * choosing each cell's value by matching the header text. The green-roof and ad hoc columns hold
 * room area times quantity only when the matching flag equals the Revit "yes" value. Those values
 * are summed into a final row with sub-totals and a grand total. Any exception is shown in a
 * message box instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static void GreeneryOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<AreaObject> greenAreaObjs)
        {
            // If a write fails partway, the cells already written stay on the sheet.
            try
            {
                for (var i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Column width is the header length plus three characters, so "Name" gives a
                    // width of 7.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(System.Type.Missing, XlBorderWeight.xlThin,
                        XlColorIndex.xlColorIndexAutomatic,
                        ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }

                // Zero-based count of data rows written so far; row N goes to sheet row startRow +
                // N + 1, just below the header.
                var row = 0;
                var parameters = new Parameters.Parameters();
                // Running sums for the totals row; each one starts at zero for every call.
                double totalFloorAreaSum = 0, hotWashoutArea = 0, DMG_GreeneryQuantityTotal = 0, DMG_GreeneryQuantityHotwashoutTotal = 0;
                var greeneryGreenRoofParameters = parameters.DomGFAvalues.Concat(parameters.NonDomGFAvalues)
                                                                           .Concat(parameters.DomExemptAreavalues)
                                                                           .Concat(parameters.NonDomExemptAreavalues);

                foreach (var areaObj in greenAreaObjs)
                {
                    for (var i = 0; i < ExcelData.HeaderNames.Count; i++)
                    {

                        // Headers that match no case leave their cell as it is, but it still goes
                        // through FormatCells below.
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Level Name":
                                wksheet.Cells[row + startRow + 1, i + startCol] = areaObj.LevelName;
                                break;
                            case "BIM Object ID":
                                wksheet.Cells[row + startRow + 1, i + startCol] = areaObj.Id;
                                break;
                            case "Name":
                                wksheet.Cells[row + startRow + 1, i + startCol] = areaObj.Name;
                                break;
                            case "Quantity":
                                // The quantity cell shows SelteVelQuantity unchanged; the area
                                // columns below multiply by it.
                                double greenArea = 0;                               
                                greenArea = areaObj.SelteVelQuantity;
                                wksheet.Cells[row + startRow + 1, i + startCol] = greenArea;
                                break;
                            case "Area":
                                wksheet.Cells[row + startRow + 1, i + startCol] = areaObj.RoomArea;
                                break;
                            case "Area for green roof calculations":
                                double totalArea = 0;
                                // Only flagged objects count toward the sub-total; for example,
                                // area 12.5 with quantity 2 gives 25, and an unflagged object
                                // gives 0.
                                if (areaObj.GreeneryGreenRoof == parameters.RevitBoolParaYesValue)
                                {
                                    totalArea = areaObj.RoomArea * areaObj.SelteVelQuantity;
                                }
                                wksheet.Cells[row + startRow + 1, i + startCol] = totalArea;                               
                                totalFloorAreaSum += totalArea;
                                break;
                            case "Ad hoc items under lease":
                                double hotWashArea = 0;
                                // Same rule as the green-roof column, but gated on
                                // Greenery_Misc_Deduction and summed into hotWashoutArea.
                                if (areaObj.Greenery_Misc_Deduction == parameters.RevitBoolParaYesValue)
                                {
                                    hotWashArea = areaObj.RoomArea * areaObj.SelteVelQuantity;
                                }
                                wksheet.Cells[row + startRow + 1, i + startCol] = hotWashArea;
                                hotWashoutArea += hotWashArea;
                                break;
                        }
                        // Reads the cell's displayed Text rather than its Value, so FormatCells
                        // gets the string as Excel shows it.
                        var cellValue = (string)wksheet.Cells[row + startRow + 1, i + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, cellValue, wksheet, i, row);
                    }
                    row += 1;
                }
                //Adding GrandTotal
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Area for green roof calculations")-1] = "Sub-Total";
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Area for green roof calculations")-1].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Area for green roof calculations")] = totalFloorAreaSum;

                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Area for green roof calculations")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // This column's sub-total sits directly under the ad hoc column.
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")] = hotWashoutArea;
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // "Grand Total" and its value go one and two columns to the right of the ad hoc
                // column, which can be past the last header.
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")+1] = "Grand Total";
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Adds every accumulator. For example, sub-totals of 30 and 5 give 35, since the
                // two DMG sums are not changed in this method and stay zero.
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")+2] = DMG_GreeneryQuantityTotal + hotWashoutArea + totalFloorAreaSum + DMG_GreeneryQuantityHotwashoutTotal;
                wksheet.Cells[startRow + row + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; the method then returns normally, so
                // callers cannot tell that it failed.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
