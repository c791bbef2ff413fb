/*
 * Writes a gray-shaded summary table into an Excel worksheet through Office interop. It first
 * writes banner cells merged across the table width, then a bold column header row at startRow,
 * then one data row per group below it. Each data row takes its values from the group's first
 * AreaObject. Each column's content is picked by matching its header text, so the order of
 * HeaderNames sets the column order. An exception stops the writing and its message is shown in a
 * box, so the sheet keeps whatever was written before the failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Phase2.Model.Report;
using Microsoft.Office.Interop.Excel;
using Button = System.Windows.Controls.Button;
using ProgressBar = System.Windows.Controls.ProgressBar;
using Label = System.Windows.Controls.Label;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        /// <summary>
        /// HeadersCell tuples give row, column, font size and text for each banner. startRow and
        /// startCol anchor the header row, and the data rows follow directly beneath it.
        /// </summary>
        public static void RSMRCGrayTableT1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects) {

            try
            {
                foreach (var headerCell in ExcelData.HeadersCell)
                {
                    
                    wksheet.Cells[headerCell.Item1, headerCell.Item2] = headerCell.Item4;
                    wksheet.Cells[headerCell.Item1, headerCell.Item2].Font.Size = headerCell.Item3;
                    wksheet.Cells[headerCell.Item1, headerCell.Item2].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    // The banner spans HeaderNames.Count columns from its own column, so it lines
                    // up with the table's width. For example, a banner at column 2 with 6 headers
                    // covers columns 2 to 7.
                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2], wksheet.Cells[headerCell.Item1, headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2], wksheet.Cells[headerCell.Item1, headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    wksheet.Cells[headerCell.Item1, headerCell.Item2].RowHeight = 30;
                    // The text was written into the first cell before the merge, so it is the
                    // value the merged area shows.
                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2], wksheet.Cells[headerCell.Item1, headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].Merge();
                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2], wksheet.Cells[headerCell.Item1, headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2], wksheet.Cells[headerCell.Item1, headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                }

                //Adding Headers Names
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = 30;
                    wksheet.Cells[startRow, i + startCol].Font.Bold = true;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;

                }


                // Counts the groups written so far, so group n lands on row startRow + 1 + n. For
                // example, with startRow 5, the third group (cell 2) goes on row 8.
                int cell = 0;
                string prevValue = null;
                foreach (var myGroup in groupedareaObjects)
                {
                    for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                    {
                        // Headers must match these strings exactly, including the "\r\n" inside
                        // the area header. A header that matches no case leaves its cell
                        // unwritten, though the cell is still bordered and shaded below.
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Premises Location":
                                // Only the first element of each group is read, so other members
                                // of the group don't change the row. With an empty group, the ?.
                                // yields null for every column.
                                wksheet.Cells[cell + startRow + 1, i + startCol] = myGroup.FirstOrDefault()?.PremiseLocation;
                                prevValue = myGroup.FirstOrDefault()?.PremiseLocation;
                                wksheet.Cells[cell + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            case "Level":
                                wksheet.Cells[cell + startRow + 1, i + startCol] = myGroup.FirstOrDefault()?.LevelName;
                                wksheet.Cells[cell + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;
                            case "Premises ID":
                                wksheet.Cells[cell + startRow + 1, i + startCol] = myGroup.FirstOrDefault()?.PremiseID;
                                break;
                            case "Name":
                                wksheet.Cells[cell + startRow + 1, i + startCol] = myGroup.FirstOrDefault()?.Name;
                                break;
                            case "Area ID":
                                wksheet.Cells[cell + startRow + 1, i + startCol] = myGroup.FirstOrDefault()?.General_Area_ID;
                                break;
                            case "Area for Single Storey\r\n(m²)":
                                wksheet.Cells[cell + startRow + 1, i + startCol] = myGroup.FirstOrDefault()?.RoomArea;
                                break;
                            default:
                                
                                break;
                        }
                        
                        // Runs for every column after the switch, so all data cells end up
                        // centered whichever branch ran.
                        wksheet.Cells[cell + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        wksheet.Cells[cell + startRow + 1, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        // Sets right alignment on the row below the current one. The next group's
                        // pass resets that row to center, so only the row after the last group
                        // keeps right alignment.
                        wksheet.Cells[cell + startRow + 2, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignRight;

                        //Coloring data cells
                        wksheet.Cells[cell + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    }
                    cell++;
                }
            }
            catch (Exception e)
            {
                // The error is reported in a box instead of being passed back, so the caller can't
                // tell that the table may be incomplete.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
