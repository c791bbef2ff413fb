/*
 * Writes a storey schedule table into an Excel worksheet from Revit levels grouped under a key. A
 * merged title row sits one row above startRow, and a light-gray header row at startRow is built
 * from ExcelData.HeaderNames. Below that comes one data row per level, in group order and then
 * level order. Each column's content is picked by matching its header text, so the column order
 * follows HeaderNames.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        #region Premise Storey Flat Schedule UFS(V1)

        /// <summary>
        /// startRow must be at least 2 because the title goes in row startRow - 1 and Excel rows
        /// start at 1.
        /// </summary>
        public static void SummaryTableStorey_Flat_ScheduleV1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, Level>> groupedlevels, IEnumerable<AreaObject> AllAObjs, string titleName)
        {
            try
            {
            wksheet.Cells[startRow - 1, startCol] = titleName;
            wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
            // The title range spans one column per header; for example, startCol 2 with 6 headers
            // covers columns 2 to 7 before it is merged.
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;

            //Add Header
            for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
            {
                wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);
                // A header containing a line break gets a fixed width of 42. Any other header is
                // sized to its text length plus 3, so "Level" gives a width of 8.
                if (ExcelData.HeaderNames[i].Contains("\r\n"))
                {
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = 42;
                }
                else
                {
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                }
                wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
                wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
            }

            // The counter runs across all groups rather than restarting per group, so rows
            // continue without gaps. The first level lands at startRow + 1.
            int counter = 0;
            {
                foreach (var groupLvl in groupedlevels)
                {
                    foreach (var lvl in groupLvl)
                    {
                        for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                        {
                            // A header that matches none of these cases leaves its cell unwritten,
                            // but the cell still gets the border and centering below.
                            switch (ExcelData.HeaderNames[i])
                            {
                                case "Premises Location":
                                    // The group key is written for every level in the group, so it
                                    // repeats on each of that group's rows.
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = groupLvl.Key;
                                    wksheet.Cells[counter + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    break;

                                case "Elevation (mPD)":
                                    // Level.Elevation is in Revit's internal feet, so it is
                                    // converted to metres and shown with three decimals.
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = UnitConversion.FeettoM(lvl.Elevation);
                                    wksheet.Cells[counter + startRow + 1, i + startCol].NumberFormat = "0.000";
                                    break;

                                case "Level":
                                    wksheet.Cells[counter + startRow + 1, i + startCol] = lvl.Name;
                                    break;

                                case "Roof Over highest UFS":
                                    // If the level has no such parameter, the cell is set to null
                                    // and stays blank rather than failing.
                                    if (lvl.LookupParameter("BUD-GBP-Level-Roof_Over_highest_UFS") != null)
                                    {
                                        wksheet.Cells[counter + startRow + 1, i + startCol] = lvl.LookupParameter("BUD-GBP-Level-Roof_Over_highest_UFS").AsValueString();
                                    }
                                    else
                                    {
                                        wksheet.Cells[counter + startRow + 1, i + startCol] = null;
                                    }

                                    break;

                                case "Sub-Level":
                                    // When the parameter is missing, the null-conditional yields
                                    // null, which compares unequal and gives "No". Both sub-level
                                    // columns read the same parameter with exact strings, so a
                                    // level can be "Yes" in at most one of them.
                                    if (lvl.LookupParameter("BUD-GBP-Level-Subfloor")?.AsString() == "Subfloor Level")
                                    {
                                        wksheet.Cells[counter + startRow + 1, i + startCol] = "Yes";
                                    }
                                    else
                                    {
                                        wksheet.Cells[counter + startRow + 1, i + startCol] = "No";
                                    }
                                    break;
                                case "Sub-Level with GFA":
                                    if (lvl.LookupParameter("BUD-GBP-Level-Subfloor")?.AsString() == "Subfloor Level with GFA")
                                    {
                                        wksheet.Cells[counter + startRow + 1, i + startCol] = "Yes";
                                    }
                                    else
                                    {
                                        wksheet.Cells[counter + startRow + 1, i + startCol] = "No";
                                    }
                                    break;
                            }
                            // The border and centering apply to every column, including the
                            // unmatched ones.
                            wksheet.Cells[counter + startRow + 1, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
                            wksheet.Cells[counter + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                        }
                    // The counter advances once per level, after all of that level's columns are
                    // written.
                    counter++;
                    }
                }
            }
            }catch(Exception ex)
            {
                // The exception is shown but not rethrown, so the caller continues with a partly
                // written table.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        #endregion Premise Storey Flat Schedule UFS (V1)

    }
}
