/*
 * Builds a gray-header summary sheet in an Excel worksheet. It names the sheet, writes merged
 * title cells and one row of column headers, then writes one data row per group of area objects.
 * For each group it sums the MiC room area, looks up the matching total floor area in the second
 * grouping by premises location, derives a percentage and a Y/N eligibility flag, and records the
 * storey height when the group is eligible. Those heights are collected per premises location in
 * the returned dictionary, and the group's first area object is also updated with the eligible
 * height. Any exception stops the writing, shows a message box, and returns whatever was gathered
 * so far.
 */
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Action = System.Action;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {


        /// <summary>
        /// Each group in the first sequence becomes one data row, while the second sequence is only
        /// searched for total floor areas. Rows start just below startRow, and columns start at
        /// startCol and follow the HeaderNames order.
        /// </summary>
        public static Dictionary<string, List<double>> Item38SummaryGrayTableT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects,
          IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects2)
        {
            // Keyed by premises location, and returned even when an exception cuts the work short.
            Dictionary<string, List<double>> StoreyHeights = new Dictionary<string, List<double>>();

            try
            {
                // If Excel rejects this name, control jumps to the catch and nothing else is
                // written.
                wksheet.Name = ExcelData.Name;

                    // Each tuple gives the row, column, font size and text. The title is merged
                    // across as many columns as there are headers, so a title at column 2 with six
                    // headers spans columns 2 to 7.
                    foreach (var item in ExcelData.HeadersCell)
                    {
                        wksheet.Cells[item.Item1, item.Item2] = item.Item4;
                        wksheet.Cells[item.Item1, item.Item2].Font.Size = item.Item3;

                        wksheet.Cells[item.Item1, item.Item2].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                        wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                        wksheet.Cells[item.Item1, item.Item2].RowHeight = 30;
                        wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].Merge();
                        wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                        wksheet.Range[wksheet.Cells[item.Item1, item.Item2], wksheet.Cells[item.Item1, item.Item2 + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    }


                    for (int r = 0; r < ExcelData.HeaderNames.Count; r++)
                    {

                        wksheet.Cells[startRow, r + startCol] = ExcelData.HeaderNames[r];
                        wksheet.Cells[startRow, r + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);

                        // Multi-line headers get a fixed width of 35, and other headers get their
                        // length plus 3, so "Level" gets 8. Data cells below may widen a column
                        // later but never narrow it.
                        if (ExcelData.HeaderNames[r].Contains("\r\n"))
                            wksheet.Cells[startRow, r + startCol].ColumnWidth = 35;
                        else
                            wksheet.Cells[startRow, r + startCol].ColumnWidth = ExcelData.HeaderNames[r].Length + 3;


                        wksheet.Cells[startRow, r + startCol].Font.Bold = true;
                        wksheet.Cells[startRow, r + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        wksheet.Cells[startRow, r + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        wksheet.Cells[startRow, r + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }

                    // Row offset of the current group below the header row, so the first group
                    // lands on startRow + 1.
                    int i = 0;

                    string locationForArea = "";
                    double totalareaOfStorey = 0.0;
                    double totalFloorAreaOfTheStorey = 0.0;

                    double PercentageOfMiCFloorArea = 0.0;
                    string Eligibleforrelaxation = "N";
                    double MiCFloorAreaOfStorey = 0.0;
                    double TotalFloorAreaOfTheStorey = 0.0;



                    // Refers to the dictionary list for the current group's location, so eligible
                    // heights found in the switch are appended to that list.
                    List<double> CurrentStoreyHeights = new List<double>();
                    foreach (var u in groupedareaObjects)
                    {

                    // Groups whose first item is missing or has a null location share the empty
                    // key, while locationForArea below still holds null for them.
                    string key = u.FirstOrDefault()?.PremiseLocation ?? "";

                    // MiCFloorAreaOfStorey is never reassigned, so each group first adds a 0.0
                    // entry. For example, two eligible groups at one location with heights 3.2 and
                    // 3.5 give the list [0, 3.2, 0, 3.5].
                    if (StoreyHeights.ContainsKey(key))
                    {
                        CurrentStoreyHeights = StoreyHeights[key];
                        StoreyHeights[key].Add(MiCFloorAreaOfStorey);
                    }
                    else
                    {
                        CurrentStoreyHeights = new List<double> { MiCFloorAreaOfStorey };
                        StoreyHeights.Add(key, CurrentStoreyHeights);
                    }




                    // Columns are filled in header order, and later cases read values set by
                    // earlier ones. Premises Location must come before Total Floor Area, both area
                    // columns before Percentage, Percentage before Eligible, and Eligible before
                    // Storey Height. These variables are never reset between groups, so a column
                    // that is absent leaves the previous row's value in use; the total floor area
                    // becomes zero when no match is found.
                    for (int col = 0; col < ExcelData.HeaderNames.Count; col++)
                            {
                                switch (ExcelData.HeaderNames[col])
                                {

                                    case ("Premises Location"):

                                        wksheet.Cells[i + startRow + 1, col + startCol] = locationForArea = u.FirstOrDefault()?.PremiseLocation; ;
                                        wksheet.Cells[i + startRow + 1, col + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        break;


                                    case ("Level"):
                                        wksheet.Cells[i + startRow + 1, col + startCol] = u.FirstOrDefault()?.TypLvNameRange;
                                        wksheet.Cells[i + startRow + 1, col + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        break;

                                    case ("Total MiC Floor Area of the storey\r\n(m\u00B2)"):

                                        wksheet.Cells[i + startRow + 1, col + startCol] = totalareaOfStorey = u.Sum(s => s.RoomArea);
                                        break;
                                    case ("Total Floor Area of the Storey\r\n(m\u00B2)"):

                                        // Only the first group in the second sequence whose first
                                        // item has the same location counts. The lookup runs
                                        // twice, once to test for a match and once to sum it.
                                        if (groupedareaObjects2.FirstOrDefault(e => e.FirstOrDefault()?.PremiseLocation == locationForArea) != null)
                                        {
                                            wksheet.Cells[i + startRow + 1, col + startCol] = TotalFloorAreaOfTheStorey = groupedareaObjects2.FirstOrDefault(e =>
                                              e.FirstOrDefault()?.PremiseLocation == locationForArea).Sum(s => s.RoomArea);


                                            // Running total of the matched floor areas across all
                                            // rows.
                                            totalFloorAreaOfTheStorey = totalFloorAreaOfTheStorey + TotalFloorAreaOfTheStorey;

                                        }
                                        else
                                        {
                                            // The cell is left blank, but the zero forces the
                                            // percentage to 0 and eligibility to N.
                                            TotalFloorAreaOfTheStorey = 0.0;
                                        }
                                        break;
                                    case ("Percentage of MiC Floor Area"):
                                        // Worked example: 120 / 200 * 100 = 60, rounded to 3
                                        // decimals. A total of zero gives a percentage of zero.
                                        wksheet.Cells[i + startRow + 1, col + startCol] = PercentageOfMiCFloorArea = TotalFloorAreaOfTheStorey == 0 ? 0.0 : Math.Round((totalareaOfStorey / TotalFloorAreaOfTheStorey) * 100, 3);
                                        break;
                                    case ("Eligible for relaxation of BH restriction?"):
                                        // The threshold of 50 is inclusive, so exactly 50.000
                                        // gives Y and 49.999 gives N.
                                        if (PercentageOfMiCFloorArea >= 50)
                                        {
                                            Eligibleforrelaxation = "Y";
                                        }
                                        else
                                        {
                                            Eligibleforrelaxation = "N";
                                        }

                                        wksheet.Cells[i + startRow + 1, col + startCol] = Eligibleforrelaxation;
                                        wksheet.Cells[i + startRow + 1, col + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        break;

                                    case "Storey Height (m)":
                                        // The height is taken from the first object in the group
                                        // only.
                                        double TotalHeightinM = u.FirstOrDefault().TypLvTotalHghtinM;
                                        var StoreyHeightType = "";

                                        if (Eligibleforrelaxation == "Y")
                                        {
                                            StoreyHeightType = TotalHeightinM.ToString();

                                            // This sets the value on the caller's object, so the
                                            // change is still visible after the method returns.
                                            u.FirstOrDefault().MiCEligibleBldgHeight = TotalHeightinM;

                                        }
                                        else
                                        {

                                            StoreyHeightType = "N.A.";

                                        }



                                        wksheet.Cells[i + startRow + 1, col + startCol] = StoreyHeightType;

                                        if (StoreyHeightType != "N.A.")
                                        {
                                            // The string is parsed back to a double and appended
                                            // to the list for this location.
                                            CurrentStoreyHeights.Add(double.Parse(StoreyHeightType));
                                        }

                                        break;
                                }

                                // Text is the value as Excel displays it. If it is longer than the
                                // current column width, the column is widened to its length.
                                string strWidthCheck = wksheet.Cells[i + startRow + 1, col + startCol].Text;


                                if (strWidthCheck is not null && strWidthCheck.Length > wksheet.Cells[i + startRow + 1, col + startCol].ColumnWidth)
                                {
                                    wksheet.Cells[i + startRow + 1, col + startCol].ColumnWidth = strWidthCheck.Length;
                                }

                                // Every data cell gets a thin border and center alignment here,
                                // which overrides any alignment set in the switch.
                                wksheet.Cells[i + startRow + 1, col + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                                wksheet.Cells[i + startRow + 1, col + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                            }



                            // Advances once per group, even when some columns are absent from the
                            // headers.
                            i++;
                        }
                



            }
            catch (Exception ex)
            {
                // The error is only shown to the user, and rows already written stay on the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return StoreyHeights;
        }






    }



}
