/*
 * Builds one orange concession table in an Excel worksheet: a title and header row, then one row
 * per balcony or utility-platform (UP) area. Each row shows the unit's UFS, the areas of balcony,
 * UP and any AC platform over it, and the exempted and accountable GFA. Areas are matched to their
 * AC platforms, and for a combined platform to a partner balcony or UP, by premises location,
 * premises ID and level name. Columns are filled in header order, and later columns read totals
 * left by earlier ones. The resulting figures are written back onto the row's area, its partner
 * areas and its AC platforms in proportion to their RoomArea.
 */
using Autodesk.Revit.DB;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Data rows start one below startRow, and each entry of ExcelData.HeaderNames gets one
        /// column from startCol onward. Headers with no case below are left blank but still
        /// formatted. Orangetable1 selects the capped exemption rules; when it is false, a
        /// qualifying balcony or UP is exempted in full. areasCriteria holds the concession areas,
        /// Paracs the AC platforms, and Rooms the unit rooms whose areas make up the UFS.
        /// </summary>
        public static void Item5_12coveredareaT1backup(ExcelSheetData ExcelData,
           Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, string titleName,
            IEnumerable<AreaObject> areasCriteria, IEnumerable<AreaObject> Paracs, IEnumerable<AreaObject> Rooms, bool Orangetable1)
        {
            // Any exception ends the whole table. It is shown in a message box and not passed on,
            // so rows already written stay in the sheet.
            try
            {
                // Title and header row are written at startRow first; data rows go below at
                // startRow + 1 + rowNum.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange, false);

                double totalNumofUnits = 0;
                int rowNum = 0;
                string type = null;
                // Per-row accumulators, reset at the top of each area. The column cases set them
                // in header order and the exemption and GFA columns read them, so a column placed
                // before the ones it depends on sees zeros.
                double sumofUFS = 0;
                double balcony = 0;
                double UP = 0;
                double combineACplatform = 0;
                double sumAddtionalBonus5 = 0;

                double sumAddtionalBonus12 = 0;
                double sumAdditionalAC = 0;
                double sumAdditional = 0;
                double finaltotalGFA = 0;
                double BalGFA = 0;
                double UPGFA = 0;
                double ACGFA = 0;

                // Concession labels are compared exactly against GFA_Concession_Definition; any
                // other spelling falls through every branch and the area gets no platform or
                // partner.
                string BalConcession = "05 Balcony";
                string UnderBalConcession = "05 Covered area underneath Balcony";
                string UPConcession = "12 Utility platform";
                string UnderUPConcession =  "12 Covered area underneath Utility Platform";
              
                // Placement labels are compared exactly against Combined_AC_Platform on the AC
                // platforms.
                string InBalcony = "in Balcony";
                string InUP = "in Utility Platform";
                string InBalconyUP ="in combined Balcony and Utility Platform";

                // Supplies the concession labels used when flagging AC platforms near the end of
                // each row.
                Parameters.Parameters parameters = new Parameters.Parameters();

                // One sheet row per area, except UP rows that are folded into a combined balcony
                // row.
                foreach (AreaObject areaObject in areasCriteria) // loop 2
                {
                    sumofUFS = 0;
                    balcony = 0;
                    UP = 0;
                    combineACplatform = 0;
                    sumAdditional = 0;
                    finaltotalGFA = 0;
                    BalGFA = 0;
                    UPGFA = 0;
                    ACGFA = 0;
                    sumAddtionalBonus5 = 0;
                    sumAddtionalBonus12 = 0;
                    sumAdditionalAC = 0;

                    // AC platforms with the same premises location, level name and premises ID as
                    // this area, in any of the three placements. The query is lazy, so it and
                    // every query built on it is re-run each time it is enumerated.
                    IEnumerable<AreaObject> coveredbyAC = Paracs.Where(n => n.PremiseLocation == areaObject.PremiseLocation 
                        && n.Level.Name == areaObject.Level.Name && n.PremiseID == areaObject.PremiseID 
                        && (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP || n.Combined_AC_Platform ==InBalcony));

                    // Both stay null when no AC platform matches or the area has none of the four
                    // concession labels. Otherareas is set only when a combined balcony-and-UP
                    // platform exists.
                    IEnumerable<AreaObject> coveredbyCombined = null;
                    IEnumerable<AreaObject>  Otherareas = null;


                    if (coveredbyAC.Any())
                    {
                        // For a balcony row, a combined platform pulls in the same-premises UP
                        // areas as partners, so both are reported on this row. Otherwise only
                        // platforms placed in the balcony count.
                        if (areaObject.GFA_Concession_Definition == BalConcession)
                        {
                            coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InBalconyUP);
                             
                            if (coveredbyCombined!=null && coveredbyCombined.Count() > 0)
                            {
                                 Otherareas = areasCriteria.Where(n=> n.GFA_Concession_Definition == UPConcession && n.PremiseLocation == areaObject.PremiseLocation
                                  && n.PremiseID == areaObject.PremiseID
                                   && n.Level.Name == areaObject.Level.Name);

                            }
                            else
                            {
                                coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InBalcony);
                            }

                        }
                        else if  (areaObject.GFA_Concession_Definition == UPConcession)
                        {
                              // Mirror of the balcony branch: combined platforms take the
                              // same-premises balcony areas as partners; otherwise only platforms
                              // in the UP count.
                              coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (coveredbyCombined != null && coveredbyCombined.Count() > 0)
                            {
                                 Otherareas = areasCriteria.Where(n=> n.GFA_Concession_Definition == BalConcession && n.PremiseLocation == areaObject.PremiseLocation
                                  && n.PremiseID == areaObject.PremiseID
                                   && n.Level.Name == areaObject.Level.Name);
                            }
                            else
                            {
                                coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InUP);
                            }
                        }

                        else if(areaObject.GFA_Concession_Definition == UnderBalConcession)
                        {

                              // Underneath labels follow the same pattern, pairing
                              // underneath-balcony areas with underneath-UP areas.
                              coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InBalconyUP);

                            if (coveredbyCombined != null && coveredbyCombined.Count() > 0)
                            {
                                 Otherareas = areasCriteria.Where(n=> n.GFA_Concession_Definition == UnderUPConcession && n.PremiseLocation == areaObject.PremiseLocation
                                   && n.PremiseID == areaObject.PremiseID
                                   && n.Level.Name == areaObject.Level.Name);
                            }
                            else
                            {
                                 coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InBalcony);
                            }
                           
                        }

                        else if (areaObject.GFA_Concession_Definition == UnderUPConcession)
                        {
                            coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InBalconyUP);

                            if (coveredbyCombined != null && coveredbyCombined.Count() > 0)
                            {
                                Otherareas = areasCriteria.Where(n => n.GFA_Concession_Definition == UnderBalConcession && n.PremiseLocation == areaObject.PremiseLocation
                              && n.PremiseID == areaObject.PremiseID
                              && n.Level.Name == areaObject.Level.Name);
                            }
                            else
                            {
                                coveredbyCombined = coveredbyAC.Where(n => n.Combined_AC_Platform == InUP);
                            }
                           
                        }

                    }

                    // A UP row is skipped when its premises has both a combined platform and a
                    // balcony area, because the balcony row already reports this UP through
                    // Otherareas. rowNum is not advanced, so no blank row is left.
                    if (areaObject.GFA_Concession_Definition == UPConcession &&
                        Paracs.Any(n => n.PremiseLocation == areaObject.PremiseLocation
                        && n.PremiseID == areaObject.PremiseID
                        && n.Level.Name == areaObject.Level.Name  && n.Combined_AC_Platform == InBalconyUP)
                         && areasCriteria.Any(n => n.PremiseLocation == areaObject.PremiseLocation
                        && n.PremiseID == areaObject.PremiseID
                        && n.Level.Name == areaObject.Level.Name && n.GFA_Concession_Definition == BalConcession)
                        )
                    {
                        continue;
                    }

                    // Same skip for an underneath-UP row whose premises has a combined platform
                    // and an underneath-balcony area.
                    if (areaObject.GFA_Concession_Definition == UnderUPConcession &&
                        Paracs.Any(n => n.PremiseLocation == areaObject.PremiseLocation
                        && n.PremiseID == areaObject.PremiseID
                        && n.Level.Name == areaObject.Level.Name && n.Combined_AC_Platform == InBalconyUP)
                         && areasCriteria.Any(n => n.PremiseLocation == areaObject.PremiseLocation
                        && n.PremiseID == areaObject.PremiseID
                        && n.Level.Name == areaObject.Level.Name && n.GFA_Concession_Definition == UnderBalConcession)
                        )
                    {
                        continue;
                    }

                    // Columns are filled strictly left to right. The exemption column must follow
                    // the UFS, balcony, UP and AC columns, and the accountable column must follow
                    // the exemption column.
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        // Header text must match a case exactly, including the \r\n line break
                        // inside the area headers.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Premises Location":
                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = areaObject.PremiseLocation;
                                break;
                            case "Floor Level":
                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = areaObject.LevelName;
                                break;
                            case "Premises ID":
                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = areaObject.PremiseID;
                                break;
                            case "Type":
                                try
                                {
                                    // Underneath-balcony rows are also typed as Balcony; every
                                    // other concession is labelled UP.
                                    if (areaObject.GFA_Concession_Definition == BalConcession ||
                                        areaObject.GFA_Concession_Definition == UnderBalConcession)
                                    {
                                        type = "Balcony";
                                    }
                                    else
                                    {
                                        type = "UP";
                                    }
                                    var paraAC = Paracs.FirstOrDefault(e => e.PremiseLocation == areaObject.PremiseLocation
                                        && e.PremiseID == areaObject.PremiseID && e.Level.Name == areaObject.Level.Name);
                                    // The first selected platform decides the suffix. Balcony
                                    // branches keep only combined or in-balcony platforms, and UP
                                    // branches keep only combined or in-UP ones, so the first item
                                    // fits the row type. A combined platform gives Balcony UP AC
                                    // for either row type.
                                    if (coveredbyCombined != null && coveredbyCombined.Count() > 0)
                                    {
                                        if (coveredbyCombined.FirstOrDefault().Combined_AC_Platform == InBalcony && type == "Balcony")
                                        {
                                            type = "Balcony AC";
                                        }
                                        else if (coveredbyCombined.FirstOrDefault().Combined_AC_Platform == InUP && type == "UP")
                                        {
                                            type = "UP AC";
                                        }
                                        else if (coveredbyCombined.FirstOrDefault().Combined_AC_Platform == InBalconyUP)
                                        {
                                            type = "Balcony UP AC";
                                        }
                                    }

                                    // Every row is prefixed the same way, so a plain balcony row
                                    // reads Covered area underneath Balcony.
                                    wksheet.Cells[rowNum + startRow + 1, j + startCol] = "Covered area underneath " + type;
                                }
                                catch (Exception e)
                                {

                                    // The message is shown here and the exception is rethrown, so
                                    // the outer handler shows it a second time and the table
                                    // stops.
                                    System.Windows.Forms.MessageBox.Show(e.Message);
                                    throw;
                                }


                                break;
                            case "UFS of the residential unit (m²)":
                                // UFS sums the RoomArea of each room with the same premises
                                // location and ID. Unlike the other lookups, levels are matched by
                                // elevation rather than by name. No matching room gives 0.
                                var UFS = Rooms.Where(s => s.PremiseLocation == areaObject.PremiseLocation && s.PremiseID == areaObject.PremiseID && s.Level?.Elevation == areaObject.Level?.Elevation);
                                if (UFS != null)
                                {
                                    // The chained assignment also keeps the sum in sumofUFS for
                                    // the capped balcony exemption.
                                    wksheet.Cells[rowNum + startRow + 1, j + startCol] = sumofUFS = UFS.Sum(e =>e.RoomArea);
                                }

                                break;
                            case "Area Covered by Balcony\r\n(m²)":
                                double valBalcony ;
                                valBalcony = 0;
                                // A balcony row reports its own area. A UP row reports its partner
                                // balcony areas, which exist only when there is a combined
                                // platform; otherwise 0.
                                if (areaObject.GFA_Concession_Definition == BalConcession ||areaObject.GFA_Concession_Definition == UnderBalConcession)
                                {
                                    valBalcony = areaObject.RoomArea;
                                }
                                if ( Otherareas !=null && (areaObject.GFA_Concession_Definition == UPConcession 
                                    ||areaObject.GFA_Concession_Definition == UnderUPConcession))
                                {
                                    valBalcony = Otherareas.Sum(n => n.RoomArea);

                                }

                                // Kept in balcony for the exemption and accountable columns.
                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = balcony = valBalcony;

                                break;
                            case "Area Covered by UP\r\n(m²)":
                                double valUP ;
                                valUP = 0;
                                // Mirror of the balcony column: a UP row reports its own area and
                                // a balcony row reports its partner UP areas.
                                if (areaObject.GFA_Concession_Definition == UPConcession 
                                    || areaObject.GFA_Concession_Definition == UnderUPConcession)
                                {
                                    valUP = areaObject.RoomArea;
                                }
                                if (Otherareas != null && (areaObject.GFA_Concession_Definition == BalConcession 
                                    || areaObject.GFA_Concession_Definition == UnderBalConcession))
                                {
                                    valUP = Otherareas.Sum(n => n.RoomArea);

                                }
                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = UP =valUP; 

                                break;
                            case "Area Covered by AC Platform\r\n(m²)":
                                // Sums every platform selected for this row; a row with no
                                // platform writes 0.
                                if (coveredbyCombined != null)
                                {
                                    wksheet.Cells[rowNum + startRow + 1, j + startCol] = combineACplatform = coveredbyCombined.Sum(n=>n.RoomArea);
                                }
                                else
                                {
                                    wksheet.Cells[rowNum + startRow + 1, j + startCol] = combineACplatform = 0; ;
                                }
                                break;

                            case "Max. GFA & SC Exemption of the Area Covered by Balcony & UP\r\n(m²)":

                                // Any one of these disqualifies all three exemptions: an AC
                                // platform over 0.8 m², a balcony under 2 m², or a UP under 1.5
                                // m². A zero balcony or UP does not disqualify the row; it just
                                // earns nothing.
                                if (combineACplatform > 0.8
                                    || (balcony > 0 && balcony <2) || ( UP > 0 && UP <1.5))
                                    {
                                    sumAddtionalBonus5 = 0;
                                }
                                else if (balcony >= 2)
                                {
                                    
                                    if (Orangetable1)
                                    {
                                        // Capped rule: 2.5% of UFS, at least 1 and at most 3, and
                                        // never more than half the balcony. Example: UFS 60 and
                                        // balcony 5 give min(min(max(1, 1.5), 3), 2.5) = 1.5.
                                        sumAddtionalBonus5 = Math.Min(Math.Min(Math.Max(1, 0.025 * sumofUFS),3),balcony/2);
                                    }
                                    else
                                    {
                                        // Uncapped rule exempts the whole qualifying balcony.
                                        sumAddtionalBonus5 = balcony;
                                    }
                                   
                                }

                                if (combineACplatform > 0.8
                                  || (balcony > 0 && balcony < 2) || (UP > 0 && UP < 1.5))
                                {
                                    sumAddtionalBonus12 = 0;
                                }
                                else if (UP >= 1.5)
                                {
                                   
                                    if (Orangetable1)
                                    {
                                        // Capped rule exempts a flat 0.75 m² of any qualifying UP,
                                        // which always leaves at least 0.75 m² accountable.
                                        sumAddtionalBonus12 = 0.75;
                                    }
                                    else
                                    {
                                        // Uncapped rule exempts the whole qualifying UP.
                                        sumAddtionalBonus12 = UP;
                                    }
                                }
                               

                                if (combineACplatform > 0.8
                                  || (balcony > 0 && balcony < 2) || (UP > 0 && UP < 1.5))
                                {
                                    sumAdditionalAC = 0;
                                }
                                else if (combineACplatform <= 0.8)
                                {
                                    // Past the first check the platform is at most 0.8 m², so its
                                    // whole area is exempted.
                                    sumAdditionalAC = combineACplatform;

                                }
                                // this is based on the concession validation rules for 2 tables
                                sumAdditional = (sumAddtionalBonus5 + sumAddtionalBonus12+ sumAdditionalAC);
                                // Accountable remainder of each part, used below to share GFA
                                // among the row's areas and platforms. Example continued with UP 2
                                // and AC 0.5: BalGFA 3.5, UPGFA 1.25, ACGFA 0, and a total
                                // exemption of 2.75.
                                BalGFA = balcony - sumAddtionalBonus5;
                                UPGFA = UP - sumAddtionalBonus12;
                                ACGFA = combineACplatform - sumAdditionalAC;

                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = sumAdditional;



                                break;
                            case "Accountable GFA & SC of the Area Covered by Balcony & UP & AC Platform\r\n(m²)":

                                // Example: 5 + 2 + 0.5 − 2.75 = 4.75 m² accountable.
                                finaltotalGFA = balcony + UP + combineACplatform - sumAdditional;

                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = finaltotalGFA;

                                break;
                            case "GFA & SC of Area Covered by Balcony Exempted\r\n(m²)":

                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = sumAddtionalBonus5;
                                 // Also written back onto the row's area, not only to the sheet.
                                 areaObject.BalExemptedArea = sumAddtionalBonus5;
                                break;
                            case "GFA & SC of the Area Covered by UP Exempted\r\n(m²)":
                                Boolean areaCovered = false;

                                wksheet.Cells[rowNum + startRow + 1, j + startCol] = sumAddtionalBonus12;
                                 // Also written back onto the row's area, not only to the sheet.
                                 areaObject.UPExemptedArea = sumAddtionalBonus12;
                                break;
                        }

                        // The cell text is read back after writing so that TablesData.FormatCells
                        // can format it by what the cell shows. This runs for every header,
                        // including headers with no case.
                        string textInColumnCell = wksheet.Cells[rowNum + startRow + 1, j + startCol].Text;

                        TablesData.FormatCells(startRow, startCol, textInColumnCell, wksheet, j, rowNum);

                        // The first seven columns, indexes 0 to 6, are centered; the rest are
                        // right-aligned.
                        if (j <= 6)
                        {
                            wksheet.Cells[rowNum + startRow + 1, j + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        }
                        else
                        {
                            wksheet.Cells[rowNum + startRow + 1, j + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                        }

                        totalNumofUnits += areasCriteria.Count();

                        // The GFA write-back runs inside the column loop, once per header. Early
                        // passes use partly filled totals, and the values left after the last
                        // header are the ones that stay.
                        double OtherTotalArea = 0;

                        if (Otherareas != null)
                        {
                            OtherTotalArea = Otherareas.Sum(x => x.RoomArea);
                        }
                        // The row's own area takes its part's remainder and exemption, while
                        // partner areas share the other part's figures in proportion to RoomArea.
                        // Example: partners of 1.2 and 0.8 m² with UPGFA 1.25 get 0.75 and 0.5. If
                        // the partners' total is 0, the double division gives NaN instead of
                        // throwing.
                        if (areaObject.GFA_Concession_Definition == BalConcession ||
                                            areaObject.GFA_Concession_Definition == UnderBalConcession)
                        {

                            areaObject.AccountableGFA = BalGFA;
                            areaObject.ExemptedGFAarea = sumAddtionalBonus5;

                            if (Otherareas != null)
                            {
                                Otherareas.ToList().ForEach(n => n.AccountableGFA = (n.RoomArea * UPGFA) / OtherTotalArea);
                                Otherareas.ToList().ForEach(n => n.ExemptedGFAarea = (n.RoomArea * sumAddtionalBonus12) / OtherTotalArea);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UPConcession ||
                                           areaObject.GFA_Concession_Definition == UnderUPConcession)
                        {
                            // Mirror for a UP row: it keeps the UP figures, and its partner
                            // balcony areas share BalGFA and the balcony exemption by RoomArea.
                            areaObject.AccountableGFA = UPGFA;
                            areaObject.ExemptedGFAarea = sumAddtionalBonus12;

                            if (Otherareas != null)
                            {
                                Otherareas.ToList().ForEach(n => n.AccountableGFA = (n.RoomArea * BalGFA) / OtherTotalArea);
                                Otherareas.ToList().ForEach(n => n.ExemptedGFAarea = (n.RoomArea * sumAddtionalBonus5) / OtherTotalArea);
                            }
                        }

                        double CombinedACPlatformArea = 0;

                        // AC figures are shared among the row's platforms by RoomArea and rounded
                        // to 3 decimals. The partner shares above are not rounded.
                        if(coveredbyCombined != null)
                        {
                             CombinedACPlatformArea = coveredbyCombined.Sum(x => x.RoomArea);

                            coveredbyCombined.ToList().ForEach(n => n.AccountableGFA = Math.Round(((n.RoomArea * ACGFA) / CombinedACPlatformArea), 3));
                            coveredbyCombined.ToList().ForEach(n => n.ExemptedGFAarea = Math.Round((n.RoomArea * sumAdditionalAC) / CombinedACPlatformArea, 3));
                            // These checks use the labels held by Parameters, not the local
                            // strings. Platforms of an underneath row are flagged
                            // isAreaUnderCombinedACPlatform, and platforms of a balcony or UP row
                            // are flagged isCombinedACPlatform.
                            if (areaObject.GFA_Concession_Definition == parameters.UnderBalConcessionValue
                                || areaObject.GFA_Concession_Definition == parameters.UnderUPConcessionValue)
                            {
                                coveredbyCombined.ToList().ForEach(f => f.isAreaUnderCombinedACPlatform = true);
                            }
                            else if (areaObject.GFA_Concession_Definition == parameters.BalConcessionValue
                                || areaObject.GFA_Concession_Definition == parameters.UPConcessionValue)
                            {
                                coveredbyCombined.ToList().ForEach(f => f.isCombinedACPlatform = true);
                            }


                        }
                    } //loop 3

                    // Advanced only for rows actually written, so skipped UP rows leave no gap.
                    rowNum++;

                }//loop 2

            }

            catch (Exception E)
            {
                // Shows the error and returns normally, so the caller is not told that the table
                // is incomplete.
                System.Windows.Forms.MessageBox.Show(E.Message);
            }
        }


    }
}
