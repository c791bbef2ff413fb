/*
 * Writes one data row of an orange-styled Excel table that checks a total void area against 0.5%
 * of the total GFA of the given areas, and returns the void area that may be exempted. After the
 * title and header row are written, the header names are walked in order, and each recognised name
 * fills its own cell. The comparison result is kept in a local string that later columns read, so
 * the header order decides the outcome. When the voids exceed the limit, the concession area
 * objects are changed in place. Exceptions are shown in a message box and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Report;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Returns 0 when the rounded void area is not positive, when the voids exceed the limit,
        /// or when an exception occurs before the exempted column is reached.
        /// </summary>
        public static double Item26dataOrangeTable2(
            ExcelSheetData ExcelData,
            Worksheet wksheet,
            int startRow,
            IEnumerable<AreaObject> AllDomOrNonDomesticAreas,
            double sumAreaVoid,
            IEnumerable<IGrouping<object, AreaObject>> groupedConcessionareaObjects = null,
            string titleName = "",
            int startCol = 2)
        {
            var num = 0.0;
            try
            {
                // The title spans every header except the last two.
                TablesData.TitleofTable(titleName, startRow, startCol, ((IEnumerable<string>)ExcelData.HeaderNames).Take(ExcelData.HeaderNames.Count - 2).ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);
                var num2 = 0;
                var num3 = 0.0;
                var num4 = 0.0;
                var value = "";
                // Rounding to three decimals comes before the positive test, so a void area below
                // 0.0005 rounds to zero and no data row is written.
                sumAreaVoid = System.Math.Round(sumAreaVoid, 3);
                if (sumAreaVoid > 0.0)
                {
                    for (var i = 0; i < ExcelData.HeaderNames.Count; ++i)
                    {
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Total Domestic GFA of the development (m²)":
                                // Example: areas with NoofStory 2 and AccountableGFA 100, plus
                                // NoofStory 1 and AccountableGFA 50, give 250; num3 keeps this
                                // total for the next column.
                                wksheet.Cells[num2 + startRow + 1, i + startCol] = num3 = AllDomOrNonDomesticAreas.Sum(s => s.NoofStory * s.AccountableGFA);
                                break;

                            case "0.5% of the Total Domestic GFA of the development (m²)":
                                // This uses num3 from the total column, so that column must come
                                // first or the limit stays 0; for example, 250 gives 1.25.
                                wksheet.Cells[num2 + startRow + 1, i + startCol] = num4 = System.Math.Round(num3 * 0.005, 3);
                                break;

                            case "  ":
                                // The comparison is strict, so a void area exactly equal to the
                                // limit gets "≥".
                                if (num4 < sumAreaVoid)
                                {
                                    value = "<";
                                    var list = (groupedConcessionareaObjects ?? Enumerable.Empty<IGrouping<object, AreaObject>>()).SelectMany(s => (IEnumerable<AreaObject>)s).ToList();
                                    // Once the limit is exceeded, every concession object loses
                                    // its exemption: its accountable GFA becomes its room area and
                                    // its exempted GFA becomes zero. A null grouping is treated as
                                    // empty.
                                    list.ForEach(f => f.AccountableGFA = f.RoomArea);
                                    list.ForEach(f => f.ExemptedGFAarea = 0.0);
                                    wksheet.Cells[num2 + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                }
                                else
                                {
                                    value = "≥";
                                }

                                wksheet.Cells[num2 + startRow + 1, i + startCol] = value;
                                break;

                            case "GFA Exempted / Void Area (m²)":
                                wksheet.Cells[num2 + startRow + 1, i + startCol] = sumAreaVoid;
                                break;

                            case "Non-Comformity check for total void area":
                                if (value == "<")
                                {
                                    wksheet.Cells[num2 + startRow + 1, i + startCol] = "Total area of voids exceeds max. permitted area";
                                    wksheet.Cells[num2 + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                    // This second write replaces the text from the line above, so
                                    // the cell ends with the duplex-flat message.
                                    wksheet.Cells[num2 + startRow + 1, i + startCol] = "Total area of voids in duplex flat exceeds the permissible";
                                    wksheet.Cells[num2 + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                    // Only the first object of the first group receives the check
                                    // record.
                                    var firstObject = groupedConcessionareaObjects?.FirstOrDefault()?.FirstOrDefault();
                                    if (firstObject != null)
                                    {
                                        firstObject.ComfortableCheck = new ComfortableCheck()
                                        {
                                            Message = "Total area of voids in duplex flat exceeds the permissible",
                                            SheetName = wksheet.Name
                                        };
                                    }
                                }

                                break;

                            case "Exempted GFA for total Void area (m²)":
                                var num5 = 0.0;
                                if (value == "<")
                                {
                                    wksheet.Cells[num2 + startRow + 1, i + startCol] = num5 = 0.0;
                                }
                                else
                                {
                                    // Example: with a limit of 1.25 and a void area of 1.0, the
                                    // full 1.0 is exempted and added to the returned total.
                                    wksheet.Cells[num2 + startRow + 1, i + startCol] = num5 = sumAreaVoid;
                                }

                                num += num5;
                                break;
                        }

                        // Every header column is formatted from its displayed text, including
                        // names no case matches.
                        TablesData.FormatCells(startRow, startCol, wksheet.Cells[num2 + startRow + 1, i + startCol].Text, wksheet, i, num2);
                    }

                    // Only one data row is written, so num2 is 0 for every cell.
                    ++num2;
                }
            }
            catch (Exception ex)
            {
                // The message is shown and the method returns whatever num held when the error
                // occurred.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return num;
        }
    }
}
