/*
 * Writes one table of sanitary fitment groups into an Excel worksheet, one row per non-empty
 * group, with the columns set by the order of ExcelData.HeaderNames. TablesData writes the title
 * and the column names first, and then every data cell gets filled, bordered and passed back to
 * TablesData.FormatCells. Most values come from the group's first instance. Storey counts and the
 * typical-floor flag are looked up in AllAObjs by matching premise location with level or zone.
 * Any exception ends the run and shows a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Phase2.Model.Report;
using System.Windows.Forms;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public static void SanFitFamiliesTableT1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, FamilyInstanceObj>> groupedareaObjs, IEnumerable<AreaObject> AllAObjs,string titleName)
        {
            try
            {


                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.LightGray, false);
                // Row counts only the groups that were written, since it is increased only when a
                // group has a first instance, so empty groups leave no gap. Data goes at startRow
                // + 1 + Row, so the first group lands on startRow + 1 and the second on startRow +
                // 2.
                int Row = 0;
                foreach (var g in groupedareaObjs)
                {
                    // The first instance stands for the whole group, and all text columns are
                    // taken from it, while the group size gives the fitment count.
                    FamilyInstanceObj firstInstance = g.FirstOrDefault();
                    double NoofLevels = 0.0;
                    if (firstInstance != null)
                    {
                        for (int col = 0; col < ExcelData.HeaderNames.Count; col++)
                        {
                            // Headers must match these strings exactly, including the embedded
                            // \r\n. A header with no matching case leaves its cell unset, but that
                            // cell still gets the border and formatting below.
                            switch (ExcelData.HeaderNames[col])
                            {
                                case "Sanitary Fitment \r\nZone":
                                    // A missing zone is flagged by painting the cell red instead
                                    // of writing a value.
                                    if (string.IsNullOrEmpty(firstInstance.Obj_SF_Zone))
                                    {
                                        wksheet.Cells[(Row + startRow + 1), (col + startCol)].Interior.Color = (System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red));
                                    }
                                    else
                                    {
                                        wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.Obj_SF_Zone;
                                    }
                                    break;
                                case "Premises Location":
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.PermiseLocation;
                                    break;
                                case "Level":
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.LevelName;
                                    break;

                                case "Premises ID":
                                case "Premises ID/\r\nMultiplex ID":
                                    // Both header spellings share this branch, and a non-empty
                                    // MultiplexID takes priority over PremiseID.
                                    if (!string.IsNullOrEmpty(firstInstance.MultiplexID))
                                    {
                                        wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.MultiplexID;
                                    }
                                    else
                                    {
                                        wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.PremiseID;
                                    }
                                    break;
                                case "Room Name":
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.RoomName;
                                    break;
                                case "Toilet Type":
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.ToiltetType;
                                    break;
                                case "Fitment Name":
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.FamilyName;
                                    break;
                                case "Number of fitment":
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = g.Count();
                                    break;


                                case "No. of Storey (Quantity)":


                                    // The storey count comes from the first area object with the
                                    // same premise location and level. If nothing matches, the
                                    // column shows 0.
                                    var storeyData = AllAObjs.Where(n => n.PremiseLocation == firstInstance.PermiseLocation?.ToString() && n.LevelName == firstInstance?.LevelName);
                                    NoofLevels = 0;
                                    if (storeyData.Any())
                                    {
                                        NoofLevels = storeyData.FirstOrDefault().NoofStory;

                                    }
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = NoofLevels;
                                    break;


                                // The lookup is repeated here instead of reusing the earlier case,
                                // so this column works even when the storey column is absent or
                                // placed after it.
                                case "Total Number of fitment":
                                    var storeyData1 = AllAObjs.Where(n => n.PremiseLocation == firstInstance.PermiseLocation?.ToString() && n.LevelName == firstInstance?.LevelName);
                                    NoofLevels = 0;
                                    if (storeyData1.Any())
                                    {

                                        NoofLevels = storeyData1.FirstOrDefault().NoofStory;
                                    }
                                    // For example, a group of 3 fitments on a level whose first
                                    // matching area has NoofStory 4 writes 12, and with no
                                    // matching area it writes 0.
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = NoofLevels * g.Count();
                                    break;
                                case "Sanitary Fitment \r\nZone involves typical floors and non-typical floors?":

                                    // This match uses premise location and zone, not level. The
                                    // cell shows Y only when the first match exists and has
                                    // SF_TypicalAndNonTypical set, and shows N otherwise.
                                    var storeyData2 = AllAObjs.Where(n => n.PremiseLocation == firstInstance.PermiseLocation?.ToString() && n.Object_SF_Zone == firstInstance.Obj_SF_Zone);
                                    var obj2 = storeyData2.FirstOrDefault();
                                    if (obj2 != null && obj2.SF_TypicalAndNonTypical)
                                    {
                                        wksheet.Cells[(Row + startRow + 1), (col + startCol)] = "Y";
                                    }
                                    else
                                    {
                                        wksheet.Cells[(Row + startRow + 1), (col + startCol)] = "N";
                                    }
                                    break;

                                case "Remark":
                                    // Remark repeats the zone text, so an empty zone leaves this
                                    // cell blank without the red flag.
                                    wksheet.Cells[(Row + startRow + 1), (col + startCol)] = firstInstance.Obj_SF_Zone;
                                    break;
                            }


                            wksheet.Cells[(Row + startRow + 1), (col + startCol)].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                            // Text is the value as Excel displays it, which FormatCells receives
                            // together with the column and row offsets.
                            string cellValue = wksheet.Cells[(Row + startRow + 1), (col + startCol)].Text;
                            TablesData.FormatCells(startRow, startCol, cellValue, wksheet, col, Row);
                        }
                        Row++;
                    }
                }
            }
            catch (Exception ex)
            {

                // An exception stops the loop, so rows written before it stay on the sheet, and
                // the full exception text is shown to the user.
                MessageBox.Show("gray table for Sanfit error: " + ex.ToString());
            }
        }

    }
}
