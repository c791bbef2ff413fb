/*
 * Builds one Excel table that checks voids in duplex flats or houses against a share of the unit's
 * usable floor space (UFS), and returns the total void area that is exempted from GFA. A title and
 * coloured header row are written first. Then each group of area objects is expanded through
 * AreaObject.BalsorUPsSameMultiplexNew into its void and UFS objects, and becomes one row. Each
 * row is filled column by column in header order, and later columns read values that earlier
 * columns set. Finally, every area object in the groups that share the row's premise gets its
 * accountable and exempted GFA from the row's verdict.
 */
using OfficeOpenXml;
using OfficeOpenXml.Table;
using OfficeOpenXml.Style;
using Phase2.Model.Calculation;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Phase2.Model.Excel.WorkSheets
{
	public partial class OrangeTables
	{
        public static double Item26dataOrangeTable1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, IEnumerable<IGrouping<dynamic, AreaObject>> groupedConcessionAObjs
        , IEnumerable<AreaObject> AllConcessionAObjs, IEnumerable<AreaObject> rooms, string titleName, int startCol = 2)
        {
            // Running total of exempted void area over all written rows; it is the method's return
            // value.
            double Balsor = 0.0;
            try
            {
                // The title spans every header except the last two.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 2).ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange);
                // Column index Count - 1 + startCol is the last header's cell, which is shaded
                // grey.
                wksheet.Cells[startRow, ExcelData.HeaderNames.Count - 1 + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.LightGray);
                // These are declared outside the group loop, so they keep their values from row to
                // row; a row's later columns read what its earlier columns set, or an earlier
                // row's value if no column set it.
                double totalnumberofgroup = 0;
                int y = 0;
                double numberofConcessionANotBalsor = 0;
                double numberofConcessionABalsor = 0;
                double IsAtleast10PercentBalsoronHouseOrFlat = 0;
                double finalBalsor = 0;
                double BalsorEvaluvationBooleon = 0;
                string GFABalsorSymbol = "";

                foreach (var areaObjects in groupedConcessionAObjs)
                {
                    #region Prerequest

                    // Only the UFS column assigns this, so it stays null for a row unless that
                    // header is present.
                    IEnumerable<IGrouping<dynamic, AreaObject>> GFA = null;
                    MultiplexData mData = AreaObject.BalsorUPsSameMultiplexNew(areaObjects, AllConcessionAObjs, rooms, false); ;
                    // Void area is each void's RoomArea times NoofStory, summed and rounded to
                    // three decimals; groups with no positive void area write no row.
                    numberofConcessionABalsor = Math.Round(mData.ConcessionAObjs.Sum(e => e.RoomArea * e.NoofStory), 3);
                    if (numberofConcessionABalsor > 0)
                    {
                        var differntLevels = mData.ConcessionAObjs.Select(s => s.Elevation).Distinct().OrderBy(o => o);

                        // When the voids sit on several elevations, only a group whose first
                        // object is on the lowest of them writes the row, and the others are
                        // skipped.
                        if (differntLevels.Count() > 1 && ! (areaObjects.FirstOrDefault()?.Elevation == differntLevels.FirstOrDefault())) { continue; }

                        #endregion
                        // Header order matters: UFS must come before the 5%/10% column, that
                        // before " ", and " " before the check and GFA columns.
                        for (int m = 0; m < ExcelData.HeaderNames.Count; m++)
                        {
                            if (areaObjects.Any())
                            {
                                switch (ExcelData.HeaderNames[m])
                                {
                                    case "Premises Location": wksheet.Cells[y + startRow + 1, m + startCol] = CombinedIDStr(mData.ConcessionAObjs.Select(s => s.PremiseLocation).Distinct()); break;
                                    case "Floor Level": wksheet.Cells[y + startRow + 1, m + startCol] = CombinedIDStr(mData.ConcessionAObjs.Select(s => s.LevelName).Distinct()); break;
                                    case "Premise ID/ Multiplex ID": wksheet.Cells[y + startRow + 1, m + startCol] = CombinedIDStr(mData.UFSs.Select(s => s.MulitplexIDorPremiseIDorName).Distinct()); break;
                                    case "Area ID": String num = ""; wksheet.Cells[y + startRow + 1, m + startCol] = num = CombinedIDStr(mData.ConcessionAObjs.Select(s => s.General_Area_ID).Distinct()); break;
                                    case "UFS of the Flat (m²)":
                                    case "UFS of the House (m²)":
                                        // Stores the summed UFS area (RoomArea times NoofStory)
                                        // for the percentage column that follows.
                                        wksheet.Cells[y + startRow + 1, m + startCol] = IsAtleast10PercentBalsoronHouseOrFlat = mData.UFSs.Sum(s => s.RoomArea * s.NoofStory);
                                        // Picks every group holding an object whose
                                        // PremiseLocation and PremiseID each appear among this
                                        // group's objects; the verdict is later applied to all of
                                        // them.
                                        GFA = groupedConcessionAObjs.Where(pr => pr.Any(s => areaObjects.Select(es => es.PremiseLocation).Contains(s.PremiseLocation) && areaObjects.Select(es => es.PremiseID).Contains(s.PremiseID)));
                                        break;
                                    case "5% of the UFS of the House (m²)":
                                        // A house's limit is 5% of UFS only when UFS exceeds 250
                                        // m², and otherwise it is 0; for example UFS 300 gives 15,
                                        // while UFS 200 gives 0.
                                        if (IsAtleast10PercentBalsoronHouseOrFlat > 250)
                                        {
                                            wksheet.Cells[y + startRow + 1, m + startCol] = finalBalsor = Math.Round(IsAtleast10PercentBalsoronHouseOrFlat * 0.05, 3);
                                        }
                                        else { wksheet.Cells[y + startRow + 1, m + startCol] = finalBalsor = 0; }
                                        break;
                                    case "10% of the UFS of the Flat (m²)":
                                        // A flat's limit is 10% of UFS only when UFS exceeds 150
                                        // m²; for example UFS 200 gives 20, while UFS 150 gives 0.
                                        if (IsAtleast10PercentBalsoronHouseOrFlat > 150)
                                        {
                                            wksheet.Cells[y + startRow + 1, m + startCol] = finalBalsor = Math.Round(IsAtleast10PercentBalsoronHouseOrFlat * 0.1, 3);
                                        }
                                        else { wksheet.Cells[y + startRow + 1, m + startCol] = finalBalsor = 0; }
                                        break;
                                    // Compares the limit with the void area. With limit 20 and
                                    // void 18 the symbol is "≥", 18 is exempted and 0 is
                                    // accountable. With void 25 the symbol is "<", the cell turns
                                    // red, 0 is exempted and 25 is accountable. A limit of 0 fails
                                    // any positive void.
                                    case " ": if (finalBalsor >= numberofConcessionABalsor) { GFABalsorSymbol = "≥"; BalsorEvaluvationBooleon = numberofConcessionABalsor; numberofConcessionANotBalsor = 0; } else { GFABalsorSymbol = "<"; wksheet.Cells[y + startRow + 1, m + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red); BalsorEvaluvationBooleon = 0; numberofConcessionANotBalsor = numberofConcessionABalsor; }
                                        wksheet.Cells[y + startRow + 1, m + startCol] = GFABalsorSymbol; break;
                                    case "GFA Exempted / Void Area (m²)":
                                        wksheet.Cells[y + startRow + 1, m + startCol] = numberofConcessionABalsor;
                                        break;
                                    // This and the next case do the same work under two header
                                    // spellings.
                                    case "Non-Comformity check for each void area":
                                        if (GFABalsorSymbol == "<")
                                        {
                                            wksheet.Cells[y + startRow + 1, m + startCol] = "Area of void exceeds max. permitted area";
                                            wksheet.Cells[y + startRow + 1, m + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                            // A failing row marks only the group's first area
                                            // object, with a new ComfortableCheck that names this
                                            // sheet.
                                            areaObjects.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                            areaObjects.FirstOrDefault().ComfortableCheck.Message = "Area of void in duplex flat/house exceeds the permissible";
                                            areaObjects.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                        }
                                        break;
                                    case "Non-Comformity check":
                                        if (GFABalsorSymbol == "<")
                                        {
                                            wksheet.Cells[y + startRow + 1, m + startCol] = "Area of void exceeds max. permitted area";
                                            wksheet.Cells[y + startRow + 1, m + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                            areaObjects.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                            areaObjects.FirstOrDefault().ComfortableCheck.Message = "Area of void in duplex flat/house exceeds the permissible";
                                            areaObjects.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                        }
                                        break;
                                    // Holds the void area when the row failed, and 0 otherwise.
                                    case "Accountable GFA for Void (m²)":
                                        wksheet.Cells[y + startRow + 1, m + startCol] = numberofConcessionANotBalsor;
                                        break;
                                    // Holds the void area when the row passed, and 0 otherwise; it
                                    // is also added to the returned total.
                                    case "Exempted GFA for Void (m²)":
                                    case "Exempted GFA for each Void (m²)":
                                        wksheet.Cells[y + startRow + 1, m + startCol] = BalsorEvaluvationBooleon;
                                        Balsor += BalsorEvaluvationBooleon;
                                        break;
                                }
                                // The cell's displayed text is read back so TablesData.FormatCells
                                // can format it by its content.
                                string text = wksheet.Cells[y + startRow + 1, m + startCol].Text;
                                TablesData.FormatCells(startRow, startCol, text, wksheet, m, y);
                            }
                        }
                        // The row offset moves only after a row is written, so skipped groups
                        // leave no gap.
                        y++;
                        totalnumberofgroup += areaObjects.Count();
                        if (GFA.Any())
                        {
                            foreach (var areaObject in GFA)
                            {
                                // On a pass, each object in the matched groups has all of its own
                                // RoomArea exempted and none accountable; on a fail it is the
                                // reverse.
                                var areaObjectsValueType = areaObject.AsEnumerable().ToList();
                                if (GFABalsorSymbol == "≥")
                                {
                                    areaObjectsValueType.ForEach(n => n.AccountableGFA = 0);
                                    areaObjectsValueType.ForEach(n => n.ExemptedGFAarea = n.RoomArea);
                                }
                                else
                                {
                                    areaObjectsValueType.ForEach(n => n.AccountableGFA = n.RoomArea);
                                    areaObjectsValueType.ForEach(n => n.ExemptedGFAarea = 0);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception e) { MessageBox.Show(e.Message); };
            // An exception ends the table early with a message, and the total summed so far is returned.
            return Balsor;
        }

    }


}
