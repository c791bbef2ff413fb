// Stand-in for Excel's COM interop assembly (Microsoft.Office.Interop.Excel): workbooks, their
// sheets and defined names, kept in memory. SaveAs writes a real .xlsx and Workbooks.Open reads
// one, both through EPPlus 4.5.3.3.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using CellData = Microsoft.Office.Interop.Excel.Worksheet.CellData;
using Drawing = System.Drawing;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps a workbook's sheets, active sheet and defined names in memory. Sheets and Names read
    /// and change the workbook's shared sheet list, and AddSheet both inserts a sheet and makes it
    /// active. SaveAs and Close go through Write, which copies each sheet's cells, formats, widths,
    /// heights, merges, tab colour and the defined names into an EPPlus package. Load builds a
    /// workbook back from a file.
    /// </summary>
    public class Workbook
    {
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        internal Worksheet Active;
        private int sheetsCreated;
        private string path;

        internal Workbook(Application application)
        {
            Application = application;
            Sheets = new Sheets(this);
            Names = new Names();
        }

        public Application Application { get; }
        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;
        public dynamic ActiveSheet => Active;
        public Names Names { get; }

        internal Worksheet AddSheet(string name, int position)
        {
            while (name == null || SheetList.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                name = "Sheet" + ++sheetsCreated;
            }
            var sheet = new Worksheet(this, name);
            SheetList.Insert(position, sheet);
            Active = sheet;
            return sheet;
        }

        /// <summary>Writes the workbook as .xlsx (".xlsx" is added to a name without extension). Only Filename is used.</summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            // Excel protects the saved file with Password; this stub writes it unprotected
            // whatever Password holds.
            string target = Path.GetFullPath(Filename.ToString());
            if (Path.GetExtension(target).Length == 0)
            {
                target += ".xlsx";
            }
            Write(target);
            path = target;
        }

        /// <summary>Closes without saving unless SaveChanges is true and the workbook has a file.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // With SaveChanges omitted, Excel asks the user when there are unsaved changes, and
            // with no file name it asks for one; this stub just closes without saving in both
            // cases.
            if (SaveChanges is bool save && save)
            {
                string target = Filename as string ?? path;
                if (target != null) SaveAs(target);
            }
            Application.Workbooks.Remove(this);
        }

        private void Write(string file)
        {
            using (var package = new ExcelPackage())
            {
                foreach (Worksheet sheet in SheetList)
                {
                    ExcelWorksheet xs = package.Workbook.Worksheets.Add(sheet.Name);
                    if (sheet.Tab.OleColor.HasValue) xs.TabColor = FromOle(sheet.Tab.OleColor.Value);
                    foreach (var width in sheet.ColumnWidths) xs.Column(width.Key).Width = width.Value;
                    foreach (var height in sheet.RowHeights) xs.Row(height.Key).Height = height.Value;
                    foreach (var entry in sheet.CellMap)
                    {
                        WriteCell(xs.Cells[Worksheet.RowOf(entry.Key), Worksheet.ColumnOf(entry.Key)], entry.Value);
                    }
                    foreach (Worksheet.Area m in sheet.Merges) xs.Cells[m.R1, m.C1, m.R2, m.C2].Merge = true;
                    xs.View.TabSelected = sheet == Active;
                }
                package.Workbook.View.ActiveTab = Math.Max(0, SheetList.IndexOf(Active));
                foreach (Names.Entry name in Names.List)
                {
                    if (name.Sheet == null)
                    {
                        package.Workbook.Names.AddFormula(name.Key, name.Formula);
                        continue;
                    }
                    ExcelRange target = package.Workbook.Worksheets[name.Sheet.Name].Cells[name.Area.R1, name.Area.C1, name.Area.R2, name.Area.C2];
                    if (name.Scope == null) package.Workbook.Names.Add(name.Key, target);
                    else package.Workbook.Worksheets[name.Scope.Name].Names.Add(name.Key, target);
                }
                package.SaveAs(new FileInfo(file));
            }
        }

        private static void WriteCell(ExcelRange x, CellData cell)
        {
            // NaN and infinities have no place in the file; their displayed text goes instead.
            x.Value = cell.Value is double d && (double.IsNaN(d) || double.IsInfinity(d)) ? "#NUM!" : cell.Value;
            ExcelStyle style = x.Style;
            if (cell.NumberFormat != "General") style.Numberformat.Format = cell.NumberFormat;
            if (cell.HAlign.HasValue)
            {
                // Excel also has justify, fill and distributed alignments; this stub writes every
                // value other than centre, left and right as General.
                style.HorizontalAlignment = cell.HAlign == (int)XlHAlign.xlHAlignCenter ? ExcelHorizontalAlignment.Center
                    : cell.HAlign == (int)XlHAlign.xlHAlignLeft ? ExcelHorizontalAlignment.Left
                    : cell.HAlign == (int)XlHAlign.xlHAlignRight ? ExcelHorizontalAlignment.Right : ExcelHorizontalAlignment.General;
            }
            if (cell.VAlign.HasValue)
            {
                style.VerticalAlignment = cell.VAlign == (int)XlVAlign.xlVAlignCenter ? ExcelVerticalAlignment.Center
                    : cell.VAlign == (int)XlVAlign.xlVAlignTop ? ExcelVerticalAlignment.Top : ExcelVerticalAlignment.Bottom;
            }
            if (cell.Wrap) style.WrapText = true;
            if (cell.Fill.HasValue)
            {
                style.Fill.PatternType = ExcelFillStyle.Solid;
                style.Fill.BackgroundColor.SetColor(FromOle(cell.Fill.Value));
            }
            if (cell.Bold) style.Font.Bold = true;
            if (cell.Underline) style.Font.UnderLine = true;
            if (cell.FontSize.HasValue) style.Font.Size = (float)cell.FontSize.Value;
            if (cell.FontName != null) style.Font.Name = cell.FontName;
            if (cell.FontColor.HasValue) style.Font.Color.SetColor(FromOle(cell.FontColor.Value));
            WriteEdge(style.Border.Top, cell.Top);
            WriteEdge(style.Border.Bottom, cell.Bottom);
            WriteEdge(style.Border.Left, cell.Left);
            WriteEdge(style.Border.Right, cell.Right);
            if (cell.LinkSubAddress != null) x.Hyperlink = new ExcelHyperLink(cell.LinkSubAddress, Convert.ToString(cell.Value));
            else if (cell.LinkAddress != null) x.Hyperlink = new Uri(cell.LinkAddress, UriKind.RelativeOrAbsolute);
        }

        private static void WriteEdge(ExcelBorderItem item, Worksheet.Edge edge)
        {
            if (edge == null) return;
            item.Style = edge.Weight == XlBorderWeight.xlMedium ? ExcelBorderStyle.Medium
                : edge.Weight == XlBorderWeight.xlThick ? ExcelBorderStyle.Thick
                : edge.Weight == XlBorderWeight.xlHairline ? ExcelBorderStyle.Hair : ExcelBorderStyle.Thin;
            item.Color.SetColor(FromOle(edge.Color));
        }

        private static Drawing.Color FromOle(int ole) => Drawing.Color.FromArgb(ole & 0xFF, (ole >> 8) & 0xFF, (ole >> 16) & 0xFF);

        /// <summary>Reads sheets (cell values, number formats, merged areas) and defined names from an .xlsx file.</summary>
        internal static Workbook Load(Application application, string file)
        {
            var workbook = new Workbook(application) { path = file };
            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                foreach (ExcelWorksheet xs in package.Workbook.Worksheets)
                {
                    Worksheet sheet = workbook.AddSheet(xs.Name, workbook.SheetList.Count);
                    if (xs.Dimension == null) continue;
                    foreach (ExcelRangeBase x in xs.Cells[xs.Dimension.Address])
                    {
                        object value = x.Value;
                        if (value == null) continue;
                        CellData cell = sheet.GetOrAdd(x.Start.Row, x.Start.Column);
                        cell.Value = value is string || value is bool || value is double ? value
                            : value is DateTime date ? date.ToOADate()
                            : value is IConvertible && !(value is char) ? Convert.ToDouble(value) : (object)value.ToString();
                        string format = x.Style.Numberformat.Format;
                        if (!string.IsNullOrEmpty(format)) cell.NumberFormat = format;
                    }
                    foreach (string address in xs.MergedCells.Where(a => a != null))
                    {
                        var a = new ExcelAddress(address);
                        sheet.Merges.Add(new Worksheet.Area(a.Start.Row, a.Start.Column, a.End.Row, a.End.Column));
                    }
                }
                int active = package.Workbook.View.ActiveTab;
                workbook.Active = workbook.SheetList.Count == 0 ? null : workbook.SheetList[Math.Min(Math.Max(active, 0), workbook.SheetList.Count - 1)];
                foreach (ExcelNamedRange name in package.Workbook.Names) workbook.Names.Load(workbook, name, null);
                foreach (ExcelWorksheet xs in package.Workbook.Worksheets)
                {
                    foreach (ExcelNamedRange name in xs.Names) workbook.Names.Load(workbook, name, workbook.SheetList.First(s => s.Name == xs.Name));
                }
            }
            return workbook;
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => workbook.SheetList.Count;

        /// <summary>sheets[1] or sheets["Name"].</summary>
        public dynamic this[object Index]
        {
            get
            {
                Worksheet sheet = Index is string name
                    ? workbook.SheetList.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index) is int i && i >= 1 && i <= Count ? workbook.SheetList[i - 1] : null;
                return sheet ?? throw Range.ComError("Invalid sheet index '" + Index + "'");
            }
        }

        /// <summary>A new sheet "SheetN", inserted before the active sheet (or Before / after After) and made active.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Count and Type are ignored, so exactly one worksheet is added, whereas Excel adds
            // Count sheets.
            int position = Before is Worksheet before ? workbook.SheetList.IndexOf(before)
                : After is Worksheet after ? workbook.SheetList.IndexOf(after) + 1
                : Math.Max(0, workbook.SheetList.IndexOf(workbook.Active));
            return workbook.AddSheet(null, position);
        }

        public IEnumerator GetEnumerator() => workbook.SheetList.ToList().GetEnumerator();
    }

    /// <summary>A defined name: the name as Excel lists it ("Sheet1!Data" for a sheet-level name) and what it refers to.</summary>
    public interface Name
    {
        string Name { get; }
        Range RefersToRange { get; }
    }

    public class Names : IEnumerable
    {
        internal readonly List<Entry> List = new List<Entry>();

        internal Names()
        {
        }

        public int Count => List.Count;

        /// <summary>Defines (or redefines) a workbook-level name for a range.</summary>
        public Name Add(object Name, object RefersTo)
        {
            string key = Name.ToString();
            // Excel also accepts RefersTo as a formula string such as "=Sheet1!$A$1"; this stub
            // throws for anything but a Range.
            if (!(RefersTo is Range range))
            {
                throw Range.ComError("Names.Add takes a Range here");
            }
            List.RemoveAll(e => e.Scope == null && string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
            var entry = new Entry { Key = key, Sheet = range.Sheet, Area = new Worksheet.Area(range.R1, range.C1, range.R2, range.C2) };
            List.Add(entry);
            return entry;
        }

        internal void Load(Workbook workbook, ExcelNamedRange name, Worksheet scope)
        {
            Worksheet sheet = name.Worksheet == null ? null : workbook.SheetList.FirstOrDefault(s => s.Name == name.Worksheet.Name);
            List.Add(sheet == null
                ? new Entry { Key = name.Name, Scope = scope, Formula = name.Address }
                : new Entry { Key = name.Name, Scope = scope, Sheet = sheet, Area = new Worksheet.Area(name.Start.Row, name.Start.Column, name.End.Row, name.End.Column) });
        }

        public IEnumerator GetEnumerator() => List.Cast<Name>().ToList().GetEnumerator();

        internal sealed class Entry : Name
        {
            public string Key;
            public Worksheet Scope;          // null for a workbook-level name
            public Worksheet Sheet;          // null when the name is a formula, not a range
            public Worksheet.Area Area;
            public string Formula;

            public string Name => Scope == null ? Key : Quote(Scope.Name) + "!" + Key;

            public Range RefersToRange => Sheet == null ? null : new Range(Sheet, Area.R1, Area.C1, Area.R2, Area.C2);

            private static string Quote(string sheet) => sheet.All(char.IsLetterOrDigit) ? sheet : "'" + sheet.Replace("'", "''") + "'";
        }
    }
}
