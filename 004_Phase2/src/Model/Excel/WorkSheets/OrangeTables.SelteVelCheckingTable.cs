/*
 * Builds one table of the area checking summary sheet per call, along with a title block, a row 9
 * caption strip and a sign-off block, all at fixed cells. The layout pass walks rows 1 to
 * numberofRows. It merges header and data cells, writes the per-table Description labels, marks
 * N.A. cells and clears the cells that will take values. The value pass then walks the same rows
 * in the same order and writes SelteVelDatas entries into the four value cells that are still
 * empty. Both passes map row i to sheet row startRow + i, and the value pass depends on the layout
 * pass having run first, since it uses cell contents to decide what to fill. The lot number and
 * address come from global parameters read through BDExportCommand.doc.
 */
using Phase2.Core.Commands;
using Phase2.Model.Calculation;
using Phase2.Model.Excel;
using Phase2.Model.Parameters;
using Phase2.Service;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Writes table tablenum (1 to 5) of the SelteVel checking report. Its header row is at
        /// startRow - 1 and data rows run from startRow + 1 to startRow + numberofRows. The first
        /// pass lays out labels, merges and borders; the second fills area values from SelteVelDatas
        /// into the cells still empty.
        /// </summary>
        public static void SelteVelCheckingTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, int tablenum, int numberofRows, string headerName, List<CheckingReportRowData> SelteVelDatas, CheckingReportRowData NorriBexDataForMax_Min = null)
        {
            // Any exception stops the table part-way and shows a message box; cells already
            // written stay in the sheet. A null NorriBexDataForMax_Min for table 1 or 2 and a null
            // SelteVelDatas both end here.
            try
            {
                // Used only for the two global parameter names read for the lot number and the
                // property address.
                var par = new Parameters.Parameters();
                // Title, lot number and address are written on every call, whatever tablenum, so
                // repeated calls rewrite the same cells.
                wksheet.Cells[1, 2] = "Lands Department Area Checking Summary Report";
                wksheet.Cells[1, 2].Font.Bold = true;
                // Labels go in column 2 and values in column 3, on rows 3 and 5, with row 4 left
                // blank between them.
                wksheet.Cells[3, 2] = "Lot No.";
                // Read from the model held in BDExportCommand.doc, which must be set before this
                // runs.
                wksheet.Cells[3, 3] = Collector.ReadStringGlobalParameterValue(BDExportCommand.doc, par.LND_GBP_Site_Lot_No);
                wksheet.Cells[5, 2] = "Property Address";
                // Both values are written as returned by Collector, with no formatting or
                // alignment applied.
                wksheet.Cells[5, 3] = Collector.ReadStringGlobalParameterValue(BDExportCommand.doc, par.LND_GBP_Site_Property_Address);

                // Writes columns 3, 4, 7 and 8 of row 9 and skips 5 and 6. With startCol 2 these
                // are offsets 1, 2, 5 and 6, the domestic/non-domestic pairs the value pass fills.
                for (int i = 3; i < 9; i++)
                {
                    // The loop runs i from 3 to 8; only the four caption columns are written and
                    // bordered.
                    if (i != 5 && i != 6)
                    {
                        // Columns 3 and 7 get Domestic and columns 4 and 8 get Non - domestic, so
                        // each pair reads domestic first, matching the value order in the value
                        // pass.
                        if (i == 3 || i == 7)
                        {
                            wksheet.Cells[9, i] = "Domestic";
                        }
                        else if (i == 4 || i == 8)
                        {
                            wksheet.Cells[9, i] = "Non - domestic";
                        }
                        // Centring and the thin black border go on each of the four caption cells
                        // only, never on columns 5 and 6.
                        wksheet.Cells[9, i].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        wksheet.Cells[9, i].VerticalAlignment = XlVAlign.xlVAlignCenter;
                        wksheet.Cells[9, i].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    }
                }

                // The table title sits two rows above startRow, just above the header row.
                wksheet.Cells[startRow - 2, startCol] = headerName;
                // The title uses startRow - 2 and the headers use startRow - 1, so startRow must
                // be at least 3. With startRow 2 the title would address row 0, which Excel
                // rejects, and the catch would end the call.
                wksheet.Cells[startRow - 2, startCol].Font.Bold = true;

                // For each header column this makes a two-row header block and a two-row first
                // data cell. Both are used later: the header text lands in the block's top cell,
                // and the value pass reads only the first data row's top cell.
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    // Each header cell spans from startRow - 1 down to startRow.
                    wksheet.Range[wksheet.Cells[startRow - 1, startCol + i], wksheet.Cells[startRow, startCol + i]].Merge();
                    // Data rows 1 and 2 are merged in each column into one double-height cell,
                    // which is why both row loops treat i == 2 as a filler row.
                    wksheet.Range[wksheet.Cells[startRow + 1, startCol + i], wksheet.Cells[startRow + 2, startCol + i]].Merge();
                    wksheet.Range[wksheet.Cells[startRow + 1, startCol + i], wksheet.Cells[startRow + 2, startCol + i]].Merge();
                }
                // Joins header row startRow across the two column pairs at offsets 1 to 2 and 5 to
                // 6.
                wksheet.Range[wksheet.Cells[startRow, startCol + 1], wksheet.Cells[startRow, startCol + 2]].Merge();
                // These are the same two column pairs that the value pass writes by fixed offset:
                // 1 and 2 for required area, and 5 and 6 for provided area.
                wksheet.Range[wksheet.Cells[startRow, startCol + 5], wksheet.Cells[startRow, startCol + 6]].Merge();

                // The header text is written after the merges and starts at row startRow - 1, so
                // each name lands in the top-left cell of its merged header block.
                TablesData.CreateTableColumnsNames(startRow - 1, startCol, ExcelData.HeaderNames, wksheet, Color.LightGray, false);

                // A zero-based counter of layout rows. At the top of iteration i it equals i - 1,
                // so indexRowProviedArea + startRow + 1 is startRow + i. For example, startRow 18
                // and i 3 give sheet row 21.
                int indexRowProviedArea = 0;
                // Not read by the layout pass; the value pass resets it and uses it as its list
                // index.
                int overAllRows = 0;

                // Row numbers i are 1-based and are the keys for the per-table labels and N.A.
                // rules below. For table 2 to show all its labels, numberofRows must reach 24.
                for (int i = 1; i <= numberofRows; i++)
                {
                    // The filler row gets no content, only borders on the header and first-row
                    // cells, because its own cells lie inside those merges.
                    if (i == 2)
                    {
                        for (var j = 0; j < ExcelData.HeaderNames.Count; j++)
                        {
                            // These borders are only drawn when the loop reaches i == 2. With
                            // numberofRows 1, the header block and the lower half of the first
                            // data row never get them.
                            wksheet.Cells[startRow + 2, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                            wksheet.Cells[startRow, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                            wksheet.Cells[startRow - 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        }
                        // Still advanced on the filler row so that the sheet row stays startRow +
                        // i for every i.
                        indexRowProviedArea++;
                        // Row 2 gets no sizing, labels or value-cell clearing; only the border
                        // work above runs for it.
                        continue;
                    }
                    // Each column is handled by its header text, so a column whose header matches
                    // no case still gets a width, a row height and a border.
                    for (var j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        #region Data Designs
                        if (j == 0)
                        {
                            // ColumnWidth applies to the whole column, so setting it on every row
                            // repeats the same width: 50 for the description column and 28 for the
                            // rest.
                            wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].ColumnWidth = 50;
                        }
                        else
                        {
                            wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].ColumnWidth = 28;
                        }

                        // Row height is a whole-row setting, so it is set again here for every
                        // column the loop visits on that row.
                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].RowHeight = 31.5;
                        // Case labels must match the header text exactly, including the embedded
                        // \r\n in the required-area and checklist headers.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Description":
                                // Labels assume Description is header index 0, since the
                                // section-header merges below start at startCol while the text
                                // goes to j + startCol. Any row i not listed for a table gets no
                                // label.
                                if (tablenum == 1)
                                {
                                    // Table 1 has one named row, and every row from 3 upward gets
                                    // the ad hoc label, since row 2 never reaches this switch.
                                    if (i == 1)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Max./Min. SC";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Ad hoc items under lease";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                }
                                else if (tablenum == 2)
                                {
                                    if (i == 1)
                                    {
                                        // In table 2, rows 1, 3 and 4 are centred, the two section
                                        // headers are left-aligned, and rows from 6 on get no
                                        // alignment of their own.
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Max. / Min. GFA\r\n(Total GFA under BO reported)";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 3)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Area to be disregarded from SelteVel \r\nGFA calculations only";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 4)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Area to be disregarded from BD GFA calculations only";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 5)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Cap on Concession Items";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                        // Section header: merged across every header column and
                                        // shaded. The value pass skips it only through the
                                        // absolute-row check there.
                                        wksheet.Range[wksheet.Cells[indexRowProviedArea + startRow + 1, startCol], wksheet.Cells[indexRowProviedArea + startRow + 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                                        // The shading goes on the Description cell, which is the
                                        // merged row's top-left cell only when Description is
                                        // header 0.
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                                    }
                                    else if (i == 6)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Non-mandatory or non-essential \r\nplant room, and pipe duct and air duct connected to such plant room";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].RowHeight = 52;
                                    }
                                    else if (i == 7)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Chimney shaft";
                                    }
                                    else if (i == 8)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Larger lift shaft";
                                    }
                                    else if (i == 9)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Covered walkways, trellis and \r\nhorizontal screen not landscaped";
                                    }
                                    else if (i == 10)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Corridor, lift lobby, \r\nbalcony, utility platform(1)";
                                    }
                                    else if (i == 11)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Non-structural prefabricated \r\nexternal walls";
                                    }
                                    else if (i == 12)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Void in duplex domestic flat and house";
                                    }
                                    else if (i == 13)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Void over main or common \r\nentrance of the building";
                                    }
                                    else if (i == 14)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Caretaker's/watchmen's \r\noffice(1)";
                                    }
                                    else if (i == 15)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Owners' corporation / owners' \r\ncommittee office(1)";
                                    }
                                    else if (i == 16)
                                    {
                                        // This section header merges before writing its text, the
                                        // reverse of row 5's order. Either way the text and
                                        // shading end up in the top-left cell, because the cells
                                        // to its right are still empty at this point.
                                        wksheet.Range[wksheet.Cells[indexRowProviedArea + startRow + 1, startCol], wksheet.Cells[indexRowProviedArea + startRow + 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Other Items";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 17)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Caretaker's/watchmen's quarters(1)";
                                    }
                                    else if (i == 18)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Private car parking spaces, \r\nloading and unloading spaces";
                                    }
                                    else if (i == 19)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Covered walkways required under lease";
                                    }
                                    else if (i == 20)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Residential Care Homes for the Elderly";
                                    }
                                    else if (i == 21)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Government Accommodation";
                                    }
                                    else if (i == 22)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Public transport terminus";
                                    }
                                    else if (i == 23)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Public Vehicle Park";
                                    }
                                    else if (i == 24)
                                    {
                                        // Row 24 is the last labelled row of table 2; any later
                                        // rows get borders and values but no label.
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Ad hoc items under lease";
                                    }
                                }
                                else if (tablenum == 3)
                                {
                                    // Tables 3 and 5 follow the table 1 pattern: one named row,
                                    // then ad hoc labels for every row from 3 upward.
                                    if (i == 1)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "NOFA ";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Ad hoc items under lease";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                }
                                else if (tablenum == 4)
                                {
                                    // Table 4 labels rows 1 and 3 to 6 only; rows after 6 get no
                                    // label.
                                    if (i == 1)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Total Greenery Areas";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 3)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Primary Greenery Areas";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 4)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Non-Primary Greenery Areas";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 5)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Area for green roof calculations";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 6)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Ad hoc items under lease";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                }
                                else if (tablenum == 5)
                                {
                                    if (i == 1)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Total Open Space Area ";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "Ad hoc items under lease";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                }
                                break;

                            // The header contains a \r\n sequence, so the ExcelData header must
                            // carry the same characters for this case to run at all.
                            case "Area required/permitted \r\nunder lease":
                                // NorriBexDataForMax_Min is read only here, for row 1 of tables 1 and
                                // 2. Callers must pass it for those tables and may leave it null
                                // only for tables 3 to 5.
                                if (i == 1 && (tablenum == 1 || tablenum == 2))
                                {
                                    // For example, DomMaxValForSc 500 and DomMinValForSc 300 give
                                    // "Max.  :500 \r\nMin.  :300" in the domestic cell. Table 2
                                    // builds the same two-line text from the ForGFA fields,
                                    // without the space before \r\n.
                                    if (tablenum == 1)
                                    {
                                        // The non-domestic value goes one column to the right, so
                                        // this header entry must be directly followed by its
                                        // non-domestic column.
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = $"Max.  :{NorriBexDataForMax_Min.DomMaxValForSc}" + " \r\nMin.  :" + NorriBexDataForMax_Min.DomMinValForSc;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1] = "Max.  :" + NorriBexDataForMax_Min.NonDomMaxValForSc + " \r\nMin.  :" + NorriBexDataForMax_Min.NonDomMinValForSc;
                                    }
                                    else
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = $"Max.  :{NorriBexDataForMax_Min.DomMaxValForGFA}" + "\r\nMin.  :" + NorriBexDataForMax_Min.DomMinValForGFA;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1] = "Max.  :" + NorriBexDataForMax_Min.NonDomMaxValForGFA + "\r\nMin.  :" + NorriBexDataForMax_Min.NonDomMinValForGFA;
                                    }

                                    // Both cells of the pair are centred in both directions, so
                                    // the two-line max/min text sits in the middle of the
                                    // double-height merged row.
                                    wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                }

                                // In table 2, rows 19 to 24 get no N.A., so both of their
                                // required-area cells stay empty and take list values in the value
                                // pass.
                                if (tablenum == 2)
                                {
                                    // Rows 3 to 4, 6 to 13 and 18 show one N.A. merged across both
                                    // required-area columns. Rows 5 and 16 are left out because
                                    // they are the full-width section headers.
                                    if (i > 2 && i < 14 && i != 5 && i != 16)
                                    {
                                        // The N.A. is written before the merge, so it stays as the
                                        // merged pair's top-left value. The value pass then sees
                                        // offset 1 as filled and leaves it alone.
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "N.A.";
                                        wksheet.Range[wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol], wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1]].Merge();
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 18)
                                    {
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "N.A.";
                                        wksheet.Range[wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol], wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1]].Merge();
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                    else if (i == 14 || i == 15 || i == 17)
                                    {
                                        // Rows 14, 15 and 17 mark only the non-domestic required
                                        // cell as N.A. The domestic required cell stays empty, so
                                        // the value pass fills it with DomesticRequiredArea.
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1] = "N.A.";
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1].VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                }
                                else if (tablenum == 3 || tablenum == 4 || tablenum == 5)
                                {
                                    // Tables 3 to 5 have no domestic/non-domestic split in
                                    // required area, so the two cells become one.
                                    wksheet.Range[wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol], wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1]].Merge();
                                }
                                break;

                            case "GBP Drawing No.":
                                // Only cleared here. The value pass writes only offsets 1, 2, 5
                                // and 6, so this column stays blank unless its header sits at one
                                // of those positions.
                                wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "";
                                break;

                            case "Area on BIM":
                                // Tables 1 and 2 keep two separate cells and clear them so the
                                // value pass fills them. Later tables merge the pair into one.
                                if (tablenum < 3)
                                {
                                    wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "";
                                    wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1] = "";
                                }
                                else
                                {
                                    // For tables 3 to 5 the provided-area pair becomes one merged
                                    // cell, and the value pass writes the domestic provided value
                                    // into its top-left cell.
                                    wksheet.Range[wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol], wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol + 1]].Merge();
                                }
                                break;

                            case "Compliance Checklist\r\n(Y/ N/ N.A.)":
                                // Cleared and bordered only; no value in this method is written to
                                // the checklist column by header name.
                                wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol] = "";
                                break;
                        }
                        #endregion
                        // Every cell of every data row gets a thin black border, including cells
                        // no case wrote to.
                        wksheet.Cells[indexRowProviedArea + startRow + 1, j + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                    }

                    // Moves to the next sheet row. Together with the increment on the filler row,
                    // this leaves the counter equal to i after each iteration.
                    indexRowProviedArea++;
                }

                // Restarts the list index for the value pass; nothing advanced it during the
                // layout pass.
                overAllRows = 0;

                // Second pass: values go to fixed column offsets 1 and 2 (domestic and
                // non-domestic required) and 5 and 6 (domestic and non-domestic provided). They
                // are not looked up by header name, so HeaderNames must keep those positions.
                for (int i = 1; i <= numberofRows; i++)
                {
                    // Row i lands on sheet row startRow + i in both passes. Row 2 is skipped
                    // because it is the lower half of the merged first data row. For table 2 the
                    // two absolute rows are the full-width section headers at i = 5 and i = 16,
                    // and they only line up when startRow is 18: 18 + 5 = 23 and 18 + 16 = 34.
                    // With any other startRow those headers are treated as data rows and each
                    // takes a list entry.
                    if (i == 2 || (tablenum == 2 && (i + startRow == 23 || i + startRow == 34)))
                    {
                        continue;
                    }
                    #region values
                    // Only empty cells take list values, so the N.A. and Max./Min. text written by
                    // the first pass stays in place.
                    if (string.IsNullOrEmpty((string)wksheet.Cells[i + startRow, 1 + startCol].Value))
                    {
                        // A cell cleared with "" or never written reads as empty here. For
                        // example, table 1 with numberofRows 4 visits rows 1, 3 and 4 and reads
                        // entries 0, 1 and 2. A cell already holding a number makes the (string)
                        // cast throw, which ends the call through the catch.
                        wksheet.Cells[i + startRow, 1 + startCol] = SelteVelDatas.ElementAtOrDefault(overAllRows)?.DomesticRequiredArea;
                        wksheet.Cells[i + startRow, 1 + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }

                    if (string.IsNullOrEmpty((string)wksheet.Cells[i + startRow, 2 + startCol].Value))
                    {
                        // This follows the same empty-cell rule at offset 2, for the non-domestic
                        // required value of the same list entry.
                        wksheet.Cells[i + startRow, 2 + startCol] = SelteVelDatas.ElementAtOrDefault(overAllRows)?.NonDomesticRequiredArea;
                        wksheet.Cells[i + startRow, 2 + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }

                    if (string.IsNullOrEmpty((string)wksheet.Cells[i + startRow, 5 + startCol].Value))
                    {
                        // Provided values go to offsets 5 and 6. Offsets 3 and 4 are never written
                        // by this pass, so anything in them comes only from the layout pass.
                        wksheet.Cells[i + startRow, 5 + startCol] = SelteVelDatas.ElementAtOrDefault(overAllRows)?.DomesticProvidedArea;
                        wksheet.Cells[i + startRow, 5 + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }

                    if (string.IsNullOrEmpty((string)wksheet.Cells[i + startRow, 6 + startCol].Value))
                    {
                        // This is the last of the four reads from the same entry; each row takes
                        // all four of its values from one SelteVelDatas element.
                        wksheet.Cells[i + startRow, 6 + startCol] = SelteVelDatas.ElementAtOrDefault(overAllRows)?.NonDomesticProvidedArea;
                        wksheet.Cells[i + startRow, 6 + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }
                    // Advances only on rows that were not skipped, so SelteVelDatas must hold one
                    // entry per remaining row, in sheet order. That includes rows whose cells
                    // already hold N.A. or Max./Min. text, because they still use up an entry.
                    // Past the end of the list ElementAtOrDefault gives null, so a short list
                    // writes null values instead of throwing.
                    overAllRows++;
                    #endregion
                }

                // The sign-off block sits at fixed rows 67 to 74 and does not move with startRow
                // or numberofRows, so a table reaching row 67 overlaps it. Table 2 starting at row
                // 18 with its 24 labelled rows ends at row 42.
                wksheet.Cells[67, 2] = "Checking Date";
                // Labels go in column 2 and colons in column 3, mirroring the column use of the
                // lot and address block at the top.
                wksheet.Cells[68, 2] = "Checked By";
                wksheet.Cells[67, 3] = ":";
                wksheet.Cells[68, 3] = ":";
                wksheet.Cells[68, 4] = "x";
                // The Name and Post lines open in column 4 and close with a right-aligned bracket
                // in column 7, leaving columns 5 and 6 blank between them.
                wksheet.Cells[71, 4] = "(Name :";
                // The alignment is set before the text; the order has no effect, since both apply
                // to the same cell.
                wksheet.Cells[71, 7].HorizontalAlignment = XlHAlign.xlHAlignRight;
                wksheet.Cells[71, 7] = ")";
                wksheet.Cells[74, 4] = "(Post :";
                wksheet.Cells[74, 7].HorizontalAlignment = XlHAlign.xlHAlignRight;
                wksheet.Cells[74, 7] = ")";
            }
            catch (Exception ex)
            {
                // Only ex.Message is shown, with no cell position or stack trace, and the method
                // then returns normally to its caller.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
