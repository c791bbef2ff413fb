/*
 * Exports models with FireSafetyRevitExporter.ExportToFile and checks the JSON that is written,
 * which holds entity lists such as Zones, Doors, Walls, Floors, Levels and TemporaryRefugeSpaces.
 * Export writes to a temporary file, parses it and deletes it. Entry finds an entity by its key,
 * which is the element id joined to the Base64 of the document title. The example model with a
 * link covers cross-element references, the level envelope, units and the model being left
 * unchanged. Model and Room build one-level models with 10 × 10 ft rooms, which are used to check
 * the name-keyword flags, the exclusion of zero-area rooms, the key format and the required title.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using LANBEREX.FireSafety.Export.Revit;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>001: FireSafetyRevitExporter.ExportToFile on a model with a link, and the rules of the mapping.</summary>
    public class FireSafetyExportTests
    {
        /// <summary>
        /// The finally block removes the file whether parsing succeeds or not; File.Delete does
        /// nothing for a path that was never written.
        /// </summary>
        private static JObject Export(Document doc)
        {
            var path = Path.Combine(Path.GetTempPath(), $"fire-safety-{Guid.NewGuid():N}.json");
            try
            {
                new FireSafetyRevitExporter().ExportToFile(doc, path);
                return JObject.Parse(File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>The entity exported under the key of element <paramref name="id"/> in the document titled <paramref name="title"/>.</summary>
        private static JObject Entry(JObject export, string list, long id, string title = "Fire Safety Sample")
        {
            // Uses standard Base64, so it matches only titles whose encoding has no '/' or '+';
            // the key test reads such a key directly instead.
            var key = $"{id}_{Convert.ToBase64String(Encoding.UTF8.GetBytes(title))}";
            // Each list item is an object keyed by one entity. SingleOrDefault returns null when
            // no item has the key and throws if two items share it.
            return (JObject)((JArray)export[list]).Select(e => e[key]).SingleOrDefault(e => e != null);
        }

        [Fact]
        public void ExportToFile_WritesZonesDoorsSlabsAndLevelEnvelopes_LeavingTheModelAsItWas()
        {
            var doc = TestModels.Open("examples/fire-safety.json");
            // A serialised snapshot taken before the export, which is compared again at the end.
            var before = ModelFile.Write(doc).ToString();

            var export = Export(doc);

            var staircase = Entry(export, "Zones", 200);
            Assert.True((bool)staircase["IsStaircase"]);
            Assert.True((bool)staircase["IsExit"]);
            Assert.True((bool)Entry(export, "Zones", 201)["IsProtectedLobby"]);
            Assert.True((bool)Entry(export, "Zones", 206)["IsExcluded"]);              // "Toilet"
            // Staircase 200 has slab 410 below it and slabs 411 and 420 above it; the top slabs
            // are sorted so that their order does not matter.
            Assert.Equal(new long[] { 410 }, staircase["BottomSlab"].Values<long>());
            Assert.Equal(new long[] { 411, 420 }, staircase["TopSlab"].Values<long>().OrderBy(v => v));
            // the loaded link's rooms come first, under the link's title
            Assert.Equal("Plant Room", export["Zones"][0].First.First["ZoneName"].Value<string>());
            Assert.NotNull(Entry(export, "Zones", 30, "Fire Safety Link"));

            var door = Entry(export, "Doors", 301);
            Assert.Equal(201, (long)door["FromRoom"]);                                  // lobby -> staircase
            Assert.Equal(200, (long)door["ToRoom"]);
            Assert.Equal(105, (long)door["HostingWall"]);
            Assert.Equal("201", (string)Entry(export, "TemporaryRefugeSpaces", 340)["RoomId"]);

            // 1/F envelope: the outer faces of the building's walls (0..40 ft x 0..20 ft, 200 mm thick)
            var envelope = (JArray)Entry(export, "Levels", 1)["EnvelopePoints"];
            var loop = Assert.Single(envelope);
            Assert.Equal(4, loop.Count());
            // These are the 0..12192 mm by 0..6096 mm rectangle pushed out by 99.9744 mm, half the
            // 199.9488 mm wall thickness: -99.97, 12291.97 and 6195.97.
            Assert.Equal(-99.97, loop.Min(p => (double)p["X"]), 2);
            Assert.Equal(12291.97, loop.Max(p => (double)p["X"]), 2);
            Assert.Equal(6195.97, loop.Max(p => (double)p["Y"]), 2);

            // The whole serialised model must match the snapshot, so any change made during the
            // export must be undone.
            Assert.Equal(before, ModelFile.Write(doc).ToString());                     // temporary room rolled back
        }

        // ---- the rules the mapping rests on, on small models built here ----

        private static Document Model(string title, params JObject[] rooms)
        {
            // Every room is placed on level 1, which is at elevation 0, and the model also has a
            // phase.
            var elements = new JArray(
                new JObject { ["id"] = 1, ["class"] = "Level", ["name"] = "1/F", ["elevation"] = 0.0 },
                new JObject { ["id"] = 2, ["class"] = "Phase", ["name"] = "New Construction" });
            foreach (var room in rooms) elements.Add(room);
            return ModelFile.Read(new JObject { ["title"] = title, ["elements"] = elements });
        }

        /// <summary>A 10 x 10 ft room (or one placed nowhere, without a boundary).</summary>
        private static JObject Room(long id, string name, bool placed = true)
        {
            var room = new JObject
            {
                ["id"] = id, ["class"] = "Room", ["level"] = 1,
                ["parameters"] = new JObject { ["ROOM_NAME"] = name, ["ROOM_HEIGHT"] = 10.0 },
            };
            // One boundary loop of four points in feet gives 100 ft², which is 9.290304 m²; an
            // unplaced room gets no boundary.
            if (placed) room["boundary"] = JArray.Parse("[[[0,0],[10,0],[10,10],[0,10]]]");
            return room;
        }

        [Theory]
        [InlineData("INT-ST-03", "IsStaircase", true)]                 // "ST-" matches anywhere in the name
        [InlineData("Fire Stair", "IsExit", true)]
        [InlineData("Lift Lobby PC", "IsProtectedCorridor", true)]
        [InlineData("Protected Lobby 2", "IsOnExitPath", true)]
        [InlineData("Protected Lobby 2", "IsExit", false)]             // on the exit path, not an exit
        [InlineData("ups", "IsUPS", true)]                             // UPS: the whole name, any case
        [InlineData("UPS Room", "IsUPS", false)]
        [InlineData("TOILET", "IsExcluded", true)]                     // excluded: the whole name, any case
        [InlineData("Male Toilet", "IsExcluded", false)]
        [InlineData("Office", "IsOnExitPath", false)]
        public void ZoneFlags_FollowTheRoomNameKeywords(string name, string flag, bool expected)
        {
            var export = Export(Model("Flags", Room(10, name)));

            // The document is titled "Flags", so that title is passed to Entry.
            Assert.Equal(expected, (bool)Entry(export, "Zones", 10, "Flags")[flag]);
        }

        [Fact]
        public void ZonesWithoutArea_AreLeftOut()
        {
            // Room 11 has no boundary and therefore no area, so room 10 is the only zone in the
            // export.
            var export = Export(Model("Zero", Room(10, "Office"), Room(11, "Store", placed: false)));

            Assert.NotNull(Entry(export, "Zones", 10, "Zero"));
            Assert.Single((JArray)export["Zones"]);
        }

        [Fact]
        public void ExportKeys_AreTheIdAndTheUrlSafeBase64OfTheDocumentTitle()
        {
            // "Tower?>" is VG93ZXI/Pg== in Base64; '/' becomes '_', the padding stays
            var export = Export(Model("Tower?>", Room(10, "Office")));

            // The entity key is the object's only property; the standard Base64 is changed by
            // replacing '/' with '_'.
            Assert.Equal("10_VG93ZXI_Pg==", ((JObject)export["Zones"][0]).Properties().Single().Name);
            // The level key has the same suffix, joined to level id 1.
            Assert.Equal("1_VG93ZXI_Pg==", ((JObject)export["Levels"][0]).Properties().Single().Name);
        }

        [Fact]
        public void DocumentWithoutTitle_StopsTheExportBeforeAnythingIsWritten()
        {
            var path = Path.Combine(Path.GetTempPath(), $"fire-safety-{Guid.NewGuid():N}.json");

            // A title of a single space counts as missing and causes an InvalidOperationException.
            var error = Assert.Throws<InvalidOperationException>(() => new FireSafetyRevitExporter().ExportToFile(Model(" ", Room(10, "Office")), path));

            Assert.Contains("document is required", error.Message);
            // The exception is thrown before the output file is created.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void Units_LengthsAndElevationsInMillimetres_AreasInSquareMetres_RawDoublesAsRead()
        {
            var export = Export(TestModels.Open("examples/fire-safety.json"));

            // 12 ft × 304.8 = 3657.6 mm.
            Assert.Equal(3657.6, (double)Entry(export, "Levels", 2)["Elevation"], 6);          // 12 ft
            // 3.28 ft × 304.8 = 999.744 mm.
            Assert.Equal(999.744, (double)Entry(export, "Doors", 301)["NominalWidth"], 6);     // DOOR_WIDTH 3.28 ft
            var wall = Entry(export, "Walls", 100);
            Assert.Equal(199.9488, (double)wall["WallThickness"], 6);                           // 0.656 ft
            Assert.Equal(3657.6, (double)wall["BoundingBoxMax"]["Z"], 6);                       // 12 ft high
            Assert.Equal(3657.6, (double)wall["UnconnectedHeight"], 6);
            Assert.Equal(0.0, (double)wall["BoundingBoxMin"]["Z"], 6);
            var staircase = Entry(export, "Zones", 200);
            // The staircase is 9.344 ft square, and square feet convert at 0.09290304 m² per ft².
            Assert.Equal(9.344 * 9.344 * 0.09290304, (double)staircase["Area"], 6);            // ft² -> m²
            // The X value is 1524 mm, which is 5 ft × 304.8.
            Assert.Equal(304.8, (double)staircase["X"] / 5, 6);                                // location 5 ft
            // GetDouble values go out as Revit stores them (feet): room height, floor thickness
            Assert.Equal(10.0, (double)staircase["Height"]);
            // Floor 410's thickness stays at 0.5, in feet.
            Assert.Equal(0.5, (double)Entry(export, "Floors", 410)["Thickness"]);
        }
    }
}
