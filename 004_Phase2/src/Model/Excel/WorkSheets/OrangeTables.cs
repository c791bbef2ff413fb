/*
 * Fills orange-headed tables on an Excel worksheet from AreaObject data through the Excel interop
 * API. Each method writes a title and a header row through TablesData. It then writes one row per
 * area below the header, picking the property for each column by matching the header text exactly.
 * Each written cell's displayed text is passed to TablesData.FormatCells. Rows start at startRow +
 * 1 and columns at startCol, and a running counter gives the row offset. An exception stops the
 * table where it is and is shown in a message box rather than rethrown.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TextBox = Microsoft.Office.Interop.Excel.TextBox;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        #region item1data1

        /// <summary>
        /// The groups are flattened with SelectMany, so rows follow group order and then item order
        /// within each group. Grouping decides only the order of rows, not the layout.
        /// </summary>
        public static void Item1data1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol,IEnumerable<IGrouping<object,AreaObject>> groupedareaObjects,  string titleName)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
  
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange,false);

                // Count is the zero-based row offset under the header. With startRow 5, the first
                // area goes to row 6, the second to row 7.
                var Count = 0;

                foreach (var groupedArea in groupedareaObjects.SelectMany(s => s.AsEnumerable()))
                {
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        // A header that matches no case leaves its cell as it was, but that cell
                        // is still read back and formatted below.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Premises Location":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.PremiseLocation;
                                break;
                            case "Floor Level":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.TypLvNameRange;
                                break;
                            case "Area ID":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.General_Area_ID;
                                break;
                            case "Name":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.Name;
                                break;
                            case "Carpark Zone":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.CarparkZone;
                                break;
                            // Header strings include the embedded "\r\n" line break, so a header
                            // must contain that exact break to match.
                            case "Area\r\n(m²)":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.RoomArea;
                                break;
                            case "Concession Factor":
                                // The percentage is written as text ending in "%", and the cell is
                                // then given a three-decimal percent number format.
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.CarparkDisregardPercent.ToString()+"%";
                                ((Range)wksheet.Cells[Count + startRow + 1, j + startCol]).NumberFormat = "0.000%";
                                break;
                            case "Disregarded GFA\r\n(m²)":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.ExemptedGFAarea;
                                break;
                            case "Accountable GFA\r\n(m²)":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.AccountableGFA;
                                break;

                        }
                        // Text returns what Excel displays after the write, so FormatCells works
                        // on the rendered value. This runs for every column, matched or not.
                        string valueInCell = ((Range)wksheet.Cells[Count + startRow + 1, j + startCol]).Text;
                        TablesData.FormatCells(startRow, startCol, valueInCell, wksheet, j, Count);

                    }

                    Count ++;
                }

            }
            catch (Exception ex)
            {
                // Rows already written before the failure stay on the sheet.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region item1data2

        /// <summary>
        /// Unlike Item1data1, this takes a flat sequence and writes exactly one row per object.
        /// </summary>
        public static void Item1data2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<AreaObject> groupedareaObjects, string titleName)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                var Count = 0;
                // area100 and area50 hold the last values written and are not reset per row.
                // "Total area" sums them, so both concession columns must come before it in
                // HeaderNames. For example, 120 and 40 give 160.
                double area100, area50;
                area100 = area50 = 0;   

                foreach (var groupedArea in groupedareaObjects)
                {
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Carpark Zone":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.CarparkZone;
                                break;
                            case "Carpark area with 100% concession\r\n(m²)":
                                // The chained assignment both stores the value for the total and
                                // writes it to the cell.
                                wksheet.Cells[Count + startRow + 1, j + startCol] = area100=groupedArea.CarparkRelated100PercentDisregardArea;
                                break;
                            case "Carpark area with 50% concession\r\n(m²)":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = area50 = groupedArea.CarparkRelated50PercentDisregardArea;
                                break;
                            case "Total area\r\n(m²)":
                                // If a concession column follows "Total area" or is absent, this
                                // sum uses the previous row's value or 0 instead.
                                wksheet.Cells[Count + startRow + 1, j + startCol] = area100 + area50;
                                break;
                            case "Pro-rata Concession Factor":
                                wksheet.Cells[Count + startRow + 1, j + startCol] = groupedArea.CarparkDisregardPercent.ToString() + "%";
                                ((Range)wksheet.Cells[Count + startRow + 1, j + startCol]).NumberFormat = "0.000%";
                                break;
                            
                        }
                        string valueInCell = ((Range)wksheet.Cells[Count + startRow + 1, j + startCol]).Text;
                        TablesData.FormatCells(startRow, startCol, valueInCell, wksheet, j, Count);

                    }

                    Count++;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region Item2data1

        /// <summary>
        /// Same row layout, but it iterates groups and their items explicitly rather than through
        /// SelectMany.
        /// </summary>
        public static void Item23data1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);

                // Sets the row just above startRow to height 30. The header row at startRow is set
                // the same way after the headers are written.
                wksheet.Cells[startRow - 1, startCol].RowHeight = 30;


                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                wksheet.Cells[startRow, startCol].RowHeight = 30;
                var Count = 0;

                String AHU =null;

                foreach (var groupedArea in groupedareaObjects)
                {
                    foreach(var area in groupedArea)
                    {
                        for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                        {
                            switch (ExcelData.HeaderNames[j])
                            {
                                case "AHU Serving Zone":
                                    // The AHU zone column is the only one centred horizontally.
                                    wksheet.Cells[Count + startRow + 1, j + startCol] = AHU = area?.Air_Handling_Unit_Serving_Zone;
                                    wksheet.Cells[Count + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    break;
                                case "Premises Location":
                                    // The null-conditional lets a null entry inside a group yield
                                    // null values instead of throwing.
                                    wksheet.Cells[Count + startRow + 1, j + startCol] = area?.PremiseLocation;
                                    break;
                                case "Level":
                                    wksheet.Cells[Count + startRow + 1, j + startCol] = area?.LevelName;
                                    break;
                                case "Area ID":
                                    wksheet.Cells[Count + startRow + 1, j + startCol] = area?.General_Area_ID;
                                    break;
                                case "Area\r\n(m²)":
                                    // The written area is the room area times the storey count, so
                                    // 25.5 m² over 4 storeys gives 102. It is null when area is
                                    // null.
                                    wksheet.Cells[Count + startRow + 1, j + startCol] = area?.RoomArea * area?.NoofStory;
                                    break;
                            }
                            string valueInCell = ((Range)wksheet.Cells[Count + startRow + 1, j + startCol]).Text;
                            TablesData.FormatCells(startRow, startCol, valueInCell, wksheet, j, Count);
                        }

                        // Count advances per item across all groups, so the groups stack in
                        // consecutive rows with no blank row between them.
                        Count++;
                    }
                    


                }

            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown after a fixed
                // prefix that names this table.
                MessageBox.Show("Item 2.3 AHU error: " + ex.ToString());
            }
        }
        #endregion
    }
}
