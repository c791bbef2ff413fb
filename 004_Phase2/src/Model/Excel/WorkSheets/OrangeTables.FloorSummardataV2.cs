/*
 * Writes one storey's summary table onto an Excel worksheet: a merged title row, a header row
 * taken from ExcelData.HeaderNames, one row per area object, and a sub-total row. Each data cell
 * is filled by matching its column's header text against fixed strings, so the headers must match
 * those literals exactly, including the embedded "\r\n". Running totals are kept in local doubles
 * while the rows are written, then placed under the columns whose header is present. The method
 * ends by auto-fitting the whole worksheet.
 */
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class OrangeTables
    {
        public static void FloorSummardataV2(ExcelSheetData ExcelData, Excel.Worksheet wksheet, int startRow, int startCol, string titleName, IGrouping<object, AreaObject> areaObjects)
        {
            // The title goes one row above startRow, so startRow must be at least 2. It is merged
            // across as many columns as there are headers.
            wksheet.Cells[startRow - 1, startCol] = titleName;
            wksheet.Cells[startRow - 1, startCol].Font.Size = 12;
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].Merge();
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].WrapText = true;
            wksheet.Range[wksheet.Cells[startRow - 1, startCol], wksheet.Cells[startRow - 1, startCol + ExcelData.HeaderNames.Count - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

            // These header locals are used only to place the sub-total row. They must stay
            // identical to the case labels in the switch below, or a column fills with data but
            // gets no total.
            var accountableHeader = "Accountable GFA (m²)";
            var exemptedHeader = "Exempted / Disregarded GFA (m²)";
            var premisesHeader = "Premises ID/ Multiplex ID / Name";
            var singleStoreyHeader = "Area for Single Storey\r\n(m²)";
            var balconyHeader = "Exempted GFA for Balcony\r\n(m²)";
            var micHeader = "Exempted GFA for 10% MiC Floor Area\r\n(m²)";
            var utilityHeader = "Exempted GFA for Utility Platform\r\n(m²)";

            // Running totals for the sub-total row. Exempted_L sums balcony rows, Exempted_U sums
            // utility-platform rows, Exempted_10 sums MiC exemptions, and ExemptedDe sums the
            // exempted area of every row.
            double Exempted_L = 0;
            double Exempted_U = 0;
            double Exempted_10 = 0;
            double Area_for_Single_Storey = 0;
            double Accountable = 0;
            double ExemptedDe = 0;

            // Counts the data rows written so far. It sets each row's offset below the header and
            // later the position of the sub-total row.
            int row_step = 0;
            for (int i6 = 0; i6 < ExcelData.HeaderNames.Count; i6++)
            {


                wksheet.Cells[startRow, i6 + startCol] = ExcelData.HeaderNames[i6];
                wksheet.Cells[startRow, i6 + startCol].Font.Bold = true;
                // Width is the header text length plus 3 characters, so a 9-character header gets
                // width 12. The AutoFit at the end of the method resizes the columns again.
                wksheet.Cells[startRow, i6 + startCol].ColumnWidth = ExcelData.HeaderNames[i6].Length + 3;
                wksheet.Cells[startRow, i6 + startCol].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                wksheet.Cells[startRow, i6 + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow, i6 + startCol].HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;


            }


            // First-definition values that, combined with the MiC 10% second definition, get their
            // "GFA Concession 2 Definition" cell filled red.
            List<string> BridgeAndAmenitiesPlatformDefineGFAAreaConcession = new List<string>()
            {
                "09 Acoustic fin","13 Noise barrier","27 Sunshade and reflector","28 A / C platform in combined Balcony and / or UP","29 Other projection not covered by paragrapgh 3(b) and(c) of PNAP APP - 19"
            };
            // When areaObjects is null, no data rows are written. row_step is still 0, so the
            // sub-total row lands directly under the header with all totals at zero.
            if (areaObjects != null)
            {
                foreach (var rm in areaObjects)
                {
                    // Fills one cell per header column. A header with no matching case gets an
                    // empty cell, but that cell is still bordered and centred.
                    for (var c = 0; c < ExcelData.HeaderNames.Count; c++)
                    {
                        switch (ExcelData.HeaderNames[c])
                        {
                            case "Premises ID/ Multiplex ID / Name":
                                // Falls back from Multiplex_ID to PremiseID to Name, skipping null
                                // or empty values.
                                string ptwo = !string.IsNullOrEmpty(rm.Multiplex_ID) ? rm.Multiplex_ID : !string.IsNullOrEmpty(rm.PremiseID) ? rm.PremiseID : rm.Name;
                                wksheet.Cells[row_step + startRow + 1, c + startCol] = ptwo;
                                break;
                            case "Area ID":
                                wksheet.Cells[row_step + startRow + 1, c + startCol] = rm.General_Area_ID;
                                break;
                            case "Area for Single Storey\r\n(m²)":
                                wksheet.Cells[row_step + startRow + 1, c + startCol] = rm.RoomArea;
                                Area_for_Single_Storey += rm.RoomArea;
                                break;
                            case "Exempted GFA for Balcony\r\n(m²)":
                                // A null concession definition counts as no match. The cell is
                                // left blank and nothing is added to the balcony total.
                                if (rm.GFA_Concession_Definition?.Contains("05 Balcony") ?? false)
                                {
                                    wksheet.Cells[row_step + startRow + 1, c + startCol] = rm.ExemptedGFAarea;
                                    Exempted_L += rm.ExemptedGFAarea;
                                }
                                break;
                            case "Exempted GFA for Utility Platform\r\n(m²)":
                                // Works like the balcony column: the cell is filled only when the
                                // definition contains the utility-platform code.
                                if (rm.GFA_Concession_Definition?.Contains("12 Utility platform") ?? false)
                                {
                                    wksheet.Cells[row_step + startRow + 1, c + startCol] = rm.ExemptedGFAarea;
                                    Exempted_U += rm.ExemptedGFAarea;
                                }
                                break;
                            case "Exempted GFA for 10% MiC Floor Area\r\n(m²)":
                                wksheet.Cells[row_step + startRow + 1, c + startCol] = rm.MiCExemptedArea;
                                Exempted_10 += rm.MiCExemptedArea;
                                break;
                            case "Accountable GFA (m²)":
                                double a6 = 0;
                                // Negative accountable GFA shows as a blank cell and adds 0 to the
                                // total. For example, rows of 10, -2 and 5 give a sub-total of 15.
                                if (rm.AccountableGFA >= 0)
                                {
                                    wksheet.Cells[row_step + startRow + 1, c + startCol] = a6 = rm.AccountableGFA;
                                }
                                else
                                {
                                    wksheet.Cells[row_step + startRow + 1, c + startCol] = "";
                                    a6 = 0;
                                }
                                Accountable += a6;

                                break;
                            case "Exempted / Disregarded GFA (m²)":
                                double b6 = 0;
                                // Unlike the balcony and utility columns, this writes
                                // ExemptedGFAarea for every row whatever its concession
                                // definition. Its total can therefore exceed Exempted_L plus
                                // Exempted_U.
                                wksheet.Cells[row_step + startRow + 1, c + startCol] = b6 = rm.ExemptedGFAarea;
                                ExemptedDe += b6;
                                break;
                            case "GFA Concession Definition":
                                wksheet.Cells[row_step + startRow + 1, c + startCol] = rm.GFA_Concession_Definition;
                                break;
                            case "GFA Concession 2 Definition":
                                wksheet.Cells[row_step + startRow + 1, c + startCol] = rm.GFA_Concession_2_Definition;
                                // List.Contains returns false for a null definition, so rows
                                // without a first definition are never highlighted.
                                if (BridgeAndAmenitiesPlatformDefineGFAAreaConcession.Contains(rm.GFA_Concession_Definition) && rm.GFA_Concession_2_Definition == "38 MiC floor area - 10% concession")
                                {
                                    wksheet.Cells[row_step + startRow + 1, c + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                }
                                break;
                        }

                        wksheet.Range[wksheet.Cells[row_step + startRow + 1, c + startCol], wksheet.Cells[row_step + startRow + 1, c + startCol]].BorderAround(Type.Missing, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
                        wksheet.Range[wksheet.Cells[row_step + startRow + 1, c + startCol], wksheet.Cells[row_step + startRow + 1, c + startCol]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    }
                    row_step++;
                }

            }

            //TOTAL(Summary)
            row_step++;

            if (ExcelData.HeaderNames.Contains(premisesHeader))
            {
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(premisesHeader) + startCol] = "Sub-total (for each storey):";
                // The label is merged with the next column to its right, so whatever header
                // follows the premises column has no sub-total value. If the premises header is
                // last, the merge extends one column past the table.
                wksheet.Range[wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(premisesHeader) + startCol], wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(premisesHeader) + startCol + 1]].Merge();
                wksheet.Range[wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(premisesHeader) + startCol], wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(premisesHeader) + startCol + 1]].WrapText = true;
            }
            // Only the six summed columns get totals. "Area ID" and the two definition columns
            // stay empty in the sub-total row.
            if (ExcelData.HeaderNames.Contains(singleStoreyHeader))
            {
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(singleStoreyHeader) + startCol] = Area_for_Single_Storey;
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(singleStoreyHeader) + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            }
            if (ExcelData.HeaderNames.Contains(balconyHeader))
            {
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(balconyHeader) + startCol] = Exempted_L;
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(balconyHeader) + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            }
            if (ExcelData.HeaderNames.Contains(micHeader))
            {
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(micHeader) + startCol] = Exempted_10;
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(micHeader) + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            }
            if (ExcelData.HeaderNames.Contains(utilityHeader))
            {
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(utilityHeader) + startCol] = Exempted_U;
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(utilityHeader) + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            }
            if (ExcelData.HeaderNames.Contains(accountableHeader))
            {
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(accountableHeader) + startCol] = Accountable;
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(accountableHeader) + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            }
            if (ExcelData.HeaderNames.Contains(exemptedHeader))
            {
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(exemptedHeader) + startCol] = ExemptedDe;
                wksheet.Cells[row_step + startRow, ExcelData.HeaderNames.IndexOf(exemptedHeader) + startCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            }
            // Applies to every row and column of the worksheet, not just this table, so anything
            // already on the sheet is re-fitted and set to wrap as well.
            wksheet.Rows.AutoFit();
            wksheet.Rows.WrapText = true;
            wksheet.Columns.AutoFit();
            wksheet.Columns.WrapText = true;
        }

    }
}
