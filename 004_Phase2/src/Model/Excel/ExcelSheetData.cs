/*
 * Holds the state for one Excel Interop worksheet: its name, the live sheet object, header names
 * and header cell positions, plus several lists of extra values. Name, Worksheet and HeaderNames
 * start null. Every other list starts empty, so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;

namespace Phase2.Model.Excel
{
    public class ExcelSheetData
    {
        public string Name { get; set; }
        public Microsoft.Office.Interop.Excel.Worksheet Worksheet { get; set; }
        public List<string> HeaderNames { get; set; }
        public List<Tuple<int, int, int, string>> HeadersCell { get; set; } = new List<Tuple<int, int, int, string>>();
        public List<double> AdditionalValuesForSubtotal { get; set; } = new List<double>();

        public List<double> AdditionalValuesForUfs { get; set; } = new List<double>();
        public List<string> AdditionalValuesForTypes { get; set; } = new List<string>();
        public List<Tuple<string, double, double>> AdditionalValuesForTrelliSize { get; set; } = new List<Tuple<string, double, double>>();
        public List<List<object>> AdditionalValues { get; set; } = new List<List<object>>();
        public List<string> AdditionalHeader { get; set; } = new List<string>();
    }
}
