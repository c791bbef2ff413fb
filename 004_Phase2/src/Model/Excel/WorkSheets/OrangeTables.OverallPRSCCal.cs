/*
 * Writes a plot ratio and site coverage calculation sheet into an Excel worksheet through Interop
 * and returns a message for each limit the proposal exceeds. Area objects supply the site area,
 * proposed GFA and proposed SC. Two PermittedSCPR instances supply the limits, one for the actual
 * height and one for a height of 14, and positive bonus and existing-development figures are added
 * in. The sections run top to bottom, sharing one row cursor: site particulars, existing figures,
 * permissible limits, proposed PR and, unless isApplication_of_PNAP_APP_132 is set, proposed SC.
 * On a site with both domestic and non-domestic use, the domestic limits are residuals worked out
 * from the non-domestic figures, and computed GFA and over-15m SC values are passed back through
 * the ref ActualSCPR argument.
 */
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using Grid = Microsoft.Office.Interop.Excel;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Writes the sheet starting at row 1 and returns five messages, each empty where its check
        /// passed or was not run. GFA_D and GFA_ND are always written to ActualGFASC, while the
        /// over-15m SC area and percentage are written only when the SC section runs. Only the
        /// first object of each grouped SC argument is read. BonusSCClaimValue is compared with
        /// reference strings from Parameters to decide which SC limit receives the bonus.
        /// </summary>
        public static List<string> OverallPRSCCal(ExcelSheetData ExcelData, Grid.Worksheet wksheet, int startRow, IEnumerable<AreaObject> AllAreaObjects, IEnumerable<AreaObject> DomesticGFAAObjs, IEnumerable<AreaObject> NonDomesticGFAAObjs, Bonus bonus, IEnumerable<IGrouping<object, AreaObject>> groupedDomSCabove15mareaObjects, IEnumerable<IGrouping<object, AreaObject>> groupedNonDomSCabove15mareaObjects, IEnumerable<IGrouping<object, AreaObject>> groupedDomSCbelow15mareaObjects, IEnumerable<IGrouping<object, AreaObject>> groupedNonDomSCbelow15mareaObjects, IEnumerable<AreaObject> DomLSAreas, IEnumerable<AreaObject> NonDomLSAreas, int AdoptFlexibleSC, double BldgHeightinM, double StreelLevelinM, string BonusSCClaimValue, bool isApplication_of_PNAP_APP_132, [System.Runtime.InteropServices.Optional] ref ActualSCPR ActualGFASC,
           double Existing_Domestic_GFA, double Existing_Non_Domestic_GFA, double Existing_Domestic_SC_Over_15m,
            double Existing_Domestic_SC_Not_Exceeding_15m, double Existing_Non_Domestic_SC_Over_15m, double Existing_Non_Domestic_SC_Not_Exceeding_15m,
            double Existing_Permissible_Domestic_PR, double Existing_Permissible_Non_Domestic_PR, double Existing_Permissible_Domestic_SC_Over_15m,
            double Existing_Permissible_Domestic_SC_Not_Exceeding_15m, double Existing_Permissible_Non_Domestic_SC_Over_15m, string Remarks_for_existing_PRSC
           , double siteAreaUnderLease
           )
        {
            // Para supplies the reference values that pick site-area objects by
            // Site_Area_Defination and that identify which bonus site-coverage claim
            // BonusSCClaimValue names. A new instance is created on each call.
            Parameters.Parameters Para = new Parameters.Parameters();
            // The worksheet takes its tab name from ExcelData.Name before any cell is written.
            wksheet.Name = ExcelData.Name;

            // This value is replaced by the five-message list just before returning.
            List<string> list = new List<string>();
            // Each of these five strings stays empty unless its matching check fails, in which
            // case it receives a fixed exceedance message. All five are returned in a fixed order,
            // so an empty string means the check passed or was never reached.
            string permittedPrD = "";
            string permittedPrND = "";
            string permittedSCDNot15M = "";
            string permittedSCDOver15M = "";
            string permittedSCNDOver15M = "";
            // This row cursor is shared by the whole sheet. Every section writes at row and then
            // increments it, so each later section moves up or down depending on which optional
            // rows above it were written. Column 2 holds the labels, and columns 4 to 19 hold
            // values, operators and verdicts.
            int row = 1;



            wksheet.Cells[row, 2] = ("Plot Ratio and Site Coverage Calculations:");
            wksheet.Cells[row, 2].Font.Bold = true;
            // The title is merged across columns B to S (2 to 19), the same span that every
            // section header and the final outer border use.
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].Merge();
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].WrapText = true;
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].HorizontalAlignment = XlHAlign.xlHAlignLeft;
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);

            #region SITEDEVELOPMENT
            row++;
            wksheet.Cells[row, 2] = ("SITE/DEVELOPMENT PARTICULARS");
            wksheet.Cells[row, 2].Font.Bold = true;
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);

            // Every section header follows one pattern: a bold label, a light gray fill over
            // columns 2 to 19 and a thin black border around that span.
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));

            row++;

            wksheet.Cells[row, 2] = ("CLASS OF SITE");
            // siteObj collects the objects whose Site_Area_Defination equals the site-area
            // reference value, and siteObjToDeduct collects those equal to the deduction reference
            // value. Both are deferred LINQ queries, evaluated again each time they are
            // enumerated.
            var siteObj = AllAreaObjects.Where(n => Para.SiteAreaValue == n.Site_Area_Defination);
            var siteObjToDeduct = AllAreaObjects.Where(n => Para.SiteAreaDeductValue == n.Site_Area_Defination);
            // Duplicates are removed across the site objects, and only the class values A, B or C
            // are kept.
            var classofSites = siteObj.Select(n => n.ClassofSite).Distinct().Where(x => x == "A" || x == "B" || x == "C");
            string classC = "";

            if (classofSites.Count() == 1)
            {
                // The class cell is addressed as row 3 directly. At this point row is also 3 (it
                // starts at 1 and has been incremented twice), so the value lands beside the CLASS
                // OF SITE label. With zero or several distinct classes nothing is written, and
                // classC stays empty for the permissible lookups below.
                wksheet.Cells[3, 4] = classC = classofSites.FirstOrDefault();
            }

            row++;
            wksheet.Cells[row, 2] = ("BUILDING HEIGHT (m)");
            // The height is rounded to three decimals and written back into BldgHeightinM, so the
            // permissible lookup below uses the rounded value rather than the raw argument.
            wksheet.Cells[row, 4] = (BldgHeightinM = Math.Round(BldgHeightinM, 3));
            wksheet.Cells[row, 5] = "(";
            // The bracket shows the height as absolute level minus street level. The absolute
            // level is rebuilt as height plus street level, so a height of 45.2 and a street level
            // of 5 make the row read 45.2 ( 50.2 - 5 ).
            wksheet.Cells[row, 6] = BldgHeightinM + StreelLevelinM;
            wksheet.Cells[row, 7] = "-";
            wksheet.Cells[row, 8] = StreelLevelinM;
            wksheet.Cells[row, 9] = ")";

            wksheet.Cells[row, 5].HorizontalAlignment = XlHAlign.xlHAlignRight;
            wksheet.Cells[row, 9].HorizontalAlignment = XlHAlign.xlHAlignLeft;
            row++;
            wksheet.Cells[row, 2] = ("MEAN LEVEL Of LOWEST STREET (mPD):");
            wksheet.Cells[row, 4] = StreelLevelinM;

            row++;
            wksheet.Cells[row, 2] = ("SITE AREA (m²)");

            double SiteArea = 0;
            // Site area is the sum of the site objects' areas less the sum of the deduction
            // objects' areas, with each area rounded to three decimals before summing. With no
            // matching objects both sums are 0 and the site area is 0, which the PR and SC
            // divisions below guard against.
            SiteArea = siteObj.Sum(n => Math.Round(n.RoomArea, 3)) - siteObjToDeduct.Sum(n => Math.Round(n.RoomArea, 3));
            // A positive lease site area replaces the measured one entirely; zero or a negative
            // value leaves the measured area in place.
            if (siteAreaUnderLease > 0) { SiteArea = siteAreaUnderLease; }

            double SiteAreaDisplay = 0;
            // Only the displayed value is rounded: above 2000 m² to a whole number, otherwise to
            // one decimal, so 2345.67 shows as 2346 and 1234.56 as 1234.6. All PR and SC
            // calculations below divide by the unrounded SiteArea.
            if (SiteArea > 2000)
            {
                SiteAreaDisplay = Math.Round(SiteArea, 0);
            }
            else
                SiteAreaDisplay = Math.Round(SiteArea, 1);
            wksheet.Cells[row, 4] = SiteAreaDisplay;

            row++;
            #endregion

            // The existing-development block is written only when at least one existing GFA or
            // site-coverage figure is positive; otherwise the sheet goes straight to the
            // permissible section.
            if (Existing_Domestic_GFA > 0 || Existing_Non_Domestic_GFA > 0 || Existing_Domestic_SC_Over_15m > 0 ||
                 Existing_Domestic_SC_Not_Exceeding_15m > 0 || Existing_Non_Domestic_SC_Over_15m > 0 || Existing_Non_Domestic_SC_Not_Exceeding_15m > 0
                )
            {
                row++;
                #region Existing SITE/DEVELOPMENT GFA AND SITE COVERAGE

                wksheet.Cells[row, 2] = ("EXISTING SITE/DEVELOPMENT GFA AND SITE COVERAGE");
                wksheet.Cells[row, 2].Font.Bold = true;
                wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);

                wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));

                row++;

                wksheet.Cells[row, 2] = ("EXISTING DOMESTIC GROSS FLOOR AREA (GFA) (m²):");
                // Existing figures are written as text with a trailing asterisk, and a zero or
                // negative figure shows as 0*. Every row in this block therefore carries the
                // marker that the remark line below explains.
                if (Existing_Domestic_GFA > 0)
                {
                    wksheet.Cells[row, 4] = Existing_Domestic_GFA.ToString() + "*";
                }
                else
                {                   
                    wksheet.Cells[row, 4] = "0*";
                }

                row++;
                wksheet.Cells[row, 2] = ("EXISTING NON-DOMESTIC GFA (m²):");
                if (Existing_Non_Domestic_GFA > 0)
                {
                    wksheet.Cells[row, 4] = Existing_Non_Domestic_GFA.ToString() + "*";
                }
                else
                {
                    wksheet.Cells[row, 4] = "0*";
                }


                row++;
                wksheet.Cells[row, 2] = ("EXISTING DOMESTIC SC OVER 15m (%):");
                if (Existing_Domestic_SC_Over_15m > 0)
                {
                    wksheet.Cells[row, 4] = Existing_Domestic_SC_Over_15m.ToString() + "*";
                }
                else
                {                                                           
                    wksheet.Cells[row, 4] = "0*";
                }

                row++;
                wksheet.Cells[row, 2] = ("EXISTING DOMESTIC SC NOT EXCEEDING 15m (%):");
                if (Existing_Domestic_SC_Not_Exceeding_15m > 0)
                {
                    wksheet.Cells[row, 4] = Existing_Domestic_SC_Not_Exceeding_15m.ToString() + "*";
                }
                else
                {
                    wksheet.Cells[row, 4] = "0*";
                }

                row++;
                wksheet.Cells[row, 2] = ("EXISTING NON-DOMESTIC SC OVER 15m (%):");
                if (Existing_Non_Domestic_SC_Over_15m > 0)
                {
                    wksheet.Cells[row, 4] = Existing_Non_Domestic_SC_Over_15m.ToString() + "*";
                }
                else
                {
                    wksheet.Cells[row, 4] = "0*";
                }

                row++;
                wksheet.Cells[row, 2] = ("EXISTING NON-DOMESTIC SC NOT EXCEEDING 15m (%):");
                if (Existing_Non_Domestic_SC_Not_Exceeding_15m > 0)
                {
                    wksheet.Cells[row, 4] = Existing_Non_Domestic_SC_Not_Exceeding_15m.ToString() + "*";
                }
                else
                {
                    wksheet.Cells[row, 4] = "0*";
                }


                // The remark goes two rows below the last existing figure, leaving one blank row,
                // and starts with the same asterisk used on the figures.
                if(!string.IsNullOrEmpty(Remarks_for_existing_PRSC)) 
                {
                    row++;
                    row++;
                    wksheet.Cells[row, 2] = "* " + Remarks_for_existing_PRSC;
                }
                #endregion
            }
            // The two increments leave a blank row between the previous section and the
            // permissible header.
            row++;
            row++;
            #region PERMISSIBLE (B(P)R) AND PROPOSED (APP-132) DOMESTIC PR, NON-DOMESTIC PR & SC

            wksheet.Cells[row, 2] = ("PERMISSIBLE PR AND SC UNDER BUILDING (PLANNING) REGULATIONS (B(P)R)");
            wksheet.Cells[row, 2].Font.Bold = true;
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);

            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));

            // Both permissible sets are built from the class of site: PermittedPtOne from the
            // rounded building height and PermittedPtTwo from a fixed height of 14. PermittedPtTwo
            // is read only for the domestic SC not exceeding 15m rows; every other permissible
            // figure comes from PermittedPtOne.
            PermittedSCPR PermittedPtOne = new PermittedSCPR(BldgHeightinM, classC);

            PermittedSCPR PermittedPtTwo = new PermittedSCPR(14, classC);

            row++;
            wksheet.Cells[row, 2] = ("PERMISSIBLE DOMESTIC PR");
            wksheet.Cells[row, 4] = PermittedPtOne.PR_D;

            row++;
            wksheet.Cells[row, 2] = ("PERMISSIBLE NON-DOMESTIC PR:");
            wksheet.Cells[row, 4] = PermittedPtOne.PR_ND;

            row++;
            wksheet.Cells[row, 2] = ("PERMISSIBLE DOMESTIC SC OVER 15m (%):");
            wksheet.Cells[row, 4] = PermittedPtOne.SC_D;

            row++;
            wksheet.Cells[row, 2] = ("PERMISSIBLE DOMESTIC SC NOT EXCEEDING 15m (%):");
            // This row shows the SC_D value for a building height not exceeding 15m.
            wksheet.Cells[row, 4] = PermittedPtTwo.SC_D;

            row++;
            wksheet.Cells[row, 2] = ("PERMISSIBLE NON-DOMESTIC SC OVER 15m (%):");
            wksheet.Cells[row, 4] = PermittedPtOne.SC_ND;

            row++;
            wksheet.Cells[row, 2] = ("PERMISSIBLE NON-DOMESTIC SC NOT EXCEEDING 15m (%):");
            // The non-domestic SC not exceeding 15m limit is the literal 100, the same fixed bound
            // that the later check of that total compares against.
            wksheet.Cells[row, 4] = "100";

            row++;
            // The bonus rows appear only when a bonus PR or a bonus SC percentage is positive. The
            // SC row also shows in brackets which claim BonusSCClaimValue names, and that claim
            // later decides which SC limit the bonus is added to.
            if (bonus.BonusPlotRatio > 0 || bonus.BonusSiteCoverinPercentage > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("BONUS PR UNDER THIS SUBMISSION");
                wksheet.Cells[row, 4] = bonus.BonusPlotRatio;

                row++;
                wksheet.Cells[row, 2] = ("BONUS SC (%) UNDER THIS SUBMISSION");
                wksheet.Cells[row, 4] = bonus.BonusSiteCoverinPercentage;
                wksheet.Cells[row, 6] = ("(" + BonusSCClaimValue + ")");
                wksheet.Cells[row, 6].HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }
            // Without bonus rows these increments leave two blank rows above the header; with
            // bonus rows, one blank row follows the bonus SC row.
            row++;
            row++;
            wksheet.Cells[row, 2] = ("PROPOSED PR");
            wksheet.Cells[row, 2].Font.Bold = true;
            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);

            wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));

            // Proposed domestic GFA is each domestic object's AccountableGFA times its NoofStory,
            // summed, less the ExemptedGFAarea of the domestic LS areas. For example, objects of
            // 100 m² over 3 storeys and 50 m² over 2 storeys with 20 m² exempted give 300 + 100 −
            // 20 = 380.
            double PRDValue = DomesticGFAAObjs.Sum(n => n.AccountableGFA * n.NoofStory) - DomLSAreas.Sum(n => n.ExemptedGFAarea);
            // The value is passed back through ActualGFASC before the sign check, so a zero or
            // negative result is recorded even though no row is written for it.
            ActualGFASC.GFA_D = PRDValue;
            if (PRDValue > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("PROPOSED DOMESTIC GFA (m²):");
                wksheet.Cells[row, 4] = PRDValue;
            }
            // Non-domestic GFA uses the same product sum less exempted areas and is likewise
            // recorded in ActualGFASC whether or not it is positive.
            double PRNDValue = NonDomesticGFAAObjs.Sum(n => n.AccountableGFA * n.NoofStory) - NonDomLSAreas.Sum(n => n.ExemptedGFAarea);
            ActualGFASC.GFA_ND = PRNDValue;
            if (PRNDValue > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("PROPOSED NON-DOMESTIC GFA (m²):");
                wksheet.Cells[row, 4] = PRNDValue;
            }
            // When any existing GFA was entered, a blank row separates the proposed rows from the
            // totals.
            if (Existing_Domestic_GFA > 0 || Existing_Non_Domestic_GFA > 0)
            { row++; }

            if ((Existing_Domestic_GFA + PRDValue) > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("TOTAL DOMESTIC GFA (m²):");
                // The existing part is written as text with the asterisk marker, even when it is
                // 0, while the proposed part and the sum are numbers. The sum is the figure the PR
                // rows below divide by the site area.
                wksheet.Cells[row, 4] = Existing_Domestic_GFA.ToString() + "*";
                wksheet.Cells[row, 5] = "+";
                wksheet.Cells[row, 6] = PRDValue;
                wksheet.Cells[row, 7] = "=";
                wksheet.Cells[row, 8] = Existing_Domestic_GFA + PRDValue;
            }

            if ((Existing_Non_Domestic_GFA + PRNDValue) > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("TOTAL NON-DOMESTIC GFA (m²):");
                wksheet.Cells[row, 4] = Existing_Non_Domestic_GFA.ToString() + "*";
                wksheet.Cells[row, 5] = "+";
                wksheet.Cells[row, 6] = PRNDValue;
                wksheet.Cells[row, 7] = "=";
                wksheet.Cells[row, 8] = Existing_Non_Domestic_GFA + PRNDValue;
            }


            // This condition holds whenever either total GFA is positive, and then leaves one
            // blank row before the PR rows.
            if ((Existing_Non_Domestic_GFA + PRNDValue) > 0 || ((Existing_Domestic_GFA + PRDValue) > 0 && (Existing_Non_Domestic_GFA + PRNDValue) > 0) || (Existing_Domestic_GFA + PRDValue) > 0)
            {
                row++;
            }

            // permittedPrndValue receives the computed total non-domestic PR, and
            // permittedPrDValue receives the residual domestic PR limit. Both stay 0 when their
            // rows are skipped or the site area is 0, and the domestic check below relies on that.
            double permittedPrDValue = 0; double permittedPrndValue = 0;

            if ((Existing_Non_Domestic_GFA + PRNDValue) > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("TOTAL NON-DOMESTIC PR:");
                wksheet.Cells[row, 4] = Existing_Non_Domestic_GFA + PRNDValue;
                wksheet.Cells[row, 5] = "/";
                wksheet.Cells[row, 6] = SiteArea;
                wksheet.Cells[row, 7] = "=";
                // A zero site area writes 0 instead of dividing, so the comparison below sees a
                // non-domestic PR of 0.
                if (SiteArea == 0)
                    wksheet.Cells[row, 8] = 0;
                else
                    wksheet.Cells[row, 8] = (permittedPrndValue = Math.Round(((Existing_Non_Domestic_GFA + PRNDValue)) / SiteArea, 3));
                wksheet.Cells[row, 9] = "(";
                // The bonus PR is added to the non-domestic limit only when there is no domestic
                // GFA at all; on a mixed site the bonus goes to the domestic limit instead. The
                // two branches lay out the row differently: with a bonus the verdict sits in
                // column 18 after the sum PR_ND + bonus in columns 13 to 15, and without one it
                // sits in column 14.
                if (bonus.BonusPlotRatio > 0 && (PRDValue + Existing_Domestic_GFA) == 0)
                {
                    if (permittedPrndValue > (PermittedPtOne.PR_ND + bonus.BonusPlotRatio))
                    {
                        wksheet.Cells[row, 10] = ">";
                        wksheet.Cells[row, 10].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        wksheet.Cells[row, 18] = "Not OK";
                        wksheet.Cells[row, 18].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        // A failure colours the operator and verdict cells red and stores the
                        // message that is returned to the caller.
                        permittedPrND = "Proposed non-domestic PR exceeds the permissible";
                    }
                    else
                    {
                        wksheet.Cells[row, 10] = "≤";
                        wksheet.Cells[row, 18] = "OK";
                    }

                    // Columns 9 to 19 read as ( comparator limit + bonus = total ) ( verdict ),
                    // with each bracket cell aligned toward the value it encloses.
                    wksheet.Cells[row, 11] = PermittedPtOne.PR_ND;
                    wksheet.Cells[row, 16] = ")";
                    wksheet.Cells[row, 17] = "(";
                    wksheet.Cells[row, 19] = ")";
                    wksheet.Cells[row, 12] = "+";
                    wksheet.Cells[row, 13] = bonus.BonusPlotRatio;
                    wksheet.Cells[row, 14] = "=";
                    wksheet.Cells[row, 15] = PermittedPtOne.PR_ND + bonus.BonusPlotRatio;

                    wksheet.Cells[row, 9].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 16].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    wksheet.Cells[row, 17].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 19].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                }
                else
                {
                    // Without a bonus the computed PR is compared with PR_ND alone, and the row
                    // ends as ( comparator limit ) ( verdict ).
                    if (permittedPrndValue > PermittedPtOne.PR_ND)
                    {
                        wksheet.Cells[row, 10] = ">";
                        wksheet.Cells[row, 10].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        wksheet.Cells[row, 14] = "Not OK";
                        wksheet.Cells[row, 14].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        permittedPrND = "Proposed non-domestic PR exceeds the permissible";
                    }
                    else
                    {
                        wksheet.Cells[row, 10] = "≤";
                        wksheet.Cells[row, 14] = "OK";
                    }

                    wksheet.Cells[row, 11] = PermittedPtOne.PR_ND;
                    wksheet.Cells[row, 12] = ")";
                    wksheet.Cells[row, 13] = "(";
                    wksheet.Cells[row, 15] = ")";
                    wksheet.Cells[row, 9].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 12].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    wksheet.Cells[row, 13].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 15].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                }
            }

            // On a mixed site the domestic limit is (PR_ND − non-domestic PR) × PR_D / PR_ND. For
            // example, with PR_ND 15, a non-domestic PR of 6 and PR_D 8 it gives 9 × 8 / 15 = 4.8.
            // This row is written only when both the domestic and the non-domestic totals are
            // positive.
            if ((Existing_Domestic_GFA + PRDValue) > 0 && (Existing_Non_Domestic_GFA + PRNDValue) > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("REMAINING DOMESTIC PR AFTER RESIDUAL:");
                wksheet.Cells[row, 3] = "(";
                wksheet.Cells[row, 4] = PermittedPtOne.PR_ND;
                wksheet.Cells[row, 5] = "-";
                wksheet.Cells[row, 6] = permittedPrndValue;
                wksheet.Cells[row, 7] = ")";
                wksheet.Cells[row, 7].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                wksheet.Cells[row, 8] = "x";
                wksheet.Cells[row, 9] = PermittedPtOne.PR_D;
                wksheet.Cells[row, 10] = "/";
                wksheet.Cells[row, 11] = PermittedPtOne.PR_ND;
                wksheet.Cells[row, 12] = "=";
                // With a zero site area the non-domestic PR was never computed and is still 0, so
                // the formula would give the full PR_D. The residual is forced to 0 instead.
                if (SiteArea == 0)
                    wksheet.Cells[row, 13] = (permittedPrDValue = 0);
                else
                    wksheet.Cells[row, 13] = (permittedPrDValue = Math.Round(((PermittedPtOne.PR_ND - permittedPrndValue) * PermittedPtOne.PR_D / PermittedPtOne.PR_ND), 3));
            }



            if ((Existing_Domestic_GFA + PRDValue) > 0)
            {
                row++;
                wksheet.Cells[row, 2] = ("TOTAL DOMESTIC PR:");
                // originalResidual receives the computed total domestic PR, which is the value
                // compared against the limit.
                double originalResidual = 0;
                wksheet.Cells[row, 4] = Existing_Domestic_GFA + PRDValue;
                wksheet.Cells[row, 5] = "/";
                wksheet.Cells[row, 6] = SiteArea;
                wksheet.Cells[row, 7] = "=";
                // A zero site area writes 0 and skips the division, leaving originalResidual at 0.
                // Otherwise, for example, 3000 m² of total domestic GFA on 1000 m² gives 3.
                if (SiteArea == 0)
                    wksheet.Cells[row, 8] = 0;
                else
                    wksheet.Cells[row, 8] = (originalResidual = Math.Round((Existing_Domestic_GFA + PRDValue) / SiteArea, 3));
                wksheet.Cells[row, 9] = "(";
                // If no residual was worked out above, the full permissible domestic PR becomes
                // the domestic limit. A residual at 0 or below leaves no domestic allowance.
                bool residualApplies = (Existing_Non_Domestic_GFA + PRNDValue) > 0 && SiteArea != 0;
                if (permittedPrDValue <= 0)
                {
                    permittedPrDValue = residualApplies ? 0 : PermittedPtOne.PR_D;
                }
                // Inside this block the domestic total is already positive, so this branch is
                // taken whenever a bonus PR exists. The bonus is added to whichever limit was
                // chosen above, the residual or the full PR_D.
                if (bonus.BonusPlotRatio > 0 && (PRDValue + Existing_Domestic_GFA) > 0)
                {
                    // For example, a residual of 4.8 plus a bonus of 0.5 gives a limit of 5.3, so
                    // a domestic PR of 5 is OK and 5.4 is Not OK.
                    if (originalResidual > (permittedPrDValue + bonus.BonusPlotRatio))
                    {
                        wksheet.Cells[row, 10] = ">";
                        wksheet.Cells[row, 10].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        wksheet.Cells[row, 18] = "Not OK";
                        wksheet.Cells[row, 18].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        permittedPrD = "Proposed domestic PR exceeds the permissible";
                    }
                    else
                    {
                        wksheet.Cells[row, 10] = "≤";
                        wksheet.Cells[row, 18] = "OK";
                    }

                    // Column 11 shows the limit without the bonus. The bonus and the
                    // bonus-inclusive sum follow in columns 12 to 15, and the verdict sits in
                    // column 18.
                    wksheet.Cells[row, 11] = permittedPrDValue;
                    wksheet.Cells[row, 16] = ")";
                    wksheet.Cells[row, 17] = "(";
                    wksheet.Cells[row, 19] = ")";
                    wksheet.Cells[row, 9].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 16].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    wksheet.Cells[row, 17].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 19].HorizontalAlignment = XlHAlign.xlHAlignLeft;

                    wksheet.Cells[row, 12] = "+";
                    wksheet.Cells[row, 13] = bonus.BonusPlotRatio;
                    wksheet.Cells[row, 14] = "=";
                    wksheet.Cells[row, 15] = permittedPrDValue + bonus.BonusPlotRatio;
                }
                else
                {
                    if (permittedPrDValue == 0 && !residualApplies)
                    {
                        permittedPrDValue = PermittedPtOne.PR_D;
                    }
                    // Without a bonus the domestic PR is compared with the limit alone, and the
                    // verdict sits in column 14.
                    if (originalResidual > permittedPrDValue)
                    {
                        wksheet.Cells[row, 10] = ">";
                        wksheet.Cells[row, 10].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        wksheet.Cells[row, 14] = "Not OK";
                        wksheet.Cells[row, 14].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        permittedPrD = "Proposed domestic PR exceeds the permissible";
                    }
                    else
                    {
                        wksheet.Cells[row, 10] = "≤";
                        wksheet.Cells[row, 14] = "OK";
                    }

                    wksheet.Cells[row, 11] = permittedPrDValue;
                    wksheet.Cells[row, 12] = ")";
                    wksheet.Cells[row, 13] = "(";
                    wksheet.Cells[row, 15] = ")";
                    wksheet.Cells[row, 9].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 12].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    wksheet.Cells[row, 13].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 15].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                }
            }
            // A blank row follows the PR section, whichever of its rows were written.
            row++;
            #endregion

            #region SC
            // The whole site-coverage section is written only when isApplication_of_PNAP_APP_132
            // is false. When it is true the sheet ends after the PR rows, the three SC messages
            // stay empty and ActualGFASC receives no SC values.
            if (isApplication_of_PNAP_APP_132 == false)
            {
                row++;
                #region PROPOSED SC

                wksheet.Cells[row, 2] = ("PROPOSED SC");
                wksheet.Cells[row, 2].Font.Bold = true;
                wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.LightGray);

                wksheet.Range[wksheet.Cells[row, 2], wksheet.Cells[row, 19]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));


                // Proposed SC is read from the FinalSC of the first object in the first group
                // only, not summed across groups. A null or empty grouping yields 0 through the
                // null-conditional chain.
                double scDDisplayValue = Math.Round(groupedDomSCabove15mareaObjects?.FirstOrDefault()?.FirstOrDefault()?.FinalSC ?? 0, 3);

                // ActualGFASC receives the area in m² first, and then the percentage of the site
                // area after conversion.
                ActualGFASC.SC_D_Over15mInArea = scDDisplayValue;
                // The area becomes a percentage of the site: 300 m² on a 1000 m² site gives 30.
                // Dividing by a zero site area in double arithmetic yields infinity or NaN, which
                // the next line replaces with 0.
                scDDisplayValue = Math.Round((scDDisplayValue / SiteArea) * 100, 3);
                if (SiteArea == 0) { scDDisplayValue = 0; }               
                ActualGFASC.SC_D_Over15mInPercentage = scDDisplayValue;
                if (scDDisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("PROPOSED DOMESTIC SC OVER 15m (%):");
                    wksheet.Cells[row, 4] = scDDisplayValue;
                }

                // The not-exceeding-15m values use the same first-object read and percentage
                // conversion but are not passed back through ActualGFASC.
                double scDNot15DisplayValue = Math.Round(groupedDomSCbelow15mareaObjects?.FirstOrDefault()?.FirstOrDefault()?.FinalSC ?? 0, 3);

                scDNot15DisplayValue = Math.Round((scDNot15DisplayValue / SiteArea) * 100, 3);
                if (SiteArea == 0) { scDNot15DisplayValue = 0; }
                if (scDNot15DisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("PROPOSED DOMESTIC SC NOT EXCEEDING 15m (%)");
                    wksheet.Cells[row, 4] = scDNot15DisplayValue;
                }

                double scNDDisplayValue = Math.Round(groupedNonDomSCabove15mareaObjects?.FirstOrDefault()?.FirstOrDefault()?.FinalSC ?? 0, 3);

                ActualGFASC.SC_ND_Over15mInArea = scNDDisplayValue;

                scNDDisplayValue = Math.Round((scNDDisplayValue / SiteArea) * 100, 3);
                if (SiteArea == 0) { scNDDisplayValue = 0; }
                ActualGFASC.SC_ND_Over15mInPercentage = scNDDisplayValue;
                if (scNDDisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("PROPOSED NON-DOMESTIC SC OVER 15m (%):");
                    wksheet.Cells[row, 4] = scNDDisplayValue;
                }
                double scNDNot15DisplayValue = Math.Round(groupedNonDomSCbelow15mareaObjects?.FirstOrDefault()?.FirstOrDefault()?.FinalSC ?? 0, 3);

                scNDNot15DisplayValue = Math.Round((scNDNot15DisplayValue / SiteArea) * 100, 3);
                if (SiteArea == 0) { scNDNot15DisplayValue = 0; }
                if (scNDNot15DisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("PROPOSED NON-DOMESTIC SC NOT EXCEEDING 15m (%):");
                    wksheet.Cells[row, 4] = scNDNot15DisplayValue;
                }

                // When any existing SC was entered, a blank row separates the proposed SC rows
                // from the totals.
                if (Existing_Domestic_SC_Over_15m > 0 || Existing_Domestic_SC_Not_Exceeding_15m > 0 || Existing_Non_Domestic_SC_Over_15m > 0 || Existing_Non_Domestic_SC_Not_Exceeding_15m > 0)
                {
                    row++;
                }

                if (Existing_Domestic_SC_Over_15m > 0 || scDDisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("TOTAL DOMESTIC SC OVER 15m (%):");
                    wksheet.Cells[row, 4] = Existing_Domestic_SC_Over_15m.ToString() + "*";
                    wksheet.Cells[row, 5] = "+";
                    wksheet.Cells[row, 6] = scDDisplayValue;
                    wksheet.Cells[row, 7] = "=";
                    // Each total row overwrites its proposed percentage with existing plus
                    // proposed, so every later check and residual in this section uses the
                    // combined figure; existing 10 and proposed 25 give 35. ActualGFASC already
                    // holds the proposed-only percentage.
                    wksheet.Cells[row, 8] = (scDDisplayValue = Math.Round((Existing_Domestic_SC_Over_15m + scDDisplayValue), 3));
                }

                if (Existing_Domestic_SC_Not_Exceeding_15m > 0 || scDNot15DisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("TOTAL DOMESTIC SC NOT EXCEEDING 15m (%):");
                    wksheet.Cells[row, 4] = Existing_Domestic_SC_Not_Exceeding_15m.ToString() + "*";
                    wksheet.Cells[row, 5] = "+";
                    wksheet.Cells[row, 6] = scDNot15DisplayValue;
                    wksheet.Cells[row, 7] = "=";
                    wksheet.Cells[row, 8] = (scDNot15DisplayValue = Math.Round((Existing_Domestic_SC_Not_Exceeding_15m + scDNot15DisplayValue), 3));
                }

                if (Existing_Non_Domestic_SC_Over_15m > 0 || scNDDisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("TOTAL NON-DOMESTIC SC OVER 15m (%):");
                    wksheet.Cells[row, 4] = Existing_Non_Domestic_SC_Over_15m.ToString() + "*";
                    wksheet.Cells[row, 5] = "+";
                    wksheet.Cells[row, 6] = scNDDisplayValue;
                    wksheet.Cells[row, 7] = "=";
                    wksheet.Cells[row, 8] = (scNDDisplayValue = Math.Round(Existing_Non_Domestic_SC_Over_15m + scNDDisplayValue, 3));
                }

                if (Existing_Non_Domestic_SC_Not_Exceeding_15m > 0 || scNDNot15DisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("TOTAL NON-DOMESTIC SC NOT EXCEEDING 15m (%):");
                    wksheet.Cells[row, 4] = Existing_Non_Domestic_SC_Not_Exceeding_15m.ToString() + "*";
                    wksheet.Cells[row, 5] = "+";
                    wksheet.Cells[row, 6] = scNDNot15DisplayValue;
                    wksheet.Cells[row, 7] = "=";
                    wksheet.Cells[row, 8] = (scNDNot15DisplayValue = Math.Round(Existing_Non_Domestic_SC_Not_Exceeding_15m + scNDNot15DisplayValue, 3));
                }
                // The condition reduces to a positive non-domestic total not exceeding 15m, and
                // then leaves a blank row before that total's check.
                if (scNDNot15DisplayValue > 0 || (Existing_Domestic_SC_Not_Exceeding_15m + scDNot15DisplayValue) > 0 && scNDNot15DisplayValue > 0)
                { row++; }

                // This check repeats the non-domestic total against the fixed bound of 100 and
                // marks the row OK or Not OK. It sets none of the returned messages.
                if (scNDNot15DisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("TOTAL NON-DOMESTIC SC NOT EXCEEDING 15m (%):");
                    wksheet.Cells[row, 4] = scNDNot15DisplayValue;
                    if (scNDNot15DisplayValue <= 100)
                    {
                        wksheet.Cells[row, 5] = "≤";
                        wksheet.Cells[row, 8] = "OK";
                    }
                    else
                    {
                        wksheet.Cells[row, 5] = ">";
                        wksheet.Cells[row, 5].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        wksheet.Cells[row, 8] = "Not OK";
                        wksheet.Cells[row, 8].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }

                    wksheet.Cells[row, 6] = "100";
                    wksheet.Cells[row, 7] = "(";
                    wksheet.Cells[row, 7].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 9] = ")";
                    wksheet.Cells[row, 9].HorizontalAlignment = XlHAlign.xlHAlignLeft;

                }
                // finalSCForRemainingND holds the residual domestic SC not exceeding 15m and stays
                // 0 when that row is skipped.
                double finalSCForRemainingND = 0;

                // The residual domestic SC not exceeding 15m is (100 − ND%) × SC_D / 100. For
                // example, with 40% non-domestic cover and SC_D 75 (class B, not exceeding 15m)
                // it gives 60 × 75 / 100 = 45.
                if ((Existing_Domestic_SC_Not_Exceeding_15m + scDNot15DisplayValue) > 0 && scNDNot15DisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("REMAINING DOMESTIC SC NOT EXCEEDING 15m AFTER RESIDUAL (%)");
                    wksheet.Cells[row, 3] = "(";
                    wksheet.Cells[row, 4] = 100;
                    wksheet.Cells[row, 5] = "-";
                    wksheet.Cells[row, 6] = scNDNot15DisplayValue;
                    wksheet.Cells[row, 7] = ")";
                    wksheet.Cells[row, 7].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    wksheet.Cells[row, 8] = "x";
                    wksheet.Cells[row, 9] = PermittedPtTwo.SC_D;
                    wksheet.Cells[row, 10] = "/";
                    wksheet.Cells[row, 11] = 100;
                    wksheet.Cells[row, 12] = "=";
                    wksheet.Cells[row, 13] = (finalSCForRemainingND = Math.Round(((100 - scNDNot15DisplayValue) * PermittedPtTwo.SC_D / 100), 3));
                    // The domestic total check is written on the row after the residual, inside
                    // the block that requires non-domestic cover not exceeding 15m. A site without
                    // that cover therefore gets no check row for this limit.
                    row++;
                    wksheet.Cells[row, 2] = ("TOTAL DOMESTIC SC NOT EXCEEDING 15m (%)");
                    wksheet.Cells[row, 4] = scDNot15DisplayValue;

                    double scNDNot15DisplayValue1 = 0;

                    // The residual is the limit whenever it was worked out; at 0 or below it leaves
                    // no domestic allowance. Otherwise the full permissible domestic SC applies.
                    if (scDNot15DisplayValue > 0 && scNDNot15DisplayValue > 0)
                    {
                        scNDNot15DisplayValue1 = Math.Round(finalSCForRemainingND, 3);
                    }
                    else
                    {
                        scNDNot15DisplayValue1 = Math.Round(PermittedPtTwo.SC_D, 3);
                    }


                    // Only this comparison sets the message. It includes any bonus claimed for
                    // domestic SC not exceeding 15m.
                    if (scDNot15DisplayValue > scNDNot15DisplayValue1 + ((bonus.BonusSiteCoverinPercentage > 0 && BonusSCClaimValue == Para.BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCNOTEXCEEDING15m) ? bonus.BonusSiteCoverinPercentage : 0))
                    {
                        wksheet.Cells[row, 5] = ">";
                        wksheet.Cells[row, 5].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        wksheet.Cells[row, 15] = "Not OK";
                        wksheet.Cells[row, 15].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        permittedSCDNot15M = "Proposed domestic SC not exceeding 15m exceeds the permissible";
                    }
                    else
                    {
                        wksheet.Cells[row, 5] = "≤";
                        wksheet.Cells[row, 15] = "OK";
                    }

                    // Column 6 shows the limit without the bonus. When the claim is for domestic
                    // SC not exceeding 15m, the bonus and the sum follow in columns 10 to 13, and
                    // the verdict sits in column 15.
                    wksheet.Cells[row, 6] = scNDNot15DisplayValue1;
                    wksheet.Cells[row, 14] = "(";
                    wksheet.Cells[row, 14].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 16] = ")";
                    wksheet.Cells[row, 16].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    if (bonus.BonusSiteCoverinPercentage > 0 && BonusSCClaimValue == Para.BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCNOTEXCEEDING15m)
                    {
                        wksheet.Cells[row, 10] = "+";
                        wksheet.Cells[row, 11] = bonus.BonusSiteCoverinPercentage;
                        wksheet.Cells[row, 12] = "=";
                        wksheet.Cells[row, 13] = scNDNot15DisplayValue1 + bonus.BonusSiteCoverinPercentage;
                    }
                }

                // This condition holds whenever the non-domestic or the domestic total over 15m is
                // positive, and then leaves a blank row before those checks.
                if (scNDDisplayValue > 0 || (scNDDisplayValue > 0 && (Existing_Domestic_SC_Over_15m + scDDisplayValue) > 0) || (Existing_Domestic_SC_Over_15m + scDDisplayValue) > 0) { row++; }

                // The non-domestic over-15m limit is SC_ND, raised by the bonus SC percentage only
                // when BonusSCClaimValue names the non-domestic SC claim. For example, SC_ND 65
                // with a bonus of 5 gives a limit of 70.
                double scNDDisplayValue1 = PermittedPtOne.SC_ND;
                if (BonusSCClaimValue == Para.BUDGBPSCBonusSiteCoverageParaValueBonusNonDomesticSC)
                {
                    scNDDisplayValue1 = scNDDisplayValue1 + bonus.BonusSiteCoverinPercentage;
                }

                // Only a positive non-domestic total over 15m gets a check row, and that row sets
                // the last of the five returned messages.
                if (scNDDisplayValue > 0)
                {
                    row++;
                    wksheet.Cells[row, 2] = ("TOTAL NON-DOMESTIC SC OVER 15m");
                    wksheet.Cells[row, 4] = scNDDisplayValue;

                    if (scNDDisplayValue > scNDDisplayValue1)
                    {
                        wksheet.Cells[row, 5] = ">";
                        wksheet.Cells[row, 5].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        wksheet.Cells[row, 15] = "Not OK";
                        wksheet.Cells[row, 15].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                        permittedSCNDOver15M = "Proposed non-domestic SC over 15m exceeds the permissible";
                    }
                    else
                    {
                        wksheet.Cells[row, 5] = "≤";
                        wksheet.Cells[row, 15] = "OK";
                    }


                    // Column 6 shows SC_ND without the bonus, even when the comparison used the
                    // bonus-inclusive limit. The bonus and the sum are written separately in
                    // columns 10 to 13.
                    wksheet.Cells[row, 6] = PermittedPtOne.SC_ND;
                    wksheet.Cells[row, 14] = "(";
                    wksheet.Cells[row, 14].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    wksheet.Cells[row, 16] = ")";
                    wksheet.Cells[row, 16].HorizontalAlignment = XlHAlign.xlHAlignLeft;

                    if (bonus.BonusSiteCoverinPercentage > 0 && BonusSCClaimValue == Para.BUDGBPSCBonusSiteCoverageParaValueBonusNonDomesticSC)
                    {
                        wksheet.Cells[row, 10] = "+";
                        wksheet.Cells[row, 11] = bonus.BonusSiteCoverinPercentage;
                        wksheet.Cells[row, 12] = "=";
                        wksheet.Cells[row, 13] = PermittedPtOne.SC_ND + bonus.BonusSiteCoverinPercentage;
                    }
                }
                row++;


                double permittedSCDValue = 0;
                // The residual domestic SC over 15m is (SC_ND − ND%) × SC_D / SC_ND. For example,
                // with SC_ND 65, ND 26% and SC_D 50 it gives 39 × 50 / 65 = 30. When SC_ND is 0
                // the cell shows 0 and permittedSCDValue stays 0, which the check below uses; SC_D
                // is then 0 too. This row is written on the row advanced just above, with no increment of
                // its own.
                if ((Existing_Domestic_SC_Over_15m + scDDisplayValue) > 0 && scNDDisplayValue > 0)
                {
                    wksheet.Cells[row, 2] = ("REMAINING DOMESTIC SC OVER 15m AFTER RESIDUAL (%)");
                    wksheet.Cells[row, 3] = "(";
                    wksheet.Cells[row, 4] = PermittedPtOne.SC_ND;
                    wksheet.Cells[row, 5] = "-";
                    wksheet.Cells[row, 6] = scNDDisplayValue;
                    wksheet.Cells[row, 7] = ")";
                    wksheet.Cells[row, 7].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    wksheet.Cells[row, 8] = "x";
                    wksheet.Cells[row, 9] = PermittedPtOne.SC_D;
                    wksheet.Cells[row, 10] = "/";
                    wksheet.Cells[row, 11] = PermittedPtOne.SC_ND;
                    wksheet.Cells[row, 12] = "=";
                    if (PermittedPtOne.SC_ND == 0)
                        wksheet.Cells[row, 13] = 0;
                    else
                        wksheet.Cells[row, 13] = (permittedSCDValue = Math.Round(((PermittedPtOne.SC_ND - scNDDisplayValue) * PermittedPtOne.SC_D / PermittedPtOne.SC_ND), 3));
                }

                // scDDisplayValue already holds existing plus proposed cover, so a site with only
                // existing domestic cover over 15m still reaches the check.
                if ((Existing_Domestic_SC_Over_15m + scDDisplayValue) > 0)
                {
                    if (scDDisplayValue > 0)
                    {
                        row++;
                        wksheet.Cells[row, 2] = ("TOTAL DOMESTIC SC OVER 15m (%)");
                        wksheet.Cells[row, 4] = scDDisplayValue;

                        double scDDisplayValue11 = 0;

                        // The residual is used as the limit whenever it was computed.
                        if (scDDisplayValue > 0 && scNDDisplayValue > 0)
                        {
                            scDDisplayValue11 = Math.Round(permittedSCDValue, 3);
                        }
                        else
                        {
                            // Without non-domestic cover over 15m, the full SC_D from
                            // PermittedPtOne is the limit.
                            scDDisplayValue11 = Math.Round(PermittedPtOne.SC_D, 3);
                        }



                        // The bonus SC percentage is added to the limit only when the claim names
                        // domestic SC exceeding 15m. For example, a residual of 30 with a bonus of
                        // 5 allows up to 35.
                        if (scDDisplayValue > scDDisplayValue11 + ((bonus.BonusSiteCoverinPercentage > 0 && BonusSCClaimValue == Para.BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCEXCEEDING15m) ? bonus.BonusSiteCoverinPercentage : 0))
                        {
                            wksheet.Cells[row, 5] = ">";
                            wksheet.Cells[row, 5].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                            wksheet.Cells[row, 15] = "Not OK";
                            wksheet.Cells[row, 15].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                            permittedSCDOver15M = "Proposed domestic SC over 15m exceeds the permissible";
                        }
                        else
                        {
                            wksheet.Cells[row, 5] = "≤";
                            wksheet.Cells[row, 15] = "OK";
                        }


                        wksheet.Cells[row, 6] = scDDisplayValue11;

                        wksheet.Cells[row, 14] = "(";
                        wksheet.Cells[row, 14].HorizontalAlignment = XlHAlign.xlHAlignRight;
                        wksheet.Cells[row, 16] = ")";
                        wksheet.Cells[row, 16].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        if (bonus.BonusSiteCoverinPercentage > 0 && BonusSCClaimValue == Para.BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCEXCEEDING15m)
                        {
                            wksheet.Cells[row, 10] = "+";
                            wksheet.Cells[row, 11] = bonus.BonusSiteCoverinPercentage;
                            wksheet.Cells[row, 12] = "=";
                            wksheet.Cells[row, 13] = scDDisplayValue11 + bonus.BonusSiteCoverinPercentage;
                        }
                    }
                }
                #endregion
            }



            #endregion


            #region Column width setting
            // Setting ColumnWidth through a single cell resizes its whole column, so the choice of
            // row has no effect. The narrow widths are for the columns that hold operators and
            // brackets.
            wksheet.Cells[row, 3].ColumnWidth = 1.7;
            wksheet.Cells[row, 5].ColumnWidth = 3.8;
            wksheet.Cells[row, 7].ColumnWidth = 3.6;
            wksheet.Cells[row, 10].ColumnWidth = 3.8;
            wksheet.Cells[row, 12].ColumnWidth = 3.9;

            row++;

            // Column B is widened to hold the labels, values in columns C to S are centred, and a
            // thin border is drawn around everything from row 1 to the last row.
            wksheet.Cells[row, 2].ColumnWidth = 80;
            wksheet.Range[wksheet.Cells[1, 3], wksheet.Cells[row, 19]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            wksheet.Range[wksheet.Cells[1, 2], wksheet.Cells[row, 19]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
            #endregion

            // The returned order is fixed: domestic PR, non-domestic PR, domestic SC not exceeding
            // 15m, domestic SC over 15m and non-domestic SC over 15m.
            list = new List<string>() { permittedPrD, permittedPrND, permittedSCDNot15M, permittedSCDOver15M, permittedSCNDOver15M };
            return list;
        }
    }
}
