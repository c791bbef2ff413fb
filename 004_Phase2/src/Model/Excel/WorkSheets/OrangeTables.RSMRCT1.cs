/*
 * Writes a titled, bordered table of refuse areas to an Excel worksheet and returns the Refuse
 * objects it builds. The title goes one row above startRow and is merged across one column per
 * entry in ExcelData.HeaderNames. The headers go on startRow, and three data rows follow on
 * startRow+1 to startRow+3. Each data cell is filled by matching its column's header text, so a
 * column whose header matches none of the known texts gets only borders and alignment. Any
 * exception is shown in a message box, and the list built so far is returned.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Excel.WorkSheets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static List<Phase2.Model.Calculation.Refuse> RSMRCT1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, double DomUFS, double NonDomUFS, double IndustrialUFS,string titleName)
        {
            double totalARea = 0;
            List<Phase2.Model.Calculation.Refuse> rfObject = new List<Phase2.Model.Calculation.Refuse>();
            try
            {
               
                // The title row is startRow - 1, and Excel rows start at 1, so callers must pass a
                // startRow of at least 2.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
               
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                    System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));

                Microsoft.Office.Interop.Excel.Range MergeCells = wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]];
                // The border is drawn before the merge, and wrap and left alignment are set after
                // it. All three use the same span, so the merged title keeps one outline around
                // all header columns.
                MergeCells.Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);
                    
                    // A header with a line break gets a fixed width of 38. Any other header gets
                    // its length plus 3, so "Factor" (6 characters) gets a width of 9.
                    if (ExcelData.HeaderNames[i].Contains("\r\n"))
                    {
                        
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = 38;
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    }
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                              System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }

                int i2 = 0;
                double totalReq = 0.0;
                List<Boolean> anyOR = new List<Boolean>();
                
                // The loop index fixes the row order: Non-domestic on startRow+1, Domestic on
                // startRow+2 and Industrial on startRow+3.
                for (i2 = 0; i2 < 3; i2++)
                {
                    string Area_Type = "";
                    double Total_UFS = 0;
                    double reqArea = 0;
                    double factor = 0;
                    Phase2.Model.Calculation.Refuse rfO = new Phase2.Model.Calculation.Refuse();
                    switch (i2)
                    {
                        case 0:
                            // The assignments inside the argument list also set the locals
                            // Area_Type and Total_UFS, which the column switch below writes into
                            // the cells.
                            rfO = new Phase2.Model.Calculation.Refuse(Area_Type = "Non-domestic", Total_UFS = NonDomUFS);
                            
                            break;

                        case 1:
                            rfO = new Phase2.Model.Calculation.Refuse(Area_Type = "Domestic", Total_UFS = DomUFS);
                            break;
                            
                        case 2:
                            rfO = new Phase2.Model.Calculation.Refuse(Area_Type = "Industrial", Total_UFS = IndustrialUFS);

                            break;
                    }
                    // The object is added before any of its cells are written, so after a failure
                    // in that row the returned list can hold a Refuse whose row is incomplete.
                    rfObject.Add(rfO);
                    reqArea = rfO.reqArea;
                    // totalReq adds up reqArea across all three area types.
                    totalReq = totalReq + reqArea;
                    factor = rfO.Factor;
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        // Matching is on exact header text, so a header that differs by spacing or
                        // case leaves its data cells empty.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Area Type":
                                wksheet.Cells[i2 + startRow + 1, j + startCol] = Area_Type;
                                wksheet.Cells[i2 + startRow + 1, j + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                break;
                            case "Total UFS":
                                wksheet.Cells[i2 + startRow + 1, j + startCol] = Total_UFS;
                                break;
                            case "Factor":
                                wksheet.Cells[i2 + startRow + 1, j + startCol] = factor;
                                break;
                            case "Min. Floor Space of Material Recovery Chamber / Refuse Storage and Material Recovery Chamber Required":
                                wksheet.Cells[i2 + startRow + 1, j + startCol] = reqArea;
                                totalARea = totalARea + reqArea;
                                break;
                        }
                        
                        // The width check uses the cell's displayed text. If it is longer than the
                        // current width, the column grows to that length plus 2. For example, 12
                        // characters in a column of width 9 sets the width to 14. Later rows can
                        // only widen a column, never narrow it.
                        string cellText = wksheet.Cells[i2 + startRow + 1, j + startCol].Text;
                        if (cellText != null && wksheet.Cells[i2 + startRow + 1, j + startCol].ColumnWidth < cellText.Length)
                        {
                            wksheet.Cells[i2 + startRow + 1, j + startCol].ColumnWidth = cellText.Length + 2;
                        }
                        wksheet.Cells[i2 + startRow + 1, j + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        wksheet.Cells[i2 + startRow + 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                              System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    }

                }
            }
            catch (Exception ex)
            {
                // The error is reported to the user rather than rethrown, so the caller still gets
                // a list. That list may hold fewer than three entries.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return rfObject;
        }

    }
}
