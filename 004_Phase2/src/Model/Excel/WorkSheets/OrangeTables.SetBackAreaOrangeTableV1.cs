/*
 * Writes a setback-area table into an Excel worksheet and checks whether each group of areas
 * covers a minimum share of the site. A title and an orange header row are drawn first. Each group
 * then fills the row below the previous one, cell by cell in header order. Cells are chosen by
 * their header text, and later columns read values that earlier columns left in shared locals, so
 * the order of HeaderNames decides what each comparison sees. After all rows are written, two
 * warning strings are appended to the caller's checklist.
 */
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        #region Building Classification

        /// <summary>
        /// Group keys become the row labels. As a side effect, the SiteSetbackPass field of the
        /// AreaObject items in a group is set. Data rows start at startRow + 1, one row per group
        /// in enumeration order.
        /// </summary>
        public static void SetBackAreaOrangeTableV1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet,
            int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedSetBackAreas, double SiteArea,
            string titleName, List<string> CheckListMSgs)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange);
                // The row above the header gets a height of 30 and the header row a height of 108.
                wksheet.Cells[startRow - 1, startCol].RowHeight = 30;
                wksheet.Cells[startRow, startCol].RowHeight = 108;

                Parameters.Parameters _parameters = new Parameters.Parameters();

                // index is the zero-based group counter that selects the output row.
                var index = 0;
                // currentArea, totalPercentage and groupType carry values from one column to the
                // next within a row. They are never reset between groups, so if a column is absent
                // the previous group's value is used instead.
                var currentArea = (double)0;
                var totalPercentage = (double)0;
                string groupType = null;
                // Both messages stay empty unless some group fails its threshold. A later failure
                // of the same kind overwrites the text rather than adding to it.
                string warCheckListMsg = "";
                string WarCheckListMsg2 = "";

                foreach (var group in groupedSetBackAreas)
                {
                    for (int DataHeader = 0; DataHeader < ExcelData.HeaderNames.Count; DataHeader++)
                    {
                        switch (ExcelData.HeaderNames[DataHeader])
                        {
                            case "Site Setback":
                                // A null key writes an empty cell and leaves groupType null, which
                                // matches neither setback value, so the check and minimum columns
                                // stay blank for that row.
                                wksheet.Cells[index + startRow + 1, DataHeader + startCol] = groupType = group.Key?.ToString();
                                break;

                            case "Area (m²)":
                                //Calculating total area
                                wksheet.Cells[index + startRow + 1, DataHeader + startCol] = currentArea = group
                                    .ToList().Sum(r => r.RoomArea);
                                break;

                            case "Site Area":
                                //Site area
                                wksheet.Cells[index + startRow + 1, DataHeader + startCol] = SiteArea;

                                break;

                            case "% of site area":

                                //Calculating percentage
                                totalPercentage = System.Math.Round(currentArea / SiteArea * 100, 3);
                                wksheet.Cells[index + startRow + 1, DataHeader + startCol] = $"{totalPercentage} %";

                                wksheet.Cells[index + startRow + 1, DataHeader + startCol].NumberFormat = "0.000%";
                                break;

                            case " ":

                                // This check relies on groupType and totalPercentage set earlier
                                // in the same row, so " " must come after "Site Setback" and "% of
                                // site area" in HeaderNames. With 9 percent, a SetbackNonDomValue
                                // group passes at 8, gets "≥", and every item is marked 1.
                                if (groupType == _parameters.SetbackNonDomValue)
                                {

                                    if (totalPercentage >= 8)
                                    {
                                        wksheet.Cells[index + startRow + 1, DataHeader + startCol] = "≥";
                                        group.ToList().ForEach((f) => f.SiteSetbackPass = 1);
                                    }
                                    else
                                    {
                                        wksheet.Cells[index + startRow + 1, DataHeader + startCol] = "<";
                                        wksheet.Cells[index + startRow + 1, DataHeader + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        group.ToList().ForEach((f) => f.SiteSetbackPass = 0);
                                        warCheckListMsg = "Proposed setback area is less than required";
                                    }
                                }
                                else if (groupType == _parameters.SetbackDomValue)
                                {
                                    // A SetbackDomValue group needs 18 percent. On a shortfall the
                                    // cell is shaded red and the second message is set.
                                    if (totalPercentage >= 18)
                                    {
                                        wksheet.Cells[index + startRow + 1, DataHeader + startCol] = "≥";
                                        group.ToList().ForEach((f) => f.SiteSetbackPass = 1);
                                    }
                                    else
                                    {
                                        wksheet.Cells[index + startRow + 1, DataHeader + startCol] = "<";
                                        wksheet.Cells[index + startRow + 1, DataHeader + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        WarCheckListMsg2 = "Proposed setback area is less than required";

                                    }
                                }
                                break;

                            case "Min. % required":

                                if (groupType == _parameters.SetbackNonDomValue)
                                {
                                    // These figures are written as text and mirror the thresholds
                                    // tested in the " " column, so changing one requires changing
                                    // the other.
                                    wksheet.Cells[index + startRow + 1, DataHeader + startCol] = $"8";

                                }
                                else if (groupType == _parameters.SetbackDomValue)
                                {
                                    wksheet.Cells[index + startRow + 1, DataHeader + startCol] = $"18";
                                }
                                break;

                            default:
                                break;
                        }

                        // The cell's displayed text, together with the column and row index, is
                        // passed to FormatCells for styling.
                        string counter = wksheet.Cells[index + startRow + 1, DataHeader + startCol].Text;

                        TablesData.FormatCells(startRow, startCol, counter, wksheet, DataHeader, index);

                    }

                    index++;
                }

                // Each successful call adds both strings, even when they are empty, so the caller
                // receives exactly two entries per table.
                CheckListMSgs.Add(warCheckListMsg);
                CheckListMSgs.Add(WarCheckListMsg2);
            }
            catch (Exception ex)
            {
                // Any failure, including Excel interop errors, shows only a message box. No
                // checklist entries are added, and any rows already written stay in the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
