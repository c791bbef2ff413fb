/*
 * Writes a summary table into an Excel worksheet through Interop. It renames the sheet, draws each
 * title cell as a merged gray band as wide as the header row, writes a bold gray header row at
 * startRow, then writes one data row per distinct PremiseLocation of the given objects. Data cells
 * are filled by matching header text, so only columns whose header equals one of three exact
 * strings get values; other columns stay blank but are still bordered. Any exception is shown in a
 * message box instead of being rethrown, so partial output may stay on the sheet.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public static void Item38SummaryGrayTableT3V2(ExcelSheetData ExcelData,
            Worksheet wksheet,
            int startRow,
            int startCol,
            IEnumerable<AreaObject> MiCAObs)
        {
            //summarize table
            try
            {
                wksheet.Name = ExcelData.Name;

                // Each tuple is (row, column, font size, text). The band starts at Item2 and spans
                // HeaderNames.Count columns, e.g. Item2 = 1 with 3 headers covers columns 1 to 3.
                foreach (Tuple<int, int, int, string> headerCell in ExcelData.HeadersCell)
                {
                    wksheet.Cells[headerCell.Item1, headerCell.Item2] = headerCell.Item4;
                    wksheet.Cells[headerCell.Item1,
                            headerCell.Item2].Font.Size = headerCell.Item3;
                    wksheet.Cells[headerCell.Item1,
                            headerCell.Item2].Interior.Color = ColorTranslator.ToOle(Color.LightGray);

                    // Border and fill are applied to the full range before Merge, so the merged
                    // cell keeps them; Merge keeps the top-left value, which is the text written
                    // above.
                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2],
                        wksheet.Cells[headerCell.Item1,
                            headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].
                        BorderAround(Type.Missing, XlBorderWeight.xlThin,
                            XlColorIndex.xlColorIndexAutomatic,
                            ColorTranslator.ToOle(Color.Black));

                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2],
                        wksheet.Cells[headerCell.Item1,
                            headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].Interior.Color
                    = ColorTranslator.ToOle(Color.LightGray);

                    // Setting RowHeight through one cell changes the height of the whole sheet
                    // row.
                    wksheet.Cells[headerCell.Item1,
                        headerCell.Item2].RowHeight = 30;

                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2],
                        wksheet.Cells[headerCell.Item1,
                            headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].Merge();

                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2],
                        wksheet.Cells[headerCell.Item1,
                            headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].WrapText = true;

                    wksheet.Range[wksheet.Cells[headerCell.Item1, headerCell.Item2],
                        wksheet.Cells[headerCell.Item1,
                            headerCell.Item2 + ExcelData.HeaderNames.Count - 1]].
                        HorizontalAlignment = XlHAlign.xlHAlignLeft;
                }



                // ColumnWidth set through a header cell widens the entire column, including the
                // data rows below it.
                for (int columnIdx = 0; columnIdx < ExcelData.HeaderNames.Count; columnIdx++)
                {
                    //add header name
                    wksheet.Cells[startRow, columnIdx + startCol] = ExcelData.HeaderNames[columnIdx];

                    //add color to header

                    wksheet.Cells[startRow, columnIdx + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);

                    //add width to each column (each header)

                    wksheet.Cells[startRow, columnIdx + startCol].ColumnWidth = 30;

                    wksheet.Cells[startRow, columnIdx + startCol].Font.Bold = true;

                    wksheet.Cells[startRow, columnIdx + startCol].BorderAround(Type.Missing,
                            XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                            ColorTranslator.ToOle(Color.Black));

                    wksheet.Cells[startRow, columnIdx + startCol].
                        HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, columnIdx + startCol].
                        VerticalAlignment = XlVAlign.xlVAlignCenter;
                }


                // Data of rows & columns
                int index = 0;
                string PremisesLocation = null;

                // GroupBy keeps groups in the order each PremiseLocation first appears, and each
                // group becomes one data row, counted by index below the header row.
                var MiCAObsGroup = from g in MiCAObs
                                   group g by g.PremiseLocation;

                // Carries the summed height from the height column to the relaxation column of the
                // same row. This relies on the height header coming before the relaxation header
                // in HeaderNames; otherwise the relaxation uses the previous group's sum, or 0 for
                // the first group.
                var MiCAObsHeight = 0.0;
                foreach (var MicaObGroupItem in MiCAObsGroup)
                {
                    for (int columnIdx = 0; columnIdx < ExcelData.HeaderNames.Count; columnIdx++)
                    {
                        switch (ExcelData.HeaderNames[columnIdx])
                        {
                            case "Premises Location":
                                {
                                    wksheet.Cells[index + startRow + 1, columnIdx + startCol] = PremisesLocation = MicaObGroupItem.Key;
                                    break;
                                }
                            // Header text must match exactly, including the embedded \r\n line
                            // break, or the column is left empty.
                            case "Total storey height of MiC floors\r\n(m)":
                                {
                                    wksheet.Cells[index + startRow + 1, columnIdx + startCol]
                                     = MiCAObsHeight =
                                   MicaObGroupItem.AsEnumerable().Sum(s => s.MiCEligibleBldgHeight);
                                    break;
                                }
                            case "Max. eligible relaxation of BH restriction\r\n(m)":
                                {

                                    // The relaxation is 4% of the group's summed height, e.g. 75 m
                                    // of MiC floors gives 3 m.
                                    wksheet.Cells[index + startRow + 1, columnIdx + startCol]
                                        = 0.04 * MiCAObsHeight;

                                    break;
                                }
                        }

                        // Border and centering are applied to every column of the row, whether or
                        // not a case matched.
                        wksheet.Cells[index + startRow + 1, columnIdx + startCol].
                            BorderAround(Type.Missing, XlBorderWeight.xlThin,
                            XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                        wksheet.Cells[index + startRow + 1, columnIdx + startCol].
                            HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }

                    index++;
                }
            }
            catch (Exception ex)
            {
                // Only the message is shown; the exception is swallowed and the caller cannot tell
                // that the table is incomplete.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
