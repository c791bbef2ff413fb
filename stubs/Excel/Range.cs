// Stand-in for Excel's COM interop assembly (Microsoft.Office.Interop.Excel): Range over the
// in-memory cells of a Worksheet (Interior, Font and Hyperlinks are in Formats.cs). The .xlsx
// side (EPPlus 4.5.3.3) is in Workbook.cs.
//
// Range derives from DynamicObject only for End: the callers write both x.End(dir) and x.End[dir]
// on dynamic values; Mono's binder refuses to invoke a property, so End is no member at all and is
// answered by TryInvokeMember (call) and TryGetMember (indexer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using CellData = Microsoft.Office.Interop.Excel.Worksheet.CellData;

namespace Microsoft.Office.Interop.Excel
{
    public class Range : DynamicObject, IEnumerable
    {
        internal enum Kind { Cells, Rows, Columns }

        /// <summary>Setters on ranges larger than this touch only the cells that exist (whole rows, columns, sheet).</summary>
        private const long LargeArea = 1000000;

        internal readonly Worksheet Sheet;
        internal readonly int R1, C1, R2, C2;
        private readonly Kind kind;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, Kind kind = Kind.Cells)
        {
            Sheet = sheet;
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
            this.kind = kind;
            if (R1 < 1 || C1 < 1 || R2 > Worksheet.MaxRows || C2 > Worksheet.MaxColumns)
            {
                throw ComError("Cell reference out of range (rows " + R1 + "-" + R2 + ", columns " + C1 + "-" + C2 + ")");
            }
        }

        private long AreaSize => (long)(R2 - R1 + 1) * (C2 - C1 + 1);
        private bool IsWholeSheet => R1 == 1 && C1 == 1 && R2 == Worksheet.MaxRows && C2 == Worksheet.MaxColumns;
        private CellData TopLeft => Sheet.Find(R1, C1) ?? Sheet.Defaults;

        // ---- addressing ----

        /// <summary>
        /// cells[row, column]: 1-based and relative to this range's top-left cell (indices may be
        /// doubles); ws.Range[cell1, cell2]: the rectangle spanning two ranges or A1 addresses.
        /// Setting writes the value.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get => Resolve(RowIndex, ColumnIndex);
            set => Resolve(RowIndex, ColumnIndex).Value = (object)value;
        }

        private Range Resolve(object a, object b)
        {
            if (a is Range || a is string)
            {
                Range first = a as Range ?? Parse((string)a);
                Range second = b == null || b is System.Reflection.Missing ? first : b as Range ?? Parse(b.ToString());
                return new Range(Sheet, Math.Min(first.R1, second.R1), Math.Min(first.C1, second.C1), Math.Max(first.R2, second.R2), Math.Max(first.C2, second.C2));
            }
            int row = R1 + Index(a) - 1;
            int column = C1 + (b is string letters && Regex.IsMatch(letters, "^[A-Za-z]{1,3}$") ? ColumnNumber(letters) : Index(b)) - 1;
            return new Range(Sheet, row, column, row, column);
        }

        private static int Index(object value)
        {
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                throw ComError("Invalid cell index '" + value + "'");
            }
        }

        private Range Parse(string address)
        {
            Match m = Regex.Match(address.Replace("$", ""), @"^([A-Za-z]{1,3})(\d+)(?::([A-Za-z]{1,3})(\d+))?$");
            if (!m.Success)
            {
                throw ComError("Invalid address '" + address + "'");
            }
            int r1 = int.Parse(m.Groups[2].Value), c1 = ColumnNumber(m.Groups[1].Value);
            return m.Groups[3].Success
                ? new Range(Sheet, r1, c1, int.Parse(m.Groups[4].Value), ColumnNumber(m.Groups[3].Value))
                : new Range(Sheet, r1, c1, r1, c1);
        }

        private static int ColumnNumber(string letters) => letters.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);

        internal static string ColumnLetters(int column)
        {
            string s = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                s = (char)('A' + (column - 1) % 26) + s;
            }
            return s;
        }

        public Range Cells => new Range(Sheet, R1, C1, R2, C2, Kind.Cells);
        public Range Rows => new Range(Sheet, R1, C1, R2, C2, Kind.Rows);
        public Range Columns => new Range(Sheet, R1, C1, R2, C2, Kind.Columns);
        public int Row => R1;
        public int Column => C1;

        /// <summary>Cells, or rows / columns for a range taken through Rows / Columns (ws.Rows.Count = 1048576).</summary>
        public int Count => kind == Kind.Rows ? R2 - R1 + 1 : kind == Kind.Columns ? C2 - C1 + 1 : checked((int)AreaSize);

        public IEnumerator GetEnumerator()
        {
            if (kind == Kind.Rows)
            {
                for (int r = R1; r <= R2; r++) yield return new Range(Sheet, r, C1, r, C2);
            }
            else if (kind == Kind.Columns)
            {
                for (int c = C1; c <= C2; c++) yield return new Range(Sheet, R1, c, R2, c);
            }
            else if (AreaSize > LargeArea)
            {
                foreach (long key in Existing().OrderBy(k => k)) yield return new Range(Sheet, Worksheet.RowOf(key), Worksheet.ColumnOf(key), Worksheet.RowOf(key), Worksheet.ColumnOf(key));
            }
            else
            {
                for (int r = R1; r <= R2; r++)
                    for (int c = C1; c <= C2; c++)
                        yield return new Range(Sheet, r, c, r, c);
            }
        }

        /// <summary>Keys of the existing cells inside this range.</summary>
        private List<long> Existing() => Sheet.CellMap.Keys.Where(k => Contains(Worksheet.RowOf(k), Worksheet.ColumnOf(k))).ToList();

        private bool Contains(int r, int c) => r >= R1 && r <= R2 && c >= C1 && c <= C2;

        /// <summary>Applies a setter to every cell of the range (see <see cref="LargeArea"/>).</summary>
        internal void Each(Action<CellData> set)
        {
            if (AreaSize > LargeArea)
            {
                foreach (long key in Existing()) set(Sheet.CellMap[key]);
                if (IsWholeSheet) set(Sheet.Defaults);
                return;
            }
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++)
                    set(Sheet.GetOrAdd(r, c));
        }

        // ---- values ----

        /// <summary>
        /// One cell: null, double, string or bool. Several cells: a 1-based object[,]. Setting a
        /// range writes the value into every cell (Excel's rules: see <see cref="Store"/>).
        /// </summary>
        public dynamic Value
        {
            get
            {
                if (R1 == R2 && C1 == C2) return Sheet.Find(R1, C1)?.Value;
                if (AreaSize > LargeArea) throw ComError("Range too large to read");
                var values = Array.CreateInstance(typeof(object), new[] { R2 - R1 + 1, C2 - C1 + 1 }, new[] { 1, 1 });
                for (int r = R1; r <= R2; r++)
                    for (int c = C1; c <= C2; c++)
                        values.SetValue(Sheet.Find(r, c)?.Value, r - R1 + 1, c - C1 + 1);
                return values;
            }
            set
            {
                object v = value is Range other ? (object)other.Value : value;
                if (v is Array array && array.Rank == 2)
                {
                    // A 2-D array fills the range cell by cell from its first element.
                    for (int i = 0; i < array.GetLength(0) && R1 + i <= R2; i++)
                        for (int j = 0; j < array.GetLength(1) && C1 + j <= C2; j++)
                            Store(Sheet.GetOrAdd(R1 + i, C1 + j), array.GetValue(array.GetLowerBound(0) + i, array.GetLowerBound(1) + j));
                    return;
                }
                Each(cell => Store(cell, v));
            }
        }

        public dynamic Value2
        {
            get => Value;
            set => Value = (object)value;
        }

        /// <summary>The top-left cell as displayed under its NumberFormat (never "####").</summary>
        public dynamic Text => Display(TopLeft.Value, TopLeft.NumberFormat);

        public dynamic NumberFormat
        {
            get => TopLeft.NumberFormat;
            set { string format = value?.ToString() ?? "General"; Each(cell => cell.NumberFormat = format); }
        }

        /// <summary>
        /// Excel's reading of a typed value: numbers become double, numeric text becomes a number
        /// ("50%" → 0.5 shown as 50%), TRUE/FALSE become logical values, a leading apostrophe keeps
        /// the rest as text, null, DBNull and "" empty the cell, other objects go in as their text.
        /// </summary>
        private static void Store(CellData cell, object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    cell.Value = null;
                    return;
                case bool b:
                    cell.Value = b;
                    return;
                case DateTime d:
                    cell.Value = d.ToOADate();
                    if (cell.NumberFormat == "General") cell.NumberFormat = "m/d/yyyy";
                    return;
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _:
                case long _: case ulong _: case float _: case double _: case decimal _:
                    cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    return;
            }
            string text = value as string ?? value.ToString();
            if (text.Length == 0)
            {
                cell.Value = null;
            }
            else if (text[0] == '\'')
            {
                cell.Value = text.Substring(1);
            }
            else if (cell.NumberFormat == "@")
            {
                cell.Value = text;
            }
            else if (ParseNumber(text, out double number, out int percentDecimals))
            {
                cell.Value = number;
                if (percentDecimals >= 0 && cell.NumberFormat == "General")
                {
                    cell.NumberFormat = percentDecimals == 0 ? "0%" : "0.00%";
                }
            }
            else if (string.Equals(text.Trim(), "TRUE", StringComparison.OrdinalIgnoreCase) || string.Equals(text.Trim(), "FALSE", StringComparison.OrdinalIgnoreCase))
            {
                cell.Value = string.Equals(text.Trim(), "TRUE", StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                cell.Value = text;
            }
        }

        private static readonly Regex NumberText = new Regex(@"^\s*([+-]?(?:\d{1,3}(?:,\d{3})+|\d+)?(?:\.(\d*))?(?:[eE][+-]?\d+)?)\s*(%?)\s*$");

        /// <summary>Numeric text as Excel takes it ("1,234.5", "1e3", "50%"); percentDecimals is -1 without %.</summary>
        internal static bool ParseNumber(string text, out double number, out int percentDecimals)
        {
            number = 0;
            percentDecimals = -1;
            Match m = NumberText.Match(text);
            if (!m.Success || !m.Groups[1].Value.Any(char.IsDigit)
                || !double.TryParse(m.Groups[1].Value.Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            if (m.Groups[3].Value == "%")
            {
                number /= 100;
                percentDecimals = m.Groups[2].Value.Length;
            }
            return true;
        }

        /// <summary>What Excel shows for a value under General, "0.000", "0.000%" and similar formats.</summary>
        private static string Display(object value, string format)
        {
            switch (value)
            {
                case null: return "";
                case string s: return s;
                case bool b: return b ? "TRUE" : "FALSE";
            }
            double v = (double)value;
            if (double.IsNaN(v) || double.IsInfinity(v)) return "#NUM!";
            if (format == "m/d/yyyy") return DateTime.FromOADate(v).ToString("M/d/yyyy", CultureInfo.InvariantCulture);
            if (format != null && format != "General" && Regex.IsMatch(format, @"^[0#,.%]+$"))
            {
                return v.ToString(format, CultureInfo.InvariantCulture);
            }
            return General(v);
        }

        /// <summary>General: at most 11 characters, rounded to fit; scientific for very large or small numbers.</summary>
        private static string General(double v)
        {
            double a = Math.Abs(v);
            if (a == 0) return "0";
            if (a >= 1e11 || a < 1e-9) return v.ToString("0.#####E+00", CultureInfo.InvariantCulture);
            for (int decimals = 10; decimals > 0; decimals--)
            {
                string s = Math.Round(v, decimals, MidpointRounding.AwayFromZero).ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture);
                if (s.Length <= 11) return s;
            }
            return Math.Round(v, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);
        }

        internal double SumOfNumbers()
        {
            IEnumerable<CellData> cells = AreaSize > LargeArea
                ? Existing().Select(k => Sheet.CellMap[k])
                : Enumerable.Range(R1, R2 - R1 + 1).SelectMany(r => Enumerable.Range(C1, C2 - C1 + 1).Select(c => Sheet.Find(r, c)));
            return cells.Where(cell => cell?.Value is double).Sum(cell => (double)cell.Value);
        }

        // ---- formats ----

        public Interior Interior => new Interior(this);
        public Font Font => new Font(this);
        public Hyperlinks Hyperlinks => new Hyperlinks(this);

        public dynamic HorizontalAlignment
        {
            get => TopLeft.HAlign.HasValue ? (object)(XlHAlign)TopLeft.HAlign.Value : 1;
            set { int align = Convert.ToInt32((object)value); Each(cell => cell.HAlign = align); }
        }

        public dynamic VerticalAlignment
        {
            get => TopLeft.VAlign.HasValue ? (object)(XlVAlign)TopLeft.VAlign.Value : XlVAlign.xlVAlignBottom;
            set { int align = Convert.ToInt32((object)value); Each(cell => cell.VAlign = align); }
        }

        public dynamic WrapText
        {
            get => TopLeft.Wrap;
            set { bool wrap = Convert.ToBoolean((object)value); Each(cell => cell.Wrap = wrap); }
        }

        /// <summary>Width of the columns (characters; default 8.43); setting it through any cell sets the whole column.</summary>
        public dynamic ColumnWidth
        {
            get
            {
                double first = Sheet.ColumnWidth(C1);
                return Enumerable.Range(C1, C2 - C1 + 1).All(c => Sheet.ColumnWidth(c) == first) ? (object)first : null;
            }
            set
            {
                double width = Convert.ToDouble((object)value, CultureInfo.InvariantCulture);
                if (width < 0 || width > 255) throw ComError("Unable to set the ColumnWidth property of the Range class");
                for (int c = C1; c <= C2; c++) Sheet.ColumnWidths[c] = width;
            }
        }

        /// <summary>Height of the rows (points; default 15); setting it through any cell sets the whole row.</summary>
        public dynamic RowHeight
        {
            get
            {
                double first = Sheet.RowHeight(R1);
                return Enumerable.Range(R1, R2 - R1 + 1).All(r => Sheet.RowHeight(r) == first) ? (object)first : null;
            }
            set
            {
                double height = Convert.ToDouble((object)value, CultureInfo.InvariantCulture);
                if (height < 0 || height > 409.5) throw ComError("Unable to set the RowHeight property of the Range class");
                for (int r = R1; r <= R2; r++) Sheet.RowHeights[r] = height;
            }
        }

        /// <summary>
        /// Merges the range (or each of its rows with Across = true). Only the top-left value is
        /// kept; merged areas the range touches are unmerged first, as EPPlus refuses overlaps.
        /// </summary>
        public void Merge(object Across = null)
        {
            if (Across is bool across && across)
            {
                for (int r = R1; r <= R2; r++) new Range(Sheet, r, C1, r, C2).Merge();
                return;
            }
            if (R1 == R2 && C1 == C2) return;
            var area = new Worksheet.Area(R1, C1, R2, C2);
            Sheet.Merges.RemoveAll(m => m.Overlaps(area));
            foreach (long key in Existing())
            {
                if (key != Worksheet.Key(R1, C1)) Sheet.CellMap[key].Value = null;
            }
            Sheet.Merges.Add(area);
        }

        /// <summary>Draws the outline of the range (not the inner lines); black unless Color is given.</summary>
        public dynamic BorderAround(object LineStyle = null, XlBorderWeight Weight = XlBorderWeight.xlThin, XlColorIndex ColorIndex = XlColorIndex.xlColorIndexAutomatic, object Color = null, object ThemeColor = null)
        {
            if (LineStyle != null && !(LineStyle is System.Reflection.Missing) && Convert.ToInt32(LineStyle) == -4142)
            {
                return true;   // xlLineStyleNone: no line
            }
            int color = Color == null || Color is System.Reflection.Missing ? 0 : ToOle(Color);
            for (int c = C1; c <= C2; c++)
            {
                Sheet.GetOrAdd(R1, c).Top = new Worksheet.Edge { Weight = Weight, Color = color };
                Sheet.GetOrAdd(R2, c).Bottom = new Worksheet.Edge { Weight = Weight, Color = color };
            }
            for (int r = R1; r <= R2; r++)
            {
                Sheet.GetOrAdd(r, C1).Left = new Worksheet.Edge { Weight = Weight, Color = color };
                Sheet.GetOrAdd(r, C2).Right = new Worksheet.Edge { Weight = Weight, Color = color };
            }
            return true;
        }

        /// <summary>
        /// Columns: width to the longest line shown in each column; rows: height to the most lines
        /// in each row. An estimate from character counts and font size (no font metrics here);
        /// merged cells are left out, as Excel does.
        /// </summary>
        public dynamic AutoFit()
        {
            if (kind == Kind.Cells) throw ComError("AutoFit method of Range class failed");
            var cells = Existing()
                .Select(k => (Row: Worksheet.RowOf(k), Column: Worksheet.ColumnOf(k), Cell: Sheet.CellMap[k]))
                .Where(x => x.Cell.Value != null && !Sheet.Merges.Any(m => m.Contains(x.Row, x.Column)));
            if (kind == Kind.Columns)
            {
                foreach (var column in cells.GroupBy(x => x.Column))
                {
                    double width = column.Max(x => Display(x.Cell.Value, x.Cell.NumberFormat).Split('\n').Max(line => line.TrimEnd('\r').Length)
                                                   * (x.Cell.FontSize ?? 11) / 11 * (x.Cell.Bold ? 1.1 : 1) + 0.7);
                    Sheet.ColumnWidths[column.Key] = Math.Min(255, Math.Round(width, 2));
                }
            }
            else
            {
                foreach (var row in cells.GroupBy(x => x.Row))
                {
                    double height = row.Max(x => Lines(x.Cell, Sheet.ColumnWidth(x.Column)) * Worksheet.DefaultRowHeight * (x.Cell.FontSize ?? 11) / 11);
                    Sheet.RowHeights[row.Key] = Math.Min(409.5, height);
                }
            }
            return true;
        }

        private static int Lines(CellData cell, double columnWidth)
        {
            if (!cell.Wrap) return 1;
            double charsPerLine = Math.Max(1, columnWidth * 11 / (cell.FontSize ?? 11));
            return Display(cell.Value, cell.NumberFormat).Split('\n')
                .Sum(line => Math.Max(1, (int)Math.Ceiling(line.TrimEnd('\r').Length / charsPerLine)));
        }

        // ---- End ----

        /// <summary>Excel's End: along a filled run to its last cell, or else to the next filled cell or the sheet edge.</summary>
        internal Range EndOf(XlDirection direction)
        {
            bool vertical = direction == XlDirection.xlUp || direction == XlDirection.xlDown;
            int step = direction == XlDirection.xlUp || direction == XlDirection.xlToLeft ? -1 : 1;
            int limit = step < 0 ? 1 : vertical ? Worksheet.MaxRows : Worksheet.MaxColumns;
            var filled = new HashSet<int>(Sheet.CellMap
                .Where(e => e.Value.Value != null && (vertical ? Worksheet.ColumnOf(e.Key) == C1 : Worksheet.RowOf(e.Key) == R1))
                .Select(e => vertical ? Worksheet.RowOf(e.Key) : Worksheet.ColumnOf(e.Key)));
            int pos = vertical ? R1 : C1;
            if (pos != limit)
            {
                if (filled.Contains(pos) && filled.Contains(pos + step))
                {
                    while (pos != limit && filled.Contains(pos + step)) pos += step;
                }
                else
                {
                    var ahead = filled.Where(p => step < 0 ? p < pos : p > pos).ToList();
                    pos = ahead.Count == 0 ? limit : step < 0 ? ahead.Max() : ahead.Min();
                }
            }
            return vertical ? new Range(Sheet, pos, C1, pos, C1) : new Range(Sheet, R1, pos, R1, pos);
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            if (binder.Name == "End" && args.Length == 1)
            {
                result = EndOf((XlDirection)Convert.ToInt32(args[0]));
                return true;
            }
            return base.TryInvokeMember(binder, args, out result);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (binder.Name == "End")
            {
                result = new EndIndexer(this);
                return true;
            }
            return base.TryGetMember(binder, out result);
        }

        /// <summary>x.End[direction].</summary>
        private sealed class EndIndexer : DynamicObject
        {
            private readonly Range range;

            public EndIndexer(Range range)
            {
                this.range = range;
            }

            public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
            {
                result = range.EndOf((XlDirection)Convert.ToInt32(indexes[0]));
                return indexes.Length == 1;
            }
        }

        // ---- helpers ----

        /// <summary>An OLE colour (BGR number, as ColorTranslator.ToOle gives) from a number or a System.Drawing.Color.</summary>
        internal static int ToOle(object color)
        {
            if (color is System.Drawing.Color c)
            {
                return c.R | (c.G << 8) | (c.B << 16);
            }
            return Convert.ToInt32(color, CultureInfo.InvariantCulture);
        }

        internal static COMException ComError(string message) => new COMException(message, unchecked((int)0x800A03EC));

        /// <summary>The absolute A1 address, e.g. $B$2:$E$7.</summary>
        internal string Address => "$" + ColumnLetters(C1) + "$" + R1 + (AreaSize > 1 ? ":$" + ColumnLetters(C2) + "$" + R2 : "");
    }
}
