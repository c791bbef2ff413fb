using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

using Phase2.Model.Calculation;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Sanitary fitment calculation for toilets not separated for male and female (and domestic
        /// toilets), one table per use group of a premises location ("Special Group" = dwellings,
        /// "Other Group" = the rest, SanFitCommand). One row per level and premises/multiplex ID of
        /// the group's areas. Returns the row of the next table: three rows past the last data row,
        /// as SFOrangeTableT5/T6 do (start 2 with 9 rows returns 14).
        /// The rules, as the sibling sanitary fitment tables apply them:
        /// - Total population: per area, its Overriding_Person_Count when above 0, else its UFA
        ///   divided by the occupancy factor (Overriding_Occupancy_Factor when above 0, else the
        ///   factor of its Use 1), rounded up; areas with no positive factor add nothing.
        /// - A toilet not separated for male and female serves the whole population as one group,
        ///   as SanFit's shared-toilet rule does (SanFit.SanFitShareString, SanFitMaleInt), so
        ///   the required counts are the SanFit male-side rules applied to the whole population.
        ///   Category 4 (dwellings) needs urinals only where urinals are provided, and a bath or
        ///   shower by the 8-then-12 step, as SFOrangeTableT2 does; other categories need none.
        /// - Provided: fitments of the not-separated toilets (NotSeparatedToiletAreaObjs) serving
        ///   the row: same premises location, and the same multiplex ID, or the same premises ID on
        ///   the same level.
        /// - Non-conformity: any required count above its provided count (a strict shortfall).
        /// </summary>
        public static int SFOrangeTableScenario1T1(ExcelSheetData ExcelData, Application xlApp, Worksheet wksheet, int startRow, int startCol, IGrouping<string, AreaObject> useGroup, List<AreaObject> notSeparatedToiletAreaObjs, List<FamilyInstanceObj> famInstanceobjs, string titleName)
        {
            try
            {
                Parameters.Parameters para = new Parameters.Parameters();
                var sanFit = new SanFit();
                string premiseLocation = useGroup.FirstOrDefault()?.PremiseLocation;

                xlApp.DisplayAlerts = false;
                TablesData.TitleofTable(titleName + premiseLocation, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);
                xlApp.DisplayAlerts = true;
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                string wcPattern = "^.*(?i)" + para.WaterclosetSanFitFamily + ".*$";
                string urinalPattern = "^.*(?i)" + para.UrinalSanFitFamily + ".*$";
                string basinPattern = "^.*(?i)" + para.BasinSanFitFamily + ".*$";
                string bathPattern = "^.*(?i)(" + para.ShowermixersSanFitFamily + "|" + para.BathtubSanFitFamily + ").*$";

                int itemsc = 0;
                var rows = useGroup.GroupBy(g => new { g.LevelName, g.MulitplexIDorPremiseIDorName });
                foreach (var row in rows)
                {
                    var first = row.First();
                    double ufa = row.Sum(s => s.RoomArea);
                    var factors = new List<double>();
                    int totalPopulation = 0;
                    foreach (var aobj in row)
                    {
                        double factor = aobj.Overriding_Occupancy_Factor > 0 ? aobj.Overriding_Occupancy_Factor : sanFit.GetOccupancyFactor(aobj.UFA_Use_1 ?? "");
                        if (aobj.Overriding_Person_Count > 0)
                        {
                            totalPopulation += (int)Math.Ceiling(aobj.Overriding_Person_Count);
                        }
                        else if (factor > 0)
                        {
                            factors.Add(factor);
                            totalPopulation += (int)Math.Ceiling(aobj.RoomArea / factor);
                        }
                    }

                    // The toilets serving this row and the fitments in them.
                    var toiletIds = notSeparatedToiletAreaObjs.Where(t => t.PremiseLocation == first.PremiseLocation
                                        && ((!string.IsNullOrEmpty(first.Multiplex_ID) && t.Multiplex_ID == first.Multiplex_ID)
                                        || (!string.IsNullOrEmpty(first.PremiseID) && t.PremiseID == first.PremiseID && t.LevelName == first.LevelName)))
                                        .Select(t => t.Id).ToList();
                    var fitments = famInstanceobjs.Where(w => w.Room_Id > 0 && toiletIds.Contains(w.Room_Id)).ToList();
                    int wcPro = fitments.Count(w => Regex.IsMatch(w.FamilyName, wcPattern));
                    int urinalPro = fitments.Count(w => Regex.IsMatch(w.FamilyName, urinalPattern));
                    int basinPro = fitments.Count(w => Regex.IsMatch(w.FamilyName, basinPattern));
                    int bathPro = fitments.Count(w => Regex.IsMatch(w.FamilyName, bathPattern));

                    string category = first.SF_Category;
                    int gid = sanFit.SF_GID(category, totalPopulation);
                    string sPopulation = totalPopulation.ToString();
                    int wcReq = sanFit.SanFitMaleWC(gid, totalPopulation, sPopulation);
                    int urinalReq = category == "4" && urinalPro == 0 ? 0 : sanFit.SanFitMaleUrinal(gid, sPopulation, wcReq);
                    int basinReq = sanFit.SanFitMaleBasin(gid, sPopulation, wcReq);
                    int bathReq = category == "4" ? sanFit.SanFitMaleBath(gid, sPopulation, wcReq) : 0;

                    for (var c = 0; c < ExcelData.HeaderNames.Count; c++)
                    {
                        dynamic cell = wksheet.Cells[itemsc + startRow + 1, c + startCol];
                        switch (ExcelData.HeaderNames[c])
                        {
                            case "Level":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = string.IsNullOrEmpty(first.TypLvNameRange) ? first.LevelName : first.TypLvNameRange;
                                break;
                            case "Largest population/ unit size":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = totalPopulation;
                                break;
                            case "Premises ID/Multiplex ID":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = row.Key.MulitplexIDorPremiseIDorName;
                                break;
                            case "Use 1":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = CombinedIDStr(row.Select(s => s.UFA_Use_1).Distinct());
                                cell.WrapText = true;
                                break;
                            case "UFA\r\n(sq.m)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = Math.Round(ufa, 3);
                                break;
                            case "Population \r\nFactor":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = factors.Any() ? CombinedIDStr(factors.Distinct().Select(f => f.ToString())) : "-";
                                break;
                            case "Total Population":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = totalPopulation;
                                break;
                            case "No. of WC\r\n(Req'd)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = wcReq;
                                break;
                            case "No. of WC\r\n(Pro'd)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = wcPro;
                                if (wcReq > wcPro) cell.Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                break;
                            case "No. of Urinal\r\n(Req'd)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = urinalReq;
                                break;
                            case "No. of Urinal\r\n(Pro'd)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = urinalPro;
                                if (urinalReq > urinalPro) cell.Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                break;
                            case "No. of Basin\r\n(Req'd)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = basinReq;
                                break;
                            case "No. of Basin\r\n(Pro'd)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = basinPro;
                                if (basinReq > basinPro) cell.Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                break;
                            case "No. of Bath/\r\nShower\r\n(Req'd)":
                                if (category == "4") wksheet.Cells[itemsc + startRow + 1, c + startCol] = bathReq; else wksheet.Cells[itemsc + startRow + 1, c + startCol] = "-";
                                break;
                            case "No. of Bath/\r\nShower\r\n(Pro'd)":
                                wksheet.Cells[itemsc + startRow + 1, c + startCol] = bathPro;
                                if (bathReq > bathPro) cell.Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                break;
                            case "Non-Comformity check":
                                if (wcReq > wcPro || urinalReq > urinalPro || basinReq > basinPro || bathReq > bathPro)
                                {
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = "Provided sanitary fitment is less than required";
                                    cell.Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    foreach (var aobj in row)
                                    {
                                        aobj.ComfortableCheck = new ComfortableCheck();
                                        aobj.ComfortableCheck.Message = "Provided sanitary fitment is less than required";
                                        aobj.ComfortableCheck.SheetName = wksheet.Name;
                                    }
                                }
                                break;
                        }
                        cell.BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        cell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        string cellText = cell.Text;
                        TablesData.FormatCells(startRow, startCol, cellText, wksheet, c, itemsc);
                    }
                    itemsc++;
                }
                // Three rows past the last data row, as in SFOrangeTableT5/T6.
                startRow = startRow + 3 + itemsc;
                return startRow;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Orange table for Sanfit error: " + ex.ToString());
                return 0;
            }
        }
    }
}
