/*
 * Builds an area table on an Excel worksheet that lists, for each premises and floor, the balcony,
 * utility platform (UP) and AC platform areas, with their exempted and accountable GFA & SC. The
 * balcony/UP objects are grouped by premises location, level and premises ID, and then by
 * concession definition. AreaObject.BalsorUPsSameMultiplex expands each group into its multiplex
 * balcony and UP areas, and the code matches AC platforms on the same premises and level. Some
 * groups get no row: UP groups already counted in a balcony row, and upper levels of a multi-level
 * multiplex. Each remaining row is filled column by column from the header names, and the computed
 * shares are written back onto the area objects.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Writes one row per reported concession group, starting one row below startRow at column
        /// startCol. Orangetable1 picks the capped exemption rule; otherwise the whole provided
        /// area is exempted once the size checks pass. BalUPAObjs and ACPlatforms are also searched
        /// directly by premises and level, and Rooms is only handed to the multiplex lookup.
        /// </summary>
        public static void Item5_12Areat1Backup(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, string titleName, IEnumerable<AreaObject> BalUPAObjs, IEnumerable<AreaObject> ACPlatforms, IEnumerable<AreaObject> Rooms, bool Orangetable1)
        {
            try
            {
                // The title and header cells are written before any data, so the header list in
                // ExcelData.HeaderNames fixes both the columns and the order in which they are
                // computed below.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange);
                // These accumulators are shared between the column cases of one row. Later columns
                // (exemption, accountable, totals) read values that earlier columns set, so the
                // header order matters.
                double TotalArea = 0;
                double count = 0;
                int i = 0;
                string areaType = null;
                double floorlevelArea = 0;
                double providUP = 0, AdditionalUP = 0;
                double providBalcony = 0, AdditionalBalcony = 0;
                double AdditionalACarea = 0;
                double AdditionalACExempted = 0;
                double SameMultiplexBalUPareas = 0;
                double AfterBouns_SameMultiplexBalUPareas = 0;
                double MinArea = 0;
                double MaxArea = 0;
                double BalGFA = 0;
                double UPGFA = 0;
                double ACGFA = 0;
                // These literal concession and AC placement labels are compared for exact equality
                // against GFA_Concession_Definition and Combined_AC_Platform. Any difference in
                // spelling means a group matches none of the branches.
                string BalConcession = "05 Balcony";
                string UnderBalConcession = "05 Covered area underneath Balcony";
                string UPConcession = "12 Utility platform";
                string UnderUPConcession = "12 Covered area underneath Utility Platform";
                string InBalcony = "in Balcony";
                string InUP = "in Utility Platform";
                string InBalconyUP = "in combined Balcony and Utility Platform";
                Parameters.Parameters param = new Parameters.Parameters();

                // Each floor group holds every balcony/UP object sharing one premises location,
                // level name and premises ID.
                var FloorGroups = BalUPAObjs.GroupBy(g => new { g.PremiseLocation, g.LevelName, g.PremiseID });
                foreach (var FloorType in FloorGroups)
                {
                    var ConcessionGroup = FloorType.GroupBy(g => g.GFA_Concession_Definition);
                    // Counts and picks elements by index from the lazy grouping, so the grouping
                    // is re-evaluated on each Count and ElementAt call.
                    for (int j = 0; j < ConcessionGroup.Count(); j++)
                    {
                        var sameConcessionArea = ConcessionGroup.ElementAt(j);
                        var f = sameConcessionArea.FirstOrDefault();

                        // Resets every per-row value so that nothing from the previous concession
                        // group leaks into this row. Only i, which numbers the output rows,
                        // carries across groups.
                        TotalArea = 0;
                        floorlevelArea = 0;
                        MinArea = 0;
                        providUP = 0; AdditionalUP = 0;
                        providBalcony = 0; AdditionalBalcony = 0;
                        AdditionalACarea = 0;
                        AdditionalACExempted = 0;
                        MaxArea = 0;
                        BalGFA = 0;
                        UPGFA = 0;
                        ACGFA = 0;
                        SameMultiplexBalUPareas = 0;
                        AfterBouns_SameMultiplexBalUPareas = 0;
                        IEnumerable<AreaObject> SameMultiplexBalconyArea = null, SameMultiplexUPArea = null;
                        // Returns the objects that make up this row and fills the two ref
                        // sequences with the multiplex balcony and UP areas. The balcony sequence
                        // is used below without a null check, so it must come back non-null.
                        var SameLevelPremiseBalOROP = AreaObject.BalsorUPsSameMultiplex(sameConcessionArea, BalUPAObjs, Rooms, true, ref SameMultiplexBalconyArea, ref SameMultiplexUPArea);

                        // The multiplex balcony set drives the unit-area column and the
                        // first-balcony priority check.
                        IEnumerable<AreaObject> FirstBalGroupObject = SameMultiplexBalconyArea;
                        // Collects the AC platforms placed in a balcony, a UP or both that share
                        // premises location, level and premises ID with any multiplex balcony
                        // object. Grouping by Id and taking the first of each removes duplicates
                        // that arise when several balconies sit on the same premises.
                        IEnumerable<AreaObject> Comb_ACPlatform = (from n in SameMultiplexBalconyArea.SelectMany(s => ACPlatforms.Where(n => n.PremiseLocation == s.PremiseLocation && n.Level.Name == s.Level.Name && n.PremiseID == s.PremiseID
                                                                                                                                                                     && (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP
                                                                                                                                                                      || n.Combined_AC_Platform == InBalcony))) group n by n.Id into sl select sl.AsEnumerable().FirstOrDefault());
                        // Covered-underneath groups (when the concession equals the parameter
                        // object's under-balcony or under-UP value) look up AC platforms on this
                        // group's own premises and level instead of through the balcony set.
                        if (f.GFA_Concession_Definition == param.UnderBalConcessionValue || f.GFA_Concession_Definition == param.UnderUPConcessionValue)
                        {
                            Comb_ACPlatform = ACPlatforms.Where(n => n.PremiseLocation == f.PremiseLocation && n.Level.Name == f.Level.Name && n.PremiseID == f.PremiseID
                                                                                                                                                                    && (n.Combined_AC_Platform == InBalconyUP || n.Combined_AC_Platform == InUP
                                                                                                                                                                    || n.Combined_AC_Platform == InBalcony));
                        }

                        // Area Covered by AC Platform
                        IEnumerable<AreaObject> ACareaGroupObject = null;
                        IEnumerable<AreaObject> SecondBalGroupObject = null;

                        // Prefers AC platforms that sit in combined balcony and UP. When any
                        // exist, the UP set becomes the second group so that both areas land in
                        // one row. Otherwise it falls back to platforms placed only in the balcony
                        // or only in the UP, depending on the concession. A concession that
                        // matches none of the four labels leaves both variables null.
                        if (Comb_ACPlatform.Any() && (Comb_ACPlatform != null))
                        {
                            if (f.GFA_Concession_Definition == BalConcession)
                            {
                                ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACareaGroupObject != null && ACareaGroupObject.Count() > 0)
                                {
                                    SecondBalGroupObject = SameMultiplexUPArea;
                                }
                                else
                                {
                                    ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InBalcony);
                                }
                            }
                            else if (f.GFA_Concession_Definition == UPConcession)
                            {
                                ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACareaGroupObject != null && ACareaGroupObject.Count() > 0)
                                {
                                    SecondBalGroupObject = SameMultiplexUPArea;

                                }
                                else
                                {
                                    ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InUP);
                                }
                            }
                            else if (f.GFA_Concession_Definition == UnderBalConcession)
                            {
                                ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACareaGroupObject != null && ACareaGroupObject.Count() > 0)
                                {
                                    SecondBalGroupObject = SameMultiplexUPArea;
                                }
                                else
                                {
                                    ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InBalcony);
                                }
                            }
                            else if (f.GFA_Concession_Definition == UnderUPConcession)
                            {
                                ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InBalconyUP);
                                if (ACareaGroupObject != null && ACareaGroupObject.Count() > 0)
                                {
                                    SecondBalGroupObject = SameMultiplexUPArea;
                                }
                                else
                                {
                                    ACareaGroupObject = Comb_ACPlatform.Where(n => n.Combined_AC_Platform == InUP);
                                }
                            }
                        }
                        // The UP group is dropped when a combined AC platform and a balcony exist
                        // on the same premises and level, because the balcony row already carries
                        // the UP area.
                        if (f.GFA_Concession_Definition == UPConcession && ACPlatforms.Any(n => n.PremiseLocation == f.PremiseLocation && n.PremiseID == f.PremiseID && n.Level.Name == f.Level.Name && n.Combined_AC_Platform == InBalconyUP)
                            && BalUPAObjs.Any(n => n.PremiseLocation == f.PremiseLocation && n.PremiseID == f.PremiseID && n.Level.Name == f.Level.Name && n.GFA_Concession_Definition == BalConcession))
                        {
                            // Skip the loop if no AC covered by UP, that means it was affected from bonus
                            // The UP area will included in the Balcony area group (not vise versa)
                            continue;
                        }
                        // Same rule for the covered-underneath case: an under-UP group is dropped
                        // when a combined AC platform and an under-balcony group share its
                        // premises and level.
                        if (f.GFA_Concession_Definition == UnderUPConcession && ACPlatforms.Any(n => n.PremiseLocation == f.PremiseLocation && n.PremiseID == f.PremiseID && n.Level.Name == f.Level.Name && n.Combined_AC_Platform == InBalconyUP)
                            && BalUPAObjs.Any(n => n.PremiseLocation == f.PremiseLocation && n.PremiseID == f.PremiseID && n.Level.Name == f.Level.Name && n.GFA_Concession_Definition == UnderBalConcession))
                        {
                            continue;
                        }
                        // That give priority to first balcony
                        if (FirstBalGroupObject?.FirstOrDefault()?.Multiplex_ID != null && !string.IsNullOrEmpty(FirstBalGroupObject?.FirstOrDefault()?.Multiplex_ID))
                        {
                            // For a multiplex (first balcony has a Multiplex_ID), a UP or under-UP
                            // group with combined AC and a non-empty second group is skipped.
                            // SecondBalGroupObject is dereferenced here without a null check, so
                            // this branch relies on it having been set above.
                            if (((f.GFA_Concession_Definition == UPConcession || f.GFA_Concession_Definition == UnderUPConcession) && Comb_ACPlatform.Where(w => w.Combined_AC_Platform == InBalconyUP).Any()) && SecondBalGroupObject.Any())
                            {
                                continue;
                            }
                            else
                            {
                                // When the first balcony set holds more than one object, only the
                                // level with the lowest elevation among the row's objects gets a
                                // row. For example, a multiplex on levels at 3.0 m and 6.0 m is
                                // reported once, on the 3.0 m level.
                                var balLevels = FirstBalGroupObject.Select(s => s.Level);
                                if (balLevels.Count() > 1 && f.Level.Name != SameLevelPremiseBalOROP.OrderBy(o => o.Level?.Elevation).FirstOrDefault()?.LevelName)
                                {
                                    continue;
                                }
                            }
                        }
                        // Walks the headers in order. Each case both writes its cell and updates
                        // the shared accumulators, so dependent columns must come after the
                        // columns they read.
                        for (int k = 0; k < ExcelData.HeaderNames.Count; k++)
                        {
                            // Header labels, including the embedded CR LF line breaks, must match
                            // these case strings exactly. A header with no matching case gets no
                            // value but is still formatted.
                            switch (ExcelData.HeaderNames[k])
                            {
                                case "Premises Location":
                                    // CombinedIDStr joins the values from every object in the row,
                                    // so a multiplex row can show several locations, levels or IDs
                                    // in one cell.
                                    wksheet.Cells[i + startRow + 1, k + startCol] = CombinedIDStr(SameLevelPremiseBalOROP.Select(s => s.PremiseLocation), false);
                                    break;
                                case "Floor Level":
                                    wksheet.Cells[i + startRow + 1, k + startCol] = CombinedIDStr(SameLevelPremiseBalOROP.Select(s => s.LevelName), false);
                                    break;
                                case "Premises ID":
                                    wksheet.Cells[i + startRow + 1, k + startCol] = CombinedIDStr(SameLevelPremiseBalOROP.Select(s => s.PremiseID), false);
                                    break;
                                case "Type":
                                    try
                                    {
                                        // The base type comes from the concession. Anything not a
                                        // balcony concession is treated as UP. The first AC
                                        // platform then decides the suffix: "in Balcony" on a
                                        // balcony row gives "Balcony AC", and a combined platform
                                        // gives "Balcony UP AC" whatever the base type.
                                        if (f.GFA_Concession_Definition == "05 Balcony" ||
                                            f.GFA_Concession_Definition == "05 Covered area underneath Balcony")
                                        {
                                            areaType = "Balcony";
                                        }
                                        else
                                        {
                                            areaType = "UP";
                                        }
                                        if (ACareaGroupObject != null && ACareaGroupObject.Count() > 0)
                                        {
                                            if (ACareaGroupObject.FirstOrDefault().Combined_AC_Platform == "in Balcony"
                                                && areaType == "Balcony")
                                            {
                                                areaType = "Balcony AC";
                                            }
                                            else if (ACareaGroupObject.FirstOrDefault().Combined_AC_Platform == "in Utility Platform"
                                                     && areaType == "UP")
                                            {
                                                areaType = "UP AC";
                                            }
                                            else if (ACareaGroupObject.FirstOrDefault().Combined_AC_Platform == "in combined Balcony and Utility Platform")
                                            {
                                                areaType = "Balcony UP AC";
                                            }

                                        }
                                        // Prefixes covered-underneath concessions. For example,
                                        // "05 Covered area underneath Balcony" with a balcony-only
                                        // AC platform becomes "Covered area underneath Balcony
                                        // AC".
                                        if (f.GFA_Concession_Definition.Contains("Covered area underneath"))
                                        {
                                            areaType = "Covered area underneath " + areaType;
                                        }
                                        wksheet.Cells[i + startRow + 1, k + startCol] = areaType;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure here only shows a message box, and the
                                        // remaining columns of the row are still filled.
                                        System.Windows.Forms.MessageBox.Show(ex.Message);
                                    }
                                    break;
                                case "UFS of the Flat\r\n(m²)":
                                case "UFS of the residential unit (m²)":
                                    // TotalArea is the summed RoomArea of the multiplex balcony
                                    // set. It feeds the capped balcony exemption, so this column
                                    // must precede the exemption column.
                                    if (FirstBalGroupObject != null)
                                    {
                                        wksheet.Cells[i + startRow + 1, k + startCol] = TotalArea = FirstBalGroupObject.Sum(e => e.RoomArea);

                                    }

                                    break;
                                case "Area of Balcony\r\n(m²)":
                                case "Area Covered by Balcony\r\n(m²)":
                                    double areaObj1 = 0;
                                    // Own balcony groups take the area from the row objects. UP
                                    // groups take it from the second group, which is set only when
                                    // a combined AC platform is present. floorlevelArea keeps the
                                    // smallest single area for the size check.
                                    if (f.GFA_Concession_Definition == BalConcession || f.GFA_Concession_Definition == UnderBalConcession)
                                    {
                                        areaObj1 = SameLevelPremiseBalOROP.Sum(s => s.RoomArea);
                                        floorlevelArea = SameLevelPremiseBalOROP.Min(m => m.RoomArea);

                                    }
                                    // Leaves the balcony area at 0 when a UP row has no second
                                    // group, so no balcony exemption is given.
                                    if (SecondBalGroupObject != null && (f.GFA_Concession_Definition == UPConcession || f.GFA_Concession_Definition == UnderUPConcession))
                                    {
                                        areaObj1 = SecondBalGroupObject.Sum(n => n.RoomArea);
                                        floorlevelArea = SecondBalGroupObject.Min(m => m.RoomArea);
                                    }
                                    wksheet.Cells[i + startRow + 1, k + startCol] = providBalcony = areaObj1;
                                    break;
                                case "Area of UP\r\n(m²)":
                                case "Area Covered by UP\r\n(m²)":
                                    double areaObj2 = 0;
                                    // Mirrors the balcony column. MinArea is the smallest single
                                    // UP area and drives both the UP exemption and the
                                    // disqualifying size check.
                                    if (f.GFA_Concession_Definition == UPConcession || f.GFA_Concession_Definition == UnderUPConcession)
                                    {
                                        areaObj2 = SameLevelPremiseBalOROP.Sum(s => s.RoomArea);
                                        MinArea = SameLevelPremiseBalOROP.Min(m => m.RoomArea);
                                    }
                                    if (SecondBalGroupObject != null && (f.GFA_Concession_Definition == BalConcession || f.GFA_Concession_Definition == UnderBalConcession))
                                    {
                                        areaObj2 = SecondBalGroupObject.Sum(n => n.RoomArea);
                                        MinArea = SecondBalGroupObject.Min(m => m.RoomArea);
                                    }
                                    wksheet.Cells[i + startRow + 1, k + startCol] = providUP = areaObj2;
                                    break;
                                case "Area of AC Platform\r\n(m²)":
                                case "Area Covered by AC Platform\r\n(m²)":
                                    // MaxArea records the largest single AC platform. Any platform
                                    // above 0.8 m² removes every exemption for the row.
                                    if (ACareaGroupObject != null && ACareaGroupObject.Count() > 0)
                                    {
                                        wksheet.Cells[i + startRow + 1, k + startCol] = AdditionalACarea = ACareaGroupObject.Sum(m => m.RoomArea);
                                        MaxArea = ACareaGroupObject.Max(m => m.RoomArea);

                                    }
                                    else
                                    {
                                        // With no matching AC platform, the AC area is 0, so the
                                        // AC exemption below is also 0.
                                        wksheet.Cells[i + startRow + 1, k + startCol] = AdditionalACarea = 0;
                                    }
                                    break;
                                case "Max. GFA & SC Exemption for Balcony & UP\r\n(m²)":
                                case "Max. GFA & SC Exemption of the Area Covered by Balcony & UP\r\n(m²)":
                                    // The row loses all exemptions when an AC platform exceeds
                                    // 0.8, a balcony is between 0 and 2, or a UP is between 0 and
                                    // 1.5. A zero area means that kind is absent, so it does not
                                    // disqualify the row.
                                    if (MaxArea > 0.8 || (floorlevelArea > 0 && floorlevelArea < 2) || (MinArea > 0 && MinArea < 1.5))
                                    {
                                        AdditionalBalcony = 0;
                                    }
                                    else if (floorlevelArea >= 2)
                                    {
                                        if (Orangetable1)
                                        {
                                            // Capped rule: at least 1, at most 3, 2.5% of
                                            // TotalArea, and no more than half the balcony. For
                                            // example, TotalArea 80 and balcony 5 give max(1, 2) =
                                            // 2, then min(2, 3) = 2, then min(2, 2.5) = 2.
                                            // TotalArea 200 gives 5, which caps at 3.
                                            AdditionalBalcony = Math.Min(Math.Min(Math.Max(1, 0.025 * TotalArea), 3), providBalcony / 2);
                                        }
                                        else
                                        {
                                            AdditionalBalcony = providBalcony;
                                        }
                                    }
                                    // When no balcony passes the size check (floorlevelArea 0),
                                    // AdditionalBalcony keeps its reset value of 0.
                                    if (MaxArea > 0.8 || (floorlevelArea > 0 && floorlevelArea < 2) || (MinArea > 0 && MinArea < 1.5))
                                    {
                                        AdditionalUP = 0;
                                    }
                                    else if (MinArea >= 1.5)
                                    {
                                        // Under the capped rule, a qualifying UP gets a flat 0.75
                                        // whatever its size.
                                        if (Orangetable1)
                                        {
                                            AdditionalUP = 0.75;
                                        }
                                        else
                                        {
                                            AdditionalUP = providUP;
                                        }
                                    }
                                    // A qualifying row exempts its whole AC area. With no AC,
                                    // MaxArea and AdditionalACarea are both 0, so the exemption
                                    // stays 0.
                                    if (MaxArea > 0.8 || (floorlevelArea > 0 && floorlevelArea < 2) || (MinArea > 0 && MinArea < 1.5))
                                    {
                                        AdditionalACExempted = 0;
                                    }
                                    else if (MaxArea <= 0.8)
                                    {
                                        AdditionalACExempted = AdditionalACarea;
                                    }
                                    // The running exempted total includes the AC exemption, but
                                    // the cell shows only balcony plus UP.
                                    SameMultiplexBalUPareas = AdditionalBalcony + AdditionalUP + AdditionalACExempted;
                                    wksheet.Cells[i + startRow + 1, k + startCol] = (AdditionalBalcony + AdditionalUP);

                                    break;
                                case "Accountable GFA & SC for Balcony & UP & AC Platform\r\n(m²)":
                                case "Accountable GFA & SC of the Area Covered by Balcony & UP & AC Platform\r\n(m²)":
                                    // Accountable area is the provided total less all exemptions.
                                    // For example, balcony 5, UP 2 and AC 0.6 with exemptions 2,
                                    // 0.75 and 0.6 give 7.6 − 3.35 = 4.25, split into balcony 3,
                                    // UP 1.25 and AC 0.
                                    AfterBouns_SameMultiplexBalUPareas = providBalcony + providUP + AdditionalACarea - SameMultiplexBalUPareas;
                                    BalGFA = providBalcony - AdditionalBalcony;
                                    UPGFA = providUP - AdditionalUP;
                                    ACGFA = AdditionalACarea - AdditionalACExempted;
                                    wksheet.Cells[i + startRow + 1, k + startCol] = AfterBouns_SameMultiplexBalUPareas;

                                    break;
                                case "No. of Floor":
                                    wksheet.Cells[i + startRow + 1, k + startCol] = f.NoofStory;
                                    break;
                                case "Total GFA & SC of Balcony Exempted\r\n(m²)":
                                    // Per-floor exemptions are multiplied by NoofStory of the
                                    // group's first object to give the total over repeated floors.
                                    wksheet.Cells[i + startRow + 1, k + startCol] = (AdditionalBalcony * f.NoofStory);
                                    break;
                                case "Total GFA & SC of UP Exempted\r\n(m²)":
                                    wksheet.Cells[i + startRow + 1, k + startCol] = (AdditionalUP * f.NoofStory);
                                    break;
                                case "GFA & SC of Area Covered by Balcony Exempted\r\n(m²)":
                                case "GFA & SC of Balcony Exempted\r\n(m²)":
                                    wksheet.Cells[i + startRow + 1, k + startCol] = AdditionalBalcony;
                                    // Writes the per-floor exemption back onto the group's first
                                    // object, so other code reading BalExemptedArea sees the same
                                    // figure.
                                    f.BalExemptedArea = AdditionalBalcony;
                                    break;
                                case "GFA & SC of UP Exemptd\r\n(m²)":
                                case "GFA & SC of the Area Covered by UP Exempted\r\n(m²)":
                                    wksheet.Cells[i + startRow + 1, k + startCol] = AdditionalUP;
                                    f.UPExemptedArea = AdditionalUP;
                                    break;
                            }
                            // Formatting reads the displayed Text of the cell just written. Cells
                            // for headers without a case are formatted too.
                            string cellText = wksheet.Cells[i + startRow + 1, k + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, cellText, wksheet, k, i);
                            // Column indexes 0 to 3 and 12 are centred and all others
                            // right-aligned. This assumes a fixed header layout.
                            if (k <= 3 || k == 12)
                            {
                                wksheet.Cells[i + startRow + 1, k + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                            }
                            else
                            {
                                wksheet.Cells[i + startRow + 1, k + startCol].HorizontalAlignment = XlHAlign.xlHAlignRight;
                            }
                            count = count + BalUPAObjs.Count();
                            // Everything from here to the end of the loop body runs after every
                            // column, not once per row. Each pass overwrites the per-object
                            // shares, so the values left after the last header are the ones that
                            // stay.
                            double OtherTotalArea = 0;
                            if (SecondBalGroupObject != null)
                            {
                                OtherTotalArea = SecondBalGroupObject.Sum(x => x.RoomArea);
                            }
                            // Splits the accountable and exempted area over the row objects in
                            // proportion to RoomArea. For example, balconies of 3 and 2 with
                            // BalGFA 3 and providBalcony 5 get accountable 1.8 and 1.2, leaving
                            // exempted 1.2 and 0.8.
                            if (f.GFA_Concession_Definition == BalConcession || f.GFA_Concession_Definition == UnderBalConcession)
                            {
                                SameLevelPremiseBalOROP.ToList().ForEach(n => n.AccountableGFA = (n.RoomArea * BalGFA) / providBalcony);
                                SameLevelPremiseBalOROP.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);
                                if (SecondBalGroupObject != null)
                                {
                                    // The second group's UP share is split by each object's part
                                    // of the group's own total area, using the UP accountable and
                                    // exempted figures.
                                    SecondBalGroupObject.ToList().ForEach(n => n.AccountableGFA = (n.RoomArea * UPGFA) / OtherTotalArea);
                                    SecondBalGroupObject.ToList().ForEach(n => n.ExemptedGFAarea = (n.RoomArea * AdditionalUP) / OtherTotalArea);
                                }

                            }
                            else if (f.GFA_Concession_Definition == UPConcession || f.GFA_Concession_Definition == UnderUPConcession)
                            {
                                // The same proportional split for UP rows, with the balcony
                                // figures going to the second group.
                                SameLevelPremiseBalOROP.ToList().ForEach(n => n.AccountableGFA = (n.RoomArea * UPGFA) / providUP);
                                SameLevelPremiseBalOROP.ToList().ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);
                                if (SecondBalGroupObject != null)
                                {
                                    SecondBalGroupObject.ToList().ForEach(n => n.AccountableGFA = (n.RoomArea * BalGFA) / OtherTotalArea);
                                    SecondBalGroupObject.ToList().ForEach(n => n.ExemptedGFAarea = (n.RoomArea * AdditionalBalcony) / OtherTotalArea);
                                }
                            }
                            double CombinedACPlatformArea = 0;
                            if (ACareaGroupObject != null)
                            {
                                CombinedACPlatformArea = ACareaGroupObject.Sum(n => n.RoomArea);
                                // AC platforms share ACGFA and the AC exemption in proportion to
                                // RoomArea over the summed AC area.
                                ACareaGroupObject.ToList().ForEach(n => n.AccountableGFA = (n.RoomArea * ACGFA) / CombinedACPlatformArea);
                                ACareaGroupObject.ToList().ForEach(n => n.ExemptedGFAarea = (n.RoomArea * AdditionalACExempted) / CombinedACPlatformArea);
                                // Marks the AC platforms with one of two flags, depending on
                                // whether the concession equals the parameter object's
                                // covered-underneath value or its balcony/UP value.
                                if (f.GFA_Concession_Definition == param.UnderBalConcessionValue || f.GFA_Concession_Definition == param.UnderUPConcessionValue)
                                {
                                    ACareaGroupObject.ToList().ForEach(n => n.isAreaUnderCombinedACPlatform = true);
                                }
                                else if (f.GFA_Concession_Definition == param.BalConcessionValue || f.GFA_Concession_Definition == param.UPConcessionValue)
                                {
                                    ACareaGroupObject.ToList().ForEach(n => n.isCombinedACPlatform = true);
                                }
                            }
                        }
                        // The row index advances only after a row is written. Skipped groups leave
                        // no blank lines.
                        i++;
                    }

                }


            }
            catch (Exception ex)
            {
                // Any exception stops the whole table at that point and shows only its message.
                // Rows already written stay on the sheet.
                MessageBox.Show(ex.Message);
            }
        }

    }
           
}
