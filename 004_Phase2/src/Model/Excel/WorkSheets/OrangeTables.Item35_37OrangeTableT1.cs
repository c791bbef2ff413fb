/*
 * Writes the item 35 and 37 dedication table into an Excel worksheet and works out the bonus plot
 * ratio and bonus site coverage from it. A styled header row is written first. Then each area
 * object gets one data row, with each cell chosen by matching the header text. Running totals
 * build up as the columns are handled left to right. After the rows, the lease area is taken from
 * all area objects, and the capped ratios are stored in the returned Bonus. Any exception is shown
 * in a message box, and the Bonus is returned with whatever was set before the failure.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Phase2.Model.Excel.WorkSheets
{
    /// <summary>
    /// Class for Getting Orange Output Tables
    /// </summary>
    public partial class OrangeTables
    {
        /// <summary>
        /// Method to get Item 35 37 Orange Table
        /// </summary>
        public static Parameters.Bonus Item35_37OrangeTableT1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol,
            IEnumerable<AreaObject> Item35_37AObjs, IEnumerable<AreaObject> AllareaObjects, double BldgHeightinM, String titleName ,
            int DomGFACount, double siteAreaUnderLease)
        {
            // Returned in every case, so callers get default values for any field not reached, for
            // example when the lease area is zero or an exception occurs.
            Bonus result = new Bonus();
            // Supplies the site area definitions and the domestic and non-domestic GFA definition
            // lists used to split the totals.
            Parameters.Parameters Para = new Parameters.Parameters();
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                wksheet.Name = "item 35 & 37";

                // Header cells sit on startRow, one column per header starting at startCol, so
                // data rows below line up with the same column offsets.
                for (int r = 0; r < ExcelData.HeaderNames.Count; r++)
                {
                    wksheet.Cells[startRow, r + startCol] = ExcelData.HeaderNames[r];
                    wksheet.Cells[startRow, r + startCol].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                    // Headers with an embedded line break get a fixed width of 38. Others are
                    // sized to their text length plus 3, so "Name" gets width 7.
                    if (ExcelData.HeaderNames[r].Contains("\r\n"))
                    {
                        wksheet.Cells[startRow, r + startCol].ColumnWidth = 38;
                    }
                    else
                    {
                        wksheet.Cells[startRow, r + startCol].ColumnWidth = (ExcelData.HeaderNames[r].Length) + 3;
                    }
                    wksheet.Cells[startRow, r + startCol].BorderAround(Type.Missing,
                               XlBorderWeight.xlThin,
                               XlColorIndex.xlColorIndexAutomatic,
                               ColorTranslator.ToOle(Color.Black));
                    wksheet.Cells[startRow, r + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, r + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }

                // Row offset of the current area object; its cells go on startRow + 1 + r1.
                int r1 = 0;
                // ApportionmentFactor and BonusFactor are not reset per row. A later column reads
                // whatever the latest earlier column left. If "(B)" or "(C)" comes after a column
                // that uses it, or is missing, the value from the previous row (or 0) is used.
                double ApportionmentFactor = 0, BonusFactor = 0, AreaValue = 0, TotalExemptedGFA = 0, TotalExemptedFactorArea = 0, TotalBonusArea = 0,
                    DomExemptedFactorArea = 0, NonDomExemptedFactorArea = 0, DomBonusArea = 0, NonDomBonusArea = 0;
                double AreaofDedication = 0;
                foreach (AreaObject oAs1 in Item35_37AObjs)
                {
                    for (int j1 = 0; j1 < ExcelData.HeaderNames.Count; j1++)
                    {
                        // Matching is on the exact header text, including the "\r\n" breaks. A
                        // header with no case leaves its cell empty, but the cell is still
                        // formatted below.
                        switch (ExcelData.HeaderNames[j1])
                        {
                            case "GFA Definition":
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = oAs1.GFA_Definition;
                                break;

                            case "Premises Location":
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = oAs1.PremiseLocation;
                                break;

                            case "Floor Level":
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = oAs1.LevelName;
                                break;

                            case "Area ID":
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = oAs1.General_Area_ID;
                                break;

                            case "Name":
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = oAs1.Name;
                                break;
                            case "GFA Exemption Involved":
                                // Only this exact item 35 definition text counts as a GFA
                                // exemption; any other text, including null, gives "N".
                                if (oAs1.GFA_Concession_Definition == "35 Dedication for use as public passage with GFA exemption")
                                {
                                    wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = "Y";
                                }
                                else
                                {
                                    wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = "N";
                                }
                                break;
                            case "Bonus GFA / SC Involved":
                                if (oAs1.GFA_Concession_2_Definition == "37 Dedication or surrendered area for use as public passage at G/F with bonus" ||
                                    oAs1.GFA_Concession_2_Definition == "37 Dedication for use as public passage at other floor levels with bonus")
                                {
                                    wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = "Y";
                                }
                                else
                                {
                                    wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = "N";
                                }
                                break;
                            case ("(A)" + "\r\n" + "Area of Dedication / Surrender" + "\r\n" + "(m\xB2)"):
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = oAs1.RoomArea;
                                break;
                            case "(B)" + "\r\n" + "Apportionment Factor":
                                ApportionmentFactor = oAs1.Apportionment_Factor;
                                // Apportionment_Factor is held as a percentage number (50 means
                                // 50%). It is written as text with a "%" suffix alongside a
                                // percent number format.
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = (ApportionmentFactor + "%");
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol].NumberFormat = "0.000%";
                                break;
                            case "(A) x (B)" + "\r\n" + "Exempted GFA for Public Passage with Dedication" + "\r\n" + "(m\xB2)":
                                if (oAs1.GFA_Concession_Definition == "35 Dedication for use as public passage with GFA exemption")
                                {
                                    // Only item 35 rows are exempted. For example, RoomArea 120
                                    // and factor 50 give 120 × 50 / 100 = 60 m².
                                    AreaValue = ApportionmentFactor * oAs1.RoomArea / 100;
                                }
                                else
                                {
                                    AreaValue = 0;
                                }
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = AreaValue;
                                oAs1.ExemptedGFAarea = AreaValue;
                                // Sets the object's exempted and accountable GFA as a side effect,
                                // so these values change on the caller's objects; with RoomArea
                                // 120 and 60 exempted, AccountableGFA is 60.
                                oAs1.AccountableGFA = oAs1.RoomArea - AreaValue;
                                TotalExemptedGFA += AreaValue;
                                break;
                            case "(C)" + "\r\n" + "Bonus Factor":
                                // G/F dedication gets bonus factor 5, other floor levels get 2,
                                // and anything else gets 0.
                                if (oAs1.GFA_Concession_2_Definition == "37 Dedication or surrendered area for use as public passage at G/F with bonus")
                                {
                                    BonusFactor = 5;
                                    wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = BonusFactor;
                                }
                                else if (oAs1.GFA_Concession_2_Definition == "37 Dedication for use as public passage at other floor levels with bonus")
                                {
                                    BonusFactor = 2;
                                    wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = BonusFactor;
                                }
                                else
                                {
                                    BonusFactor = 0;
                                    wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = BonusFactor;
                                }
                                // Only bonus rows feed the site coverage totals, using the
                                // apportioned area. A row whose GFA_Definition is in neither list
                                // adds to the overall total only.
                                if (BonusFactor != 0)
                                {
                                    double ExemptedFactorArea = 0;
                                    TotalExemptedFactorArea += ExemptedFactorArea = ApportionmentFactor * oAs1.RoomArea / 100;
                                    if (Para.DomExemptAreavalues.Contains(oAs1.GFA_Definition))
                                    {
                                        DomExemptedFactorArea = DomExemptedFactorArea + ExemptedFactorArea;
                                    }
                                    else if (Para.NonDomExemptAreavalues.Contains(oAs1.GFA_Definition))
                                    {                                         
                                        NonDomExemptedFactorArea = NonDomExemptedFactorArea + ExemptedFactorArea;
                                    }
                                }
                                break;
                            case "Additional Bonus Site Coverage for concession item 37 (m\xB2)":
                                if (oAs1.GFA_Concession_2_Definition == "37 Dedication or surrendered area for use as public passage at G/F with bonus" ||
                                   oAs1.GFA_Concession_2_Definition == "37 Dedication for use as public passage at other floor levels with bonus")
                                {
                                    // Same apportioned area as for the site coverage totals, but
                                    // this column only writes the cell and feeds no total.
                                    AreaValue = ApportionmentFactor * oAs1.RoomArea / 100;
                                }
                                else
                                {
                                    AreaValue = 0;
                                }
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = AreaValue;
                                break;
                            case "(A) x (B) x (C)" + "\r\n" + "Bonus GFA of Dedication / Surrender" + "\r\n" + "(m\xB2)":
                                double BonusArea = 0;
                                // Area × bonus factor × apportionment percentage; for example 120
                                // × 5 × 50 / 100 = 300 m². It is split into domestic or
                                // non-domestic by the same list check as the site coverage totals.
                                wksheet.Cells[(r1 + startRow + 1), j1 + startCol] = BonusArea = ((oAs1.RoomArea * BonusFactor) * ApportionmentFactor) / 100;
                                TotalBonusArea += BonusArea;
                                if (Para.DomExemptAreavalues.Contains(oAs1.GFA_Definition))
                                {
                                    DomBonusArea = DomBonusArea + BonusArea;
                                }
                                else if (Para.NonDomExemptAreavalues.Contains(oAs1.GFA_Definition))
                                {                                    
                                    NonDomBonusArea = NonDomBonusArea + BonusArea;
                                }
                                break;
                            default:
                                break;
                        }
                        // The cell's displayed text is passed to FormatCells together with the
                        // column and row offsets, so formatting follows what Excel shows rather
                        // than the raw value.
                        string FormatValue = wksheet.Cells[(r1 + startRow + 1), j1 + startCol].Text; ;
                        TablesData.FormatCells(startRow, startCol, FormatValue, wksheet, j1, r1);
                    }
                    r1++;
                    AreaofDedication += Item35_37AObjs.Count();
                }

                // Calculate Bonus Site Coverage
                var BuildingAreaObjects = AllareaObjects.Where(n => Para.SiteAreaValue == n.Site_Area_Defination);
                var DedectAreaObjects = AllareaObjects.Where(n => Para.SiteAreaDeductValue == n.Site_Area_Defination);
                var LeasArea = 0.0;
                if (BuildingAreaObjects.Any())
                {
                    LeasArea = BuildingAreaObjects.Sum(es => es.RoomArea);
                }
                var DeductArea = 0.0;
                if (DedectAreaObjects.Any())
                {
                    DeductArea = DedectAreaObjects.Sum(es => es.RoomArea);
                }
                var ActLeasArea = LeasArea - DeductArea;

                // A positive siteAreaUnderLease passed in overrides the area derived from the
                // objects.
                if (siteAreaUnderLease > 0)
                {
                    ActLeasArea = siteAreaUnderLease;
                }

                // A zero lease area skips every ratio, which avoids dividing by zero. Only
                // BonusPlotRatio is set explicitly, and the other ratio fields keep their
                // defaults.
                if (ActLeasArea == 0)
                {
                    result.BonusPlotRatio = 0;
                }
                else
                {
                    // A site class is used only when the building objects show exactly one
                    // distinct class among A, B and C. A mix, or none, passes an empty string to
                    // PermittedSCPR.
                    var ClassofSiteInBuilding = BuildingAreaObjects.Select(n=> n.ClassofSite).Where(x=> x == "A" || x == "B" || x == "C").Distinct();
                    string SiteClass = "";
                    if (ClassofSiteInBuilding != null && ClassofSiteInBuilding.Count() == 1)
                    {
                        SiteClass = ClassofSiteInBuilding.FirstOrDefault();
                    }
                    PermittedSCPR params1 = new PermittedSCPR(BldgHeightinM, SiteClass);
                    var SC_PR = 0.0;
                    // The domestic permitted plot ratio applies when there is any domestic GFA;
                    // otherwise the non-domestic one is used.
                    if (DomGFACount > 0)
                    {
                        SC_PR = params1.PR_D;
                    }
                    else
                    {
                        SC_PR = params1.PR_ND;
                    }

                    // Each bonus plot ratio is capped at 20% of the permitted ratio. For example,
                    // 300 m² over a 1000 m² lease gives 0.3; with a permitted ratio of 8 the cap
                    // is 1.6, so 0.3 stands.
                    result.BonusPlotRatio = Math.Min(TotalBonusArea / ActLeasArea, 0.2 * SC_PR);
                    result.BonusPlotRatioDom = Math.Min(DomBonusArea / ActLeasArea, 0.2 * SC_PR);
                    result.BonusPlotRatioNonDom = Math.Min(NonDomBonusArea / ActLeasArea, 0.2 * SC_PR);
                    // Factor area × 1500 / (lease area × building height). For example, 60 × 1500
                    // / (1000 × 15) = 6, and the next line divides by 100 to get 0.06.
                    result.BonusSiteCoverinPercentage = TotalExemptedFactorArea * 1500 / (ActLeasArea * BldgHeightinM);
                    result.BonusSiteCoverage = result.BonusSiteCoverinPercentage / 100;
                    result.BonusSiteCoverinPercentageDom = DomExemptedFactorArea * 1500 / (ActLeasArea * BldgHeightinM);
                    result.BonusSiteCoverageDom = result.BonusSiteCoverinPercentageDom / 100;
                    result.BonusSiteCoverinPercentageNonDom = NonDomExemptedFactorArea * 1500 / (ActLeasArea * BldgHeightinM);
                    result.BonusSiteCoverageNonDom = result.BonusSiteCoverinPercentageNonDom / 100;
                    result.DomExemptedFactorAreaforBonusSiteCoverage = DomExemptedFactorArea;
                    result.NonDomExemptedFactorAreaforBonusSiteCoverage = NonDomExemptedFactorArea;
                    result.DomExemptedFactorBonusAreaforBonusGFA = DomBonusArea;
                    result.NonDomExemptedAreaFactorBonusforBonusGFA = NonDomBonusArea;
                }
                // Set outside the lease-area check, so the uncapped total bonus GFA is returned
                // even when the ratios are skipped.
                result.BonusGFA = TotalBonusArea;
            }
            catch (Exception e)
            {
                // The error is only shown to the user and not rethrown, so the caller cannot tell
                // a failed table from a completed one.
                MessageBox.Show(e.Message);
            }
            return result;
        }
    }
}
