/*
 * Writes one block of sanitary fitment rows to an Excel worksheet, one column per entry of
 * ExcelData.HeaderNames, and returns the same per-row values as a DataTable. Each group becomes
 * one row per area object when its first object has Overriding_Person_Count above zero; otherwise
 * the whole group becomes a single combined row. Within a row the headers are processed in list
 * order, and later cases read locals that earlier cases set, so the header order matters. After
 * all rows, runs of equal text in the first table column are merged, and any exception is shown in
 * a message box.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using Phase2.Model.Parameters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DataTable = System.Data.DataTable;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// Data rows start at startRow + 1, and header index i goes to column startCol + i.
        /// famInstanceobjs supplies the seat and bench instances counted against each room, and
        /// titleName is passed to TablesData.TitleofTable. The returned table holds only the rows
        /// added before any exception, so a caller can receive a partial result.
        /// </summary>
        public static DataTable SFOrangeTableT1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet,
            Microsoft.Office.Interop.Excel.Application xlApp, int startRow, int startCol, IEnumerable<IGrouping<object, Report.AreaObject>> groupedareaObjs, IEnumerable<FamilyInstanceObj> famInstanceobjs, string titleName)
        {
            // The eight columns are filled by position through result.Rows.Add, so adding,
            // removing or reordering a column here needs the same change at both Rows.Add calls.
            // UFA and TotalPopulation are typed double and the rest are strings.
            DataTable result = new DataTable();
            result.Columns.Add("Object_SF_Zone", typeof(string));
            result.Columns.Add("LevelName", typeof(string));
            result.Columns.Add("SF_Category", typeof(string));
            result.Columns.Add("General_Area_ID", typeof(string));
            result.Columns.Add("UFA", typeof(double));
            result.Columns.Add("PopulationFactor", typeof(string));
            result.Columns.Add("TotalPopulation", typeof(double));
            result.Columns.Add("OverrideMaleFemaleRatio", typeof(string));
            try
            {
                // Excel alerts are off only around the title call, so Excel does not stop to wait
                // for an answer to a prompt there. They are turned back on before the header row
                // is written in dark orange.
                xlApp.DisplayAlerts = false;
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
                xlApp.DisplayAlerts = true;
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange);
                // One Parameters instance supplies the seat and bench classification lists and the
                // furniture family strings for every group. One SanFit instance supplies the
                // occupancy factors.
                Parameters.Parameters param = new Parameters.Parameters();
                SanFit sf = new SanFit();

                // totalSeats is declared outside the group loop and is set only in the "Population
                // Factor/\r\nActual Count" case. The "Total Population" and "Non-Comformity check"
                // cases read it, so that header must come earlier in HeaderNames. Otherwise they
                // see the previous row's value, or 0 on the first row.
                int totalSeats = 0;
                int j = 1;
                // objIndex counts the rows written so far and places the current one at sheet row
                // objIndex + startRow + 1. It advances only when a row is actually written, so
                // skipped objects leave no gap.
                int objIndex = 0;
                foreach (var item in groupedareaObjs)
                {
                    // These row values are declared once per group, not once per object. In the
                    // per-object branch, a value that no header case resets carries into the next
                    // object's row. The male to female ratio, for example, keeps the last valid
                    // value seen earlier in the group.
                    string objZone = "";
                    string levelName = "";
                    string regulation = "";
                    string General_Area_ID = "";
                    double UFA = 0;
                    string PopulationFactor = "";
                    double TotalP = 0;
                    string override_Male_to_Female_ratio = "";
                    // Only the group's first object decides the branch. A positive
                    // Overriding_Person_Count there gives one row per object, and anything else
                    // gives one combined row.
                    if (item.FirstOrDefault().Overriding_Person_Count>0)
                    {
                        foreach(Report.AreaObject aobj in item)
                        {
                            // Only a ratio of one digit, a colon, and an integer or decimal is
                            // kept, for example "1:2" or "1:1.5". Values such as "10:1" or "1:"
                            // fail the pattern and leave the earlier value in place.
                            if (!string.IsNullOrEmpty(aobj.SF_Overriding_Male_to_Female_Ratio))
                            {
                                string pattern = @"^\d:([0-9]*[.])?[0-9]+$";
                                if (Regex.IsMatch(aobj.SF_Overriding_Male_to_Female_Ratio, pattern))
                                {
                                    override_Male_to_Female_ratio = aobj.SF_Overriding_Male_to_Female_Ratio;
                                }
                            }
                            // fittureTP is reset for each object and filled only by the UFA case.
                            // If "Total Population" comes before "UFA\r\n(sq.m)" in the header
                            // list, the division uses an area of 0.
                            double fittureTP = 0.0;
                            string item_Cat = aobj.SF_Category ?? "";
                            int GID = sf.SF_GID( item_Cat, 500);
                            // SanFit gives the occupancy factor for the object's Use 1 value. A
                            // positive Overriding_Occupancy_Factor replaces it, and zero or
                            // negative overrides are ignored. Besides positive factors, the code
                            // below treats 0, -1 and -2 as separate cases.
                            double occu_fact = sf.GetOccupancyFactor(aobj.UFA_Use_1 ?? "");
                            double override_occp_fact = aobj.Overriding_Occupancy_Factor;

                            if (override_occp_fact > 0)
                            {
                                occu_fact = override_occp_fact;
                            }
                            // When the resulting factor is exactly 0, the object gets no row at
                            // all. Nothing is written, objIndex does not advance and nothing is
                            // added to result.
                            if (occu_fact == 0 )
                            {
                            }
                            else
                            {
                            // Each header index maps to one sheet column. Headers the switch does
                            // not name, and the two seat headers whose cases do nothing, still
                            // have their cell text passed to FormatCells after the switch.
                            for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                            {
                                switch (ExcelData.HeaderNames[i])
                                {
                                    case "Sanitary Fitment \r\nZone":
                                        objZone = CombineZoneName(aobj.Doc_SF_Zone,
                                                 aobj.Object_SF_Zone);
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] = objZone;
                                        break;

                                    case "Sanitary Fitment Category under Cap 123i":
                                        // The regulation always comes from the group's first
                                        // object. For "PNAP APP-154" or "Swimming" the cell shows
                                        // "-", and regulation keeps its earlier value, which is an
                                        // empty string on the group's first row.
                                        if (item.FirstOrDefault().SF_Regulation == "PNAP APP-154" ||
                                            item.FirstOrDefault()?.SF_Regulation == "Swimming")
                                        { wksheet.Cells[objIndex + startRow + 1, i + startCol] = "-"; }
                                        else
                                        {
                                            regulation = item.FirstOrDefault().SF_Regulation;
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = regulation;
                                        }

                                        break;

                                    case "Level (Room Name)":
                                        // Unlike the combined branch, this uses TypLvNameRange
                                        // with no fallback to LevelName. An empty range therefore
                                        // gives text such as " (Room 1)".
                                        levelName = aobj.TypLvNameRange + " (" + aobj.Name + ")";
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] = levelName;
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol].WrapText = true;
                                        break;

                                    case "Use 1":
                                        string Use_1_value = "";
                                        // A Use 1 of exactly "(none)" is shown as an empty cell
                                        // filled red. "(none)" was still passed to
                                        // GetOccupancyFactor when the factor was looked up above.
                                        if (aobj.UFA_Use_1 == "(none)")
                                        {
                                            Use_1_value = "";
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        }
                                        else
                                        {
                                            Use_1_value = aobj.UFA_Use_1;
                                        }
                                         wksheet.Cells[objIndex + startRow + 1, i + startCol] = Use_1_value;
                                        break;

                                    case "Area ID":
                                        General_Area_ID = aobj.General_Area_ID;
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] = General_Area_ID;
                                        break;

                                    case "UFA\r\n(sq.m)":
                                        // For typical objects the area is RoomArea times
                                        // NoofStory, so 50 sq.m over 3 storeys gives 150.
                                        // Otherwise it is RoomArea alone. The same value feeds the
                                        // UFA cell, the DataTable and the population division
                                        // below.
                                        if (aobj.SF_TypicalAndNonTypical)
                                        {
                                            fittureTP = fittureTP + (aobj.RoomArea * aobj.NoofStory);
                                        }
                                        else
                                        {
                                            fittureTP = aobj.RoomArea;
                                        }
                                        UFA = fittureTP;

                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] = fittureTP;
                                        break;

                                    case "No. of Seats":
                                        break;
                                    case "No. of Seats/Bench length":
                                        break;
                                    case "Population Factor/\r\nActual Count":
                                        int seatsCale = 0;
                                        string patternStr = "";
                                        // Seats are counted only when Use 1 is listed in
                                        // param.seatsClassifcations. funritureSeatsbSanFitFamily
                                        // must split on '-' into at least three parts. Otherwise
                                        // the indexing throws, and the catch block ends the whole
                                        // table.
                                        if (param.seatsClassifcations.Contains(aobj.UFA_Use_1))
                                        {
                                            string[] strlists = param.funritureSeatsbSanFitFamily.Split('-'); //23-149-1b
                                            // The three parts are inserted unescaped, so any regex
                                            // syntax in them takes effect. With parts A, B and C
                                            // the pattern is ^.*(?i)A-B.*(?i)C.*$. It matches,
                                            // ignoring case, any family name that holds "A-B"
                                            // followed somewhere later by "C".
                                            patternStr = @"^.*(?i)" + strlists[0] + @"-" + strlists[1] + @".*(?i)" + strlists[2] + @".*$";
                                            // An instance counts for this object only when its
                                            // Room_Id equals the object's Id and its Doc_SF_Zone
                                            // matches. For typical objects the count is multiplied
                                            // by NoofStory, so 4 chairs over 3 storeys give 12
                                            // seats.
                                            var grp = famInstanceobjs.Where(w => Regex.IsMatch(w.FamilyName, patternStr) && w.Room_Id == aobj.Id && w.Doc_SF_Zone == aobj.Doc_SF_Zone);
                                            if (aobj.SF_TypicalAndNonTypical)
                                            {
                                                seatsCale = seatsCale + Convert.ToInt32(grp.Count() * aobj.NoofStory);
                                            }
                                            else
                                            {
                                                seatsCale = seatsCale + grp.Count();
                                            }
                                            if (seatsCale > 0)
                                            {
                                                // Seat text such as "12 seats " is written first so
                                                // that the bench step below can read it back from
                                                // the cell and append to it.
                                                PopulationFactor = seatsCale.ToString() + " seats ";
                                                wksheet.Cells[objIndex + startRow + 1, i + startCol] = seatsCale.ToString() + " seats ";
                                            }
                                        }
                                        // longest side of bench
                                        double benchCalculation1 = 0;
                                        int benchCalculation2 = 0;
                                        // Each matching bench adds two figures. benchCalculation2
                                        // adds CaluateCountofPeople of its width in metres, and
                                        // benchCalculation1 adds that width rounded down. For
                                        // typical objects both are multiplied by NoofStory, and
                                        // the people figure is truncated to int only after that
                                        // multiplication.
                                        if (param.benchClassifcations.Contains(aobj.UFA_Use_1))
                                        {
                                            string[] strlists2 = param.funritureBenchsbSanFitFamily.Split('-'); //23-149-1b
                                            patternStr = @"^.*(?i)" + strlists2[0] + @"-" + strlists2[1] + @".*(?i)" + strlists2[2] + @".*$";
                                            var grp = famInstanceobjs.Where(w => Regex.IsMatch(w.FamilyName, patternStr) && aobj.Id == w.Room_Id && aobj.Doc_SF_Zone == w.Doc_SF_Zone);
                                            foreach (var gitem in grp)
                                            {
                                                double benchWidth = gitem.BenchWidth;
                                                if (aobj.SF_TypicalAndNonTypical)
                                                {
                                                    benchCalculation2 = benchCalculation2 + (int)(BenchCalculation.CaluateCountofPeople(UnitConversion.FeettoM(benchWidth)) * aobj.NoofStory);

                                                    // If FeettoM turns a 10 ft bench into 3.048 m, the
                                                    // length figure gains 3 for a non-typical room, or 6
                                                    // for a typical room over 2 storeys.
                                                    benchCalculation1 = benchCalculation1 + (Math.Floor(UnitConversion.FeettoM(benchWidth))) * aobj.NoofStory;
                                                }
                                                else
                                                {
                                                    benchCalculation2 = benchCalculation2 + (int)BenchCalculation.CaluateCountofPeople(UnitConversion.FeettoM(benchWidth));
                                                    benchCalculation1 = benchCalculation1 + (Math.Floor(UnitConversion.FeettoM(benchWidth)));
                                                }

                                            }
                                            // The text read back holds any seat text written just
                                            // above. An empty cell gets a fresh "Bench with
                                            // lenght" text, and a filled one gets " and bench with
                                            // length" appended.
                                            string text = wksheet.Cells[objIndex + startRow + 1, i + startCol].Text as string;
                                            if (benchCalculation2 > 0)
                                            {
                                                if (string.IsNullOrEmpty(text))
                                                {
                                                    PopulationFactor = "Bench with lenght " + Math.Round(benchCalculation1, 3) + "m";
                                                    wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Bench with lenght " + Math.Round(benchCalculation1, 3) + "m";
                                                }
                                                else
                                                {
                                                    PopulationFactor = text + " and bench with length " + Math.Round(benchCalculation1, 3) + "m";
                                                    wksheet.Cells[objIndex + startRow + 1, i + startCol] = text + " and bench with length " + Math.Round(benchCalculation1, 3) + "m";
                                                }
                                            }
                                        }
                                        // A positive Overriding_Person_Count on this object
                                        // replaces any seat or bench text with "Actual Count", in
                                        // both the cell and the DataTable.
                                        if (aobj.Overriding_Person_Count > 0)
                                        {
                                            PopulationFactor = "Actual Count";
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Actual Count";
                                        }

                                        // totalSeats is the bench people count plus the seat
                                        // count. Only when it is 0 and there is no override does
                                        // the cell fall back to the occupancy factor, or to "N/A"
                                        // when the factor is negative, such as -1 or -2.
                                        totalSeats = benchCalculation2 + seatsCale;
                                        if (!(totalSeats > 0 || aobj.Overriding_Person_Count>0)) 
                                        {
                                            if (occu_fact > 0)
                                            {
                                                PopulationFactor = occu_fact.ToString();
                                                wksheet.Cells[objIndex + startRow + 1, i + startCol] = occu_fact;
                                            }
                                            else
                                            {
                                                wksheet.Cells[objIndex + startRow + 1, i + startCol] = "N/A";
                                            }
                                        }
                                        // A factor of -2 with no seats, benches or override also
                                        // turns the cell red. The Non-Comformity check column
                                        // writes the matching message.
                                        if (occu_fact == -2 && totalSeats == 0 && aobj.Overriding_Person_Count <= 0)
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        }
                                        break;
                                    case "Total Population":
                                        // Population is the area divided by the factor, rounded
                                        // up, so 150 sq.m at a factor of 9 gives 16.67 and then
                                        // 17. A negative factor writes nothing at this step.
                                        if (occu_fact > 0)
                                        {
                                            TotalP = Convert.ToInt32(Math.Ceiling(fittureTP / occu_fact));
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = Convert.ToInt32(Math.Ceiling(fittureTP / occu_fact));
                                        }
                                        else if (occu_fact == 0)
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "N/A";
                                        }
                                        // The override wins over the area figure written just
                                        // above. For typical objects it is Overriding_Person_Count
                                        // times NoofStory, so 20 over 4 storeys gives 80, cast to
                                        // int for the cell. Seat and bench totals come next in
                                        // priority, and the area result stands only when neither
                                        // applies.
                                        if (aobj.Overriding_Person_Count > 0)
                                        {
                                            if (aobj.SF_TypicalAndNonTypical)
                                            {
                                                foreach (var tp in item)
                                                {
                                                    TotalP = Convert.ToInt32(aobj.Overriding_Person_Count) * aobj.NoofStory;
                                                }
                                            }
                                            else
                                            {
                                                TotalP = Convert.ToInt32(aobj.Overriding_Person_Count);
                                            }

                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = (int)TotalP;

                                        }
                                        else if (totalSeats > 0)
                                        { //for Seats
                                              TotalP = totalSeats;
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = totalSeats;
                                        }
                                        else if (occu_fact == -1 && aobj.Overriding_Person_Count == 0)
                                        {
                                            // A factor of -1, with no seats, benches or override,
                                            // leaves the cell red instead of writing a number.
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        }

                                        break;
                                    case "Non-Comformity check":
                                        // The messages follow the factor. -2 with no seats,
                                        // benches or override asks for seats or benches, and -1
                                        // with no override asks for Overriding_Person_Count. Any
                                        // other case leaves the cell as it is.
                                        if (occu_fact == -2 && totalSeats == 0 && aobj.Overriding_Person_Count == 0)
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Need to add Seats or Benches";
                                        }
                                        else if (occu_fact == -1 && aobj.Overriding_Person_Count == 0)
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Need Overriding_Person_Count";
                                        }
                                        break;


                                }
                                // After the switch, the cell's displayed text is passed with the
                                // column index and row offset to TablesData.FormatCells. This
                                // happens for every header, including those the switch does not
                                // handle.
                                string convert = wksheet.Cells[objIndex + startRow + 1, i + startCol].Text as string;
                                TablesData.FormatCells(startRow, startCol, convert, wksheet, i, objIndex);

                                j++;
                            }
                            // Rows.Add sits inside the non-zero factor branch, so the sheet rows
                            // and the DataTable rows stay in step. Each call receives the values
                            // the header cases just set.
                            objIndex++;
                            result.Rows.Add(objZone, levelName, regulation, General_Area_ID, UFA, PopulationFactor, TotalP, override_Male_to_Female_ratio);
                           }
                        }
                    }
                    else //Overriding_Person_Count == 0
                    {
                        // The combined row takes category, Use 1, occupancy factor and regulation
                        // from the group's first object only. Area, IDs, level names and seat or
                        // bench counts are gathered over every object in the group. Unlike the
                        // per-object branch, a factor of 0 still produces a row.
                        double areatemp = 0;
                        string item_Cat = item.FirstOrDefault()?.SF_Category ?? "";
                        int GID = sf.SF_GID(item_Cat, 500);
                        double occu_fact = sf.GetOccupancyFactor(item.FirstOrDefault()?.UFA_Use_1 ?? "");
                        double override_occp_fact = item.FirstOrDefault()?.Overriding_Occupancy_Factor ?? 0;
                        if (override_occp_fact > 0)
                        {
                            occu_fact = override_occp_fact;
                        }

                        {
                            string patternStr = "";
                            string Use_1_value = "";

                            for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                            {
                                switch (ExcelData.HeaderNames[i])
                                {
                                    case "Sanitary Fitment \r\nZone":
                                        objZone = CombineZoneName(item.FirstOrDefault()?.Doc_SF_Zone, item.FirstOrDefault()?.Object_SF_Zone);
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] = CombineZoneName(item.FirstOrDefault()?.Doc_SF_Zone,
                                                    item.FirstOrDefault()?.Object_SF_Zone);
                                        break;

                                    case "Sanitary Fitment Category under Cap 123i":
                                        if (item.FirstOrDefault()?.SF_Regulation == "PNAP APP-154" ||
                                            item.FirstOrDefault()?.SF_Regulation == "Swimming")
                                        { wksheet.Cells[objIndex + startRow + 1, i + startCol] = "-"; }
                                        else
                                        {
                                            regulation = item.FirstOrDefault()?.SF_Regulation;
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = item.FirstOrDefault()?.SF_Regulation;

                                        }
                                        break;

                                    case "Level (Room Name)":
                                        // Each object contributes "TypLvNameRange (Name)", or
                                        // "LevelName (Name)" when the range is empty. Distinct
                                        // drops duplicates before CombinedIDStr builds the cell
                                        // text, so two objects with the same level and room name
                                        // give one entry.
                                        levelName = CombinedIDStr(item.Select(s => string.IsNullOrEmpty(s.TypLvNameRange) ? s.LevelName +" (" + s.Name + ")" : s.TypLvNameRange + " (" + s.Name + ")").Distinct(), false);
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] =
                                            CombinedIDStr(item.Select(s => string.IsNullOrEmpty(s.TypLvNameRange) ? s.LevelName + " (" + s.Name + ")" : s.TypLvNameRange + " (" + s.Name + ")").Distinct(), false);
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol].WrapText = true;
                                        break;

                                    case "Use 1":
                                        if (item.FirstOrDefault()?.UFA_Use_1 == "(none)")
                                        {
                                            Use_1_value = "";
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        }
                                        else
                                        {
                                            Use_1_value = item.FirstOrDefault()?.UFA_Use_1;
                                        }
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] = Use_1_value;
                                        break;

                                    case "Area ID":
                                        // Area IDs from all objects in the group are de-duplicated
                                        // the same way before CombinedIDStr builds the cell text.
                                        General_Area_ID = CombinedIDStr(item.Select(s => s.General_Area_ID).Distinct(), false);
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] =
                                            CombinedIDStr(item.Select(s => s.General_Area_ID).Distinct(), false);
                                        break;

                                    case "UFA\r\n(sq.m)":
                                        // The first object alone decides whether storeys count,
                                        // but each object then multiplies by its own NoofStory.
                                        // Rooms of 40 and 60 sq.m over 2 and 3 storeys give 80 +
                                        // 180 = 260. Otherwise the plain room areas are summed.
                                        if (item.FirstOrDefault()?.SF_TypicalAndNonTypical ?? false)
                                        {
                                            foreach (var s in item)
                                            {
                                                areatemp = areatemp + (s.RoomArea * s.NoofStory);
                                            }
                                        }
                                        else
                                        {
                                            areatemp = item.Sum(s => s.RoomArea);
                                        }
                                        UFA = areatemp;
                                        wksheet.Cells[objIndex + startRow + 1, i + startCol] = areatemp;
                                        break;

                                    case "No. of Seats":

                                        break;
                                    case "No. of Seats/Bench length":
                                        break;
                                    case "Population Factor/\r\nActual Count":
                                        int seatsCale = 0;
                                        // The classification check uses only the first object's
                                        // Use 1. The seat and bench lookups then loop over every
                                        // object in the group. They match instances by Room_Id and
                                        // by Obj_SF_Zone against Object_SF_Zone, where the
                                        // per-object branch compares Doc_SF_Zone.
                                        if (param.seatsClassifcations.Contains(item.FirstOrDefault()?.UFA_Use_1))
                                        {
                                            foreach (Report.AreaObject areaObj in item)
                                            {
                                                string[] strlists = param.funritureSeatsbSanFitFamily.Split('-'); //23-149-1b
                                                patternStr = @"^.*(?i)" + strlists[0] + @"-" + strlists[1] + @".*(?i)" + strlists[2] + @".*$";
                                                var grp = famInstanceobjs.Where(w => Regex.IsMatch(w.FamilyName, patternStr) && w.Room_Id == areaObj.Id && w.Obj_SF_Zone == areaObj.Object_SF_Zone);
                                                if (areaObj.SF_TypicalAndNonTypical)
                                                {
                                                    seatsCale = seatsCale + Convert.ToInt32(grp.Count() * areaObj.NoofStory);
                                                }
                                                else
                                                {
                                                    seatsCale = seatsCale + grp.Count();
                                                }
                                            }
                                            // In this branch the cell shows "Actual Count", while
                                            // PopulationFactor keeps the seat text such as "12
                                            // seats ". The sheet and the DataTable therefore hold
                                            // different text.
                                            if (seatsCale > 0)
                                            {
                                                PopulationFactor = seatsCale.ToString() + " seats ";
                                                wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Actual Count";
                                            }
                                        }
                                        // longest side of bench
                                        double benchCalculation1 = 0;
                                        int benchCalculation2 = 0;
                                        if (param.benchClassifcations.Contains(item.FirstOrDefault()?.UFA_Use_1))
                                        {
                                            foreach (Report.AreaObject areaObj in item)
                                            {
                                                string[] strlists2 = param.funritureBenchsbSanFitFamily.Split('-'); //23-149-1b
                                                patternStr = @"^.*(?i)" + strlists2[0] + @"-" + strlists2[1] + @".*(?i)" + strlists2[2] + @".*$";
                                                var grp = famInstanceobjs.Where(w => Regex.IsMatch(w.FamilyName, patternStr) && w.Room_Id == areaObj.Id && w.Obj_SF_Zone == areaObj.Object_SF_Zone);

                                                foreach (var item3 in grp)
                                                {
                                                    double benchWidth = item3.BenchWidth;
                                                    if (areaObj.SF_TypicalAndNonTypical)
                                                    {
                                                        benchCalculation2 = benchCalculation2 + (int)(BenchCalculation.CaluateCountofPeople(UnitConversion.FeettoM(benchWidth)) * areaObj.NoofStory);

                                                        benchCalculation1 = benchCalculation1 + (Math.Floor(UnitConversion.FeettoM(benchWidth))) * areaObj.NoofStory;
                                                    }
                                                    else
                                                    {
                                                        benchCalculation2 = benchCalculation2 + (int)BenchCalculation.CaluateCountofPeople(UnitConversion.FeettoM(benchWidth));
                                                        benchCalculation1 = benchCalculation1 + (Math.Floor(UnitConversion.FeettoM(benchWidth)));
                                                    }
                                                }
                                            }
                                            // Whenever seats were found, the text read back here
                                            // is "Actual Count". The DataTable value then becomes
                                            // "Actual Count and bench with length ...", while the
                                            // cell is set to "Actual Count" again.
                                            string text = wksheet.Cells[objIndex + startRow + 1, i + startCol].Text as string;
                                            if (benchCalculation2 > 0)
                                            {
                                                if (string.IsNullOrEmpty(text))
                                                {
                                                    PopulationFactor = "Bench with lenght " + Math.Round(benchCalculation1, 3) + "m";
                                                    wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Actual Count";
                                                }
                                                else
                                                {
                                                    PopulationFactor = text + " and bench with length " + Math.Round(benchCalculation1, 3) + "m";
                                                    wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Actual Count";
                                                }
                                            }
                                        }
                                        if (item.FirstOrDefault()?.Overriding_Person_Count>0)
                                        {
                                            PopulationFactor = "Actual Count";
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Actual Count";
                                        }
                                        totalSeats = benchCalculation2 + seatsCale;
                                        if (totalSeats > 0 || item.FirstOrDefault()?.Overriding_Person_Count>0 ) { }
                                        else
                                        {
                                            // With no seats or benches, the cell falls back to the
                                            // first object's occupancy factor, or to "N/A" when
                                            // that factor is 0 or negative.
                                            if (occu_fact > 0)
                                            {
                                                PopulationFactor = occu_fact.ToString();
                                                wksheet.Cells[objIndex + startRow + 1, i + startCol] = occu_fact;
                                            }
                                            else
                                            {
                                                wksheet.Cells[objIndex + startRow + 1, i + startCol] = "N/A";
                                            }
                                        }
                                        if (occu_fact == -2 && totalSeats == 0 && item.FirstOrDefault()?.Overriding_Person_Count <= 0)
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        }
                                        break;
                                    case "Total Population":
                                        if (occu_fact > 0)
                                        {
                                            // This uses the same rounding up as the per-object
                                            // branch, applied to the summed area. 260 sq.m at a
                                            // factor of 9 gives 28.89 and then 29. A factor of
                                            // exactly 0 writes "N/A" instead.
                                            TotalP = Convert.ToInt32(Math.Ceiling(areatemp / occu_fact));
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = Convert.ToInt32(Math.Ceiling(areatemp / occu_fact));
                                        }
                                        else if (occu_fact == 0)
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "N/A";
                                        }
                                        if (item.FirstOrDefault()?.Overriding_Person_Count > 0)
                                        {
                                            if (item.FirstOrDefault()?.SF_TypicalAndNonTypical ?? false)
                                            {
                                                foreach (var s in item)
                                                {
                                                    TotalP = Convert.ToInt32(item.FirstOrDefault().Overriding_Person_Count * item.FirstOrDefault().NoofStory);
                                                }
                                            }
                                            else
                                            {
                                                TotalP = Convert.ToInt32(item.FirstOrDefault().Overriding_Person_Count);
                                            }
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = Convert.ToInt32(TotalP);
                                        }

                                        else if (totalSeats > 0)
                                        { //for Seats
                                            // When any seat or bench was found, the seat and bench
                                            // total replaces the area-based population.
                                            TotalP = totalSeats;
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = totalSeats;
                                        }
                                        else if (occu_fact == -1 && item.Sum(a=> a.Overriding_Person_Count) == 0)
                                        {
                                            // A factor of -1 leaves the cell red only when no
                                            // object in the group has an override. The override
                                            // here is summed over the whole group rather than read
                                            // from the first object.
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                        }
                                        break;
                                    case "Non-Comformity check":
                                        // In this branch the -2 message depends only on the factor
                                        // and the seat total. The -1 message requires the first
                                        // object's Overriding_Person_Count to be exactly 0.
                                        if (occu_fact == -2 && totalSeats == 0 )
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Need to add Seats or Benches";
                                        }
                                        else if (occu_fact == -1 && item.FirstOrDefault()?.Overriding_Person_Count == 0)
                                        {
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
                                            wksheet.Cells[objIndex + startRow + 1, i + startCol] = "Need Overriding_Person_Count";
                                        }
                                        break;


                                }
                                string convert = wksheet.Cells[objIndex + startRow + 1, i + startCol].Text as string;
                                TablesData.FormatCells(startRow, startCol, convert, wksheet, i, objIndex);
                                j++;
                            }
                        }
                        // The combined branch always writes a row, so objIndex and the DataTable
                        // grow by one for each such group.
                        objIndex++;
                        result.Rows.Add(objZone, levelName, regulation, General_Area_ID, UFA, PopulationFactor, TotalP, override_Male_to_Female_ratio);

                    }



                }
                //to merge same cell
                int lastRow = wksheet.Cells[wksheet.Rows.Count, startCol].End[XlDirection.xlUp].Row;
                // lastRow is the lowest non-empty cell in the first table column, found by moving
                // up from the sheet's last row. The scan below starts at the fixed row 3, not at
                // startRow. It merges each run of consecutive cells with equal displayed text, and
                // blank cells count as equal text too.
                string prevCellValue = null;
                int startM = 3;
                for (int i = startM; i <= lastRow; i++)
                {
                    string currentCellValue = (string)wksheet.Cells[i, startCol].Text;
                    // When the text changes, the run from startM to the previous row is merged
                    // only if it spans at least two rows. startM then moves to the row where the
                    // new value begins. If rows 3 to 5 read "Z1" and row 6 reads "Z2", then at row
                    // 6 rows 3 to 5 are merged and startM becomes 6.
                    if ((string)currentCellValue != (string)prevCellValue && prevCellValue != null)
                    {
                        int currentRow = i;
                        if (startM < (currentRow - 1))
                        {
                            Range rnge = wksheet.Range[wksheet.Cells[startM, startCol], wksheet.Cells[(currentRow - 1), startCol]];

                            // Alerts are off during Merge because Excel otherwise asks before
                            // keeping only the upper-left value of the merged cells.
                            xlApp.DisplayAlerts = false;
                            rnge.Merge();
                            xlApp.DisplayAlerts = true;
                        }
                        startM = currentRow;
                    }
                    prevCellValue = currentCellValue;
                }

                // The last run never meets a change inside the loop, so it is merged here. When
                // startM equals lastRow, the range is a single cell.
                if (!(startM > lastRow))
                {
                    Range rnge = wksheet.Range[wksheet.Cells[startM, startCol], wksheet.Cells[lastRow, startCol]];

                    xlApp.DisplayAlerts = false;
                    rnge.Merge();
                    xlApp.DisplayAlerts = true;
                }

                return result;
            }
            catch (Exception e)
            {
                // Any failure shows the full exception text and returns the rows added so far, and
                // cells already written stay on the sheet. Such failures include an Excel COM
                // error or a furniture parameter that splits into fewer than three parts.
                MessageBox.Show(e.ToString());
                return result;
            }
        }
    }
}
