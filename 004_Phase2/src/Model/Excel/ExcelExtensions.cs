/*
 * Writes any sequence of objects to a new one-sheet EPPlus workbook at the given path. Row 1 holds
 * the property names of T, and each item then fills one row below it. Every value is stored as
 * text, so numbers and dates are saved as strings.
 */
using OfficeOpenXml;
using System.Collections.Generic;
using System.IO;

namespace Phase2.Model.Excel
{
    public static class ExcelExtensions
    {
        public static void ExportToExcel<T>(this IEnumerable<T> data, string filePath)
        {
            using (var package = new ExcelPackage())
            {
                var ws = package.Workbook.Worksheets.Add("Sheet1");

                // Headers
                int row = 1;
                // One property array drives both the header loop and the data loops, so column i+1
                // always belongs to props[i].
                var props = typeof(T).GetProperties();
                for (int i = 0; i < props.Length; i++)
                {
                    ws.Cells[row, i + 1].Value = props[i].Name;
                }
                row++;

                // Data
                foreach (var item in data)
                {
                    int col = 1;
                    foreach (var prop in props)
                    {
                        // An indexer needs arguments, so calling GetValue on it without any would
                        // throw; its column gets an empty string instead.
                        if (prop.GetIndexParameters().Length == 0)
                        {
                            var val = prop.GetValue(item);
                            // A null value becomes an empty string, so the cell still gets a
                            // value.
                            ws.Cells[row, col].Value = val?.ToString() ?? "";

                        }
                        else
                        {
                            ws.Cells[row, col].Value = "";
                        }
                        col++;
                    }
                    row++;
                }

                FileInfo excelFile = new FileInfo(filePath);
                package.SaveAs(excelFile);
            }
        }
    }
}
