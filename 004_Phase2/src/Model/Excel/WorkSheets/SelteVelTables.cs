/*
 * Declares a static method that takes sheet data, a worksheet, a start row and column, grouped
 * area objects and a title; its body is empty, so calling it leaves the worksheet untouched.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Linq;
using Phase2.Model.Report;


namespace Phase2.Model.Excel.WorkSheets
{
    class SelteVelTables
    {
        public static void Item1data1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName)
        {
        }
    }
}
