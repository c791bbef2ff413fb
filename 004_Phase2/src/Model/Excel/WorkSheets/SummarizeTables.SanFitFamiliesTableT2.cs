/*
 * Writes one Excel table row for each group of area objects, below a title and a grey header row.
 * For each group it walks the configured header names and fills the matching cell from the group's
 * first area, from lookups across all areas, or from counts of seat and bench family instances
 * found in the group's rooms. Some columns reuse values set by earlier columns in the same row
 * (floor area, storey count, seat total), so the header order matters. After each row, the group's
 * summed zone capacity is written back onto every area in the group. Any exception ends the table
 * and is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Drawing;

using Phase2.Model.Calculation;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public static void SanFitFamiliesTableT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol,
            IEnumerable<IGrouping<object,AreaObject>> groupedareaObjs, IEnumerable<FamilyInstanceObj> famInstanceobjs, IEnumerable<AreaObject> AllAObjs,string titleName)
        {
            try
            {
                // Create the Excel column and row heads
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                // Headers occupy startRow, so data rows are written from startRow + 1 onward, one
                // row per group, offset by RowIndx.
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.LightGray, false);

                Phase2.Model.Parameters.Parameters parameters = new Phase2.Model.Parameters.Parameters();
                SanFit sanFit = new SanFit();

                // Shared by the seat and bench columns, each of which rebuilds it before use.
                string patternStr = "";
                int RowIndx = 0;
                int csvrowIndx = 1;

                foreach (var areaObject in groupedareaObjs)
                {
                    // These per-row totals start at zero for each group; later columns in the same
                    // row read them, so a column placed before the one that sets its value sees
                    // zero.
                    double Areareas = 0;
                    double seatCounter = 0;

                    // Sub-groups by level, use and occupancy factor so each distinct combination
                    // adds its capacity once.
                    var sameRooms = areaObject.AsEnumerable()
                        .GroupBy(g => new { g.LevelName, g.UFA_Use_1, g.Overriding_Occupancy_Factor });

                    var TotalCapacity = 0;
                    String sfCategory = areaObject.FirstOrDefault()?.SF_Category ?? "";
                    // Only the first area of each sub-group counts. For example, two areas on the
                    // same level, use and factor with capacity 20 each plus one other area with
                    // capacity 10 give 30, not 50.
                    TotalCapacity = sameRooms.Sum(s => s.FirstOrDefault()?.SFZoneCapacity??0);
                    int GroupID = sanFit.SF_GID(sfCategory, TotalCapacity);
                    // An empty use name is passed when the group has no first area; the result is
                    // tested later in the non-conformity column.
                    var factor = sanFit.GetOccupancyFactor(areaObject.FirstOrDefault()?.UFA_Use_1??"");
                    double storeyCount = 0;


                    //逐個Parameter符合查剛Excel Report欄位
                    for (int col = 0; col < ExcelData.HeaderNames.Count; col++)
                    {
                        //行是0-based，要切換到1-based，所以startRow後要加1
                        //列是0-based，要切換到1-based，所以startCol後不加1，因為ExcelData.HeaderNames[0]已中0的欄位，所以不用加1
                        switch (ExcelData.HeaderNames[col])
                        {

                            case "Sanitary Fitment \r\nZone":
                                // Most single-value columns take their value from the group's
                                // first area only.
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.Object_SF_Zone;
                                break;

                            case "Premises Location":
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.PremiseLocation;

                                break;
                            case "Level":
                                // Takes the first area anywhere in the model that shares the level
                                // name, not necessarily one from this group.
                                var allObj = AllAObjs.Where(w => w.LevelName == areaObject.FirstOrDefault()?.LevelName).FirstOrDefault();
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = allObj?.TypLvNameRange; 
                                break;

                            case "Premises ID":
                            case "Premises ID/\r\nMultiplex ID":
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.MulitplexIDorPremiseIDorName; 
                                // The cell is marked red only when the ID and both zone values are
                                // all empty.
                                if (string.IsNullOrEmpty(areaObject.FirstOrDefault()?.MulitplexIDorPremiseIDorName)
                                    && string.IsNullOrEmpty(areaObject.FirstOrDefault()?.Object_SF_Zone)
                                     && string.IsNullOrEmpty(areaObject.FirstOrDefault()?.Doc_SF_Zone))
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                }
                                break;
                            case "Room Name":
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.Name;
                                break;

                            case "Use 1":

                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.UFA_Use_1;
                                // A use literally equal to "(none)" is highlighted red rather than
                                // left blank.
                                if(areaObject.FirstOrDefault()?.UFA_Use_1 == "(none)")
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                }
                               
                                break;
                            case "Sanitary Fitment Category under Cap 123i":
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.SF_Regulation ?? "";
                                break;
                            case "Area ID":
                                // Distinct area IDs of every area in the group are merged into one
                                // cell.
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = OrangeTables.CombinedIDStr(areaObject.Select(s => s.General_Area_ID).Distinct(), false);
                                break;
                            case "Sanitary Fitment \r\nZone involves typical floors and non-typical floors?":

                                if (areaObject.FirstOrDefault().SF_TypicalAndNonTypical)
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = "Y";
                                }
                                else
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = "N";
                                }
                                break;


                            case "UFA \r\n(sq.m)":
                            case "UFA for Single Storey\r\n(sq.m)":
                                // The assignment both writes the cell and keeps the summed room
                                // area for the total UFA column.
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = Areareas = areaObject.Sum(s => s.RoomArea);

                                break;

                            case "No. of Storey (Quantity)":
                                // Matches areas in the whole model with the same premises location
                                // and level as this group's first area; the storey count comes
                                // from the first match, or stays 0 if none match.
                                var singleLevels = AllAObjs.Where( n=> n.PremiseLocation == areaObject.FirstOrDefault()?.PremiseLocation?.ToString ()&& 
                                n.LevelName == areaObject.FirstOrDefault()?.LevelName);

                                storeyCount = 0.0;
                                if (singleLevels.Any())
                                {
                                    storeyCount = singleLevels.FirstOrDefault().NoofStory;
                                }
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = storeyCount;
                                break;
                            case "Total UFA (m²)":
                                // Uses the area and storey count kept by earlier columns; for
                                // example an area of 50 with 3 storeys gives 150, while a missing
                                // storey match gives 0.
                                wksheet.Cells[RowIndx + startRow + 1, col + startCol] = Areareas * storeyCount;
                                break;
                            case "Remark":
                                // Written only when the area has a premises or multiplex ID and at
                                // least one SF zone; the cell otherwise stays empty.
                                if ((!string.IsNullOrEmpty(areaObject.FirstOrDefault()?.PremiseID) ||
                                    !string.IsNullOrEmpty(areaObject.FirstOrDefault()?.Multiplex_ID)) &&
                                    (!string.IsNullOrEmpty(areaObject.FirstOrDefault()?.Doc_SF_Zone) ||
                                    !string.IsNullOrEmpty(areaObject.FirstOrDefault()?.Object_SF_Zone))
                                    )
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.Object_SF_Zone;
                                break;
                            case "Actual Count":
                                // Zero or negative overrides leave the cell empty.
                                if (areaObject.FirstOrDefault().Overriding_Person_Count > 0)
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault().Overriding_Person_Count;
                                }
                                break;

                            case "No. of Seats":

                                int funritureSeatCounter = 0;
                                // Seats are counted only when the use is in the seat
                                // classification list; otherwise the counter stays 0 and the cell
                                // is left blank.
                                if (parameters.seatsClassifcations.Contains(areaObject.FirstOrDefault()?.UFA_Use_1))
                                {
                                    //split parameter 
                                    String[] funitureSeatFamilyArray = parameters.funritureSeatsbSanFitFamily.Split('-');
                                    //create the patter string
                                    patternStr = @"^.*(?i)" + funitureSeatFamilyArray[0] + "-" + funitureSeatFamilyArray[1] + ".*(?i)" + funitureSeatFamilyArray[2] + ".*$";

                                    // An instance counts only if its room ID and document zone
                                    // both match one area in this group.
                                    funritureSeatCounter = famInstanceobjs.Count(w => Regex.IsMatch(w.FamilyName, patternStr) &&
                                        areaObject.Any(s => s.Id == w.Room_Id && s.Doc_SF_Zone == w.Doc_SF_Zone));

                                }

                                if (funritureSeatCounter > 0)
                                {
                                    // Added to the running seat total so the non-conformity column
                                    // can tell whether any seating exists.
                                    seatCounter = seatCounter + funritureSeatCounter;
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = funritureSeatCounter;
                                }
                                break;
                            case "Bench Length\r\n(m)":

                                if (parameters.benchClassifcations.Contains(areaObject.FirstOrDefault()?.UFA_Use_1))
                                {
                                    //split parameter 
                                    String[] funitureBenchFamilyArray = parameters.funritureBenchsbSanFitFamily.Split('-');
                                    //create the patter string
                                    patternStr = @"^.*(?i)" + funitureBenchFamilyArray[0] + "-" + funitureBenchFamilyArray[1] + ".*(?i)" + funitureBenchFamilyArray[2] + ".*$";
                                    //get quantity of bench
                                    var benchQty = famInstanceobjs.Where(w => Regex.IsMatch(w.FamilyName,
                                        patternStr) && areaObject.Any(s => s.Id == w.Room_Id && s.Doc_SF_Zone == w.Doc_SF_Zone));

                                    double benchdoubleRe = 0.0;
                                    foreach (var bench in benchQty)
                                    {
                                        double benchPara = bench.BenchWidth;

                                        // Each bench is converted and floored on its own, so two
                                        // benches converting to 1.9 each add 2, not 3.
                                        benchdoubleRe = benchdoubleRe + Math.Floor(UnitConversion.FeettoM(benchPara));
                                    }

                                    // Bench lengths join the running seat total, so either seats
                                    // or benches satisfy the non-conformity check.
                                    seatCounter = seatCounter + benchdoubleRe;
                                    // Unlike seats, the bench length is written even when it is 0,
                                    // as long as the use is a bench classification.
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = benchdoubleRe;
                                }
                                break;
                            case "Population \r\nFactor\r\n(For uses not under Cap 123i)":

                                // Only a positive override is written; a zero or missing factor
                                // leaves the cell empty.
                                if (areaObject.FirstOrDefault()?.Overriding_Occupancy_Factor > 0) //if there was a non-zero Overridden Occupancy Factor)
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.Overriding_Occupancy_Factor??0;
                                    
                                }


                                break;
                            case "Male to Female Ratio\r\n(For uses not under Cap 123i)":

                                if (!string.IsNullOrEmpty(areaObject.FirstOrDefault()?.SF_Overriding_Male_to_Female_Ratio))
                                {
                                    // Accepts one digit, a colon, then a whole or decimal number:
                                    // "1:1.5" matches, "10:1" does not. Non-matching text leaves
                                    // the cell empty.
                                    string malefemaleratio = @"^\d:([0-9]*[.])?[0-9]+$";
                                    if (Regex.IsMatch(areaObject.FirstOrDefault()?.SF_Overriding_Male_to_Female_Ratio, malefemaleratio))
                                    {
                                        //assuming that the male to female ratio is in m:f format
                                        wksheet.Cells[RowIndx + startRow + 1, col + startCol] = areaObject.FirstOrDefault()?.SF_Overriding_Male_to_Female_Ratio;
                                    }
                                }
                                break;
                            case "Non-Comformity check":
                                // A factor of -2 with no seats, no benches and no override count
                                // asks for seating; a factor of -1 with no override count asks for
                                // a person count. Seat and bench columns must come before this one
                                // for seatCounter to be filled.
                                if (factor == -2 && seatCounter == 0 && areaObject.FirstOrDefault().Overriding_Person_Count == 0)
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = "Need to add Seats or Benches";
                                }
                                else if (factor == -1 && areaObject.FirstOrDefault().Overriding_Person_Count == 0)
                                {
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    wksheet.Cells[RowIndx + startRow + 1, col + startCol] = "Need Overriding_Person_Count";

                                  
                                }
                                break;
                                

                        }

                        // Runs for every header, including ones no case matched, using the text
                        // the cell now shows.
                        string Readfilepro = wksheet.Cells[RowIndx + startRow + 1, col + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, Readfilepro, wksheet, col, RowIndx);

                        csvrowIndx++;
                    }



                    // Advances only after all columns of this group have been written.
                    RowIndx++; //go to next Space (or line in the table)

                    
                    // Overwrites each area's capacity with the group total, so any later code
                    // reading SFZoneCapacity on these shared objects sees the combined value.
                    areaObject.AsEnumerable().ToList().ForEach(f => f.SFZoneCapacity = TotalCapacity);
                }
            }
            catch (Exception ex)
            {
                // Rows already written stay on the sheet; the remaining groups are not processed.
                MessageBox.Show("gray table2 for Sanfit error: " + ex.ToString());
            }
        }
    }
}
