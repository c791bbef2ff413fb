/*
 * Writes a bordered table of Revit levels into an Excel interop worksheet: a merged title row just
 * above startRow, a gray header row at startRow taken from ExcelData.HeaderNames, then one row per
 * level, flattened across all groups in enumeration order. Only the "Elevation (mPD)" and "Level"
 * headers get values; any other header column stays blank but is still bordered and centred.
 * Column widths start from the header text and grow to fit longer cell text. Any exception is
 * shown in a message box instead of being rethrown.
 */
using System;
using System.Runtime;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using OfficeOpenXml.Style;
using OfficeOpenXml;
using System.Drawing;
using Phase2.Model.Calculation;
using Color = System.Drawing.Color;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class SummarizeTables
    {
        #region Level 
        public static void FlexibleSCandSetbackSummaryTableV1(ExcelSheetData ExcelData, Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, Level>> groupedlevels, string titleName)
        {
            try
            {
                // The title sits at startRow - 1, so startRow must be at least 2; a lower value
                // fails the cell access and ends in the catch.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                // The title spans one column per header, e.g. startCol 2 with 3 headers covers
                // columns 2 to 4.
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge
                    ()
                    ;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;


                for (var i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    // Initial width is the header length plus 3 characters, e.g. "Level" gives 8.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                }
                // Counts levels across every group, so groups are written back to back with no gap
                // rows and the first level lands at startRow + 1.
                var rowIndex = 0;
                foreach (var g in groupedlevels)
                {
                    foreach (var item in g)
                    {
                        for (var j = 0; j < ExcelData.HeaderNames.Count; j++)
                        {
                            // Header text must match the case labels exactly to receive a value.
                            switch (ExcelData.HeaderNames[j])
                            {
                                case "Elevation (mPD)":
                                    // Revit stores Elevation in feet, so it is passed through
                                    // UnitConversion.FeettoM before writing.
                                    wksheet.Cells[rowIndex + startRow + 1, j + startCol] = UnitConversion.FeettoM(item.Elevation);
                                    break;
                                case "Level":
                                    wksheet.Cells[rowIndex + startRow + 1, j + startCol] = item.Name;
                                    break; ;
                            }
                            wksheet.Cells[rowIndex + startRow + 1, j + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                            wksheet.Cells[rowIndex + startRow + 1, j + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

                            // Uses the displayed text, and widths only ever grow, so each column
                            // ends as wide as its longest shown value.
                            string text = wksheet.Cells[rowIndex + startRow + 1, j + startCol].Text;
                            if (text != null && text.Length > wksheet.Cells[rowIndex + startRow + 1, j + startCol].ColumnWidth)
                            {
                                wksheet.Cells[rowIndex + startRow + 1, j + startCol].ColumnWidth = text.Length;
                            }
                        }
                        rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Cells written before the failure stay on the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
