/*
 * Writes a non-conformity summary table into an Excel worksheet through Office Interop. A bold,
 * underlined title goes two rows above a three-column header. Below it comes one row per name in
 * SheetNoncomformityNames. Each row holds the name as a hyperlink to a sheet, plus up to two
 * values read by reflection from a ComfortableCheck. Non-empty values are filled red, and empty
 * ones show "N/A".
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class SummarizeTables
    {

        /// <summary>
        /// Generate  Non-Compliance Checklist data
        /// </summary>
        /// <param name="ExcelData">Excel Data</param>
        /// <param name="wksheet">Worksheet</param>
        /// <param name="startRow">Row where tables written</param>
        /// <param name="startCol">Column where tables written</param>
        /// <param name="titleName">Title to write for the table</param>
        /// <param name="comfortCheckProperties">Comfort Check</param>
        public static void NonComformityChecklist(ExcelSheetData ExcelData, Excel.Worksheet wksheet, int startRow, int startCol, string titleName, ComfortableCheck comfortCheckProperties)
        {
            // Any exception stops the table where it is and is shown in a message; rows already written
            // stay in the sheet.
            try
            {
                // The title sits two rows above startRow, so callers must pass a startRow of at
                // least 3.
                wksheet.Cells[startRow - 2, startCol] = titleName;
                wksheet.Cells[startRow - 2, startCol].Font.Bold = true;
                wksheet.Cells[startRow - 2, startCol].Font.Underline = true;
                wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
                wksheet.Cells[startRow, startCol] = "Item";
                wksheet.Cells[startRow, startCol + 1] = "Non-Comformity";
                wksheet.Cells[startRow, startCol + 2] = " ";
                // Row offset from the header: the first item lands directly under it, at startRow
                // + 1.
                int i = 1;
                foreach (var sheetName in SheetNoncomformityNames)
                {
                    // Selects the values of every property whose Display name appears inside the
                    // sheet name. For example, a Display name "PR" matches both "Overall
                    // Calculation - PR" and any other name containing "PR". Properties without a
                    // DisplayAttribute are skipped.
                    var obj = comfortCheckProperties.GetType().GetProperties().Where(m =>
                        Attribute.GetCustomAttribute(m, typeof(DisplayAttribute)) is DisplayAttribute displayAttribute &&
                        sheetName.Contains(displayAttribute.Name)).Select(s => s.GetValue(comfortCheckProperties)).ToList();
                    // With two or more matches, only the first two values are written, to the
                    // second and third columns. A null or empty value becomes "N/A".
                    if (obj != null && obj.Count() > 1)
                    {
                        string firstItem = string.IsNullOrEmpty(obj.ElementAtOrDefault(0)?.ToString()) ? "N/A" :
                            obj.ElementAtOrDefault(0)?.ToString();
                        string secondItem = string.IsNullOrEmpty(obj.ElementAtOrDefault(1)?.ToString()) ? "N/A" :
                            obj.ElementAtOrDefault(1)?.ToString();
                        wksheet.Cells[startRow + i, startCol + 1] = firstItem;
                        wksheet.Cells[startRow + i, startCol + 2] = secondItem;
                        // Red marks a reported non-conformity. Cells showing "N/A" keep their
                        // default fill.
                        if (firstItem != "N/A")
                        {
                            wksheet.Cells[startRow + i, startCol + 1].Interior.Color = ColorTranslator.ToOle(Color.Red);
                        }

                        if (secondItem != "N/A")
                        {
                            wksheet.Cells[startRow + i, startCol + 2].Interior.Color = ColorTranslator.ToOle(Color.Red);
                        }
                    }
                    else if (obj != null && obj.Count() == 1)
                    {
                        string firstItem = string.IsNullOrEmpty(obj.ElementAtOrDefault(0)?.ToString()) ? "N/A" :
                            obj.ElementAtOrDefault(0)?.ToString();
                        wksheet.Cells[startRow + i, startCol + 1] = firstItem;
                        if (firstItem != "N/A")
                        {
                            wksheet.Cells[startRow + i, startCol + 1].Interior.Color = ColorTranslator.ToOle(Color.Red);
                        }
                        wksheet.Cells[startRow + i, startCol + 2].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    }

                    // The three overall-calculation names all point to one shared sheet. The
                    // link's display text passed here is that shared sheet's name rather than the
                    // item name.
                    if (sheetName == "Overall Calculation - PR" || sheetName == "Overall Calculation - SC (not exceeding 15m)" || sheetName == "Overall Calculation - SC (over 15m)")
                    {
                        var text = "Overall PR & SC Cal.";
                        wksheet.Cells[startRow + i, startCol] = sheetName;
                        Excel.Range caller_first = wksheet.Cells[startRow + i, startCol];
                        // Quoting the sheet name keeps the sub-address valid for names containing
                        // spaces, dashes or parentheses.
                        var destinationKey3 = "'" + text + "'!A1";
                        caller_first.Hyperlinks.Add(caller_first, string.Empty, destinationKey3, Type.Missing, text);
                    }
                    else
                    {
                        wksheet.Cells[startRow + i, startCol] = sheetName;
                        Excel.Range caller = wksheet.Cells[startRow + i, startCol];
                        var destinationKey2 = "'" + sheetName + "'!A1";
                        caller.Hyperlinks.Add(caller, string.Empty, destinationKey2, Type.Missing, sheetName);
                    }

                    // A thin black border is drawn around the three cells of each item row.
                    wksheet.Range[wksheet.Cells[startRow + i, startCol], wksheet.Cells[startRow + i, startCol + 2]].
                        BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                    i = i + 1;
                }

                // Column widths are fitted once, after all rows are written.
                wksheet.Cells.Columns.AutoFit();
            }
            catch (Exception ex)
            {
                // Only the exception message is shown. Any rows written before the failure stay in
                // the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


    }
}
