/*
 * Tests the DorriVel code that loads without a WPF window: the export's area collection, the Excel
 * Smart Import handler and the wizard step tables. Models are built from JSON element lists with
 * ModelFile.Read. The area tests set the static BDExportCommand.doc before calling
 * ExportCommand.AreaObjectsCreator, which reads areas and rooms from that document. Smart Import
 * takes its workbook path and table names from static fields on ExcelImportHandler. It is raised
 * as an ExternalEvent and then run against a UIApplication whose active document is the test
 * model. Because these inputs are static, each test sets all of them again before it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using DorriVel.Core.Commands;
using DorriVel.Core.Handlers;
using DorriVel.Model.Report;
using DorriVel.Model.Wizard;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using Phase2.Core.Commands;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 003 (DorriVel): what runs without WPF. Smart Input (MainViewModel, which holds a WPF window
    /// field), Smart Check (Window1, the tool picker) and the ribbon icons cannot load under Mono.
    /// </summary>
    public class DorriVelTests
    {
        /// <summary>
        /// Adds ROOM_NAME and ROOM_AREA (square feet) to the given parameters object and returns an
        /// Area on level id 2, so the model must also contain a Level with id 2.
        /// </summary>
        private static JObject Area(int id, string name, double areaSqFt, JObject parameters)
        {
            parameters["ROOM_NAME"] = name;
            parameters["ROOM_AREA"] = areaSqFt;
            return new JObject { ["id"] = id, ["class"] = "Area", ["level"] = 2, ["parameters"] = parameters };
        }

        [Fact]
        public void AreaObjectsCreator_CopiesValuesByParameterName()
        {
            // Area 11 has a ROOM_AREA of zero and serves as the case that the export must leave
            // out.
            var doc = ModelFile.Read(new JObject
            {
                ["elements"] = new JArray
                {
                    new JObject { ["id"] = 2, ["class"] = "Level", ["name"] = "2/F", ["elevation"] = 11.48 },
                    Area(10, "Balcony", 100.0, new JObject
                    {
                        ["BUD-GBP-GFA-GFA_Definition"] = "Domestic area to be disregarded from GFA calculations",
                        ["BUD-GBP-GFA-GFA_Concession_Definition"] = "05 Balcony",
                        ["BUD-GBP-Common-Premises_ID"] = "Flat A",
                        ["BUD-GBP-GFA-AHU_Serving_Zone"] = "Zone 1",
                        ["BUD-GBP-Common-Area_ID"] = "A-10"
                    }),
                    Area(11, "Void", 0.0, new JObject { ["BUD-GBP-GFA-GFA_Definition"] = "Domestic area" })
                }
            });
            // This is a static field, so the document set here stays in place until the next test
            // sets its own.
            BDExportCommand.doc = doc;

            var area = Assert.Single(new ExportCommand().AreaObjectsCreator());     // the zero-area one is left out

            Assert.Equal(10, area.ID);
            Assert.Equal("Balcony", area.Name);
            Assert.Equal("2/F", area.LevelName);
            Assert.Equal(11.48, area.Elevation);
            // 100 × 0.09290304 = 9.290304, which rounds to 9.290 at three places.
            Assert.Equal(9.29, area.RoomArea);                                      // 100 ft² in m², 3 places
            Assert.Equal("Domestic area to be disregarded from GFA calculations", area.GFA_Definition);
            Assert.Equal("05 Balcony", area.GFA_Concession_Definition);
            Assert.Equal("Flat A", area.PremiseID);
            Assert.Equal("Zone 1", area.Air_Handling_Unit_Serving_Zone);
            Assert.Null(area.GFA_Concession_2_Definition);                          // absent parameter stays null
        }

        [Fact]
        public void AreaObjectsCreator_PassesOverAFilledRegionBesideRoomsAndAreas()
        {
            // Built with the Area helper and then changed to class Room, so it carries the same
            // name and area parameters.
            var room = Area(12, "Lobby", 200.0, new JObject());
            room["class"] = "Room";
            var doc = ModelFile.Read(new JObject
            {
                ["elements"] = new JArray
                {
                    new JObject { ["id"] = 2, ["class"] = "Level", ["name"] = "2/F" },
                    room,
                    Area(10, "Balcony", 100.0, new JObject()),
                    new JObject { ["id"] = 20, ["class"] = "FilledRegion", ["level"] = 2, ["parameters"] = new JObject { ["Comments"] = "hatch" } }
                }
            });
            BDExportCommand.doc = doc;

            // The room and the area come back in element order; the FilledRegion on the same level
            // is not collected.
            Assert.Equal(new[] { 12, 10 }, new ExportCommand().AreaObjectsCreator().Select(a => a.ID));
        }

        /// <summary>A workbook whose named tables hold the given rows, each table in its own sheet.</summary>
        private static string Workbook(params (string name, object[,] cells)[] tables)
        {
            // A GUID in the name keeps each generated workbook at its own temporary path.
            var path = Path.Combine(Path.GetTempPath(), "smart-import-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var package = new ExcelPackage())
            {
                foreach (var (name, cells) in tables)
                {
                    var sheet = package.Workbook.Worksheets.Add(name);
                    // Cells are loaded from B2, and the table's name covers exactly the loaded
                    // block: rows 2 to rowCount+1 and columns 2 to colCount+1. For example, a 3 ×
                    // 2 table becomes B2:C4.
                    sheet.Cells[2, 2].LoadFromArrays(Enumerable.Range(0, cells.GetLength(0))
                        .Select(r => Enumerable.Range(0, cells.GetLength(1)).Select(c => cells[r, c]).ToArray()));
                    package.Workbook.Names.Add(name, sheet.Cells[2, 2, cells.GetLength(0) + 1, cells.GetLength(1) + 1]);
                }
                package.SaveAs(new FileInfo(path));
            }
            return path;
        }

        [Fact]
        public void SmartImport_WritesEachSelectedTableIntoTheScheduleOfItsName_ReplacingRowsOnTheNextImport()
        {
            // The model starts with no elements, so every schedule found afterwards was created by
            // the import.
            var doc = ModelFile.Read(new JObject { ["elements"] = new JArray() });
            var app = new UIApplication(new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = new UIDocument(doc) };
            // The document is serialised again on each call, so the function reflects the second
            // import as well.
            Func<JToken[]> schedules = () => ModelFile.Write(doc)["elements"].Where(e => (string)e["class"] == "ViewSchedule").ToArray();
            // The handler's schedule-name list is static, so it is replaced with an empty list
            // before the run.
            ExcelImportHandler.ScheduleNames = new List<string>();
            ExcelImportHandler.FilePath = Workbook(
                ("bd_item1_table1", new object[,] { { "Item", "Area (m²)" }, { "Flat A", 12.5 }, { "Flat B", 30 } }),
                ("sf_separated_table1", new object[,] { { "WC", "2" } }),
                ("not_selected", new object[,] { { "x" } }));
            // Only two of the three named tables are selected; "not_selected" must not produce a
            // schedule.
            ExcelImportHandler.TableNames = new List<string> { "bd_item1_table1", "sf_separated_table1" };

            // Raise queues the handler; RunPending then runs it against app, and the assertions
            // depend on that second step.
            ExternalEvent.Create(new ExcelImportHandler()).Raise();
            ExternalEvent.RunPending(app);

            Assert.Equal(new[] { "bd_item1_table1", "sf_separated_table1" }, schedules().Select(s => (string)s["name"]));
            // Cells arrive as strings: 12.5 becomes "12.5" and 30 becomes "30", and the header row
            // is kept as the first row.
            Assert.Equal("[[\"Item\",\"Area (m²)\"],[\"Flat A\",\"12.5\"],[\"Flat B\",\"30\"]]", schedules()[0]["header"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("[[\"WC\",\"2\"]]", schedules()[1]["header"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("Smart Import: 2 table(s) imported.", TaskDialog.Shown.Last());

            // The second workbook holds only bd_item1_table1, which now contains a single cell.
            ExcelImportHandler.FilePath = Workbook(("bd_item1_table1", new object[,] { { "Total" } }));
            ExcelImportHandler.TableNames = new List<string> { "bd_item1_table1" };
            ExternalEvent.Create(new ExcelImportHandler()).Raise();
            ExternalEvent.RunPending(app);

            // The schedule count stays at 2, so reimporting a table replaces the rows of its
            // existing schedule instead of adding a schedule.
            Assert.Equal(2, schedules().Length);
            Assert.Equal("[[\"Total\"]]", schedules()[0]["header"].ToString(Newtonsoft.Json.Formatting.None));
        }

        [Fact]
        public void WizardSteps_AreBuiltAlikeInBothLanguages()
        {
            // Collects step ids from the common, area, SF and FS groups in that order, so both
            // order and content are compared.
            string[] Ids(SmartWizardLanguage language) =>
                SmartWizardSteps.GetCommonSteps(language)
                    .Concat(SmartWizardSteps.GetAreaSteps(language))
                    .Concat(SmartWizardSteps.GetSfSteps(language))
                    .Concat(SmartWizardSteps.GetFsSteps(language))
                    .Select(step => step.Id).ToArray();

            var english = Ids(SmartWizardLanguage.English);
            // The four groups hold 29 steps in all, and the ids are identical and unique across
            // both languages.
            Assert.Equal(29, english.Length);
            Assert.Equal(english, Ids(SmartWizardLanguage.TraditionalChinese));
            Assert.Equal(english.Length, english.Distinct().Count());

            // Single requires exactly one Smart Input action among each language's area steps.
            var smartInputEn = SmartWizardSteps.GetAreaSteps(SmartWizardLanguage.English).Single(step => step.Action == SmartWizardAction.RunSmartInput);
            var smartInputZh = SmartWizardSteps.GetAreaSteps(SmartWizardLanguage.TraditionalChinese).Single(step => step.Action == SmartWizardAction.RunSmartInput);
            // The Traditional Chinese area step at index 1 has 13 checklist items.
            Assert.Equal(13, SmartWizardSteps.GetAreaSteps(SmartWizardLanguage.TraditionalChinese)[1].ChecklistItems.Count);

            // The Smart Input table: AutoFill's keywords grouped by the pair they fill; a blank value
            // shows the language's empty marker.
            var ahuEn = smartInputEn.ReferenceRows.Single(row => row.Concession == "02.3 AHU room");
            var ahuZh = smartInputZh.ReferenceRows.Single(row => row.Concession == "02.3 AHU room");
            Assert.Equal("Fan room, AHU, PAU", ahuEn.Keywords);
            Assert.Equal(SmartWizardUiStrings.For(SmartWizardLanguage.English).EmptyGfaDefinition, ahuEn.GfaDefinition);
            Assert.Equal(SmartWizardUiStrings.For(SmartWizardLanguage.TraditionalChinese).EmptyGfaDefinition, ahuZh.GfaDefinition);
            // Keywords are compared row by row across languages, so they must be the same
            // untranslated text in the same order.
            Assert.Equal(smartInputEn.ReferenceRows.Select(row => row.Keywords), smartInputZh.ReferenceRows.Select(row => row.Keywords));
        }
    }
}
