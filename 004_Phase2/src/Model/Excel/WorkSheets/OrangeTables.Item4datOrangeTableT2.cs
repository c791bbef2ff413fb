/*
 * Writes one orange compliance table for hotel back-of-house areas into an Excel worksheet and
 * reports whether it passes. A title and the header row are written first. Then, only when BoH
 * areas are given, a single data row is filled by walking the header names in order. Values
 * computed in earlier columns (provided area, total GFA, the percentage limit) feed the Remarks
 * column after them. A failing check colours the remark red, stores a ComfortableCheck on the
 * first BoH area and makes the method return false.
 */
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static bool Item4datOrangeTableT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, IEnumerable<AreaObject> HotelBoHs, string titleName, int remarkVal)
        {
            // Stays true when no BoH areas are given, so no row is written. An exception that
            // ends the table early makes it false, as the check did not finish.
            bool noneNonComfortableAreaExist = true;
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange, false);
                // rowIndex stays 0, so every value lands on row startRow + 1, directly below the
                // header row.
                int rowIndex = 0;
                // These carry values from one column to the next; a column placed before the one
                // that computes them reads zero.
                double TotalArea = 0, Calculatedvalue = 0, ProvidedArea = 0;
                // Set by whichever percentage column comes last before Remarks; with neither
                // column present it stays false and the lower-limit comparison is used.
                bool isFiveRule = false;
                if (HotelBoHs!=null && HotelBoHs.Any())
                {
                    // A header's position in HeaderNames maps to worksheet column startCol +
                    // index; headers not matched below leave their cell empty but still go through
                    // formatting.
                    for (int HotelBoHsDataFeildIndex = 0; HotelBoHsDataFeildIndex < ExcelData.HeaderNames.Count; HotelBoHsDataFeildIndex++)
                    {
                        switch (ExcelData.HeaderNames[HotelBoHsDataFeildIndex])
                        {
                            case "Area Type":
                                string AreaType = "";
                                // remarkVal 5 picks the BoH-only label; any other value picks the
                                // combined FOH and BOH label.
                                switch (remarkVal)
                                {
                                    case 5:
                                        AreaType = "Hotel BOH (non-accountable GFA)";
                                        break;
                                    default:
                                        AreaType = "Hotel BOH and FOH (Both GFA Accountable & Non-accountable)";
                                        break;

                                }
                                wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = AreaType;
                                if (AreaType != null)
                                {
                                    // Column width is set to the label's character count so the
                                    // long text fits.
                                    wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol].ColumnWidth = AreaType.Length;
                                }
                                break;
                            case "Area Provided(m²)":
                                // Each area counts its room area minus the MiC exempted part,
                                // times its number of storeys. For example, a 40 m² room with 5 m²
                                // exempted on 3 storeys gives 105 m². The sum over all areas is
                                // rounded to three places.
                                ProvidedArea = Math.Round(HotelBoHs.Sum(s => ((s.RoomArea - s.MiCExemptedArea) * s.NoofStory)), 3);
                                wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = ProvidedArea;
                                break;
                            case "Total GFA of the Hotel(m²)":
                                // Total GFA flattens every group and uses the same per-area
                                // formula as the provided area, but is not rounded.
                                TotalArea = groupedareaObjects.SelectMany(s => s.AsEnumerable()).Sum(su => ((su.RoomArea - su.MiCExemptedArea) * su.NoofStory));
                                wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = TotalArea;
                                break;
                            case "5% of the Total GFA of the Hotel(m²)":
                                isFiveRule = true;
                                // For example, a total of 2000 m² gives a limit of 100 m².
                                wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = Calculatedvalue = Math.Round(((TotalArea * 5) / 100), 3);
                                break;
                            case "3% of the Total GFA of the Hotel(m²)":
                                isFiveRule = false;
                                wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = Calculatedvalue = Math.Round(((TotalArea * 3) / 100), 3);
                                break;

                            case "Remarks":
                                if (isFiveRule)
                                {
                                    // Under the 5% column the limit is an upper bound: with a 100
                                    // m² limit, 120 m² provided fails while exactly 100 m² passes.
                                    if (ProvidedArea > Calculatedvalue)
                                    {
                                        wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = $"Provided BOH area > {remarkVal}% of the total GFA of the hotel";
                                        noneNonComfortableAreaExist = false;
                                        // The message is kept on the first BoH area only, together
                                        // with this sheet's name, so the failure can be reported
                                        // outside the worksheet.
                                        HotelBoHs.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                        HotelBoHs.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                        HotelBoHs.FirstOrDefault().ComfortableCheck.Message = $"Provided BOH area > {remarkVal}% of the total GFA of the hotel";
                                    }
                                    else
                                    {
                                        wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = $"Provided BOH area ≤{remarkVal}% of the total GFA of the Hotel";
                                    }
                                }
                                else
                                {
                                    if (!isFiveRule)
                                    {
                                        // Under the 3% column the limit is a lower bound: with a
                                        // total of 2000 m² the limit is 60 m², so 50 m² fails
                                        // while exactly 60 m² passes.
                                        if (ProvidedArea < Calculatedvalue)
                                        {
                                            wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                            wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = $"Provided FOH and BOH area < {remarkVal}% of the total GFA of the hotel";
                                            HotelBoHs.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                            HotelBoHs.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                            HotelBoHs.FirstOrDefault().ComfortableCheck.Message = $"Provided FOH and BOH area < {remarkVal}% of the total GFA of the Hotel";
                                            noneNonComfortableAreaExist = false;
                                        }
                                        else
                                        {
                                            wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol] = $"Provided FOH and BOH area ≥ {remarkVal}% of the total GFA of the Hotel";
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        // Formatting receives the cell's displayed text after it is written, so
                        // every column of the row, empty ones included, is formatted the same way.
                        string cellValue = wksheet.Cells[rowIndex + startRow + 1, HotelBoHsDataFeildIndex + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, cellValue, wksheet, HotelBoHsDataFeildIndex, rowIndex);
                    }
                }
            }
            catch (Exception)
            {
                noneNonComfortableAreaExist = false;
            }
            return noneNonComfortableAreaExist;
        }
    }
}
