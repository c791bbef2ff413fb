/*
 * Picks, from the area objects whose comfortable check belongs to one sheet, the longest check
 * message.
 */
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Report;
using System.Collections.Generic;
using System.Linq;

namespace Phase2.Model.Excel.WorkSheets
{
    /// <summary>
    /// Summarizes the tables.
    /// </summary>
    public partial class SummarizeTables
    {
        public static List<string> SheetNoncomformityNames { get; set; } = new List<string>();
        internal static string GetLongestComfortableMessage(IEnumerable<AreaObject> collection, string sheetName)
        {
            // Null messages sort as length 0; equal lengths keep their input order; returns null
            // when nothing matches.
            return collection.Where(w=> w.ComfortableCheck?.SheetName == sheetName).Select(s=> s.ComfortableCheck?.Message).OrderByDescending(@or=> @or?.Length ?? 0).FirstOrDefault();
        }
    }
}
