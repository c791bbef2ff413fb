/*
 * Builds a titled table in an Excel worksheet from grouped Revit area objects, with one data row
 * per group whose level is found among the given levels and then two totals rows. The header row
 * fixes both the column order and which value each column gets, because the data cells are filled
 * by matching header text. For each group the code sums UFS and UFA areas and sets a per-storey
 * flat count of 1 or 0. It does this through the multiplex helper when the group has a Multiplex
 * ID, and from the group's own UFA definitions otherwise. Storey and flat counts build up across
 * rows for the totals.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using Color = System.Drawing.Color;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// The layout puts the title at startRow - 1, the headers at startRow and the data rows
        /// from startRow + 1. The return value counts only the data rows, not the totals rows below
        /// them.
        /// </summary>
        public static int ItemStory_Flatdata1Backup20240122(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<AreaObject> rooms, IGrouping<String, Level> levels, MultiplexData MData,
            IEnumerable<IGrouping<(string,double,string), AreaObject>> GroupedAObjsbyPremiseLocationElevationPremiseID, string titleName)
        {
            // counter is the number of data rows written so far and also the row offset of the
            // next row, so the totals land right after the last group.
            int counter = 0;
            Parameters.Parameters Para = new Parameters.Parameters();
            try
            {
                wksheet.Cells[startRow - 1, startCol] = titleName;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;

                // The title cell is merged and bordered across as many columns as there are
                // headers, so with 8 headers it spans startCol to startCol + 7.
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;

                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    if (ExcelData.HeaderNames.ElementAt(i) == "Multiplex ID")
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    }
                    else
                    {
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    }
                    // The column width follows the header text length plus 3: "UFA (m²)" has 8
                    // characters, which gives a width of 11.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                    wksheet.Cells[startRow, i + startCol].RowHeight = 30;
                }

                Double totalstoreys = 0, residentialstarys = 0, Totalflat = 0;

                foreach (var GroupareaObj in GroupedAObjsbyPremiseLocationElevationPremiseID)
                {
                    // A group is written only if some level name contains the LevelName of its
                    // first object. A group with no such level writes nothing and does not advance
                    // counter.
                    var checkLevel = levels.Where(n => n.Name.Contains(GroupareaObj.FirstOrDefault()?.LevelName));

                    if (checkLevel != null && checkLevel.Any())
                    {
                        String area = "";
                        double storey = 0.0;
                        // powder is the flat count per storey for this group. It starts at 1, and
                        // the branches below can set it to 0.
                        double powder = 1.0;
                        double TotalUFA = 0.0;
                        double TotalUFS = 0.0;
                        var areaObj = GroupareaObj.FirstOrDefault();
                        var multiplexId = areaObj.Multiplex_ID;

                        if (!String.IsNullOrEmpty(multiplexId))
                        {
                            var ufs_ufadef = GroupareaObj.AsEnumerable().ToList();
                            var old = new List<AreaObject>();
                            // The multiplex helper works on a copy of the group's objects together
                            // with all rooms, and its UFSs list feeds both area totals. TotalUFA
                            // takes only the UFSs whose UFA_Definition equals Para.UFADomValue.
                            MultiplexData MData2 = AreaObject.BalsorUPsSameMultiplexNew(ufs_ufadef, old, rooms, false);

                            TotalUFS = MData2.UFSs.Sum(s => s.RoomArea);
                            TotalUFA = MData2.UFSs.Where(w => w.UFA_Definition == Para.UFADomValue).Sum(s => s.RoomArea);
                            // If UFSs is empty, the lowest elevation falls back to 0.
                            var minLevelFromMultiplex = MData2.UFSs.Select(s => s.Level.Elevation).OrderBy(o => o).FirstOrDefault();
                            // Only the group at the lowest elevation of the multiplex counts the
                            // flat, so a flat spanning several levels is counted once. Both values
                            // are rounded to 3 decimals first, so 12.3449 and 12.345 both become
                            // 12.345 and the flat is kept.
                            if (Math.Round(GroupareaObj.FirstOrDefault().Elevation, 3) != Math.Round(minLevelFromMultiplex, 3))
                            {
                                powder = 0;
                            }
                        }
                        else
                        {
                            // Without a multiplex, UFS and UFA are the room areas of the group's
                            // objects whose UFA_Definition appears in Para's UFS and UFA value
                            // lists.
                            var UFS = GroupareaObj.AsEnumerable().Where(w => Para.UFSvalues.Contains(w.UFA_Definition));
                            if(UFS != null)
                            {
                                TotalUFS = UFS.Sum(e => e.RoomArea);
                            }

                            var UFA = GroupareaObj.AsEnumerable().Where(w => Para.UFAvalues.Contains(w.UFA_Definition));
                            if(UFA != null)
                            {
                                TotalUFA = UFA.Sum(e => e.RoomArea);
                            }

                            // A group whose first object has no Premise ID is written with a flat
                            // count of 0.
                            if (String.IsNullOrEmpty(GroupareaObj.FirstOrDefault()?.PremiseID))
                            {
                                powder = 0;
                            }
                        }

                        // Each cell is filled by matching header text, and a header not listed
                        // here leaves its cell empty but still centred and bordered.
                        for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                        {
                            switch (ExcelData.HeaderNames[j])
                            {
                                case "Level":
                                    // Where the first object has a typical-level range name, that
                                    // name is shown; otherwise its plain level name is shown.
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = GroupareaObj.FirstOrDefault()?.TypLvNameRange ?? GroupareaObj.FirstOrDefault()?.LevelName;
                                    break;

                                case "No. of Storey (Quantity)":
                                    // The storey count is stored here and read again by the
                                    // "Sub-total" case. If the sub-total column comes before this
                                    // one in HeaderNames, that row's sub-total uses 0.
                                    storey = GroupareaObj.FirstOrDefault()?.NoofStory ?? 0;
                                    totalstoreys += storey;
                                    // A row's storeys count as residential when any object in the
                                    // group has a UFA_Definition in Para.DomUFSvalues.
                                    if (GroupareaObj.Any(a => Para.DomUFSvalues.Contains(a.UFA_Definition)))
                                    {
                                        residentialstarys += storey;
                                    }
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = storey;
                                    break;

                                case "Premises ID":
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = area = GroupareaObj.FirstOrDefault()?.PremiseID;
                                    break;

                                case "No. of Flat/Room":
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = powder;
                                    break;

                                case "Sub-total no. of flat/room":
                                    // The sub-total is storeys times flats per storey, for example
                                    // 5 × 1 = 5, or 5 × 0 = 0 for a group that does not own its
                                    // flat.
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = storey * powder;
                                    Totalflat += storey * powder;
                                    break;

                                case "UFA (m²)":
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = TotalUFA;
                                    break;

                                case "UFS (m²)":
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = TotalUFS;
                                    break;

                                case "Multiplex ID":
                                    wksheet.Cells[counter + startRow + 1, j + startCol] = GroupareaObj.FirstOrDefault()?.Multiplex_ID;
                                    break;
                            }
                            wksheet.Cells[counter + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            wksheet.Cells[counter + startRow + 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        }
                        counter++;
                    }
                }

                // The total rows go directly below the last group row. If a header is missing,
                // IndexOf returns -1 and the label lands one column left of startCol.
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Level") + startCol] = ("Total no. of storey:");
                // The second totals row holds the residential storey count under the storey
                // column.
                wksheet.Cells[counter + startRow + 2, ExcelData.HeaderNames.IndexOf("Level") + startCol] = ("Total no. of residential storey:");
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("No. of Flat/Room") + startCol] = "Total no. of flat/room:";

                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol] = totalstoreys;
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[counter + startRow + 2, ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol] = residentialstarys;
                wksheet.Cells[counter + startRow + 2, ExcelData.HeaderNames.IndexOf("No. of Storey (Quantity)") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Sub-total no. of flat/room") + startCol] = Totalflat;
                wksheet.Cells[counter + startRow + 1, ExcelData.HeaderNames.IndexOf("Sub-total no. of flat/room") + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

            }
            catch (Exception ex)
            {
                // Any exception stops the table part-way and shows only its message in a message
                // box.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // Any exception stops writing with a message, and the count of rows written so far
            // is returned.
            return counter;
        }

    }
}
