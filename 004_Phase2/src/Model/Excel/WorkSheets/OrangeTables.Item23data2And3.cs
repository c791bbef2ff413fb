/*
 * Fills two orange-headed Excel tables for item 2.3 and flags over-limit areas on the report
 * objects. Item23data2 writes one row per grouped AHU zone, comparing the AHU room area with 4% of
 * the zone's gross floor area. Item23data3 writes up to two rows, domestic then non-domestic,
 * comparing A/C plant room area with 1% of accountable GFA. In both methods, each row is filled by
 * walking HeaderNames left to right, so later columns reuse values set by earlier ones, and that
 * column order matters. Exceptions are caught and shown in a message box instead of being
 * rethrown.
 */
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        public static void Item23data2(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, Model.Report.AreaObject>> groupedConcessions, IEnumerable<IGrouping<object, Model.Report.AreaObject>> groupedGFAs, string titleName)
        {
            try
            {
                // Holds the zone name written by the "AHU Serving Zone" column; the zone-area
                // lookup matches on it, so that header must come first, or the lookup uses the
                // previous group's zone (or null, which matches no key and gives 0).
                string airHandling = null;
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                // RowHeight is in points; the row above startRow and the header row are both set
                // to 30.
                wksheet.Cells[startRow-1, startCol].RowHeight = 30;
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);
                wksheet.Cells[startRow, startCol].RowHeight = 30;
                // Counts rows actually written; row index is startRow + 1 + countforPipe, directly
                // under the header.
                int countforPipe = 0;

                var concessions = groupedConcessions;
                var gfas = groupedGFAs;
                foreach (var item in concessions)
                {
                   
                    double TotalGFA = 0;

                    double remarksareacheck = 0;
                    double ratio4percentArea = 0;

                    remarksareacheck = item.Sum(r => r.RoomArea * r.NoofStory);
                    // A group whose summed area (room area × stories) is zero is skipped without
                    // advancing countforPipe, so no blank row is left.
                    if (remarksareacheck == 0) { continue; }

                    for (int tt = 0; tt < ExcelData.HeaderNames.Count; tt++)
                    {
                        switch (ExcelData.HeaderNames[tt])

                        {
                            case "AHU Serving Zone":


                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = airHandling = item.FirstOrDefault()?.Air_Handling_Unit_Serving_Zone;
                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                break;


                            case "The Serving Zone Area(m²)":

                                // Finds the GFA group whose key text equals the zone name and sums
                                // area × stories; no match yields 0.
                                TotalGFA = gfas.FirstOrDefault(r => r.Key != null && r.Key.ToString() == airHandling)?.Sum(r => r.RoomArea * r.NoofStory) ?? 0;


                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = TotalGFA;

                                break;

                            case "4% of the Serving Zone Area(m²)":

                                // Worked example: TotalGFA 2500 gives 2500 × 4 / 100 = 100.
                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = 
                                ratio4percentArea= Math.Round(TotalGFA*4/100,3);
                                break;


                            case "Area of AHU Room for the Serving Zone\r\n(m²)":


                                // Recomputes the group's area rounded to 3 decimals, replacing the
                                // unrounded sum from the skip check; the Remark column uses this
                                // value only if this header precedes it.
                                remarksareacheck = Math.Round(item.AsEnumerable().Sum(s => s.RoomArea * s.NoofStory), 3);


                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = remarksareacheck;
                                break;


                            case "Remark":
                                
                                // Example: 120 / 2500 × 100 = 4.8, above 4, so the red remark is
                                // written. With TotalGFA 0 and a positive area, the division gives
                                // infinity and also takes the red branch.
                                if (Math.Round((remarksareacheck / TotalGFA * 100),3) <= 4)
                                {
                                    wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = "≤4% of the total GFA";
                                    
                                }
                                else
                                {
                                    wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = "Provided AHU room size > 4% of the total GFA, full justification is required";
                                    wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)].Interior.Color = ColorTranslator.ToOle(Color.Red);



                                    // Only the group's first area object receives the check, and a
                                    // new ComfortableCheck replaces any it already had.
                                    item.FirstOrDefault().ComfortableCheck = new Model.Report.ComfortableCheck();
                                    item.FirstOrDefault().ComfortableCheck.Message = "Provided AHU room size > 4% of the total GFA, full justification is required";
                                    item.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;

                                }

                                break;
                            default:
                                break;

                        }
                        // Reads the cell's displayed text after the write; FormatCells receives it
                        // with the column index and row offset to style the cell.
                        string cellText = wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)].Text;



                        TablesData.FormatCells(startRow, startCol, cellText, wksheet, tt, countforPipe);


                    }
                    countforPipe++;
                    
                }
            }

            catch (Exception ex)
            {
                // Any failure stops the table part-way; rows already written stay on the sheet.
                MessageBox.Show($"Item 2.3 AHU error: {ex.ToString()}");
            }
        }



        /// <summary>
        /// Runs two fixed passes, q = 0 for domestic and q = 1 for non-domestic; itemforNC is
        /// reassigned in each pass to the first object of that pass's list.
        /// </summary>
        public static void Item23data3(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<Model.Report.AreaObject> DomGFAs, IEnumerable<Model.Report.AreaObject> NonDomGFAs,double DomACArea, double NonDomACArea, string titleName, Model.Report.AreaObject itemforNC)
        {
            try
            {

                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                int countforPipe = 0;
                double TotalGFA = 0;
               

                string text2 = "";

                var GFAsArea = 0.0;

                double ratio1percentArea = 0;

                for (int q = 0; q < 2; q++)
                {
                    if (q == 1)
                    {
                        text2 = "Non-domestic";
                        // GFA is accountable area × stories from the list, while the A/C plant
                        // room area comes ready-made from the DomACArea/NonDomACArea arguments.
                        TotalGFA=NonDomGFAs.Sum(r => r.AccountableGFA * r.NoofStory);

                        // FirstOrDefault gives null for an empty list; the Remark branch checks
                        // for this before flagging.
                        itemforNC = NonDomGFAs.FirstOrDefault();

                        GFAsArea = Math.Round(NonDomACArea, 3);


                    }
                    else
                    {
                        text2 = "Domestic";


                        TotalGFA = DomGFAs.Sum(r => r.AccountableGFA * r.NoofStory);

                        itemforNC = DomGFAs.FirstOrDefault();

                        GFAsArea = Math.Round(DomACArea, 3);


                    }


                    // A pass with rounded A/C area of zero or less writes nothing and does not
                    // advance countforPipe, so a non-domestic row then sits directly under the
                    // header.
                    if (GFAsArea <= 0) { continue; }
                    for (int tt = 0; tt < ExcelData.HeaderNames.Count; tt++)
                    {

                        switch (ExcelData.HeaderNames[tt])

                        {
                            case "Area Type":


                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = text2;
                                // ColumnWidth applies to the whole column, so every row resets the
                                // same width.
                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)].ColumnWidth = 25;
                                break;


                            case "Total GFA(m²)":



                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = TotalGFA;
                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)].ColumnWidth = 30;

                                break;

                            case "1% of the total GFA(m²)":

                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] =
                                ratio1percentArea= Math.Round(TotalGFA*0.01,3);
                                break;


                            case "Total Area of A/C Plant Room(m²)":


                                wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = GFAsArea;
                                break;


                            case "Remark":

                                // Unlike the 4% check, the percentage is not rounded. Example: 25
                                // / 3000 × 100 ≈ 0.833, at most 1, so no flag; a TotalGFA of 0
                                // gives infinity and takes the red branch.
                                if ((GFAsArea / TotalGFA * 100) <= 1)
                                {
                                    wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = "Provided AC plant room size ≤1% of the total GFA";
                                    
                                }
                                else 
                                {
                                    wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)] = "Provided AC plant room size > 1% of the total GFA, full justification is required";
                                    wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)].Interior.Color = ColorTranslator.ToOle(Color.Red);

                                    if (itemforNC != null)
                                    {
                                        // The flag goes on the first object of the current list,
                                        // replacing any check it already carried.
                                        itemforNC.ComfortableCheck = new Model.Report.ComfortableCheck();
                                        itemforNC.ComfortableCheck.Message = "Provided AC plant room size > 1% of the total GFA, full justification is required";
                                        itemforNC.ComfortableCheck.SheetName = wksheet.Name;
                                    }
                                    

                                }

                                break;
                            default:
                                break;

                        }
                        string cellText = wksheet.Cells[(countforPipe + startRow + 1), (tt + startCol)].Text;

                        // Same per-cell formatting step as in Item23data2, keyed by column index
                        // and row offset.
                        TablesData.FormatCells(startRow, startCol, cellText, wksheet, tt, countforPipe);


                    }
                    // Advanced only after a pass writes a row, so the two rows stay contiguous.
                    countforPipe++;
                }
                    
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
    }
}
