using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using Phase2.Core.Commands;
using Phase2.Model.Calculation;
using Phase2.Model.Report;
using Xunit;

// The Phase2 jobs share process-wide state (BDExportCommand.doc, Collector's lists, the current
// folder the save dialogs default to), so test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Enterprise.Tests
{
    /// <summary>
    /// "Area Checking" (Phase2 NorriBexExportCommand, MainViewModel.ExcuteSummary(2)) on
    /// examples/area-checking.json, and the CheckingReportRowData rules its summary rests on. The
    /// model: Tower A, G/F one storey (shop 200 m² and government office 80 m² non-domestic GFA, a
    /// caretaker's office under concession 14, private and public car parks, a covered walkway
    /// disregarded from BD GFA only), 1/F standing for 1/F-3/F (flats 70 and 60 m², a plant room
    /// 8 m² disregarded from SelteVel GFA only, a balcony and a chimney), R/F a roof garden;
    /// site-coverage, NOFA, greenery and open-space areas; the lease figures as global parameters.
    /// </summary>
    public class AreaCheckingTests
    {

        private static double M2(Element area) => area.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble() * 0.3048 * 0.3048;

        /// <summary>Data rows of a raw-data table: the rows below its header (row 2) naming a level.</summary>
        private static int DataRows(ExcelWorksheet sheet) => Enumerable.Range(3, 50).TakeWhile(r => sheet.Cells[r, 2].Text != "").Count();

        [Fact]
        public void AreaChecking_SavesTheLandsDepartmentReportWithFiguresFromTheModel()
        {
            var doc = TestModels.Open("examples/area-checking.json");
            var areas = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Areas).WhereElementIsNotElementType().ToList();
            // Areas under concession 14 ("Counters, ... for Watchmen") count as exempt whatever their definition.
            Func<string, double> gfa = definition => areas.Where(a => a.LookupParameter("BUD-GBP-GFA-GFA_Definition")?.AsString() == definition
                    && a.LookupParameter("BUD-GBP-GFA-GFA_Concession_Definition")?.AsString()?.StartsWith("14 Counters") != true)
                .Sum(a => M2(a) * (doc.GetElement(a.LevelId).Name == "1/F" ? 3 : 1));   // 1/F stands for 1/F-3/F
            double domGfa = gfa("Domestic area") + gfa("Domestic area to be disregarded from SelteVel GFA calculations only");
            double nonDomGfa = gfa("Non-domestic area");

            var (result, message, path, boxes) = TestModels.RunAnsweringDialogs<NorriBexExportCommand>(doc, "Area Checking Tower");

            Assert.True(Result.Succeeded == result, message);
            Assert.Empty(boxes);
            Assert.True(File.Exists(path), "no workbook at " + path);
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                var book = package.Workbook;
                Assert.Equal(new[] { "Summary Report", "SC Raw Data", "GFA Raw Data", "NOFA Raw Data", "Greenery Raw Data", "Open Space Raw Data" },
                    book.Worksheets.Take(6).Select(w => w.Name));
                Assert.Contains("lnd_summary_table2", book.Names.Select(n => n.Name));

                var summary = book.Worksheets["Summary Report"];
                Assert.Equal("Lands Department Area Checking Summary Report", summary.Cells[1, 2].Text);
                Assert.Equal("Kowloon Inland Lot No. 12345", summary.Cells[3, 3].Text);
                Assert.Equal("1 Example Road, Kowloon", summary.Cells[5, 3].Text);
                // Table 2 (GFA) row 1: lease Max./Min. from the global parameters, GFA on BIM, compliance.
                Assert.Equal("Max.  :500\nMin.  :300", summary.Cells[19, 3].Text.Replace("\r", ""));
                Assert.Equal("Max.  :400\nMin.  :200", summary.Cells[19, 4].Text.Replace("\r", ""));
                Assert.Equal(domGfa, summary.Cells[19, 7].GetValue<double>(), 3);
                Assert.Equal(nonDomGfa, summary.Cells[19, 8].GetValue<double>(), 3);
                Assert.Equal("Y", summary.Cells[19, 9].Text);
                Assert.Equal(24.0, summary.Cells[21, 7].GetValue<double>(), 3);    // plant room disregarded by SelteVel only: 8 m² x 3
                Assert.Equal(12.0, summary.Cells[22, 7].GetValue<double>(), 3);    // covered walkway disregarded by BD only
                Assert.Equal(15.0, summary.Cells[28, 7].GetValue<double>(), 3);    // balcony concession: 5 m² x 3
                Assert.Equal(10.0, summary.Cells[32, 3].GetValue<double>(), 3);    // caretaker's office: lease 10 m²
                Assert.Equal(10.0, summary.Cells[32, 7].GetValue<double>(), 3);    // ... and on BIM
                Assert.Equal(150.0, summary.Cells[36, 8].GetValue<double>(), 3);   // private car park
                Assert.Equal(120.0, summary.Cells[41, 8].GetValue<double>(), 3);   // public vehicle park
                // Table 1 (SC) and the greenery total (primary 100 + 50% of 40 + green roof 40 + ad hoc 15).
                Assert.Equal(150.0, summary.Cells[10, 7].GetValue<double>(), 3);
                Assert.Equal(400.0, summary.Cells[10, 8].GetValue<double>(), 3);
                Assert.Equal("Y", summary.Cells[10, 9].Text);
                Assert.Equal(150.0, summary.Cells[54, 3].GetValue<double>(), 3);
                Assert.Equal(175.0, summary.Cells[54, 7].GetValue<double>(), 3);

                Assert.Equal(3, DataRows(book.Worksheets["SC Raw Data"]));
                Assert.Equal(5, DataRows(book.Worksheets["GFA Raw Data"]));
                Assert.Equal(2, DataRows(book.Worksheets["NOFA Raw Data"]));
                Assert.Equal(3, DataRows(book.Worksheets["Greenery Raw Data"]));
                Assert.Equal(2, DataRows(book.Worksheets["Open Space Raw Data"]));
            }
        }

        [Fact]
        public void AreaChecking_GfaOutsideTheLeaseMaximumIsNotCompliant()
        {
            var model = TestModels.Json("examples/area-checking.json");
            model["elements"].First(e => (string)e["name"] == "LND-Lease-Req-Domestic_Max_GFA_Area")["value"] = 400.0;

            var (result, message, path, _) = TestModels.RunAnsweringDialogs<NorriBexExportCommand>(ModelFile.Read(model, "Area Checking Tower"), "Area Checking Tower");

            Assert.True(Result.Succeeded == result, message);
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                Assert.Equal("N", package.Workbook.Worksheets["Summary Report"].Cells[19, 9].Text);   // 414 m² against Max. 400
            }
        }

        private static List<CheckingReportRowData> WithLease(Func<List<CheckingReportRowData>> build)
        {
            // The builders read the lease figures from BDExportCommand.doc's global parameters.
            BDExportCommand.doc = TestModels.Open("examples/area-checking.json");
            return build();
        }

        private static AreaObject Area(double m2, string definition, double storeys = 1) =>
            new AreaObject { RoomArea = m2, GFA_Definition = definition, NoofStory = storeys };

        [Fact]
        public void GfaRows_CountAnAreaOnceAndSplitPrivateFromPublicCarParks()
        {
            var exempt = "Non-domestic area to be disregarded from GFA calculations";
            var carpark = "01 carpark, loading/unloading areas and driveway that are 100% disregarded";
            var privatePark = Area(150, exempt, 2); privatePark.GFA_Concession_Definition = carpark; privatePark.PublicCarpark = "No";
            var publicPark = Area(120, exempt); publicPark.GFA_Concession_Definition = carpark; publicPark.PublicCarpark = "Yes";
            var office = Area(80, "Non-domestic area"); office.GovernmentAccommodation = "Yes";
            var bdNonDom = new List<AreaObject> { privatePark, publicPark, office };

            var rows = WithLease(() => CheckingReportRowData.LandsDGFAData(new ActualSCPR { GFA_D = 414, GFA_ND = 280 }, new ActualConcession(), new ActualConcession { Balcony = 5, UtilityPlatform = 2 },
                new List<AreaObject>(), bdNonDom, new List<AreaObject>(), new List<AreaObject> { privatePark }, bdNonDom));

            Assert.Equal(21, rows.Count);
            Assert.Equal(280, rows[0].NonDomesticProvidedArea);
            Assert.Equal(7, rows[7].NonDomesticProvidedArea);          // corridor + balcony + utility platform in one row
            Assert.Equal(300, rows[14].NonDomesticProvidedArea);       // private car park once (in two lists), x 2 storeys
            Assert.Equal(80, rows[17].NonDomesticRequiredArea);        // government accommodation: lease figure
            Assert.Equal(80, rows[17].NonDomesticProvidedArea);
            Assert.Equal(120, rows[19].NonDomesticRequiredArea);       // public vehicle park: lease figure
            Assert.Equal(120, rows[19].NonDomesticProvidedArea);       // ... only the public one
        }

        [Fact]
        public void ScAdHocRow_CountsGfaAreasPerStoreyAndOtherAreasPerQuantity()
        {
            var flat = Area(10, "Domestic area", 3); flat.Dom_SC_Misc_Deduction = "Yes";
            var canopy = Area(25, null); canopy.Dom_SC_Misc_Deduction = "Yes"; canopy.SelteVelQuantity = 2;
            var unflagged = Area(40, null);

            var rows = WithLease(() => CheckingReportRowData.LandsDSCData(new ActualSCPR { SC_D_Over15mInArea = 150 }, new List<AreaObject> { flat }, new List<AreaObject>(),
                new List<AreaObject>(), new List<AreaObject>(), new List<AreaObject> { flat, canopy, unflagged }));

            Assert.Equal(150, rows[0].DomesticProvidedArea);
            Assert.Equal(30, rows[1].DomesticRequiredArea);            // LND-Lease-Req-Domestic_SC_Ad_Hoc_Items_Area
            Assert.Equal(10 * 3 + 25 * 2, rows[1].DomesticProvidedArea);
        }

        [Fact]
        public void GreeneryRows_TotalFirstAndHalfForFiftyPercentGreenery()
        {
            var lawn = Area(100, null); lawn.GreeneryDefinition = "Uncovered Greenery Area"; lawn.PrimaryZone = "Primary Zone";
            var paving = Area(40, null); paving.GreeneryDefinition = "Grass Paving"; paving.PrimaryZone = "Non Primary Zone"; paving.GreeneryGreenRoof = "Yes";
            var deck = Area(15, null); deck.Greenery_Misc_Deduction = "Yes";
            var all = new List<AreaObject> { lawn, paving, deck };

            var rows = WithLease(() => CheckingReportRowData.SelteVelGreeneryData(new List<AreaObject>(), new List<AreaObject>(), all, all.Where(a => a.GreeneryDefinition != null).OrderBy(a => a.RoomArea)));

            Assert.Equal(new double[] { 175, 100, 20, 40, 15 }, rows.Select(r => r.DomesticProvidedArea));
            Assert.Equal(150, rows[0].DomesticRequiredArea);           // LND-Lease-Req-Total_Greenery_Area
        }

        [Fact]
        public void NofaAndOpenSpaceRows_CountFlaggedAreasTimesQuantity()
        {
            var retail = Area(50, null); retail.NOFAClassification = "Yes"; retail.SelteVelQuantity = 2;
            var kiosk = Area(6, null); kiosk.NOFA_Misc_Deduction = "Yes";
            var square = Area(300, null); square.OpenSpaceClassification = "Yes"; square.SelteVelQuantity = 0;   // below 1 counts as 1
            var all = new List<AreaObject> { retail, kiosk, square };

            var nofa = WithLease(() => CheckingReportRowData.LandsDNOFAData(new List<AreaObject>(), new List<AreaObject>(), all));
            var openSpace = CheckingReportRowData.SelteVelOpenSpaceData(new List<AreaObject>(), new List<AreaObject>(), all);

            Assert.Equal(new double[] { 100, 6 }, nofa.Select(r => r.DomesticProvidedArea));
            Assert.Equal(new double[] { 100, 10 }, nofa.Select(r => r.DomesticRequiredArea));
            Assert.Equal(new double[] { 300, 0 }, openSpace.Select(r => r.DomesticProvidedArea));
        }
    }
}
