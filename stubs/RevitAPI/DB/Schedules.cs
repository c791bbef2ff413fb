// Stand-in for Revit's API (not Revit itself): schedule views and the text cells of their sections.
// A section's cells are kept in the view's model-file field named after the section ("header":
// rows of cell texts), so a saved model shows them.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public enum SectionType { Header }

    public class ViewSchedule : View
    {
        /// <summary>A new schedule; an invalid category id makes a multi-category schedule.</summary>
        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId)
        {
            return document.AddElement(new ViewSchedule());
        }

        public TableData GetTableData() => new TableData(this);
    }

    public class TableData
    {
        private readonly ViewSchedule _schedule;
        internal TableData(ViewSchedule schedule) { _schedule = schedule; }

        /// <summary>A section starts as one empty cell, as a schedule's title does.</summary>
        public TableSectionData GetSectionData(SectionType sectionType)
        {
            var key = sectionType.ToString().ToLowerInvariant();
            if (!(_schedule.Data[key] is JArray)) _schedule.Data[key] = new JArray { new JArray("") };
            return new TableSectionData(_schedule, key);
        }
    }

    public class TableSectionData
    {
        private readonly ViewSchedule _schedule;
        private readonly string _key;
        internal TableSectionData(ViewSchedule schedule, string key) { _schedule = schedule; _key = key; }

        private JArray Rows => (JArray)_schedule.Data[_key];
        public int NumberOfRows => Rows.Count;
        public int NumberOfColumns => Rows.Count == 0 ? 0 : ((JArray)Rows[0]).Count;

        public void InsertRow(int index) => Change(rows => rows.Insert(index, new JArray(Enumerable.Repeat("", NumberOfColumns))));
        public void RemoveRow(int index) => Change(rows => rows.RemoveAt(index));
        public void InsertColumn(int index) => Change(rows => { foreach (JArray row in rows) row.Insert(index, ""); });
        public void RemoveColumn(int index) => Change(rows => { foreach (JArray row in rows) row.RemoveAt(index); });
        public void SetCellText(int row, int column, string text) => Change(rows => rows[row][column] = text ?? "");

        /// <summary>Changes the cells inside the open transaction, so RollBack restores them.</summary>
        private void Change(System.Action<JArray> change)
        {
            var old = Rows.DeepClone();
            _schedule.Document.RecordChange(() => _schedule.Data[_key] = old);
            change(Rows);
        }
    }
}
