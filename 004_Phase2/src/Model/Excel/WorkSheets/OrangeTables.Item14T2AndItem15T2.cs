/*
 * Builds two orange-headed tables in an Excel worksheet through Office Interop from grouped
 * AreaObject data. Item14dataOrangeTableT2 merges all groups into one data row, matching each
 * header's text to decide what goes in that cell. Item15OrangeTableT2 writes its own header row
 * and then one row per group, working out a domestic GFA allowance from a band table and comparing
 * it with the area provided. In Item15 the cases share local variables, so the header order
 * decides which values later columns see. Item15 also writes accountable and exempted GFA back
 * onto each AreaObject, and both methods show any exception in a message box.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Writes the title, the header row and one data row at startRow + 1, since r stays 0 for
        /// the whole column loop. When the groups hold no objects, only the title and header are
        /// written.
        /// </summary>
        public static void Item14dataOrangeTableT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol,
  IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName)
        {
            try
            {
                // Passes every header name to the title routine; Item15 below passes all but the
                // last one.
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count).ToList(), wksheet);
                // Flattens the groups into one sequence. LINQ evaluates it lazily, so each later
                // Any, Select or Sum enumerates the groups again.
                var AreaObjs = groupedareaObjects.SelectMany(s => s.AsEnumerable());
                // Sets the row above the header and the header row itself to 30 points tall.
                wksheet.Cells[startRow - 1, startCol].RowHeight = 30;
                wksheet.Cells[startRow, startCol].RowHeight = 30;

                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);

                double TotalArea = 0;
                int r = 0;
                // Header i maps to column i + startCol. Cases must match the header text exactly,
                // including the embedded line breaks. A header that matches no case gets no value
                // but is still formatted.
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                    if (AreaObjs.Any())
                    {
                        switch (ExcelData.HeaderNames[i])
                        {
                            case "Premises Location":

                                IEnumerable<string> premissLocation = AreaObjs.Select(s => s.PremiseLocation).Distinct();
                                string resultPremissLocation = CombinedIDStr(premissLocation, false);
                                wksheet.Cells[r + startRow + 1, i + startCol] = resultPremissLocation;

                                break;

                            case "Floor Level":

                                // Sorts by Elevation before Distinct so level ranges come out in
                                // height order. CombinedIDStr gets true here and false in the
                                // other two columns.
                                IEnumerable<string> FloorLevel = AreaObjs.OrderBy(o => o.Elevation).Select(s => s.TypLvNameRange).Distinct();
                                string resultFloorLevel = CombinedIDStr(FloorLevel, true);
                                wksheet.Cells[r + startRow + 1, i + startCol] = resultFloorLevel;

                                break;

                            case "Area ID":

                                IEnumerable<string> GenAreaID = AreaObjs.Select(s => s.General_Area_ID).Distinct();
                                string resultGenAreaID = CombinedIDStr(GenAreaID, false);
                                wksheet.Cells[r + startRow + 1, i + startCol] = resultGenAreaID;

                                break;
                            case "GFA Exempted / Area Provided\r\n(m²)":
                                // Story-weighted total area, so a 20 m² room on 3 stories counts
                                // as 60 m².
                                wksheet.Cells[r + startRow + 1, i + startCol] = AreaObjs.Sum(s => s.RoomArea * s.NoofStory);
                                break;

                            case "Remarks\r\n(e.g. Required Area under Lease or AP's Justifications)":

                                // The remarks cell gets no value, only a blue fill.
                                wksheet.Cells[r + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Blue);

                                break;
                        }
                        // Reads back the cell's displayed Text, so FormatCells also sees cells
                        // that no case wrote.
                        string MyCellData = wksheet.Cells[r + startRow + 1, i + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, MyCellData, wksheet, i, r);
                    }
                r++;
                TotalArea += AreaObjs.Count();
            }
            catch (Exception ex)
            {
                // Work done before the exception stays in the sheet, so the table may be left
                // partly written.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Writes one row per group. SecondRoundDomGFAAreas is the total domestic GFA placed in
        /// column (A) of every row.
        /// </summary>
        public static void Item15OrangeTableT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol,
            IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName, double SecondRoundDomGFAAreas)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 1).ToList(), wksheet);

                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {

                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Any header containing "Exempted GFA" gets a light gray fill; all others get
                    // dark orange.
                    if (!ExcelData.HeaderNames[i].Contains("Exempted GFA"))
                        wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    else wksheet.Cells[startRow, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    // The width is the header length plus 3 characters, and the embedded \r\n
                    // characters count toward that length.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic,
                        ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;



                }
                // These values are declared outside the group loop, so they carry over between
                // rows. A column reads what earlier columns set: (B) needs (A), (C) needs (B), and
                // the comparison needs (C) and (D).
                double TotalRmArea = 0;
                int r = 0;
                double FirstGFA = 0;
                double FirstGFAArea = 0;
                string Compaive = "";
                double AreaPro = 0;
                double maxPerc = 0;
                double freeareaManul = 0;
                string freeareamanulstr = "";
                double maxGFAValue = 0;
                double GreaterValCD = 0;
                double MinGFAArea = 0;
                double GFA = 0;
                double Exempted4 = 0;

                foreach (var AreatypeObj in groupedareaObjects)
                {
                    // Computed before the column loop, so the comparison and GFA columns can use
                    // it wherever "Area Provided" sits. It is rounded to 3 decimals.
                    AreaPro = Math.Round(AreatypeObj.Sum(s => s.NoofStory * s.RoomArea), 3);
                    for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                        if (AreatypeObj.Any())
                        {
                            switch (ExcelData.HeaderNames[i])
                            {
                                case "(A)\r\nTotal Domestic GFA\r\n(m²)":
                                    wksheet.Cells[r + startRow + 1, i + startCol] = FirstGFAArea = SecondRoundDomGFAAreas;
                                    break;
                                case "(B)\r\nMax. % of the Total Domestic GFA set out in PNAP APP-104\r\n(%)":


                                    freeareaManul = FirstGFAArea;

                                    // Bands of total domestic GFA. Up to 25000 gives 5% with no
                                    // fixed area, above 25000 to 50000 gives 4.5% and 1250 m², and
                                    // so on up to above 125000, which gives 2.5% and 3750 m².
                                    if (freeareaManul <= 25000)
                                    {
                                        maxPerc = (0.05 * 100); ;
                                        freeareamanulstr = "Not applicable";

                                    }
                                    else if (freeareaManul > 25000 && freeareaManul <= 50000)
                                    {
                                        maxPerc = (0.045 * 100);
                                        freeareamanulstr = "1250 m²";

                                    }
                                    else if (freeareaManul > 50000 && freeareaManul <= 75000)
                                    {
                                        maxPerc = (0.04 * 100);
                                        freeareamanulstr = "2250 m²";

                                    }
                                    else if (freeareaManul > 75000 && freeareaManul <= 100000)
                                    {
                                        maxPerc = (0.035 * 100);
                                        freeareamanulstr = "3000 m²";

                                    }
                                    else if (freeareaManul > 100000 && freeareaManul <= 125000)
                                    {
                                        maxPerc = (0.03 * 100);
                                        freeareamanulstr = "3500 m²";

                                    }
                                    else if (freeareaManul > 125000)
                                    {
                                        maxPerc = (0.025 * 100);
                                        freeareamanulstr = "3750 m²";

                                    }



                                    // The fixed area is read back from the display text by
                                    // removing " m²". "Not applicable" gives 0, and any other
                                    // format would make int.Parse throw into the outer catch.
                                    if (freeareamanulstr.Contains("m²"))
                                    {
                                        MinGFAArea = int.Parse(freeareamanulstr.Replace(" m²", ""));

                                    }
                                    else
                                    {
                                        MinGFAArea = 0;
                                    }

                                    wksheet.Cells[r + startRow + 1, i + startCol] = maxPerc;
                                    break;
                                case "(C) = (A) x (B)\r\n(m²)":
                                    // For example, A = 60000 with B = 4 gives 60000 × 0.04 = 2400,
                                    // rounded to 3 decimals.
                                    wksheet.Cells[r + startRow + 1, i + startCol] = FirstGFA = Math.Round(FirstGFAArea * (maxPerc / 100), 3);
                                    break;

                                case "(D)\r\nMax. Area for GFA Concession set out in PNAP APP-104\r\n(m²)":

                                    // Shows the text, which may be "Not applicable", while the
                                    // numeric value goes on in maxGFAValue.
                                    wksheet.Cells[r + startRow + 1, i + startCol] = freeareamanulstr;

                                    maxGFAValue = MinGFAArea;
                                    break;


                                case "Greater Value of (C) & (D)\r\n(m²)":

                                    // For A = 60000, C = 2400 and D = 2250, so 2400 is used. For A
                                    // = 20000, D is 0, so C = 1000 is used.
                                    wksheet.Cells[r + startRow + 1, i + startCol] = GreaterValCD = FirstGFA > maxGFAValue ? FirstGFA : maxGFAValue;
                                    break;
                                case " ":
                                    // Shows ≥ when the allowance covers the area provided, and <
                                    // otherwise.
                                    if (GreaterValCD >= AreaPro)
                                    {
                                        Compaive = "≥";
                                    }
                                    else
                                    {
                                        Compaive = "<";
                                    }

                                    wksheet.Cells[r + startRow + 1, i + startCol] = Compaive;
                                    break;
                                case "Area Provided\r\n(m²)":
                                    wksheet.Cells[r + startRow + 1, i + startCol] = AreaPro;
                                    break;
                                case "Accountable GFA for the Area over the Max.  GFA Exemption\r\n(m²)":
                                    // Exempted area is the allowance capped at the area provided,
                                    // and the accountable part is the rest, never below zero. With
                                    // an allowance of 2400, 3000 m² provided gives 2400 exempted
                                    // and 600 accountable, while 1500 m² gives 1500 and 0.
                                    Exempted4 = Math.Min(Math.Max(FirstGFA, maxGFAValue), AreaPro);
                                    wksheet.Cells[r + startRow + 1, i + startCol] = GFA = AreaPro - Exempted4;
                                    break;
                                case "Exempted GFA\r\n(m²)":
                                    // Uses Exempted4 as set by the accountable column, so that
                                    // header must come earlier in the list or this shows the
                                    // previous group's value.
                                    wksheet.Cells[r + startRow + 1, i + startCol] = Exempted4;
                                    break;

                            }
                            string MyCellData = wksheet.Cells[r + startRow + 1, i + startCol].Text;
                            TablesData.FormatCells(startRow, startCol, MyCellData, wksheet, i, r);
                        }
                    r++;
                    TotalRmArea += AreatypeObj.Count();
                    var AreaOnjs = AreatypeObj.AsEnumerable().ToList();
                    // Unrounded story-weighted total for this group, used as the denominator
                    // below.
                    double TotalRmArea22 = AreaOnjs.Sum(n => n.RoomArea * n.NoofStory);
                    // Shares the group's accountable GFA out in proportion to each object's
                    // RoomArea over the story-weighted total; a zero total gives 0 instead of
                    // dividing. For example, GFA 60 over single-story rooms of 100 and 200 m²
                    // gives 20 and 40.
                    AreaOnjs.ForEach(n => { if (TotalRmArea22 != 0) { n.AccountableGFA = GFA * n.RoomArea / TotalRmArea22; } else { n.AccountableGFA = 0; } });
                    // The exempted part is the object's RoomArea minus its share, so 100 and 200
                    // m² rooms with shares of 20 and 40 get 80 and 160.
                    AreaOnjs.ForEach(n => n.ExemptedGFAarea = n.RoomArea - n.AccountableGFA);
                }

            }
            catch (Exception e)
            {
                // Rows already written, and AreaObjects already updated, stay as they are when an
                // exception ends the loop.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

    }
}
