using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using OfficeOpenXml;
using Phase2.Core.Commands;
using Phase2.Model;
using Phase2.Model.Calculation;
using Phase2.Model.Excel;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Report;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Enterprise.Tests
{
    /// <summary>
    /// The sanitary fitments workbook (Phase2 SanFitCommand) on examples/sanfit.json, and the rules
    /// its tables rest on. The model: Tower A, G/F an office (178 m² at an overriding 10 m² per
    /// person: 18 persons) served by male, female and accessible WCs (the female WC has no basin);
    /// 1/F flats 1A (60 m², 7 persons) and 1B (88 m², 10 persons) with one WC, basin and shower
    /// each, and a management office (44 m², 5 persons) with a toilet not separated for male and
    /// female.
    /// </summary>
    public class SanFitTests
    {
        private const string Shortfall = "Provided sanitary fitment is less than required";

        [Fact]
        public void SanFit_SavesTheWorkbookWithFiguresFromTheModel()
        {
            var (result, _, path, messages) = TestModels.RunAnsweringDialogs<SanFitCommand>(TestModels.Open("examples/sanfit.json"), "SanFit Tower");
            var folder = Path.GetDirectoryName(path);

            Assert.Equal(Result.Succeeded, result);
            Assert.Empty(messages);
            Assert.True(File.Exists(path), "no workbook in " + folder + ": " + string.Join(", ", Directory.GetFiles(folder)));
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                var book = package.Workbook;
                var names = book.Names.Select(n => n.Name).ToList();
                foreach (var name in new[] { "sf_not_separated_table1", "sf_not_separated_table2", "sf_separated_table1", "sf_separated_table2", "sf_accessibleWC_table1", "sf_accessibleUrinal_table1" })
                    Assert.Contains(name, names);

                // Not separated: dwellings (table 1, rows 3-4) and the management office (table 2, row 8), from column 24.
                var ns = book.Worksheets["Not separated for male & female"];
                Assert.Equal("1/F", ns.Cells[3, 24].Text);
                Assert.Equal(7.0, ns.Cells[3, 25].GetValue<double>());       // 60 m² / 9 m² per person, rounded up
                Assert.Equal(1.0, ns.Cells[3, 30].GetValue<double>());       // one WC required for 7 persons
                Assert.Equal("", ns.Cells[3, 38].Text);                      // flat 1A conforms
                Assert.Equal(10.0, ns.Cells[4, 29].GetValue<double>());      // flat 1B: 88 / 9, rounded up
                Assert.Equal(2.0, ns.Cells[4, 30].GetValue<double>());       // two WCs required for 10 persons
                Assert.Equal(1.0, ns.Cells[4, 31].GetValue<double>());       // one provided
                Assert.Equal(Shortfall, ns.Cells[4, 38].Text);
                Assert.Equal("1C", ns.Cells[8, 25].Text);
                Assert.Equal(5.0, ns.Cells[8, 29].GetValue<double>());
                Assert.Equal("", ns.Cells[8, 38].Text);

                // Accessible WC per level (columns 2-6) and accessible urinal per toilet (columns 8-13).
                var acc = book.Worksheets["Acc WC and Urinal provision"];
                Assert.Equal(3.0, acc.Cells[3, 3].GetValue<double>());       // G/F: three non-domestic WCs
                Assert.Equal(1.0, acc.Cells[3, 4].GetValue<double>());
                Assert.Equal(1.0, acc.Cells[3, 5].GetValue<double>());
                Assert.Equal("", acc.Cells[3, 6].Text);
                Assert.Equal("Provided accessible WC is less than required", acc.Cells[4, 6].Text);   // 1/F: the staff toilet only
                Assert.Equal(2.0, acc.Cells[3, 10].GetValue<double>());      // two urinals in the male WC
                Assert.Equal(1.0, acc.Cells[3, 12].GetValue<double>());      // one of them accessible
                Assert.Equal(0.0, acc.Cells[4, 12].GetValue<double>());      // a second male WC of the same name has none
                Assert.Equal("Provided accessible urinal is less than required", acc.Cells[4, 13].Text);

                // Separated: the office's overriding factor shown in the raw data and used for its 18
                // persons, 9 of them female; the female WC has no basin.
                var sep = book.Worksheets["Separated for male & female"];
                Assert.Equal(10.0, sep.Cells[3, 32].GetValue<double>());
                Assert.Equal(18.0, sep.Cells[3, 41].GetValue<double>());
                Assert.Equal(9.0, sep.Cells[3, 48].GetValue<double>());
                Assert.Equal(Shortfall, sep.Cells[3, 59].Text);
            }
            Directory.Delete(folder, true);   // kept when an assertion fails, to look at
        }

        private static AreaObject Ufa(int id, string use, double m2, string premiseId) =>
            new AreaObject { Id = id, PremiseLocation = "Tower A", LevelName = "1/F", PremiseID = premiseId, MulitplexIDorPremiseIDorName = premiseId, UFA_Use_1 = use, RoomArea = m2 };

        private static AreaObject Toilet(int id, string premiseId) =>
            new AreaObject { Id = id, PremiseLocation = "Tower A", LevelName = "1/F", PremiseID = premiseId, Toilet_Type = "Domestic" };

        private static IEnumerable<FamilyInstanceObj> Fitments(int roomId, params string[] families) =>
            families.Select(f => new FamilyInstanceObj { FamilyName = f, Room_Id = roomId, LevelName = "1/F", PermiseLocation = "Tower A", ToiltetType = "Domestic" });

        /// <summary>Writes one not-separated table for the given areas; returns the sheet and the next start row.</summary>
        private static (Excel.Worksheet sheet, int next) Scenario1(List<AreaObject> ufas, List<AreaObject> toilets, List<FamilyInstanceObj> fitments)
        {
            var app = new Excel.Application();
            Excel.Worksheet sheet = app.Workbooks.Add().Sheets[1];
            var data = new ExcelSheetData
            {
                HeaderNames = new List<string> { "Level", "Largest population/ unit size", "Use 1", "UFA\r\n(sq.m)", "Population \r\nFactor", "Total Population",
                    "No. of WC\r\n(Req'd)", "No. of WC\r\n(Pro'd)", "No. of Urinal\r\n(Req'd)", "No. of Urinal\r\n(Pro'd)", "No. of Basin\r\n(Req'd)", "No. of Basin\r\n(Pro'd)",
                    "No. of Bath/\r\nShower\r\n(Req'd)", "No. of Bath/\r\nShower\r\n(Pro'd)", "Non-Comformity check" }
            };
            var group = ufas.GroupBy(a => "Special Group").Single();
            int next = OrangeTables.SFOrangeTableScenario1T1(data, app, sheet, 2, 1, group, toilets, fitments, "Sanitary Fitment Calculation of ");
            return (sheet, next);
        }

        [Theory]
        [InlineData(72.0, 8, 1)]    // up to 8 persons: one of each
        [InlineData(81.0, 9, 2)]    // then one more per 12 or part of 12
        [InlineData(180.0, 20, 2)]
        [InlineData(189.0, 21, 3)]
        public void RequiredFitments_FollowThePopulationOfADwelling(double m2, int population, int required)
        {
            var (sheet, next) = Scenario1(new List<AreaObject> { Ufa(1, "1b_Flats", m2, "1A") }, new List<AreaObject>(), new List<FamilyInstanceObj>());

            Assert.Equal(6, next);                                   // one data row at 3: the next table starts at 6
            Assert.Equal(population, (int)sheet.Cells[3, 6].Value2);   // Total Population
            Assert.Equal(required, (int)sheet.Cells[3, 7].Value2);     // WC
            Assert.Equal(required, (int)sheet.Cells[3, 11].Value2);    // basin
            Assert.Equal(required, (int)sheet.Cells[3, 13].Value2);    // bath/shower
            Assert.Equal(0, (int)sheet.Cells[3, 9].Value2);            // no urinal where none is fitted
        }

        [Fact]
        public void RequiredFitments_UseTheOverridesBeforeTheUseFactor()
        {
            var counted = Ufa(1, "4a_Offices", 45, "1C");
            counted.Overriding_Person_Count = 30;
            var refactored = Ufa(2, "4a_Offices", 45, "1C");
            refactored.Overriding_Occupancy_Factor = 4.5;

            var (sheet, _) = Scenario1(new List<AreaObject> { counted, refactored }, new List<AreaObject>(), new List<FamilyInstanceObj>());

            Assert.Equal(40, (int)sheet.Cells[3, 6].Value2);           // 30 counted + 45 / 4.5
        }

        [Fact]
        public void NonConformity_IsFlaggedOnlyWhenAFitmentFallsShort()
        {
            var toilets = new List<AreaObject> { Toilet(11, "1A"), Toilet(12, "1B") };
            var fitments = Fitments(11, "PLM-WCS-Standard", "PLM-SNK-Standard", "PLM-SHR-Standard")
                .Concat(Fitments(12, "PLM-WCS-Standard", "PLM-SNK-Standard", "PLM-SHR-Standard")).ToList();

            var (sheet, next) = Scenario1(new List<AreaObject> { Ufa(1, "1b_Flats", 72, "1A"), Ufa(2, "1b_Flats", 90, "1B") }, toilets, fitments);

            Assert.Equal(7, next);
            Assert.Equal(1, (int)sheet.Cells[3, 8].Value2);             // fitments of flat 1A's own toilet only
            Assert.Null(sheet.Cells[3, 15].Value2);                     // 8 persons: one of each is enough
            Assert.Equal(Shortfall, (string)sheet.Cells[4, 15].Value2); // 10 persons need two of each
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 1)]
        [InlineData(20, 1)]
        [InlineData(21, 2)]
        public void AccessibleWc_OneUpToTwentyWcsThenTwo(int wcs, int required) =>
            Assert.Equal(required, new SanFit().BFAWC(wcs));

        [Theory]
        [InlineData(1, 0)]
        [InlineData(2, 1)]
        public void AccessibleUrinal_OneWhereMoreThanOneUrinal(int urinals, int required) =>
            Assert.Equal(required, new SanFit().BFAUrinal(urinals));
    }
}
