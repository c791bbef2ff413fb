/*
 * Writes a gross floor area (GFA) raw-data table into an Excel worksheet through Office interop.
 * It first writes a bordered header row from ExcelData.HeaderNames, starting at startRow and
 * startCol. It then writes green side-column headers in the fixed sheet columns 14 to 25, with
 * item labels one row above them. After that it writes one row for each area object that
 * qualifies. Each data row fills the main columns by matching the header text, then takes extra
 * values from GetTheTypeOfAreaObj and places them in the side columns by their ColNo.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;

using Color = System.Drawing.Color;
using Exception = System.Exception;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        /// <summary>
        /// Returns the number of data rows written below startRow. The optional collections and the
        /// shop-location flag are not read here; they are only passed on to GetTheTypeOfAreaObj for
        /// each written row.
        /// </summary>
        public static int GFARAWDATA(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, List<AreaObject> areaObjects,
            IEnumerable<AreaObject> Rooms, IEnumerable<AreaObject> ACPlatforms = null, IEnumerable<AreaObject> FloorPlatesMiC = null,
            IEnumerable<AreaObject> FloorPlatesSkyGarden = null, IEnumerable<AreaObject> FloorPlatesPodiumGarden = null,
            IEnumerable<AreaObject> Roofs = null, IEnumerable<AreaObject> Gardens = null, bool MutlipleShopLocation = false)
        {
            try
            {
                // Header columns are relative to startCol, so header i lands in column startCol +
                // i. Each width is the header length plus 3; for example, "Level" (5 characters)
                // gives a width of 8.
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Font.Bold = true;
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(
                                    Type.Missing,
                                    XlBorderWeight.xlThin,
                                    XlColorIndex.xlColorIndexAutomatic,
                                    ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                }

                // These labels go in the row above the header row. Excel rows are 1-based, so
                // startRow must be at least 2 for this row to exist. The side columns are absolute
                // sheet columns and do not move with startCol.
                wksheet.Cells[startRow - 1, 14] = "For item 1";
                wksheet.Cells[startRow - 1, 15] = "For item 2.3";
                wksheet.Cells[startRow - 1, 16] = "For item 4 and 18 and 24";
                wksheet.Cells[startRow - 1, 17] = "For item 5 & 12 & 26";
                wksheet.Cells[startRow - 1, 18] = "For item 5 & 12 & 28";  
                wksheet.Cells[startRow - 1, 19] = " For item 7 & 8";
                wksheet.Cells[startRow - 1, 20] = " For item 38";
                wksheet.Cells[startRow - 1, 21] = "For item 17";
                // Columns 21 to 23 all hold the three trellis fields, so they share one label.
                wksheet.Cells[startRow - 1, 22] = "For item 17";
                wksheet.Cells[startRow - 1, 23] = "For item 17";
                wksheet.Cells[startRow - 1, 24] = "For item 24";
                wksheet.Cells[startRow - 1, 25] = "For item 35&37";

                // These writes come after the header loop. Any main header that fell into columns
                // 14 to 25 is overwritten here.
                wksheet.Cells[startRow, 14] = "Carpark Zone for pro-rata (e.g. Zone A)";
                wksheet.Cells[startRow, 15] = "AHU Serving Zone (e.g. Zone 1)";
                wksheet.Cells[startRow, 16] = "Function of Area";
                wksheet.Cells[startRow, 17] = "UFS of \r\nUnit (where the balcony/up situated);\r\nDuplex Flat/House (where the void situated) (m²)";
                wksheet.Cells[startRow, 18] = "Combined AC Platform?";
                wksheet.Cells[startRow, 19] = "Floor plate area/Floor area of the storey (where skygarden/podium garden situated) (m²)";
                wksheet.Cells[startRow, 20] = "Floor plate area/Floor area of the storey (where MiC situated) (m²)";
                wksheet.Cells[startRow, 21] = "Name of roof/garden\r\n(where the trellis situated)"; 
                wksheet.Cells[startRow, 22] = "Roof/garden\r\n(where the trellis situated)";
                wksheet.Cells[startRow, 23] = "Size of roof/garden (where the trellis situated) (m²)";
                wksheet.Cells[startRow, 24] = "Shopping Arcade Location \r\n(if more than 1 arcade in 1 development)";
                wksheet.Cells[startRow, 25] = "Apportionment factor in %";

                // The range runs through column 26 inclusive, one past the last side header.
                // Column 26 is styled green even though it has no text, and it falls back to width
                // 15.
                for (int i = 14; i <= 26; i++)
                {
                    string currentText = wksheet.Cells[startRow, i].Text;                    
                    wksheet.Cells[startRow, i].Interior.Color = ColorTranslator.ToOle(Color.Green);
                    wksheet.Cells[startRow, i].Font.Bold = true;
                    wksheet.Cells[startRow, i].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter; // horizontal alignment
                    // The width comes from the text just written. For example, "Function of Area"
                    // has 16 characters, so its column gets a width of 24.
                    wksheet.Cells[startRow, i].ColumnWidth = string.IsNullOrEmpty(currentText) ? 15: currentText.Length + 8;
                    // These settings apply only to row startRow + 1, the first data row. That row
                    // gets wrapped text and a fixed height of 75; later rows keep their default
                    // height.
                    wksheet.Cells[startRow + 1, i].WrapText = true;
                    wksheet.Cells[startRow + 1, i].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter; // Center horizontal alignment
                    wksheet.Cells[startRow + 1, i].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter; // Center vertical alignment
                    wksheet.Cells[startRow + 1, i].RowHeight = 75;
                }
                // counter is both the row offset for the current object and the method's return
                // value.
                int counter = 0;
                foreach (var objectItem in areaObjects)
                {
                    // A row is written only when at least one of the three GFA definitions is
                    // non-empty and SiteCoverageDefinition is empty. Objects that fail this test
                    // are skipped and consume no row.
                    if ((!string.IsNullOrEmpty(objectItem.GFA_Definition) || !string.IsNullOrEmpty(objectItem.GFA_Concession_Definition) || !string.IsNullOrEmpty(objectItem.GFA_Concession_2_Definition))&& string.IsNullOrEmpty(objectItem.SiteCoverageDefinition))
                    {
                        for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                        {
                            // Matching needs the exact header text, including any "\r\n". A header
                            // with no matching case still gets a border and alignment but no
                            // value.
                            switch (ExcelData.HeaderNames[i])
                            {
                                case "Element ID/Unique ID":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem?.Id;
                                    break;
                                case "Premises Location":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem?.PremiseLocation;
                                    break;
                                case "Level":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.LevelName;
                                    break;
                                case "Premise ID/Multiplex ID":
                                    // Multiplex_ID takes priority over PremiseID. If both are
                                    // empty, the cell gets an empty string.
                                    string multiplexover = "";
                                    if (!string.IsNullOrEmpty(objectItem.Multiplex_ID))
                                    {
                                        multiplexover = objectItem.Multiplex_ID;
                                    }
                                    else if (!string.IsNullOrEmpty(objectItem.PremiseID))
                                    {
                                        multiplexover = objectItem.PremiseID;
                                    }
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = multiplexover;
                                    break;
                                case "Name":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.Name;
                                    break;
                                case "Area ID":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.General_Area_ID;
                                    break;
                                case "GFA Definition":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.GFA_Definition;
                                    break;
                                case "GFA Concession Definition":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.GFA_Concession_Definition;
                                    break;
                                case "GFA Concession 2 Definition":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.GFA_Concession_2_Definition;
                                    break;
                                case "Area for Single Storey\r\n(m²)":
                                    // RoomArea is written for a single storey. The two area
                                    // columns below are the only ones scaled by the storey count.
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.RoomArea;
                                    break;
                                case "No. of Storey (Quantity)":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = objectItem.NoofStory;
                                    break;
                                case "Accountable GFA (m²)":
                                    // For example, an AccountableGFA of 12.5 with NoofStory 3
                                    // writes 37.5.
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = (objectItem.AccountableGFA * objectItem.NoofStory);
                                    break;
                                case "GFA Concession Area (m²)":
                                    // Uses the same scaling as accountable GFA, but applied to
                                    // ExemptedGFAarea.
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = (objectItem.ExemptedGFAarea * objectItem.NoofStory);
                                    break;
                            }

                            // Every main column in the row gets a thin black border, whether or
                            // not a value was written.
                            wksheet.Cells[counter + startRow + 1, i + startCol].BorderAround(
                                Type.Missing,
                                XlBorderWeight.xlThin,
                                XlColorIndex.xlColorIndexAutomatic,
                                ColorTranslator.ToOle(Color.Black));

                            wksheet.Cells[counter + startRow + 1, i + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                            wksheet.Cells[counter + startRow + 1, i + startCol].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                            wksheet.Cells[counter + startRow + 1, i + startCol].WrapText = true;
                        }

                        // Each returned item is read through dynamic binding as ColNo and Value.
                        // An item without these members fails at runtime with a binder exception.
                        List<Object> GetAreaObjects = GetTheTypeOfAreaObj(objectItem, Rooms, ACPlatforms, FloorPlatesMiC, FloorPlatesSkyGarden, FloorPlatesPodiumGarden,
                            Roofs, Gardens, MutlipleShopLocation);
                        foreach (dynamic roomItem in GetAreaObjects)
                        {
                            // A ColNo of 0 means the value has no side column and is skipped. Any
                            // other col n lands in sheet column n + 13, so col 1 is column 14 and
                            // col 12 is column 25.
                            if (roomItem.ColNo != 0)
                            {
                                // Side values go on the same sheet row as the object's main
                                // columns.
                                wksheet.Cells[
                                                counter + startRow + 1,
                                                roomItem.ColNo + 13] = roomItem.Value;

                                wksheet.Cells[counter + startRow + 1, roomItem.ColNo + 13].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter; // horizontal alignment
                                string cellText = wksheet.Cells[counter + startRow + 1, roomItem.ColNo + 13].Text;
                                // The column only widens, to the text length plus 3. For example,
                                // a width of 15 with 20 characters of text becomes 23. A column
                                // that is already wide enough is left unchanged.
                                if (cellText != null && wksheet.Cells[counter + startRow + 1, roomItem.ColNo + 13].ColumnWidth < cellText.Length)
                                {
                                    wksheet.Cells[counter + startRow + 1, roomItem.ColNo + 13].ColumnWidth = cellText.Length + 3;
                                }
                            }

                        }
                        // Only written rows advance counter, so skipped objects leave no gaps
                        // between rows.
                        counter++;
                    }

                }
                
                return counter;

            }

            catch (Exception)
            {
                // The exception is rethrown with its stack intact. Any cells written before the
                // failure stay in the worksheet.
                throw;
            }

        }

    }
}
