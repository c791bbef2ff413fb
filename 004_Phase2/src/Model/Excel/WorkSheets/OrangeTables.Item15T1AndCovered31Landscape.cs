/*
 * Writes two orange-headed tables into an Excel worksheet through Office Interop, using the
 * TablesData helpers for the title, header cells and per-cell formatting. Item15OrangeTableT1
 * writes one row per area object across all groups. Covered31LandscapeDataOrangeTable writes a
 * single summary row comparing 5% of total domestic GFA with the summed podium-level area. When
 * that area is larger, it rewrites the GFA fields of those area objects and attaches a
 * ComfortableCheck to the first one. In both methods the order of ExcelData.HeaderNames fixes the
 * column order, and exceptions are shown in a message box instead of being rethrown.
 */
using System;
using Phase2.Model.Report;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        

        public static void Item15OrangeTableT1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName, double SecondRoundDomGFAAreas)
        {
            try
            {
                // The title is placed across all header columns, starting at startRow and
                // startCol.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);
                // Header widths come from the header text length plus 3, so "Area ID" (7
                // characters) gives a column width of 10.
                for (int column = 0; column < ExcelData.HeaderNames.Count; column++)
                {
                    wksheet.Cells[startRow, column + startCol] = ExcelData.HeaderNames[column];
                    wksheet.Cells[startRow, column + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange); ;
                    wksheet.Cells[startRow, column + startCol].ColumnWidth = ExcelData.HeaderNames[column].Length+3;
                    wksheet.Cells[startRow, column + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, column + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, column + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;




                }
                double prevCount = 0;
                // The row counter runs across every group, so groups are written one after another
                // with no gap. The first data row is startRow + 1.
                int row = 0;
                foreach (var groupArea in groupedareaObjects)
                {
                    
                    foreach (var areaObject in groupArea)
                    {
                        
                        for (int column = 0; column < ExcelData.HeaderNames.Count; column++)
                        {
                           
                            // Cells are filled by matching header text exactly, including embedded
                            // line breaks, so renaming a header in ExcelData stops its column from
                            // being filled.
                            switch (ExcelData.HeaderNames[column])
                            {
                                case "Premises Location":
                                    wksheet.Cells[row + startRow + 1, column + startCol] = areaObject.PremiseLocation;

                                    break;
                                case "Floor Level":
                                    wksheet.Cells[row + startRow + 1, column + startCol] = areaObject.LevelName;
                                    break;
                                case "Area for Single Storey\r\n(m²)":
                                    wksheet.Cells[row + startRow + 1, column + startCol] = areaObject.RoomArea;
                                    break;
                                case "Area ID":
                                    wksheet.Cells[row + startRow + 1, column + startCol] = areaObject.General_Area_ID;
                                    break;



                                // A header with no matching case leaves its cell empty, but the
                                // cell is still formatted below.
                                default:

                                    break;
                            }

                            // The displayed cell text, not the raw value, is passed to FormatCells
                            // together with the zero-based column and row offsets.
                            string text = wksheet.Cells[row + startRow + 1, column + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, text, wksheet, column, row);


                        }

                       
                        

                        row += 1;
                    }

                }

               
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        public static void Covered31LandscapeDataOrangeTable(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, IEnumerable<AreaObject> AllDomOrNonDomesticAreas, string titleName)
        {
            try
            {
                // The title spans every header except the last one.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count-1).ToList(), wksheet);
                TablesData.CreateTableColumnsNames( startRow,  startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);
                

               

                // Sets the header row to 70 points high, enough for the header texts that contain
                // line breaks.
                wksheet.Cells[startRow, startCol].RowHeight = 70;
                double prevCount = 0;
                int row = 0;
                double AccountableGFAArea = 0;
                double acceptableArea = 0;
                double totalSum = 0;
                double  totalExemtedArea = 0;
                double accmTotalExemtedArea= 0;
                double fiveper = 0;
                string caption = null;
                // If there are no groups, only the title and headers are written.
                if (groupedareaObjects.Any())
                {
                   
                    // All groups are flattened into one deferred sequence, which is re-enumerated
                    // each time Any, Sum, ToList or Count is called on it.
                    var groupedareaObjectsatPoditumLevel = groupedareaObjects.SelectMany(s => s.AsEnumerable());
                    for (int column = 0; column < ExcelData.HeaderNames.Count; column++)
                    {

                       

                        // If the flattened sequence is empty, no data cells are written, but the
                        // row counter still advances.
                        if (groupedareaObjectsatPoditumLevel.Any())
                        {
                        

                            switch (ExcelData.HeaderNames[column])
                            {
                                case "Total Domestic GFA\r\n(m²)":
                                     // Total GFA is the sum of storeys times room area over all
                                     // areas. For example, 2 × 100 plus 1 × 50 gives 250.
                                     totalSum = AllDomOrNonDomesticAreas.Select(s => s.NoofStory * s.RoomArea).Sum();
                                    wksheet.Cells[row + startRow+1, column + startCol] = totalSum;                                   
                                    break;
                                case "5% of Total Domestic GFA\r\n(m²)":
                                    // This uses totalSum from the earlier total column, so that
                                    // header must come first; otherwise fiveper is 0. With 250,
                                    // fiveper is 12.5. The podium area sum is also computed here
                                    // and rounded to 3 decimals.
                                    fiveper = Math.Round(totalSum * .05,3);
                                    AccountableGFAArea = Math.Round(groupedareaObjectsatPoditumLevel.Select(s => s.NoofStory * s.RoomArea).Sum(),3);
                                    wksheet.Cells[row + startRow+1, column + startCol] = fiveper;
                                    acceptableArea += fiveper;
                                    break;
                                case " ":
                                    // Equal values count as compliant: 12.5 against 12.5 gives
                                    // "≥".
                                    if (fiveper>=AccountableGFAArea)
                                    {
                                        caption = "≥";

                                    }
                                    else
                                    {
                                        caption = "<";
                                        
                                        wksheet.Cells[row + startRow + 1, column + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        // On failure, every podium area is marked fully
                                        // accountable (AccountableGFA set to RoomArea) with no
                                        // exempted area.
                                        var areaList = groupedareaObjectsatPoditumLevel.ToList();
                                        
                                        areaList.ForEach(f => f.AccountableGFA = f.RoomArea);
                                        areaList.ForEach(f => f.ExemptedGFAarea =0);

                                    }
                                    wksheet.Cells[row + startRow + 1, column + startCol] = caption;
                                    accmTotalExemtedArea += totalExemtedArea;
                                    break;
                                // Shows the podium sum computed in the 5% column, so this column
                                // must come after that one.
                                case "Total Area of Communal Podium Garden, Covered Landscaped and Play Area Provided\r\n(m²)":
                                    wksheet.Cells[row + startRow + 1, column + startCol] = AccountableGFAArea;
                                    wksheet.Cells[row + startRow + 1, column + startCol].ColumnWidth = 30;
                                    break;
                                // This relies on the " " column having set caption earlier in
                                // header order. If that column comes later, caption is still null
                                // here and no message is written.
                                case "Non-Comformity check":
                                    if (caption == "<")
                                    {
                                        wksheet.Cells[row + startRow + 1, column + startCol] = "Total area exceeds max. permitted area";

                                        wksheet.Cells[row + startRow + 1, column + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);

                                       var list= groupedareaObjectsatPoditumLevel.ToList();
                                        // The list is non-empty because of the Any check above, so
                                        // FirstOrDefault returns the same first area each time.
                                        // The check record is attached only to that first area.
                                        list.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                        list.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                        list.FirstOrDefault().ComfortableCheck.Message = "Total area of covered landscaped/ play area/ communal podium garden exceeds the permissible";


                                    }
                                    break;
                                default:

                                    break;
                            }

                            // Formatting is applied to every column of the summary row, whether or
                            // not a value was written.
                            string text = wksheet.Cells[row + startRow + 1, column + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, text, wksheet, column, row);


                        }

                    }

                        

                        // Only one summary row is written, whatever the number of groups.
                        row += 1;
                        prevCount += groupedareaObjectsatPoditumLevel.Count();
                    

                }

               
            }
            catch (Exception ex)
            {
                // Cells written before the error stay in the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
    }
}
}
