/*
 * Writes one Excel table of balcony, utility platform (UP) and AC platform areas, one row per area
 * object, and works out their GFA and SC exemptions. For each balcony or UP object it finds the AC
 * platforms on the same premises, location and level. When a combined platform serves both, it
 * pairs the balcony with its UP and skips the UP's own row. Each header name picks the value for
 * its column, and later columns read figures set by earlier columns of the same row, so header
 * order matters. After each cell it formats the cell and writes accountable and exempted GFA back
 * onto the area objects, splitting shared figures by room area.
 */
using Phase2.Model.Excel;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class OrangeTables
    {
        public static void Item5_12Areat1Backup20231230(ExcelSheetData ExcelData, Excel.Worksheet wksheet, int startRow, int startCol, string titleName, IEnumerable<AreaObject> BalUPAObjs, IEnumerable<AreaObject> ACPlatforms, IEnumerable<AreaObject> Rooms, bool Orangetable1)
        {
            #region  Table 5 - 12
            // Any exception not caught by the inner handler shows a message box and abandons all
            // remaining rows; rows already written stay on the sheet.
            try
            {
                // The title and column headers are written first; data rows go below, at startRow
                // + 1 + cnt.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                // These values are shared between the switch cases of one row: size columns fill
                // them in and the exemption and total columns read them. So a column only sees
                // what the columns before it in HeaderNames have set.
                double sumAreanew = 0;
                int cnt = 0;
                string strAccType = null;
                double tatolRoomAreaofFlat = 0;
                double TotalubArea = 0;
                double sumAddtionalBonus = 0;
                double sumAddtionalBonus5 = 0;
                double sumAddtionalBonus12 = 0;
                double sumAdditionalAC = 0;
                double BalArea = 0;
                double UPArea = 0;
                double ACPlatformArea = 0;
                double BalGFA = 0;
                double UPGFA = 0;
                double ACGFA = 0;

                string BalConcession = @"05 Balcony";
                string UnderBalConcession = @"05 Covered area underneath Balcony";
                string UPConcession = @"12 Utility platform";
                string UnderUPConcession = @"12 Covered area underneath Utility Platform";
                string InBalcony = @"in Balcony";
                string InUP = @"in Utility Platform";
                string InBalconyUP = @"in combined Balcony and Utility Platform";
                // Supplies the concession values compared near the end of the row, where AC
                // platforms are flagged.
                Parameters.Parameters parameters = new Parameters.Parameters();

                foreach (var areaObject in BalUPAObjs)
                {
                    // Reset for every object so that no figure from the previous row leaks into
                    // this row's columns. If a column is reached before the case that sets its
                    // value, it shows zero.
                    TotalubArea = 0;
                    ACPlatformArea = 0;
                    tatolRoomAreaofFlat = 0;
                    BalArea = 0;
                    UPArea = 0;
                    BalGFA = 0;
                    UPGFA = 0;
                    ACGFA = 0;
                    sumAddtionalBonus = 0;
                    sumAddtionalBonus5 = 0;
                    sumAddtionalBonus12 = 0;
                    sumAdditionalAC = 0; 

                    // Candidate AC platforms must match on location, level name and premises ID,
                    // and be tagged as sitting in a balcony, in a UP, or in both.
                    IEnumerable<AreaObject> testCombinedObjs = ACPlatforms.Where(n => n.PremiseLocation == areaObject.PremiseLocation && n.Level.Name == areaObject.Level.Name && n.PremiseID == areaObject.PremiseID && (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP || n.Combined_AC_Platform == InBalcony));
                    // Both stay null when no candidate platform exists or the concession is none
                    // of the four handled kinds. Every later use checks for null before reading
                    // them.
                    IEnumerable<AreaObject> UBCombinedobjs = null;
                    IEnumerable<AreaObject> OtherUBobjs = null;
                    if (testCombinedObjs.Any())
                    {
                        // Combined platforms are preferred. If any exist, the partner set is the
                        // UP objects on the same premises and level, whose area is folded into
                        // this balcony row. Otherwise only platforms "in Balcony" are attached and
                        // there is no partner.
                        if (areaObject.GFA_Concession_Definition == BalConcession)
                        {
                            UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (UBCombinedobjs != null && UBCombinedobjs.Count() > 0)
                            {
                                OtherUBobjs = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UPConcession && n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name);
                            }
                            else
                            {
                                UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InBalcony);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UPConcession)
                        {
                            UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (UBCombinedobjs != null && UBCombinedobjs.Count() > 0)
                            {
                                OtherUBobjs = BalUPAObjs.Where(n => n.GFA_Concession_Definition == BalConcession && n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name);
                            }
                            else
                            {
                                UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InUP);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UnderBalConcession)
                        {
                            UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (UBCombinedobjs != null && UBCombinedobjs.Count() > 0)
                            {
                                OtherUBobjs = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UnderUPConcession && n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name);
                            }
                            else
                            {
                                UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InBalcony);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UnderUPConcession)
                        {
                            UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (UBCombinedobjs != null && UBCombinedobjs.Count() > 0)
                            {
                                OtherUBobjs = BalUPAObjs.Where(n => n.GFA_Concession_Definition == UnderBalConcession && n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name);
                            }
                            else
                            {
                                UBCombinedobjs = testCombinedObjs.Where(n => n.Combined_AC_Platform == InUP);
                            }
                        }
                    }
                    // A UP row is dropped when a combined platform exists and a balcony object
                    // shares its premises and level. That balcony row already reports the UP area
                    // through its partner set, so the pair is not counted twice. The next branch
                    // does the same for the underneath kinds.
                    if (areaObject.GFA_Concession_Definition == UPConcession && ACPlatforms.Any(n => n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name && n.Combined_AC_Platform == InBalconyUP) && BalUPAObjs.Any(n => n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name && n.GFA_Concession_Definition == BalConcession))
                    {
                        continue;
                    }
                    else if (areaObject.GFA_Concession_Definition == UnderUPConcession && ACPlatforms.Any(n => n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name && n.Combined_AC_Platform == InBalconyUP) && BalUPAObjs.Any(n => n.PremiseLocation == areaObject.PremiseLocation && n.PremiseID == areaObject.PremiseID && n.Level.Name == areaObject.Level.Name && n.GFA_Concession_Definition == UnderBalConcession))
                    {
                        continue;
                    }
                    // Walks the header names in order; the column index l also offsets the target
                    // cell from startCol.
                    for (int l = 0; l < ExcelData.HeaderNames.Count; l++)
                    {
                        switch (ExcelData.HeaderNames[l])
                        {
                            case "Premises Location":
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = areaObject.PremiseLocation;
                                break;
                            case "GFA & SC of Balcony Exempted\r\n(m²)":
                                // Writes the balcony exemption as it stands at this point; it
                                // becomes non-zero only after the "Max. GFA" column of this row
                                // has run. The same value is kept on the object as
                                // BalExemptedArea.
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = sumAddtionalBonus5;
                                areaObject.BalExemptedArea = sumAddtionalBonus5;
                                break;
                            case "GFA & SC of UP Exemptd\r\n(m²)":                             
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = sumAddtionalBonus12;
                                areaObject.UPExemptedArea = sumAddtionalBonus12;
                                break;
                            case "Floor Level":
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = areaObject.LevelName;
                                break;
                            case "Premises ID":
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = areaObject.PremiseID;
                                break;
                            case "Type":
                                try
                                {
                                    // The base type is "Balcony" for both balcony kinds and "UP"
                                    // for everything else. When platforms are attached, only the
                                    // first one's tag decides the AC suffix. A combined tag always
                                    // gives "Balcony UP AC".
                                    if (areaObject.GFA_Concession_Definition == BalConcession || areaObject.GFA_Concession_Definition == UnderBalConcession)
                                    {
                                        strAccType = "Balcony";
                                    }
                                    else
                                    {
                                        strAccType = "UP";
                                    }                              
                                    if (UBCombinedobjs != null && UBCombinedobjs.Count() > 0)    // Balcony AC & UP AC
                                    {                                       
                                        if (UBCombinedobjs.FirstOrDefault().Combined_AC_Platform == @"in Balcony" && strAccType == "Balcony")
                                        {
                                            strAccType = "Balcony AC";
                                        }
                                        else if (UBCombinedobjs.FirstOrDefault().Combined_AC_Platform == @"in Utility Platform" && strAccType == "UP")
                                        {
                                            strAccType = "UP AC";
                                        }
                                        else if (UBCombinedobjs.FirstOrDefault().Combined_AC_Platform == @"in combined Balcony and Utility Platform")
                                        {
                                            strAccType = "Balcony UP AC";
                                        }
                                    }
                                    wksheet.Cells[cnt + startRow + 1, l + startCol] = strAccType;
                                }
                                catch (Exception ex)
                                {
                                    // A failure here is reported and the loop moves on to the next
                                    // column, leaving the cell as it was.
                                    MessageBox.Show(ex.Message);
                                }
                                break;
                            case "UFS of the Flat\r\n(m²)":
                                // The flat's floor space is the sum of room areas on the same
                                // premises, location and level. It is kept in tatolRoomAreaofFlat
                                // for the balcony exemption cap.
                                IEnumerable<AreaObject> tatolRoomArea = Rooms.Where(s => s.PremiseLocation == areaObject.PremiseLocation && s.PremiseID == areaObject.PremiseID && s.Level.Name == areaObject.Level.Name);
                                if (tatolRoomArea != null)
                                {
                                    wksheet.Cells[cnt + startRow + 1, l + startCol] = tatolRoomAreaofFlat = tatolRoomArea.Sum(e => e.RoomArea);
                                }
                                break;
                            case "Area of Balcony\r\n(m²)":
                                double BalArea2 = 0.00;
                                // A balcony row shows its own area. A UP row with a partner set
                                // shows the partners' summed area, so a paired row reports both
                                // sides.
                                if (areaObject.GFA_Concession_Definition == BalConcession || areaObject.GFA_Concession_Definition == UnderBalConcession)
                                {
                                    BalArea2 = areaObject.RoomArea;
                                }
                                if (OtherUBobjs != null && (areaObject.GFA_Concession_Definition == UPConcession || areaObject.GFA_Concession_Definition == UnderUPConcession))
                                {
                                    BalArea2 = OtherUBobjs.Sum(n => n.RoomArea);
                                }
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = BalArea = BalArea2;
                                break;
                            case "Area of UP\r\n(m²)":
                                double UPArea2 = 0.00;
                                // Mirror of the balcony column: a UP row shows its own area, and a
                                // paired balcony row shows its UP partners' total.
                                if (areaObject.GFA_Concession_Definition == UPConcession || areaObject.GFA_Concession_Definition == UnderUPConcession)
                                {
                                    UPArea2 = areaObject.RoomArea;
                                }
                                if (OtherUBobjs != null && (areaObject.GFA_Concession_Definition == BalConcession || areaObject.GFA_Concession_Definition == UnderBalConcession))
                                {
                                    UPArea2 = OtherUBobjs.Sum(n => n.RoomArea);
                                }
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = UPArea =UPArea2;
                                break;
                            case "Area of AC Platform\r\n(m²)":
                                // Uses the largest attached platform's area, not their sum. Zero
                                // when no platform is attached.
                                if (UBCombinedobjs != null && UBCombinedobjs.Count() > 0)
                                {
                                    wksheet.Cells[cnt + startRow + 1, l + startCol] = ACPlatformArea = UBCombinedobjs.Max(m => m.RoomArea);
                                }
                                else
                                {
                                    wksheet.Cells[cnt + startRow + 1, l + startCol] = ACPlatformArea = 0.00;

                                }
                                break;
                            case "Max. GFA & SC Exemption for Balcony & UP\r\n(m²)":
                                // All three exemptions are zero if the AC platform exceeds 0.8 m²,
                                // or if a balcony is present but under 2 m², or a UP is present
                                // but under 1.5 m². An area of 0 counts as absent and does not
                                // trigger this rule.
                                if (ACPlatformArea > 0.8 || ( (BalArea > 0 && BalArea < 2) || (UPArea > 0 && UPArea < 1.5) ))
                                {
                                    sumAddtionalBonus5 = 0.0;
                                }
                                else if (BalArea >= 2.0)
                                {
                                    if (Orangetable1)
                                    {
                                        // The balcony exemption is 2.5% of the flat's floor space,
                                        // clamped to 1–3 m², and never more than half the balcony.
                                        // Example: a flat of 80 m² with a 3 m² balcony gives
                                        // max(1, 2.0) = 2.0, then min(2.0, 3) = 2.0, then min(2.0,
                                        // 1.5) = 1.5.
                                        sumAddtionalBonus5 = Math.Min(Math.Min(Math.Max(1.0, 0.025 * tatolRoomAreaofFlat), 3.0), BalArea / 2.0);
                                    }
                                    else
                                    {
                                        // When Orangetable1 is false the whole balcony area is
                                        // exempted.
                                        sumAddtionalBonus5 = BalArea;
                                    }

                                }

                                if (ACPlatformArea > 0.8 || (BalArea > 0 && BalArea < 2) || (UPArea > 0 && UPArea < 1.5) )
                                {
                                    sumAddtionalBonus12 = 0.0;
                                }
                                else if (UPArea >= 1.5)
                                {
                                    if (Orangetable1)
                                    {
                                        // The UP exemption is a flat 0.75 m² under Orangetable1,
                                        // otherwise the whole UP area. A UP under 1.5 m² never
                                        // reaches this point with a non-zero area.
                                        sumAddtionalBonus12 = 0.75;
                                    }
                                    else
                                    {
                                        sumAddtionalBonus12 = UPArea;
                                    }

                                }

                                if (ACPlatformArea > 0.8 || (BalArea > 0 && BalArea < 2) || (UPArea > 0 && UPArea < 1.5))
                                {
                                    sumAdditionalAC = 0.0;
                                }
                                else if (ACPlatformArea <= 0.8)
                                {

                                    // When not disqualified, the whole AC platform area (at most
                                    // 0.8 m²) is exempted.
                                    sumAdditionalAC = ACPlatformArea;
                                }



                                // Continuing the example with UP 0 and an AC platform of 0.5 m²:
                                // 1.5 + 0 + 0.5 = 2.0 m² exempted.
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = sumAddtionalBonus = sumAddtionalBonus5 + sumAddtionalBonus12 + sumAdditionalAC;
                                // These remainders are the accountable parts of each component,
                                // later split across the partner objects and platforms.
                                BalGFA = BalArea - sumAddtionalBonus5;
                                UPGFA = UPArea - sumAddtionalBonus12;
                                ACGFA = ACPlatformArea - sumAdditionalAC;
                                break;
                            case "Accountable GFA & SC for Balcony & UP & AC Platform\r\n(m²)":

                                // Total area minus all exemptions; for the example, 3 + 0 + 0.5 −
                                // 2.0 = 1.5 m².
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = TotalubArea = BalArea + UPArea + ACPlatformArea - sumAddtionalBonus;
                                break;

                            case "No. of Floor":
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = areaObject.NoofStory;
                                break;
                            case "Total GFA & SC of Balcony Exempted\r\n(m²)":

                                // Per-floor exemption times the number of floors, e.g. 1.5 m² over
                                // 10 floors gives 15 m².
                                wksheet.Cells[cnt + startRow + 1, l + startCol] = (sumAddtionalBonus5 * areaObject.NoofStory);
                                break;
                            case "Total GFA & SC of UP Exempted\r\n(m²)":

                                wksheet.Cells[cnt + startRow + 1, l + startCol] = (sumAddtionalBonus12 * areaObject.NoofStory);
                                break;
                        }

                        // Formatting receives the cell's displayed text, so it sees the value just
                        // written, or the existing text if no case matched this header.
                        TablesData.FormatCells(startRow, startCol, (wksheet.Cells[cnt + startRow + 1, l + startCol] as Excel.Range).Text.ToString(), wksheet, l, cnt);

                        // Column indexes above 3, except 12, are right-aligned as figures; the
                        // first four and column 12 are centred.
                        if (l > 3 && l != 12)
                        {
                            (wksheet.Cells[cnt + startRow + 1, l + startCol] as Excel.Range).HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                        }
                        else
                        {
                            (wksheet.Cells[cnt + startRow + 1, l + startCol] as Excel.Range).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        }
                        sumAreanew = sumAreanew + BalUPAObjs.Count();
                        double OtherTotalArea = 0.00;
                        // This block runs after every column, not once per row. The values left
                        // after the last column are the ones that stick.
                        if (OtherUBobjs != null)
                        {
                            OtherTotalArea = OtherUBobjs.Sum(x => x.RoomArea);
                        }
                        // A balcony row keeps the balcony figures. Its UP partners share the UP
                        // remainder and exemption in proportion to room area: partners of 1.0 and
                        // 2.0 m² with UPGFA 0.9 get 0.3 and 0.6.
                        if (areaObject.GFA_Concession_Definition == BalConcession || areaObject.GFA_Concession_Definition == UnderBalConcession)
                        {
                            areaObject.AccountableGFA = BalGFA;
                            areaObject.ExemptedGFAarea = sumAddtionalBonus5;
                            if (OtherUBobjs != null)
                            {
                                OtherUBobjs.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * UPGFA / OtherTotalArea);
                                OtherUBobjs.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAddtionalBonus12 / OtherTotalArea);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UPConcession || areaObject.GFA_Concession_Definition == UnderUPConcession)
                        {
                            areaObject.AccountableGFA = UPGFA;
                            areaObject.ExemptedGFAarea = sumAddtionalBonus12;
                            if (OtherUBobjs != null)
                            {
                                OtherUBobjs.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * BalGFA / OtherTotalArea);
                                OtherUBobjs.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAddtionalBonus5 / OtherTotalArea);
                            }
                        }
                        double CombinedACPlatformArea = 0.00;
                        if (UBCombinedobjs != null)
                        {
                            // Platform shares are taken against the summed area of the attached
                            // platforms, while the table column showed only the largest one.
                            CombinedACPlatformArea = UBCombinedobjs.Sum(n => n.RoomArea);
                            UBCombinedobjs.ToList().ForEach(n => n.AccountableGFA = n.RoomArea * ACGFA / CombinedACPlatformArea);
                            UBCombinedobjs.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea * sumAdditionalAC / CombinedACPlatformArea);
                            // Platforms attached to an underneath kind are flagged as lying under
                            // a combined platform; those attached to a plain balcony or UP are
                            // flagged as combined platforms.
                            if (areaObject.GFA_Concession_Definition == parameters.UnderBalConcessionValue || areaObject.GFA_Concession_Definition == parameters.UnderUPConcessionValue)
                            {
                                UBCombinedobjs.ToList().ForEach(f => f.isAreaUnderCombinedACPlatform = true);
                            }
                            else if (areaObject.GFA_Concession_Definition == parameters.BalConcessionValue || areaObject.GFA_Concession_Definition == parameters.UPConcessionValue)
                            {
                                UBCombinedobjs.ToList().ForEach(f => f.isCombinedACPlatform = true);
                            }
                        }
                    }
                    // Skipped objects leave no gap, because only written rows advance the row
                    // counter.
                    cnt++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


            #endregion
        }
    }
}
