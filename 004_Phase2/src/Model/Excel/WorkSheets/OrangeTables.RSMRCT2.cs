/*
 * Writes a two-row compliance table into an Excel worksheet that compares the floor space required
 * for refuse storage and material recovery chambers against the space provided. The first loop
 * writes and styles the header row; the second fills the row below it by matching each header to a
 * computed value. The comparison symbol chosen in the " " column is remembered and decides, in the
 * later non-conformity column, whether to write a failure message and attach it to the first
 * refuse area object. Any exception stops the writing and is shown in a message box.
 */
using Autodesk.Revit.UI;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Phase2.Model.Calculation;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static void RSMRCT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, double RefuseProArea, List<Refuse> RefuseClasses, IEnumerable<AreaObject> Refuses)
        {
            try
            {
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Headers are matched by substring here, so any header containing the
                    // non-conformity text is coloured red. The data switch below needs an exact
                    // match.
                    if (!ExcelData.HeaderNames[i].Contains("Non-Comformity check"))
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                    }

                    // Headers with a line break get a fixed width of 38. Otherwise the width is
                    // the header length plus 3, so a 27-character header gets width 30.
                    if (ExcelData.HeaderNames[i].Contains("\r\n"))
                    {
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = 38;
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    }
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                int row = 0;
                string sym = "";
                double totArea = 0;
                // The required area is the sum over all refuse classes, rounded to 3 places. For
                // example, 12.3456 + 8.1 = 20.4456 becomes 20.446. An empty list gives 0.
                var reqArea = Math.Round(RefuseClasses.Sum(s => s.reqArea), 3);
                var Vehi = "Not require";
                // Vehicular access reads "Require" if at least one class needs it.
                if (RefuseClasses.Select(s => s.VehicularProvision).Any(a => a))
                {
                    Vehi = "Require";
                }
                // Rounding the provided area to the same 3 places keeps the comparison consistent
                // with the values shown in the sheet.
                RefuseProArea = Math.Round(RefuseProArea, 3);
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    switch (ExcelData.HeaderNames[i])
                    {
                        case "Min. Floor Space of Material Recovery Chamber / Refuse Storage and Material Recovery Chamber Required":
                            wksheet.Cells[row + startRow + 1, i + startCol] = reqArea;
                            wksheet.Cells[row + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            break;
                        // Writes ">" and colours the cell red when the required area exceeds the
                        // provided area. For example, 20.446 > 18.2 is a failure. Equal areas
                        // count as passing and get "≤".
                        case " ":
                            if (reqArea > RefuseProArea)
                            {
                                sym = ">";
                                wksheet.Cells[row + startRow + 1, i + startCol] = sym;
                                wksheet.Cells[row + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                            }
                            else
                            {
                                sym = "≤";
                                wksheet.Cells[row + startRow + 1, i + startCol] = sym;
                            }
                            wksheet.Cells[row + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            break;
                        case "Floor Space of Material Recovery Chamber / Refuse Storage and Material Recovery Chamber Provided":
                            wksheet.Cells[row + startRow + 1, i + startCol] = RefuseProArea;
                            break;
                        case "Provision of Vehicular Access":
                            wksheet.Cells[row + startRow + 1, i + startCol] = Vehi;
                            break;
                        case "Non-Comformity check":
                            // This relies on sym having been set by the " " column. That column
                            // must come earlier in HeaderNames; otherwise sym is still empty and
                            // no failure is recorded.
                            if (sym == ">")
                            {
                                wksheet.Cells[row + startRow + 1, i + startCol] = "Provided RSMRC size is less than required";
                                wksheet.Cells[row + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                // Only the first area object gets the failure, and any
                                // ComfortableCheck it already had is replaced. If the sequence is
                                // empty, only the cell is written.
                                if (Refuses.FirstOrDefault() != null)
                                {
                                    Refuses.FirstOrDefault().ComfortableCheck = new Phase2.Model.Report.ComfortableCheck();
                                    Refuses.FirstOrDefault().ComfortableCheck.Message = "Provided RSMRC size is less than required";
                                    Refuses.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    // The column is widened to the text length plus 2 only when the displayed text
                    // is longer than the current width. Header widths set above are never
                    // narrowed.
                    string str = wksheet.Cells[row + startRow + 1, i + startCol].Text;
                    if (str != null && wksheet.Cells[row + startRow + 1, i + startCol].ColumnWidth < str.Length)
                    {
                        wksheet.Cells[row + startRow + 1, i + startCol].ColumnWidth = str.Length + 2;
                    }
                    wksheet.Cells[row + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[row + startRow + 1, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                }
                row++;
            }
            catch (Exception e)
            {
                // Cells written before the exception stay in the sheet, so the table can be left
                // partly filled.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
