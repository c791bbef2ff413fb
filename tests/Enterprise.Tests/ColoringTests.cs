/*
 * Runs the two colouring commands on the tower example model and checks the colour text each
 * command writes on areas, which are looked up by element id. TestModels.Open builds the document
 * and TestModels.Run executes a command on it and returns its Result. Colour reads a parameter
 * back as text. The Lands colour and the BD colour are separate parameters, and each command is
 * expected to write only its own. The third test adds an area without the needed parameters and
 * checks that nothing is written to any area.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Phase2.Core.Commands;
using Xunit;

namespace Enterprise.Tests
{
    public class ColoringTests
    {
        /// <summary>
        /// Parameter written by NorriBexColoringCommand; the BD command must leave it as it finds
        /// it.
        /// </summary>
        private const string LndColour = "LND-GBP-GFA-ColourDiagram";
        /// <summary>
        /// Parameter written by BDColoringCommand; the Lands command must leave it as it finds it.
        /// </summary>
        private const string BdColour = "BUD-GBP-GFA-ColourDiagram";

        /// <summary>
        /// Reads a parameter of the element with the given integer id as text; an empty string is
        /// what a blank colour reads as.
        /// </summary>
        private static string Colour(Document doc, int id, string parameter) => TestModels.Text(doc.GetElement(new ElementId(id)), parameter);

        [Fact]
        public void AutoColoring_WritesTheLandsColourPerBranch()
        {
            // In the example file, area 304 already carries an ORANGE Lands colour and area 101
            // has no colours, so a blank result here shows that the command cleared the colour.
            var doc = TestModels.Open("examples/tower.json");

            // The command's message output is discarded; only the Result is checked.
            Assert.Equal(Result.Succeeded, TestModels.Run<NorriBexColoringCommand>(doc, out _));

            Assert.Equal("ORANGE", Colour(doc, 101, LndColour));                         // domestic GFA
            Assert.Equal("RED CROSS HATCHED WHITE", Colour(doc, 102, LndColour));        // non-domestic office
            Assert.Equal("RED CROSS HATCHED BLACK", Colour(doc, 103, LndColour));        // non-domestic shop
            Assert.Equal("DEEP BLUE HATCHED WHITE", Colour(doc, 201, LndColour));        // balcony
            Assert.Equal("DEEP BLUE", Colour(doc, 202, LndColour));                      // capped concession, domestic exempt
            Assert.Equal("LIGHT BLUE", Colour(doc, 203, LndColour));                     // capped concession, non-domestic exempt
            Assert.Equal("DEEP BLUE CROSS HATCHED WHITE", Colour(doc, 204, LndColour));  // counter on exempt area wins
            Assert.Equal("WOOD", Colour(doc, 301, LndColour));                           // car park 100%
            Assert.Equal("RED", Colour(doc, 302, LndColour));                            // other non-domestic GFA
            Assert.Equal("ORANGE", Colour(doc, 303, LndColour));                         // BD-only exempt counts as Lands domestic GFA
            Assert.Equal("", Colour(doc, 304, LndColour));                               // no branch: a stale colour is cleared
            Assert.Equal("", Colour(doc, 101, BdColour));                                // the BD colour is left alone
        }

        [Fact]
        public void BdColoring_WritesTheBdColourAndTheBonusOverride()
        {
            var doc = TestModels.Open("examples/tower.json");

            Assert.Equal(Result.Succeeded, TestModels.Run<BDColoringCommand>(doc, out _));

            Assert.Equal("ORANGE", Colour(doc, 101, BdColour));
            Assert.Equal("RED", Colour(doc, 102, BdColour));
            Assert.Equal("DEEP BLUE", Colour(doc, 202, BdColour));
            Assert.Equal("LIGHT BLUE", Colour(doc, 203, BdColour));
            Assert.Equal("WOOD", Colour(doc, 301, BdColour));
            Assert.Equal("PURPLE HATCHED BLACK", Colour(doc, 302, BdColour));            // bonus with dedication overrides RED
            Assert.Equal("", Colour(doc, 303, BdColour));                                // no BD branch: the old colour is cleared
            // Area 101's Lands colour is blank in the example file and stays blank after a BD run.
            Assert.Equal("", Colour(doc, 101, LndColour));
        }

        [Fact]
        public void AutoColoring_RollsBackEveryAreaWhenOneLacksAParameter()
        {
            // The example is loaded as JSON so that an extra element can be added before the
            // document is built.
            var json = TestModels.Json("examples/tower.json");
            ((JArray)json["elements"]).Add(new JObject { ["id"] = 999, ["class"] = "Area", ["level"] = 1, ["parameters"] = new JObject { ["ROOM_NAME"] = "Bare" } });
            var doc = ModelFile.Read(json);
            // The dialog record is cleared so that the single-dialog assertion below sees only
            // this run.
            TaskDialog.Shown.Clear();

            var result = TestModels.Run<NorriBexColoringCommand>(doc, out _);

            // The failure does not change the Result; it shows only as one dialog whose text
            // starts with "Error: ".
            Assert.Equal(Result.Succeeded, result);
            Assert.StartsWith("Error: ", Assert.Single(TaskDialog.Shown));
            // Area 101 stays blank and area 304 keeps its ORANGE, so the writes to the good areas
            // were undone as well.
            Assert.Equal("", Colour(doc, 101, LndColour));
            Assert.Equal("ORANGE", Colour(doc, 304, LndColour));
        }
    }
}
