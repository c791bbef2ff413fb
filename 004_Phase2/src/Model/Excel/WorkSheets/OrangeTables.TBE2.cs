/*
 * Writes a one-row TBE room area table into an Excel worksheet through Interop: a header row from
 * ExcelData.HeaderNames, then a data row whose cells are chosen by matching each header's text.
 * The required minimum and maximum areas come from the first two Summation entries, and the
 * provided area is checked against them. When the area is out of range, a red message goes in the
 * sheet and on the first TBE area object.
 */
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class OrangeTables
    {
       

        /// <summary>
        /// Headers go at startRow and data at startRow + 1, from startCol rightwards. Summation
        /// needs at least two entries when the min and max headers are present, or ElementAt throws
        /// and the catch below handles it.
        /// </summary>
        public static double TBE2(ExcelSheetData ExcelData, Excel.Worksheet wksheet, int startRow, int startCol, List<double> Summation, double areaTBEProvided, IEnumerable<AreaObject> TBEs)
        {
            double areaMinRequired = 0;

            try
            {
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Contains is used here, but the data switch below needs the exact header
                    // text. Width is the header length plus 3, so "Area of TBE Room provided" (25
                    // characters) gives 28.
                    if (ExcelData.HeaderNames[i].Contains("Non-Comformity check"))
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);
                    }
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                }

                // Stays 0, so every data cell lands in row startRow + 1.
                int indexCount = 0;
                string commentsNonConformity = "";


                double areaMinRequired2 = 0;
                double areaMaxRequired = 0;
                // The rounded value is both written and compared, so 12.3456 is treated as 12.346.
                areaTBEProvided = Math.Round(areaTBEProvided, 3);
                for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                {
                    // Headers not matched here get an empty bordered cell.
                    switch (ExcelData.HeaderNames[j])
                    {
                        case "Min. Area of TBE Room Required":
                            wksheet.Cells[indexCount + startRow + 1, j + startCol] = (areaMinRequired = areaMinRequired2 = Summation.ElementAt(0));
                            break;

                        case "Max. Area of TBE Room Required":
                            wksheet.Cells[indexCount + startRow + 1, j + startCol] = (areaMaxRequired = Summation.ElementAt(1));
                            break;

                        case "Area of TBE Room provided":

                            wksheet.Cells[indexCount + startRow + 1, j + startCol] = areaTBEProvided;
                            break;


                        // Min and max hold values only if their headers come earlier in
                        // HeaderNames. Otherwise both are 0 and any positive area is flagged. With
                        // min 10 and max 20, a provided area of 21.5 is flagged.
                        case "Non-Comformity check":

                            if (areaTBEProvided < areaMinRequired2 || areaTBEProvided > areaMaxRequired)
                            {
                                wksheet.Cells[indexCount + startRow + 1, j + startCol] = commentsNonConformity = "Provided TBE room size is not within the acceptable range";
                                wksheet.Cells[indexCount + startRow + 1, j + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);

                                // Only the first TBE gets the check; later items are untouched.
                                if (TBEs.FirstOrDefault() != null)
                                {
                                    TBEs.FirstOrDefault().ComfortableCheck = new ComfortableCheck
                                    {
                                        Message = commentsNonConformity,
                                        SheetName = wksheet.Name
                                    };
                                }
                            }

                            break;

                        default:
                            break;
                    }
                    wksheet.Cells[indexCount + startRow + 1, j + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));

                    // Widens the column to the displayed text length plus 2 when the text is
                    // longer than the current width.
                    if (wksheet.Cells[indexCount + startRow + 1, j + startCol].Text != null && wksheet.Cells[indexCount + startRow + 1, j + startCol].ColumnWidth < wksheet.Cells[indexCount + startRow + 1, j + startCol].Text.Length)
                        wksheet.Cells[indexCount + startRow + 1, j + startCol].ColumnWidth = wksheet.Cells[indexCount + startRow + 1, j + startCol].Text.Length + 2;

                    wksheet.Cells[indexCount + startRow + 1, j + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                }
            }
            catch (Exception ex)
            {
                // The error is shown but not rethrown, so the method still returns whatever
                // minimum was read before the failure, or 0.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return areaMinRequired;
        }
    }
}
