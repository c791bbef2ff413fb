/*
 * Builds a site coverage table on an Excel worksheet from Revit area objects: a title and an
 * orange header row come first, then one row per group of coverage areas, with each cell filled by
 * matching its header text in a switch. Per-row figures live in local variables that later columns
 * read, so the roof area (A), balcony (B), corridor (C) and MiC (D) values feed the subtotal,
 * which feeds the proposed percentage and the remarks. Rows that fail the check get a
 * ComfortableCheck attached to the group's first area object. Any exception ends the table and is
 * shown in a message box.
 */
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using Phase2.Model.Excel;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;


namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
    
        /// <summary>
        /// Headers are handled left to right, so the header list must put Use before Proposed SC,
        /// Permitted SC and Remarks, and (A) to (D) before the subtotal; an earlier column would
        /// read zero or the previous row's value instead.
        /// </summary>
        public static void FlexibleSCdataOrangeTableV1(ExcelSheetData ExcelData,  Worksheet wksheet, int startRow, int startCol, string titleName, IEnumerable<IGrouping<double, AreaObject>> groupedSCAreas, double SiteArea, double StreelLevel, IEnumerable<IGrouping<string, AreaObject>> groupedSetBackAreas, IEnumerable<AreaObject> ExemptAObjs)
        {
            try
            {
                // The title and header row sit at startRow, and data rows begin on the row below.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(),wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange, false);
                // The sheet is renamed before any row is written because the Remarks column copies
                // wksheet.Name into each ComfortableCheck.
                wksheet.Name = ExcelData.Name;
   
                Parameters.Parameters Para=new Parameters.Parameters();
                int rowIndex = 0; string LvName = "";
                // These totals are declared outside the band loop and reset at the start of each
                // band.
                double roofarea=0, wroofarea=0, micarea=0, sumarea=0, totalarea=0;
                // This falls back to 0 if groupedSetBackAreas or its first group is empty.
                int permssetback = groupedSetBackAreas.FirstOrDefault()?.ToList().FirstOrDefault()?.SiteSetbackPass ?? 0;

                // Each group becomes one table row; row n lands at startRow + 1 + n and column
                // indcell at startCol + indcell.
                foreach (var SCh in groupedSCAreas)
                {
                    double mslvl = 0;
                    // The first area of the group stands for the whole row: its height picks the
                    // permitted SC limit and its level name is matched against exempt objects in
                    // columns (B) to (D).
                    double SchHeight = SCh.FirstOrDefault().FlexibleSiteCoverageSimplifiedHeight;
                    LvName = ((Element)SCh.FirstOrDefault().Level)?.Name ?? "";
                    // (B), (C) and (D) start at 0 on each row because their columns assign only
                    // when matching objects exist.
                    wroofarea = 0; micarea = 0; sumarea = 0;
                    double permittedSC = 0,actualsc=0,actualscperc=0;

                    // Both queries are lazy and run only when column (A) sums them; coverage areas
                    // add to the roof area and deduct areas subtract from it, for domestic and
                    // non-domestic alike.
                    var DomSCAreas = SCh.Where(w => w.SiteCoverageDefinition == Para.NonDomSCvalue || w.SiteCoverageDefinition == Para.DomSCvalue);

                    var DomSDAreas = SCh.Where(w => w.SiteCoverageDefinition == Para.NonDomSCDeductvalue || w.SiteCoverageDefinition == Para.DomSCDeductvalue);

                    for (int indcell = 0; indcell < ExcelData.HeaderNames.Count; indcell++)
                    {
                        switch (ExcelData.HeaderNames[indcell])
                        {
                            case "Floor Level":
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = SCh.FirstOrDefault()?.LevelName;

                                break;
                            case "Use":
                                // Only these four definition texts set the row's type and
                                // permitted SC; any other value leaves the cell empty and
                                // permittedSC at 0, so any positive proposed SC then counts as
                                // exceeded.
                                string use = SCh.FirstOrDefault()?.SiteCoverageDefinition;
                                if (use == "Area for non-domestic site coverage calculations" || use == "Non-Domestic site coverage deducted from calculations")
                                {
                                    wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = "Non-Domestic";
                                    permittedSC = NonDomesticBuildingPermitSCAtSpecificHeight(SchHeight);
                                }
                                else if (use == "Domestic site coverage deducted from calculations" || use == "Area for domestic site coverage calculations")
                                {
                                    wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] ="Domestic";
                                    permittedSC = DomesticBuildingPermitSCAtSpecificHeight(SchHeight);
                                }
                                break;
                            case "Height from mean street level (m)":
                                // A missing first area gives elevation 0. The elevation goes
                                // through UnitConversion.FeettoM, then the street level is
                                // subtracted and the result rounded to three decimals.
                                mslvl = SCh.FirstOrDefault()?.Elevation ?? 0;
                                mslvl = UnitConversion.FeettoM(mslvl);
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = actualsc=Math.Round(mslvl - StreelLevel, 3);

                                break;

                            case "Area ID":
                                string Ids = CombinedIDStr(SCh.Select(s => s.General_Area_ID), false);
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = Ids;
                                break;

                            case "(A)\r\nRoof over area (m²)":
                             
                                // Example: coverage areas of 300 and 250 with one deduct area of
                                // 50 give 500.
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = roofarea = DomSCAreas.AsEnumerable()
                                         .Sum(s => s.RoomArea)-
                                         DomSDAreas.AsEnumerable()
                                         .Sum(s => s.RoomArea);
                                break;

                            case "(B)\r\nAccountable SC of Balcony/UP/Combined AC Platform":
                                // Only exempt objects on this row's level, compared by Revit level
                                // name, are counted; with none found the cell shows the 0 set at
                                // the start of the row.
                                var sclist = ExemptAObjs.Where(n => Para.SCstobeModified.Contains(n.GFA_Concession_Definition) && ((Element)n.Level).Name == LvName);
                                if (sclist.Any())
                                {


                                   wroofarea = sclist
                                         .Sum(s => s.AccountableGFA);
                                    
                                }
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = wroofarea;
                                break;

                            case "(C)\r\nExempted SC of Wider Corridor":
                                // Same level matching as (B), but only wider-corridor concessions,
                                // summing their exempted area rather than accountable GFA.
                                var weorriderlist = ExemptAObjs.Where(n => n.GFA_Concession_Definition == Para.WiderCorridorValue && ((Element)n.Level).Name == LvName);
                                if (weorriderlist.Any())
                                {

                                    micarea = weorriderlist.Sum(s => s.ExemptedGFAarea);
                                }
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = micarea;
                                break;

                            case "(D)\r\nDisregarded SC for 10 % MiC Floor Area":
                                // The row's own areas and the exempt objects are searched
                                // together; objects already counted under (B) or (C) are left out
                                // so the same area is not taken off twice.
                                var weorridermicCorridorlist = SCh.Concat(ExemptAObjs).Where(n => n.GFA_Concession_2_Definition == Para.MiCvalue && ((Element)n.Level).Name == LvName
                                
                                && !Para.SCstobeModified.Contains(n.GFA_Concession_Definition) && n.GFA_Concession_Definition != Para.WiderCorridorValue );
                                if (weorridermicCorridorlist.Any())
                                {
                              

                                      sumarea= weorridermicCorridorlist.Sum(s => s.MiCExemptedArea);


                                }

                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = sumarea;
                                break;

                          

                            case "Sub - total:\r\n(A) + (B) - (C) - (D)":
                                // Example: A = 500, B = 20, C = 30, D = 40 gives 450.
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = totalarea = roofarea + wroofarea - micarea - sumarea ;
                                break;

                            case "Proposed SC":
                                // The ratio is scaled to a percentage number, not a fraction: 450
                                // over a site area of 1000 gives 45, which is compared with
                                // permittedSC on the same scale.
                                actualscperc = Math.Round(totalarea/SiteArea*100,3);
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = actualscperc.ToString()+ "%";

                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol].NumberFormat = "0.000%";

                                // Exceeding the limit only colours the cell here; the message for
                                // the row is set in the Remarks column.
                                if (actualscperc> permittedSC)
                                {
                                    wksheet.Cells[rowIndex + startRow + 1, indcell + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                }
                                break;

                            case "Permitted SC under APP-132":
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] =permittedSC.ToString()+"%";
                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol].NumberFormat = "0.000%";

                                break;

                            case "Remarks":

                               
                                string remarks="";
                                // The checks run in order: a negative proposed SC is flagged
                                // first, then a value at or under the limit is Ok, and anything
                                // else exceeds it. Each flagged row replaces any ComfortableCheck
                                // already on the group's first area.
                                if (actualscperc<0)
                                {
                                    remarks="Actual SC < 0";
                                    wksheet.Cells[rowIndex + startRow + 1, indcell + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    SCh.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                   

                                    SCh.FirstOrDefault().ComfortableCheck.Message = "Actual SC < 0";

                                    SCh.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;

                                }
                                else if (actualscperc<=permittedSC )
                                {
                                    remarks="Ok";

                                }
                                else 
                                {
                                    remarks="Exceeded Permitted SC";
                                    wksheet.Cells[rowIndex + startRow + 1, indcell + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);

                                    SCh.FirstOrDefault().ComfortableCheck = new ComfortableCheck();

                                    SCh.FirstOrDefault().ComfortableCheck.Message = "Exceeded Permitted SC";

                                    SCh.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;


                                 }


                                wksheet.Cells[rowIndex + startRow + 1, indcell + startCol] = remarks;



                                break;
                        }
                        

                        // The cell's displayed text is read back after writing so FormatCells
                        // receives it along with the column and row offsets.
                        string cellValue = wksheet.Cells[rowIndex + startRow + 1, indcell + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, cellValue, wksheet,  indcell,rowIndex);
                    }

                    rowIndex++;
                }
            }
            catch (Exception ex)
            {
                // Rows written before the failure stay on the sheet, and the remaining groups are
                // skipped.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
