// Stand-in for Excel's COM interop assembly (Microsoft.Office.Interop.Excel): worksheets keep
// their cells in memory (values and formats per cell, widths per column, heights per row, merged
// areas); Workbook.SaveAs writes them to .xlsx through EPPlus 4.5.3.3.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range Range { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        Tab Tab { get; }
        Application Application { get; }
    }

    public class Worksheet : _Worksheet
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;
        internal const double DefaultColumnWidth = 8.43;
        internal const double DefaultRowHeight = 15;

        /// <summary>Cells that hold a value or a format, keyed by <see cref="Key"/>.</summary>
        internal readonly Dictionary<long, CellData> CellMap = new Dictionary<long, CellData>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        /// <summary>Merged areas; they never overlap (Range.Merge unmerges what a new merge touches).</summary>
        internal readonly List<Area> Merges = new List<Area>();
        /// <summary>Formats set on the whole sheet (ws.Cells.Font.Name = …); new cells start with them.</summary>
        internal readonly CellData Defaults = new CellData();
        internal readonly Workbook Workbook;
        private string name;

        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            this.name = name;
            Tab = new Tab();
        }

        /// <summary>The tab name; Excel's rules apply (1–31 characters, none of : \ / ? * [ ], unique).</summary>
        public string Name
        {
            get => name;
            set
            {
                string invalid = value == null || value.Length == 0 || value.Length > 31 || value.IndexOfAny(new[] { ':', '\\', '/', '?', '*', '[', ']' }) >= 0
                    || value.StartsWith("'") || value.EndsWith("'") ? "invalid"
                    : Workbook.SheetList.Any(s => s != this && string.Equals(s.name, value, StringComparison.OrdinalIgnoreCase)) ? "already taken" : null;
                if (invalid != null)
                {
                    throw new COMException("The sheet name '" + value + "' is " + invalid + ".", unchecked((int)0x800A03EC));
                }
                name = value;
            }
        }

        public Application Application => Workbook.Application;
        public Tab Tab { get; }
        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);
        /// <summary>ws.Range[cell1, cell2]: the indexer of this whole-sheet range takes corners or addresses.</summary>
        public Range Range => Cells;
        public Range Rows => new Range(this, 1, 1, MaxRows, MaxColumns, Range.Kind.Rows);
        public Range Columns => new Range(this, 1, 1, MaxRows, MaxColumns, Range.Kind.Columns);

        /// <summary>The rectangle from the first to the last cell holding a value or a format (A1 when none).</summary>
        public Range UsedRange
        {
            get
            {
                if (CellMap.Count == 0)
                {
                    return new Range(this, 1, 1, 1, 1);
                }
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (long key in CellMap.Keys)
                {
                    int r = RowOf(key), c = ColumnOf(key);
                    r1 = Math.Min(r1, r); r2 = Math.Max(r2, r);
                    c1 = Math.Min(c1, c); c2 = Math.Max(c2, c);
                }
                return new Range(this, r1, c1, r2, c2);
            }
        }

        internal static long Key(int row, int column) => ((long)row << 15) | (uint)column;
        internal static int RowOf(long key) => (int)(key >> 15);
        internal static int ColumnOf(long key) => (int)(key & 0x7FFF);

        internal CellData Find(int row, int column) => CellMap.TryGetValue(Key(row, column), out CellData cell) ? cell : null;

        internal CellData GetOrAdd(int row, int column)
        {
            long key = Key(row, column);
            if (!CellMap.TryGetValue(key, out CellData cell))
            {
                cell = Defaults.CopyFormat();
                CellMap[key] = cell;
            }
            return cell;
        }

        internal double ColumnWidth(int column) => ColumnWidths.TryGetValue(column, out double w) ? w : DefaultColumnWidth;
        internal double RowHeight(int row) => RowHeights.TryGetValue(row, out double h) ? h : DefaultRowHeight;

        /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
        internal struct Area
        {
            public int R1, C1, R2, C2;

            public Area(int r1, int c1, int r2, int c2)
            {
                R1 = r1; C1 = c1; R2 = r2; C2 = c2;
            }

            public bool Contains(int r, int c) => r >= R1 && r <= R2 && c >= C1 && c <= C2;
            public bool Overlaps(Area o) => R1 <= o.R2 && o.R1 <= R2 && C1 <= o.C2 && o.C1 <= C2;
        }

        /// <summary>One cell: its value (null, double, string or bool) and its formats.</summary>
        internal sealed class CellData
        {
            public object Value;
            public string NumberFormat = "General";
            public int? HAlign, VAlign;
            public bool Wrap;
            public int? Fill;                       // OLE colour (BGR)
            public bool Bold, Underline;
            public double? FontSize;
            public string FontName;
            public int? FontColor;                  // OLE colour (BGR)
            public Edge Top, Bottom, Left, Right;   // null = no border line
            public string LinkAddress, LinkSubAddress;

            public CellData CopyFormat()
            {
                var copy = (CellData)MemberwiseClone();
                copy.Value = null;
                copy.LinkAddress = copy.LinkSubAddress = null;
                return copy;
            }
        }

        internal sealed class Edge
        {
            public XlBorderWeight Weight;
            public int Color;                        // OLE colour (BGR)
        }
    }

    /// <summary>The sheet tab; Color takes an OLE colour number or a System.Drawing.Color.</summary>
    public class Tab
    {
        internal int? OleColor;

        internal Tab()
        {
        }

        public dynamic Color
        {
            get => OleColor.HasValue ? (object)(double)OleColor.Value : false;
            set => OleColor = Range.ToOle((object)value);
        }
    }
}
