/*
 * Writes summary tables onto an Excel worksheet through Office interop. Most methods first have
 * TablesData write a title and a light-gray header row, then fill data rows starting at startRow +
 * 1. Header i maps to worksheet column startCol + i, and each cell's content is chosen by matching
 * its header text exactly, so a header with no matching case leaves that cell unwritten but still
 * bordered or formatted. Each method catches its own exceptions and shows them in a message box,
 * so a failing table stops partway while the rows already written stay on the sheet.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Media.Media3D;




namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {


        /// <summary>
        /// Writes one row per car park group, in the order the groups are enumerated.
        /// </summary>
        public static void CarParkSummaryGrayTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, List<string> HeaderNames, IEnumerable<IGrouping<(string location, int level, string provision, string unit), FamilyInstanceObj>> carparkFamiliesInstance, string titleName)
        {
            try
            {
                // The title and the header row are written before any data, so data rows begin one
                // row below startRow.
                TablesData.TitleofTable(titleName, startRow, startCol, HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, HeaderNames, wksheet, Color.LightGray, false);
                // Counts the groups already written, so the current target row is startRow + 1 +
                // row.
                int row = 0;

                foreach (var group in carparkFamiliesInstance)
                {
                    for (int i = 0; i < HeaderNames.Count; i++)
                    {
                        switch (HeaderNames[i])
                        {

                            case "Location":
                                {
                                    wksheet.Cells[row + startRow + 1, i + startCol] = group.Key.location;
                                    break;
                                }

                            case "Level":
                                {


                                    // Takes the level name of the first instance in the group; the
                                    // integer level in the group key is not written.
                                    wksheet.Cells[row + startRow + 1, i + startCol] = group.FirstOrDefault().LevelName;
                                    break;
                                }
                            case "Carpark provision":
                                {
                                    wksheet.Cells[row + startRow + 1, i + startCol] = group.Key.provision;
                                    break;
                                }



                            case "Object Name in BIM":

                                {
                                    // Joins the distinct instance names with ", ", so names A, B,
                                    // A first give "A, B, " before trimming.
                                    IEnumerable<string> AllNames = group.Select(x => x.Name).Distinct();
                                    string namesList = "";

                                    foreach (string name in AllNames)
                                    {
                                        namesList += name + ", ";
                                    }

                                    // TrimEnd removes every trailing space and comma, so "A, B, "
                                    // becomes "A, B", and a name that itself ends in a comma would
                                    // lose it too.
                                    namesList = namesList.TrimEnd(' ', ',');
                                    wksheet.Cells[row + startRow + 1, i + startCol] = namesList;
                                    break;

                                }
                            case "Type under PNAP APP-111":
                                {
                                    // The category is worked out from the first instance's name
                                    // only, using the prefix rules in CarparkTypeName.
                                    wksheet.Cells[row + startRow + 1, i + startCol] = CarparkTypeName(group.FirstOrDefault().Name);

                                    break;

                                }


                            case "Count":
                                {
                                    // Writes the number of instances in the group, duplicate names
                                    // included.
                                    wksheet.Cells[row + startRow + 1, i + startCol] = group.Count();
                                    break;
                                }

                        }
                        // Every cell in the row gets a thin black border, including cells under
                        // headers that no case matched.
                        wksheet.Cells[row + startRow + 1, i + startCol].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));


                    }

                    // The row moves down only after all columns of the current group are written.
                    row += 1;
                }




            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace.
                System.Windows.Forms.MessageBox.Show("Carpark error: " + ex.ToString());
            }



        }
        /// <summary>
        /// Maps a name prefix to a vehicle category. Checks run in order and the first anchored
        /// match wins, so "PRK-MOC-01" returns "Motorcycles" and a name with no known prefix
        /// returns "". Matching is case-sensitive, and a null name makes Regex.IsMatch throw; when
        /// called from CarParkSummaryGrayTable, that exception is caught there.
        /// </summary>
        public static string CarparkTypeName(string CarParkName)
        {
            const string VC = "Private Cars and Taxis";
            const string VM = "Motorcycles";
            const string VL = "Light Goods Vehicles";
            // Both the AC1 and the AC2 prefixes return the same category text.
            const string AC1 = "Accessible Carpark";
            const string AC2 = "Accessible Carpark";
            const string LB = "Coaches and Buses";
            const string MV = "Medium/Heavy Goods Vehicles";
            const string CV = "Container Vehicles";
            const string SP = "Light Buses";

            if (Regex.IsMatch(CarParkName, @"^PRK-CAR"))
                return VC;
            else if (Regex.IsMatch(CarParkName, @"^PRK-MOC"))
                return VM;
            else if (Regex.IsMatch(CarParkName, @"^PRK-LGV"))
                return VL;
            else if (Regex.IsMatch(CarParkName, @"^PRK-AC1"))
                return AC1;
            else if (Regex.IsMatch(CarParkName, @"^PRK-AC2"))
                return AC2;
            else if (Regex.IsMatch(CarParkName, @"^PRK-BUS"))
                return LB;
            else if (Regex.IsMatch(CarParkName, @"^PRK-MGV"))
                return MV;
            else if (Regex.IsMatch(CarParkName, @"^PRK-COV"))
                return CV;
            else if (Regex.IsMatch(CarParkName, @"^PRK-LIB"))
                return SP;
            else
                return "";
        }


        /// <summary>
        /// Writes one row per concession group: zone and factor come from the group's first item,
        /// and the serving area is summed over all of its items.
        /// </summary>
        public static void Item1SummaryGrayTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, List<string> HeaderNames, IEnumerable<IGrouping<object, AreaObject>> GroupedConcessions, string titleName)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, HeaderNames, wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, HeaderNames, wksheet, Color.LightGray, false);
                int row = 0;

                foreach (var group in GroupedConcessions)
                {
                    for (int i = 0; i < HeaderNames.Count; i++)
                    {
                        switch (HeaderNames[i])
                        {

                            case "Carpark Zone":
                                {
                                    // The null-conditional and ?? write "" when the group is empty
                                    // or its zone is null.
                                    wksheet.Cells[row + startRow + 1, i + startCol] = group.AsEnumerable().FirstOrDefault()?.CarparkZone ?? "";



                                    break;

                                }

                            case "Concession Factor":
                                {
                                    // Falls back to 0 when the group has no first item.
                                    double Concession = group.AsEnumerable().FirstOrDefault()?.CarparkDisregardPercent ?? 0;

                                    // Writes text such as "12.5%"; the trailing percent sign lets
                                    // Excel read it as the fraction 0.125, which the 0.000% format
                                    // then shows as "12.500%".
                                    wksheet.Cells[row + startRow + 1, i + startCol] = Concession.ToString() + "%";
                                    wksheet.Cells[row + startRow + 1, i + startCol].NumberFormat = "0.000%";

                                    break;

                                }
                            case "Total Serving Area(m²)":

                                {
                                    // Each item counts its single-storey area times its number of
                                    // storeys, so items of 50 m² × 3 and 20 m² × 1 give 170.
                                    wksheet.Cells[row + startRow + 1, i + startCol] = group.AsEnumerable().Sum(s => (s.RoomArea * s.NoofStory));
                                    break;

                                }

                        }
                        // Borders every cell in the row, whether or not its header matched a case.
                        wksheet.Cells[row + startRow + 1, i + startCol].BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));


                    }

                    row += 1;
                }




            }
            catch (Exception ex)
            {
                // Shows the full exception text; rows already written remain on the sheet.
                System.Windows.Forms.MessageBox.Show("item 01 error: " + ex.ToString());
            }


        }
        /// <summary>
        /// Writes a single data row with no title row, and any exception ends it with a
        /// message. Header strings must match exactly, including the "\r\n" line break.
        /// </summary>
        public static void Item23SummaryGrayTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, List<string> HeaderNames, double DACAHUArea, double NDACAHUArea)
        {
            try
            {

                // No title is written, so the header row sits directly at startRow.
                TablesData.CreateTableColumnsNames(startRow, startCol, HeaderNames, wksheet, Color.LightGray, false);
                // row is never advanced, so both values land in the single row startRow + 1.
                int row = 0;


                for (int i = 0; i < HeaderNames.Count; i++)
                {
                    switch (HeaderNames[i])
                    {

                        // The header must match character for character, including the "\r\n" line
                        // break, or the domestic value is not written.
                        case "Total GFA of AHU and A/C Plant Room (Item 2.3) for Domestic Building Disregarded\r\n(m²)":
                            {
                                wksheet.Cells[row + startRow + 1, i + startCol] = DACAHUArea;
                                // ColumnWidth applies to the whole column, so the header and any
                                // other cells in it widen as well.
                                wksheet.Cells[row + startRow + 1, i + startCol].ColumnWidth = 45;


                                break;
                            }

                        case "Total GFA of AHU and A/C Plant Room (Item 2.3) for Non-Domestic Building Disregarded\r\n(m²)":
                            {

                                wksheet.Cells[row + startRow + 1, i + startCol] = NDACAHUArea;
                                wksheet.Cells[row + startRow + 1, i + startCol].ColumnWidth = 45;

                                break;
                            }





                    }

                    // Passes each cell's displayed text, matched or not, to TablesData.FormatCells
                    // together with the column index and row offset.
                    TablesData.FormatCells(startRow, startCol, wksheet.Cells[row + startRow + 1, i + startCol].Text, wksheet, i, row);


                }


            }
            catch (Exception ex)
            {
                // Shows only the exception message, with no table name and no stack trace.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Flattens the groups so that every area object gets its own row. Columns fed from Values
        /// read the list at position col2 for that row, and walk through it with index in header
        /// order.
        /// </summary>
        public static void Item17SummaryGrayTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, List<string> HeaderNames, IEnumerable<IGrouping<object, AreaObject>> GroupedConcessions, List<List<object>> Values, string titleName)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, HeaderNames, wksheet);
                // Sets row startRow - 1 to a height of 60 points.
                wksheet.Cells[startRow - 1, startCol].RowHeight = 60;

                TablesData.CreateTableColumnsNames(startRow, startCol, HeaderNames, wksheet, Color.LightGray, false);
                int row = 0;

                // Counts rows across all groups, so Values needs at least one inner list per area
                // object; otherwise ElementAt throws, and the exception is caught below.
                int col2 = 0;

                // Position within the current row's Values list; it rises with each column that
                // reads from Values.
                int index = 0;

                foreach (var group in GroupedConcessions)
                {
                    foreach (var area in group)
                    {
                        for (int i = 0; i < HeaderNames.Count; i++)
                        {

                            switch (HeaderNames[i])
                            {

                                case "GFA Definition":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.GFA_Definition;

                                        break;
                                    }

                                case "GFA Concession Definition":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.GFA_Concession_Definition;


                                        break;

                                    }

                                case "Trellis Location":
                                    {

                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.GFA_Trellis_Location;

                                        break;
                                    }

                                case "Premises Location":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.PremiseLocation;

                                        break;
                                    }

                                case "Level":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.LevelName;

                                        break;
                                    }
                                case "Area ID":
                                    {




                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.General_Area_ID;

                                        break;
                                    }
                                case "Name":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.Name;

                                        break;
                                    }

                                // A header of a single space also takes the next value from the
                                // row's Values list.
                                case " ":
                                    {
                                        // ?.ToString writes null for a null element instead of
                                        // throwing.
                                        wksheet.Cells[row + startRow + 1, i + startCol] = Values.ElementAt(col2).ElementAt(index)?.ToString();
                                        index += 1;

                                        break;
                                    }
                                case "Area for Single Storey\r\n(m²)":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = area.RoomArea;
                                        break;
                                    }

                                case "Max. Area of Each Trellis (20m²)":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = Values.ElementAt(col2).ElementAt(index)?.ToString();
                                        index += 1;
                                        break;

                                    }

                                case "Name of roof/garden\r\n(where the trellis situated)":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = Values.ElementAt(col2).ElementAt(index)?.ToString();
                                        index += 1;

                                        break;
                                    }

                                case "Type of roof/garden\r\n(where the trellis situated)":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = Values.ElementAt(col2).ElementAt(index)?.ToString();
                                        index += 1;

                                        break;

                                    }

                                case "Roof/Garden area where the trellis situated\r\n(m²)":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = Values.ElementAt(col2).ElementAt(index)?.ToString();
                                        index += 1;
                                        break;
                                    }

                                // The last Values column reads at the current index without
                                // advancing it.
                                case "Non-Comformity check":
                                    {
                                        wksheet.Cells[row + startRow + 1, i + startCol] = Values.ElementAt(col2).ElementAt(index)?.ToString();

                                        // index goes back to 0 only here. For example, the headers
                                        // " ", Max Area, roof name, roof type, roof area and
                                        // Non-Comformity read positions 0 to 5 of each row's list.
                                        index = 0;
                                        break;
                                    }

                            }
                            // Reads the cell's displayed text after writing it, so both formatting
                            // and the red check see what Excel shows.
                            string text = wksheet.Cells[row + startRow + 1, i + startCol].Text;

                            TablesData.FormatCells(startRow, startCol, text, wksheet, i, row);

                            // Fills the cell red when the check column shows ">" or the
                            // trellis-size message.
                            if (text == ">" ||  text == "Trellis size exceeds 20m²")
                            {
                                 wksheet.Cells[row + startRow + 1, i + startCol].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }


                        }
                        // row and col2 advance together once per area object, keeping each sheet
                        // row paired with its Values list.
                        row += 1;

                        col2 += 1;

                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text; rows written before the failure remain on the
                // sheet.
                System.Windows.Forms.MessageBox.Show("item 01 error: " + ex.ToString());
            }
        }

    }





}
