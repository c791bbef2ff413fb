/*
 * Builds one orange site-coverage table on an Excel worksheet: a title, a dark-orange header row,
 * and one data row computed from grouped area objects. For each group the method walks the header
 * names in order, and a switch on the exact header text picks the figure to write in that column.
 * Running totals are shared across columns and across groups, so later columns such as the
 * subtotal and the site coverage percentage depend on the columns to their left having been filled
 * first. The final subtotal is also stored on each group's first area object, and any exception is
 * shown in a message box instead of being thrown.
 */
#region Namespaces
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic; 
using System.Drawing;
using System.Linq; 

#endregion
namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Writes the title at startRow, headers on startRow, and data one row below. The header
        /// order in ExcelData.HeaderNames decides the column order and also the calculation order.
        /// SiteAreas is the divisor for the percentage column. ExemptAObjs is searched for balcony
        /// and utility-platform matches, while the other exemption columns search the group itself.
        /// </summary>
        public static void ItemScCalculationOrangeTable1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, string titleName, IEnumerable<IGrouping<object, AreaObject>> groupedSCabove15mareaObjects, IEnumerable<AreaObject> GFAAObjs, IEnumerable<AreaObject> ExemptAObjs, double SiteAreas)
        {
            try
            {


                // A fresh Parameters instance supplies the definition values used in the filters
                // below: BalUPvalues, WiderCorridorValue, DomSCvalue and MiCvalue.
                Parameters.Parameters Para = new Parameters.Parameters();
                #region Create Table title
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);
                #endregion


                #region Make Headers 

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                // Height 70 leaves room for the multi-line headers, whose texts contain "\r\n"
                // line breaks.
                wksheet.Cells[startRow, startCol].RowHeight = 70;


                // After TablesData has created the headers, this loop writes each header again
                // with this table's own fill colour, width, border and centring.
                for (int a = 0; a < ExcelData.HeaderNames.Count; a++)
                {
                    wksheet.Cells[startRow, a + startCol] = ExcelData.HeaderNames[a];

                    wksheet.Cells[startRow, a + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);



                    if (ExcelData.HeaderNames[a] == "Area ID")
                    {
                        // "Area ID" gets 10 extra width units because its cells can hold several
                        // comma-joined IDs.
                        wksheet.Cells[startRow, a + startCol].ColumnWidth = ExcelData.HeaderNames[a].Length + 10;
                    }
                    else
                    {

                        // Width follows the header text length. For example, "Site Coverage (%)"
                        // has 17 characters, so the width is 17.
                        wksheet.Cells[startRow, a + startCol].ColumnWidth = ExcelData.HeaderNames[a].Length;

                    }

                    wksheet.Cells[startRow, a + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin,
                                XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                    wksheet.Cells[startRow, a + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, a + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;

                }

                #endregion

                #region Handle each group items


                // These totals are declared outside the group loop, so they keep accumulating from
                // one group to the next rather than restarting per group.
                double ttAreas = 0;
                double ExemptGFA = 0;
                double ApprededExemptArea = 0;
                double MiCExemptArea = 0;
                double ttSC = 0;

                foreach (var AreaObjs in groupedSCabove15mareaObjects)
                {

                    // rw is never changed, so every group writes into the same row, startRow + 1.
                    // Columns that read the existing cell value and add to it, or append IDs to
                    // it, combine all groups into that single row.
                    int rw = 0;

                    var LvName = "";
                    var FmLevels = new List<string>();
                    // Each entry is a (PremiseLocation, SiteCoverageLevel, PremiseID,
                    // Multiplex_ID) key already counted in column (B). The list is reset per
                    // group.
                    List<string[]> RepeatChecking = new List<string[]>();
                    for (int a = 0; a < ExcelData.HeaderNames.Count; a++)
                    {
                        switch (ExcelData.HeaderNames[a])
                        {
                            case "Area ID":

                                foreach (var GAobj in AreaObjs)
                                {
                                    // Only objects without a GFA concession definition count as
                                    // roof-over area. They add their ID to the cell and their
                                    // RoomArea to ttAreas.
                                    if (GAobj.GFA_Concession_Definition == null ||
                                        GAobj.GFA_Concession_Definition == string.Empty)
                                    {
                                        // If the cell already holds IDs, the new ID is appended
                                        // after ", ". For example, "R1" followed by "R2" becomes
                                        // "R1, R2".
                                        if (wksheet.Cells[rw + startRow + 1, a + startCol].Value != null)

                                        {
                                            string id =
                                                wksheet.Cells[rw + startRow + 1, a + startCol].Value.ToString() +
                                                ", " + GAobj.General_Area_ID;

                                            wksheet.Cells[rw + startRow + 1, a + startCol] = id;
                                        }

                                        else
                                        {
                                            wksheet.Cells[rw + startRow + 1, a + startCol] = GAobj.General_Area_ID;
                                        }

                                        ttAreas = ttAreas + GAobj.RoomArea;
                                    }
                                }


                                wksheet.Cells[rw + startRow + 1, a + startCol].WrapText = true;
                                wksheet.Cells[rw + startRow + 1, a + startCol].HorizontalAlignment =
                                    XlHAlign.xlHAlignCenter;

                                break;

                            // This writes the ttAreas built up in the "Area ID" column, so that
                            // column must come earlier in HeaderNames.
                            case "(A)\r\nRoof over area (m²)":

                                wksheet.Cells[rw + startRow + 1, a + startCol] = ttAreas;

                                break;





                            case "(B)\r\nAccountable SC of Balcony/UP/Combined AC Platform":


                                foreach (var GAobj in AreaObjs)
                                {
                                    var TempStrArr = new[]
                                    {
                                        GAobj.PremiseLocation, GAobj.SiteCoverageLevel, GAobj.PremiseID,
                                        GAobj.Multiplex_ID
                                    };
                                    // A key is added to RepeatChecking only when matches were
                                    // found. A repeated key with matches is therefore skipped,
                                    // while a key with no matches is searched again.
                                    if (!RepeatChecking.Any((arr => arr.SequenceEqual(TempStrArr))))
                                    {
                                        // A match must have a balcony or utility-platform
                                        // definition, the same level name and location, and the
                                        // same PremiseID and Multiplex_ID. Null and empty values
                                        // count as equal to each other.
                                        var FitObjs = ExemptAObjs
                                            .Where(n => (Para.BalUPvalues.Contains(n.GFA_Concession_Definition)) &&
                                                        n.Level.Name == GAobj.SiteCoverageLevel &&
                                                        n.PremiseLocation == GAobj.PremiseLocation
                                                        && (n.PremiseID == GAobj.PremiseID ||
                                                            (string.IsNullOrEmpty(n.PremiseID) &&
                                                             string.IsNullOrEmpty(GAobj.PremiseID)))
                                                        && (n.Multiplex_ID == GAobj.Multiplex_ID ||
                                                            (string.IsNullOrEmpty(n.Multiplex_ID) &&
                                                             string.IsNullOrEmpty(GAobj.Multiplex_ID)))
                                            );
                                        if (FitObjs.Any())
                                        {
                                            RepeatChecking.Add(TempStrArr);
                                            var ExmpObj = 0.0;
                                            // Adds onto whatever an earlier object or group
                                            // already wrote. The (double) cast relies on Excel
                                            // returning numeric cell values as double.
                                            if (wksheet.Cells[rw + startRow + 1, a + startCol].Value != null)
                                            {
                                                ExmpObj =
                                                    (double)wksheet.Cells[rw + startRow + 1, a + startCol].Value +
                                                    (FitObjs.Sum(s => s.AccountableGFA) +
                                                     FitObjs.Sum(s => s.MiCExemptedArea));
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = ExmpObj;
                                                // ApprededExemptArea takes the whole cell total, not
                                                // just this increment, so the subtotal sees the
                                                // accumulated value.
                                                ApprededExemptArea = ExmpObj;
                                            }
                                            else
                                            {
                                                ExmpObj = FitObjs.Sum(s => s.AccountableGFA) +
                                                          FitObjs.Sum(s => s.MiCExemptedArea);
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = ExmpObj;
                                                ApprededExemptArea = ExmpObj;
                                            }
                                        }
                                        else
                                        {
                                            // Writes 0 only into an empty cell, so a value
                                            // accumulated earlier is never overwritten.
                                            if (wksheet.Cells[rw + startRow + 1, a + startCol].Value == null)
                                            {
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (wksheet.Cells[rw + startRow + 1, a + startCol].Value == null)
                                        {
                                            wksheet.Cells[rw + startRow + 1, a + startCol] = 0;
                                        }
                                    }
                                }

                                break;



                            case "(C)\r\nExempted SC of Wider Corridor":



                                // FmLevels makes each SiteCoverageLevel in the group contribute
                                // its wider-corridor sum once, however many objects share that
                                // level.
                                FmLevels = new List<string>();
                                foreach (var GAobj in AreaObjs)
                                {
                                    LvName = GAobj.SiteCoverageLevel;
                                    if (!FmLevels.Contains(LvName))
                                    {
                                        FmLevels.Add(LvName);
                                        // The search is within the current group only. It needs
                                        // both the wider-corridor concession definition and the
                                        // DomSCvalue site-coverage definition on the same level.
                                        var FitObjs = AreaObjs
                                            .Where(n => n.GFA_Concession_Definition == Para.WiderCorridorValue &&
                                                        n.SiteCoverageDefinition == Para.DomSCvalue &&
                                                        n.SiteCoverageLevel == LvName);
                                        if (FitObjs.Any())
                                        {
                                            var ExmpObj = 0.0;
                                            if (wksheet.Cells[rw + startRow + 1, a + startCol].Value != null)
                                            {
                                                ExmpObj = (double)wksheet.Cells[rw + startRow + 1, a + startCol].Value +
                                                          FitObjs.Sum(s => s.RoomArea);
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = ExmpObj;
                                                ExemptGFA = ExmpObj;
                                            }
                                            else
                                            {
                                                ExemptGFA = FitObjs.Sum(s => s.RoomArea);
                                                ExmpObj = ExemptGFA;
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = ExmpObj;
                                                ExemptGFA = ExmpObj;
                                            }
                                        }
                                        else
                                        {
                                            if (wksheet.Cells[rw + startRow + 1, a + startCol].Value == null)
                                            {
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (wksheet.Cells[rw + startRow + 1, a + startCol].Value == null)
                                        {
                                            wksheet.Cells[rw + startRow + 1, a + startCol] = 0;
                                        }
                                    }

                                }

                                break;

                            // Both header spellings share this calculation, so a table may label
                            // the MiC exemption as either (D) or (B).
                            case "(D)\r\nExempted SC for 10% MiC Floor Area (m²)":
                            case "(B)\r\nExempted SC for 10% MiC Floor Area (m²)":

                                FmLevels = new List<string>();
                                foreach (var GAobj in AreaObjs)
                                {
                                    LvName = GAobj.SiteCoverageLevel;
                                    if (!FmLevels.Contains(LvName))
                                    {
                                        FmLevels.Add(LvName);
                                        // Matches use the second concession definition,
                                        // GFA_Concession_2_Definition, not the first one used by
                                        // the other columns.
                                        var FitObjs = AreaObjs
                                            .Where(n => n.GFA_Concession_2_Definition == Para.MiCvalue &&
                                                        n.SiteCoverageDefinition == Para.DomSCvalue &&
                                                        n.SiteCoverageLevel == LvName);
                                        if (FitObjs.Any())
                                        {
                                            var ExmpObj = 0.0;
                                            if (wksheet.Cells[rw + startRow + 1, a + startCol].Value != null)
                                            {
                                                // Each matching room contributes a tenth of its
                                                // area. For example, MiC rooms of 50 m² and 30 m² on
                                                // one level add 5 + 3 = 8.
                                                ExmpObj = (double)wksheet.Cells[rw + startRow + 1, a + startCol].Value +
                                                          (FitObjs.Sum(s => s.RoomArea / 10));
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = ExmpObj;
                                                MiCExemptArea = ExmpObj;
                                            }
                                            else
                                            {
                                                // Here the cell was empty, so the new sum is also
                                                // the running MiC total.
                                                MiCExemptArea = FitObjs.Sum(s => s.RoomArea / 10);
                                                ExmpObj = MiCExemptArea;
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = ExmpObj;
                                            }
                                        }
                                        else
                                        {
                                            if (wksheet.Cells[rw + startRow + 1, a + startCol].Value == null)
                                            {
                                                wksheet.Cells[rw + startRow + 1, a + startCol] = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (wksheet.Cells[rw + startRow + 1, a + startCol].Value == null)
                                        {
                                            wksheet.Cells[rw + startRow + 1, a + startCol] = 0;
                                        }
                                    }

                                }

                                break;


                            case "Sub - total:\r\n(A) + (B) - (D)":
                            case "Sub - total:\r\n(A) - (B)":

                                // Both header spellings use the same formula. It reads whatever
                                // ttAreas, ApprededExemptArea and MiCExemptArea hold at this
                                // point, so it must come after the columns that set them. For
                                // example, 400 + 20 − 8 = 412.
                                ttSC = ttAreas + ApprededExemptArea - MiCExemptArea;

                                wksheet.Cells[rw + startRow + 1, a + startCol] = ttSC;//fill the column data



                                break;

                            case "Site Coverage (%)":

                                // The result is a percentage rounded to 3 decimals. For example,
                                // ttSC 412 on a site of 1500 gives 27.467. A zero site area writes
                                // 0 instead of dividing.
                                wksheet.Cells[rw + startRow + 1, a + startCol] =
                                    SiteAreas == 0 ? 0 : Math.Round(ttSC / SiteAreas * 100, 3);//fill the column data

                                break;
                        }

                        // Every column is passed to TablesData.FormatCells with its displayed
                        // text, including headers not matched by any case, whose cells may be
                        // empty.
                        string value = (string)wksheet.Cells[rw + startRow + 1, a + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, value, wksheet, a, rw);
                    }

                    // Stores the cumulative ttSC on the group's first area object, as it stands
                    // after this group's columns were processed.
                    AreaObjs.FirstOrDefault().FinalSC = ttSC;
                }



                // Centres the block from the header row down two rows. Columns run from startCol
                // to startCol + HeaderNames.Count − 2; for example, with 6 headers that is
                // startCol to startCol + 4.
                Microsoft.Office.Interop.Excel.Range range = wksheet.Range[wksheet.Cells[startRow, startCol], wksheet.Cells[startRow + 2, startCol +
                                                                                      ExcelData.HeaderNames.Count - 2]];
                range.HorizontalAlignment = XlHAlign.xlHAlignCenter;

                #endregion
            }
            catch (Exception e)
            {
                // Any exception stops the remaining work and is shown with an "SC error:" prefix.
                // It is not rethrown, and cells already written stay on the sheet.
                System.Windows.Forms.MessageBox.Show("SC error: " + e.Message);
            }

        }





    }
}
