// Stand-in for Excel's COM interop assembly (Microsoft.Office.Interop.Excel), the members the
// add-ins call: no Excel process is started, workbooks and their cells live in memory, and .xlsx
// files are written (Workbook.SaveAs) and read (Workbooks.Open) through EPPlus 4.5.3.3.
// Members that Excel's interop types as object are dynamic here, as the callers use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        Workbooks Workbooks { get; }
        bool DisplayAlerts { get; set; }
        WorksheetFunction WorksheetFunction { get; }
        void Quit();
    }

    /// <summary>An Excel instance: its open workbooks. Nothing is shown, so alerts and Quit do nothing.</summary>
    public class Application : _Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
            WorksheetFunction = new WorksheetFunction();
        }

        public Workbooks Workbooks { get; }
        public bool DisplayAlerts { get; set; } = true;
        public WorksheetFunction WorksheetFunction { get; }

        public void Quit()
        {
            Workbooks.Close();
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application app;
        private readonly List<Workbook> open = new List<Workbook>();

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public int Count => open.Count;

        /// <summary>A new workbook with one empty sheet, "Sheet1".</summary>
        public Workbook Add(object Template = null)
        {
            var workbook = new Workbook(app);
            workbook.AddSheet(null, 0);
            open.Add(workbook);
            return workbook;
        }

        /// <summary>Loads an .xlsx file (cell values, number formats, merges, defined names).</summary>
        public Workbook Open(string Filename)
        {
            string path = Path.GetFullPath(Filename);
            if (!File.Exists(path))
            {
                throw new COMException("'" + Filename + "' could not be found.", unchecked((int)0x800A03EC));
            }
            var workbook = Workbook.Load(app, path);
            open.Add(workbook);
            return workbook;
        }

        public void Close()
        {
            open.Clear();
        }

        internal void Remove(Workbook workbook)
        {
            open.Remove(workbook);
        }

        public IEnumerator GetEnumerator() => open.GetEnumerator();
    }

    public class WorksheetFunction
    {
        internal WorksheetFunction()
        {
        }

        /// <summary>
        /// Excel's SUM: numbers in the given ranges count, text, logical values and blank cells
        /// do not; a number passed directly counts, and so does numeric text passed directly.
        /// Type.Missing fills the unused argument slots.
        /// </summary>
        public double Sum(object Arg1, params object[] Args)
        {
            double total = Add(Arg1);
            foreach (object arg in Args)
            {
                total += Add(arg);
            }
            return total;
        }

        private static double Add(object arg)
        {
            switch (arg)
            {
                case null:
                case System.Reflection.Missing _:
                    return 0;
                case Range range:
                    return range.SumOfNumbers();
                case bool b:
                    return b ? 1 : 0;
                case string s:
                    return Range.ParseNumber(s, out double n, out _) ? n : throw new COMException("Unable to get the Sum property of the WorksheetFunction class", unchecked((int)0x800A03EC));
                default:
                    return Convert.ToDouble(arg);
            }
        }
    }
}
