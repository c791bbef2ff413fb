/*
 * Builds one sanitary fitment table on an Excel worksheet through interop. It writes a header row,
 * then one data row per grouped zone and category. For each row it splits the population by a male
 * to female ratio, gets required fitment counts from SanFit, counts the provided fittings that
 * match by family name, toilet type and zone, and writes each value into the column whose header
 * text matches. Shortfalls turn cells red and set per-row flags that the last column reads. A
 * second pass over the written sheet groups adjacent rows with equal zone text, merges their
 * provided and check cells, and repeats the shortfall test on summed requirements.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    // Create Sanitary Fitment Tables
    public partial class OrangeTables
    {
        /// <summary>
        /// Writes one sanitary fitment row per groupedTable row under a dark orange header at
        /// startRow. It then merges each zone's provided and check columns and compares the summed
        /// required counts with the merged provided totals. Any exception ends the method without
        /// further output.
        /// </summary>
        public static void SFOrangeTableT2(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Application xlApp,
            Worksheet wksheet, int startRow, int startCol, System.Data.DataTable groupedTable, IEnumerable<FamilyInstanceObj> famInstanceobjs,
            IEnumerable<AreaObject> ufaInstance, List<AreaObject> areaObjects, bool containsValueFour)
        {
            // The write pass and the merge pass share this one try. If a later DataRow fails, the
            // rows already written stay on the sheet and no group is merged, because merging only
            // starts after the row loop has finished.
            try
            {
                // Data cells below are placed at column startCol + Index and row startRow + 1
                // onward. They line up under this header only if the header lays out HeaderNames
                // from startCol in the same order.
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet,
                                        System.Drawing.Color.DarkOrange, false);

                // Parameters supplies the family name texts and the toilet type values used by
                // every fitting filter.
                Parameters.Parameters para = new Parameters.Parameters();

                // One SanFit instance serves every DataRow. Its SF_GID, SanFitMaleInt,
                // SanFitFemale, SanFitMFRatio and the per-fitment methods supply the group id,
                // population split, default ratio and required counts that the cases below write.
                SanFit sanFit = new SanFit();

                // Zero-based index of the DataRow being written. The sheet row for that DataRow is
                // startRow + 1 + startingExcelRow, and every case computes its cell from that same
                // sum.
                int startingExcelRow = 0;

                int csCategoryCount = 1;

                // Declared once for the whole method rather than per case. Each case that filters
                // fittings assigns it just before building its query. The filter lambdas read this
                // variable itself and not a copy taken when the query is built.
                string patternStr = "";

                // Written only inside the row loop, by the category 4 branch of the male WC Req'd
                // case. It is read only in the merge pass, where it decides the column layout for
                // every group.
                bool isAccessible = false;

                // Every local declared inside this loop starts fresh for each DataRow. Counts,
                // ratio terms and shortfall flags therefore never carry from one row to the next.
                // Only patternStr, isAccessible and startingExcelRow, declared above, persist
                // across rows.
                foreach (DataRow row in groupedTable.Rows)
                {
                    if (true)
                    {
                        int totalPopulation = 0;
                        // The category text chooses the branches below. "Swimming", "4" and empty
                        // each get their own rules, "PNAP APP-154" differs only in the category
                        // cell, and any other text goes to the SanFit methods.
                        string SF_Category = row["SF_Category"].ToString();
                        // A TotalPopulation that is not an integer throws here. The outer catch
                        // then ends the whole table, including merging.
                        totalPopulation = int.Parse(row["TotalPopulation"].ToString());
                        // SFZone is the key that ties this row to fittings through Obj_SF_Zone and
                        // to areas through Object_SF_Zone in every provided count. It is also the
                        // text the merge pass groups on.
                        String SFZone = row["Object_SF_Zone"].ToString();

                        // The ratio override comes from the first area in the zone whose
                        // Toilet_Type is empty. If there is no such area, or its override is null,
                        // the value is null and the fallback ratio is used.
                        var aobj = areaObjects.Where(w => w.Object_SF_Zone == row["Object_SF_Zone"].ToString()
                                                                                        && String.IsNullOrEmpty(w.Toilet_Type)).FirstOrDefault()?.SF_Overriding_Male_to_Female_Ratio?.ToString();
                        // Null and empty both mean no override. The ratio case replaces them with
                        // an empty string before testing the pattern.
                        string SF_Overriding_Male_to_Female_Ratio = aobj;
                        // noOfMales starts as the SanFit estimate. It is replaced only when the
                        // ratio column yields a non-zero ratio.
                        int SFGID = sanFit.SF_GID(SF_Category, totalPopulation);
                        // When the ratio resolves to 0:0, No. of Male shows "-" but this estimate
                        // stays in noOfMales. The Req'd cases never use it then, because each one
                        // checks its ratio term for 0 before reading noOfMales.
                        int noOfMales = sanFit.SanFitMaleInt(SFGID, totalPopulation);
                        // This count is only written to its own cell. The female requirements
                        // below take sFemale from SanFit instead.
                        int noOfFemales = 0;
                        // The SanFit methods take the male count as a string. sMale is refreshed
                        // together with noOfMales whenever the No. of Male case recomputes it.
                        string sMale = Convert.ToString(noOfMales);
                        // This first female figure is based on the SanFitMaleInt estimate. It is
                        // replaced only when the No. of Male column runs with a non-zero ratio.
                        string sFemale = sanFit.SanFitFemale(SFGID, totalPopulation, sMale);

                        // There is one flag per compared fitment column. Each flag is set only by
                        // a strict shortfall in its own Pro'd case and is read only by the
                        // Non-Comformity check case later in the same row.
                        bool WCReqComformity_male = false, urinalReqComformity_male = false, basinReqComformity_male = false,
                            WCReqComformity = false, basinReqComformity = false, waschbasenReqComformity = false, bathTubReqComformity = false;

                        // Required counts per fitment type. A Req'd case that writes "-" or "N/A"
                        // leaves its value at 0, and a provided count can never be less than 0, so
                        // that column cannot flag for this row.
                        int noOfWC_Req_male = 0, noOfUrinal_Req_male = 0, noOfBasin_Req_male = 0,
                        noOfWC_Req = 0, noOfBasin_Req = 0, noOfWaschbasen_Req = 0, noOfbathTub_Req = 0;

                        // Like noOfWC_Pro, noOfBasin_Pro serves both the male and the female basin
                        // columns. Each Pro'd case assigns it before comparing, so every
                        // comparison uses the count its own column just wrote.
                        int noOfWC_Pro = 0, noOfUrinal_Pro = 0, noOfBasin_Pro = 0, noOfWaschbasen_Pro = 0, noOfbathTub_Pro = 0;

                        // Both terms stay 0 until the Male to Female Ratio case runs. A 0 in the
                        // first term means no male requirements, and a 0 in the second term means
                        // no female requirements.
                        double ratioValue_1 = 0.0, ratioValue_2 = 0.0;
                        // Cases run in HeaderNames order and pass values through locals. The ratio
                        // column must come before No. of Male and No. of Female. Each Req'd column
                        // must come before its Pro'd column. Male WC Req'd must come before urinal
                        // and basin Req'd. Non-Comformity check must come last, because it reads
                        // the flags the earlier cases set. If a column is missing or out of order,
                        // its inputs keep their defaults of 0 or the SanFitMaleInt estimate.
                        for (int Index = 0; Index < ExcelData.HeaderNames.Count; Index++)
                        {
                            // The test uses Contains rather than equality, so any header that has
                            // this text anywhere inside it is painted red, not only the exact
                            // check header.
                            if (!ExcelData.HeaderNames[Index].Contains(("Non-Comformity check")))
                            {
                                // The header row at startRow is recoloured on every data row. The
                                // Non-Comformity column header is red and the rest are dark
                                // orange.
                                wksheet.Cells[startRow, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkOrange);
                            }
                            else
                            {
                                wksheet.Cells[startRow, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }

                            // Columns are told apart by exact header text, and whitespace is part
                            // of the key. "No. of WC\r\n(Req'd)" is the male column, the same text
                            // with a trailing space is the female column, and " No. of
                            // Basin\r\n(Req'd) " with spaces on both sides is the shared basin
                            // column. Trimming a header sends its values to the wrong case.
                            switch (ExcelData.HeaderNames[Index])
                            {
                                // The merge pass groups by the text in column startCol. This case
                                // must therefore have index 0 in HeaderNames for zone grouping to
                                // work.
                                case "Sanitary Fitment \r\nZone":
                                    // Every cell in the row uses the same address pair: row
                                    // startingExcelRow + startRow + 1 and column Index + startCol.
                                    // An assignment to Cells sets the cell's value.
                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = SFZone;
                                    break;

                                case "Sanitary Fitment Category under Cap 123i":
                                    // PNAP APP-154 and Swimming groups show "-" in place of a
                                    // category.
                                    if (SF_Category == "PNAP APP-154" || SF_Category == "Swimming")
                                    {
                                        // The dash is only shown in the cell. SF_Category keeps
                                        // its text for the rest of the row, so PNAP APP-154 rows
                                        // still go to the SanFit methods in the Req'd cases.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    else
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = SF_Category;
                                    }
                                    break;

                                case "Total Population":
                                    // The population is written as an int, so Excel holds it as a
                                    // number. Its displayed text is what FormatCells receives
                                    // after the switch.
                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = totalPopulation;
                                    break;

                                case "Male to Female Ratio":

                                    // A population of 0 or less skips every ratio source, a valid
                                    // override included, so such a row can never gain a ratio.
                                    if (totalPopulation > 0)
                                    {
                                        // An override must be one digit, a colon and a number with
                                        // an optional decimal part, such as "1:1.5". Anything
                                        // else, null included, falls back to the Swimming default
                                        // or the SanFit ratio.
                                        if (System.Text.RegularExpressions.Regex.IsMatch(string.IsNullOrEmpty(SF_Overriding_Male_to_Female_Ratio) ? "" : SF_Overriding_Male_to_Female_Ratio, "^\\d:([0-9]*[.])?[0-9]+$"))
                                        {
                                            // The pattern allows exactly one colon with a single
                                            // digit before it, so index 0 is that digit and index
                                            // 1 is the whole right part. An override of "0:1"
                                            // passes, gives ratioValue_1 = 0 and makes every
                                            // person female.
                                            ratioValue_1 = double.Parse(SF_Overriding_Male_to_Female_Ratio.Split(':')[0]);
                                            ratioValue_2 = double.Parse(SF_Overriding_Male_to_Female_Ratio.Split(':')[1]);
                                            // The leading apostrophe makes Excel store the ratio
                                            // as text, so "1:1" is not read as a time.
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "'" + ratioValue_1.ToString() + ":" + ratioValue_2.ToString();
                                        }
                                        else
                                        {
                                            // With no valid override, Swimming uses a fixed 1:1
                                            // and never asks SanFit for a ratio.
                                            if (SF_Category == "Swimming")
                                            {
                                                ratioValue_1 = 1.0;
                                                ratioValue_2 = 1.0;
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "'1:1";
                                            }
                                            else
                                            {
                                                // SanFitMFRatio returns "-" when it has no ratio for
                                                // this group. Otherwise only the part after the
                                                // colon is used, and the first term is fixed at 1.
                                                if (sanFit.SanFitMFRatio(SFGID, totalPopulation) != "-")
                                                {
                                                    ratioValue_1 = 1.0;
                                                    // SanFitMFRatio is called again here to read the
                                                    // part after the colon. If it returned "2:3", the
                                                    // cell would show 1:3, because only index 1 of the
                                                    // split is kept.
                                                    ratioValue_2 = double.Parse(sanFit.SanFitMFRatio(SFGID, totalPopulation).Split(':')[1]);
                                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "'1:" + ratioValue_2.ToString();
                                                }
                                                else
                                                {
                                                    // A 0:0 ratio makes both No. of Male and No. of
                                                    // Female write "-", and it makes every ratio-checked
                                                    // Req'd case write 0.
                                                    ratioValue_1 = 0;
                                                    ratioValue_2 = 0;
                                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A zero population gives both ratio terms 0. The male,
                                        // female and Req'd columns then show "-" or 0, so no
                                        // shortfall is raised from requirements.
                                        ratioValue_1 = 0;
                                        ratioValue_2 = 0;
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }

                                    break;

                                case "No. of Male":

                                    if (!(ratioValue_1 == 0 && ratioValue_2 == 0))
                                    {
                                        // The male count is the floor of the population share for
                                        // the first ratio term, and the remainder goes to females.
                                        // For example, 25 people at 1:1.5 give floor(25 / 2.5 × 1)
                                        // = 10 males and 15 females, and 7 people at 1:1 give 3
                                        // males and 4 females. sFemale is then recomputed from
                                        // this male count, so the female Req'd columns follow the
                                        // ratio actually shown.
                                        noOfMales = Convert.ToInt32(Math.Floor(totalPopulation / (ratioValue_1 + ratioValue_2) * ratioValue_1));
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfMales;
                                        sMale = Convert.ToString(noOfMales);
                                        sFemale = sanFit.SanFitFemale(SFGID, totalPopulation, sMale);
                                    }
                                    else
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }

                                    break;

                                case "No. of Female":
                                    if (!(ratioValue_1 == 0 && ratioValue_2 == 0))
                                    {
                                        // Females take the remainder, so the two counts always add
                                        // up to totalPopulation. For 7 people at 1:1 the male
                                        // floor of 3.5 is 3, which leaves 4 females.
                                        noOfFemales = Convert.ToInt32(totalPopulation - noOfMales);
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfFemales;
                                    }
                                    else
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    break;

                                case "No. of WC\r\n(Req'd)":
                                    // A zero first ratio term means no males, so the requirement
                                    // is written as 0 to both the cell and the local.
                                    if (ratioValue_1 == 0)
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req_male = 0;
                                    }
                                    else
                                    {
                                        // Swimming and category 4 are checked before SanFit is
                                        // called. An empty category does not branch here, so it
                                        // reaches SanFitMaleWC like any other category.
                                        if (SF_Category == "Swimming")
                                        {
                                            // Swimming needs one male WC per 25 males, rounded up.
                                            // For example, 30 males need 2.
                                            noOfWC_Req_male = Convert.ToInt32(Math.Ceiling(noOfMales / 25.0));
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req_male;
                                        }
                                        else
                                        {
                                            // The category is compared as text. Only the exact
                                            // string "4" takes the category 4 rules in this and
                                            // every later case.
                                            if (SF_Category == "4")
                                            {
                                                // isAccessible is set only in this branch. If
                                                // HeaderNames has no male WC Req'd column, a table
                                                // with category 4 rows keeps the narrower layout in
                                                // the merge pass.
                                                isAccessible = true;
                                                // Category 4 asks whether the zone has any male or
                                                // accessible-male urinal fittings. If it does, the
                                                // male WC requirement uses the 12-per step below. If
                                                // not, it uses SanFitMaleWC. Either regex branch
                                                // needs the urinal family text, and names that also
                                                // contain Accessible match as well.
                                                patternStr = @"^.*(?i)" + para.UrinalSanFitFamily + @".*|^.*(?i)" + para.UrinalSanFitFamily + @".*(?i)Accessible.*$";
                                                // Where is deferred, and the lambda reads the shared
                                                // patternStr only when the query is enumerated. Do
                                                // not reassign patternStr between building a filter
                                                // and calling Any, Count or foreach on it.
                                                IEnumerable<FamilyInstanceObj> filtered_famInstanceobjs1 = famInstanceobjs.Where(w =>
                                                                                                                                            System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                            && (w.ToiltetType == para.Male || w.ToiltetType == para.SFAccessibleMale_1)
                                                                                                                                            && w.Obj_SF_Zone == SFZone);

                                                // Any runs the deferred filter now, with the urinal
                                                // pattern that was just assigned to patternStr. It
                                                // stops at the first match it finds.
                                                if (filtered_famInstanceobjs1.Any())
                                                {
                                                    int val1 = 0;
                                                    // Twelve males or fewer need exactly one WC. For
                                                    // example, 12 males give 1, and 13 give ceil(1 +
                                                    // 1/12) = 2.
                                                    if (noOfMales <= 12)
                                                    {
                                                        val1 = 1;
                                                    }
                                                    else
                                                    {
                                                        // Up to 12 males need one WC, and each further 12 or
                                                        // part of 12 adds one. For example, 30 males give
                                                        // ceil(1 + 18/12) = ceil(2.5) = 3.
                                                        val1 = (int)Math.Ceiling(1.0 + (noOfMales - 12.0) / 12.0);
                                                    }

                                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req_male = val1;
                                                }
                                                else
                                                {
                                                    // A category 4 zone with no urinal fittings takes
                                                    // its male WC count from SanFitMaleWC, using the
                                                    // group id, the population and the male count.
                                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req_male = sanFit.SanFitMaleWC(SFGID, totalPopulation, sMale);
                                                }
                                            }
                                            else
                                            {
                                                // Every category except Swimming and 4 reaches this
                                                // call, including empty and PNAP APP-154.
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req_male = sanFit.SanFitMaleWC(SFGID, totalPopulation, sMale);
                                            }
                                        }
                                    }

                                    break;

                                case "No. of WC\r\n(Pro'd)":
                                    {
                                        // The family name from Parameters is inserted into the
                                        // regex without escaping, so any pattern characters in it
                                        // act as regex syntax. The inline (?i) makes the rest of
                                        // the match case-insensitive.
                                        patternStr = @"^.*(?i)" + para.WaterclosetSanFitFamily + @".*$";

                                        // The query keeps fittings whose family name matches the
                                        // WC pattern, whose toilet type is male or accessible
                                        // male, and whose zone equals this row's zone. The
                                        // category is not part of the filter.
                                        var filtered_famInstanceobjs2 = famInstanceobjs.Where(w => System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                    && (w.ToiltetType == para.Male || w.ToiltetType == para.SFAccessibleMale_1)
                                                                                                                                    && w.Obj_SF_Zone == SFZone);

                                        int finalsum = 0;
                                        // The first area of the zone decides the weighting. If
                                        // that area is typical-and-non-typical, each fitment
                                        // counts the NoofStory of the first area with the same
                                        // zone and premise location, or 1 when no such area
                                        // exists. Otherwise each fitment counts once. For example,
                                        // two WCs, one in a location of 5 storeys and one
                                        // unmatched, give 6. A zone with no area in ufaInstance
                                        // always gives 0 provided.
                                        var obj = ufaInstance.Where(w => w.Object_SF_Zone == SFZone);
                                        // obj is a deferred query. Any and FirstOrDefault each
                                        // scan ufaInstance again, and both see the same first area
                                        // because nothing changes ufaInstance in between.
                                        if (obj.Any())
                                        {
                                            if (obj.FirstOrDefault().SF_TypicalAndNonTypical)
                                            {
                                                foreach (var selectedFamilyInstanceObj in filtered_famInstanceobjs2)
                                                {
                                                    // An area is matched on its zone and on
                                                    // PremiseLocation equal to the fitting's
                                                    // PermiseLocation. Each fitting is weighted on its
                                                    // own, so fittings on different premise locations
                                                    // can add different storey counts.
                                                    var obj1 = ufaInstance.Where(w => w.Object_SF_Zone == selectedFamilyInstanceObj.Obj_SF_Zone
                                                                                                                 && w.PremiseLocation == selectedFamilyInstanceObj.PermiseLocation);
                                                    if (obj1.Any())
                                                    {
                                                        finalsum = finalsum + (int)obj1.FirstOrDefault().NoofStory;
                                                    }
                                                    else
                                                    {
                                                        finalsum = finalsum + 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Count enumerates the filter and runs the regex
                                                // against every fitting in famInstanceobjs.
                                                finalsum = filtered_famInstanceobjs2.Count();
                                            }
                                        }

                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Pro = finalsum;
                                        // Only a strict shortfall is flagged: required equal to
                                        // provided passes. The flag lasts only for this DataRow
                                        // and feeds the Non-Comformity check column.
                                        if (noOfWC_Req_male > noOfWC_Pro)
                                        {
                                            // Only the provided cell turns red here. The message
                                            // text is written later in this row by the
                                            // Non-Comformity check case, which reads this flag.
                                            WCReqComformity_male = true;
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        }

                                        break;
                                    }

                                case "No. of Urinal\r\n(Req'd)":
                                    // As with the male WC, a zero first ratio term means no males,
                                    // so no urinals are required.
                                    if (ratioValue_1 == 0)
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfUrinal_Req_male = 0;
                                    }
                                    else
                                    {
                                        if (SF_Category == "Swimming")
                                        {
                                            // Swimming needs one urinal per 50 males, rounded up.
                                            // For example, 51 males need 2.
                                            noOfUrinal_Req_male = Convert.ToInt32(Math.Ceiling(noOfMales / 50.0));
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfUrinal_Req_male;
                                        }
                                        else if (String.IsNullOrEmpty(SF_Category))
                                        {
                                            // An empty category shows N/A, and the requirement
                                            // stays 0 for the shortfall test.
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "N/A";
                                        }
                                        else
                                        {
                                            // The query from the male WC branch is local to that
                                            // case, so the same pattern and filter are built again
                                            // here.
                                            if (SF_Category == "4")
                                            {
                                                patternStr = @"^.*(?i)" + para.UrinalSanFitFamily + @".*|^.*(?i)" + para.UrinalSanFitFamily + @".*(?i)Accessible.*$";
                                                IEnumerable<FamilyInstanceObj> filtered_famInstanceobjs1 = famInstanceobjs.Where(w =>
                                                                                                                                            System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                            && (w.ToiltetType == para.Male || w.ToiltetType == para.SFAccessibleMale_1)
                                                                                                                                            && w.Obj_SF_Zone == SFZone);
                                                if (filtered_famInstanceobjs1.Any())
                                                {
                                                    // The urinal requirement takes the male WC
                                                    // requirement worked out earlier in this row, so the
                                                    // male WC Req'd column must precede this one.
                                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfUrinal_Req_male
                                                        = sanFit.SanFitMaleUrinal(SFGID, sMale, noOfWC_Req_male);
                                                }
                                                else
                                                {
                                                    // A category 4 zone with no urinal fittings needs no
                                                    // urinals. This keeps the urinal shortfall check
                                                    // from firing.
                                                    wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfUrinal_Req_male = 0;
                                                }
                                            }
                                            else
                                            {
                                                // Other categories, PNAP APP-154 included, take
                                                // SanFitMaleUrinal. Here too the male WC requirement
                                                // worked out earlier in this row is passed in.
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfUrinal_Req_male
                                                    = sanFit.SanFitMaleUrinal(SFGID, sMale, noOfWC_Req_male);
                                            }
                                        }
                                    }
                                    break;

                                case "No. of Urinal\r\n(Pro'd)":
                                    {
                                        patternStr = @"^.*(?i)" + para.UrinalSanFitFamily + @".*|^.*(?i)" + para.UrinalSanFitFamily + @".*(?i)Accessible.*$";
                                        int finalsum = 0;
                                        var filtered_famInstanceobjs2 = famInstanceobjs.Where(w => System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                    && (w.ToiltetType == para.Male || w.ToiltetType == para.SFAccessibleMale_1)
                                                                                                                                    && w.Obj_SF_Zone == SFZone);


                                        var obj = ufaInstance.Where(w => w.Object_SF_Zone == SFZone);

                                        if (obj.Any())
                                        {
                                            if (obj.FirstOrDefault().SF_TypicalAndNonTypical)
                                            {
                                                foreach (var selectedFamilyInstanceObj in filtered_famInstanceobjs2)
                                                {
                                                    var obj1 = ufaInstance.Where(w => w.Object_SF_Zone == selectedFamilyInstanceObj.Obj_SF_Zone
                                                                                                        && w.PremiseLocation == selectedFamilyInstanceObj.PermiseLocation);
                                                    if (obj1.Any())
                                                    {
                                                        finalsum = finalsum + (int)obj1.FirstOrDefault().NoofStory;
                                                    }
                                                    else
                                                    {
                                                        finalsum = finalsum + 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without storey weighting, each matching fitting
                                                // counts once.
                                                finalsum = filtered_famInstanceobjs2.Count();
                                            }
                                        }

                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfUrinal_Pro = finalsum;
                                        // The urinal requirement is 0 after a zero ratio, an empty
                                        // category or a category 4 zone with no urinals. In each
                                        // of these cases this comparison cannot flag.
                                        if (noOfUrinal_Req_male > noOfUrinal_Pro)
                                        {
                                            urinalReqComformity_male = true;
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        }

                                        break;
                                    }

                                case "No. of Basin\r\n(Req'd)":

                                    // Category 4 has no separate male or female basin requirement.
                                    // The requirement stays 0, so these basin columns never flag.
                                    // Its basins are checked in the shared basin column instead.
                                    if (SF_Category == "4")
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    else
                                    {
                                        // This check is reached only for categories other than 4,
                                        // where a zero first ratio term means no male basins are
                                        // required.
                                        if (ratioValue_1 == 0)
                                        {
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfBasin_Req_male = 0;
                                        }
                                        else
                                        {
                                            if (SF_Category == "Swimming")
                                            {
                                                // Swimming shows "-" and leaves the male basin
                                                // requirement at 0.
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                            }
                                            else if (String.IsNullOrEmpty(SF_Category))
                                            {
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "N/A";
                                            }
                                            else
                                            {
                                                // Any category other than 4, Swimming and empty
                                                // reaches this call. It takes the male WC
                                                // requirement from earlier in this row.
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfBasin_Req_male
                                                    = sanFit.SanFitMaleBasin(SFGID, sMale, noOfWC_Req_male);
                                            }
                                        }
                                    }
                                    break;

                                // Male basins are counted only in the male and accessible-male
                                // toilet types.
                                case "No. of Basin\r\n(Pro'd)":
                                    if (SF_Category == "4")
                                    {
                                        // Category 4 skips the male basin count, so noOfBasin_Pro
                                        // keeps whatever it held before and
                                        // basinReqComformity_male stays false.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    else
                                    {
                                        // Basin fittings are matched by family name alone, so the
                                        // toilet type filter is what separates male from female.
                                        patternStr = @"^.*(?i)" + para.BasinSanFitFamily + @".*$";

                                        var filtered_famInstanceobjs2 = famInstanceobjs.Where(w => System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                    && (w.ToiltetType == para.Male || w.ToiltetType == para.SFAccessibleMale_1)
                                                                                                                                    && w.Obj_SF_Zone == SFZone);

                                        int finalsum = 0;

                                        // The weighting rule is the same as in the WC columns:
                                        // typical-and-non-typical zones add NoofStory per fitting,
                                        // other zones count each fitting once, and a zone with no
                                        // area gives 0.
                                        var obj = ufaInstance.Where(w => w.Object_SF_Zone == SFZone);
                                        if (obj.Any())
                                        {
                                            if (obj.FirstOrDefault().SF_TypicalAndNonTypical)
                                            {
                                                foreach (var selectedFamilyInstanceObj in filtered_famInstanceobjs2)
                                                {
                                                    var obj1 = ufaInstance.Where(w => w.Object_SF_Zone == selectedFamilyInstanceObj.Obj_SF_Zone
                                                                                                        && w.PremiseLocation == selectedFamilyInstanceObj.PermiseLocation);
                                                    if (obj1.Any())
                                                    {
                                                        finalsum = finalsum + (int)obj1.FirstOrDefault().NoofStory;
                                                    }
                                                    else
                                                    {
                                                        finalsum = finalsum + 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                finalsum = filtered_famInstanceobjs2.Count();
                                            }
                                        }

                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfBasin_Pro = finalsum;
                                        // For Swimming and empty categories noOfBasin_Req_male
                                        // stays 0, so this column never flags for them, even when
                                        // no basins are found.
                                        if (noOfBasin_Req_male > noOfBasin_Pro)
                                        {
                                            basinReqComformity_male = true;
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        }
                                    }
                                    break;

                                case "No. of WC\r\n(Req'd) ":
                                    // A zero second ratio term means no females, so the
                                    // requirement is written as 0.
                                    if (ratioValue_2 == 0)
                                    {
                                        // The cell and noOfWC_Req both get 0 in this one chained
                                        // assignment.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req = 0;
                                    }
                                    else
                                    {
                                        if (SF_Category == "Swimming")
                                        {
                                            // Swimming female WCs are one per 25 of the population
                                            // left after males, rounded up. This relies on
                                            // noOfMales having been set by the No. of Male column.
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req = Convert.ToInt32(Math.Ceiling((totalPopulation - noOfMales) / 25.0));
                                        }
                                        else if (String.IsNullOrEmpty(SF_Category))
                                        {
                                            // An empty category shows N/A, and noOfWC_Req stays 0
                                            // for the female shortfall test.
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "N/A";
                                        }
                                        else
                                        {
                                            // SanFitFemaleWC takes the female figure that the No.
                                            // of Male case recomputed. If that case has not run,
                                            // it takes the figure built from the SanFitMaleInt
                                            // estimate.
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Req
                                                = sanFit.SanFitFemaleWC(SFGID, totalPopulation, sFemale);
                                        }
                                    }
                                    break;

                                case "No. of WC\r\n(Pro'd) ":
                                    {
                                        patternStr = @"^.*(?i)" + para.WaterclosetSanFitFamily + @".*$";
                                        // Female WCs are counted only in the female and
                                        // accessible-female toilet types.
                                        var filtered_famInstanceobjs2 = famInstanceobjs.Where(w => System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                    && (w.ToiltetType == para.Female || w.ToiltetType == para.SFAccessibleFemale_1)
                                                                                                                                    && w.Obj_SF_Zone == SFZone);

                                        int finalsum = 0;
                                        var obj = ufaInstance.Where(w => w.Object_SF_Zone == SFZone);
                                        if (obj.Any())
                                        {
                                            if (obj.FirstOrDefault().SF_TypicalAndNonTypical)
                                            {
                                                foreach (var selectedFamilyInstanceObj in filtered_famInstanceobjs2)
                                                {
                                                    var obj1 = ufaInstance.Where(w => w.Object_SF_Zone == selectedFamilyInstanceObj.Obj_SF_Zone
                                                                                                        && w.PremiseLocation == selectedFamilyInstanceObj.PermiseLocation);
                                                    if (obj1.Any())
                                                    {
                                                        finalsum = finalsum + (int)obj1.FirstOrDefault().NoofStory;
                                                    }
                                                    else
                                                    {
                                                        finalsum = finalsum + 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                finalsum = filtered_famInstanceobjs2.Count();
                                            }
                                        }

                                        // The female provided count uses the same storey weighting
                                        // as the male column, but only for fittings in female and
                                        // accessible-female toilet types.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWC_Pro = finalsum;
                                        // noOfWC_Pro is shared with the male WC column and is
                                        // overwritten here with the female count.
                                        if (noOfWC_Req > noOfWC_Pro)
                                        {
                                            // This flag is separate from WCReqComformity_male, so
                                            // the male and female WC columns each feed the check
                                            // column on their own.
                                            WCReqComformity = true;
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        }

                                        break;
                                    }

                                case "No. of Basin\r\n(Req'd) ":
                                    if (SF_Category == "4")
                                    {
                                        // Category 4 writes "-" and leaves noOfBasin_Req at 0, so
                                        // its basins are judged only in the shared basin column.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    else
                                    {
                                        // A zero second ratio term means no female basins are
                                        // required.
                                        if (ratioValue_2 == 0)
                                        {
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfBasin_Req = 0;
                                        }
                                        else
                                        {
                                            if (SF_Category == "Swimming")
                                            {
                                                // Swimming shows "-" with no female basin
                                                // requirement, just as it does for males.
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                            }
                                            else if (String.IsNullOrEmpty(SF_Category))
                                            {
                                                // An empty category shows N/A here as well, and the
                                                // female basin requirement stays 0.
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "N/A";
                                            }
                                            else
                                            {
                                                // The female basin requirement takes the female WC
                                                // requirement, so the female WC Req'd column must
                                                // come first.
                                                wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfBasin_Req
                                                    = sanFit.SanFitFemaleBasin(SFGID, totalPopulation, sFemale, noOfWC_Req);
                                            }
                                        }
                                    }
                                    break;

                                case "No. of Basin\r\n(Pro'd) ":
                                    if (SF_Category == "4")
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    else
                                    {
                                        patternStr = @"^.*(?i)" + para.BasinSanFitFamily + @".*$";
                                        // Female basins are counted only in the female and
                                        // accessible-female toilet types.
                                        var filtered_famInstanceobjs2 = famInstanceobjs.Where(w => System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                    && (w.ToiltetType == para.Female || w.ToiltetType == para.SFAccessibleFemale_1)
                                                                                                                                    && w.Obj_SF_Zone == SFZone);

                                        int finalsum = 0;
                                        var obj = ufaInstance.Where(w => w.Object_SF_Zone == SFZone);

                                        // A zone with no area in ufaInstance keeps finalsum at 0,
                                        // so any non-zero female basin requirement flags.
                                        if (obj.Any())
                                        {
                                            if (obj.FirstOrDefault().SF_TypicalAndNonTypical)
                                            {
                                                foreach (var selectedFamilyInstanceObj in filtered_famInstanceobjs2)
                                                {
                                                    var obj1 = ufaInstance.Where(w => w.Object_SF_Zone == selectedFamilyInstanceObj.Obj_SF_Zone
                                                                                                        && w.PremiseLocation == selectedFamilyInstanceObj.PermiseLocation);
                                                    if (obj1.Any())
                                                    {
                                                        finalsum = finalsum + (int)obj1.FirstOrDefault().NoofStory;
                                                    }
                                                    else
                                                    {
                                                        finalsum = finalsum + 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                finalsum = filtered_famInstanceobjs2.Count();
                                            }
                                        }
                                        // The cell and the comparison use the storey-weighted
                                        // sum above.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol]
                                            = noOfBasin_Pro
                                            = finalsum;
                                        if (noOfBasin_Req > noOfBasin_Pro)
                                        {
                                            basinReqComformity = true;
                                            // A shortfall marks the cell red and sets the female
                                            // basin flag for the check column.
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        }
                                    }
                                    break;

                                case " No. of Basin\r\n(Req'd) ":
                                    if (SF_Category == "4")
                                    {
                                        int val1 = 0;
                                        // Any population of 8 or less, including 0, needs one
                                        // basin. A category 4 row always requires at least one.
                                        if (totalPopulation <= 8)
                                        {
                                            val1 = 1;
                                        }
                                        else
                                        {
                                            // Up to 8 people need one basin, and each further 12
                                            // or part of 12 adds one. For example, 20 people give
                                            // ceil(1 + 12/12) = 2, and 21 give ceil(2.08) = 3.
                                            val1 = (int)Math.Ceiling(1.0 + (totalPopulation - 8.0) / 12.0);
                                        }

                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfWaschbasen_Req = val1;
                                    }
                                    else
                                    {
                                        // For categories other than 4, the basin requirement lives
                                        // in the male and female basin columns, so this column
                                        // shows "-" and keeps noOfWaschbasen_Req at 0.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    break;

                                case " No. of Basin\r\n(Pro'd) ":
                                    {
                                        // The shared basin count uses the same basin pattern as
                                        // the male and female columns but accepts all four toilet
                                        // types, so each basin in a zone is counted here once.
                                        patternStr = @"^.*(?i)" + para.BasinSanFitFamily + @".*$";
                                        // The shared basin column counts fittings of all four
                                        // toilet types: male, female and both accessible types.
                                        var filtered_famInstanceobjs2 = famInstanceobjs.Where(w => System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr)
                                                                                                                                    && (w.ToiltetType == para.Female || w.ToiltetType == para.Male || w.ToiltetType == para.SFAccessibleMale_1 || w.ToiltetType == para.SFAccessibleFemale_1)
                                                                                                                                    && w.Obj_SF_Zone == SFZone);

                                        int finalsum = 0;
                                        var obj = ufaInstance.Where(w => w.Object_SF_Zone == SFZone);
                                        if (obj.Any())
                                        {
                                            if (obj.FirstOrDefault().SF_TypicalAndNonTypical)
                                            {
                                                foreach (var selectedFamilyInstanceObj in filtered_famInstanceobjs2)
                                                {
                                                    var obj1 = ufaInstance.Where(w => w.Object_SF_Zone == selectedFamilyInstanceObj.Obj_SF_Zone
                                                                                                        && w.PremiseLocation == selectedFamilyInstanceObj.PermiseLocation);
                                                    if (obj1.Any())
                                                    {
                                                        finalsum = finalsum + (int)obj1.FirstOrDefault().NoofStory;
                                                    }
                                                    else
                                                    {
                                                        finalsum = finalsum + 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                finalsum = filtered_famInstanceobjs2.Count();
                                            }
                                        }
                                        // The cell and the comparison use the storey-weighted
                                        // sum above.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol]
                                            = noOfWaschbasen_Pro
                                            = finalsum;
                                        // The shared basin requirement is non-zero only for
                                        // category 4, so other categories never flag here.
                                        if (noOfWaschbasen_Req > noOfWaschbasen_Pro)
                                        {
                                            // waschbasenReqComformity is set only from this column
                                            // and then feeds the check column together with the
                                            // other flags.
                                            waschbasenReqComformity = true;
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        }
                                        break;
                                    }

                                case "No. of Bath/\r\nShower\r\n(Req'd) ":
                                    if (SF_Category == "4")
                                    {
                                        int val1 = 0;
                                        // As with the shared basin, a category 4 row with
                                        // population 0 still requires one bath or shower.
                                        if (totalPopulation <= 8)
                                        {
                                            val1 = 1;
                                        }
                                        else
                                        {
                                            // Bath or shower uses the same 8-then-12 step as the
                                            // shared basin column. For example, 9 people need
                                            // ceil(1 + 1/12) = 2.
                                            val1 = (int)Math.Ceiling(1.0 + (totalPopulation - 8.0) / 12.0);
                                        }

                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = noOfbathTub_Req = val1;
                                    }
                                    else
                                    {
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "-";
                                    }
                                    break;

                                case "No. of Bath/\r\nShower\r\n(Pro'd) ":
                                    {
                                        // The shower mixer pattern goes into the shared patternStr
                                        // and the bathtub pattern into a local. The query reads
                                        // both when Count or foreach runs it.
                                        patternStr = @"^.*(?i)" + para.ShowermixersSanFitFamily + @".*$";
                                        string patternStr2 = @"^.*(?i)" + para.BathtubSanFitFamily + @".*$";
                                        // A fitting counts if its family name matches either the
                                        // shower mixer pattern or the bathtub pattern.
                                        var filtered_famInstanceobjs2 = famInstanceobjs.Where(w =>
                                                        (System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr) || System.Text.RegularExpressions.Regex.IsMatch(w.FamilyName, patternStr2))
                                                        && (w.ToiltetType == para.Female || w.ToiltetType == para.Male || w.ToiltetType == para.SFAccessibleMale_1 || w.ToiltetType == para.SFAccessibleFemale_1)
                                                        && w.Obj_SF_Zone == SFZone);

                                        int finalsum = 0;
                                        var obj = ufaInstance.Where(w => w.Object_SF_Zone == SFZone);
                                        // The storey weighting works as in the other columns. A
                                        // single fitting that matches both patterns is still
                                        // counted once, because each fitting is tested once.
                                        if (obj.Any())
                                        {
                                            if (obj.FirstOrDefault().SF_TypicalAndNonTypical)
                                            {
                                                foreach (var selectedFamilyInstanceObj in filtered_famInstanceobjs2)
                                                {
                                                    var obj1 = ufaInstance.Where(w => w.Object_SF_Zone == selectedFamilyInstanceObj.Obj_SF_Zone
                                                                                                        && w.PremiseLocation == selectedFamilyInstanceObj.PermiseLocation);
                                                    if (obj1.Any())
                                                    {
                                                        finalsum = finalsum + (int)obj1.FirstOrDefault().NoofStory;
                                                    }
                                                    else
                                                    {
                                                        finalsum = finalsum + 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                finalsum = filtered_famInstanceobjs2.Count();
                                            }
                                        }

                                        // The cell and the comparison use the storey-weighted
                                        // sum above.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol]
                                            = noOfbathTub_Pro
                                            = finalsum;
                                        // The bath requirement is non-zero only for category 4, so
                                        // other categories never flag here.
                                        if (noOfbathTub_Req > noOfbathTub_Pro)
                                        {
                                            bathTubReqComformity = true;
                                            wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                        }
                                        break;
                                    }

                                case "Non-Comformity check":
                                    // The message appears if any male, female, basin or bath
                                    // shortfall was flagged in this row.
                                    if (WCReqComformity_male || urinalReqComformity_male || basinReqComformity_male ||
                                    WCReqComformity || basinReqComformity || waschbasenReqComformity || bathTubReqComformity)
                                    {
                                        // The merge pass writes this same text, so a merged check
                                        // range shows the same wording whichever pass found the
                                        // shortfall.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "Provided sanitary fitment is less than required";
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    }
                                    else
                                    {
                                        // A conforming row gets an empty string, so the cell is
                                        // blank.
                                        wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol] = "";
                                    }

                                    break;
                            }

                            // FormatCells receives the cell's displayed text, so numbers arrive as
                            // formatted strings.
                            string s = wksheet.Cells[startingExcelRow + startRow + 1, Index + startCol].Text;
                            // FormatCells is called for every column index, including headers that
                            // matched no case. Their cells get whatever text the sheet already
                            // holds there.
                            TablesData.FormatCells(startRow, startCol, s, wksheet, Index, startingExcelRow);
                            csCategoryCount = csCategoryCount + 1;
                        }
                        // Each DataRow writes exactly one sheet row, at startRow + 1 + its index.
                        startingExcelRow = startingExcelRow + 1;
                    }
                }

                // End(xlUp) from the bottom sheet row finds the last non-blank cell in the first
                // table column. That row ends the grouping scan, so anything written below the
                // table in that column would be grouped too.
                int lastRow = wksheet.Cells[wksheet.Rows.Count, startCol].End(XlDirection.xlUp).Row;
                // Null marks that no row has been read yet. The sheet's Text value for a blank
                // cell is not null, so lastValue is null only before the first row.
                String lastValue = null;
                // Grouping always starts at sheet row 3, whatever startRow is. The table's first
                // data row is expected there.
                int copyStartRow = 3;
                // merging cells
                for (int rowNumber = 3; rowNumber <= lastRow; rowNumber++)
                {
                    // Groups are runs of identical displayed text in the first table column. Rows
                    // of the same zone must be adjacent in groupedTable to merge into one group.
                    var currentValue = (wksheet.Cells[rowNumber, startCol].Text) as string;

                    // lastValue is null only on the first scanned row, so no group is closed
                    // before one has started.
                    if (currentValue != lastValue && lastValue != null)
                    {
                        // A one-row group is neither merged nor re-checked here, and its per-row
                        // result stands.
                        if (copyStartRow < rowNumber - 1)
                        {
                            // Offsets 7, 9, 11, 13 and 15 hold per-zone provided counts, and they
                            // are merged. The even offsets to their left hold per-row
                            // requirements.
                            Range reqd_M = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 7], wksheet.Cells[rowNumber - 1, startCol + 7]];
                            Range pro_M = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 9], wksheet.Cells[rowNumber - 1, startCol + 9]];
                            Range reqd_B = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 11], wksheet.Cells[rowNumber - 1, startCol + 11]];
                            Range pro_B = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 13], wksheet.Cells[rowNumber - 1, startCol + 13]];
                            Range reqd_W = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 15], wksheet.Cells[rowNumber - 1, startCol + 15]];
                            Range comcheck;
                            // reqd_HM and reqd_HS stay null unless isAccessible is true, and they
                            // are used only under that same test.
                            Range reqd_HM = null, reqd_HS = null;

                            // These sums stay 0 in the narrower layout, where they are never
                            // compared.
                            double ndvalue_reqd_HM = 0, ndvalue_reqd_HS = 0;

                            // isAccessible becomes true once any category 4 row reaches the male
                            // WC column, and it stays true for every group. In that layout,
                            // offsets 17 and 19 are merged as well and the check column moves to
                            // offset 20. Otherwise the check column is offset 16.
                            if (isAccessible)
                            {
                                // Offsets 17 and 19 are merged like the other provided columns.
                                // Offset 20 becomes the check column because the accessible layout
                                // has more columns.
                                reqd_HM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 17], wksheet.Cells[rowNumber - 1, startCol + 17]];
                                reqd_HS = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 19], wksheet.Cells[rowNumber - 1, startCol + 19]];
                                comcheck = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 20], wksheet.Cells[rowNumber - 1, startCol + 20]];

                                xlApp.DisplayAlerts = false;
                                // The accessible columns are merged before the sums, so the merged
                                // sums hold only one zone value.
                                reqd_HM.Merge(Type.Missing); reqd_HS.Merge(Type.Missing);
                                // Alerts go back on right after the two accessible merges. The
                                // main merges below turn them off again on their own.
                                xlApp.DisplayAlerts = true;

                                // WorksheetFunction.Sum takes thirty arguments, and Type.Missing
                                // fills the unused ones. The result comes back as object and is
                                // cast to double.
                                ndvalue_reqd_HM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_HM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                ndvalue_reqd_HS = (double)wksheet.Application.WorksheetFunction.Sum(reqd_HS, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            }
                            else
                            {
                                // Without accessible columns, the check column sits at offset 16.
                                comcheck = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 16], wksheet.Cells[rowNumber - 1, startCol + 16]];
                            }

                            // reqd_WM is compared with reqd_M, reqd_BM with pro_M, reqd_BS with
                            // reqd_B, reqd_SM with pro_B, and reqd_WF with reqd_W. Each unmerged
                            // even offset sits directly left of its merged partner.
                            Range reqd_WM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 6], wksheet.Cells[rowNumber - 1, startCol + 6]];
                            Range reqd_BM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 8], wksheet.Cells[rowNumber - 1, startCol + 8]];
                            Range reqd_BS = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 10], wksheet.Cells[rowNumber - 1, startCol + 10]];
                            Range reqd_SM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 12], wksheet.Cells[rowNumber - 1, startCol + 12]];
                            Range reqd_WF = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 14], wksheet.Cells[rowNumber - 1, startCol + 14]];
                            // Offsets 16 and 18 are summed in both layouts but are only compared
                            // in the accessible layout. In the other layout, offset 16 is the
                            // check column itself.
                            Range reqd_BF = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 16], wksheet.Cells[rowNumber - 1, startCol + 16]];
                            // reqd_BF pairs with reqd_HM and reqd_HF with reqd_HS. These pairs are
                            // compared only in the accessible layout.
                            Range reqd_HF = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 18], wksheet.Cells[rowNumber - 1, startCol + 18]];

                            // Merging cells that hold several values makes Excel show a
                            // confirmation prompt. With alerts off, the merge goes ahead and keeps
                            // only the upper-left value. Alerts are turned back on straight after,
                            // so other prompts still appear.
                            xlApp.DisplayAlerts = false;
                            reqd_M.Merge(Type.Missing); pro_M.Merge(Type.Missing); reqd_B.Merge(Type.Missing);
                            pro_B.Merge(Type.Missing); reqd_W.Merge(Type.Missing);
                            comcheck.Merge(Type.Missing);
                            xlApp.DisplayAlerts = true;

                            // The sums must run after the merges above. Every row of a zone holds
                            // the same provided count, because the count is filtered by zone and
                            // not by category. After merging, a merged range sums to that one zone
                            // figure. The required columns at the even offsets stay unmerged, so
                            // their per-category rows add up. For example, a zone with two rows
                            // requiring 2 and 3 WCs and 4 provided compares 5 against 4 and is
                            // flagged.
                            double ndvalue_reqd_WM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_WM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_BM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_BM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_BS = (double)wksheet.Application.WorksheetFunction.Sum(reqd_BS, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_SM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_SM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_WF = (double)wksheet.Application.WorksheetFunction.Sum(reqd_WF, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_BF = (double)wksheet.Application.WorksheetFunction.Sum(reqd_BF, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_HF = (double)wksheet.Application.WorksheetFunction.Sum(reqd_HF, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_M = (double)wksheet.Application.WorksheetFunction.Sum(reqd_M, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_Non1 = (double)wksheet.Application.WorksheetFunction.Sum(pro_M, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_B = (double)wksheet.Application.WorksheetFunction.Sum(reqd_B, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_Non2 = (double)wksheet.Application.WorksheetFunction.Sum(pro_B, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            double ndvalue_reqd_W = (double)wksheet.Application.WorksheetFunction.Sum(reqd_W, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                            // Each test compares the summed required column with the merged column
                            // one to its right. Because the merge kept only one value, that column
                            // holds the single zone total. Sum treats text cells such as "-" and
                            // "N/A" as zero, so a group whose requirement shows only text is never
                            // flagged. Any failing test writes the shared message into the merged
                            // check range.
                            if (ndvalue_reqd_WM > ndvalue_reqd_M)
                            {
                                reqd_M.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                // The message overwrites the merged check range, which replaces
                                // any per-row text it held.
                                comcheck.Value2 = "Provided sanitary fitment is less than required";
                                comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                            // Each failing test turns only its own merged range red. One group can
                            // show several red columns that share one message.
                            if (ndvalue_reqd_BM > ndvalue_reqd_Non1)
                            {
                                pro_M.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                comcheck.Value2 = "Provided sanitary fitment is less than required";
                                comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                            if (ndvalue_reqd_BS > ndvalue_reqd_B)
                            {
                                reqd_B.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                comcheck.Value2 = "Provided sanitary fitment is less than required";
                                comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                            if (ndvalue_reqd_SM > ndvalue_reqd_Non2)
                            {
                                pro_B.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                comcheck.Value2 = "Provided sanitary fitment is less than required";
                                comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                            // reqd_W at offset 15 is the last provided column merged in both
                            // layouts.
                            if (ndvalue_reqd_WF > ndvalue_reqd_W)
                            {
                                reqd_W.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                comcheck.Value2 = "Provided sanitary fitment is less than required";
                                comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                            // Only the accessible layout compares offsets 16 and 18 against the
                            // merged offsets 17 and 19.
                            if (isAccessible == true)
                            {
                                // In the accessible layout, offset 16 holds a requirement rather
                                // than the check column, so only here does its sum ndvalue_reqd_BF
                                // take part in a comparison.
                                if (ndvalue_reqd_BF > ndvalue_reqd_HM)
                                {
                                    reqd_HM.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    comcheck.Value2 = "Provided sanitary fitment is less than required";
                                    comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                }
                                if (ndvalue_reqd_HF > ndvalue_reqd_HS)
                                {
                                    reqd_HS.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                    comcheck.Value2 = "Provided sanitary fitment is less than required";
                                    comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                                }
                            }
                        }

                        // The row where the text changed opens the next group.
                        copyStartRow = rowNumber;
                    }

                    // lastValue is updated on every row, so a group closes at the first row whose
                    // text differs from the row above it.
                    lastValue = currentValue;
                }

                // merging cells of the last group
                if (copyStartRow <= lastRow)
                {
                    // The final group has no following change to close it, so it is handled here.
                    // Even a one-row group goes through the merge and the checks.
                    Range reqd_M = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 7], wksheet.Cells[lastRow, startCol + 7]];
                    // These ranges end at lastRow rather than the row before a change, because no
                    // later row closes the final group.
                    Range pro_M = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 9], wksheet.Cells[lastRow, startCol + 9]];
                    Range reqd_B = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 11], wksheet.Cells[lastRow, startCol + 11]];
                    Range pro_B = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 13], wksheet.Cells[lastRow, startCol + 13]];
                    Range reqd_W = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 15], wksheet.Cells[lastRow, startCol + 15]];
                    Range comcheck;
                    Range reqd_HM = null, reqd_HS = null;

                    double ndvalue_reqd_HM = 0, ndvalue_reqd_HS = 0;

                    // isAccessible is read again here, so the last group uses the same layout as
                    // every group closed in the loop.
                    if (isAccessible)
                    {
                        reqd_HM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 17], wksheet.Cells[lastRow, startCol + 17]];
                        reqd_HS = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 19], wksheet.Cells[lastRow, startCol + 19]];
                        comcheck = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 20], wksheet.Cells[lastRow, startCol + 20]];

                        // Alerts are off so the accessible columns merge without a prompt.
                        xlApp.DisplayAlerts = false;
                        reqd_HM.Merge(Type.Missing); reqd_HS.Merge(Type.Missing);
                        xlApp.DisplayAlerts = true;

                        ndvalue_reqd_HM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_HM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        ndvalue_reqd_HS = (double)wksheet.Application.WorksheetFunction.Sum(reqd_HS, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    else
                    {
                        // In the narrower layout the last group's check range is offset 16, as in
                        // the loop.
                        comcheck = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 16], wksheet.Cells[lastRow, startCol + 16]];
                    }

                    Range reqd_WM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 6], wksheet.Cells[lastRow, startCol + 6]];
                    Range reqd_BM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 8], wksheet.Cells[lastRow, startCol + 8]];
                    Range reqd_BS = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 10], wksheet.Cells[lastRow, startCol + 10]];
                    Range reqd_SM = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 12], wksheet.Cells[lastRow, startCol + 12]];
                    Range reqd_WF = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 14], wksheet.Cells[lastRow, startCol + 14]];
                    Range reqd_BF = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 16], wksheet.Cells[lastRow, startCol + 16]];
                    Range reqd_HF = wksheet.Range[wksheet.Cells[copyStartRow, startCol + 18], wksheet.Cells[lastRow, startCol + 18]];

                    // Alerts are off so the final group merges without a prompt, keeping each
                    // upper-left value.
                    xlApp.DisplayAlerts = false;
                    // The last group is merged even when it has only one row, which the loop never
                    // does for its one-row groups.
                    reqd_M.Merge(Type.Missing); pro_M.Merge(Type.Missing); reqd_B.Merge(Type.Missing);
                    pro_B.Merge(Type.Missing); reqd_W.Merge(Type.Missing);
                    comcheck.Merge(Type.Missing);
                    xlApp.DisplayAlerts = true;

                    // The final group is summed after merging for the same reason as in the loop:
                    // each merged provided range keeps one zone value.
                    double ndvalue_reqd_WM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_WM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_BM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_BM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_BS = (double)wksheet.Application.WorksheetFunction.Sum(reqd_BS, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_SM = (double)wksheet.Application.WorksheetFunction.Sum(reqd_SM, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_WF = (double)wksheet.Application.WorksheetFunction.Sum(reqd_WF, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_BF = (double)wksheet.Application.WorksheetFunction.Sum(reqd_BF, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_HF = (double)wksheet.Application.WorksheetFunction.Sum(reqd_HF, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_M = (double)wksheet.Application.WorksheetFunction.Sum(reqd_M, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_Non1 = (double)wksheet.Application.WorksheetFunction.Sum(pro_M, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_B = (double)wksheet.Application.WorksheetFunction.Sum(reqd_B, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_Non2 = (double)wksheet.Application.WorksheetFunction.Sum(pro_B, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    double ndvalue_reqd_W = (double)wksheet.Application.WorksheetFunction.Sum(reqd_W, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    // In a one-row last group, each sum is just that row's cell, so these tests
                    // compare single values on that row.
                    if (ndvalue_reqd_WM > ndvalue_reqd_M)
                    {
                        reqd_M.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        comcheck.Value2 = "Provided sanitary fitment is less than required";
                        comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }
                    if (ndvalue_reqd_BM > ndvalue_reqd_Non1)
                    {
                        pro_M.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        comcheck.Value2 = "Provided sanitary fitment is less than required";
                        comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }
                    if (ndvalue_reqd_BS > ndvalue_reqd_B)
                    {
                        reqd_B.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        comcheck.Value2 = "Provided sanitary fitment is less than required";
                        comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }
                    if (ndvalue_reqd_SM > ndvalue_reqd_Non2)
                    {
                        pro_B.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        comcheck.Value2 = "Provided sanitary fitment is less than required";
                        comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }
                    if (ndvalue_reqd_WF > ndvalue_reqd_W)
                    {
                        reqd_W.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        comcheck.Value2 = "Provided sanitary fitment is less than required";
                        comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }
                    // The accessible comparisons apply only when a category 4 row set the wider
                    // layout.
                    if (isAccessible == true)
                    {
                        // As in the loop, offsets 16 and 18 are compared only when the wider
                        // accessible layout is in use.
                        if (ndvalue_reqd_BF > ndvalue_reqd_HM)
                        {
                            reqd_HM.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            comcheck.Value2 = "Provided sanitary fitment is less than required";
                            comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        }
                        if (ndvalue_reqd_HF > ndvalue_reqd_HS)
                        {
                            reqd_HS.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            comcheck.Value2 = "Provided sanitary fitment is less than required";
                            comcheck.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is shown. The method then returns normally to its
                // caller, leaving whatever was already written on the sheet.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
