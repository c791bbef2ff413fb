/*
 * Writes one Excel table of storeys and flats: a merged title row above startRow, a header row at
 * startRow, one data row per premise group from startRow + 1 down, and two totals rows below
 * those. The premise groups are regrouped by elevation and walked in order. Each group either
 * becomes a row or is folded into the next group on the same elevation that has the same
 * typical-level range. Each written row's storeys, flat count and UFA/UFS sums feed three running
 * totals, which the totals rows write at the end. The return value is the number of data rows
 * written.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Documents;
using Phase2.Model.Calculation;
using Phase2.Model.Parameters;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// The table spans rows startRow - 1 through Count + startRow + 2, and one column per entry
        /// in ExcelData.HeaderNames from startCol onward.
        /// </summary>
        public  static int ItemStory_Flatdata1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<AreaObject> rooms, IGrouping<string, Autodesk.Revit.DB.Level> levels, MultiplexData MData, IEnumerable<IGrouping<(string PremiseID, double Elevation, string Premise_Location), AreaObject>> GroupedAObjsbyPremiseLocationElevationPremiseID, string titleName)
        {
            // Count is both the number of data rows written and the row offset: the next row goes
            // at Count + startRow + 1, so every written row must be followed by Count++.
            var Count = 0;
            Parameters.Parameters Para = new Parameters.Parameters();
            try
            {
                // The title sits one row above startRow, so startRow must be at least 2 for the
                // title to have a worksheet row.
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                // The title range covers as many columns as there are headers, from startCol to
                // startCol + HeaderNames.Count - 1.
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;

                
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    if (ExcelData.HeaderNames.ElementAt(i) == "Multiplex ID")
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    else
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    // The width is the header length plus three characters; for example, "Level"
                    // gives 8.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                    wksheet.Cells[startRow, i + startCol].RowHeight = 30;
                }


                // count acts as a flag. A value of 0 means the next written row records its storey
                // quantity, and 1 means one already has; k == 0 and folded groups reset it.
                int count = 0;
                // no totals the storeys of the rows that recorded one. sumStoreys adds the same
                // values, but only on elevations where cheat is true. sumFlats adds storey times
                // flats for every written row.
                double no = 0;
                double sumStoreys = 0;
                double sumFlats = 0;
                // Each x holds all premise groups sharing one elevation, kept in their input
                // order.
                var GroupedAObjsSamebyPremiseLocationElevationPremiseID =
                    GroupedAObjsbyPremiseLocationElevationPremiseID.GroupBy(g => g.Key.Elevation);


                foreach (var x in GroupedAObjsSamebyPremiseLocationElevationPremiseID)
                {


                    for (int k = 0; k < x.Count(); k++)
                    {
                        var GroupareaObj = x.ElementAt(k);


                        // These are the levels whose name contains the group's first LevelName. A
                        // group with no match, or whose first object has no LevelName, writes no
                        // row and changes no total.
                        var TSL = levels.Where(n => GroupareaObj.FirstOrDefault()?.LevelName != null && n.Name.Contains(GroupareaObj.FirstOrDefault().LevelName));
                        // This is true when any object on the whole elevation, not only in this
                        // group, has a UFA_Definition in DomUFSvalues. It decides whether the
                        // row's storeys also count toward the residential total.
                        var cheat = x.SelectMany(sm1 => sm1.AsEnumerable()).Any(a => Para.DomUFSvalues.Contains(a.UFA_Definition));
                        if (TSL != null && TSL.Any())
                        {
                            var premises = "";
                            double sumstorey = 0;
                            double sumUFS = 0;
                            double sumUFA = 0;
                            // Each group starts at one flat; the branches below set it to 0 for
                            // groups that count none.
                            double No_of_Flat_Room = 1;
                            double elevationLevel = 0;

                            double ElevationSameMultiplexID = 0;
                            var Multiplex_ID = GroupareaObj.FirstOrDefault().Multiplex_ID;

                            // For a multiplex group, the areas are summed over the objects that
                            // BalsorUPsSameMultiplexNew returns, rather than over the group
                            // itself.
                            if (!string.IsNullOrEmpty(Multiplex_ID))
                            {
                                var UFSList = GroupareaObj.AsEnumerable().ToList();
                                var SameMultiplexElevationList = new List<AreaObject>();
                                MultiplexData CorridorsUFSlist = AreaObject.BalsorUPsSameMultiplexNew(UFSList, SameMultiplexElevationList, rooms, false);
                                sumUFS = CorridorsUFSlist.UFSs.Sum(s => s.RoomArea);
                                sumUFA = CorridorsUFSlist.UFSs.Where(w => w.UFA_Definition == Para.UFADomValue).Sum(s => s.RoomArea);


                                    // This is the lowest elevation among the returned objects, or
                                    // 0 if none are returned.
                                    ElevationSameMultiplexID = CorridorsUFSlist.UFSs.Select(s => s.Level.Elevation)
                                        .OrderBy(o => o).FirstOrDefault();


                                    // Only the lowest level of a multiplex counts a flat: with
                                    // returned elevations 3.0 and 6.0, the group at 6.0 gets 0
                                    // flats. Both sides are rounded to three decimals, so 3.0004
                                    // and 3.0 compare equal.
                                    if (Math.Round(GroupareaObj.FirstOrDefault().Elevation, 3) != Math.Round(ElevationSameMultiplexID, 3))
                                    {
                                        No_of_Flat_Room = 0;
                                    }

                            }
                            else
                            {

                                // The area sums filter the group by the UFSvalues and UFAvalues
                                // lists; a group with no matching objects sums to 0.
                                var UFSList = GroupareaObj.AsEnumerable().Where(w => Para.UFSvalues.Contains(w.UFA_Definition));
                                if (UFSList != null)
                                {
                                    sumUFS = UFSList.Sum(e => e.RoomArea);
                                }


                                var UFAList = GroupareaObj.AsEnumerable().Where(w => Para.UFAvalues.Contains(w.UFA_Definition));
                                if (UFAList != null)
                                {
                                    sumUFA = UFAList.Sum(e => e.RoomArea);
                                }

                                var PremiseID = GroupareaObj.FirstOrDefault()?.PremiseID;
                                // A non-multiplex group without a PremiseID still gets a row, but
                                // it counts no flat.
                                if (string.IsNullOrEmpty(PremiseID))
                                {
                                    No_of_Flat_Room = 0;
                                }

                            }


                            // Folding rule: a group with no PremiseID, at least one storey and the
                            // same TypLvNameRange as the next group on this elevation writes no
                            // row. Because count is cleared, the next group records the storey
                            // instead. In a run of three such groups, only the last is written.
                            if (string.IsNullOrEmpty(GroupareaObj.FirstOrDefault()?.PremiseID) &&
                                !double.IsNaN(GroupareaObj.FirstOrDefault().NoofStory) &&
                                GroupareaObj.FirstOrDefault()?.NoofStory >= 1 &&
                                (x.ElementAtOrDefault(k + 1)?.FirstOrDefault()?.TypLvNameRange == GroupareaObj
                                     .FirstOrDefault()?.TypLvNameRange) && x.Count() > k + 1)
                            {

                                var NextGroupareaObj = x.ElementAtOrDefault(k + 1)?.FirstOrDefault();

                                if (NextGroupareaObj != null)
                                {
                                    count = 0;
                                }

                            }
                            else
                            {

                                // One cell is written per header, chosen by header text, so
                                // columns follow HeaderNames order; a header that matches no case
                                // gets only formatting.
                                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                                {

                                    switch (ExcelData.HeaderNames[i])
                                    {

                                        case "Level":
                                            wksheet.Cells[(Count + startRow + 1), i + startCol] = GroupareaObj.FirstOrDefault()?.TypLvNameRange ?? GroupareaObj.FirstOrDefault()?.LevelName;
                                            break;


                                        // sumstorey is set only here. "Sub-total no. of flat/room"
                                        // must therefore come after this header in HeaderNames, or
                                        // the sub-total uses 0.
                                        case "No. of Storey (Quantity)":
                                            // This uses an exact name match, unlike the Contains
                                            // match for TSL. A level marked "Subfloor Level with
                                            // GFA" gives 0 storeys.
                                            var level1 = levels.Where(w =>
                                                w.LookupParameter(Para.NameBUDGBPLevelInvalidLevel)?.AsString() != "Subfloor Level with GFA" && w.Name == GroupareaObj.FirstOrDefault()?.LevelName);
                                            if (level1.Count() > 0)
                                            {
                                                sumstorey = GroupareaObj.FirstOrDefault()?.NoofStory ?? 0;
                                            }
                                            else
                                            {
                                                sumstorey = 0;
                                            }

                                            // Only the first written row of an elevation, or a row
                                            // after folded groups, shows and adds its storey.
                                            // Later rows leave this cell blank, although sumstorey
                                            // still feeds their sub-total.
                                            if (k == 0 || count == 0)
                                            {

                                                no = no + sumstorey;
                                                wksheet.Cells[(Count + startRow + 1), i + startCol] = sumstorey;
                                                if (cheat)
                                                {
                                                    sumStoreys = sumStoreys + sumstorey;
                                                }

                                                count = 1;
                                            }

                                            break;
                                        case "Premises ID":
                                            premises = GroupareaObj.FirstOrDefault()?.PremiseID;

                                            wksheet.Cells[(Count + startRow + 1), i + startCol] = premises;
                                            break;

                                        case "No. of Flat/Room":
                                            wksheet.Cells[(Count + startRow + 1), i + startCol] = No_of_Flat_Room;
                                            break;

                                        case "Sub-total no. of flat/room":
                                            // For example, NoofStory 5 with one flat gives 5, and
                                            // a flat count of 0 gives 0 whatever the storeys.
                                            wksheet.Cells[(Count + startRow + 1), i + startCol] = (sumstorey * No_of_Flat_Room);
                                            sumFlats = sumFlats + (sumstorey * No_of_Flat_Room);
                                            break;

                                        case "UFA (m²)":
                                            wksheet.Cells[(Count + startRow + 1), i + startCol] = sumUFA;
                                            break;

                                        case "UFS (m²)":
                                            wksheet.Cells[(Count + startRow + 1), i + startCol] = sumUFS;
                                            break;

                                        case "Multiplex ID":
                                            wksheet.Cells[(Count + startRow + 1), i + startCol] = GroupareaObj.FirstOrDefault()?.Multiplex_ID;
                                            break;

                                    }

                                    // Every cell in the row gets the same centring, border and
                                    // wrapping, including cells for headers that match no case.
                                    wksheet.Cells[(Count + startRow + 1), i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    wksheet.Cells[(Count + startRow + 1), i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    wksheet.Cells[(Count + startRow + 1), i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                                    wksheet.Cells[(Count + startRow + 1), i + startCol].WrapText = true;

                                }

                                // Only written rows advance the offset, so skipped and folded
                                // groups leave no blank lines.
                                Count++;


                            }
                        }
                    }

                }


                // Totals go in column IndexOf + startCol, under their headers. The storey and flat
                // totals share the first totals row. The residential storey total sits on the row
                // below.
                wksheet.Cells[(Count + startRow + 1), ExcelData.HeaderNames.IndexOf("Level") + startCol] = "Total no. of storey:";
                wksheet.Cells[(Count + startRow + 2), ExcelData.HeaderNames.IndexOf("Level") + startCol] = "Total no. of residential storey:";
                wksheet.Cells[(Count + startRow + 1), ExcelData.HeaderNames.IndexOf("No. of Flat/Room") + startCol] = "Total no. of flat/room:";
                // This total includes every written row that recorded a storey. The residential
                // figure on the next row includes only those rows on elevations where cheat was
                // true.
                wksheet.Cells[(Count + startRow + 1), ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol] = no;
                wksheet.Cells[(Count + startRow + 1), ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[(Count + startRow + 2), ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol] = sumStoreys;
                wksheet.Cells[(Count + startRow + 2), ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[(Count + startRow + 1), ExcelData.HeaderNames.IndexOf("Sub-total no. of flat/room") + startCol] = sumFlats;
                wksheet.Cells[(Count + startRow + 1), ExcelData.HeaderNames.IndexOf("Sub-total no. of flat/room") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            catch (Exception ex)
            {
                // Any failure shows its message and stops writing. Rows already written stay, the
                // totals are not written, and the row count so far is returned.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            // The count excludes the title, header and totals rows.
            return Count;

        }

    }
}
