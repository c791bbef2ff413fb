/*
 * Writes two orange-headed tables into an Excel worksheet through Interop. Item35_37OrangeTableT2
 * puts bonus plot ratio values and bonus site coverage percentages side by side, and
 * Item38OrangeTable writes one building-height check row per premises that has MiC areas. Both
 * methods let TablesData draw the headers at startRow and place data from startRow + 1 downward.
 * Both catch every exception and show its message in a message box, so a failure leaves whatever
 * was already written on the sheet.
 */
using Phase2.Model.Calculation;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static void Item35_37OrangeTableT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, List<double> BonusPR, List<double> BonusSC)
        {
            try
            {
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                // For Bonus Plot Ratio and Site Coverage
                for (int row = 0; row < BonusPR.Count; row++)
                {
                    // Plot ratio values go in the first table column, one row below the header for
                    // each list index.
                    wksheet.Cells[1 + startRow + row, startCol] = BonusPR[row];
                    wksheet.Cells[1 + startRow + row, startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                    // The bordered range spans two rows and two columns, so each box also covers
                    // the row above. The overlapping outlines build the grid, including the header
                    // row on the first pass.
                    wksheet.Range[wksheet.Cells[startRow + row, startCol], wksheet.Cells[startRow + row + 1, startCol + 1]]
                        .BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                }

                for (int row = 0; row < BonusSC.Count; row++)
                {
                    // The value is written as text with a percent sign, so 12.5 becomes "12.5%".
                    // The number format then asks for three decimals on percentages.
                    wksheet.Cells[1 + startRow + row, 1 + startCol] = $"{BonusSC[row]}%";
                    wksheet.Cells[1 + startRow + row, 1 + startCol].NumberFormat = "0.000%";
                    wksheet.Cells[1 + startRow + row, 1 + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                    // This border covers only the site coverage column, over the same two rows as
                    // the plot ratio border.
                    wksheet.Range[wksheet.Cells[startRow + row, startCol + 1], wksheet.Cells[startRow + row + 1, startCol + 1]]
                        .BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void Item38OrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol,
            IEnumerable<AreaObject> MiCareaObjects, List<LevelObject> PremiseTopLvObjects, string titleName, double MeanStreetLv)
        {
            try
            {
                // The title is drawn before the column headers, and both use the same start
                // position.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                // RowCount advances only when a row is written, so skipped premises leave no blank
                // lines.
                var RowCount = 0;
                string Symbol = "";
                double ConstBH = 0.0;
                double MaxEligibleRe = 0.0;
                double MaxBH = 0.0;
                // Set in the proposed height column and read in the " " column. The proposed
                // height header must come before " ", or the comparison uses the previous
                // premises' height, or 0 for the first premises.
                double RoofLevelofAboveFSl = 0.0;

                foreach (var p in PremiseTopLvObjects)
                {
                    ConstBH = p.BldgHeightRestriction;
                    var MiCArea = MiCareaObjects.Where(w => w.PremiseLocation == p.PremiseLocation);
                    // The relaxation is 4% of the summed MiC eligible heights. For example, a sum
                    // of 50 gives 2, and with a restriction of 100 MaxBH is 102.
                    MaxEligibleRe = MiCArea.Sum(s => s.MiCEligibleBldgHeight) * 4 / 100;
                    MaxBH = Math.Round(ConstBH + MaxEligibleRe, 3);
                    // Premises with no matching MiC area are skipped after the values are
                    // computed, and no row is written for them.
                    if (!MiCArea.Any()) { continue; }

                    for (int col = 0; col < ExcelData.HeaderNames.Count; col++)
                    {
                        switch (ExcelData.HeaderNames[col])
                        {
                            case "Premises Location":
                                wksheet.Cells[RowCount + startRow + 1, col + startCol] = p.PremiseLocation;
                                break;
                            case "Proposed building height\r\n(m)":
                                // The level is converted from feet to metres, mean street level is
                                // subtracted and the result is rounded to 3 decimals. The
                                // assignment both stores the value and writes it to the cell.
                                wksheet.Cells[RowCount + startRow + 1, col + startCol] = RoofLevelofAboveFSl = Math.Round(UnitConversion.FeettoM(p.LevelOverHighestUFS) - MeanStreetLv, 3);
                                break;
                            case " ":
                                Symbol = ">";
                                // A height equal to MaxBH counts as within the limit.
                                if (RoofLevelofAboveFSl <= MaxBH) 
                                {
                                    Symbol = "≤";
                                    wksheet.Cells[RowCount + startRow + 1, col + startCol] = Symbol;
                                }
                                else 
                                {
                                    // A height over the limit gets a red fill along with the ">"
                                    // sign.
                                    wksheet.Cells[RowCount + startRow + 1, col + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                    wksheet.Cells[RowCount + startRow + 1, col + startCol] = Symbol;
                                }
                                break;
                            case "(A) + (B)\r\nRelaxed BH restriction under OZP/Lease(m)":
                                wksheet.Cells[RowCount + startRow + 1, col + startCol] = MaxBH;
                                break;
                            case "(A) \r\nBH restriction under OZP/Lease(m)":
                                    wksheet.Cells[RowCount + startRow + 1, col + startCol] = ConstBH;
                                break;
                            case "(B)\r\nMax. eligible relaxation of  BH restriction\r\n(m)":
                                wksheet.Cells[RowCount + startRow + 1, col + startCol] = MaxEligibleRe;
                                break;
                            default:
                                // Headers with no matching case leave their cell unwritten.
                                Symbol = "";
                                break;
                        }
                        // The displayed cell text is read back and passed to FormatCells with the
                        // column index and row offset.
                        string str = wksheet.Cells[RowCount + startRow + 1, col + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, str, wksheet, col, RowCount);
                    }
                    RowCount++;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
