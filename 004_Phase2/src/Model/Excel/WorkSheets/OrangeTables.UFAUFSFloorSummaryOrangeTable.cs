/*
 * Writes an area summary table into an Excel worksheet through COM interop and returns how far
 * below the header row it wrote. A merged title sits one row above startRow and the orange header
 * row sits at startRow. Each group's area rows follow, each group closed by a sub-total row, and
 * one total row comes last. The strings in ExcelData.HeaderNames decide which value goes in each
 * column, in list order. Running sums live in local doubles across the group loop: some are reset
 * per group for the sub-totals, others are kept for the final total row.
 */
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// The returned value is the offset from startRow of the total row. For example, startRow 5
        /// and one group of two rooms put data on rows 6 and 7, the sub-total on row 8 and the
        /// total on row 9, and the method returns 4.
        /// </summary>
        public static int UFAUFSFloorSummaryOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, string titleName, IEnumerable<AreaObject> rooms, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjs)
        {

            // The sheet is renamed before any cell is written, so a name Excel refuses, such as
            // one already used in the workbook, fails before the table is started.
            wksheet.Name = ExcelData.Name;

            wksheet.Cells[startRow - 1, startCol] = titleName; //column name for the header
            wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
            // The title block spans exactly as many columns as there are headers, so its border
            // and merge line up with the table below. With an empty header list, the range ends at
            // column startCol - 1.
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
            // Wrapping is set on the merged title, so a long title grows the row height instead of
            // spilling past the table's last column.
            Range z = wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]];
            z.WrapText = true;
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;

            for (int h = 0; h < ExcelData.HeaderNames.Count; h++)
            {
                wksheet.Cells[startRow, h + startCol] = ExcelData.HeaderNames[h];//column name for the header

                //prepare formatting for the header
                wksheet.Cells[startRow, h + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.DarkOrange);
                wksheet.Cells[startRow, h + startCol].Font.Bold = true;
                // The starting width is the header length plus 3 characters. The data loop below
                // can only widen a column, never narrow it.
                wksheet.Cells[startRow, h + startCol].ColumnWidth = ExcelData.HeaderNames[h].Length + 3;
                wksheet.Cells[startRow, h + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Cells[startRow, h + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow, h + startCol].HorizontalAlignment = XlVAlign.xlVAlignCenter;
            }

            //create new assessment parameters by default
            Parameters.Parameters assessmentParameters = new Parameters.Parameters();

            // nextRow counts the rows used below the header row, so the current data row is
            // startRow + 1 + nextRow.
            int nextRow = 0;
            // Reset after each group's sub-total and summed over the UFA rule.
            double groupSubTotalUFA = 0;
            // Summed over UFS values and reset per group only in the separate UFA and UFS layout.
            double levelSubTotalUFS = 0;
            // Sum of the UFA values across all groups, never reset; it feeds the UFA total row.
            double levelOverAllArea = 0;
            // Sum of the UFS values across all groups, never reset; it feeds the UFS total row.
            double totalOverAllArea = 0;

            // Every grouping writes its own rows and then a sub-total row. The group key itself is
            // not written to the sheet.
            foreach (var grouping in groupedareaObjs)
            {
                foreach (AreaObject areaObject in grouping)
                {
                    for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                    {
                        // Add all areaObjects in the group
                        switch (ExcelData.HeaderNames[i])
                        {
                            // Case labels must match the header strings exactly, including the
                            // superscript ². A header that matches no case leaves its cell empty,
                            // but the cell still gets the width check, border and alignment below.
                            case "Area ID":
                                wksheet.Cells[nextRow + startRow + 1, i + startCol] = areaObject.General_Area_ID;
                                break;

                            case "Premise ID":
                                wksheet.Cells[nextRow + startRow + 1, i + startCol] = areaObject.PremiseID;
                                break;

                            case "Name":
                                wksheet.Cells[nextRow + startRow + 1, i + startCol] = areaObject.Name;
                                break;
                            // The combined column uses the same UFA rule as the "UFA (m²)" column.
                            // The variable sum is declared here and reused in the next case
                            // because all switch sections share one scope.
                            case "UFA (m²)/UFS (m²)":
                                double sum = 0;
                                // A room counts only when its UFA_Definition is in UFAvalues of
                                // the default Parameters instance. Otherwise 0 is written and
                                // nothing is added. For example, a 12.5 m² room whose definition
                                // is not listed shows 0.
                                if (assessmentParameters.UFAvalues.Contains(areaObject.UFA_Definition))
                                {
                                    sum = areaObject.RoomArea;

                                }

                                wksheet.Cells[nextRow + startRow + 1, i + startCol] = sum;
                                groupSubTotalUFA = groupSubTotalUFA + sum;
                                levelOverAllArea = levelOverAllArea + sum;
                                break;
                            case "UFA (m²)":
                                sum = 0;
                                if (assessmentParameters.UFAvalues.Contains(areaObject.UFA_Definition))
                                {
                                    sum = areaObject.RoomArea;

                                }

                                wksheet.Cells[nextRow + startRow + 1, i + startCol] = sum;
                                groupSubTotalUFA = groupSubTotalUFA + sum;
                                levelOverAllArea = levelOverAllArea + sum;
                                break;

                            case "UFS (m²)":
                                // UFS takes every room's RoomArea with no definition filter. So
                                // for one room, UFS and UFA differ only when the room is excluded
                                // from UFA.
                                double overAllArea = areaObject.RoomArea;

                                wksheet.Cells[nextRow + startRow + 1, i + startCol] = overAllArea;
                                levelSubTotalUFS = levelSubTotalUFS + overAllArea;
                                totalOverAllArea = totalOverAllArea + overAllArea;
                                break;
                        }

                        // The cell's displayed Text is read back, so the width check uses the
                        // formatted value rather than the raw double.
                        string test = Convert.ToString(wksheet.Cells[nextRow + startRow + 1, i + startCol].Text);
                        // Each comparison reads the width from the first data row of the same
                        // column, and that width is the column's width. For example, the header
                        // "Name" starts at width 7, and a 12-character name widens the column to
                        // 14.
                        if (test != null && test.Length > wksheet.Cells[startRow + 1, i + startCol].ColumnWidth)
                            wksheet.Cells[nextRow + startRow + 1, i + startCol].ColumnWidth = test.Length + 2;

                        wksheet.Cells[nextRow + startRow + 1, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        wksheet.Cells[nextRow + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        wksheet.Cells[nextRow + startRow + 1, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                        wksheet.Cells[nextRow + startRow + 1, i + startCol].WrapText = true;

                    }
                    // Each area object takes exactly one row.
                    nextRow++;
                }
                // This extra step reserves the row right after the group's last data row. The
                // sub-total below is written at nextRow + startRow, without the +1, so it lands on
                // that row. The next group's first data row then follows the sub-total directly.
                nextRow++;


                // Columns here are the header index plus startCol, which matches the table. If
                // "Name" is missing, IndexOf gives -1 and the label falls into column
                // startCol - 1.
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("Name") + startCol] = "Sub-total:";
                // The label is centred and boxed like the values beside it, so the sub-total row
                // reads as its own line.
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("Name") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("Name") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                //In the UFA Floor Summary tab only
                if (ExcelData.HeaderNames.Contains("UFA (m²)"))
                {
                    //Add subtotal UFA values
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)") + startCol] = groupSubTotalUFA;
                    // The UFA sub-total gets the same centring and border as the data cells above
                    // it.
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                    // This assumes a "UFS (m²)" header sits beside "UFA (m²)". Without it the
                    // value goes to column startCol - 1.
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFS (m²)") + startCol] = levelSubTotalUFS;
                    // The UFS sub-total is formatted the same way as the UFA sub-total next to it.
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFS (m²)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFS (m²)") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    // Both per-group sums are cleared here, so the next group's sub-total counts
                    // only its own rooms.
                    levelSubTotalUFS = 0;
                    groupSubTotalUFA = 0;
                }
                else if (ExcelData.HeaderNames.Contains("UFA (m²)/UFS (m²)"))
                {
                    // In the combined layout, the single column shows the UFA-rule sub-total.
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)/UFS (m²)") + startCol] = groupSubTotalUFA;
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)/UFS (m²)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)/UFS (m²)") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    // Only the UFA sum is cleared on this path.
                    groupSubTotalUFA = 0;
                }

                // A border around the whole sub-total row frames it across every column, including
                // the ones left empty.
                wksheet.Range[wksheet.Cells[nextRow + startRow, startCol], wksheet.Cells[nextRow + startRow, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
            }
            // This moves past the last sub-total row to the total row. With no groups at all, the
            // total row lands at startRow + 1 and shows zeros.
            nextRow++;

            // The total label goes in the "Name" column, the same column that holds the sub-total
            // labels.
            wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("Name") + startCol] = "Total (for each storey):";
            wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("Name") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("Name") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

            // Add the total areas for each type
            if (ExcelData.HeaderNames.Contains("UFA (m²)"))
            {
                // The total is the running sum kept during the data loop, not a sum of the
                // sub-total cells read back from the sheet.
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)") + startCol] = levelOverAllArea;
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                // The UFS total likewise comes from the running sum over all rooms.
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFS (m²)") + startCol] = totalOverAllArea;
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFS (m²)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFS (m²)") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                // As with the sub-total rows, the whole total row is framed in this layout.
                wksheet.Range[wksheet.Cells[nextRow + startRow, startCol], wksheet.Cells[nextRow + startRow, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
            }
            else if (ExcelData.HeaderNames.Contains("UFA (m²)/UFS (m²)"))
            {
                // The combined column's total uses the UFA-rule running sum, matching its
                // sub-totals.
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)/UFS (m²)") + startCol] = levelOverAllArea;
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)/UFS (m²)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[nextRow + startRow, ExcelData.HeaderNames.IndexOf("UFA (m²)/UFS (m²)") + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
            }



            // nextRow now points at the total row, so startRow plus this value is the last row
            // written.
            return nextRow;
        }
    }
}
