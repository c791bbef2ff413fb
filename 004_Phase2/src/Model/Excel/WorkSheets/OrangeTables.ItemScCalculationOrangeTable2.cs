/*
 * Writes a two-section table to an Excel worksheet: area objects over 15m go under one label and
 * those not exceeding 15m under another, side by side, with both sections starting at the same
 * data row. Each input group is split by level, premise location, premise ID and multiplex ID, and
 * each such subgroup gets one row. In that row, the Area ID column lists the IDs of objects whose
 * concession definition is in the parameter set. The Accountable SC column sums the matching
 * exempt objects. The section labels written above the headers also decide which columns each loop
 * may fill, so they must be written before the loops run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using MessageBox = System.Windows.Forms.MessageBox;
using XlHAlign = Microsoft.Office.Interop.Excel.XlHAlign;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Each section only fills columns whose header sits under that section's label. The Area
        /// ID header must be directly under the label, and the Accountable SC header one column to
        /// its right. With headers [Area ID, Accountable SC, Area ID, Accountable SC], the over-15m
        /// values go in columns startCol and startCol+1. The other section uses startCol+2 and
        /// startCol+3.
        /// </summary>
        public static void ItemScCalculationOrangeTable2(
           ExcelSheetData ExcelData,
           Microsoft.Office.Interop.Excel.Worksheet wksheet,
           int startRow,
           int startCol,
           string titleName, IEnumerable<IGrouping<object, AreaObject>> groupedSCabove15mareaObjects,
             IEnumerable<IGrouping<object, AreaObject>> groupedSCLess15mareaObject, IEnumerable<AreaObject> ExemptAObjs)

        {
            try
            {
                // Supplies BalUPvalues, the set of concession definitions that decides which
                // objects and exempt objects count in both sections.
                Model.Parameters.Parameters Para = new Model.Parameters.Parameters();

                // The title goes in the row above the headers, and the section labels below then
                // write into that same row at startCol and startCol+2.
                TablesData.TitleofTable(titleName, startRow - 1, startCol, ExcelData.HeaderNames.ToList(), wksheet);

                // These label texts are read back by the loops' column checks, so changing the
                // wording here means changing the matching string comparisons too.
                wksheet.Cells[startRow - 1, startCol] = "Over 15m";
                wksheet.Cells[startRow - 1, startCol].Font.Underline = true;
                wksheet.Cells[startRow - 1, startCol].Font.Bold = true;
                wksheet.Cells[startRow - 1, startCol + 2] = "Not exceeding 15m";
                wksheet.Cells[startRow - 1, startCol + 2].Font.Underline = true;
                wksheet.Cells[startRow - 1, startCol + 2].Font.Bold = true;

                // Header row at startRow; data rows start at startRow + 1.
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);


                wksheet.Cells[startRow, startCol].RowHeight = 70;

                // Separate row counters let the two sections fill rows independently. For example,
                // with startRow 5, the first subgroup of each section writes row 6.
                int CountGroup = 0;
                int CountGroupLessSC15m = 0;

                #region Writte Area object Groups SC above 15m

                foreach (var item in groupedSCabove15mareaObjects)
                {
                    // Splits each group so every distinct level, premise location, premise ID and
                    // multiplex ID combination becomes one table row.
                    var SCAboveGrop =
                        item.GroupBy(e => new { e.SiteCoverageLevel, e.PremiseLocation, e.PremiseID, e.Multiplex_ID });
                    string LvName = string.Empty;

                    var SCabovPrLvs =new List<string>();
                    foreach (var objarea in SCAboveGrop)
                    {
                        // Groups are never empty, so FirstOrDefault returns an element here.
                        // Subgroups whose premise ID is null or empty are skipped and use up no
                        // row.
                        if (!string.IsNullOrEmpty(objarea.FirstOrDefault().PremiseID))
                        {
                          
                            // The subgroup's level name is later matched against each exempt
                            // object's Level.Name.
                            LvName = objarea.FirstOrDefault().SiteCoverageLevel;
                            #region Objects Area

                            foreach (var ScAreaObj in objarea)
                            {
                                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                                {
                                    switch (ExcelData.HeaderNames[i])
                                    {
                                        case "Area ID":
                                            // True only when the column's own label cell reads
                                            // "Over 15m", so the second Area ID column is left to
                                            // the other section.
                                            if (wksheet.Cells[startRow - 1, startCol + i].Value=="Over 15m")
                                            {
                                                // Only objects whose concession definition is in
                                                // BalUPvalues contribute an ID. The row is still
                                                // counted even if none qualify.
                                                if (Para.BalUPvalues.Contains(ScAreaObj.GFA_Concession_Definition))
                                                {
                                                    // Appends to any ID already in the cell, so IDs A1
                                                    // then A2 in one subgroup give "A1, A2".
                                                    if (wksheet.Cells[CountGroup + startRow + 1, i + startCol].Value is not null)
                                                    {
                                                        wksheet.Cells[CountGroup + startRow + 1, i + startCol] = wksheet.Cells[CountGroup + startRow + 1, i + startCol].Value.ToString() + ", " + ScAreaObj.General_Area_ID;
                                                    }
                                                    else
                                                    {
                                                        wksheet.Cells[CountGroup + startRow + 1, i + startCol] = ScAreaObj.General_Area_ID;

                                                    }
                                                    wksheet.Cells[CountGroup + startRow + 1, i + startCol].WrapText = true;
                                                    wksheet.Cells[CountGroup + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    var ij=    wksheet.Cells[CountGroup + startRow + 1, i + startCol].Text;
                                                    TablesData.FormatCells(startRow, startCol, ij, wksheet, i, CountGroup);
                                                }
                                            }
                                            break;
                                        case "Accountable SC (m²)":
                                            // Checks the label one column to the left, tying this
                                            // column to the Area ID column of the same section.
                                            if (wksheet.Cells[startRow - 1, startCol + i - 1].Value == "Over 15m")
                                            {
                                                // Matches exempt objects on concession definition,
                                                // level name, premise location and premise ID.
                                                // Multiplex IDs must be equal or both null or empty.
                                                // Every object in a subgroup shares these keys, so
                                                // each pass finds the same set.
                                                IEnumerable<AreaObject> ebjs = ExemptAObjs.Where(n => Para.BalUPvalues.Contains(n.GFA_Concession_Definition) && n.Level.Name==LvName && 
                                                n.PremiseLocation == ScAreaObj.PremiseLocation
                                                                && n.PremiseID == ScAreaObj.PremiseID
                                                                && (n.Multiplex_ID == ScAreaObj.Multiplex_ID
                                                                || (string.IsNullOrEmpty(n.Multiplex_ID) &&
                                                                    string.IsNullOrEmpty(ScAreaObj.Multiplex_ID))));
                                                if (ebjs.Any())
                                                {
                                                    SCabovPrLvs.Add(LvName);
                                                    // Writes AccountableGFA plus MiCExemptedArea over
                                                    // all matches. For example, objects with (10, 2) and
                                                    // (5, 0) give 17. Later objects in the subgroup
                                                    // overwrite the cell with the same total.
                                                    wksheet.Cells[CountGroup + startRow + 1, i + startCol] = ebjs.Sum(s => s.AccountableGFA) + ebjs.Sum(s => s.MiCExemptedArea);
                                                    wksheet.Cells[CountGroup + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    string bu = wksheet.Cells[CountGroup + startRow + 1, i + startCol].Text;
                                                    TablesData.FormatCells(startRow, startCol, bu, wksheet, i, CountGroup);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            #endregion
                            // Advances one row per subgroup that passed the premise ID check,
                            // whether or not any cell was written.
                            CountGroup++;
                           
                        }
                    }
                }
                #endregion
                #region Writte Area object Groups SC less than 15m
                // Mirrors the over-15m pass, but uses the "Not exceeding 15m" label and its own
                // row counter.
                foreach (var item in groupedSCLess15mareaObject)
                {
                    var SCAboveGrop =
                        item.GroupBy(e => new { e.SiteCoverageLevel,e.PremiseLocation, e.PremiseID, e.Multiplex_ID });
                    string LvName = string.Empty;
                    var SCLessPrLvs = new List<string>();
                  
                    foreach (var objarea in SCAboveGrop)
                    {
                        
                        if (!string.IsNullOrEmpty(objarea.FirstOrDefault().PremiseID))
                        {

                            LvName = objarea.FirstOrDefault().SiteCoverageLevel;
                            #region Objects Area

                            foreach (var ScAreaObj in objarea)
                            {
                                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                                {
                                    switch (ExcelData.HeaderNames[i])
                                    {
                                        case "Area ID":
                                            // Matches only the Area ID column directly under the
                                            // "Not exceeding 15m" label.
                                            if (wksheet.Cells[startRow - 1, startCol + i].Value == "Not exceeding 15m")
                                            {
                                                if (Para.BalUPvalues.Contains(ScAreaObj.GFA_Concession_Definition))
                                                {
                                                    // IDs accumulate comma-separated in this section's
                                                    // row, as in the over-15m section.
                                                    if (wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol].Value is not null)
                                                    {
                                                        wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol] = wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol].Value.ToString() + ", " + ScAreaObj.General_Area_ID;
                                                    }
                                                    else
                                                    {
                                                        wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol] = ScAreaObj.General_Area_ID;

                                                    }
                                                    wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol].WrapText = true;
                                                    wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    var ij = wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol].Text;
                                                    TablesData.FormatCells(startRow, startCol, ij, wksheet, i, CountGroupLessSC15m);
                                                }
                                            }
                                            break;
                                        case "Accountable SC (m²)":
                                            // Ties this Accountable SC column to the label one
                                            // column to its left.
                                            if (wksheet.Cells[startRow - 1, startCol + i - 1].Value == "Not exceeding 15m")
                                            {
                                                IEnumerable<AreaObject> ebjs = ExemptAObjs.Where(n => Para.BalUPvalues.Contains(n.GFA_Concession_Definition) && n.Level.Name == LvName && n.PremiseLocation == ScAreaObj.PremiseLocation
                                                                                                                                 && n.PremiseID == ScAreaObj.PremiseID
                                                                                                                                 && (n.Multiplex_ID == ScAreaObj.Multiplex_ID
                                                                                                                                 || (string.IsNullOrEmpty(n.Multiplex_ID) &&
                                                                                                                                     string.IsNullOrEmpty(ScAreaObj.Multiplex_ID)))
                                                                                                                                );
                                                if (ebjs.Any())
                                                {
                                                    SCLessPrLvs.Add(LvName);
                                                    // The same accountable plus exempted total as the
                                                    // over-15m section, drawn from the same exempt
                                                    // object list.
                                                    wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol] = ebjs.Sum(s => s.AccountableGFA) + ebjs.Sum(s => s.MiCExemptedArea);
                                                    wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    string bu = wksheet.Cells[CountGroupLessSC15m + startRow + 1, i + startCol].Text;
                                                    TablesData.FormatCells(startRow, startCol, bu, wksheet, i, CountGroupLessSC15m);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            #endregion
                            // Counts rows for this section only, so the number of over-15m rows
                            // has no effect here.
                            CountGroupLessSC15m++;
                        }
                    }

                    
                }
                #endregion
                // Centres the header row and the next two rows, from startCol through the
                // second-to-last header column. For example, with startRow 5, startCol 2 and four
                // headers, this covers rows 5 to 7 and columns 2 to 4.
                var Range = wksheet.Range[
                    wksheet.Cells[startRow, startCol],
                    wksheet.Cells[startRow + 2, startCol + ExcelData.HeaderNames.Count - 2]
                ];
                Range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            catch (Exception e)
            {
                // Any exception ends the method after a message box. Cells already written stay on
                // the sheet.
                MessageBox.Show("sc calc error: " + e.Message);
            }
        }
        
    }

}
