/*
 * Writes an area table into an Excel worksheet: a bordered header row taken from
 * ExcelData.HeaderNames, one row per AreaObject beneath it, and a closing row of column totals.
 * Each header name picks, through a switch, which AreaObject value goes in that column, so column
 * order follows HeaderNames and unmatched names leave their cells unwritten. Six flagged columns
 * hold RoomArea times NoofStory or SelteVelQuantity when their flag equals the Parameters yes
 * value, and 0 otherwise. Each of these six keeps a running total that the last row writes under
 * its column, with a grand total at the right. Every data cell is then passed, as its displayed
 * text, to TablesData.FormatCells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using Phase2.Model.Parameters;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
         /// <summary>
         /// Excel Cells indices are 1-based, so startRow and startCol need to be at least 1. The
         /// header goes in row startRow and data rows follow directly below it, one per area, with
         /// the totals row after the last one. Nothing is cleared first, so cells outside the
         /// written ones keep whatever the sheet already holds.
         /// </summary>
         public static void ScCalcaOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<AreaObject> areaObjs)
        {
            // Any exception, including an Excel COM error, ends the writing with a message.
            // Cells written before the failure stay in the sheet.
            try
            {
                // Header i goes to column startCol + i, so with startCol 2 the third header lands
                // in column 4; the data and totals rows reuse this same mapping.
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    // set headers cell
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Width is sized to the header text only, e.g. "Area" has length 4 and gives
                    // width 7; longer data values do not widen it.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    // Draws a thin black border around each header cell; in this method only the
                    // header cells get this border.
                    wksheet.Cells[startRow, i + startCol].BorderAround(System.Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }

                // rows values
                int rowsCounter = 0;
                // A fresh Parameters instance supplies both the four definition lists and the yes
                // value that every flag column compares against.
                Parameters.Parameters _param = new Parameters.Parameters();
                // These Concat chains are lazy, so every Contains call below walks all the source
                // lists again. A GFA_Definition found in any of the four lists uses NoofStory, and
                // anything else, null included, uses SelteVelQuantity.
                IEnumerable<string> allDomNonDomGFATypes = _param.DomGFAvalues.Concat(_param.NonDomGFAvalues).Concat(_param.DomExemptAreavalues).Concat(_param.NonDomExemptAreavalues);
                // Only the two ad hoc columns use these narrower sets. A domestic ad hoc item
                // whose definition is only in a non-domestic list falls back to SelteVelQuantity,
                // and the reverse holds too.
                IEnumerable<string> DomGFATypes = _param.DomGFAvalues.Concat(_param.DomExemptAreavalues);
                IEnumerable<string> NonDomGFATypes = _param.NonDomGFAvalues.Concat(_param.NonDomExemptAreavalues);
                // Running sums for the six flagged columns. Each grows only while its header is
                // present, once per area per matching header, so a missing column keeps 0 in the
                // totals and a header listed twice is counted twice.
                double CurtainWallArea = 0;
                double CaretakerOfficeArea = 0;
                double CaretakerQuarterArea = 0;
                double OwnerOfficeArea = 0;
                double DomMiscArea = 0;
                double NonDomMiscArea = 0;
                // areaObjs is walked once, and rowsCounter gives the row offset, so area k
                // (counting from 0) is written to row startRow + 1 + k. With an empty sequence no
                // data row is written and the totals row sits right under the header.
                foreach (AreaObject area in areaObjs)
                {
                    // Every header is visited for every area, including names the switch does not
                    // match; those cells are not written but are still read and passed to
                    // FormatCells below.
                    for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                    {
                        //write values
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Level Name":
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = area.LevelName;
                                break;
                            case "BIM Object ID":
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = area.Id;
                                break;
                            case "Name":
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = area.Name;
                                break;
                            case "Quantity":
                                double quantity = 0.0;
                                // Example: an area whose definition is in the lists and has
                                // NoofStory 4 shows 4 here, while an area outside the lists shows
                                // its SelteVelQuantity.
                                if (allDomNonDomGFATypes.Contains(area.GFA_Definition))
                                {
                                    // GFA type
                                    quantity = area.NoofStory;
                                }
                                else
                                {
                                    // Exempted area type
                                    quantity = area.SelteVelQuantity;
                                }
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = quantity;
                                break;
                            case "Area":
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = area.RoomArea;
                                break;
                            case "Curtain walling system":
                                double CurtainWall = 0;
                                // Only a flag equal to the yes value counts; any other value
                                // leaves 0. Example: RoomArea 12.5 with NoofStory 4 writes 50, and
                                // the same area without the flag writes 0.
                                if (area.Sc_Curtain_Wall == _param.RevitBoolParaYesValue)
                                {
                                    // Check acc types
                                    if (allDomNonDomGFATypes.Contains(area.GFA_Definition))
                                    {
                                        // GFA type
                                        CurtainWall = area.RoomArea * area.NoofStory;
                                    }
                                    else
                                    {
                                        // Exempted area type
                                        CurtainWall = area.RoomArea * area.SelteVelQuantity;
                                    }
                                }
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = CurtainWall;
                                // The 0 of an unflagged area is still written and added, so the
                                // sum equals the column's written values.
                                CurtainWallArea += CurtainWall;
                                break;
                            case "Caretaker's/watchman office":
                                double CaretakerOffice = 0;
                                // Same rule as the curtain wall column, with its own flag and its
                                // own running total.
                                if (area.SC_Caretaker_Office == _param.RevitBoolParaYesValue)
                                {
                                    // Check acc types
                                    if (allDomNonDomGFATypes.Contains(area.GFA_Definition))
                                    {
                                        // GFA type
                                        CaretakerOffice = area.RoomArea * area.NoofStory;
                                    }
                                    else
                                    {
                                        // Exempted area type
                                        CaretakerOffice = area.RoomArea * area.SelteVelQuantity;
                                    }
                                }
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = CaretakerOffice;
                                CaretakerOfficeArea += CaretakerOffice;
                                break;
                            case "Caretaker's/watchman quarters":
                                double CaretakerQuarter = 0;
                                if (area.SC_Caretaker_Quarter == _param.RevitBoolParaYesValue)
                                {
                                    // Check acc types
                                    if (allDomNonDomGFATypes.Contains(area.GFA_Definition))
                                    {
                                        // GFA type
                                        CaretakerQuarter = area.RoomArea * area.NoofStory;
                                    }
                                    else
                                    {
                                        // Exempted area type
                                        CaretakerQuarter = area.RoomArea * area.SelteVelQuantity;
                                    }
                                }
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = CaretakerQuarter;
                                CaretakerQuarterArea += CaretakerQuarter;
                                break;
                            case "Owners' corporation / owners' committee office":
                                double OwnerOffice = 0;
                                if (area.SC_Owner_Office == _param.RevitBoolParaYesValue)
                                {
                                    // Check acc types
                                    if (allDomNonDomGFATypes.Contains(area.GFA_Definition))
                                    {
                                        // GFA type
                                        OwnerOffice = area.RoomArea * area.NoofStory;
                                    }
                                    else
                                    {
                                        // Exempted area type
                                        OwnerOffice = area.RoomArea * area.SelteVelQuantity;
                                    }
                                }
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = OwnerOffice;
                                OwnerOfficeArea += OwnerOffice;
                                break;
                            case "Domestic Ad hoc items under lease":
                                double DomMisc = 0;
                                // Unlike the four columns above, this one checks only the domestic
                                // lists before choosing NoofStory.
                                if (area.Dom_SC_Misc_Deduction == _param.RevitBoolParaYesValue)
                                {
                                    // Check acc types
                                    if (DomGFATypes.Contains(area.GFA_Definition))
                                    {
                                        // GFA type
                                        DomMisc = area.RoomArea * area.NoofStory;
                                    }
                                    else
                                    {
                                        // Exempted area type
                                        DomMisc = area.RoomArea * area.SelteVelQuantity;
                                    }
                                }
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = DomMisc;
                                DomMiscArea += DomMisc;
                                break;
                            case "Non Domestic Ad hoc items under lease":
                                double NonDomMisc = 0;
                                // Checks only the non-domestic lists, mirroring the domestic
                                // column.
                                if (area.NonDom_SC_Misc_Deduction == _param.RevitBoolParaYesValue)
                                {
                                    // Check acc types
                                    if (NonDomGFATypes.Contains(area.GFA_Definition))
                                    {
                                        // GFA type
                                        NonDomMisc = area.RoomArea * area.NoofStory;
                                    }
                                    else
                                    {
                                        // Exempted area type
                                        NonDomMisc = area.RoomArea * area.SelteVelQuantity;
                                    }
                                }
                                wksheet.Cells[rowsCounter + startRow + 1, i + startCol] = NonDomMisc;
                                NonDomMiscArea += NonDomMisc;
                                break;
                        }

                        // Reads back the cell's Text, the value as Excel displays it after its
                        // number format rather than the written value, so FormatCells gets the
                        // shown string. It is given the same startRow, startCol, i and rowsCounter
                        // that placed the cell.
                        string cellvalues = wksheet.Cells[rowsCounter + startRow + 1, i + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, cellvalues, wksheet, i, rowsCounter);
                    }
                    // Incremented after all columns of this area are written, so once the loop
                    // ends rowsCounter equals the number of areas.
                    rowsCounter++;

                }
                // The totals row is row startRow + rowsCounter + 1, the first row below the data.
                // Example: startRow 3 with two areas puts data in rows 4 and 5 and totals in row
                // 6. The label goes one column left of the curtain wall column.
                wksheet.Cells[startRow + rowsCounter + 1, startCol + (ExcelData.HeaderNames.IndexOf("Curtain walling system") - 1)] = "Sub-Total";
                wksheet.Cells[startRow + rowsCounter + 1, startCol + (ExcelData.HeaderNames.IndexOf("Curtain walling system") - 1)].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                // Each subtotal is placed by looking its header name up in HeaderNames, so it
                // follows wherever that column sits in the header row.
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Curtain walling system")] = CurtainWallArea;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Curtain walling system")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Caretaker's/watchman office")] = CaretakerOfficeArea;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Caretaker's/watchman office")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Caretaker's/watchman quarters")] = CaretakerQuarterArea;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Caretaker's/watchman quarters")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Owners' corporation / owners' committee office")] = OwnerOfficeArea;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Owners' corporation / owners' committee office")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Domestic Ad hoc items under lease")] = DomMiscArea;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Domestic Ad hoc items under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Non Domestic Ad hoc items under lease")] = NonDomMiscArea;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Non Domestic Ad hoc items under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // The Grand Total label and its value go in the two columns right after the
                // non-domestic ad hoc column, which lie beyond the header's columns when that is
                // the last header.
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Non Domestic Ad hoc items under lease") + 1] = "Grand Total";
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Non Domestic Ad hoc items under lease") + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Sum of the six running totals. Example: curtain wall 50, caretaker office 20 and
                // the rest 0 give 70.
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Non Domestic Ad hoc items under lease") + 2] = CurtainWallArea + NonDomMiscArea + DomMiscArea + OwnerOfficeArea + CaretakerOfficeArea + CaretakerQuarterArea;
                wksheet.Cells[startRow + rowsCounter + 1, startCol + ExcelData.HeaderNames.IndexOf("Non Domestic Ad hoc items under lease") + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            catch (Exception ex)
            {
                // The message box shows only the exception message; nothing is rethrown, so the
                // caller returns normally and cannot tell that the table is incomplete.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

    }
}
