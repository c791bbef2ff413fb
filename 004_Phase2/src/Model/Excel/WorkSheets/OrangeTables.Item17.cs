/*
 * Fills two orange tables on an Excel worksheet, one row per group of area objects, and splits
 * each group's trellis area into accountable and exempted GFA. Each method writes a title and
 * header row, then walks the header names in order and fills the matching cell for the current
 * group. Cells computed earlier in that walk feed later ones through local variables, so the
 * header list must put the area column before the percentage column, then the comparison column,
 * then the non-conformity column. The accountable GFA found for a group is spread over its objects
 * in proportion to each object's RoomArea.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        ///  1.Private Roof / Garden
        /// </summary>
        public static double Item17PrivatedataOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<Object, AreaObject>> groupedareaObjects, IEnumerable<AreaObject> TrellisAllRoofsGardens, string titleName)
        {
            // Returned to the caller.
            double typicalHGFAArea = 0;
            // Any exception, such as a failed Excel call, is shown in a message box and ends
            // filling this table; rows already written stay on the sheet.
            try
            {
                // The title is given every header name but the last, and the header row sits at
                // startRow, so data rows begin at startRow + 1.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 1).ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange);
                int rowindex = 0;
                // Each group becomes one row, at startRow + 1 + rowindex; with startRow 5 the
                // first group lands on row 6.
                foreach (var item in groupedareaObjects)
                {
                    // These per-group values are reset for every group and carry results from
                    // earlier columns to later ones in the header loop below.
                    double areaRmArea = 0d;
                    double minPrivateTrellis = 0d;
                    double privateTrellisMax = 0d;
                    double max20m2 = 0d;
                    double TrellisGFA = 0d;
                    string isAreaofPrivatetrellisGreaterthanAreaofPrivatetrellisMax = "";
                    string Level = "";
                    string trellisorgarden = "";
                    string premisesId = "";
                    string PremiseLocation = "";
                    string areaId = "";
                    int colindex = 0;
                    // Header names with no matching case leave their cell untouched but are still
                    // formatted.
                    for (int ii = 0; ii < ExcelData.HeaderNames.Count; ii++)
                    {
                        switch (ExcelData.HeaderNames[ii])
                        {
                            case "Premises Location":
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = PremiseLocation = item.FirstOrDefault()?.PremiseLocation;
                                break;
                            case "Floor Level":
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = Level = item.FirstOrDefault()?.LevelName;
                                break;
                            case "Premises ID":
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = premisesId = item.FirstOrDefault()?.PremiseID;
                                break;
                            case "Area ID":
                                // Repeated area IDs within the group are dropped before joining.
                                var generalAreaIds = item.Select(s => s.General_Area_ID).Distinct();
                                areaId = CombinedIDStr(generalAreaIds, false);
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = areaId;
                                break;
                            // The typical ground floor area column is left blank in this table.
                            case "Typical G/F Area(m²)":
                                break;
                            case "Area of the Private Roof / Garden Involved \r\n(m²)":
                                // A trellis counts for this group when its GFA_Trellis_Location
                                // appears anywhere inside the group key's string form, a substring
                                // match rather than equality.
                                var trellisLocationKey = item.Key?.ToString();

                                var filteredTrellisRoofs = TrellisAllRoofsGardens.Where(w => trellisLocationKey.Contains(w.GFA_Trellis_Location));
                                if (filteredTrellisRoofs.Any())
                                {
                                    // Matched trellises are summed per location type; with sums of
                                    // 120 for one type and 80 for another there are two sums, so
                                    // the row is labelled as trellis on both, and the smaller sum,
                                    // 80, becomes the base for the cap below.
                                    var groupedTrelises = filteredTrellisRoofs.GroupBy(g => g.GFA_Trellis_Location_Type);
                                    var groupsumares = groupedTrelises.Select(s => s.AsEnumerable().Sum(sm => sm.RoomArea));

                                    if (groupsumares.Count() > 1)
                                    {
                                        trellisorgarden = "Trellis on both Roof and Garden";
                                    }
                                    else
                                    {
                                        trellisorgarden = "";
                                    }
                                    // When no trellis matches, minPrivateTrellis stays 0, which
                                    // makes the permitted area below 0 as well.
                                    minPrivateTrellis = groupsumares.Min();
                                }
                                // Total room area of the group, rounded to three decimals; the
                                // first 20 m² go to max20m2 and the rest to TrellisGFA, so 25 m²
                                // gives 20 and 5.
                                areaRmArea = Math.Round(item.Sum(r => r.RoomArea), 3);
                                max20m2 = Math.Min(areaRmArea, 20);
                                TrellisGFA = areaRmArea - max20m2;
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = minPrivateTrellis;
                                break;
                            // Permitted area is 5% of the base capped at 20: a base of 300 gives
                            // 15, a base of 500 gives 25 and is capped to 20.
                            case "5% of the Private Roof / Garden Area subject to Max. Cap at 20m²\r\n(m²)":
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = privateTrellisMax = Math.Round(minPrivateTrellis * 0.05, 3) < 20 ? Math.Round(minPrivateTrellis * 0.05, 3) : 20;
                                break;
                            // The blank-titled column holds the comparison sign between permitted
                            // and actual trellis area; "<" marks the row as over the limit and
                            // colours the cell red.
                            case @" ":
                                if (privateTrellisMax >= areaRmArea)
                                {
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol] = isAreaofPrivatetrellisGreaterthanAreaofPrivatetrellisMax = "≥";
                                }
                                else
                                {
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol] = isAreaofPrivatetrellisGreaterthanAreaofPrivatetrellisMax = "<";

                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                }
                                break;
                            case "Area of trellis\r\n(m²)":
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = areaRmArea;
                                break;
                            // Relies on the comparison column having run first in this row.
                            case "Non-Comformity check":
                                var lisoferrors = new List<string> { };
                                if (isAreaofPrivatetrellisGreaterthanAreaofPrivatetrellisMax == "<")
                                {
                                    // When over the limit the whole trellis area becomes
                                    // accountable and nothing is exempted: with 18 m² of trellis
                                    // against 15 permitted, TrellisGFA becomes 18.
                                    lisoferrors.Add("Total trellis size exceeds max. permitted area");
                                    TrellisGFA = areaRmArea;
                                    max20m2 = 0;
                                }
                                // The both-roof-and-garden label is added even when empty, so the
                                // message can carry one or both notes.
                                lisoferrors.Add(trellisorgarden);
                                var errorstring = CombinedIDStr(lisoferrors, false);
                                wksheet.Cells[rowindex + startRow + 1, ii + startCol] = errorstring;

                                // The check result is attached to the first object of the group
                                // only.
                                item.FirstOrDefault().ComfortableCheck = new ComfortableCheck { Message = errorstring, SheetName = wksheet.Name };
                                // Only a non-empty message turns the cell red.
                                if (errorstring != "")
                                {
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                }
                                break;

                        }
                        // The cell's displayed text, not its stored value, is passed on for
                        // formatting.
                        var cellVal = wksheet.Cells[rowindex + startRow + 1, ii + startCol].Text as string;
                        TablesData.FormatCells(startRow, startCol, cellVal, wksheet, ii, rowindex);

                        {
                            // Runs after every column, so the last pass uses the final TrellisGFA,
                            // including the override set by the non-conformity check; each object
                            // gets TrellisGFA times its share of the group's room area, e.g. 5 m²
                            // spread over objects of 15 and 10 gives 3 and 2, and the rest of each
                            // room area is exempted. When the group's total room area is 0 the
                            // double division yields NaN.
                            var areaObjects = item.AsEnumerable().ToList();
                            var TotalRmArea = areaObjects.Sum(n => n.RoomArea);
                            areaObjects.ForEach(n => n.AccountableGFA = TrellisGFA * n.RoomArea / TotalRmArea);
                            areaObjects.ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);
                        }
                    }
                    rowindex++;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
            }

            return typicalHGFAArea;
        }


        /// <summary>
        /// 2.  Common Roof/ Common Garden
        /// </summary>
        public static void Item17Commondata(
            ExcelSheetData ExcelData,
            Worksheet wksheet,
            int startRow,
            int startCol,
            IEnumerable<AreaObject> RoofGardens,
            IEnumerable<IGrouping<Object, AreaObject>> groupedConcessionareaObjects,
            string titleName
            )
        {
            // Any exception is shown in a message box and stops the table; rows already written
            // remain.
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 1).ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange);
                // Running totals across all groups; accountableGFA also feeds the per-object split
                // after each row.
                double typicalHGFAArea = 0;
                int rowindex = 0;
                // Declared outside the group loop, so these keep their last values into the next
                // group until their column overwrites them.
                double areaRmArea = 0;
                double fifteepercent = 0;
                double Remainingtrellis = 0;
                double twentypercentGFA = 0;
                double accountableGFA = 0;
                double remainingtrellisGFA = 0;
                string isremainingtrellisGFAGreaterthanRemainingtrellisGFAallowedMax = "";
                double areaRmArea20Max = 0;

                foreach (var item in groupedConcessionareaObjects)
                {
                    // Common roof and garden objects are matched to this group on location, level
                    // and premises of its first object; an empty group matches nothing.
                    AreaObject firstAreaObject = item.FirstOrDefault();
                    IEnumerable<AreaObject> RoofGardNsFiltered = new List<AreaObject> { };
                    if (firstAreaObject != null)
                    {
                        RoofGardNsFiltered = RoofGardens.Where(n =>
                         n.GFA_Trellis_Location == firstAreaObject.GFA_Trellis_Location
                      && n.LevelName == firstAreaObject.LevelName
                     && n.PremiseID == firstAreaObject.PremiseID
                     );
                    }

                    // Reset for each group so the per-object split below covers only this group's
                    // objects.
                    areaRmArea20Max = 0;
                    twentypercentGFA = 0;
                    for (int ii = 0; ii < ExcelData.HeaderNames.Count; ii++)
                    {
                        // An empty group writes nothing, yet rowindex still advances, leaving a
                        // blank row.
                        if (item.Any())
                        {
                            switch (ExcelData.HeaderNames[ii])
                            {
                                case "Premises Location":
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol] = item.FirstOrDefault()?.PremiseLocation;
                                    break;
                                case "Floor Level":
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol] = item.FirstOrDefault()?.LevelName;
                                    break;
                                case "Area ID":
                                    // Area IDs are joined without removing duplicates here.
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol] = CombinedIDStr(item.Select(pr => pr.General_Area_ID), false);
                                    break;

                                case "Typical G/F Area(m²)":

                                    break;
                                case "Area of the Common Roof Involved\r\n(m²)":

                                    // The involved area is the summed room area of the matched
                                    // common roofs and gardens, not of the group itself.
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol] = areaRmArea = RoofGardNsFiltered.Sum(s => s.RoomArea);
                                    break;
                                case "5% of the Common Roof Area\r\n(m²)":
                                case "10% of the Common Garden Area\r\n(m²)":
                                case "10% of the Common Roof Area\r\n(m²)":

                                    // One case serves three headers; text containing "5%" takes
                                    // 5%, the others take 10%, so an 800 m² area gives 40 or 80.
                                    if (ExcelData.HeaderNames[ii].Contains("5%"))
                                    {

                                        wksheet.Cells[rowindex + startRow + 1, ii + startCol] = fifteepercent = Math.Round(areaRmArea * 0.05, 3);
                                    }
                                    else
                                    {
                                        wksheet.Cells[rowindex + startRow + 1, ii + startCol] = fifteepercent = Math.Round(areaRmArea * 0.10, 3);
                                    }
                                    // Each object's first 20 m² go to areaRmArea20Max and the
                                    // excess to twentypercentGFA: objects of 30 and 12 give 32 and
                                    // 10.
                                    foreach (var g in item)
                                    {
                                        
                                        if (g.RoomArea > 20)
                                        {
                                            twentypercentGFA += (g.RoomArea - 20);
                                            areaRmArea20Max += 20;
                                        }
                                        else
                                        {
                                            twentypercentGFA += 0;
                                            areaRmArea20Max += g.RoomArea;
                                        }

                                    }

                                    break;
                                case @" ":

                                    // If the percentage allowance covers the capped area, that
                                    // capped area is exempted; otherwise nothing is exempted and
                                    // the cell turns red.
                                    if (fifteepercent >= areaRmArea20Max)
                                    {
                                        wksheet.Cells[rowindex + startRow + 1, ii + startCol] = isremainingtrellisGFAGreaterthanRemainingtrellisGFAallowedMax = "≥";
                                        remainingtrellisGFA = areaRmArea20Max;
                                    }
                                    else
                                    {
                                        wksheet.Cells[rowindex + startRow + 1, ii + startCol] = isremainingtrellisGFAGreaterthanRemainingtrellisGFAallowedMax = "<";

                                        wksheet.Cells[rowindex + startRow + 1, ii + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        remainingtrellisGFA = 0;
                                    }
                                    Remainingtrellis += remainingtrellisGFA;
                                    // Accountable GFA is the excess over 20 plus the capped part
                                    // minus what was exempted: with 80 allowed against 32 it is 10
                                    // + 32 − 32 = 10, with 20 allowed it is 10 + 32 − 0 = 42.
                                    accountableGFA = twentypercentGFA + areaRmArea20Max - remainingtrellisGFA;
                                    typicalHGFAArea += accountableGFA;
                                    break;

                                case "Area of trellis\r\n(m²)":
                                    // The group's own trellis area, rounded to three decimals.
                                    wksheet.Cells[rowindex + startRow + 1, ii + startCol] = Math.Round(item.AsEnumerable().Sum(s => s.RoomArea),3);
                                    break;
                                case "Non-Comformity check":
                                    // Uses the sign left by the comparison column; a row that
                                    // passes writes no message and sets no check on its objects.
                                    if (isremainingtrellisGFAGreaterthanRemainingtrellisGFAallowedMax == "<")
                                    {

                                        wksheet.Cells[rowindex + startRow + 1, ii + startCol] = "Total trellis size exceeds max. permitted area";
                                        wksheet.Cells[rowindex + startRow + 1, ii + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        // The check is stored on the group's first object only.
                                        item.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
                                        item.FirstOrDefault().ComfortableCheck.Message = ("Total trellis size exceeds max. permitted area");
                                        item.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
                                    }

                                    break;

                             }
                            // Formatting uses the cell's displayed text and runs only for
                            // non-empty groups.
                            var cellVal = wksheet.Cells[rowindex + startRow + 1, ii + startCol].Text as string;
                            TablesData.FormatCells(startRow, startCol, cellVal, wksheet, ii, rowindex);
                        }


                    }
                    rowindex++;

                    {
                        // Runs once per group after all columns, spreading accountableGFA by each
                        // object's share of room area; the remainder of each room area is
                        // exempted. A zero total room area makes the division yield NaN.
                        var areaObjects = item.AsEnumerable().ToList();
                        var TotalRmArea = areaObjects.Sum(n => n.RoomArea);
                        areaObjects.ForEach(n => n.AccountableGFA = accountableGFA * n.RoomArea / TotalRmArea);
                        areaObjects.ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows only the exception message; the method returns nothing either way.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

    }

}
