/*
 * Writes car-park tables into an Excel worksheet from Revit family data, and provides height
 * lookups and string-joining helpers. Each table method writes from startRow and startCol. The
 * names in ExcelSheetData.HeaderNames decide which value goes into which column, so column order
 * follows the header list, not the code. Data rows sit directly below startRow, one per family or
 * group. The text Excel shows in each data cell is then passed to TablesData.FormatCells. The
 * height helpers turn a number into an integer through clamped ranges and fixed lookup tables.
 */
using Autodesk.Revit.DB;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Phase2.Core.Commands;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using Phase2.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using CNApp = Microsoft.Office.Interop.Excel.Application;
using System.Threading;
using WinForm = System.Windows.Forms;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        #region Carpark Orange Table
        /// <summary>
        /// Writes its own header row at startRow, then one data row per family symbol. The values
        /// come from CarparkFamilyDataFill and from an instance count in the Revit document.
        /// </summary>
        public static void CarparkOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, List<Autodesk.Revit.DB.FamilySymbol> carparkFamilies)
        {
            try
            {
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // Column width is the header's character count plus 3. For example, "Width
                    // (m)" has 9 characters, so its column width is 12.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    wksheet.Cells[startRow, i + startCol].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;

                }
                // Data rows start at startRow + 1, and number is the zero-based offset. The third
                // family therefore lands on row startRow + 3.
                int number = 0;
                var preCarpark = new Phase2.Model.Parameters.Parameters();
                var carparkParamValues = preCarpark.DomGFAvalues
                    .Concat(preCarpark.NonDomGFAvalues)
                    .Concat(preCarpark.DomExemptAreavalues)
                    .Concat(preCarpark.NonDomExemptAreavalues);
                foreach (var each in carparkFamilies)
                {
                    for (int m = 0; m < ExcelData.HeaderNames.Count; m++)
                    {
                        // The lookup matches the exact family name. A family not in
                        // CarparkFamilyDataFill gets ("", 0, 0), so its description cell is empty
                        // and its length and width show 0.
                        var value = CarparkFamilyDataFill((each as ElementType).FamilyName);
                        switch (ExcelData.HeaderNames[m])
                        {
                            case "Stall Dimensions for Car Parks & Loading/Unloading Bays":
                                wksheet.Cells[number + startRow + 1, m + startCol] = value.Item1;
                                break;
                            case "Length (m)":
                                wksheet.Cells[number + startRow + 1, m + startCol] = value.Item2;
                                break;
                            case "Width (m)":
                                wksheet.Cells[number + startRow + 1, m + startCol] = value.Item3;
                                break;
                            case "Number Count":
                                // The count reads the static BDExportCommand.doc, so that document
                                // must be set before this method runs.
                                wksheet.Cells[number + startRow + 1, m + startCol] = Collector.GetTheCountOfFamilyinstance((each as ElementType).FamilyName, BDExportCommand.doc);
                                break;
                            case "Object Name in BIM":
                                wksheet.Cells[number + startRow + 1, m + startCol] = (each as ElementType).FamilyName;
                                break;
                            case "Remark":
                                wksheet.Cells[number + startRow + 1, m + startCol] = "";
                                break;
                            // A header that matches no case leaves its cell unwritten, but the
                            // cell is still passed to FormatCells below.
                            default:
                                break;
                        }
                        // The cell is read back after writing because .Text is the string Excel
                        // displays, which can differ from the stored value.
                        string formattedText = wksheet.Cells[number + startRow + 1, m + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, formattedText, wksheet, m, number);
                    }
                    number++;
                }
            }
            catch (Exception ex)
            {
                // Any exception shows its message and ends the method. Rows already written stay
                // on the sheet, and later families get no rows.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return;
            }
        }
        /// <summary>
        /// Writes one row per group: the group key and the number of items in it. A title and a
        /// column-header row come first, both drawn through TablesData.
        /// </summary>
        public static void CarparkOrangeTable1_V1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, string titleName, IEnumerable<IGrouping<string, FamilyInstanceObj>> carparkFamiliesInstance)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange, false);
                int number = 0;
                var preCarpark = new Phase2.Model.Parameters.Parameters();
                foreach (var each in carparkFamiliesInstance)
                {
                    for (int m = 0; m < ExcelData.HeaderNames.Count; m++)
                    {
                        switch (ExcelData.HeaderNames[m])
                        {
                            case "Carpark provision":
                                wksheet.Cells[number + startRow + 1, m + startCol] = each.Key;
                                break;
                            case "Nos. of carpark provided":
                                // Count() enumerates the group's FamilyInstanceObj items. For
                                // example, a group holding 12 instances writes 12.
                                wksheet.Cells[number + startRow + 1, m + startCol] = each.Count();
                                break;
                            default:
                                break;
                        }
                        string formattedText = wksheet.Cells[number + startRow + 1, m + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, formattedText, wksheet, m, number);
                    }
                    number++;
                }
                // AutoFit runs on every column of the worksheet, not just this table's columns,
                // and only after all rows are filled.
                wksheet.Cells.Columns.AutoFit();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return;
            }
        }
        /// <summary>
        /// Writes a single data row. One column holds the required number of accessible spaces,
        /// worked out from noOfCarparkForMinAccCarpark. The other holds the number provided, passed
        /// in as noOfAccessibleCarpark.
        /// </summary>
        public static void CarparkOrangeTable2_V1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, string titleName, double noOfCarparkForMinAccCarpark, double noOfAccessibleCarpark)
        {
            try
            {
                TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.ToList(), wksheet);
                TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, System.Drawing.Color.DarkOrange, false);
                for (int m = 0; m < ExcelData.HeaderNames.Count; m++)
                {
                    switch (ExcelData.HeaderNames[m])
                    {
                        case "Min. required of Accessible Carpark under Design Manual : Barrier Free Access 2008":
                            // For example, 120.3 parking spaces round up to 121, which falls in
                            // the 51–150 band, so 2 is written.
                            wksheet.Cells[startRow + 1, m + startCol] = CarparkRequiredAccessibleNo(noOfCarparkForMinAccCarpark);
                            break;
                        case "Nos. of Accessible Carpark provided":
                            wksheet.Cells[startRow + 1, m + startCol] = noOfAccessibleCarpark;
                            break;
                        default:
                            break;
                    }
                    string formattedText = wksheet.Cells[startRow + 1, m + startCol].Text;
                    // The row offset is 0 because this table only ever has one data row.
                    TablesData.FormatCells(startRow, startCol, formattedText, wksheet, m, 0);
                }
                wksheet.Cells.Columns.AutoFit();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return;
            }
        }
        /// <summary>
        /// Rounds up first, then picks a band. 50.2 becomes 51 and returns 2, while exactly 50
        /// returns 1. Zero or negative input returns 0, and anything from 450 upward returns 6.
        /// Convert.ToInt32 throws OverflowException for values outside the Int32 range.
        /// </summary>
        public static int CarparkRequiredAccessibleNo(double dobVal)
        {
            int val = Convert.ToInt32(Math.Ceiling(dobVal));
            if (val >= 1 && val <= 50)
                return 1;
            else if (val >= 51 && val <= 150)
                return 2;
            else if (val >= 151 && val <= 250)
                return 3;
            else if (val >= 251 && val <= 350)
                return 4;
            else if (val >= 351 && val <= 450)
                return 5;
            else if (val >= 450)
                return 6;
            else
                return 0;
        }
        /// <summary>
        /// Maps a fixed set of family names to a description, a length and a width. An unlisted
        /// name keeps the default ("", 0, 0). The "\r\n" in some descriptions puts a line break
        /// inside the cell text.
        /// </summary>
        private static (string, double, double) CarparkFamilyDataFill(string familyName)
        {
            (string, double, double) value = ("", 0, 0);
            switch (familyName)
            {
                case "PRK-AC1-BUD":
                    value = ("Car-parks for Persons with a\r\nDisability", 5.0, 3.5);
                    break;

                case "PRK-AC2-BUD":
                    value = ("Car-parks for Persons with a\r\nDisability (Side by Side)", 5.0, 2.5);
                    break;

                case "PRK-ACM-BUD":
                    value = ("Car-parks for Persons with a\r\nDisability (Side by Side Yellow Hatched Markings)", 5.0, 1.2);
                    break;

                case "PRK-BUS-BUD":
                    value = ("Coaches and Buses", 12.0, 3.5);
                    break;

                case "PRK-CAR-BUD":
                    value = ("Private Cars and Taxis", 5.0, 2.5);
                    break;

                case "PRK-COV-BUD":
                    value = ("Container Vehicles", 16.0, 3.5);
                    break;

                case "PRK-LGV-BUD":
                    value = ("Light Goods Vehicles", 7.0, 3.5);
                    break;

                case "PRK-LIB-BUD":
                    value = ("Light Buses", 8.0, 3.0);
                    break;

                case "PRK-MGV-BUD":
                    value = ("Medium/Heavy Goods Vehicles", 11.0, 3.5);
                    break;

                case "PRK-MOC-BUD":
                    value = ("Motorcycles", 2.0, 1.0);
                    break;
            }
            return value;
        }
        #endregion
        #region Regulation 17
        /// <summary>
        /// Rounds up and clamps to the range 24–62. For example, 30.2 gives 31, 20 gives 24 and 70
        /// gives 62. The two clamped ends land on the "≤24" branch and the default branch of the
        /// PermitSCAtSpecificHeight tables.
        /// </summary>
        public static int DomesticBuildingAtHeightRange(double val)
        {
            var intval = Convert.ToInt32(Math.Ceiling(val));
            if (intval <= 24)
                return 24;
            else if (intval > 61)
                return 62;
            else
                return intval;
        }
        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, with exact halves going to the even
        /// number. So 25.4 gives 25 and returns 62, while 25.5 gives 26 and returns 60. Inputs of
        /// 24 or less return 63, and anything above 61 returns 40. The results never increase as
        /// the input rises.
        /// </summary>
        public static int DomesticBuildingPermitSCAtSpecificHeight(double val)
        {
            var intval = Convert.ToInt32(val);
            if (intval <= 24)
                return 63;
            // Each integer from 25 to 61 has its own entry, and repeated values mean neighbouring
            // heights share a result.
            switch (intval)
            {
                case 25:
                    return 62;
                case 26:
                    return 60;
                case 27:
                    return 59;
                case 28:
                    return 58;
                case 29:
                    return 56;
                case 30:
                    return 55;
                case 31:
                    return 54;
                case 32:
                    return 53;
                case 33:
                    return 53;
                case 34:
                    return 52;
                case 35:
                    return 51;
                case 36:
                    return 50;
                case 37:
                    return 50;
                case 38:
                    return 49;
                case 39:
                    return 49;
                case 40:
                    return 48;
                case 41:
                    return 48;
                case 42:
                    return 48;
                case 43:
                    return 47;
                case 44:
                    return 47;
                case 45:
                    return 46;
                case 46:
                    return 46;
                case 47:
                    return 45;
                case 48:
                    return 45;
                case 49:
                    return 44;
                case 50:
                    return 44;
                case 51:
                    return 43;
                case 52:
                    return 43;
                case 53:
                    return 43;
                case 54:
                    return 42;
                case 55:
                    return 42;
                case 56:
                    return 42;
                case 57:
                    return 42;
                case 58:
                    return 42;
                case 59:
                    return 41;
                case 60:
                    return 41;
                case 61:
                    return 41;
                default:
                    return 40;
            };
        }
        /// <summary>
        /// Uses the same round-up and 24–62 clamping as DomesticBuildingAtHeightRange. For example,
        /// 61.01 rounds up to 62.
        /// </summary>
        public static int NonDomesticBuildingAtHeightRange(double val)
        {
            var intval = Convert.ToInt32(Math.Ceiling(val));
            if (intval <= 24)
                return 24;
            else if (intval > 61)
                return 62;
            else
                return intval;
        }
        /// <summary>
        /// Uses the same nearest-integer rounding as the domestic table. Inputs of 24 or less
        /// return 92, and anything above 61 returns 65, the same as 61 itself. The results never
        /// increase as the input rises.
        /// </summary>
        public static int NonDomesticBuildingPermitSCAtSpecificHeight(double val)
        {
            var intval = Convert.ToInt32(val);
            if (intval <= 24)
                return 92;
            switch (intval)
            {
                case 25:
                    return 91;
                case 26:
                    return 91;
                case 27:
                    return 90;
                case 28:
                    return 90;
                case 29:
                    return 89;
                case 30:
                    return 88;
                case 31:
                    return 88;
                case 32:
                    return 87;
                case 33:
                    return 86;
                case 34:
                    return 86;
                case 35:
                    return 85;
                case 36:
                    return 85;
                case 37:
                    return 84;
                case 38:
                    return 83;
                case 39:
                    return 83;
                case 40:
                    return 82;
                case 41:
                    return 81;
                case 42:
                    return 80;
                case 43:
                    return 80;
                case 44:
                    return 79;
                case 45:
                    return 78;
                case 46:
                    return 77;
                case 47:
                    return 77;
                case 48:
                    return 76;
                case 49:
                    return 75;
                case 50:
                    return 74;
                case 51:
                    return 73;
                case 52:
                    return 73;
                case 53:
                    return 72;
                case 54:
                    return 71;
                case 55:
                    return 70;
                case 56:
                    return 69;
                case 57:
                    return 68;
                case 58:
                    return 68;
                case 59:
                    return 67;
                case 60:
                    return 66;
                case 61:
                    return 65;
                default:
                    return 65;
            };
        }
        #endregion
        #region Common Methods
        /// <summary>
        /// Joins strings with ", ", sorting them in ascending order unless SkipSort is true. For
        /// example, {"C", "A", "B"} gives "A, B, C".
        /// </summary>
        public static string CombinedIDStr(IEnumerable<string> Strs, bool SkipSort = false)
        {
            // Null or empty input returns an empty string rather than null.
            if (Strs == null || Strs.Count() == 0)
                return "";

            if (SkipSort == false)
            {
                // OrderBy is deferred, so each later Count() and ElementAt call runs the sorted
                // sequence again instead of reading a stored list.
                Strs = Strs.OrderBy(o => o);
            }

            // The first string is used as it is. Only entries after it are checked for null or
            // empty.
            var strOut = Strs.FirstOrDefault();

            if (Strs.Count() > 1)
            {
                for (int i = 1; i < Strs.Count(); i++)
                {
                    // Null or empty entries after the first are skipped, so they add no extra
                    // separators.
                    if (string.IsNullOrEmpty(Strs.ElementAt(i)) == false)
                    {
                        strOut += ", " + Strs.ElementAt(i);
                    }
                }
            }

            return strOut;
        }
        /// <summary>
        /// Puts a space between the two names only when both have text. For example, ("L1",
        /// "North") gives "L1 North".
        /// </summary>
        public static string CombineZoneName(string ZoneName1, string ZoneName2)
        {
            if (string.IsNullOrEmpty(ZoneName1) == false && string.IsNullOrEmpty(ZoneName2) == false)
            {
                return ZoneName1 + " " + ZoneName2;
            }
            else
            {
                // With one name null or empty, this returns the other one alone, because
                // concatenating null adds nothing. Two empty or null names give "".
                return ZoneName1 + ZoneName2;

            }
        }
        /// <summary>
        /// A plain holder for level, premise, area, use and zone values, with no logic of its own.
        /// </summary>
        public class TempClassForRegulation4
        {
            public string LevelName { get; set; }
            public string LevelNameNoRange { get; set; }
            public string PremiseLocation { get; set; }
            public double RoomArea { get; set; }
            public string MulitplexIDorPremiseIDorName { get; set; }
            public string UFA_Use_1 { get; set; }
            public string PremiseID { get; set; }
            public string Multiplex_ID { get; set; }
            public string Object_SF_Zone { get; set; }
        }
        #endregion
    }
}
