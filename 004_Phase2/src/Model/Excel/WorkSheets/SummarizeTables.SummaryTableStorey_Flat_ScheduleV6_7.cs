/*
 * Writes a titled, bordered table of storey data into an Excel worksheet through Office Interop.
 * The title sits one row above startRow, the header names from ExcelData fill startRow, and each
 * NoofStory gets its own row below. Each column's content is chosen by matching its header text.
 * Any exception stops the drawing and is shown in a message box.
 */
using Phase2.Model.Calculation;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class SummarizeTables
    {
        public static void SummaryTableStorey_Flat_ScheduleV6_7(ExcelSheetData ExcelData,
            Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<NoofStory> AllNofStories, string titleName)
        {
            var param = new Parameters.Parameters();
            // Any failure in an Interop call ends the drawing here. Cells already written stay on
            // the sheet, so the table can be left half drawn.
            try
            {
                // The title goes one row above startRow, so startRow must be at least 2 to give a
                // valid Excel row index.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;

                // Draw boundary lines for Title   
                wksheet.Range[wksheet.Cells[startRow - 1, startCol],
                          wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(
                          Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                //  for title
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                // The title spans one column per header name. It is merged before wrapping, so a
                // long title wraps within the full table width and not within one cell.
                wksheet.Range[wksheet.Cells[startRow - 1, startCol],
                                            wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;

                wksheet.Range[wksheet.Cells[startRow - 1, startCol],
                                             wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]]
                                             .HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

                // Each header takes its own column, starting at startCol, in the order of
                // HeaderNames.
                for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                {
                    wksheet.Cells[startRow, j + startCol] = ExcelData.HeaderNames[j];
                    wksheet.Cells[startRow, j + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.LightGray);
                    // A header with a line break gets a fixed width of 42. Any other header is
                    // sized by its length plus 3, so "Premises Location" (17 characters) gives a
                    // width of 20.
                    if (ExcelData.HeaderNames[j].Contains("\r\n"))
                        wksheet.Cells[startRow, j + startCol].ColumnWidth = 42;
                    else
                        wksheet.Cells[startRow, j + startCol].ColumnWidth = ExcelData.HeaderNames[j].Length + 3;

                    // Add boundary lines for headers
                    wksheet.Range[wksheet.Cells[startRow, j + startCol], wksheet.Cells[startRow, j + startCol]].BorderAround(
                        Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Range[wksheet.Cells[startRow, j + startCol], wksheet.Cells[startRow, j + startCol]]
                        .HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Range[wksheet.Cells[startRow, j + startCol], wksheet.Cells[startRow, j + startCol]]
                        .VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                }

                // metDat is the zero-based row offset of the current story. The data starts right
                // under the headers, so with startRow 5 the stories land on rows 6, 7, and so on.
                // An empty AllNofStories leaves only the title and headers.
                var metDat = 0;
                foreach (var NofStory in AllNofStories)
                {
                    for (int k = 0; k < ExcelData.HeaderNames.Count; k++)
                    {
                        // Columns are matched by exact header text. A header not listed here
                        // leaves its cell blank, but the cell still gets a border and centering
                        // below, so the grid stays complete.
                        switch (ExcelData.HeaderNames[k])
                        {
                            case "Premises Location":
                                wksheet.Cells[metDat + (startRow + 1), (k + startCol)] = NofStory.PremiseLocation;
                                wksheet.Range[wksheet.Cells[metDat + (startRow + 1), (k + startCol)],
                                    wksheet.Cells[metDat + (startRow + 1), (k + startCol)]]
                                    .HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                break;

                            case "No. of residential storey":
                                wksheet.Cells[metDat + (startRow + 1), (k + startCol)] = NofStory.StoryNo;
                                wksheet.Range[wksheet.Cells[metDat + (startRow + 1), (k + startCol)],
                                    wksheet.Cells[metDat + (startRow + 1), (k + startCol)]]
                                    .HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                break;
                            // This column shows the same StoryNo as the residential-storey column.
                            case "No. of Storey (Quantity)":
                                wksheet.Cells[metDat + (startRow + 1), (k + startCol)] = NofStory.StoryNo;
                                wksheet.Range[wksheet.Cells[metDat + (startRow + 1), (k + startCol)],
                                    wksheet.Cells[metDat + (startRow + 1), (k + startCol)]]
                                    .HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                break;
                        }

                        // Add boundary lines for cells
                        wksheet.Range[wksheet.Cells[metDat + (startRow + 1), (k + startCol)],
                            wksheet.Cells[metDat + (startRow + 1), (k + startCol)]].BorderAround(
                            Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                        // Alignment: center
                        wksheet.Range[wksheet.Cells[metDat + (startRow + 1), (k + startCol)],
                                      wksheet.Cells[metDat + (startRow + 1), (k + startCol)]]
                                      .HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    }
                    // The row advances once per story, after every column of that story has been
                    // written.
                    metDat++;
                }
            }
            catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
        }
    }
}
