/*
 * Writes a NOFA table into an Excel worksheet through interop, starting at startRow and startCol.
 * The header row comes from ExcelData.HeaderNames and gets borders and centring. Each area object
 * then gets one row, with each cell filled by matching its column's header text. A final row holds
 * the totals. NOFA and ad hoc cells hold area times quantity only when the object's flag equals
 * the Parameters yes value, and their running sums feed Sub-Total and Grand Total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MS_Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Windows;
using Phase2.Model.Excel;
using Phase2.Model.Report;
using Phase2.Model.Parameters;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
       public static void NOFAaOrangeTable(ExcelSheetData ExcelData, MS_Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<AreaObject> nofaAreaObjs)
        {
            try
            {
                for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                {
                    wksheet.Cells[startRow, j + startCol] = ExcelData.HeaderNames[j];
                    // Sizes the column from the header text alone, so "Area" gives a width of 7
                    // however long the data values are.
                    wksheet.Cells[startRow, j + startCol].ColumnWidth = ExcelData.HeaderNames[j].Length + 3;
                    wksheet.Cells[startRow, j + startCol].BorderAround(Type.Missing, MS_Excel.XlBorderWeight.xlThin, MS_Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, j + startCol].HorizontalAlignment = MS_Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, j + startCol].VerticalAlignment = MS_Excel.XlVAlign.xlVAlignCenter;
                }

                // Counts data rows written. Row r goes to startRow + 1 + r, and after the loop the
                // count places the totals row directly below the last object. With no objects it
                // stays 0, so the totals row sits at startRow + 1 and shows zeros.
                int rowcountcc = 0;
                //============Populate the current excel sheet with current nofa areaobjs - row by row----------------------------
                var Parameters = new Phase2.Model.Parameters.Parameters();
                double dsum=0, nsum = 0;
                var analyticsValues = Parameters.DomGFAvalues.Concat(Parameters.NonDomGFAvalues).Concat(Parameters.DomExemptAreavalues).Concat(Parameters.NonDomExemptAreavalues);
                foreach (AreaObject ao in nofaAreaObjs)
                {
                    
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        // The header text picks the value for column j. A header matching no case
                        // leaves its cell empty, but that cell is still passed to FormatCells
                        // below.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Level Name":
                                wksheet.Cells[rowcountcc + startRow + 1, j + startCol] = ao.LevelName;
                                break;
                            case "BIM Object ID":
                                wksheet.Cells[rowcountcc + startRow + 1, j + startCol] = ao.Id;
                                break;
                            case "Name":
                                wksheet.Cells[rowcountcc + startRow + 1, j + startCol] = ao.Name;
                                break;

                            case "Quantity":
                                double quantity = 0;
                                quantity = ao.SelteVelQuantity;
                                wksheet.Cells[rowcountcc + startRow + 1, j + startCol] = quantity;
                                break;

                            case "Area":
                                wksheet.Cells[rowcountcc + startRow + 1, j + startCol] = ao.RoomArea;
                                break;

                            case "NOFA Classification":
                                double nofa = 0;
                                if (ao.NOFAClassification == Parameters.RevitBoolParaYesValue)
                                {
                                    // Only flagged objects contribute. For example, RoomArea 12.5
                                    // with quantity 4 writes 50; any other flag value writes 0,
                                    // which adds nothing to dsum.
                                    nofa = ao.RoomArea * ao.SelteVelQuantity;
                                }

                                wksheet.Cells[rowcountcc + startRow + 1, j + startCol] = nofa;
                                // dsum accumulates across all rows and becomes the Sub-Total under
                                // the NOFA Classification column.
                                dsum = dsum + nofa;
                                break;
                            case "Ad hoc items under lease":
                                double misc = 0;
                                if (ao.NOFA_Misc_Deduction == Parameters.RevitBoolParaYesValue)
                                {
                                    misc = ao.RoomArea * ao.SelteVelQuantity;
                                    
                                }
                                wksheet.Cells[rowcountcc + startRow + 1, j + startCol] = misc;
                                // nsum is the matching running total for the ad hoc column and is
                                // added to dsum for the Grand Total.
                                nsum = nsum + misc;
                                break;
                        }
                        
                        // Reads back the cell's displayed text after the write, so FormatCells
                        // receives what Excel shows rather than the raw value, together with the
                        // cell's position offsets.
                        var resultsss = wksheet.Cells[rowcountcc + startRow + 1, j + startCol].Text.ToString();
                        TablesData.FormatCells(startRow, startCol, resultsss, wksheet, j, rowcountcc);
                    }
                    rowcountcc++;
                }

                //---------------- Total -------
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("NOFA Classification") - 1] = "Sub-Total";
                // The Sub-Total label sits one column left of the NOFA Classification column. Both
                // NOFA and ad hoc headers need to be present, because IndexOf returns -1 for a
                // missing header and shifts these cells to other columns.
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("NOFA Classification") - 1].HorizontalAlignment = MS_Excel.XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("NOFA Classification")] = dsum;
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("NOFA Classification")].HorizontalAlignment = MS_Excel.XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")] = nsum;
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")].HorizontalAlignment = MS_Excel.XlHAlign.xlHAlignCenter; ;

                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 1] = "Grand Total";
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 1].HorizontalAlignment = MS_Excel.XlHAlign.xlHAlignCenter;
                // The Grand Total label is one column right of the ad hoc column, and its value is
                // two columns right. For example, dsum 50 and nsum 10 write 60.
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 2] = dsum + nsum;
                wksheet.Cells[startRow + rowcountcc + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease") + 2].HorizontalAlignment = MS_Excel.XlHAlign.xlHAlignCenter;
                
            }
            catch (Exception ex)
            {
                // Any failure only shows its message. The method then returns normally, and cells
                // already written stay on the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }

    }

}
