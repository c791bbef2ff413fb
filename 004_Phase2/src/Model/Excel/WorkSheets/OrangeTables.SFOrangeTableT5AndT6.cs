/*
 * Builds two orange-headed Excel tables that compare how many barrier-free sanitary fittings are
 * required with how many are placed in the model. SFOrangeTableT5 writes one row per level in a
 * premise group. It counts non-domestic water closets, asks SanFit.BFAWC for the required
 * accessible count, counts the accessible water closets and flags a shortfall in red.
 * SFOrangeTableT6 writes one row per level-and-room group and does the same for urinals through
 * SanFit.BFAUrinal. Cells are filled in header order, so the required and shortfall columns only
 * see current counts when the count columns come before them. Both methods return the next start
 * row, or 0 after showing an error box.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;


using Phase2.Model.Calculation;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    
    public partial class OrangeTables
    {

        /// <summary>
        /// Returns startRow plus three plus the number of level rows written. When the group key is
        /// null, only the title and header row are written and startRow comes back unchanged.
        /// </summary>
        public static int SFOrangeTableT5(ExcelSheetData ExcelData,Application xlApp, Worksheet wksheet, int startRow, int startCol, IGrouping<object, Autodesk.Revit.DB.Level> GLv, IEnumerable<FamilyInstanceObj> famInstanceobjs, List<AreaObject> areaObjects, string titleName)
        {

            try
            {
                Parameters.Parameters para = new Parameters.Parameters();
                var sanFit = new SanFit();

                // Declared outside the level loop, so a level's required count uses whichever
                // total was last written to the water-closet column.
                int allWaterCloset = 0;
                int countAccWaterCloset = 0;
                int countReq=0;
                string patternStr = "";                          

                // Excel prompts are switched off only while the title is written, then switched
                // back on.
                xlApp.DisplayAlerts = false;
                TablesData.TitleofTable(GLv?.Key + " - " + titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);
                xlApp.DisplayAlerts = true;
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                int itemsc = 0;
                if (GLv.Key != null)
                {
                    foreach (Autodesk.Revit.DB.Level Lv in GLv)
                    {
                        // Reset for each level, so the shortfall check compares only this level's
                        // required and provided counts.
                        countReq = 0;
                        countAccWaterCloset = 0;

                        for (var c = 0; c < ExcelData.HeaderNames.Count; c++)
                        {
                            // The header row sits at startRow and each level's data row at
                            // startRow + itemsc + 1. For example, the first level goes directly
                            // under the headers.
                            switch (ExcelData.HeaderNames[c])
                            {
                                case SheetHeaderObj.SFLevel:
                                    // Takes the first area object whose premise and level name
                                    // match. If there is none, the null-conditional chain yields
                                    // null for the cell.
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = areaObjects.Where(w => w.PremiseLocation == GLv?.Key.ToString() && w.LevelName == Lv.Name)?.FirstOrDefault()?.TypLvNameRange;
                                    break;

                                case SheetHeaderObj.SFTotalWaterCloset:
                                  
                                    // The inline (?i) makes the rest of the match
                                    // case-insensitive, and the surrounding .* lets the family
                                    // name contain the configured text anywhere.
                                    patternStr = "^.*(?i)" + para.WaterclosetSanFitFamily + ".*$";

                                    // The chained assignment writes the count to the cell and also
                                    // keeps it in allWaterCloset for the required-count column.
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = allWaterCloset = famInstanceobjs.Where(w => Regex.IsMatch(w.FamilyName, patternStr) &&
                                     w.LevelName == Lv.Name && w.PermiseLocation == GLv?.Key.ToString() && w.ToiltetType != para.SFDomestic).Count();
                                    break;

                                case SheetHeaderObj.SFBarrierFreeA:
                                    
                                    // The required number is derived from the total, so this
                                    // column must come after the total column in HeaderNames.
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = countReq = sanFit.BFAWC(allWaterCloset);
                                    break;

                                case SheetHeaderObj.SFBarrierFreeP:
                                                                        
                                    patternStr = "^.*(?i)" + para.WaterclosetSanFitFamily + ".*$";

                                    // Counts only water closets whose toilet type is one of the
                                    // three accessible types on this level and premise.
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = countAccWaterCloset = famInstanceobjs.Where(w => Regex.IsMatch(w.FamilyName, patternStr) &&
                                     w.LevelName == Lv.Name && w.PermiseLocation == GLv?.Key.ToString() && (
                                     (w.ToiltetType == para.SFAccessible) ||
                                     (w.ToiltetType == para.SFAccessibleFemale_1) ||
                                     (w.ToiltetType == para.SFAccessibleMale_1))).Count();
                                    break;

                                case SheetHeaderObj.SFNonCompliance:

                                    // On a shortfall the message and a red fill are written.
                                    // Otherwise the cell stays empty but still gets the border and
                                    // centring below.
                                    if (countReq > countAccWaterCloset)
                                    {
                                        wksheet.Cells[itemsc + startRow + 1, c + startCol] = ("Provided accessible WC is less than required");
                                        wksheet.Cells[itemsc + startRow + 1, c + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    }                                                                      

                                    break;
                            }
                            
                            // Every cell in the row is bordered and centred, including blank ones.
                            wksheet.Cells[itemsc + startRow + 1, c + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                            wksheet.Cells[itemsc + startRow + 1, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }
                        itemsc++;
                    }
                    
                    // Leaves two blank rows before the next table. For example, startRow 5 with
                    // four levels fills rows 6 to 9 and returns 12.
                    startRow = startRow + 3 + itemsc;
                }
                return startRow;
            }
            catch (Exception ex)
            {
                // Any exception shows its full text and returns 0, so the caller receives 0
                // instead of a row number.
                System.Windows.Forms.MessageBox.Show("Orange table for Sanfit error: " + ex.ToString());
                return 0;
            }
        }


        /// <summary>
        /// Writes one row per distinct level and room id among the item's instances. The title
        /// takes the premise of the first instance, so the item must hold at least one.
        /// </summary>
        public static int SFOrangeTableT6(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IGrouping<object, FamilyInstanceObj> item, IEnumerable<FamilyInstanceObj> famInstanceobjs, List<AreaObject> areaObjects, string titleName)
        {
            try
            {
                Parameters.Parameters para = new Parameters.Parameters();
                var sanFit = new SanFit();
                


                int allUrinalaT6 = 0;

                int countAccUrinal = 0;
                int countReq = 0;
                
                string patternStr = "";
                
                TablesData.TitleofTable(item.FirstOrDefault().PermiseLocation + " - " + titleName, startRow, startCol,  ExcelData.HeaderNames.ToList(), wksheet);

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);


                int itemsc = 0;
                // Grouping on both LevelName and Room_Id keeps two rooms with the same name on one
                // level as separate rows.
                var itemInstances = item.GroupBy(i => new { i.LevelName, i.Room_Id });
                foreach (var itemInstance in itemInstances)
                {
                    if (itemInstance != null)
                    {
                        for (var c = 0; c < ExcelData.HeaderNames.Count; c++)
                        {                                                       
                            switch (ExcelData.HeaderNames[c])
                            {
                                case SheetHeaderObj.UrinalSFLevel:

                                    // Level text is looked up from the first area object matching
                                    // the group's premise and level.
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = areaObjects.Where(w => w.PremiseLocation == itemInstance?.FirstOrDefault().PermiseLocation &&
                                    w.LevelName == itemInstance?.FirstOrDefault().LevelName)?.FirstOrDefault()?.TypLvNameRange;
                                    break;
                                case SheetHeaderObj.UrinalSFToiletName:

                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = itemInstance.FirstOrDefault().RoomName;
                                    break;
                                
                                case SheetHeaderObj.UrinalSFTotalUrinals:

                                    patternStr = "^.*(?i)" + para.UrinalSanFitFamily + ".*$";

                                    // Counts across all of famInstanceobjs, not just this item. A
                                    // fitting must match the first instance's level, room name,
                                    // room id and premise, and its type must be non-domestic.
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = allUrinalaT6 = famInstanceobjs.Count(w => Regex.IsMatch(w.FamilyName, patternStr) && w.LevelName == itemInstance?.FirstOrDefault().LevelName &&
                                     w.RoomName == itemInstance?.FirstOrDefault().RoomName && w.Room_Id == itemInstance?.FirstOrDefault().Room_Id && w.PermiseLocation == itemInstance?.FirstOrDefault().PermiseLocation &&
                                     w.ToiltetType != para.SFDomestic);
                                    break;

                                case SheetHeaderObj.UrinalSFBarrierFreeA:

                                    // The required count depends on allUrinalaT6, so the
                                    // total-urinals column must come earlier in the header order.
                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = countReq = sanFit.BFAUrinal(allUrinalaT6);                                    
                                    break;

                                case SheetHeaderObj.UrinalSFBarrierFreeP:
                                    
                                    // The configured family text must have at least three
                                    // dash-separated parts. With fewer, the indexing below throws
                                    // and the catch reports it. Parts beyond the third are
                                    // ignored.
                                    string[] parURN = para.accessibleURNSanFitFamily.Split('-');


                                    // For example, "A-B-C" gives "^.*(?i)A-B.*(?i)C.*$", which
                                    // matches names containing A-B with C somewhere after it.
                                    patternStr = "^.*(?i)" + parURN[0] + "-" + parURN[1] + ".*(?i)" + parURN[2] + ".*$";

                                    wksheet.Cells[itemsc + startRow + 1, c + startCol] = countAccUrinal = famInstanceobjs.Count(w => Regex.IsMatch(w.FamilyName, patternStr) && w.LevelName == itemInstance?.FirstOrDefault().LevelName &&
                                     w.RoomName == itemInstance?.FirstOrDefault().RoomName && w.Room_Id == itemInstance?.FirstOrDefault().Room_Id && w.PermiseLocation == itemInstance?.FirstOrDefault().PermiseLocation && w.ToiltetType != para.SFDomestic);

                                    // Unlike T5, a shortfall here also turns the provided-count
                                    // cell red, not only the message cell.
                                    if(countReq>countAccUrinal)
                                    {
                                        wksheet.Cells[itemsc + startRow + 1, c + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    }

                                    break;

                                case SheetHeaderObj.UrinalSFNotificationError:

                                    if (countReq > countAccUrinal)
                                    {
                                        // Compares against the counts from earlier columns in this
                                        // row, so the message column must come after both count
                                        // columns.
                                        wksheet.Cells[itemsc + startRow + 1, c + startCol] =("Provided accessible urinal is less than required");
                                        wksheet.Cells[itemsc + startRow + 1, c + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    }

                                    break;

                                default:
                                    break;
                            }

                            wksheet.Cells[itemsc + startRow + 1, c + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                            // Reads the displayed text of the cell just written and passes it,
                            // with the column and row offsets, to TablesData.FormatCells.
                            string cellColor = wksheet.Cells[itemsc + startRow + 1, c + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, cellColor, wksheet, c, itemsc);

                        }
                        itemsc++;
                    }
                    
                }
                // Uses the same spacing as T5: data rows plus three, leaving two blank rows before
                // the next table.
                startRow = startRow + 3 + itemsc;
                return startRow;
            }
            catch (Exception ex)
            {
                // Reports the failure the same way as T5 and returns 0.
                System.Windows.Forms.MessageBox.Show("Orange table for Sanfit error: " + ex.ToString());
                return 0;
            }
        }

    }
}
