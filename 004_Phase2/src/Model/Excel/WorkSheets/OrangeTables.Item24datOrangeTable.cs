/*
 * Builds an orange-headed Excel table that checks, for each shopping arcade location, whether its
 * void area stays under ten percent of that arcade's gross floor area. Each group of area objects
 * becomes one row, and its cells are filled by matching header text, so later columns read values
 * set by earlier ones. Non-conforming rows are marked red, and a message is recorded on the
 * group's first object. Every object in the group then gets accountable or exempted GFA from that
 * result. Any exception is shown in a Revit task dialog.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using _Excel = Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        
        public static void Item24datOrangeTable(ExcelSheetData ExcelData, _Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName, IEnumerable<AreaObject> AllDomOrNonDomesticAreas)
        {
            try
            {
                // The title uses every header except the last one.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 1).ToList(), wksheet);

                TablesData.CreateTableColumnsNames(
                                                   startRow,
                                                   startCol,
                                                   ExcelData.HeaderNames,
                                                   wksheet,
                                                  System.Drawing.Color.DarkOrange,
                                                  false);

                wksheet.Cells[startRow, startCol].RowHeight = 63;


                // count is the data row offset below the header row. shopping, check and
                // NoncheckCal carry values from one column case to the next within a group.
                int count = 0;
                double shopping = 0;
                double check = 0;
                double NoncheckCal = 0;


                double Actual10ofGFA = 0;

                foreach (var areaObject in groupedareaObjects)
                {
                    if (areaObject.Key != null)
                    {
                        // Sums stories times room area over all "Shopping Arcade" areas whose
                        // location matches the group key; for example, 100 m² on 2 stories plus 50
                        // m² on 1 story gives 250.
                        Actual10ofGFA = (AllDomOrNonDomesticAreas
                    .Where(f => f.Function_of_Area == "Shopping Arcade" && f.ShoppingArcadeLocation == areaObject.Key?.ToString())
                    .Select(s => s.NoofStory * s.RoomArea)
                    .Sum());
                    }

                    for (int h = 0; h < ExcelData.HeaderNames.Count; h++)
                    {
                        switch (ExcelData.HeaderNames[h])

                        {
                            case "Premises Location":

                                var vartest = areaObject.Select(s => s.PremiseLocation);
                                wksheet.Cells[count + 1 + startRow, h + startCol] = CombinedIDStr(vartest.Distinct(), false);
                                break;
                            case "Shopping Arcade Location":
                                wksheet.Cells[count + 1 + startRow, h + startCol] = areaObject.Key;
                                break;
                            case "Total GFA of the shopping arcade (m²)":
                                wksheet.Cells[count + 1 + startRow, h + startCol] = Actual10ofGFA;
                                break;

                            case "10% of the Total GFA of the shopping arcade (m²)":
                                // Both values are rounded to 3 decimals. With a GFA of 250 the
                                // limit is 25, and a group whose areas total 30 m² (stories
                                // included) sets shopping to 30.
                                wksheet.Cells[count + 1 + startRow, h + startCol] = check = Math.Round((0.1 * Actual10ofGFA), 3);
                                shopping = Math.Round(areaObject.Sum(e => e.RoomArea * e.NoofStory), 3);
                                break;

                            // Equal values count as non-conforming, because only a strictly larger
                            // limit writes ">". With a limit of 25 and voids of 30, this writes a
                            // red "<" and sets NoncheckCal to 30. A zero void total leaves
                            // NoncheckCal at 0, so that row is not flagged later.
                            case " ":
                                if (check > shopping)
                                {
                                    wksheet.Cells[count + 1 + startRow, h + startCol] = ">";
                                    NoncheckCal = 0;
                                }
                                else
                                {
                                    wksheet.Cells[count + 1 + startRow, h + startCol] = "<";
                                    wksheet.Cells[count + 1 + startRow, h + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    NoncheckCal = shopping;

                                }
                                break;

                            case "Total area of Voids(m²)":
                                wksheet.Cells[count + 1 + startRow, h + startCol] = shopping;
                                
                                break;

                            case "Non-Comformity check":
                                // Depends on NoncheckCal being set by the " " column, which must
                                // come earlier in the header order.
                                if (NoncheckCal > 0)
                                {
                                    wksheet.Cells[count + 1 + startRow, h + startCol] = "Total area of voids exceeds max. permitted area";
                                    wksheet.Cells[count + 1 + startRow, h + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    // FirstOrDefault returns the same first object on each call. A
                                    // new ComfortableCheck replaces any earlier one on that
                                    // object.
                                    areaObject.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                    areaObject.FirstOrDefault().ComfortableCheck.Message = "Total area of voids exceeds max. permitted area";
                                    areaObject.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                }
                                break;

                        }

                        // The cell's displayed text is read back, so FormatCells can style it by
                        // content.
                        string ColorTest = wksheet.Cells[count + 1 + startRow, h + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, ColorTest, wksheet, h, count);


                    }

                    // Advances to the next data row; the first group writes to startRow + 1.
                    count++;

                    List<AreaObject> airObject = areaObject.AsEnumerable<AreaObject>().ToList();

                    // Non-conforming groups count each room's area once, without stories, as
                    // accountable GFA. Conforming groups exempt that same area instead.
                    if (NoncheckCal > 0)
                    {
                        airObject.ForEach(n => n.AccountableGFA = n.RoomArea);
                        airObject.ForEach(n => n.ExemptedGFAarea = 0);
                    }
                    else
                    {

                        airObject.ForEach(n => n.AccountableGFA = 0);
                        airObject.ForEach(n => n.ExemptedGFAarea = n.RoomArea);
                    }

                }

            }
            catch (Exception ex)
            {
                // Only the message is shown; rows already written stay in the sheet.
                TaskDialog.Show("Error", ex.Message);
            }
        }
    }
}
