/*
 * Writes two gray summary tables into an Excel worksheet through Interop, each as a header row at
 * startRow with one row of values directly beneath it. A value is chosen by matching the exact
 * header text, line break included, so a header that differs in any character gets no value. The
 * first table takes its values from the passed area objects, bonus and ratios, and hands header
 * and cell formatting to TablesData. The second formats its headers itself and sums MiC exempted
 * areas, split into domestic and non-domestic groups by GFA definition lists.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{

    public partial class SummarizeTables
    {

        public static void Item35_37SummaryGrayTable(ExcelSheetData ExcelData,Worksheet wksheet,int startRow,int startCol, List<string> HeaderNames, IEnumerable<AreaObject> areaObjects,Bonus bonus,double BonusPR,double BonusSC)
        {

            // Any exception ends the table with a message and keeps the cells written so far.
            try
            {

                TablesData.CreateTableColumnsNames(startRow, startCol, HeaderNames, wksheet, Color.LightGray, false);

                // r stays 0, so every value lands in row startRow + 1; noofstories is really the
                // column offset, so header 2 goes to column startCol + 2.
                for (int r = 0, noofstories = 0; noofstories < HeaderNames.Count; noofstories++)
                {
                    switch (HeaderNames[noofstories])
                    {
                        case "Total Exempted GFA for Public Passage with Dedication (Item 35) for Domestic Builidng\r\n(m²)":
                        case "Total Exempted GFA for Public Passage with Dedication (Item 35) for Non-domestic Builidng\r\n(m²)":
                            // Both header variants share this line, so each gets the same total
                            // over all area objects; an empty sequence writes 0.
                            wksheet.Cells[r + startRow + 1, noofstories + startCol] = areaObjects.Sum(s => s.ExemptedGFAarea);
                            break;
                        case "Bonus GFA of Dedication / Surrender (Item 37) (m²)":
                     
                            // The Item 37 cell is the sum of the non-domestic and domestic bonus,
                            // e.g. 12.5 + 7.5 gives 20.
                            wksheet.Cells[r + startRow + 1, noofstories + startCol] = bonus.NonDomExemptedAreaFactorBonusforBonusGFA+ bonus.DomExemptedFactorBonusAreaforBonusGFA;
                            
                            break;
                        case "Bonus PR":
                            wksheet.Cells[r + startRow + 1, noofstories + startCol] = BonusPR;
                            break;

                        case "Bonus SC":
                            wksheet.Cells[r + startRow + 1, noofstories + startCol] = BonusSC;
                            break;

                        // A header with no matching case leaves its cell as it already was.
                        default:
                            break;
                    }
                   
                        // The displayed Text is read back from the cell, so the formatter sees the
                        // value as Excel shows it, including cells this loop did not write.
                        string Val = wksheet.Cells[r + startRow + 1, noofstories + startCol].Text;
                    
                    // Formatting runs for every column, whether or not a value was written.
                    TablesData.FormatCells( startRow,  startCol,Val, wksheet,   noofstories,r);

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }

       

        public static void  Item38SummaryGrayTableT1(ExcelSheetData ExcelData,Worksheet wksheet,int startRow,int startCol, IEnumerable<AreaObject> MiCareaObjects)
        {

           try
            {


                // This instance supplies the GFA definition lists that decide which objects fall
                // into each group.
                Parameters.Parameters Para = new Parameters.Parameters();
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];

                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = 30;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                    wksheet.Cells[startRow, i + startCol].RowHeight = 60;


                }


                var noofstories = 0;
                // Where is lazy, so the filter runs when Sum is called; an object whose definition
                // is in both the domestic and non-domestic lists counts in both totals.
                IEnumerable<AreaObject> area1 = MiCareaObjects.Where
                        (n => (Para.DomGFAvalues.Contains(n.GFA_Definition) || Para.DomExemptAreavalues.Contains(n.GFA_Definition)));



                IEnumerable<AreaObject> area2 = MiCareaObjects.Where
                             (n => (Para.NonDomGFAvalues.Contains(n.GFA_Definition) || Para.NonDomExemptAreavalues.Contains(n.GFA_Definition)));



                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    string cellColumnHeader1 = ExcelData.HeaderNames[i];
                    switch (cellColumnHeader1)
                    {
                        case "Total GFA of MiC floor area for Domestic Building Exempted\r\n(m²)":
                            {
                                // Each object adds its story count times its MiC exempted area,
                                // e.g. 3 stories × 10.5 m² adds 31.5.
                                wksheet.Cells[noofstories + startRow + 1, i + startCol] = area1.Sum(s => s.NoofStory * s.MiCExemptedArea);
                                wksheet.Cells[noofstories + startRow + 1, i + startCol].NumberFormat = "0.000";

                                break;
                            }

                        case "Total GFA of MiC floor area for Non-Domestic Building Exempted\r\n(m²)":
                            {
                                wksheet.Cells[noofstories + startRow + 1, i + startCol] = area2.Sum(s => s.NoofStory * s.MiCExemptedArea);
                                wksheet.Cells[noofstories + startRow + 1, i + startCol].NumberFormat = "0.000";

                                break;
                            }


                    }

                    // Border and centering apply to every value cell in the row, including ones
                    // left empty.
                    wksheet.Cells[noofstories + startRow + 1, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[noofstories + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;



                }

            }
            catch (Exception ex)
            {
                // Any failure stops the table and leaves the cells already written in the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        
        
        }






    }
}
