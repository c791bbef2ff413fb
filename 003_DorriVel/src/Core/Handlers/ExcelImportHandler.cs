using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Excel = Microsoft.Office.Interop.Excel;

namespace DorriVel.Core.Handlers
{
    /// <summary>
    /// Smart Import in Revit's API context: each selected named table of the workbook is written,
    /// cell by cell as its text, into the header section of the schedule of the same name.
    /// The window (WindowTableInport) sets the request and raises the event.
    /// </summary>
    public class ExcelImportHandler : IExternalEventHandler
    {
        /// <summary>The workbook chosen in the window.</summary>
        public static string FilePath { get; set; }

        /// <summary>The named tables selected in the window.</summary>
        public static List<string> TableNames { get; set; } = new List<string>();

        /// <summary>
        /// The names of the document's schedules, as the window loads them when it opens; a schedule
        /// created by an import joins them, so the next import of that table replaces its rows.
        /// </summary>
        public static List<string> ScheduleNames { get; set; } = new List<string>();

        public void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            Excel.Application excelApp = new Excel.Application();
            Excel.Workbook wb = excelApp.Workbooks.Open(FilePath);
            int imported = 0;
            try
            {
                using (Transaction tx = new Transaction(doc, "Smart Import"))
                {
                    tx.Start();
                    foreach (Excel.Name name in wb.Names)
                    {
                        if (!TableNames.Contains(name.Name))
                            continue;
                        // A schedule the document has under the table's name gets its rows replaced;
                        // otherwise a multi-category schedule of that name is created.
                        ViewSchedule schedule = ScheduleNames.Contains(name.Name)
                            ? new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>().FirstOrDefault(v => v.Name == name.Name)
                            : null;
                        if (schedule == null)
                        {
                            schedule = ViewSchedule.CreateSchedule(doc, ElementId.InvalidElementId);
                            schedule.Name = name.Name;
                            ScheduleNames.Add(name.Name);
                        }
                        WriteTable(name.RefersToRange, schedule.GetTableData().GetSectionData(SectionType.Header));
                        imported++;
                    }
                    tx.Commit();
                }
            }
            finally
            {
                wb.Close(false);
                excelApp.Quit();
            }
            TaskDialog.Show("Smart Import", imported + " table(s) imported.");
        }

        /// <summary>Sizes the section to the table, then sets every cell to the table cell's text.</summary>
        private static void WriteTable(Excel.Range table, TableSectionData section)
        {
            int rows = table.Rows.Count, columns = table.Columns.Count;
            while (section.NumberOfRows < rows) section.InsertRow(section.NumberOfRows);
            while (section.NumberOfRows > rows) section.RemoveRow(section.NumberOfRows - 1);
            while (section.NumberOfColumns < columns) section.InsertColumn(section.NumberOfColumns);
            while (section.NumberOfColumns > columns) section.RemoveColumn(section.NumberOfColumns - 1);
            for (int r = 1; r <= rows; r++)
                for (int c = 1; c <= columns; c++)
                    section.SetCellText(r - 1, c - 1, (string)table.Cells[r, c].Text);
        }

        public string GetName() => "Smart Import";
    }
}
