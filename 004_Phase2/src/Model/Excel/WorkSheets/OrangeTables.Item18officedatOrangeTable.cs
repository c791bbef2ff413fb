/*
 * Builds an orange-headed lift shaft table in an Excel worksheet through Interop, writing one data
 * row per group of area objects. The columns come from the header names in ExcelData, and each
 * cell's value is chosen by matching the header text exactly. Within a row, some columns compute
 * the lift shaft area and total GFA, and later columns use those values for percentages, minimums,
 * maximums and the exemption. The exemption comes from LiftShaft and is written back onto the
 * group's area objects.
 */
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        #region Tables
        /// <summary>
        /// GpDomtotalGFAs defaults to null but is searched whenever a group's
        /// GFA_Concession_Definition equals LSDomValue, so callers with such groups must pass it;
        /// otherwise the call throws and the catch below reports it.
        /// </summary>
        public static void Item18officedatOrangeTable(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, IEnumerable<IGrouping<object, AreaObject>> GptotalGFAs, string titleName, IEnumerable<IGrouping<object, AreaObject>> GpDomtotalGFAs = null)
        {
            // Any exception is shown in a message box and the method returns, so the sheet can be
            // left with a partly written table.
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                //excel headernames
                for (int hw = 0; hw < ExcelData.HeaderNames.Count; hw++)
                {
                    // Headers go in startRow, and data rows start on the row below it.
                    wksheet.Cells[startRow, hw + startCol] = ExcelData.HeaderNames[hw];
                    wksheet.Cells[startRow, hw + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);

                    // Headers containing line breaks get a fixed width of 38. Any other header
                    // gets its length plus 3, so "Premises Location" (17 characters) gives a width
                    // of 20.
                    if (ExcelData.HeaderNames[hw].Contains("\r\n"))
                    {
                        wksheet.Cells[startRow, hw + startCol].ColumnWidth = 38;
                    }
                    else
                    {
                        wksheet.Cells[startRow, hw + startCol].ColumnWidth = ExcelData.HeaderNames[hw].Length + 3;
                    }

                    wksheet.Cells[startRow, hw + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, hw + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, hw + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                // Setting RowHeight on one cell sizes the whole header row, which makes room for
                // headers that wrap onto several lines.
                wksheet.Cells[startRow, startCol].RowHeight = 60;

                // Counts the data rows written so far and gives the offset below the header row.
                int rowincriment = 0;
                // These values are shared between the columns of a row. The lift shaft and total
                // GFA columns set them, and the percentage, minimum, maximum and exemption columns
                // read them. Those later columns therefore depend on coming after the columns that
                // set them in the header order.
                double totalGFA = 0, totalLFshaft = 0, outstandingGFA = 0, exempGFA = 0;

                Parameters.Parameters parameters = new Parameters.Parameters();

                // With null or no groups, only the title and header row are written.
                if (groupedareaObjects != null && groupedareaObjects.Any())
                {
                    foreach (var areaObject in groupedareaObjects)
                    {
                        for (int iw = 0; iw < ExcelData.HeaderNames.Count; iw++)
                        {
                            var headerName = ExcelData.HeaderNames[iw];
                            // A header with no matching case leaves its cell blank, but that cell
                            // is still formatted below.
                            switch (headerName)
                            {
                                case "Premises Location":
                                    // The location is taken from the group's first object.
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = areaObject.FirstOrDefault()?.PremiseLocation;
                                    break;

                                case "Total GFA of Lift Shaft\r\n(m²)":
                                    // The area threshold depends on which total GFA header the
                                    // sheet uses. For example, with the building header, objects
                                    // of 5 m² over 10 storeys and 3 m² over 10 storeys give 50,
                                    // because the 3 m² room is below 4.12. If neither header is
                                    // present, the cell stays blank and totalLFshaft keeps its
                                    // earlier value.
                                    if (ExcelData.HeaderNames.Contains("Total GFA of the Building\r\n(m²)"))
                                    {
                                        wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalLFshaft = areaObject.Where(w => w.RoomArea >= 4.12).Sum(s => s.RoomArea * s.NoofStory);
                                    }
                                    else if (ExcelData.HeaderNames.Contains("Total GFA of Office Building\r\n(m²)"))
                                    {
                                        wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalLFshaft = areaObject.Where(w => w.RoomArea >= 4.4).Sum(s => s.RoomArea * s.NoofStory);
                                    }

                                    break;

                                case "Total GFA of the Building\r\n(m²)":
                                case "Total GFA of Office Building\r\n(m²)":

                                    // Domestic groups look up their total in GpDomtotalGFAs, and
                                    // all other groups look it up in GptotalGFAs. The matching
                                    // group is the one with the same PremiseLocation, and its
                                    // AccountableGFA × NoofStory values are summed. If no group
                                    // matches, the total is 0.
                                    if (areaObject.FirstOrDefault()?.GFA_Concession_Definition == parameters.LSDomValue)
                                    {
                                        totalGFA = GpDomtotalGFAs.FirstOrDefault(s => s.FirstOrDefault()?.PremiseLocation == areaObject.FirstOrDefault()?.PremiseLocation)?.Sum(r => r.AccountableGFA * r.NoofStory) ?? 0;
                                    }
                                    else
                                    {
                                        totalGFA = GptotalGFAs.FirstOrDefault(s => s.FirstOrDefault()?.PremiseLocation == areaObject.FirstOrDefault()?.PremiseLocation)?.Sum(r => r.AccountableGFA * r.NoofStory) ?? 0;
                                    }
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalGFA;
                                    break;

                                case "% of Total GFA of Lift Shaft GFA \r\nover Total GFA of the \r\nBuilding":
                                case "% of Total GFA of Lift Shaft GFA \r\nover Total GFA of the \r\nOffice Building":
                                    // The value is written as text with a trailing "%". For
                                    // example, a shaft of 50 over a total of 10,000 gives "0.5%".
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = ((totalLFshaft / totalGFA * 100)).ToString() + "%";
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol].NumberFormat = "0.000%";
                                    break;

                                case "Min. Acountable GFA of Lift Shaft (i.e. 2.5% of Total GFA of the Building Served by the Lift)\r\n(m²)":
                                    // The minimum and maximum columns are fixed percentages of
                                    // totalGFA. For example, 10,000 m² at 2.5% gives 250.
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalGFA * 2.5 / 100;
                                    break;

                                case "Min. Acountable GFA of Lift Shaft (i.e. 3.5% of Total GFA of the Office Building Served by the Lift)\r\n(m²)":
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalGFA *3.5 / 100;
                                    break;

                                case "Min. Acountable GFA of Lift Shaft (i.e. 5% of Total GFA of the Office Building Served by the Lift)\r\n(m²)":
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalGFA * 5 / 100;
                                    break;

                                case "Max. GFA Exemption\r\n(i.e. 3.5% of Total GFA of the Building Served by the Lift)\r\n(m²)":
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalGFA * 3.5 / 100;
                                    break;
                                case "Max. GFA Exemption\r\n(i.e. 2.5% of Total GFA of the Office Building Served by the Lift)\r\n(m²)":
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalGFA * 2.5 / 100;
                                    break;
                                case "Max. GFA Exemption\r\n(i.e. 3% of Total GFA of the Office Building Served by the Lift)\r\n(m²)":
                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = totalGFA * 3 / 100;
                                    break;

                                case "GFA of Lift Shaft Exempted (Max. GFA 300m² Exempted for Office Building with GFA 10, 000m² to 12, 000m²)\r\n(m²)":
                                case "GFA of Lift Shaft Exempted\r\n(m²)":
                                    // Each concession type fills a different pair of LiftShaft
                                    // constructor slots and reads the matching exemption property.
                                    if (areaObject.FirstOrDefault()?.GFA_Concession_Definition == parameters.LSDomValue)
                                    {
                                        var Dom = new LiftShaft(totalGFA, 0, 0,totalLFshaft, 0, 0);
                                        exempGFA = Dom.DomLiftShaftExemArea;
                                    }
                                    else if (areaObject.FirstOrDefault()?.GFA_Concession_Definition == parameters.LSHotelValue)
                                    {
                                        var Hotel = new LiftShaft( 0, totalGFA,0,0, totalLFshaft, 0);
                                        exempGFA = Hotel.HotelLiftShaftExemArea;
                                    }
                                    else if (areaObject.FirstOrDefault()?.GFA_Concession_Definition == parameters.LSOfficeValue)
                                    {
                                        var Office = new LiftShaft(0, 0, totalGFA,0,0, totalLFshaft);
                                        exempGFA = Office.OfficeLiftShaftExemArea;
                                    }

                                    wksheet.Cells[rowincriment + startRow + 1, iw + startCol] = exempGFA;
                                    break;
                                    
                            }
                            // The cell's displayed text is passed to the shared formatter, which
                            // also formats cells that were left blank.
                            string name = wksheet.Cells[rowincriment + startRow + 1, iw + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, name, wksheet, iw, rowincriment);
                        }
                        rowincriment++;
                        var allarea = areaObject.ToList().AsEnumerable().ToList();
                        // Every object in the group is cleared first, and then the group's
                        // exemption is stored on the first object only, so summing across the
                        // group counts it once.
                        allarea.ForEach(n => n.ExemptedGFAarea = 0);
                        allarea.FirstOrDefault().ExemptedGFAarea = exempGFA;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and nothing is rethrown to the caller.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
