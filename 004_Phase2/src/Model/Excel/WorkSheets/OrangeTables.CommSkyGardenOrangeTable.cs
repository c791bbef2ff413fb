/*
 * Writes one orange-headed summary table of sky gardens into an Excel worksheet, one row per
 * premises location, with a header row at startRow. For each group it counts the sky-garden levels
 * and gathers the storey-bearing GFA levels of the same premises, optionally narrowed to levels
 * that also have UFS storeys. From these it derives the total storeys, the storeys-per-sky-garden
 * ratio and the smallest storey gap between consecutive sky gardens, then writes Yes/No checks per
 * header column. Any exception reaches the outer handler, which shows it in a message box instead
 * of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EXCELWORKSHEET = Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// The groups are expected to be keyed by premises location; the key's string form is
        /// matched against PremiseLocation of the GFA and UFS objects. Passing UFSs switches the
        /// quantity threshold from 20 to 15 storeys per sky garden and restricts the counted levels
        /// to those with UFS storeys.
        /// </summary>
        public static void CommSkyGardenOrangeTable(ExcelSheetData ExcelData, EXCELWORKSHEET.Worksheet wksheet, int startRow, int startCol,
           IEnumerable<IGrouping<Object, AreaObject>> groupedConcessionSkyGardenAObjs, string titleName, IEnumerable<AreaObject> DomorNonDomGFAAObjs, IEnumerable<AreaObject> UFSs = null)

        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);
                double totalObjects = 0;
                int tableRow = 0;

                foreach (var areaObjects in groupedConcessionSkyGardenAObjs)
                {
                    try
                    {
                        // A sky garden is counted once per distinct level, so two sky-garden
                        // objects on the same level count as one.
                        int SkyGardenPerPremiseCount = areaObjects.GroupBy(g => g.LevelName).Count();
                        // A null group key yields null, which matches objects whose
                        // PremiseLocation is null.
                        var GFAAObjsSamePremiseLocation = DomorNonDomGFAAObjs.Where(w => w.PremiseLocation == areaObjects.Key?.ToString());
                        IEnumerable<AreaObject> UFSsSamePremiseLocation = null;
                        IEnumerable<string> UFSsSamePremiseDistLevelname = null;
                        if (UFSs !=null)
                        {
                             UFSsSamePremiseLocation = UFSs.Where(w => w.PremiseLocation == areaObjects.Key?.ToString());
                             // Only UFS levels with a positive storey count take part in the
                             // intersection below.
                             UFSsSamePremiseDistLevelname = UFSsSamePremiseLocation.Where(w => w.NoofStory > 0).Select(s => s.LevelName).Distinct();

                        }
                        IEnumerable<string> GFAAObjsSamePremiseDistLevelname = GFAAObjsSamePremiseLocation.Select(s => s.LevelName).Distinct();
                        IEnumerable<string> CommonLevelNames;
                        try
                        {
                            CommonLevelNames = UFSs==null ? GFAAObjsSamePremiseDistLevelname: GFAAObjsSamePremiseDistLevelname.Intersect(UFSsSamePremiseDistLevelname);
                        }
                        catch (Exception)
                        {

                            throw;
                        }
                       
                        IEnumerable<AreaObject> CommonGFAAObjs = null;
                        double noofStoreyProvd = 0; double mnS = 0;

                        if (CommonLevelNames != null)
                        {
                            // Takes the first GFA object for each common level name, so each level
                            // contributes one storey count; every name came from the GFA list, so
                            // a match is found.
                            CommonGFAAObjs = CommonLevelNames
                                           .Select(s => GFAAObjsSamePremiseLocation.FirstOrDefault(f => f.LevelName == s))
                                           .OrderBy(o => o.Level?.Elevation);

                            // Ordering by elevation before grouping makes consecutive groups
                            // adjacent sky-garden levels, which the gap calculation below relies
                            // on.
                            var SkyGardensGroupbyLevel = areaObjects.OrderBy(o => o.Level?.Elevation).GroupBy(g => g.LevelName);

                            if (SkyGardensGroupbyLevel.Count() > 1)
                            {
                                // For each pair of consecutive sky-garden levels, selects the GFA
                                // levels whose elevation is at or above the lower sky garden and
                                // strictly below the upper one. Example: sky gardens on three
                                // levels give two gaps.
                                IEnumerable<IEnumerable<AreaObject>> SkyseperationGFAAObjs = (Enumerable.Range(0, SkyGardenPerPremiseCount - 1).Select(
                                                                                                                                    w => CommonGFAAObjs.Where(w1 => w1.Level?.Elevation >= SkyGardensGroupbyLevel.ElementAt(w).FirstOrDefault().Level?.Elevation
                                                                                                                                    && w1.Level?.Elevation < SkyGardensGroupbyLevel.ElementAt(w + 1).FirstOrDefault().Level?.Elevation)));

                                // Each gap's storey count is the sum of NoofStory over its levels;
                                // mnS is the smallest gap, e.g. gaps of 12 and 9 storeys give 9,
                                // so separation fails.
                                IEnumerable<double> NoofStorey = SkyseperationGFAAObjs.Select(s => s.Sum(sm => sm.NoofStory));

                                mnS = NoofStorey.Min();
                            }

                            else
                            {
                                // With a single sky-garden level there is no gap to measure, so
                                // the maximum value makes the separation check pass.
                                mnS = double.MaxValue;
                            }
                        }
                            // Cells go one row below the header row, one column per header;
                            // headers not in the switch leave the cell unwritten but still
                            // formatted.
                            for (int j = 0; j < ExcelData.HeaderNames.Count; ++j)
                            {
                            if (areaObjects.Any())
                                {
                                    switch (ExcelData.HeaderNames[j])
                                    {
                                        case "Premises Location":
                                            wksheet.Cells[tableRow + startRow + 1, j + startCol] = areaObjects.FirstOrDefault()?.PremiseLocation;
                                            break;
                                        case "Total no. of sky garden provided":
                                            wksheet.Cells[tableRow + startRow + 1, j + startCol] = SkyGardenPerPremiseCount;
                                            break;
                                        case "No. of storey in the premises":
                                            // noofStoreyProvd is set only here, so the quantity
                                            // check reads 0 unless this column precedes it in
                                            // HeaderNames.
                                            wksheet.Cells[tableRow + startRow + 1, j + startCol] = noofStoreyProvd = CommonGFAAObjs.Sum(s=>s.NoofStory);
                                            break;

                                        case "Quantity in order":
                                            // Example: 45 storeys over 3 sky gardens gives 15,
                                            // which is Yes when UFSs is given and No otherwise
                                            // (needs 20).
                                            if ((UFSs != null && noofStoreyProvd / SkyGardenPerPremiseCount >= 15) || (UFSs == null &&               noofStoreyProvd / SkyGardenPerPremiseCount >=20))
                                            {
                                                wksheet.Cells[tableRow + startRow + 1, j + startCol] = "Yes";
                                            }
                                            else
                                            {
                                                wksheet.Cells[tableRow + startRow + 1, j + startCol] = "No";
                                                wksheet.Cells[tableRow + startRow + 1, j + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                            }
                                            break;
                                        case "Seperation in order":
                                            // The smallest gap between consecutive sky gardens
                                            // must be at least 10 storeys; failing cells are
                                            // filled red.
                                            if (mnS >= 10)
                                            {
                                                wksheet.Cells[tableRow + startRow + 1, j + startCol] = "Yes";
                                            }
                                            else
                                            {
                                                wksheet.Cells[tableRow + startRow + 1, j + startCol] = "No";
                                                wksheet.Cells[tableRow + startRow + 1, j + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                            }

                                            break;
                                    }
                                // Reads back the cell's displayed text so the shared formatter
                                // works from what Excel shows.
                                string valu = wksheet.Cells[tableRow + startRow + 1, j + startCol].Text;
                                TablesData.FormatCells(startRow, startCol, valu, wksheet, j, tableRow);
                            }
                            }
                            tableRow++;
                            // totalObjects sums sky-garden objects, not rows; each group has at
                            // least one object, so it is at least the number of rows written.
                            totalObjects += areaObjects.Count();
                        }
                        catch (Exception)
                        {

                            throw;
                        }
                    
                }
                // Centres the block from the header row down totalObjects rows, ending two columns
                // short of startCol plus the header count.
                EXCELWORKSHEET.Range xlRange = wksheet.Range[wksheet.Cells[startRow, startCol], wksheet.Cells[startRow + totalObjects, (startCol + ExcelData.HeaderNames.Count) - 2]];
                xlRange.HorizontalAlignment = EXCELWORKSHEET.XlHAlign.xlHAlignCenter;
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so the caller continues after the message box
                // even if the table is partly written.
                MessageBox.Show("item 7/8 error: " + e);
            }
        }
    }
}
