// Stand-in for Excel's COM interop assembly (Microsoft.Office.Interop.Excel): the format objects
// of a Range (fill, font, hyperlinks), set on the in-memory cells; Workbook.SaveAs writes them to
// .xlsx through EPPlus 4.5.3.3.
using System;
using System.Globalization;
using CellData = Microsoft.Office.Interop.Excel.Worksheet.CellData;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The fill of a range; Color is an OLE colour number (ColorTranslator.ToOle).</summary>
    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public dynamic Color
        {
            get => (double)((range.Sheet.Find(range.R1, range.C1) ?? range.Sheet.Defaults).Fill ?? 16777215);
            set { int color = Range.ToOle((object)value); range.Each(cell => cell.Fill = color); }
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        private CellData First => range.Sheet.Find(range.R1, range.C1) ?? range.Sheet.Defaults;

        public dynamic Bold
        {
            get => First.Bold;
            set { bool bold = Convert.ToBoolean((object)value); range.Each(cell => cell.Bold = bold); }
        }

        public dynamic Size
        {
            get => First.FontSize ?? 11.0;
            set { double size = Convert.ToDouble((object)value, CultureInfo.InvariantCulture); range.Each(cell => cell.FontSize = size); }
        }

        public dynamic Name
        {
            get => First.FontName ?? "Calibri";
            set { string name = value?.ToString(); range.Each(cell => cell.FontName = name); }
        }

        /// <summary>true or an XlUnderlineStyle number (xlUnderlineStyleNone = -4142 turns it off).</summary>
        public dynamic Underline
        {
            get => First.Underline;
            set { object v = value; bool on = v is bool b ? b : Convert.ToInt32(v) != -4142; range.Each(cell => cell.Underline = on); }
        }

        public dynamic Color
        {
            get => (double)(First.FontColor ?? 0);
            set { int color = Range.ToOle((object)value); range.Each(cell => cell.FontColor = color); }
        }
    }

    public class Hyperlinks
    {
        private readonly Range range;

        internal Hyperlinks(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// Links the anchor's top-left cell to Address (a file or URL) or SubAddress (a place in the
        /// workbook, e.g. "'Sheet'!A1") and shows TextToDisplay there, underlined in blue.
        /// </summary>
        public dynamic Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            Range anchor = Anchor as Range ?? range;
            CellData cell = anchor.Sheet.GetOrAdd(anchor.R1, anchor.C1);
            cell.LinkAddress = string.IsNullOrEmpty(Address) ? null : Address;
            cell.LinkSubAddress = SubAddress is string sub && sub.Length > 0 ? sub : null;
            object text = TextToDisplay is string display ? display : cell.Value ?? cell.LinkAddress ?? cell.LinkSubAddress;
            new Range(anchor.Sheet, anchor.R1, anchor.C1, anchor.R1, anchor.C1).Value = text;
            cell.Underline = true;
            cell.FontColor = 0xC16305;   // Excel's hyperlink blue, RGB(5, 99, 193)
            return null;
        }
    }
}
