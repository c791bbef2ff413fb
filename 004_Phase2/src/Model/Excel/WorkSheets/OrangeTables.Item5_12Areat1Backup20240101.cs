/*
 * Builds an orange-headed Excel table with one row per premise, floor and concession definition
 * for balconies and utility platforms. It also writes exempted and accountable areas back onto the
 * area objects. Areas are grouped by premise location, level and premise ID, then by concession
 * definition. Each group picks its matching air-conditioning platforms and, when a combined
 * platform exists, the partner balcony or UP areas. The header names are then written column by
 * column. Later columns read running totals that earlier ones set, so the header order decides the
 * results. After each column, the figures are shared out over the individual areas in proportion
 * to their size.
 */
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using Phase2.Model.Parameters;
using Phase2.Model.Report;

using System.Collections;





namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {


        /// <summary>
        /// Orangetable1 chooses between capped exemptions (true) and full exemption of the provided
        /// areas (false). Rooms supplies the flat room areas that set the balcony cap. Data rows
        /// start one row below startRow.
        /// </summary>
        public static void Item5_12Areat1Backup20240101(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet   wksheet, int startRow, int startCol, string titleName, IEnumerable<AreaObject> BalUPAObjs, IEnumerable<AreaObject> ACPlatforms, IEnumerable<AreaObject> Rooms, bool Orangetable1)
        {
            try
            {

                
                // The title and column names go on the sheet first, so each data row is written at
                // startRow + 1 + ii under the header.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);



                // ii counts the data rows actually written. It only advances for subgroups that
                // are not skipped, so a skipped subgroup leaves no blank row.
                int ii = 0;
                string t = null;
                // These totals live outside the column loop, so a value set in one column is still
                // there for later columns of the same row. They are reset for each subgroup
                // further down.
                double UnitFor = 0;
                double providUP = 0;
                double UP = 0;
                double providBalcony = 0;
                double p = 0;
                double ED = 0;
                double AcArea = 0;
                double bf = 0;
                double YF = 0;
                double sumAddtionalBonus5 = 0;
                double sumAddtionalBonus12 = 0;
                double sumAdditionalAC = 0;
                double BalGFA = 0;
                double UPGFA = 0;
                double ACGFA = 0;
                
               


                // Definitions and platform locations are matched to these strings with ordinal,
                // case-sensitive equality, so any other spelling falls through every branch.
                string BalConcession = "05 Balcony";  
                string UnderBalConcession = "05 Covered area underneath Balcony";
                string UPConcession = "12 Utility platform";
                string UnderUPConcession = "12 Covered area underneath Utility Platform";
                string InBalcony = "in Balcony";  
                string InUP = "in Utility Platform";
                string InBalconyUP = "in combined Balcony and Utility Platform";
                // These parameter values are read only when the AC platforms are flagged at the
                // end of each column pass.
                Parameters.Parameters pars = new Parameters.Parameters();



               // The anonymous-type key is equal only when all three properties match, so each
               // group holds the balcony and UP areas of one premise on one level.
               var groupedBalUPAObjs = from g in BalUPAObjs
                                       group g by new { g.PremiseLocation, g.LevelName, g.PremiseID };

               

                foreach (var item in groupedBalUPAObjs)
                {



                    // Within one premise and floor, each concession definition becomes its own
                    // subgroup and therefore its own candidate row.
                    IEnumerable<IGrouping<string, AreaObject>> rooms = from g in item
                                                                       group g by g.GFA_Concession_Definition;

                    // rooms is a deferred query, so Count() and ElementAt() enumerate it again on
                    // every pass. The groups keep the order in which their keys first appear.
                    for (int index = 0; index < rooms.Count(); index++)
                    {



                        IGrouping<string, AreaObject> es = rooms.ElementAt(index);


                        // The first area stands for the whole subgroup: it supplies the premise
                        // fields and the definition, and it receives the exempted-area values.
                        AreaObject NewArea = es.FirstOrDefault();

                        // The reset keeps totals from the previous row from leaking into this one.
                        UnitFor = 0;
                        providUP = 0;
                        UP = 0;
                        providBalcony = 0;
                        p = 0;
                        AcArea = 0;
                        ED = 0;
                        bf = 0;
                        YF = 0;
                        BalGFA = 0;
                        UPGFA = 0;
                        ACGFA = 0;
                        sumAddtionalBonus5 = 0;
                        sumAddtionalBonus12 = 0;
                        sumAdditionalAC = 0; 


                        // ACPlatforms List

                        IEnumerable<AreaObject> SpecificlistOfAC = ACPlatforms.Where(n => n.PremiseLocation == NewArea.PremiseLocation && n.Level.Name == NewArea.Level.Name && n.PremiseID == NewArea.PremiseID &&
                        (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP || n.Combined_AC_Platform == InBalcony));
                        



                        // This stays null when the premise has no AC platform in a balcony or UP.
                        // Most later checks treat null and empty the same way.
                        IEnumerable<AreaObject> listOfAC = null;


                        // This is only set when a combined platform ties this row to its partner
                        // definition, for example a balcony row to the UP areas.
                        IEnumerable<AreaObject> listOfBalUP = null;

                        // A combined platform wins over a single-type one. A balcony row whose
                        // premise has both an "in Balcony" and a combined platform uses only the
                        // combined one. Without a combined platform, the row falls back to
                        // platforms in its own type.
                        if (SpecificlistOfAC.Any())
                        {

                            if (NewArea.GFA_Concession_Definition == BalConcession)
                            {
                                listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InBalconyUP);

                                if (listOfAC != null && listOfAC.Count() > 0)
                                {

                                    // The partner UP areas come from the full BalUPAObjs on the
                                    // same premise and level. They feed the balcony row's UP
                                    // columns.
                                    listOfBalUP = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UPConcession && n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name);

                                }


                                else
                                {
                                    listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InBalcony);
                                }

                            }


                            else if (NewArea.GFA_Concession_Definition == UPConcession)

                            {
                                // This is the mirror of the balcony branch: a combined platform
                                // pulls in the balcony areas, and otherwise only "in Utility
                                // Platform" platforms count.
                                listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InBalconyUP);

                                if (listOfAC != null && listOfAC.Count() > 0)
                                {

                                    listOfBalUP = BalUPAObjs.Where(n => n.GFA_Concession_Definition == BalConcession && n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name);

                                }


                                else
                                {
                                    listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InUP);

                                }


                            }

                            else if (NewArea.GFA_Concession_Definition == UnderBalConcession)
                            {
                                // A covered area under a balcony pairs with the covered area under
                                // the UP in the same way the main balcony pairs with the main UP.
                                listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InBalconyUP);

                                if (listOfAC != null && listOfAC.Count() > 0)
                                {
                                    listOfBalUP = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UnderUPConcession && n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name);
                                }
                                else
                                {
                                    listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InBalcony);

                                }

                            }

                            else if (NewArea.GFA_Concession_Definition == UnderUPConcession )
                            {
                                listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (listOfAC != null && listOfAC.Count() > 0)
                                {
                                    listOfBalUP = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UnderBalConcession && n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name);
                                }
                                else
                                {
                                    listOfAC = SpecificlistOfAC.Where(n => n.Combined_AC_Platform == InUP);

                                }

                            }


                        }



                        // A UP row is dropped when its premise has a combined platform and a
                        // balcony. The balcony row already carries the UP areas through
                        // listOfBalUP, so the pair shows up once. The skip comes before any cell
                        // write or ii++, so these UP areas get their figures only from the balcony
                        // row's partner step.
                        if (NewArea.GFA_Concession_Definition == UPConcession && ACPlatforms.Any(n => n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name && n.Combined_AC_Platform == InBalconyUP) && BalUPAObjs.Any(n => n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name && n.GFA_Concession_Definition == BalConcession))
                        {
                            continue;
                        }
                        // The same one-row rule applies to the covered area under a UP when a
                        // covered area under a balcony exists.
                        if (NewArea.GFA_Concession_Definition == UnderUPConcession && ACPlatforms.Any(n => n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name && n.Combined_AC_Platform == InBalconyUP) && BalUPAObjs.Any(n => n.PremiseLocation == NewArea.PremiseLocation && n.PremiseID == NewArea.PremiseID && n.Level.Name == NewArea.Level.Name && n.GFA_Concession_Definition == UnderBalConcession))
                        {
                            continue;
                        }




                        // Header i is written to worksheet column startCol + i. The cases run in
                        // header order, which decides which totals are already filled in.
                        for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                        {


                            switch (ExcelData.HeaderNames[i])
                            {



                                case "Premises Location":
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = NewArea.PremiseLocation;
                                    break;
                                // This writes sumAddtionalBonus5 as it stands when the header is
                                // reached. It holds the computed exemption only if the Max.
                                // exemption column came earlier in HeaderNames. It is also stored
                                // on the representative area.
                                case "GFA & SC of Balcony Exempted\r\n(m²)":
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = sumAddtionalBonus5 ;
                                    NewArea.BalExemptedArea = sumAddtionalBonus5;

                                    break;
                                // This follows the same order rule as the balcony column, using
                                // the UP exemption total.
                                case "GFA & SC of UP Exemptd\r\n(m²)":
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = sumAddtionalBonus12; 
                                    NewArea.UPExemptedArea = sumAddtionalBonus12;

                                    break;
                                case "Floor Level":
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = NewArea.LevelName;
                                    break;
                                case "Premises ID":
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = NewArea.PremiseID;
                                    break;





                                case "Type":



                                    try
                                    {


                                        // "05 Balcony" and the covered area underneath a balcony
                                        // start as "Balcony"; every other definition starts as "UP".
                                        if (NewArea.GFA_Concession_Definition == BalConcession || NewArea.GFA_Concession_Definition == UnderBalConcession)
                                        {
                                            t = "Balcony";
                                        }
                                        else
                                        {
                                            t = "UP";
                                        }


                                        // Only the first platform in listOfAC refines the type. A
                                        // combined platform gives "Balcony UP AC" whatever the
                                        // base type was.
                                        if (listOfAC != null && listOfAC.Count() > 0)
                                        {
                                            if (listOfAC.FirstOrDefault().Combined_AC_Platform == "in Balcony" && t == "Balcony")
                                            {
                                                t = "Balcony AC";
                                            }
                                            else if (listOfAC.FirstOrDefault().Combined_AC_Platform == "in Utility Platform" && t == "UP")
                                            {
                                                t = "UP AC";
                                            }
                                             else if (listOfAC.FirstOrDefault().Combined_AC_Platform == "in combined Balcony and Utility Platform")
                                            {
                                                t = "Balcony UP AC";
                                            }


                                        }

                                        wksheet.Cells[ii + startRow + 1, i + startCol] = t ;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure here only shows a message. The loop goes on
                                        // with the next column, so this cell may be left
                                        // unwritten.
                                        MessageBox.Show(ex.Message);
                                        
                                    }
                                    break;


                                case "UFS of the Flat\r\n(m²)":

                                    // All rooms of the premise on that level count here, whatever
                                    // their definition. Sum over no rooms gives 0, and UnitFor
                                    // drives the balcony cap.
                                    IEnumerable<AreaObject> listOfRooms = Rooms.Where(s => s.PremiseLocation == NewArea.PremiseLocation && s.PremiseID == NewArea.PremiseID && s.Level.Name == NewArea.Level.Name);

                                    if (listOfRooms != null)
                                    {
                                        wksheet.Cells[ii + startRow + 1, i + startCol] = UnitFor = listOfRooms.Sum(e => e.RoomArea);
                                    }


                                    break;

                                // CASE: The GFA Concession Definition is Balcony
                                case "Area of Balcony\r\n(m²)":



                                    // The local starts at 0, so a row that is neither a balcony
                                    // nor paired with one writes 0 here.
                                    double providBalcony1 = 0;

                                    if (NewArea.GFA_Concession_Definition == BalConcession || NewArea.GFA_Concession_Definition == UnderBalConcession)
                                    {
                                        providBalcony1 = es.Sum(s => s.RoomArea);
                                        // p is the smallest single balcony piece. Any piece under
                                        // 2 turns off every exemption in the Max. column.
                                        p = es.Min(m => m.RoomArea);
                                        
                                    }



                                    if (listOfBalUP != null && (NewArea.GFA_Concession_Definition == UPConcession || NewArea.GFA_Concession_Definition == UnderUPConcession))
                                    {
                                        // A UP row paired through a combined platform takes its
                                        // balcony total and smallest piece from the partner list.
                                        providBalcony1 = listOfBalUP.Sum(n => n.RoomArea);
                                        p = listOfBalUP.Min(m => m.RoomArea);
                                       

                                    }

                                    wksheet.Cells[ii + startRow + 1, i + startCol] =    providBalcony = providBalcony1 ;

                                    break;


                                // CASE: The GFA Concession Definition is a Utility Platform
                                case "Area of UP\r\n(m²)":


                                    double providUP1 = 0;


                                    if (NewArea.GFA_Concession_Definition == UPConcession || NewArea.GFA_Concession_Definition == UnderUPConcession)
                                    {
                                        providUP1 = es.Sum(s => s.RoomArea);
                                        // UP is the smallest single utility platform piece. A
                                        // piece under 1.5 turns off all exemptions.
                                        UP = es.Min(m => m.RoomArea);
                                        
                                    }

                                    if (listOfBalUP != null && (NewArea.GFA_Concession_Definition == BalConcession || NewArea.GFA_Concession_Definition == UnderBalConcession))
                                    {

                                        // A balcony row paired through a combined platform takes
                                        // its UP figures from the partner UP areas.
                                        providUP1 = listOfBalUP.Sum(n => n.RoomArea);
                                        UP = listOfBalUP.Min(m => m.RoomArea);
                                       


                                    }

                                    wksheet.Cells[ii + startRow + 1, i + startCol] = providUP = providUP1;

                                    break;


                                case "Area of AC Platform\r\n(m²)":
                                    // ED is the largest single AC platform and is set only here.
                                    // Without platforms it stays 0, which never disqualifies.
                                    if (listOfAC != null && listOfAC.Count() > 0)
                                    {
                                        wksheet.Cells[ii + startRow + 1, i + startCol] = AcArea = listOfAC.Sum(m => m.RoomArea);
                                        ED = listOfAC.Max(m => m.RoomArea);
                                    }
                                    else
                                    {
                                        wksheet.Cells[ii + startRow + 1, i + startCol] = AcArea = 0;
                                    }
                                    break;










                                case "Max. GFA & SC Exemption for Balcony & UP\r\n(m²)":


                                    // The same test guards all three exemptions: any one condition
                                    // zeroes each bonus. A p or UP of 0, meaning no such area,
                                    // does not disqualify.
                                    if (ED > 0.8 || (p > 0 && p < 2) || (UP > 0 && UP < 1.5))
                                    {
                                        sumAddtionalBonus5 = 0;
                                    }


                                    else if (p >= 2)
                                    {
                                        // The p >= 2 branch handles balconies. With no balcony (p
                                        // == 0), sumAddtionalBonus5 keeps its reset value of 0.
                                        if (Orangetable1 == true)
                                        {
                                            // The cap is 2.5% of the flat's UFS, kept between 1
                                            // and 3, and never more than half the balcony. For
                                            // example, UFS 60 gives 1.5, and a 4 m² balcony allows
                                            // up to 2, so the result is 1.5.
                                            sumAddtionalBonus5 = Math.Min(Math.Min(Math.Max(1, 0.025 * UnitFor), 3), providBalcony / 2);
                                        }
                                        else
                                        {

                                            // Outside orange table 1, the whole provided balcony
                                            // area is exempted.
                                            sumAddtionalBonus5 = providBalcony;

                                        }


                                    }


                                    if (ED > 0.8 || (p > 0 && p < 2) || (UP > 0 && UP < 1.5))
                                    {
                                        sumAddtionalBonus12 = 0;
                                    }

                                    else if (UP >= 1.5)
                                    {


                                        if (Orangetable1 == true)
                                        {
                                            // Orange table 1 gives a fixed 0.75 for a qualifying
                                            // UP, however large the UP is.
                                            sumAddtionalBonus12 = 0.75;
                                        }
                                        else
                                        {

                                            // Outside orange table 1, the whole provided UP area
                                            // is exempted.
                                            sumAddtionalBonus12 = providUP;


                                        }

                                    
                                    }


                                    if (ED > 0.8 || (p > 0 && p < 2) || (UP > 0 && UP < 1.5))
                                    {
                                        sumAdditionalAC = 0;
                                    }

                                    else if (ED <= 0.8)
                                    {
                                        // Reaching this branch already means ED is at most 0.8, so
                                        // the AC area is exempted in full whenever nothing
                                        // disqualifies the row.
                                        sumAdditionalAC = AcArea;
                                    }

                                    // bf includes the AC exemption, but the written cell shows
                                    // only the balcony and UP exemptions.
                                    bf = sumAddtionalBonus5 + sumAddtionalBonus12 + sumAdditionalAC;


                                    wksheet.Cells[ii + startRow + 1, i + startCol] = sumAddtionalBonus5 + sumAddtionalBonus12;
                                    break;

                                case "Accountable GFA & SC for Balcony & UP & AC Platform\r\n(m²)":
                                    // For example, balcony 4, UP 1.6 and AC 0.6 with exemptions
                                    // 1.5, 0.75 and 0.6 give bf 2.85 and YF 6.2 − 2.85 = 3.35.
                                    YF = (providBalcony + providUP) + AcArea - bf;

                                    // These per-type accountable amounts, here 2.5, 0.85 and 0,
                                    // are the shares spread over the individual areas below.
                                    BalGFA = providBalcony - sumAddtionalBonus5;
                                    UPGFA = providUP - sumAddtionalBonus12;
                                    ACGFA = AcArea - sumAdditionalAC;

                                    wksheet.Cells[ii + startRow + 1, i + startCol] = YF;
                                    break;


                                case "No. of Floor":
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = NewArea.NoofStory;
                                    break;
                                case "Total GFA & SC of Balcony Exempted\r\n(m²)":
                                    // The per-floor exemption is multiplied by the representative
                                    // area's NoofStory to give the total for all floors.
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = sumAddtionalBonus5 * NewArea.NoofStory;
                                    break;
                                case "Total GFA & SC of UP Exempted\r\n(m²)":
                                    wksheet.Cells[ii + startRow + 1, i + startCol] = sumAddtionalBonus12 * NewArea.NoofStory;
                                    break;



                            }

                            // The displayed text is read back so FormatCells can format the cell
                            // by what it shows.
                            string cellvalue = wksheet.Cells[ii + startRow + 1, i + startCol].Text;

                            TablesData.FormatCells(startRow, startCol, cellvalue, wksheet, i, ii);

                            // Column positions 0 to 3 and 12 are centred and all others are
                            // right-aligned, so this depends on the header order.
                            if (i <= 3 || i == 12)
                            {
                                wksheet.Cells[(ii + startRow + 1), (i + startCol)].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            }
                            else
                            {
                                wksheet.Cells[(ii + startRow + 1), (i + startCol)].HorizontalAlignment = XlHAlign.xlHAlignRight;
                            }




                            // Combine Values

                            double OtherTotalArea = 0;

                            // OtherTotalArea, the partner areas' total, is the divisor for sharing
                            // the partner type's figures.
                            if (listOfBalUP != null )
                            {
                                 OtherTotalArea = listOfBalUP.Sum(x => x.RoomArea);  
                            }


                            // This runs after every column, so the values left on the areas come
                            // from the totals after the last header. The divisions are on doubles:
                            // a zero total gives NaN or Infinity rather than an exception.
                            if (NewArea.GFA_Concession_Definition == BalConcession || NewArea.GFA_Concession_Definition == UnderBalConcession) //05 Balcony, 05 "Covered area underneath Balcony"
                            {

                                // Each piece takes accountable area in proportion to its size. For
                                // pieces of 3 and 1 with providBalcony 4 and BalGFA 2.5, they get
                                // 1.875 and 0.625, and their exempted areas are 1.125 and 0.375.
                                es.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * BalGFA / providBalcony);
                                es.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);




                                if (listOfBalUP != null)
                                {
                                    // The partner UP pieces share UPGFA and sumAddtionalBonus12 in
                                    // proportion to their area.
                                    listOfBalUP.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * UPGFA / OtherTotalArea);
                                    listOfBalUP.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAddtionalBonus12 / OtherTotalArea);
                                }


                            }
                            else if (NewArea.GFA_Concession_Definition == UPConcession || NewArea.GFA_Concession_Definition == UnderUPConcession) // 12 UP, 12 "Covered area underneath UP"

                            {
                                // UP pieces share UPGFA over providUP, and each piece's exempted
                                // area is its remainder.
                                es.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * UPGFA / providUP);
                                es.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);



                                if (listOfBalUP != null)
                                {
                                    // The partner balcony pieces share BalGFA and
                                    // sumAddtionalBonus5 over the partner total.
                                    listOfBalUP.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * BalGFA / OtherTotalArea);
                                    listOfBalUP.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAddtionalBonus5 / OtherTotalArea);
                                }
                            }

                            double CombinedACPlatformArea = 0;

                            if (listOfAC != null)
                            {
                                CombinedACPlatformArea = listOfAC.Sum(n => n.RoomArea); // Calculate the Total Up Balcony AC Platform Areas


                                // The AC pieces share ACGFA and the AC exemption in proportion to
                                // their area.
                                listOfAC.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * ACGFA / CombinedACPlatformArea);
                                listOfAC.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAdditionalAC / CombinedACPlatformArea);

                                // Platforms found for a covered-underneath row are marked as under
                                // a combined platform. Those found for a main balcony or UP row
                                // are marked as the combined platform itself.
                                if (NewArea.GFA_Concession_Definition == pars.UnderBalConcessionValue || NewArea.GFA_Concession_Definition == pars.UnderUPConcessionValue)
                                {
                                    listOfAC.ToList().ForEach(f => f.isAreaUnderCombinedACPlatform = true);
                                }
                                else if (NewArea.GFA_Concession_Definition == pars.BalConcessionValue || NewArea.GFA_Concession_Definition == pars.UPConcessionValue)
                                {
                                    listOfAC.ToList().ForEach(f => f.isCombinedACPlatform = true);

                                }

                            }

                        }

                        // ii advances only after a subgroup has been written, so the next row goes
                        // directly below it.
                        ii++;


                    }




                }








            }

            catch (Exception ex)
            {
                // Any exception stops the rest of the table. Rows already written stay on the
                // sheet.
                MessageBox.Show(ex.Message);
            }



            
        }







    }

   

}
