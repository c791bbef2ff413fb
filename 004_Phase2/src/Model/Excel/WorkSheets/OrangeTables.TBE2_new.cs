/*
 * Writes a table of TBE room area checks onto an Excel worksheet through Office interop, starting
 * at the given row and column. A styled header row comes first from ExcelData.HeaderNames, then
 * one row per DataTable row, where each column's header picks the DataRow field to copy. The
 * parsed min, max and provided areas live in variables shared across columns and rows, and the
 * check column compares whatever was last read, flagging the first TBE area object when out of
 * range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Microsoft.Office.Interop.Excel;

using System.Reflection;
using System.Drawing;
using Phase2.Model.Report;
using Type = System.Type;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static double TBE2_new(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, System.Data.DataTable dt, IEnumerable<AreaObject> TBEs)
        {
            double Value = 0;
            try
            {
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];

                    // Any header containing the check text, even inside a longer name, gets a red
                    // fill; every other header gets dark orange.
                    if (ExcelData.HeaderNames[i].Contains("Non-Comformity check"))
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    }
                    // Width is header length plus 3, so "TBE Zone" (8 characters) gives 11; data
                    // rows may widen it later.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                // r counts data rows written, placing each one at startRow + r + 1, directly under
                // the header.
                int r = 0;

                // These are not reset per row, so if the check column comes before the area
                // columns in HeaderNames it compares the previous row's values (zeros on the first
                // row).
                double minA = 0;
                double maxA = 0;
                double ComProvidedA = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    for (int c = 0; c < ExcelData.HeaderNames.Count; c++)
                    {
                        switch (ExcelData.HeaderNames[c])
                        {
                            case "TBE Zone":
                                wksheet.Cells[r + startRow + 1, c + startCol] = dr["TBE Zone"].ToString();
                                break;
                            case "Min. Area of TBE Room Required":
                                // double.Parse throws on empty or non-numeric text, ending the
                                // whole table in the catch block with only earlier rows written.
                                wksheet.Cells[r + startRow + 1, c + startCol] = minA = double.Parse(dr["Min. Area of TBE Room Required"].ToString());
                                break;
                            case "Max. Area of TBE Room Required":
                                wksheet.Cells[r + startRow + 1, c + startCol] = maxA = double.Parse(dr["Max. Area of TBE Room Required"].ToString());
                                break;
                            case "Area of TBE Room provided":
                                wksheet.Cells[r + startRow + 1, c + startCol] = ComProvidedA = double.Parse(dr["Area of TBE Room provided"].ToString());
                                break;
                            case "Non-Comformity check":
                                // The range is inclusive: with min 10 and max 20, a provided area
                                // of 10 or 20 passes and 25 is flagged; a passing row leaves the
                                // cell empty.
                                if (!(ComProvidedA >= minA && ComProvidedA <= maxA))
                                {
                                    wksheet.Cells[r + startRow + 1, c + startCol] = "Provided TBE room size is not within the acceptable range";
                                    wksheet.Cells[r + startRow + 1, c + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                    // Only the first element of TBEs is marked, and each failing
                                    // row gives it a new ComfortableCheck object.
                                    if (TBEs.FirstOrDefault() != null)
                                    {
                                        TBEs.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                        TBEs.FirstOrDefault().ComfortableCheck.Message = "Provided TBE room size is not within the acceptable range";
                                        TBEs.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                    }
                                }
                                break;
                            // Unmatched headers leave the cell empty, though it is still bordered
                            // and centred below.
                            default:
                                break;
                        }
                        wksheet.Cells[r + startRow + 1, c + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        // Columns only grow: width 10 with 14 characters of text becomes 16, while
                        // shorter text keeps the width.
                        if (wksheet.Cells[r + startRow + 1, c + startCol].Text != null && !(wksheet.Cells[r + startRow + 1, c + startCol].ColumnWidth >= wksheet.Cells[r + startRow + 1, c + startCol].Text.Length))
                        {
                            wksheet.Cells[r + startRow + 1, c + startCol].ColumnWidth = wksheet.Cells[r + startRow + 1, c + startCol].Text.Length + 2;
                        }
                        wksheet.Cells[r + startRow + 1, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                    }
                    r++;
                }
            }
            catch (Exception Exp)
            {
                // Errors are shown in a message box rather than rethrown, so the caller still gets
                // a normal return with the sheet partly filled.
                System.Windows.Forms.MessageBox.Show(Exp.Message);
            }
            return Value;
        }
    }
}
