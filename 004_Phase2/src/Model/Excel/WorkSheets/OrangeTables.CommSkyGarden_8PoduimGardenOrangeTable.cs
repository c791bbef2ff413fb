/*
 * Writes one orange-headed compliance table for the sky garden (Item 7) or podium garden (Item 8)
 * concession onto an Excel worksheet through Excel interop, using area data that arrives already
 * grouped. Each group in the second grouping becomes one data row below the header row. For each
 * row, the first grouping is searched for the floor plate area and the third for the greenery
 * area, matched on the same premises location and level. Each row tests the provided garden area
 * against 50% of the floor plate and the greenery area against 15%, marks failures in red, and
 * writes exempted or accountable GFA back onto that group's AreaObject instances. Any exception is
 * shown in a message box and is not rethrown.
 */
using Autodesk.Revit.DB;
using Excel = Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB.ExtensibleStorage;
using Schema = Autodesk.Revit.DB.ExtensibleStorage.Schema;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Analysis;
using System.Drawing;
using Autodesk.Revit.DB.Mechanical;
using System.Runtime.Remoting.Messaging;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Parameters;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// The header row sits at startRow and data rows start at startRow + 1, while header index
        /// c maps to column startCol + c.
        /// </summary>
        public static void CommSkyGarden_8PoduimGardenOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects2, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects3, string titleName)
        {
            try
            {
                // The title is given every header name except the last.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 1).ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange, false);
                Phase2.Model.Parameters.Parameters Para = new Phase2.Model.Parameters.Parameters();
                int totalCount = 0;
                double elementFPA = 0;
                double elementRGAG = 0;
                // The required values and the two comparison strings are declared outside the row
                // loop, so they keep the previous row's values until a column of the current row
                // overwrites them. The comparison, exemption and check columns therefore rely on
                // the header list placing the required-area columns before them.
                int currentDataRow = 0;
                double totalE = 0;
                double totalF = 0;
                double PAW = 0;
                string PANAGstr = null;
                string PAGAGstr = null;
                foreach (var areaObjects in groupedareaObjects2)
                {
                    // The provided net garden area (A)+(B) is the sum of room areas in this row's
                    // group, rounded to 3 decimals.
                    var totalPNAFA = Math.Round(areaObjects.Sum(vr => vr.RoomArea), 3);
                    double SGFPA = 0;

                    // The floor plate group is the first group in the first grouping that has any
                    // object on the same premises location and level name as this group's first
                    // object. Its sum is not rounded, and it stays 0 when no group matches.
                    var matchingAreaObjectsFPA = groupedareaObjects.FirstOrDefault(e => e.Any(r => r.PremiseLocation == areaObjects.FirstOrDefault()?.PremiseLocation &&
                    r.Level.Name == areaObjects.FirstOrDefault()?.Level.Name));

                    if (matchingAreaObjectsFPA != null)
                    {
                        SGFPA = matchingAreaObjectsFPA.Sum(e => e.RoomArea);
                    }

                    double totalNGA = 0;
                    // The greenery area comes from the third grouping, matched the same way, and
                    // is 0 when nothing matches.
                    var matchingAreaObjects = groupedareaObjects3.FirstOrDefault(e => e.Any(r => r.PremiseLocation == areaObjects.FirstOrDefault()?.PremiseLocation &&
                        r.Level.Name == areaObjects.FirstOrDefault()?.Level.Name));
                    if (matchingAreaObjects != null)
                    {
                        totalNGA = Math.Round(matchingAreaObjects.Sum(e => e.RoomArea), 3);
                    }

                    // Cells are chosen by exact header text, including the embedded \r\n breaks. A
                    // header with no case here still reaches the formatting step with an empty
                    // cell.
                    for (int c = 0; c < ExcelData.HeaderNames.Count; c++)
                    {
                        // For an empty group nothing is written, but currentDataRow still
                        // advances, which leaves a blank row.
                        if (areaObjects.Any())
                        {
                            switch (ExcelData.HeaderNames[c])
                            {
                                case "Premises Location":
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = areaObjects.FirstOrDefault().PremiseLocation;
                                    break;

                                case "Floor Level":
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = areaObjects.FirstOrDefault().LevelName;
                                    break;

                                case "Area of Floor Plate\r\n(m²)":
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = SGFPA;
                                    break;

                                case "Required Net Area of the Garden\r\n(i.e. not less than 50% of the Floor Plate Area)\r\n(m²)":
                                    // The value is written and also kept for the comparison
                                    // column, e.g. a floor plate of 200 gives 100.
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = elementFPA = Math.Round(SGFPA / 2, 3);
                                    break;

                                // A header of a single space marks the net-area comparison column,
                                // and two spaces mark the greenery one. Equality passes. For
                                // example, a requirement of 100 against 120 provided gives "≤",
                                // while 130 provided would be needed to fail the other way round.
                                case " ":
                                    if (elementFPA <= totalPNAFA)
                                    {
                                        PANAGstr = "≤";
                                    }
                                    else
                                    {
                                        PANAGstr = ">";
                                        wksheet.Cells[currentDataRow + startRow + 1, c + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    }
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = PANAGstr;
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    break;

                                case "(A) + (B)\r\nProvided Net Area of the Garden\r\n(m²)":
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = totalPNAFA;
                                    break;

                                case "(A)\r\nProvided Non-greenery Area of the Garden\r\n(m²)":
                                    // (A) is the net area minus the greenery area, e.g. 120 − 25 =
                                    // 95.
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = totalPNAFA - totalNGA;
                                    break;

                                case "Area ID of (A)":
                                    IEnumerable<string> CIID;
                                    // The definition values used for filtering are chosen by the
                                    // sheet data's Name. The message wording further down is
                                    // chosen by the worksheet name instead.
                                    if (ExcelData.Name.Contains("Item 7"))
                                    {
                                        CIID = areaObjects?.Where(w => w.GFA_Concession_Definition == Para.Concession07SkyGardenNonGreeneryValue).Select(s => s.General_Area_ID) ?? Enumerable.Empty<string>();
                                    }
                                    else
                                    {
                                        CIID = areaObjects?.Where(w => w.GFA_Concession_Definition == Para.Concession08PodiumGardenNonGreeneryValue).Select(s => s.General_Area_ID) ?? Enumerable.Empty<string>();
                                    }

                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = CombinedIDStr(CIID, false);

                                    break;

                                case "Required Greenery Area of the Garden\r\n(i.e. not less than 15% of the Floor Plate Area)\r\n(m²)":
                                    // Example: a floor plate of 200 gives a required greenery area
                                    // of 30. PAW is never assigned in this method.
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = elementRGAG = Math.Round(SGFPA * 0.15, 3);
                                    totalE += PAW;
                                    break;

                                case "  ":
                                    // With 30 required and 25 provided the result is ">" and the
                                    // cell turns red.
                                    if (elementRGAG <= totalNGA)
                                    {
                                        PAGAGstr = "≤";
                                    }
                                    else
                                    {
                                        PAGAGstr = ">";
                                        wksheet.Cells[currentDataRow + startRow + 1, c + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    }
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = PAGAGstr;
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    break;

                                case "(B)\r\nProvided Greenery Area of the Garden\r\n(m²)":
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = totalNGA;
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    break;

                                case "Area ID of (B)":
                                    IEnumerable<string> CIID2;

                                    if (ExcelData.Name.Contains("Item 7"))
                                    {
                                        CIID2 = areaObjects?.Where(w => w.GFA_Concession_Definition == Para.Concession07SkyGardenGreeneryValue).Select(s => s.General_Area_ID) ?? Enumerable.Empty<string>();
                                    }
                                    else
                                    {
                                        CIID2 = areaObjects?.Where(w => w.GFA_Concession_Definition == Para.Concession08PodiumGardenGreeneryValue).Select(s => s.General_Area_ID) ?? Enumerable.Empty<string>();
                                    }
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = CombinedIDStr(CIID2, false);
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    break;

                                case "GFA Exempted\r\n(m²)":
                                    double PGFAW = 0;
                                    // The whole net area is exempted only when both comparisons in
                                    // this row passed. Continuing the example (100 ≤ 120 but 30 >
                                    // 25), the result is 0.
                                    if (PANAGstr == "≤" && PAGAGstr == "≤")
                                    {
                                        PGFAW = totalPNAFA;
                                    }
                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = PGFAW;
                                    totalF += PGFAW;
                                    break;

                                case "Non-Comformity check":
                                    string message = "";
                                    // Only the group's first object gets a fresh ComfortableCheck,
                                    // which replaces any earlier one. The message stays empty when
                                    // neither comparison failed.
                                    areaObjects.FirstOrDefault().ComfortableCheck = new Phase2.Model.Report.ComfortableCheck();
                                    areaObjects.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;

                                    if (PANAGstr == ">" && PAGAGstr == ">")
                                    {
                                        // The worksheet name, not the sheet data name, decides
                                        // between sky and podium wording. The greenery-only
                                        // message has a single wording for both.
                                        if (wksheet.Name.Contains("7"))
                                        {
                                           message =("Provided sky garden area and greenery area are inadequate");
                                        }
                                        else
                                        {
                                            message = ("Provided podium garden area and greenery area are inadequate");
                                        }
                                    }

                                    else if (PANAGstr == ">")
                                    {
                                        if (wksheet.Name.Contains("7"))
                                        {
                                            message = ("Provided sky garden area is inadequate");
                                        }
                                        else
                                        {
                                            message = ("Provided podium garden area is inadequate");
                                        }
                                    }
                                    else if (PAGAGstr == ">")
                                    {
                                        message = ("Provided greenery area is inadequate");
                                    }

                                    areaObjects.FirstOrDefault().ComfortableCheck.Message = message;

                                    wksheet.Cells[currentDataRow + startRow + 1, c + startCol] = message;
                                    // Every object in the group is copied into a list so that
                                    // ForEach can update each one.
                                    var A = areaObjects != null
    ? areaObjects.AsEnumerable().ToList()
    : Enumerable.Empty<AreaObject>().ToList();

                                    // A failed check makes all room area of the group accountable
                                    // and none exempted, and a pass does the reverse. These are
                                    // the same conditions that drive the GFA Exempted column
                                    // whenever both comparison strings are set in this row.
                                    if (message != "")
                                    {
                                        wksheet.Cells[currentDataRow + startRow + 1, c + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        A.ForEach(n => n.AccountableGFA = n.RoomArea);
                                        A.ForEach(n => n.ExemptedGFAarea = 0); 
                                    }
                                    else
                                    {
                                        A.ForEach(n => n.ExemptedGFAarea = n.RoomArea);
                                        A.ForEach(n => n.AccountableGFA = 0);
                                    }

                                    break;
                            }
                            // The cell's displayed text and its position are passed on for
                            // formatting, once per column of each non-empty row.
                            string cellValue = wksheet.Cells[currentDataRow + startRow + 1, c + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, cellValue, wksheet, c, currentDataRow);
                        }
                    }

                    currentDataRow++;
                    // totalCount adds up area objects, not rows written.
                    totalCount += areaObjects.Count();
                }

                // The centered range runs from the header row down startRow + totalCount rows, and
                // across every header column except the last.
                Microsoft.Office.Interop.Excel.Range formatRange = wksheet.Range[wksheet.Cells[startRow, startCol], wksheet.Cells[startRow + totalCount, startCol + ExcelData.HeaderNames.Count - 2]];
                formatRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            catch (Exception ex)
            {
                // The error is reported with the full exception text, and the method then returns
                // normally.
                MessageBox.Show("item 7/8 error: " + ex.ToString());
            }
        }
}
}
