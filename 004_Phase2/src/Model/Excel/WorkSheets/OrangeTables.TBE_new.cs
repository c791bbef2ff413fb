/*
 * Writes a titled, formatted table from a DataTable into an Excel worksheet through Office
 * interop. A merged title row sits just above startRow, the header row is at startRow, and each
 * DataRow fills one row below it. Columns follow the order of ExcelData.HeaderNames. Only six
 * known header names copy a value from the same-named DataRow column; any other header leaves its
 * cells empty but still bordered and centred. Column widths start from header length and grow to
 * fit cell text.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {

 /// <summary>
 /// Excel cells are 1-based, so startRow must be at least 2 for the title row at startRow - 1 to
 /// exist.
 /// </summary>
 public static void TBE_new(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, System.Data.DataTable dt,string titleName)
        {

            // Any exception ends the write with a message, so the sheet may be left partly filled.
            try
            {
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                // The title spans one column per header, e.g. startCol 2 with five headers covers
                // columns 2 to 6. The border is drawn before the same range is merged and wrapped.
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];

                    // This is a substring match, so any header containing the phrase gets a red
                    // fill and every other header gets dark orange.
                    if (ExcelData.HeaderNames[i].Contains("Non-Comformity check"))
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    }
                    // The starting width is the header length plus 3, e.g. "Quantity" (8
                    // characters) gives 11. Data rows below can only widen it.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;


                }


                // Counts the data rows already written, so the first DataRow lands at startRow +
                // 1.
                int row_index = 0;

                foreach (DataRow dr in dt.Rows)
                {


                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {



                        // Matching is exact and case-sensitive. A matched header whose column is
                        // absent from dt makes the DataRow indexer throw, which ends the write.
                        switch (ExcelData.HeaderNames[j])
                    {
                            case "Use":
                                wksheet.Cells[row_index + startRow + 1, j + startCol] = dr["Use"].ToString();


                                break;
                            case "TBE Zone":
                                wksheet.Cells[row_index + startRow + 1, j + startCol] = dr["TBE Zone"].ToString();


                                break;
                            case "Assessment Factor":
                                wksheet.Cells[row_index + startRow + 1, j + startCol] = dr["Assessment Factor"].ToString();

                                break;
                            case "Quantity":
                                wksheet.Cells[row_index + startRow + 1, j + startCol] = dr["Quantity"].ToString();


                                break;
                            case "Min. Area of TBE Room Required":
                                wksheet.Cells[row_index + startRow + 1, j + startCol] = dr["Min. Area of TBE Room Required"].ToString();

                                break;


                            case "Max. Area of TBE Room Required":

                                wksheet.Cells[row_index + startRow + 1, j + startCol] = dr["Max. Area of TBE Room Required"].ToString();


                                break;



                        }
                        wksheet.Cells[row_index + startRow + 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        // Text returns the value as Excel displays it, so the width check uses the
                        // shown text, not the raw value.
                        var distanceString = (string)(wksheet.Cells[row_index + startRow + 1, j + startCol].Text);
                        // Widens only when the text is longer than the current width, then adds 2,
                        // e.g. width 11 and 14 characters of text becomes 16.
                        if (distanceString != null && wksheet.Cells[row_index + startRow + 1, j + startCol].ColumnWidth < distanceString.Length)
                        {
                            wksheet.Cells[row_index + startRow + 1, j + startCol].ColumnWidth = (distanceString.Length + 2);

                        }
                        wksheet.Cells[row_index + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }
                    row_index++;
                }

            }
            catch (Exception ex)
            {
                // Only the message is shown, and the method then returns normally, so the caller
                // is not told that the write failed.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
