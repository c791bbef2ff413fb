/*
 * Turns grouped area records into an Excel worksheet through COM interop, with every column chosen
 * by the header list in ExcelData. One running offset, updateEachRow, places the data rows, the
 * sub-total rows and the group-total rows, and it only ever goes up, so no row is written over.
 * The text of each header decides, through a switch, what goes into that column's cells. Totals
 * appear only when the two GFA headers are in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using Phase2.Model.Excel;


namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {

        /// <summary>
        /// Writes one sheet: a title row, a header row at startRow, then every area of every
        /// sub-group of every group. Each sub-group is followed by a sub-total row, and each group
        /// by a group total row. Header index i maps to worksheet column i + 2, so column 1 holds
        /// only the "Sub - total:" labels. Any exception ends the write and is shown in a
        /// message, leaving whatever was written so far.
        /// </summary>
        public static void GFA_SCFloorSummarydata(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, IEnumerable<IGrouping<string, IGrouping<object, AreaObject>>> groupedareaObjects, string shceduleTextHeader)
        {

            try
            {
                // The sheet is renamed first, so an invalid or duplicate sheet name throws into
                // the catch before any cell is written.
                wksheet.Name = ExcelData.Name;

                // The title goes one row above the header, so startRow must be at least 2, because
                // Excel rows start at 1.
                wksheet.Cells[startRow - 1, 2] = shceduleTextHeader;
                wksheet.Cells[startRow - 1, 2].Font.Size = 12;
                wksheet.Cells[startRow - 1, 2].Font.Underline = true;
                wksheet.Cells[startRow - 1, 2].Font.Bold = true;

                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    // Header i goes in column i + 2, so with three headers they fill columns 2, 3
                    // and 4.
                    wksheet.Cells[startRow, i + 2] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + 2].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);
                    wksheet.Cells[startRow, i + 2].Font.Bold = true;
                    // The width is the header's length plus 7, so "Level" (5 characters) gives a
                    // width of 12.
                    wksheet.Cells[startRow, i + 2].ColumnWidth = ExcelData.HeaderNames[i].Length + 7;
                    wksheet.Cells[startRow, i + 2].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));

                    wksheet.Cells[startRow, i + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                }


                #region Columns to be checked for Summation

                // Only headers that match these texts exactly get sums; a header spelled any other
                // way gets no totals.
                string accountableHeaderValue = "Accountable GFA";
                string disregardedHeaderValue = "Disregarded GFA";


                #endregion

                // Supplies the concession values that the Remark case compares against; it is
                // created once per call, not once per row.
                Parameters.Parameters parameters = new Parameters.Parameters();
                // The zero-based offset below the header row. The current area's row is startRow +
                // updateEachRow + 1.
                int updateEachRow = 0;
                foreach (IGrouping<string, IGrouping<object, AreaObject>> g in groupedareaObjects)
                {

                    foreach (IGrouping<object, AreaObject> sg in g)
                    {
                        foreach (var sm in sg)
                        {
                            // Columns are visited in header order. A header that no case matches
                            // leaves its cell empty, but the cell still gets the border and
                            // alignment below.
                            for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                            {

                                switch (ExcelData.HeaderNames[j])
                                {
                                    case "Premises Location":

                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2] = sm.PremiseLocation;
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                                        break;
                                    case "Level":


                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2] = sm.LevelName;
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                                        break;
                                    case "Premise ID":
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2] = sm.PremiseID;
                                        break;
                                    case "Area ID":
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2] = sm.General_Area_ID;
                                        break;
                                    case "Name":
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2] = sm.Name;
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                                        // Width belongs to the whole column, so checking the row
                                        // above gives the same answer as the current row. The
                                        // column widens to the name's length only when it is
                                        // narrower.
                                        if (wksheet.Cells[updateEachRow + startRow, j + 2].ColumnWidth < sm.Name.Length)
                                        {
                                            wksheet.Cells[startRow, j + 2].ColumnWidth = sm.Name.Length;
                                        }
                                        break;

                                    case "Use":


                                        // Use is taken from the concession definition first and
                                        // then from PremiseID: Balcony gives "BAL", utility
                                        // platform gives "UP", "Common Area" gives blank and any
                                        // other non-null ID gives "FLAT". A null PremiseID with
                                        // any other definition writes nothing.
                                        if (sm.GFA_Concession_Definition == "05 Balcony")//if use is Balcony , so just fill detail
                                        {
                                            wksheet.Cells[updateEachRow + startRow + 1, j + 2] = "BAL";

                                        }
                                        else if (sm.GFA_Concession_Definition == "12 Utility platform")    //if use is UP , so just fill detail 
                                        {

                                            wksheet.Cells[updateEachRow + startRow + 1, j + 2] = "UP";
                                        }
                                        else if (sm.PremiseID == "Common Area")
                                        {
                                            wksheet.Cells[updateEachRow + startRow + 1, j + 2] = "";
                                        }
                                        else if (sm.PremiseID != null)
                                        {
                                            wksheet.Cells[updateEachRow + startRow + 1, j + 2] = "FLAT";
                                        }





                                        break;

                                    case "Disregarded GFA":
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2] = sm.ExemptedGFAarea;
                                        break;
                                    case "Accountable GFA":
                                        // A negative accountable GFA is shown as the text "0". The
                                        // totals below also leave out negatives, so the shown
                                        // values and the sums agree.
                                        if (sm.AccountableGFA >= 0)
                                        {
                                            wksheet.Cells[updateEachRow + startRow + 1, j + 2] = sm.AccountableGFA;

                                        }
                                        else
                                        {
                                            wksheet.Cells[updateEachRow + startRow + 1, j + 2] = "0";
                                        }

                                        break;
                                    case "Remark":

                                        // Remark stays empty unless the definition matches one of
                                        // the balcony or utility-platform values from Parameters.
                                        string remarkValue = "";
                                        if (sm.GFA_Concession_Definition == parameters.BalConcessionValue || sm.GFA_Concession_Definition == parameters.UnderBalConcessionValue)
                                        {
                                            remarkValue = "Refer Column Q of sheet Item 05 Bal & Item 12 UP data";
                                        }
                                        else if (sm.GFA_Concession_Definition == parameters.UPConcessionValue || sm.GFA_Concession_Definition == parameters.UnderUPConcessionValue)
                                        {
                                            remarkValue = "Refer Column R of sheet Item 05 Bal & Item 12 UP data";
                                        }
                                        wksheet.Cells[updateEachRow + startRow + 1, j + 2] = remarkValue;


                                        break;



                                }
                                // Reads the value ten columns to the right of the current cell
                                // (column j + 12). When that column is narrower than the value's
                                // text, it is widened to the length plus 3. An empty cell gives
                                // length 0 and nothing changes.
                                var cellBelowHeader = wksheet.Cells[updateEachRow + startRow + 1, j + 12].Value;
                                int cellLen = 0;
                                if (cellBelowHeader != null)
                                {
                                    cellLen = cellBelowHeader.ToString().Length;
                                }
                                if (wksheet.Cells[updateEachRow + startRow + 1, j + 12].ColumnWidth < cellLen)
                                {
                                    wksheet.Cells[updateEachRow + startRow + 1, j + 12].ColumnWidth = cellLen + 3;
                                }

                                wksheet.Cells[updateEachRow + startRow + 1, j + 2].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));

                                wksheet.Cells[updateEachRow + startRow + 1, j + 2].HorizontalAlignment = XlHAlign.xlHAlignRight;
                            }

                            // Moves down one row per area, only after every column of that area
                            // has been written.
                            updateEachRow = updateEachRow + 1;
                        }

                        // Steps past the last area so that the sub-total row comes straight after
                        // it. For example, startRow 5 with two areas writes rows 6 and 7, the
                        // counter reaches 3 and the sub-total goes in row 8.
                        updateEachRow = updateEachRow + 1;
                        int subTotal = 0;
                        if (ExcelData.HeaderNames.Contains(accountableHeaderValue))
                        {
                            // Adds up only the non-negative values, to match the "0" shown for
                            // negatives.
                            wksheet.Cells[updateEachRow + startRow, ExcelData.HeaderNames.IndexOf(accountableHeaderValue) + 2] = sg.Where(r => r.AccountableGFA >= 0).AsEnumerable().Sum(n => n.AccountableGFA);
                            subTotal = ExcelData.HeaderNames.IndexOf(accountableHeaderValue);

                        }
                        if (ExcelData.HeaderNames.Contains(disregardedHeaderValue))
                        {
                            wksheet.Cells[updateEachRow + startRow, ExcelData.HeaderNames.IndexOf(disregardedHeaderValue) + 2] = sg.AsEnumerable().Sum(n => n.ExemptedGFAarea);
                            // When both GFA headers are present, this later assignment wins, so
                            // the label's position follows the Disregarded column.
                            subTotal = ExcelData.HeaderNames.IndexOf(disregardedHeaderValue);
                        }
                        // The label goes one column to the left of the summed column (index + 1
                        // against index + 2). For example, Disregarded at index 5 puts its sum in
                        // column 7 and the label in column 6. With neither GFA header present,
                        // subTotal stays 0 and the label lands in column 1.
                        wksheet.Cells[startRow + updateEachRow, subTotal + 1] = "Sub - total:";
                    }
                    // The group total goes in the row right after the last sub-total. The next
                    // group starts on the row after that, with no blank row between.
                    updateEachRow = updateEachRow + 1;
                    int g_subtotal = 0;
                    if (ExcelData.HeaderNames.Contains(accountableHeaderValue))
                    {
                        {
                            // Flattens all the sub-groups, so the total covers every area in the
                            // group, again leaving out negative accountable GFA.
                            wksheet.Cells[updateEachRow + startRow, ExcelData.HeaderNames.IndexOf(accountableHeaderValue) + 2] = g.SelectMany(sm => sm.AsEnumerable()).Where(r => r.AccountableGFA >= 0).Sum(n => n.AccountableGFA);
                            g_subtotal = ExcelData.HeaderNames.IndexOf(accountableHeaderValue);
                        }


                    }
                    if (ExcelData.HeaderNames.Contains(disregardedHeaderValue))
                    {
                        wksheet.Cells[updateEachRow + startRow, ExcelData.HeaderNames.IndexOf(disregardedHeaderValue) + 2] = g.SelectMany(sm => sm.AsEnumerable()).Sum(n => n.ExemptedGFAarea);
                        g_subtotal = ExcelData.HeaderNames.IndexOf(disregardedHeaderValue);
                    }
                    // Group totals use the same "Sub - total:" label and the same column rule as
                    // sub-group totals.
                    wksheet.Cells[startRow + updateEachRow, g_subtotal + 1] = "Sub - total:";
                }
                // Runs last, so it resizes every column to fit its contents after the widths set
                // above.
                wksheet.Cells.Columns.AutoFit();
            }
            catch (Exception ex)
            {
                // Only the message text is shown. The exception does not reach the caller, so the
                // caller cannot tell that the write failed.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }
    }
}
