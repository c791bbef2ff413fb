/*
 * Writes a storey schedule into an Excel worksheet through interop: a merged title row just above
 * startRow, a grey header row built from ExcelData.HeaderNames, and then one data row per level,
 * taken group by group. Each column is filled by matching its header text, and headers with no
 * case are left blank. A failure at any step stops the table where it is and shows the message in
 * a dialog.
 */
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Color = System.Drawing.Color;

namespace Phase2.Model.Excel.WorkSheets
{
  public partial class SummarizeTables
  {
    /// <summary>
    /// startRow must be at least 2, because the title is written to the row above it.
    /// </summary>
    public static void SummaryTableStorey_Flat_ScheduleV3(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, Level>> groupedlevels, IEnumerable<AreaObject> AllAObjs,string titleName)
    {
      try
      {
        // The title spans one column per header; with startCol 2 and five headers it merges
        // columns 2 to 6.
        wksheet.Cells[startRow - 1, startCol] = titleName;

        wksheet.Cells[startRow - 1, startCol].Font.Size = 12;

          //绘制标题边框
          wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing,
                                                                                                                                                  XlBorderWeight.xlThin,
                                                                                                                                                  XlColorIndex.xlColorIndexAutomatic,
                                                                                                                                                  ColorTranslator.ToOle(Color.Black));
          //合并标题单元格
          wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
          wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
          wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = XlHAlign.xlHAlignLeft;

        for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
        {
          wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];

          wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
          // A header with a line break gets a fixed width of 42; any other header gets its length
          // plus 3, so "Level" gives 8.
          if (ExcelData.HeaderNames[i].Contains("\r\n"))
            wksheet.Cells[startRow, i + startCol].ColumnWidth = 42;
          else
            wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;

          //绘制表头边框
          wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

          wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
          wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
        }

        // count carries on across groups, so data rows run without gaps from startRow + 1.
        int count = 0;
        foreach (var GLv in groupedlevels)//优先按组依次遍历各个组的层
        {
          foreach (var Lv in GLv)
          {
            for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
            {
              switch (ExcelData.HeaderNames[i])
              {
                case "Premises Location":
                  // The group key is repeated on every level row of that group.
                  wksheet.Cells[count + startRow + 1, i + startCol] = GLv.Key;

                  wksheet.Cells[count + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                  break;
                case "Level":
                  wksheet.Cells[count + startRow + 1, i + startCol] = Lv.Name;
                  break;
                case "No. of Storey (Quantity)":
                  // The key is compared as a string; a null key gives null, so it matches only
                  // objects whose PremiseLocation is null.
                  IEnumerable<AreaObject> LvAObjs = AllAObjs.Where(n => n.PremiseLocation == (GLv.Key?.ToString()) && n.LevelName == Lv.Name);
                  // Stays 0 when no area object matches the group and level, so the cell shows 0
                  // rather than staying blank.
                  double noStory = 0;
                  if (LvAObjs.Any())
                  {
                    // Only the first match is used, so other matching objects on the same level do
                    // not affect the count.
                    noStory = LvAObjs.FirstOrDefault().NoofStory;
                  }
              
                  wksheet.Cells[count + startRow + 1, i + startCol] = noStory;
                  break;  
                // Other headers leave the cell empty, but it is still bordered and centred below.
                default:
                  break;
              }

              //绘制单元格边框
              wksheet.Cells[count + startRow + 1, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
              wksheet.Cells[count + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            count++;
          }
        }
      }
      catch (Exception ex)
      {
        // Cells written before the exception stay on the sheet, and the remaining rows are
        // skipped.
        System.Windows.Forms.MessageBox.Show(ex.Message);
      }
    }
  }
}
