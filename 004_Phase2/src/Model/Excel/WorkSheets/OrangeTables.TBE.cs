/*
 * Writes a TBE table onto an Excel worksheet through Interop and returns its two area totals. A
 * merged title sits one row above startRow, and a header row is built from ExcelData.HeaderNames.
 * Below it come three data rows (residential, office/commercial/industrial/shopping, hotels), each
 * from a TBE object built with a use label and a quantity. A sub-total row follows. Each data cell
 * is placed by matching its header text, so the column order is set by HeaderNames.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Returns a list of minimum total then maximum total. startRow must be at least 2, because
        /// the title is written to startRow - 1 and a row of 0 is not a valid cell.
        /// </summary>
        public static List<double> TBE(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, double ResidentialFlatNo, double OfficeShopIndustryUFS, double HotelFlatNo, string titleName)
        {
            var returnValues = new List<double>();
            try
            {
                // The title spans one column per header. For example, startRow 5, startCol 2 and
                // six headers give row 4, columns 2 to 7, which are bordered, merged, wrapped and
                // left-aligned.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Any header containing that exact text is filled red, and every other header
                    // is dark orange.
                    if (!ExcelData.HeaderNames[i].Contains("Non-Comformity check"))
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    else
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                    // Starting width is the header length plus 3, so "Use" gives a width of 6.
                    // Data rows below may widen it later.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                int counter = 0;
                double totalMinArea = 0;
                double totalMaxArea = 0;
                double minArea = 0;
                double maxArea = 0;
                string use = "";
                string assertment = "";
                double no = 0;
                counter = 0;
                // Runs three times, once per use. Data rows land at startRow + 1 to startRow + 3.
                while (counter < 3)
                {
                    // Each case replaces this default TBE, so the default branch is never reached
                    // for counter 0 to 2.
                    var tbe = new TBE();
                    switch (counter)
                    {
                        case 0:
                            // The assignments inside the argument list also set use and no, which
                            // are written into the row's cells below.
                            tbe = new TBE(use = "Residential Buildings", no = ResidentialFlatNo);
                            assertment = "No.of flats";
                            break;

                        case 1:
                            // Floor space is rounded to three decimals before it goes to TBE and
                            // to the Quantity cell, so 12.34567 becomes 12.346.
                            tbe = new TBE(use = "Office/Commercial, Industrial Buildings and Shopping Arcades", no = Math.Round(OfficeShopIndustryUFS, 3));
                            assertment = "UFS";
                            break;

                        case 2:
                            tbe = new TBE(use = "Hotels", no = HotelFlatNo);
                            assertment = "No.of flats";
                            break;

                        default:
                            break;
                    }
                    // The area figures come from the TBE object. Only its minArea and maxArea are
                    // read here.
                    minArea = tbe.minArea;
                    maxArea = tbe.maxArea;
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        // Columns are matched by exact header text. An unmatched header still gets
                        // a border and centring but stays blank. A duplicated area header adds its
                        // value to the total once per copy.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Use":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = use;
                                break;

                            case "Assessment Factor":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = assertment;
                                break;

                            case "Quantity":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = no;
                                break;

                            case "Min. Area of TBE Room Required":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = minArea;
                                totalMinArea += minArea;
                                break;

                            case "Max. Area of TBE Room Required":
                                wksheet.Cells[counter + startRow + 1, j + startCol] = maxArea;
                                totalMaxArea += maxArea;
                                break;

                            default:

                                break;
                        }
                        wksheet.Cells[counter + startRow + 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        // Text is the cell's displayed string. If the column is narrower than it,
                        // the width becomes length plus 2, so a width of 6 with "Residential
                        // Buildings" (21 characters) becomes 23.
                        string cellText = wksheet.Cells[counter + startRow + 1, j + startCol].Text;
                        if (cellText != null && wksheet.Cells[counter + startRow + 1, j + startCol].ColumnWidth < cellText.Length)
                            wksheet.Cells[counter + startRow + 1, j + startCol].ColumnWidth = cellText.Length + 2;
                        wksheet.Cells[counter + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }
                    counter++;
                }
                // counter is 3 here, so the subtotal row is startRow + 4. IndexOf gives -1 for a
                // missing header, which points one column left of startCol. With startCol 1 that
                // becomes column 0, which throws, and the exception is shown in a message.
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Quantity") + startCol] = "Sub-Total:";
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Quantity") + startCol] = "Sub-Total:";
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Min. Area of TBE Room Required") + startCol] = totalMinArea;
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Min. Area of TBE Room Required") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Max. Area of TBE Room Required") + startCol] = totalMaxArea;
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Max. Area of TBE Room Required") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Minimum total goes first and maximum second; callers read them in that order.
                returnValues.Add(totalMinArea);
                returnValues.Add(totalMaxArea);
                // The centred and bordered range runs between the Quantity and Max. Area columns
                // of the sub-total row, wherever those headers sit.
                wksheet.Range[wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Quantity") + startCol], wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Max. Area of TBE Room Required") + startCol]].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Range[wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Quantity") + startCol], wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Max. Area of TBE Room Required") + startCol]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
            }
            catch (Exception ex)
            {
                // The error is only shown, not rethrown, so the method still returns whatever it
                // collected.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // After an exception's message the list is empty if the failure came before the
            // totals were added. Callers must check Count before indexing.
            return returnValues;
        }
    }
}
