/*
 * Writes a per-storey table into an Excel worksheet through COM interop. It puts a merged title
 * row just above startRow, a grey header row built from ExcelData.HeaderNames, and then one row
 * for each group of area objects. Each data cell is chosen by matching its header text against
 * fixed strings. Most columns are Y/N flags, set by scanning every object in the group against
 * value lists held by a Parameters instance. Any exception is shown in a message box and stops the
 * rest of the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RevitAPI = Autodesk.Revit.DB;
using RevitAPIUI = Autodesk.Revit.UI;
using System.Data;
using System.Windows;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class SummarizeTables
    {
        /// <summary>
        /// startRow must be at least 2, because the title is written to startRow - 1 and Excel rows
        /// start at 1. Rows are written in the order the groups are enumerated.
        /// </summary>
        public static void SummaryTableStorey_Flat_ScheduleV5(ExcelSheetData ExcelData, Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> GroupAObjsonValidLv, IEnumerable<AreaObject> AllAObjs, string titleName)
        {
            // Created once, so every row is tested against the same concession and definition
            // value lists.
            Parameters.Parameters Para = new Parameters.Parameters();
            try
            {


                // The title spans the full header width. For example, startCol 2 with 5 headers
                // covers columns 2 through 6.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                // The border is drawn around the whole span before the cells are merged into one.
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

                for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                {
                    wksheet.Cells[startRow, j + startCol] = ExcelData.HeaderNames[j];
                    wksheet.Cells[startRow, j + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightGray);

                    // Headers holding a line break get a fixed width of 42. Other headers get
                    // their length plus 3, so "Level" gives a width of 8. ColumnWidth applies to
                    // the whole column, so it also sizes the data rows below.
                    if (ExcelData.HeaderNames[j].Contains("\r\n"))
                    {
                        wksheet.Cells[startRow, j + startCol].ColumnWidth = 42;
                    }
                    else
                    {
                        wksheet.Cells[startRow, j + startCol].ColumnWidth = ExcelData.HeaderNames[j].Length + 3;
                    }

                    wksheet.Cells[startRow, j + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, j + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, j + startCol].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                }

                // i counts the groups written so far. Group i lands on row startRow + 1 + i, so
                // the first group sits directly under the header.
                int i = 0;
                foreach (var item in GroupAObjsonValidLv)
                {
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        // Matching is on exact header text, so case or spacing differences fall
                        // through. A header with no matching case leaves its cell empty, but the
                        // cell is still bordered and centred below.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Premises Location":
                                // The location is taken from the first object in the group. An
                                // empty group writes an empty string.
                                wksheet.Cells[i + startRow + 1, j + startCol] = item.FirstOrDefault()?.PremiseLocation ?? "";
                                wksheet.Cells[i + startRow + 1, j + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                break;
                            case "Level":
                                wksheet.Cells[i + startRow + 1, j + startCol] = item.FirstOrDefault()?.LevelName ?? "";
                                break;
                            case "Level with skygarden?":
                                // The flag is Y when any object on the storey carries either the
                                // greenery or the non-greenery sky garden concession value. An
                                // empty group gives N.
                                bool SkyGarden = item.AsEnumerable().Any(a => a.GFA_Concession_Definition == Para.Concession07SkyGardenGreeneryValue || a.GFA_Concession_Definition == Para.Concession07SkyGardenNonGreeneryValue);
                                if (SkyGarden)
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "Y";
                                }
                                else
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "N";
                                }
                                break;
                            case "GFA Definition contain \"Domestic\" In the level?":
                                // An object counts as domestic when its GFA_Definition is in
                                // DomGFAvalues or equals DomExemptAreavalue.
                                bool DomGFA = item.AsEnumerable().Any(a => Para.DomGFAvalues.Contains(a.GFA_Definition) || Para.DomExemptAreavalue == a.GFA_Definition);
                                if (DomGFA)
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "Y";
                                }
                                else
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "N";
                                }
                                break;
                            case "Premises ID in the storey?":
                                // One object with a non-empty PremiseID is enough to mark the
                                // storey Y.
                                bool PremisesID = item.AsEnumerable().Any(a => !string.IsNullOrEmpty(a.PremiseID));
                                if (PremisesID)
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "Y";
                                }
                                else
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "N";
                                }
                                break;
                            case "Residential Storey for skygarden calculation?":
                                // This tests UFA_Definition, not GFA_Definition, against
                                // DomUFSvalues.
                                bool Res = item.AsEnumerable().Any(a => Para.DomUFSvalues.Contains(a.UFA_Definition));
                                if (Res)
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "Y";
                                }
                                else
                                {
                                    wksheet.Cells[i + startRow + 1, j + startCol] = "N";
                                }
                                break;
                        }

                        // This runs after the switch, so every column in the header row gets a
                        // border, whether or not its header matched a case.
                        wksheet.Cells[i + startRow + 1, j + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                        wksheet.Cells[i + startRow + 1, j + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    }
                    // i advances once per group, so each group takes exactly one row.
                    i++;
                }
            }
            catch (Exception ex)
            {
                // Cells already written stay on the sheet. The method then returns normally, so
                // the caller cannot tell that the table is incomplete.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
