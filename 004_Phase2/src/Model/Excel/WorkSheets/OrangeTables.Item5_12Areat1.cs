/*
 * Builds one orange-headed worksheet table through Excel interop that reports, for each premise
 * and level, the balcony, utility platform (UP) and AC platform areas, the GFA & SC exemption
 * allowed on them and the remaining accountable area. Balcony/UP area objects are grouped by
 * premise location, level and premise ID, and then by concession definition, and each surviving
 * group becomes one data row. For each row, related UFS, other and concession objects come from
 * AreaObject.BalsorUPsSameMultiplexNew, and matching AC platforms are picked from ACPlatforms. The
 * header columns are then filled in header order, and their values pass through shared local
 * accumulators, so later columns read what earlier columns computed. The resulting accountable and
 * exempted areas are also written back onto the area objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using OfficeOpenXml;
using Phase2.Model.Report;
using Phase2.Model.Calculation;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Events;
using System.Windows.Documents;
using System.Security.Policy;
using Color = System.Drawing.Color;
using Phase2.Model.Parameters;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class OrangeTables
    {
        /// <summary>
        /// Writes the title and header row at startRow/startCol, then one data row per kept group
        /// starting just below startRow, and returns the number of data rows written. Orangetable1
        /// switches the exemption rules between the capped formula and full exemption of the
        /// provided areas. Any exception outside the Type column shows a message box and ends the
        /// table, and the count of rows already written is still returned.
        /// </summary>
        public static int Item5_12Areat1(
            ExcelSheetData ExcelData, Excel.Worksheet wksheet,
            int startRow, int startCol, string titleName,
            IEnumerable<AreaObject> BalUPAObjs, IEnumerable<AreaObject> ACPlatforms, IEnumerable<AreaObject> Rooms, bool Orangetable1)
        {
            // Counts data rows written so far; each cell row is computed as startRow + 1 + index,
            // so it also positions the next row.
            int index = 0;

            try
            {
                // Title Table

                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);


                // The header row uses the same HeaderNames list that the column loop below
                // switches on, so header text and cell content stay aligned column by column.
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange, false);

                // These accumulators live outside the loops because one column computes a value
                // and a later column in the same row reads it; they are reset for each group
                // below.
                double UFSArea = 0.00;
                string type = null;
                double providBalcony = 0.00;
                double providUFS = 0.00;
                double providBalconyOrUP = 0.00;
                double min5 = 0.00;
                double min12 = 0.00;
                double acMax = 0.00;
                double sumAddtionalBonus5 = 0.00;
                double sumAddtionalBonus12 = 0.00;
                double sumAdditionalAC = 0.00;

                double providBalconyOrUPOrAC = 0.00;
                double accountableGFA = 0.00, BalGFA = 0.00, UPGFA = 0.00, ACGFA = 0.00;

                // Concession definitions and Combined_AC_Platform values are matched by exact
                // string comparison, so a change in wording or spacing on the model side makes
                // groups or platforms stop matching.
                string BalConcession = "05 Balcony";
                string UnderBalConcession = "05 Covered area underneath Balcony";
                string UPConcession = "12 Utility platform";
                string UnderUPConcession = "12 Covered area underneath Utility Platform";
                string InBalcony = "in Balcony";
                string InUP = "in Utility Platform";
                string InBalconyUP = "in combined Balcony and Utility Platform";

                // Supplies a second set of concession values (UnderBalConcessionValue and the
                // like) that some branches compare against instead of the local strings above.
                Parameters.Parameters parset = new Parameters.Parameters();

                // Each key is one premise on one level; an area object whose location, level name
                // or premise ID differs goes into a separate row group.
                var groupByPremises = BalUPAObjs.GroupBy(g => new { g.PremiseLocation, g.LevelName, g.PremiseID });
                foreach (var premise in groupByPremises)
                {
                    // This grouping is a deferred query, so each Count and ElementAt call in the
                    // loop regroups the premise, with groups kept in order of first appearance.
                    var groupbyGFA_Concession = premise.GroupBy(g => g.GFA_Concession_Definition);
                    for (int GroupIndex = 0; GroupIndex < groupbyGFA_Concession.Count(); GroupIndex++)
                    {
                        var group = groupbyGFA_Concession.ElementAt(GroupIndex);
                        var groupFirst = group.FirstOrDefault();


                        // Clears every per-row accumulator so that values from the previous group
                        // cannot leak into this row's exemption or accountable figures.
                        UFSArea = 0.00; providUFS = 0.00; min5 = 0.00; providBalcony = 0.00; min12 = 0.00;   acMax = 0.00; providBalconyOrUP = 0.00; providBalconyOrUPOrAC = 0.00; sumAddtionalBonus5 = 0.00; sumAddtionalBonus12 = 0.00; accountableGFA = 0.00;
                        BalGFA = 0.00; UPGFA = 0.00; ACGFA = 0.00; sumAdditionalAC = 0.00;



                        // Returns the UFS objects, the other concession objects and the concession
                        // objects that share this group's premise or multiplex; the rest of the
                        // row is computed from these three collections.
                        var areal_objs = AreaObject.BalsorUPsSameMultiplexNew(group, BalUPAObjs, Rooms,true);
                        var ufs = areal_objs.UFSs;
                        var otherBalUPAObjs = areal_objs.OtherBalUPAObjs; var concessionAObjects = areal_objs.ConcessionAObjs;
                        var getBalorUPsMultplex = ufs;


                        // Collects AC platforms on the same location, level and premise as any UFS
                        // entry, keeps only the three "in ..." placements, and removes duplicates
                        // by element Id, because several UFS entries can match the same platform.
                        var combinedACPlatfrom = ufs
                            .SelectMany(s => ACPlatforms.Where(n => n.PremiseLocation == s.PremiseLocation && n.Level.Name == s.Level.Name && n.PremiseID == s.PremiseID
                            && (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP || n.Combined_AC_Platform == InBalcony)))                            
                            .GroupBy(g => g.Id).Select(sl => sl.AsEnumerable().FirstOrDefault());


                        // For covered-area-underneath groups the platforms are matched against the
                        // group itself rather than the UFS entries, and this version has no Id
                        // deduplication.
                        if (groupFirst.GFA_Concession_Definition == parset.UnderBalConcessionValue || groupFirst.GFA_Concession_Definition == parset.UnderUPConcessionValue)
                        {
                            combinedACPlatfrom = ACPlatforms.Where(n => n.PremiseLocation == groupFirst.PremiseLocation && n.Level.Name == groupFirst.Level.Name && n.PremiseID == groupFirst.PremiseID
                            && (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP || n.Combined_AC_Platform == InBalcony));
                        }

                        // allCombinedACPlatfrom stays null when no platform matched or the
                        // definition is none of the four local strings; getOtherObjs stays null
                        // unless a combined balcony-and-UP platform was found.
                        IEnumerable<AreaObject> allCombinedACPlatfrom = null, getOtherObjs = null;
                        if (combinedACPlatfrom.Any())
                        {                           

                            // In every branch a platform placed in a combined balcony and UP is
                            // preferred, and the other concession objects are then brought into
                            // this row. Otherwise the row falls back to platforms placed only in
                            // its own kind: balcony definitions use "in Balcony", and UP
                            // definitions use "in Utility Platform".
                            if (groupFirst.GFA_Concession_Definition == BalConcession)
                            {
                                allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (allCombinedACPlatfrom != null && allCombinedACPlatfrom.Count() > 0)
                                {
                                    getOtherObjs = otherBalUPAObjs;
                                }
                                else
                                {
                                    allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InBalcony);
                                }
                            }
                            else if (groupFirst.GFA_Concession_Definition == UPConcession)
                            {
                                allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (allCombinedACPlatfrom != null && allCombinedACPlatfrom.Count() > 0)
                                {
                                    getOtherObjs = otherBalUPAObjs;
                                }
                                else
                                {
                                    allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InUP);
                                }
                            }
                            else if (groupFirst.GFA_Concession_Definition == UnderBalConcession)
                            {
                                allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (allCombinedACPlatfrom != null && allCombinedACPlatfrom.Count() > 0)
                                {
                                    getOtherObjs = otherBalUPAObjs;
                                }
                                else
                                {
                                    allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InBalcony);
                                }
                            }
                            else if (groupFirst.GFA_Concession_Definition == UnderUPConcession)
                            {
                                allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (allCombinedACPlatfrom != null && allCombinedACPlatfrom.Count() > 0)
                                {
                                    getOtherObjs = otherBalUPAObjs;
                                }
                                else
                                {
                                    allCombinedACPlatfrom = combinedACPlatfrom.Where(n => n.Combined_AC_Platform == InUP);
                                }
                            }
                        }

                        // When the same premise and level has both a combined balcony-and-UP AC
                        // platform and a balcony, the UP group is skipped, because its area is
                        // already reported together on the balcony row.
                        if (groupFirst.GFA_Concession_Definition == UPConcession)
                        {
                            if(ACPlatforms.Any(n => n.PremiseLocation == groupFirst.PremiseLocation && n.PremiseID == groupFirst.PremiseID && n.Level.Name == groupFirst.Level.Name && n.Combined_AC_Platform == InBalconyUP)
                                && BalUPAObjs.Any(n => n.PremiseLocation == groupFirst.PremiseLocation && n.PremiseID == groupFirst.PremiseID && n.Level.Name == groupFirst.Level.Name && n.GFA_Concession_Definition == BalConcession))
                            {
                                continue;
                            }
                        }
                        // The covered-area-underneath counterpart of the rule above: under-UP
                        // groups are skipped when an under-balcony group and a combined platform
                        // exist for the premise and level.
                        if (groupFirst.GFA_Concession_Definition == UnderUPConcession)
                        {
                            if (ACPlatforms.Any(n => n.PremiseLocation == groupFirst.PremiseLocation && n.PremiseID == groupFirst.PremiseID && n.Level.Name == groupFirst.Level.Name && n.Combined_AC_Platform == InBalconyUP)
                                && BalUPAObjs.Any(n => n.PremiseLocation == groupFirst.PremiseLocation && n.PremiseID == groupFirst.PremiseID && n.Level.Name == groupFirst.Level.Name && n.GFA_Concession_Definition == UnderBalConcession))
                            {
                                continue;
                            }
                        }

                        // The multiplex rules apply only when the first UFS entry has a non-empty
                        // Multiplex_ID.
                        if (!string.IsNullOrEmpty(getBalorUPsMultplex.FirstOrDefault()?.Multiplex_ID))
                        {
                            // For a multiplex, a UP row is also dropped when a combined platform
                            // exists and other objects were gathered, so the combination appears
                            // once.
                            if ((groupFirst.GFA_Concession_Definition == UPConcession || groupFirst.GFA_Concession_Definition == UnderUPConcession)
                                && combinedACPlatfrom.Where(w => w.Combined_AC_Platform == InBalconyUP).Any() && getOtherObjs.Any()
                                )
                            {
                                continue;
                            }
                            var levels = getBalorUPsMultplex.Select(s => s.Level);

                            // With more than one UFS entry, a row is written only for the level
                            // that has the lowest elevation among the concession objects; a null
                            // Level sorts first. For example, a flat on two floors whose
                            // concession objects lie on both levels yields a row only for the
                            // lower level.
                            if (levels.Count() > 1 && groupFirst.Level.Name != concessionAObjects.OrderBy(o => o.Level?.Elevation).FirstOrDefault()?.LevelName)
                            {
                                continue;
                            }
                        }


                        // The loop visits columns in header order, and the column index col is
                        // also the offset from startCol.
                        for (int col = 0; col < ExcelData.HeaderNames.Count; col++)
                        {

                            // A header that matches no case leaves its cell untouched but still
                            // goes through the formatting below.
                            switch (ExcelData.HeaderNames[col])
                            {
                                case "Premises Location":

                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = CombinedIDStr(concessionAObjects.Select(s => s.PremiseLocation).Distinct(), false);

                                    break;
                                // These cells show the accumulator as it stands when the column is
                                // reached, and the value is also stored on groupFirst. A real
                                // exemption appears only if the Max exemption column comes earlier
                                // in the header list; otherwise the cell shows the reset value 0.
                                case "GFA & SC of Area Covered by Balcony Exempted\r\n(m²)":
                                case "GFA & SC of Balcony Exempted\r\n(m²)":
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = sumAddtionalBonus5;
                                    groupFirst.BalExemptedArea = sumAddtionalBonus5;
                                    break;
                                case "GFA & SC of the Area Covered by UP Exempted\r\n(m²)":
                                case "GFA & SC of UP Exemptd\r\n(m²)":
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = sumAddtionalBonus12;
                                    groupFirst.UPExemptedArea = sumAddtionalBonus12;
                                    break;
                                case "Floor Level":

                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = CombinedIDStr(concessionAObjects.Select(s => s.LevelName).Distinct(), false);
                                    break;

                                case "Premises ID/ Multiplex ID":

                                    // Lists each distinct multiplex ID, premise ID or name of the
                                    // UFS entries, joined by CombinedIDStr.
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = CombinedIDStr(areal_objs.UFSs.Select(s => s.MulitplexIDorPremiseIDorName).Distinct(), false);

                                    break;

                                case "Type":

                                    try
                                    {

                                        // The base type follows the definition: anything that is
                                        // not a balcony or under-balcony definition is reported as
                                        // UP.
                                        if (groupFirst.GFA_Concession_Definition == BalConcession || groupFirst.GFA_Concession_Definition == UnderBalConcession)
                                        {
                                            type = "Balcony";
                                        }
                                        else
                                        {
                                            type = "UP";
                                        }

                                        var getACPlatform = ACPlatforms.FirstOrDefault(e => e.PremiseLocation == groupFirst.PremiseLocation && e.PremiseID == groupFirst.PremiseID && e.Level.Name == groupFirst.Level.Name);


                                        // The AC suffix is taken from the first selected platform
                                        // only. A balcony row with an "in Utility Platform"
                                        // platform keeps its plain type, and a combined placement
                                        // gives "Balcony UP AC" on either kind of row.
                                        if (allCombinedACPlatfrom != null && allCombinedACPlatfrom.Count() > 0)
                                        {

                                            if (allCombinedACPlatfrom.FirstOrDefault().Combined_AC_Platform == InBalcony && type == "Balcony")
                                            {
                                                type = "Balcony AC";
                                            }
                                            else if (allCombinedACPlatfrom.FirstOrDefault().Combined_AC_Platform == InUP && type == "UP")
                                            {
                                                type = "UP AC";
                                            }
                                            else if (allCombinedACPlatfrom.FirstOrDefault().Combined_AC_Platform == InBalconyUP)
                                            {
                                                type = "Balcony UP AC";
                                            }

                                        }


                                        // Under-area rows get a prefix, for example "Covered area
                                        // underneath Balcony AC".
                                        if (groupFirst.GFA_Concession_Definition.Contains("Covered area underneath"))
                                        {
                                            type = "Covered area underneath " + type;
                                        }

                                        wksheet.Cells[(index + startRow + 1), (col + startCol)] = type;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Errors here are shown and swallowed, so the row goes on
                                        // with its other columns.
                                        MessageBox.Show(ex.Message);
                                    }
                                    break;
                                case "UFS of the residential unit (m²)":
                                case "UFS of the Flat\r\n(m²)":
                                    if (ufs != null)
                                    {
                                        // The unit's UFS is the sum of the UFS room areas; it is
                                        // kept in UFSArea for the Max exemption column.
                                        wksheet.Cells[(index + startRow + 1), (col + startCol)] = UFSArea = ufs.Sum(e => e.RoomArea);
                                    }
                                    break;
                                case "Area Covered by Balcony\r\n(m²)":
                                case "Area of Balcony\r\n(m²)":

                                    // For a balcony row, the balcony area is the row's own
                                    // concession objects. For a UP row with a combined platform,
                                    // it comes from the other objects, which hold the balcony.
                                    // min5 keeps the smallest single balcony for the width test
                                    // later, and Min throws on an empty set, which ends the table
                                    // through the outer catch.
                                    double balconyArea = 0.00;
                                    if (groupFirst.GFA_Concession_Definition == BalConcession || groupFirst.GFA_Concession_Definition == UnderBalConcession)
                                    {
                                        balconyArea = Math.Round(concessionAObjects.Sum(s => s.RoomArea), 3);
                                        min5 = Math.Round(concessionAObjects.Min(m => m.RoomArea), 3);
                                    }
                                    if (getOtherObjs != null && (groupFirst.GFA_Concession_Definition == UPConcession || groupFirst.GFA_Concession_Definition == UnderUPConcession))
                                    {
                                        balconyArea = Math.Round(getOtherObjs.Sum(n => n.RoomArea), 3);
                                        min5 = Math.Round(getOtherObjs.Min(m => m.RoomArea), 3);
                                    }
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = providBalcony = balconyArea;

                                    break;
                                case "Area Covered by UP\r\n(m²)":
                                case "Area of UP\r\n(m²)":

                                    // Mirror of the balcony column: UP area and smallest UP
                                    // (min12) come from the row's own objects for UP rows, or from
                                    // the other objects for balcony rows with a combined platform.
                                    double upArea = 0.00;
                                    if (groupFirst.GFA_Concession_Definition == UPConcession || groupFirst.GFA_Concession_Definition == UnderUPConcession)
                                    {
                                        upArea = Math.Round(concessionAObjects.Sum(s => s.RoomArea), 3);
                                        min12 = Math.Round(concessionAObjects.Min(m => m.RoomArea), 3);
                                    }
                                    if (getOtherObjs != null && (groupFirst.GFA_Concession_Definition == BalConcession || groupFirst.GFA_Concession_Definition == UnderBalConcession))
                                    {
                                        upArea = Math.Round(getOtherObjs.Sum(n => n.RoomArea), 3);
                                        min12 = Math.Round(getOtherObjs.Min(m => m.RoomArea), 3);
                                    }
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = providUFS = upArea;

                                    break;
                                case "Area Covered by AC Platform\r\n(m²)":
                                case "Area of AC Platform\r\n(m²)":

                                    // acMax holds the total platform area, despite its name, while
                                    // providBalconyOrUP holds the largest single platform. The
                                    // single largest platform drives the 0.80 m² test below.
                                    if (allCombinedACPlatfrom != null && allCombinedACPlatfrom.Count() > 0)
                                    {
                                        acMax = Math.Round(allCombinedACPlatfrom.Sum(m => m.RoomArea), 3);
                                        wksheet.Cells[(index + startRow + 1), (col + startCol)] = acMax;

                                        providBalconyOrUP = Math.Round(allCombinedACPlatfrom.Max(m => m.RoomArea), 3);

                                    }
                                    else
                                    {
                                        wksheet.Cells[(index + startRow + 1), (col + startCol)] = acMax = 0;
                                    }

                                    break;
                                // No exemption is given to any part when the largest AC platform
                                // exceeds 0.80 m², the smallest balcony is under 2 m², or the
                                // smallest UP is under 1.5 m². A minimum of 0 means none was
                                // measured and does not disqualify. The same test is repeated for
                                // the balcony, UP and AC parts.
                                case "Max. GFA & SC Exemption of the Area Covered by Balcony & UP\r\n(m²)":
                                case "Max. GFA & SC Exemption for Balcony & UP\r\n(m²)":

                                    if (providBalconyOrUP > 0.80 || (min5 > 0 && min5 < 2) || (min12 > 0 && min12 < 1.5))
                                    {
                                        sumAddtionalBonus5 = 0.00;
                                    }
                                    else if (min5 >= 2)
                                    {
                                        // With Orangetable1, the balcony exemption is 2.5% of UFS,
                                        // at least 1 and at most 3, and never more than half the
                                        // balcony. For example, UFS 80 gives 2.0 and a 3.0 m²
                                        // balcony halves to 1.5, so the result is 1.5. UFS 200
                                        // gives 5.0, which is capped to 3.0.
                                        if (Orangetable1)
                                        {
                                            sumAddtionalBonus5 = Math.Min(Math.Min(Math.Max(1, (0.025 * UFSArea)), 3.0), providBalcony / 2.0);
                                        }
                                        else
                                        {
                                            sumAddtionalBonus5 = providBalcony;
                                        }
                                    }

                                    if (providBalconyOrUP > 0.80 || (min5 > 0 && min5 < 2) || (min12 > 0 && min12 < 1.5))
                                    {
                                        sumAddtionalBonus12 = 0.00;
                                    }
                                    else if (min12 >= 1.5)
                                    {
                                        // With Orangetable1, the UP exemption is a fixed 0.75 m²
                                        // regardless of UP size; without it, the whole UP area is
                                        // exempted.
                                        if (Orangetable1)
                                        {
                                            sumAddtionalBonus12 = 0.75;
                                        }
                                        else
                                        {
                                            sumAddtionalBonus12 = providUFS;
                                        }
                                    }
                                    // The AC platform's whole area is exempted when the row passes
                                    // the test above.
                                    if (providBalconyOrUP > 0.80 || (min5 > 0 && min5 < 2) || (min12 > 0 && min12 < 1.5))
                                    {
                                        sumAdditionalAC = 0.00;
                                    }
                                    else if (providBalconyOrUP <= 0.80)
                                    {
                                        sumAdditionalAC = acMax;
                                    }

                                    // The combined total includes the AC exemption, which the
                                    // accountable column subtracts, but the cell displays only the
                                    // balcony and UP exemption.
                                    providBalconyOrUPOrAC = sumAddtionalBonus5 + sumAddtionalBonus12 + sumAdditionalAC;
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = sumAddtionalBonus5 + sumAddtionalBonus12;



                                    break;
                                case "Accountable GFA & SC of the Area Covered by Balcony & UP & AC Platform\r\n(m²)":
                                case "Accountable GFA & SC for Balcony & UP & AC Platform\r\n(m²)":
                                    // Accountable area is everything provided minus everything
                                    // exempted. For example, balcony 3.0, UP 1.6 and AC 0.5 with
                                    // exemptions 1.5, 0.75 and 0.5 give 5.1 − 2.75 = 2.35, split
                                    // as BalGFA 1.5, UPGFA 0.85 and ACGFA 0.
                                    accountableGFA = providBalcony + providUFS + acMax - providBalconyOrUPOrAC;
                                    BalGFA = providBalcony - sumAddtionalBonus5;
                                    UPGFA = providUFS - sumAddtionalBonus12;
                                    ACGFA = acMax - sumAdditionalAC;
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = accountableGFA;
                                    break;
                                case "No. of Floor":
                                    // NoofStory comes from the group's first object and multiplies
                                    // the per-floor exemptions in the two total columns below.
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = groupFirst.NoofStory;

                                    break;
                                case "Total GFA & SC of Balcony Exempted\r\n(m²)":
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = sumAddtionalBonus5 * groupFirst.NoofStory;
                                    break;
                                case "Total GFA & SC of UP Exempted\r\n(m²)":
                                    wksheet.Cells[(index + startRow + 1), (col + startCol)] = sumAddtionalBonus12 * groupFirst.NoofStory;
                                    break;
                            }

                            // Formatting reads back the cell's displayed text, so it must run
                            // after the value is written.
                            string value = wksheet.Cells[(index + startRow + 1), (col + startCol)].Text;
                            TablesData.FormatCells(startRow, startCol, value, wksheet, col, index);

                            // Columns up to 3 and column 12, counted from the start of the header
                            // list, are centred; every other column is right-aligned.
                            if (col <= 3 || col == 12)
                            {
                                wksheet.Cells[(index + startRow + 1), (col + startCol)].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                            }
                            else
                            {
                                wksheet.Cells[(index + startRow + 1), (col + startCol)].HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                            }

                            // The write-back below runs after every column, not once per row, so
                            // each pass overwrites the last. The objects end up with values based
                            // on the accumulators as they stand after the final column.
                            double OtherTotalArea = 0.00;
                            if (getOtherObjs != null)
                            {
                                OtherTotalArea = getOtherObjs.Sum(x => x.RoomArea);
                            }

                            if (groupFirst.GFA_Concession_Definition == BalConcession || groupFirst.GFA_Concession_Definition == UnderBalConcession)
                            {

                                // Spreads the balcony's accountable area over the balcony objects
                                // by share of area. For example, balconies of 2 and 4 m² with
                                // BalGFA 3 get 1 and 2 accountable and 1 and 2 exempted. A zero
                                // provided total makes the double division give NaN or infinity
                                // rather than throw.
                                concessionAObjects.ToList().ForEach(n => n.AccountableGFA = Math.Round(n.RoomArea * BalGFA / providBalcony, 3));
                                concessionAObjects.ToList().ForEach(n => n.ExemptedGFAarea = Math.Round(n.RoomArea - n.AccountableGFA, 3));
                                if (getOtherObjs != null)
                                {
                                    // The other objects take their share of the UP accountable
                                    // area and UP exemption, each split by that object's share of
                                    // their combined room area.
                                    getOtherObjs.ToList().ForEach(n => n.AccountableGFA = Math.Round(n.RoomArea * UPGFA / OtherTotalArea, 3));
                                    getOtherObjs.ToList().ForEach(n => n.ExemptedGFAarea = Math.Round(n.RoomArea * sumAddtionalBonus12 / OtherTotalArea, 3));
                                }
                            }

                            else if (groupFirst.GFA_Concession_Definition == UPConcession || groupFirst.GFA_Concession_Definition == UnderUPConcession)
                            {
                                // Same proportional split for UP rows: UP objects share UPGFA, and
                                // the balcony objects brought in through a combined platform share
                                // BalGFA and the balcony exemption.
                                concessionAObjects.ToList().ForEach(n => n.AccountableGFA = Math.Round(n.RoomArea * UPGFA / providUFS, 3));
                                concessionAObjects.ToList().ForEach(n => n.ExemptedGFAarea = Math.Round(n.RoomArea - n.AccountableGFA, 3));
                                if (getOtherObjs != null)
                                {
                                    getOtherObjs.ToList().ForEach(n => n.AccountableGFA = Math.Round(n.RoomArea * BalGFA / OtherTotalArea, 3));
                                    getOtherObjs.ToList().ForEach(n => n.ExemptedGFAarea = Math.Round(n.RoomArea * sumAddtionalBonus5 / OtherTotalArea, 3));
                                }
                            }

                            double combinedACPlatfromArea = 0.00;
                            if (allCombinedACPlatfrom != null)
                            {
                                combinedACPlatfromArea = allCombinedACPlatfrom.Sum(n => n.RoomArea);
                                // Each AC platform gets a share of ACGFA and of the AC exemption
                                // in proportion to its area, using the total of the selected
                                // platforms.
                                allCombinedACPlatfrom.ToList().ForEach(n => n.AccountableGFA = Math.Round(n.RoomArea * ACGFA / combinedACPlatfromArea, 3));
                                allCombinedACPlatfrom.ToList().ForEach(n => n.ExemptedGFAarea = Math.Round(n.RoomArea * sumAdditionalAC / combinedACPlatfromArea, 3));

                                // Flags the platforms by row kind using the Parameters values:
                                // under-area rows mark them as lying under a combined platform,
                                // and balcony or UP rows mark them as combined platforms.
                                if (groupFirst.GFA_Concession_Definition == parset.UnderBalConcessionValue
                                    || groupFirst.GFA_Concession_Definition == parset.UnderUPConcessionValue)
                                {
                                    allCombinedACPlatfrom.ToList().ForEach(f => f.isAreaUnderCombinedACPlatform = true);
                                }
                                else if (groupFirst.GFA_Concession_Definition == parset.BalConcessionValue
                                    || groupFirst.GFA_Concession_Definition == parset.UPConcessionValue)
                                {
                                    allCombinedACPlatfrom.ToList().ForEach(f => f.isCombinedACPlatform = true);
                                }

                            }
                        }


                        // Reached only for rows that were written, since skipped groups continue
                        // before this point.
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the Type column stops the remaining groups; the cells
                // already written stay on the sheet.
                MessageBox.Show(ex.Message);
            }

            // The caller can use the returned row count to place whatever follows this table.
            return index;
        }
    }
}
