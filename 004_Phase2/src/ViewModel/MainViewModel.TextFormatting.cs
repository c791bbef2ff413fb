/*
 * Static helpers of the main view model that tidy report output: one rewrites numeric Excel cells
 * to at most three decimals, one picks the longest comfort-check message among areas, and one
 * collapses line breaks into spaces. They share no state and can be called in any order.
 */
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Phase2.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        private static void FormatDecimalPlaces(Excel.Worksheet sheet)
        {
            Excel.Range usedRange = sheet.UsedRange;
            foreach (Excel.Range cell in usedRange.Cells)
            {
                object cellValue = cell.Value2;
                if (cellValue == null) { continue; }
                if (cellValue is double)
                {
                    double num = (double)cellValue;
                    string text = cell.NumberFormat?.ToString();
                    // NaN or infinite doubles are replaced by the text "NAN", so the cell no
                    // longer holds a number.
                    if (double.IsNaN(num) || double.IsInfinity(num))
                    {
                        cell.Value2 = "NAN";
                        continue;
                    }
                    // Percent-formatted cells keep their value; others are rounded half away from
                    // zero, so 2.34567 becomes 2.346 in General format.
                    if (text != null && !text.Contains("%"))
                    {
                        double rounded = Math.Round(num, 3, MidpointRounding.AwayFromZero);
                        string formatted = rounded.ToString("0.###", CultureInfo.InvariantCulture);
                        cell.Value2 = double.Parse(formatted, CultureInfo.InvariantCulture);
                        cell.NumberFormat = "General";
                    }
                }
            }
        }

        internal static string GetLongestComfortableMessage(IEnumerable<AreaObject> collection)
        {
            // A null or empty collection gives null; areas without a check count as length zero,
            // and ties keep the earliest area.
            return collection?
                .Select(area => area.ComfortableCheck?.Message)
                .OrderByDescending(message => message?.Length ?? 0)
                .FirstOrDefault();
        }

        internal static string FlattenLineBreaks(string input)
        {
            // "\r\n" is replaced first so a Windows line break becomes one space rather than two.
            return input.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ").Trim();
        }
    }
}
