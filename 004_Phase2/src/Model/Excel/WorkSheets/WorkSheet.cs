/*
 * Writes one Excel worksheet through Office interop. It names the sheet, draws a merged gray band
 * for each header entry and writes the column-name row through TablesData. It then fills one block
 * of rows per group of area objects. Each cell comes from the object's own parameter or from the
 * extra-values table, and is sized, aligned and bordered. Afterwards the first column is widened
 * to fit its longest text and the whole sheet gets one font. Exceptions raised after the header
 * bands are shown in a message box instead of propagating.
 */
using System;
using System.Collections.Generic;
using Phase2.Model.Report; // From ReportModel.cs
using Phase2.Model.Excel.WorkSheets; // From WorkSheetData.cs
using System.Linq;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public class WorkSheet
    {
        /// <summary>
        /// The column-name row goes at startRow and data rows begin at startRow + 1. Groups are
        /// written in enumeration order, each directly below the previous one. startCol defaults to
        /// 2, which is column B.
        /// </summary>
        public static void WorkSheetData(ExcelSheetData ExcelData, Excel.Worksheet wksheet, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, int startRow, int startCol = 2)
        {
            wksheet.Name = ExcelData.Name;
            // Each header tuple holds the row (Item1), the starting column (Item2), the font size
            // (Item3) and the text (Item4). Its band spans one column per header name, so Item2 =
            // 2 with five names covers columns 2 through 6.
            foreach (var item in ExcelData.HeadersCell)
            {
                wksheet.Cells[item.Item1, item.Item2] = item.Item4;
                ((dynamic)wksheet.Cells[item.Item1, item.Item2].Font).Size = item.Item3;
                var wkFont = ((dynamic)wksheet.Cells[item.Item1, item.Item2]).Interior;
                wkFont.Color = ColorTranslator.ToOle(Color.LightGray);
                wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                var InputPlacement4Content = wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]];
                InputPlacement4Content.Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.LightGray);
                wksheet.Cells[item.Item1, item.Item2].RowHeight = 30;
                // Merging after the text is written keeps that text, because Excel retains the
                // upper-left value of a merged range.
                wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

            }
            try
            {
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.LightGray, true);

                // This counts rows already written by earlier groups, so a cell's row is startRow
                // + 1 + NamesTableCount + areaObjCount. With startRow 5, a first group of three
                // objects fills rows 6–8 and the next group starts at row 9.
                double NamesTableCount = 0;
                // This selects the AdditionalValues entry that belongs to the current group and
                // advances once per group.
                int iterCountAdditionalValuesCol = 0;
                foreach (var tableItem in groupedareaObjects)
                {
                    // This counter is reset per group, not per object, so it keeps rising across
                    // all rows of a group. countAdditionalValuesCol restarts at zero for every
                    // object.
                    int countAdditionalValuesRow = 0;
                    //Filling the values in the rows
                    for (int areaObjCount = 0; areaObjCount < tableItem.Count(); areaObjCount++)
                    {
                        int countAdditionalValuesCol = 0;
                        //Filling the columns information
                        for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                        {
                            string cellValue = "";

                            // The object's own parameter is preferred. The extra values are
                            // consulted only when the object has no parameter with this header
                            // name.
                            var ParameterValue = AreaObject.IsTheHeaderNameExist(tableItem.ElementAt(areaObjCount), ExcelData.HeaderNames[j]);
                            if (ParameterValue)
                            {
                                cellValue = (AreaObject.GetTheValueOfParameter(tableItem.ElementAt(areaObjCount), ExcelData.HeaderNames[j]));
                            }
                            else
                            {
                                // When AdditionalValues is null or empty, the cell is written as
                                // an empty string and neither counter moves.
                                if (ExcelData.AdditionalValues?.Any() == true)
                                {
                                    // The "Non-Comformity check" column reads by the per-group row
                                    // counter. Every other missing-parameter column reads by the
                                    // per-object counter. Both counters then advance together.
                                    if (ExcelData.HeaderNames[j] == "Non-Comformity check")
                                    {
                                        cellValue = ExcelData.AdditionalValues.ElementAt(iterCountAdditionalValuesCol).ElementAt(countAdditionalValuesRow)?.ToString();
                                    }
                                    else
                                    {
                                        cellValue = ExcelData?.AdditionalValues.ElementAt(iterCountAdditionalValuesCol).ElementAt(countAdditionalValuesCol)?.ToString();
                                    }
       
                                    // Flagged values get a red fill. The fill is applied to the
                                    // same cell the value is written to next.
                                    if (cellValue == ">" || cellValue== "Trellis size exceeds 20m²")
                                    {
                                        wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                    }
                                    countAdditionalValuesRow++;
                                    countAdditionalValuesCol++;
                                }
                            }
                            // The cell is written even when empty, so any earlier content at that
                            // position is replaced.
                            wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol] = cellValue;

                            int cellValueLength = 0;
                            if (cellValue != null)
                                cellValueLength = cellValue.Length;

                            var ColumnWidthBefore = wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].ColumnWidth;
                            // The column widens to length + 3 only when its current width does not
                            // exceed the text length and the text is under 100 characters. For
                            // example, width 8.43 with 12 characters becomes 15. Text longer than
                            // 100 wraps instead, and exactly 100 triggers neither branch.
                            if (ColumnWidthBefore <= cellValueLength && cellValueLength < 100)
                            {
                                wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].ColumnWidth = cellValueLength + 3;
                            }
                            else if (cellValueLength > 100)
                            {
                                wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].WrapText = true;
                            }
                            // The match against CenterVals is exact. Any header not in that list
                            // is right-aligned.
                            if (CenterVals.Contains(ExcelData.HeaderNames[j]))
                            {
                                wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                            }
                            else
                            {
                                wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                            }
                            wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                            wksheet.Cells[areaObjCount + NamesTableCount + startRow + 1, j + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                        }

                    }
                    NamesTableCount += tableItem.Count();
                    iterCountAdditionalValuesCol++;

                }
                // The range covers startCol from startRow down by the sheet's used-row count. It
                // can therefore reach past the last data row; those empty cells yield null and
                // OfType drops them.
                Excel.Range usedRange = wksheet.Range[wksheet.Cells[startRow, startCol], wksheet.Cells[startRow + wksheet.UsedRange.Rows.Count, startCol]];
                var array = (System.Array)usedRange.Cells.Value;
                // This is the character count of the longest text in that column, applied directly
                // as a column width.
                double maxWidth = array.OfType<object>().Select(o => o.ToString()).OrderByDescending(s => s.Length).FirstOrDefault().Length;
                double FirstColumnWidth = wksheet.Cells[startRow, startCol].ColumnWidth;
                if (FirstColumnWidth < maxWidth)
                {
                    wksheet.Cells[startRow, startCol].ColumnWidth = maxWidth;
                }
                // The font is set last and for every cell, so it also covers the header bands and
                // the column-name row.
                wksheet.Cells.Font.Name = "Times New Roman";

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This groups area objects by Function_of_Area and keeps only the five listed keys;
        /// objects with any other value are dropped. The list filters but does not order the
        /// result, so keys appear only when present in the input.
        /// </summary>
        private static Dictionary<string, List<AreaObject>> TableItem4dat(List<AreaObject> areaObjects)
        {
            List<ParameterObject> tableItem = new List<ParameterObject>();
            Dictionary<string, List<AreaObject>> areaTableItems= new Dictionary<string, List<AreaObject>>();

            // Define the ordered list of Function_of_Area values
            var functionOfAreaOrder = new List<string>
        {
            "Hotel FOH",
            "Hotel BOH",
            "Hotel BOH (GFA accountable)",
            "Hotel Accountable GFA (Domestic accomodation)",
            "Hotel Accountable GFA (Non-Domestic accomodation)"
        };

            // Group the areaObjects by the `Function_of_Area` property (key)
            var groupedByFunction = areaObjects.GroupBy(e => e.Function_of_Area);

            // Iterate over each group and populate the dictionary
            foreach (var group in groupedByFunction)
            {
                // Only process groups whose key is in the functionOfAreaOrder list
                if (functionOfAreaOrder.Contains(group.Key))
                {
                    if (!areaTableItems.ContainsKey(group.Key))
                    {
                        areaTableItems[group.Key] = new List<AreaObject>(); // Initialize the list if the key does not exist
                    }
                    areaTableItems[group.Key].AddRange(group); // Add all areaObjects in the group to the dictionary
                }
            }

            return areaTableItems;
        }

        /// <summary>
        /// These names are compared exactly, including the embedded "\r\n" and the trailing space
        /// in the last entry.
        /// </summary>
        private static List<string> CenterVals = new List<string>() { "GFA Concession Definition", "Premises Location", "Site Coverage Definition", "Name", "Area ID", "Floor Plate Area", "Trellis Garden", "Trellis Roof", "Trellis Location", "Level", "Type", "Premise ID", "FA Concession 2 Definition", "AHU Serving Zone", "Function of Area", "GFA Concession 2 Definition", "GFA Definition", "Name of roof/garden\r\n(where the trellis situated)", "Type of roof/garden\r\n(where the trellis situated)", "Max. Area of Each Trellis (20m²)", "Non-Comformity check", "Combined AC Platform", "Floor Plate Area Where Sky Garden Situated\r\n(m²)", "Area Type", "Premise ID/ Multiplex ID " };
    }
}
