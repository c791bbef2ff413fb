/*
 * Writes one orange-headed area table onto an Excel worksheet through COM interop. It places the
 * title and header row through TablesData, then writes one row per AreaObject, with one cell per
 * header. The header text decides which property goes into each cell. The "Area(m²)" values are
 * summed as the rows are written, and that sum becomes a bold-labelled "Sub-total" row under the
 * last data row. Any exception is caught and shown in a message box. Cells written before the
 * exception stay on the sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Phase2.Model.Report;
using System.Drawing;
using System.Windows;
using Application = Microsoft.Office.Interop.Excel.Application;
using Microsoft.Office.Interop.Excel;
using Autodesk.Revit.DB;
using OfficeOpenXml.Style;
using Color = Microsoft.Office.Interop.Excel.XlRgbColor;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// ExcelData.HeaderNames fixes both the column order and the column count. Column j of the
        /// table is sheet column startCol + j.
        /// </summary>
        public static void Item4datOrangeTableT3(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet,
            int startRow, int startCol, IEnumerable<AreaObject> groupedareaObjects, string titleName)
        {
            try
            {
                // The title and the coloured column-name row are written first. The data rows then
                // start on the row right after startRow.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange,false);

                // rowLength counts the data rows written so far. It gives the row offset for the
                // next object, and after the loop it places the sub-total row.
                int rowLength = 0;
                // Only "Area(m²)" cells add to this sum. If that header is absent, the total stays
                // 0.
                double totalArea = 0;
                // A null or empty collection writes no data rows. The sub-total row is still
                // written, at startRow + 1, with a total of 0.
                if (groupedareaObjects != null && groupedareaObjects.Any())
                {
                    foreach (AreaObject areaObject in groupedareaObjects)
                    {
                        for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                        {
                            // Headers are matched by exact text. A header with no case here leaves
                            // its cell untouched, but that cell is still read and formatted below.
                            switch (ExcelData.HeaderNames[j])
                            {
                                case "Premises Location":
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol] = areaObject.PremiseLocation;
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol].HorizontalAlignment =
                                        Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    break;
                                case "Floor Level":
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol] = areaObject.LevelName;
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol].HorizontalAlignment =
                                        Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    break;
                                case "Area ID":
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol] = areaObject.General_Area_ID;
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol].HorizontalAlignment =
                                        Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    break;
                                case "Name":
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol] = areaObject.Name;
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol].HorizontalAlignment =
                                        Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    break;
                                // This label contains a CRLF line break, so the header string must
                                // hold the same break for the match to succeed.
                                case "Area for Single Storey\r\n(m²)":
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol] = areaObject.RoomArea;
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol].HorizontalAlignment =
                                        Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    break;
                                case "No. of Storey (Quantity)":
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol] = areaObject.NoofStory;
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol].HorizontalAlignment =
                                        Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    break;
                                case "Area(m²)":
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol] = areaObject.SubTotalArea;
                                    wksheet.Cells[rowLength + startRow + 1, j + startCol].HorizontalAlignment =
                                        Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    // SubTotalArea is added as it is written, so the sum covers
                                    // exactly the rows that have an "Area(m²)" column.
                                    totalArea += areaObject.SubTotalArea;
                                    break;
                            }
                            // The cell's displayed text is read back and handed to
                            // TablesData.FormatCells together with the column index and the row
                            // offset.
                            string bb = wksheet.Cells[rowLength + startRow + 1, j + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, bb, wksheet, j, rowLength);
                        }
                        // The offset grows only after all columns of a row are filled. For
                        // example, with startRow 5 and three objects, the data goes to rows 6, 7
                        // and 8, and rowLength ends at 3.
                        rowLength++;
                    }
                }
                
                // The "Sub-total" label goes one column left of the Area column. In the example,
                // with startCol 1 and "Area(m²)" at index 6, the label lands in row 9, column 6.
                wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)") - 1] =
                    "Sub-total";
                // If the label column is narrower than 10 character widths, it is widened to 10.
                // Wider columns are left as they are.
                if (wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)") - 1].ColumnWidth < 10)
                {
                    wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)") - 1].ColumnWidth = 10;
                }
                // The label cell and the total cell each get their own thin black border, separate
                // from the data rows.
                wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)") - 1]
                    .BorderAround(Type.Missing, XlBorderWeight.xlThin,XlColorIndex.xlColorIndexAutomatic,ColorTranslator.ToOle(System.Drawing.Color.Black));
                wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)") - 1]
                    .HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)") - 1].Font.Bold = true;
                // The accumulated total goes in the Area column itself, here row 9, column 7,
                // directly under the area values.
                wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)")] = totalArea;
                wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)")]
                    .HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + rowLength + 1, startCol + ExcelData.HeaderNames.IndexOf("Area(m²)")]
                    .BorderAround(Type.Missing, XlBorderWeight.xlThin,XlColorIndex.xlColorIndexAutomatic,ColorTranslator.ToOle(System.Drawing.Color.Black));

            }
            catch (Exception e)
            {
                // The user sees only the exception message. The method then returns without
                // rethrowing.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
