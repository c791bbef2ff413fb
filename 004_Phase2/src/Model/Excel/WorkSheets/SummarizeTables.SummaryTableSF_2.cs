/*
 * Writes one bordered summary table per group of levels into an Excel worksheet, stacking the
 * tables downward. For each group with a non-null key it writes a merged title row, a gray header
 * row taken from ExcelData.HeaderNames, then one data row per level, filling cells from the
 * AllAObjs entries whose premise location matches the group key and whose level name matches the
 * level. Only three header texts produce values; other columns get a border and alignment but no
 * value. startRow advances after each table so the next group lands below it.
 */
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Creation;
using System.Windows.Interop;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {

        /// <summary>
        /// The title goes at startRow - 1, so startRow must be at least 2 for a valid Excel row.
        /// startRow is a value parameter, so the advancing done here is not seen by the caller.
        /// </summary>
        public static void SummaryTableSF_2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, Level>> groupedlevels, IEnumerable<AreaObject> AllAObjs, string titleName)
        {
            try
            {
                foreach (var GLv in groupedlevels)
                {
                    // A group with a null key is skipped entirely and uses no worksheet rows.
                    if (GLv.Key != null)
                    {
                        wksheet.Cells[startRow - 1, startCol] = titleName + " - " + GLv?.Key;
                        //set the header label font size
                        wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                        // This range and the three below span exactly as many columns as there are
                        // headers, so the merged title lines up with the table width.
                        wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Weight: Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, ColorIndex: Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, Color: System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                        wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                        wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
                        wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;

                        for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                        {
                            wksheet.Cells[startRow, j + startCol] = ExcelData.HeaderNames[j];
                            wksheet.Cells[startRow, j + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightGray);
                            // Headers with an embedded line break get a fixed width of 42. Other
                            // headers are sized to their text plus 3, so "Level" gives a width of
                            // 8.
                            if (ExcelData.HeaderNames[j].Contains("\r\n"))
                            {
                                wksheet.Cells[startRow, j + startCol].ColumnWidth = 42;
                            }
                            else
                            {
                                wksheet.Cells[startRow, j + startCol].ColumnWidth = ExcelData.HeaderNames[j].Length + 3; ;
                            }
                            wksheet.Cells[startRow, j + startCol].BorderAround(Weight: Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, ColorIndex: Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, Color: System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                            //set the header horizontal alignment center
                            wksheet.Cells[startRow, j + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                            wksheet.Cells[startRow, j + startCol].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        }

                        #region FillData
                        // NewRow counts the data rows written for this group. The n-th level of
                        // the group (counting from 0) goes to row startRow + 1 + n.
                        int NewRow = 0;
                        string zoneCondition = "";
                        foreach (var Lv in GLv)
                        {
                            for (int k = 0; k < ExcelData.HeaderNames.Count; k++)
                            {
                                // Reset for every column, so zone text never carries over to
                                // another column or level.
                                zoneCondition = "";
                                switch (ExcelData.HeaderNames[k])
                                {
                                    case "Level":
                                        // Takes the first matching object's TypLvNameRange;
                                        // FirstOrDefault yields null when nothing matches.
                                        var TypLvNameRange = AllAObjs.Where(n => n.LevelName == Lv.Name?.ToString() && n.PremiseLocation == GLv?.Key.ToString()).Select(s => s.TypLvNameRange).FirstOrDefault();
                                        wksheet.Cells[NewRow + startRow + 1, k + startCol] = TypLvNameRange;
                                        break;
                                    case "No. of Storey (Quantity)":
                                        double NoofStory = 0;
                                        IEnumerable<AreaObject> item = AllAObjs.Where(n => n.PremiseLocation == GLv.Key?.ToString() && n.LevelName == Lv.Name);
                                        if (item.Any())
                                        {
                                            // Uses the first match only; the count stays 0 when no
                                            // object matches this group and level.
                                            NoofStory = item.FirstOrDefault().NoofStory;
                                        }
                                        wksheet.Cells[NewRow + startRow + 1, k + startCol] = NoofStory;
                                        break;
                                    case "Sanitary Fitment \r\nZone":
                                        //zone
                                        IEnumerable<AreaObject> objDat = AllAObjs.Where(n => n.PremiseLocation == GLv.Key?.ToString() && n.LevelName == Lv.Name && !String.IsNullOrEmpty(n.Object_SF_Zone));
                                        foreach (AreaObject dt in objDat)
                                        {
                                            // A zone is appended only if its text does not already
                                            // occur anywhere in the accumulated string, which
                                            // keeps repeated zones from being listed twice.
                                            if (!zoneCondition.Contains(dt.Object_SF_Zone))
                                            {
                                                zoneCondition = zoneCondition + dt.Object_SF_Zone + ", ";
                                            }
                                        };
                                        if (!String.IsNullOrEmpty(zoneCondition))
                                        {
                                            // Strips the trailing separator, e.g. "Z1, Z2, "
                                            // becomes "Z1, Z2". The empty check leaves a level
                                            // with no zones as an empty cell.
                                            zoneCondition = zoneCondition.TrimEnd(' ').TrimEnd(',');
                                        }
                                        wksheet.Cells[NewRow + startRow + 1, k + startCol] = zoneCondition;
                                        break;

                                    default:
                                        break;
                                }
                                //set the data border
                                wksheet.Cells[NewRow + startRow + 1, k + startCol].BorderAround(Weight: Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, ColorIndex: Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, Color: System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                                wksheet.Cells[NewRow + startRow + 1, k + startCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                            }
                            NewRow++;
                        }
                        #endregion

                        // Skips past this table and leaves one blank row before the next title.
                        // For example, with startRow 5 and 4 levels, the data fills rows 6 to 9,
                        // the next startRow becomes 12, its title goes on row 11, and row 10 stays
                        // blank.
                        startRow = startRow + NewRow + 3;
                    }
                }
            }

            catch (Exception ex)
            {
                // The try wraps the whole loop, so an error in one group stops every later table.
                // The message is shown instead of being passed to the caller.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }
    }
}
