/*
 * Writes a gross floor area summary table to an Excel worksheet. It puts a bold, underlined title
 * above an orange header row, then one row per area object, with each group's subtotal, lift-shaft
 * exemption and accountable GFA, and finally a grand total. The text in ExcelData.HeaderNames sets
 * the column order and decides which values are written. Lift-shaft groups are matched to area
 * groups by key. startRow must be at least 2, because the title goes on the row above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
namespace Phase2.Model.Excel.WorkSheets
{
    public  partial class OrangeTables
    {



        public static void GFASummardata(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet , int startRow, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string shceduleTextHeader, double Column, IEnumerable<IGrouping<object, AreaObject>> groupeLSdareaObjects)
        {
            // Any exception stops filling with a message, leaving the sheet partly written.
            try
            {
                wksheet.Name = ExcelData.Name;
                wksheet.Cells[startRow - 1, Column] = shceduleTextHeader;

                wksheet.Cells[startRow - 1, Column].Font.Size = 12;

                wksheet.Cells[startRow - 1, Column].Font.Underline = true;
                wksheet.Cells[startRow - 1, Column].Font.Bold = true;
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    //2 Header 
                    wksheet.Cells[startRow, i + Column] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + Column].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);
                    wksheet.Cells[startRow, i + Column].Font.Bold = true;
                    // The width is the header's character count plus 7, so "Level" gives 12,
                    // though the AutoFit at the end can change it.
                    wksheet.Cells[startRow, i + Column].ColumnWidth = ExcelData.HeaderNames[i].Length + 7;
                    wksheet.Cells[startRow, i + Column].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, i + Column].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                }


                var count = 0;
                double TotalArea = 0;
                double TotalGFA = 0;
                foreach (var areaObjects in groupedareaObjects)
                {

                    foreach (var g in areaObjects)
                    {
                        for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                        {

                            //3 row
                            switch (ExcelData.HeaderNames[i])
                            {
                                case "Premises Location":
                                    wksheet.Cells[count + startRow + 1, i + Column] = g.PremiseLocation;
                                    wksheet.Cells[count + startRow + 1, i + Column].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                                    break;


                                case "Level":
                                    wksheet.Cells[count + startRow + 1, i + Column] = g.LevelName;
                                    wksheet.Cells[count + startRow + 1, i + Column].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                                    break;

                                case "Premise ID":
                                    wksheet.Cells[count + startRow + 1, i + Column] = g.PremiseID;
                                    break;

                                case "Area (m²)":
                                    wksheet.Cells[count + startRow + 1, i + Column] = g.AccountableGFA;
                                    break;
                                case "No. of Storey (Quantity)":
                                    wksheet.Cells[count + startRow + 1, i + Column] = g.NoofStory;
                                    break;
                            }

                            TotalArea += g.RoomArea * g.NoofStory;

                            wksheet.Cells[count + startRow + 1, i + Column].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                            // This right-aligns the cell one row below, so the next object row or
                            // the grand-total row is right-aligned unless a later case centres it.
                            wksheet.Cells[count + startRow + 2, i + Column].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;



                        }


                        // count runs across all groups, so object rows follow each other with no
                        // blank rows between groups.
                        count++;



                    }
                    double TotalAreaMinusLS = 0;
                    double TotalLSAreas = 0;
                    // Group totals go on row startRow + count, which is the group's last object
                    // row. With startRow 5 and two objects on rows 6 and 7, they land on row 7.
                    // The subtotal is the sum of AccountableGFA times NoofStory, so 100 × 3 plus
                    // 50 × 1 gives 350. If a header is absent, IndexOf returns -1 and the value
                    // lands one column left of Column.
                    wksheet.Cells[startRow + count, ExcelData.HeaderNames.IndexOf("SubTotal") + Column] = TotalAreaMinusLS = areaObjects.Sum(n => n.AccountableGFA * n.NoofStory);
                    IEnumerable<IGrouping<object, AreaObject>> lSareas = null;
                    // A null group key matches only lift-shaft groups whose key is also null.
                    if (areaObjects.Key == null)
                    {
                        lSareas = groupeLSdareaObjects.Where(n => n.Key == null);
                    }
                    else
                    {
                        // Keys are compared by their string form, so keys of different types with
                        // the same text count as the same group.
                        lSareas = groupeLSdareaObjects.Where(n => n.Key?.ToString() == areaObjects.Key?.ToString());
                    }
                    double AccountableArea = 0;
                    if (lSareas.Any())
                    {
                        // The exempted areas of every matching lift-shaft group are added
                        // together. With no match, the value stays 0.
                        TotalLSAreas = lSareas.SelectMany(x => x.AsEnumerable()).Sum(n=>n.ExemptedGFAarea);
                    }
                    wksheet.Cells[startRow + count, ExcelData.HeaderNames.IndexOf("Lift Shaft Exempted Area") + Column] = TotalLSAreas ;
                    // The accountable area is the subtotal minus the lift-shaft exemption, so 350
                    // − 20 gives 330. It is added to the grand total.
                    wksheet.Cells[startRow + count, ExcelData.HeaderNames.IndexOf("Accountable GFA") + Column] = AccountableArea = TotalAreaMinusLS - TotalLSAreas;
                    TotalGFA += AccountableArea;

                }
                  

                // This moves one row past the last object row, so the grand total sits directly
                // below the final group.
                count++;
                wksheet.Cells[startRow + count, ExcelData.HeaderNames.IndexOf("Lift Shaft Exempted Area") + Column] = "Grand Total";
                wksheet.Cells[startRow + count, ExcelData.HeaderNames.IndexOf("Accountable GFA") + Column] = TotalGFA;

                // AutoFit runs on every column of the sheet, not just the columns of this table.
                wksheet.Cells.Columns.AutoFit();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

    }
}
