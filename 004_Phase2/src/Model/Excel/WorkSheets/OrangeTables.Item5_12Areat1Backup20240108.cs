/*
 * Fills one Excel table with per-premises balcony, utility platform and AC platform areas and
 * their GFA and SC exemptions, then writes the accountable and exempted shares back onto the area
 * objects. The method first writes the title and column names. It then groups the balcony/UP areas
 * by premises location, level name and premises ID, and subgroups each group by GFA concession.
 * For each subgroup it picks the AC platforms charged to it and, when a combined platform exists,
 * the partner areas of the other kind. It then walks HeaderNames in order, so each column can use
 * values stored by earlier columns. After each column it spreads the accountable and exempted GFA
 * over the subgroup, the partner areas and the AC platforms.
 */
using Autodesk.Revit.DB;
using Phase2.Model;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using tExcel = Microsoft.Office.Interop.Excel;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {


        /// <summary>
        /// Data rows start directly below startRow, one per concession subgroup, and columns run
        /// from startCol in HeaderNames order. Orangetable1 selects the capped exemption formulas;
        /// when it is false, whole areas are exempted once the size tests pass. Rooms and
        /// ACPlatforms are matched to each row by premises location, premises ID and level name.
        /// </summary>
        public static void Item5_12Areat1Backup20240108(ExcelSheetData ExcelData, tExcel.Worksheet wksheet, int startRow,
                        int startCol, string titleName, IEnumerable<AreaObject> BalUPAObjs,
                        IEnumerable<AreaObject> ACPlatforms, IEnumerable<AreaObject> Rooms, bool Orangetable1)
        {
            // An exception anywhere in the table, including from Excel interop, stops all
            // remaining rows and is shown in a message box instead of reaching the caller.
            try
            {
                //Create Title
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange,false);
                double TotalRows = 0;
                // i counts written data rows. It advances only after a row is filled, so skipped
                // subgroups leave no blank line.
                var i = 0;
                string Type = null;

                // Per-row working values passed between switch cases. Each is set by one column
                // and read by later ones, so the area and UFS columns must come before the max
                // exemption column, and that column before the accountable and exempted columns.
                double roomArea = 0;

                double providUP = 0;
                double UPAreaMin = 0;
                double providBalcony = 0;
                double sumBalcAreas = 0;
                double ACArea = 0;
                double ACAreaMax = 0;
                double totalExcluMaxArea = 0;
                double AllArea = 0;
                double sumAddtionalBonus5 = 0;
                double sumAddtionalBonus12 = 0;
                double sumAdditionalAC = 0;

                // Non-exempted GFA per category for the current row. It is set by the accountable
                // column and used to apportion GFA onto the individual area objects.
                double BalGFA = 0;
                double UPGFA = 0;
                double ACGFA = 0;

                // Compared by exact string equality with GFA_Concession_Definition. The
                // covered-underneath variants are handled like their plain counterparts and only
                // get a prefixed Type label.
                string BalConcession = "05 Balcony";
                string UnderBalConcession = "05 Covered area underneath Balcony";
                string UPConcession = "12 Utility platform";
                string UnderUPConcession = "12 Covered area underneath Utility Platform";
               
               // Exact Combined_AC_Platform values that tie an AC platform to a balcony, a utility
               // platform, or both.
               var InBalcony = "in Balcony";
               var InUP = "in Utility Platform";
               var InBalconyUP = "in combined Balcony and Utility Platform";

                // Used only at the end of each column pass, to decide which flag to set on the
                // charged AC platforms.
                Parameters.Parameters parameters = new Parameters.Parameters();
                //Loop to group Areas based on its level, premisesID, and GFA concession
                foreach (var ar in BalUPAObjs.GroupBy(g => new { g.PremiseLocation, g.LevelName, g.PremiseID }))
                {
                    // Splits one premises' areas by concession, so a balcony and a UP on the same
                    // floor become separate rows. GroupBy is deferred, so Count and ElementAt
                    // rerun the grouping on each pass. Groups come out in the order in which each
                    // concession first appears.
                    var balORupareas = ar.GroupBy(g => g.GFA_Concession_Definition);



                    for (int iii = 0; iii < balORupareas.Count(); iii++)
                    {
                        var d = balORupareas.ElementAt(iii);
                        // The first area of the subgroup supplies the location, premises ID and
                        // level for all lookups. A GroupBy group always has at least one element,
                        // so this is not null.
                        var balAreaObj = d.FirstOrDefault();
                        // Rooms of the same premises and level, summed later for the UFS column.
                        // Like the other Where queries here, it is re-evaluated each time it is
                        // enumerated.
                        var R = Rooms.Where(s => s.PremiseLocation == balAreaObj.PremiseLocation &&
                               s.PremiseID == balAreaObj.PremiseID && s.Level.Name == balAreaObj.Level.Name);
                        // Every accumulator is cleared per subgroup, so no figure from the
                        // previous row leaks into this row's cells or exemption tests.
                        roomArea = 0; providUP = 0; UPAreaMin = 0; providBalcony = 0;
                        sumBalcAreas = 0; ACArea = 0; ACAreaMax = 0; totalExcluMaxArea = 0;
                        AllArea = 0; BalGFA = 0; UPGFA = 0; ACGFA = 0; sumAddtionalBonus5 = 0; sumAddtionalBonus12 = 0; sumAdditionalAC = 0;
                        // AC platforms of the same premises and level that are placed in a
                        // balcony, a UP, or both. Platforms with any other Combined_AC_Platform
                        // value are ignored for every row.
                        var ACPl = ACPlatforms.Where(n => n.PremiseLocation == balAreaObj.PremiseLocation
                                  && n.Level.Name == balAreaObj.Level.Name && n.PremiseID == balAreaObj.PremiseID
                                  && (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP
                                  || n.Combined_AC_Platform == InBalcony));
                        // ACPlatformWithSharedBalcony receives the AC platforms charged to this
                        // row. ACPlatformWithSharedMultipleUites receives the partner areas of the
                        // opposite kind when a combined platform exists. Both stay null when the
                        // premises has no matching AC platform.
                        IEnumerable<AreaObject> ACPlatformWithSharedBalcony = null;
                        IEnumerable<AreaObject> ACPlatformWithSharedMultipleUites = null;
                        IEnumerable<AreaObject> BalUpObjs = null;
                        IEnumerable<AreaObject> ACFACBalMUArea = null;

                        var SMU = AreaObject.BalsorUPsSameMultiplex(d.AsEnumerable(),
                            BalUPAObjs, Rooms, true, ref BalUpObjs, ref ACFACBalMUArea);



                        // Combined platforms take precedence. If any exist, the row takes them,
                        // plus the partner areas of the opposite concession: balcony pairs with
                        // UP, and covered-under-balcony pairs with covered-under-UP. Otherwise the
                        // row takes only the platforms placed in its own kind. For example, a UP
                        // row with one 'in Utility Platform' platform and no combined one gets
                        // that platform and no partner set.
                        if (ACPl.Any())
                        {
                            if (balAreaObj.GFA_Concession_Definition == BalConcession)
                            {
                                ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACPlatformWithSharedBalcony != null && ACPlatformWithSharedBalcony.Count() > 0)
                                {
                                    ACPlatformWithSharedMultipleUites = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UPConcession
                                            && n.PremiseLocation == balAreaObj.PremiseLocation &&
                                         n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name);
                                }
                                else
                                {
                                    ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InBalcony);
                                }
                            }
                            else if (balAreaObj.GFA_Concession_Definition == UPConcession)
                            {
                                ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACPlatformWithSharedBalcony != null && ACPlatformWithSharedBalcony.Count() > 0)
                                {
                                    ACPlatformWithSharedMultipleUites = BalUPAObjs.Where(n => n.GFA_Concession_Definition == BalConcession
                                              && n.PremiseLocation == balAreaObj.PremiseLocation &&
                                             n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name);
                                }
                                else
                                {
                                    ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InUP);

                                }

                            }
                            else if (balAreaObj.GFA_Concession_Definition == UnderBalConcession)
                            {
                                ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACPlatformWithSharedBalcony != null && ACPlatformWithSharedBalcony.Count() > 0)
                                {


                                    ACPlatformWithSharedMultipleUites = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UnderUPConcession
                                     && n.PremiseLocation == balAreaObj.PremiseLocation &&
                                     n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name);
                                }
                                else
                                {
                                    ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InBalcony);

                                }
                            }
                            else if (balAreaObj.GFA_Concession_Definition == UnderUPConcession)
                            {
                                ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACPlatformWithSharedBalcony != null && ACPlatformWithSharedBalcony.Count() > 0)
                                {
                                    ACPlatformWithSharedMultipleUites = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UnderBalConcession
                                     && n.PremiseLocation == balAreaObj.PremiseLocation &&
                                     n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name);
                                }
                                else
                                {
                                    ACPlatformWithSharedBalcony = ACPl.Where(n => n.Combined_AC_Platform == InUP);

                                }
                            }
                            
                        }

                        // A UP subgroup is dropped when its premises has a combined AC platform
                        // and also a plain balcony. In that case the balcony row reports this UP
                        // area through its partner set, so the pair appears once.
                        if (balAreaObj.GFA_Concession_Definition == UPConcession &&
                           ACPlatforms.Any(n => n.PremiseLocation == balAreaObj.PremiseLocation
                                  && n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name
                                  && n.Combined_AC_Platform == InBalconyUP) &&
                              BalUPAObjs.Any(n => n.PremiseLocation == balAreaObj.PremiseLocation
                              && n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name && n.GFA_Concession_Definition == BalConcession))

                        {
                            continue;
                        }
                        else if(balAreaObj.GFA_Concession_Definition == UnderUPConcession &&
                           ACPlatforms.Any(n => n.PremiseLocation == balAreaObj.PremiseLocation
                                  && n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name
                                  && n.Combined_AC_Platform == InBalconyUP) &&
                              BalUPAObjs.Any(n => n.PremiseLocation == balAreaObj.PremiseLocation
                              && n.PremiseID == balAreaObj.PremiseID && n.Level.Name == balAreaObj.Level.Name && n.GFA_Concession_Definition == UnderBalConcession))

                        {
                            continue;
                        }
                        
                        
                        else
                        {
                            //Calculation per level per balcony, UP, 
                            //and each premise with same multiplex ID 
                            for (int m = 0; m < ExcelData.HeaderNames.Count; m++)
                            {
                                #region switch statement

                                // Each header selects a case by exact text. A header with no case
                                // writes nothing, but it is still formatted and aligned below. The
                                // cell row is i + startRow + 1 and the column is m + startCol.
                                switch (ExcelData.HeaderNames[m])
                                {
                                    case "Premises Location":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = balAreaObj.PremiseLocation;

                                        break;
                                    // Writes the balcony exemption as it stands when this header
                                    // is reached. It holds the reset 0 unless the max exemption
                                    // header came earlier in HeaderNames. The same value is stored
                                    // on the subgroup's first area.
                                    case "GFA & SC of Area Covered by Balcony Exempted" + "\r\n" + "(m²)":
                                    case "GFA & SC of Balcony Exempted" + "\r\n" + "(m²)":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = sumAddtionalBonus5;
                                        balAreaObj.BalExemptedArea = sumAddtionalBonus5;
                                        break;
                                    // Same as the balcony exemption column, but for the UP
                                    // exemption, which is stored as UPExemptedArea.
                                    case "GFA & SC of the Area Covered by UP Exempted" + "\r\n" + "(m²)":
                                    case "GFA & SC of UP Exemptd" + "\r\n" + "(m²)":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = sumAddtionalBonus12;
                                        balAreaObj.UPExemptedArea = sumAddtionalBonus12;
                                        break;
                                    case "Floor Level":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = balAreaObj.LevelName;

                                        break;
                                    case "Premises ID":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = balAreaObj.PremiseID;

                                        break;
                                    // The base label comes from the concession. An AC suffix is
                                    // added from the first charged platform, and
                                    // covered-underneath concessions get a prefix.
                                    case "Type":
                                        try
                                        {
                                            if (balAreaObj.GFA_Concession_Definition == "05 Balcony" ||
                                            balAreaObj.GFA_Concession_Definition == "05 Covered area underneath Balcony")
                                            {
                                                Type = "Balcony";
                                            }
                                            else
                                            {
                                                Type = "UP";
                                            }
                                            // Only the first charged platform decides the suffix.
                                            // Example: a covered-under-UP row charged with a
                                            // combined platform is labelled 'Covered area
                                            // underneath Balcony UP AC'.
                                            if (ACPlatformWithSharedBalcony != null && ACPlatformWithSharedBalcony.Count() > 0)
                                            {
                                                if (ACPlatformWithSharedBalcony.FirstOrDefault().Combined_AC_Platform == "in Balcony" && Type == "Balcony")
                                                {
                                                    Type = "Balcony AC";
                                                }
                                                else if (ACPlatformWithSharedBalcony.FirstOrDefault().Combined_AC_Platform == "in Utility Platform" && Type == "UP")
                                                {
                                                    Type = "UP AC";
                                                }
                                                else if (ACPlatformWithSharedBalcony.FirstOrDefault().Combined_AC_Platform == "in combined Balcony and Utility Platform")
                                                {
                                                    Type = "Balcony UP AC";
                                                }
                                            }
                                            
                                            if (balAreaObj.GFA_Concession_Definition.Contains("Covered area underneath"))
                                            {
                                                Type = "Covered area underneath " + Type;
                                            }
                                            wksheet.Cells[i + startRow + 1, m + startCol] = Type;

                                        }

                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }

                                        break;
                                    case "UFS of the residential unit (m²)":
                                    case "UFS of the Flat" + "\r\n" + "(m²)":
                                        // UFS is the total room area of the premises on this
                                        // level. It feeds the 2.5% term of the capped balcony
                                        // exemption.
                                        if (R != null)
                                        {
                                            wksheet.Cells[i + startRow + 1, m + startCol] = roomArea = R.Sum(e => e.RoomArea);
                                        }
                                        break;
                                    case "Area Covered by Balcony" + "\r\n" + "(m²)":
                                    case "Area of Balcony" + "\r\n" + "(m²)":
                                        double balconyArea = 0;

                                        // For balcony-type rows the column shows the subgroup's
                                        // total area.
                                        if (balAreaObj.GFA_Concession_Definition == BalConcession ||
                                            balAreaObj.GFA_Concession_Definition == UnderBalConcession)
                                        {
                                            balconyArea = d.Sum(s => s.RoomArea);
                                            // sumBalcAreas holds the smallest single balcony, not
                                            // a sum, because the minimum size test applies to each
                                            // balcony.
                                            sumBalcAreas = d.Min(n => n.RoomArea);
                                        }
                                        // For UP-type rows that have a partner set, the balcony
                                        // figures come from the partner balcony areas instead.
                                        if (ACPlatformWithSharedMultipleUites != null &&
                                            (balAreaObj.GFA_Concession_Definition == UPConcession ||
                                            balAreaObj.GFA_Concession_Definition == UnderUPConcession))
                                        {
                                            balconyArea = ACPlatformWithSharedMultipleUites.Sum(n => n.RoomArea);
                                            sumBalcAreas = ACPlatformWithSharedMultipleUites.Min(n => n.RoomArea);
                                        }

                                        wksheet.Cells[i + startRow + 1, m + startCol] = providBalcony = balconyArea;
                                        break;
                                    case "Area Covered by UP" + "\r\n" + "(m²)":
                                    case "Area of UP" + "\r\n" + "(m²)":
                                        double upArea = 0;
                                        if (balAreaObj.GFA_Concession_Definition == UPConcession ||
                                            balAreaObj.GFA_Concession_Definition == UnderUPConcession)
                                        {
                                            upArea = d.Sum(s => s.RoomArea);
                                            UPAreaMin = d.Min(n => n.RoomArea);
                                        }
                                        // A balcony row charged with a combined platform reports
                                        // the partner UP areas here. The combined row therefore
                                        // carries both the balcony and the UP area, and the UP row
                                        // itself was skipped.
                                        if (ACPlatformWithSharedMultipleUites != null &&
                                            (balAreaObj.GFA_Concession_Definition == BalConcession ||
                                            balAreaObj.GFA_Concession_Definition == UnderBalConcession))
                                        {
                                            upArea = ACPlatformWithSharedMultipleUites.Sum(n => n.RoomArea);
                                            UPAreaMin = ACPlatformWithSharedMultipleUites.Min(n => n.RoomArea);
                                        }

                                        wksheet.Cells[i + startRow + 1, m + startCol] = providUP = upArea;
                                        break;
                                    case "Area Covered by AC Platform" + "\r\n" + "(m²)":
                                    case "Area of AC Platform" + "\r\n" + "(m²)":
                                        // ACArea sums the charged platforms. ACAreaMax keeps the
                                        // largest single platform for the 0.8 m² test. With no
                                        // charged platforms both stay 0.
                                        if (ACPlatformWithSharedBalcony != null && ACPlatformWithSharedBalcony.Count() > 0)
                                        {
                                            wksheet.Cells[i + startRow + 1, m + startCol] = ACArea = ACPlatformWithSharedBalcony.Sum(n => n.RoomArea);
                                            ACAreaMax = ACPlatformWithSharedBalcony.Max(n => n.RoomArea);
                                        }
                                        else
                                        {
                                            wksheet.Cells[i + startRow + 1, m + startCol] = ACArea = 0;
                                        }

                                        break;
                                    case "Max. GFA & SC Exemption of the Area Covered by Balcony & UP" + "\r\n" + "(m²)":
                                    case "Max. GFA & SC Exemption for Balcony & UP" + "\r\n" + "(m²)":
                                        // Every exemption is withdrawn if any charged platform
                                        // exceeds 0.8 m², any balcony is under 2 m², or any UP is
                                        // under 1.5 m². A zero minimum means there are no such
                                        // areas and does not disqualify. With no balcony,
                                        // sumBalcAreas is 0 and the balcony exemption keeps its
                                        // reset 0.
                                        if (ACAreaMax > 0.8 || (sumBalcAreas > 0 && sumBalcAreas < 2) || (UPAreaMin > 0 && UPAreaMin < 1.5))
                                        {
                                            sumAddtionalBonus5 = 0;

                                        }
                                        else if (sumBalcAreas >= 2)
                                        {
                                            if (Orangetable1)
                                            {
                                                // The balcony exemption is 2.5% of UFS, at least 1
                                                // and at most 3, and never more than half the
                                                // balcony. Example: UFS 60 gives 1.5, which stays
                                                // between 1 and 3; balcony 4 gives half of 2, so the
                                                // result is 1.5.
                                                sumAddtionalBonus5 = Math.Min(Math.Min(Math.Max(1, 0.025 * roomArea), 3), providBalcony / 2);
                                            }
                                            else
                                            {
                                                sumAddtionalBonus5 = providBalcony;
                                            }
                                        }

                                        if (ACAreaMax > 0.8 || (sumBalcAreas > 0 && sumBalcAreas < 2) || (UPAreaMin > 0 && UPAreaMin < 1.5))
                                        {
                                            sumAddtionalBonus12 = 0;

                                        }
                                        else if (UPAreaMin >= 1.5)
                                        {
                                            // A qualifying UP gets a flat 0.75 in the capped
                                            // table, or its whole area otherwise.
                                            if (Orangetable1)
                                            {
                                                sumAddtionalBonus12 = 0.75;

                                            }
                                            else
                                            {
                                                sumAddtionalBonus12 = providUP;
                                            }
                                        }

                                        // Qualifying AC platforms are exempted in full. This
                                        // amount is not shown in this cell, but it reduces the
                                        // accountable total.
                                        if (ACAreaMax > 0.8 || (sumBalcAreas > 0 && sumBalcAreas < 2) || (UPAreaMin > 0 && UPAreaMin < 1.5))
                                        {
                                            sumAdditionalAC = 0;
                                        }
                                        else if (ACAreaMax <= 0.8)
                                        {
                                            sumAdditionalAC = ACArea;
                                        }


                                        // totalExcluMaxArea includes the AC exemption, while the
                                        // cell shows only balcony plus UP. Example: 1.5 + 0.75 +
                                        // 0.5 gives a total of 2.75, and the cell shows 2.25.
                                        totalExcluMaxArea = sumAddtionalBonus5 + sumAddtionalBonus12 + sumAdditionalAC;
                                        wksheet.Cells[i + startRow + 1, m + startCol] = sumAddtionalBonus5 + sumAddtionalBonus12;
                                        break;
                                    case "Accountable GFA & SC of the Area Covered by Balcony & UP & AC Platform" + "\r\n" + "(m²)":
                                    case "Accountable GFA & SC for Balcony & UP & AC Platform" + "\r\n" + "(m²)":
                                        // Example: balcony 4, UP 2 and AC 0.5, less 2.75 exempted,
                                        // gives 3.75. BalGFA is then 2.5, UPGFA 1.25 and ACGFA 0.
                                        wksheet.Cells[i + startRow + 1, m + startCol] = AllArea = providBalcony + providUP + ACArea - totalExcluMaxArea;
                                        BalGFA = providBalcony - sumAddtionalBonus5;
                                        UPGFA = providUP - sumAddtionalBonus12;
                                        ACGFA = ACArea - sumAdditionalAC;
                                        break;

                                    case "No. of Floor":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = balAreaObj.NoofStory;
                                        break;

                                    // Per-floor exemptions are multiplied by the number of floors.
                                    // Example: 1.5 over 10 floors gives 15.
                                    case "Total GFA & SC of Balcony Exempted" + "\r\n" + "(m²)":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = sumAddtionalBonus5 * balAreaObj.NoofStory;
                                        break;
                                    case "Total GFA & SC of UP Exempted" + "\r\n" + "(m²)":
                                        wksheet.Cells[i + startRow + 1, m + startCol] = sumAddtionalBonus12 * balAreaObj.NoofStory;
                                        break;

                                }

                                #endregion switch statement

                                // Formatting reads back the cell's displayed text, so it also runs
                                // for columns that no case wrote.
                                string newValue = wksheet.Cells[i + startRow + 1, m + startCol].Text;
                                TablesData.FormatCells(startRow, startCol, newValue, wksheet, m, i);

                                // The first four columns and the thirteenth column are centred;
                                // all other columns are right-aligned.
                                if (m <= 3 || m == 12)
                                {
                                    wksheet.Cells[i + startRow + 1, m + startCol].HorizontalAlignment
                                      = tExcel.XlHAlign.xlHAlignCenter;
                                }
                                else
                                {
                                    wksheet.Cells[i + startRow + 1, m + startCol].HorizontalAlignment
                                     = tExcel.XlHAlign.xlHAlignRight;

                                }

                                TotalRows += BalUPAObjs.Count();

                                //Assign GFA values again
                                double OtherTotalArea = 0;
                                // This block sits inside the column loop. It reruns after every
                                // column with the values gathered so far, and the pass after the
                                // last column leaves the final shares on the objects.
                                if (ACPlatformWithSharedMultipleUites != null)
                                {
                                    // The partner areas' total is the denominator for splitting
                                    // the partner category's GFA among them.
                                    OtherTotalArea = ACPlatformWithSharedMultipleUites.Sum(x => x.RoomArea);
                                }

                                if (balAreaObj.GFA_Concession_Definition == BalConcession ||
                                    balAreaObj.GFA_Concession_Definition == UnderBalConcession)
                                {
                                    // Each area takes its share of BalGFA by area, and the rest of
                                    // its area is exempted. Example: areas 3 and 1 with BalGFA 2.5
                                    // and a total of 4 get 1.875 and 0.625 accountable, leaving
                                    // 1.125 and 0.375 exempted.
                                    d.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * BalGFA / providBalcony);
                                    d.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);
                                    if (ACPlatformWithSharedMultipleUites != null)
                                    {
                                        // Partner UP areas split UPGFA and the UP exemption in
                                        // proportion to their own areas.
                                        ACPlatformWithSharedMultipleUites.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * UPGFA / OtherTotalArea);
                                        ACPlatformWithSharedMultipleUites.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAddtionalBonus12 / OtherTotalArea);
                                    }
                                }
                                else if (balAreaObj.GFA_Concession_Definition == UPConcession ||
                                    balAreaObj.GFA_Concession_Definition == UnderUPConcession)
                                {

                                    // Same split for UP-type rows, using UPGFA over the UP total.
                                    // Partner balcony areas share BalGFA and the balcony
                                    // exemption.
                                    d.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * UPGFA / providUP);
                                    d.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);
                                    if (ACPlatformWithSharedMultipleUites != null)
                                    {
                                        ACPlatformWithSharedMultipleUites.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * BalGFA / OtherTotalArea);
                                        ACPlatformWithSharedMultipleUites.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAddtionalBonus5 / OtherTotalArea);
                                    }

                                }

                                // Charged AC platforms split ACGFA and the AC exemption by area.
                                // Example: platforms of 0.3 and 0.2 with an exemption of 0.5 are
                                // exempted 0.3 and 0.2.
                                double CombinedACPlatformArea = 0;
                                if (ACPlatformWithSharedBalcony != null)
                                {
                                    CombinedACPlatformArea = ACPlatformWithSharedBalcony.Sum(n => n.RoomArea);
                                    ACPlatformWithSharedBalcony.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * ACGFA / CombinedACPlatformArea);
                                    ACPlatformWithSharedBalcony.ToList().ForEach(n => n.ExemptedGFAarea = (n.RoomArea * sumAdditionalAC) / CombinedACPlatformArea);

                                    // The flag set depends on whether the row's concession matches
                                    // the covered-underneath values or the plain values held by
                                    // parameters.
                                    if (balAreaObj.GFA_Concession_Definition == parameters.UnderBalConcessionValue ||
                                             balAreaObj.GFA_Concession_Definition == parameters.UnderUPConcessionValue)
                                    {
                                        ACPlatformWithSharedBalcony.ToList().ForEach(f => f.isAreaUnderCombinedACPlatform = true);
                                    }
                                    else if (balAreaObj.GFA_Concession_Definition == parameters.BalConcessionValue ||
                                             balAreaObj.GFA_Concession_Definition == parameters.UPConcessionValue)
                                    {
                                        ACPlatformWithSharedBalcony.ToList().ForEach(f => f.isCombinedACPlatform = true);
                                    }


                                }

                            }
                            // Reached only for rows that were written, so the next subgroup lands
                            // on the next worksheet row.
                            i++;
                        }


                    }

                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message);
            }

        }
    }
}
