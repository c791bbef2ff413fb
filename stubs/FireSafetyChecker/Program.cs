// Stand-in for the external fire-safety checker program (not that program): 002's ProcessTask
// starts it as
//
//   FireSafetyChecker "target folder" "source json" "code"
//
// It reads the fire-safety JSON that 001 exports (collections such as Zones and
// TemporaryRefugeSpaces, each a list of one-entry objects keyed by export key; lengths in
// millimetres) and writes <target folder>/<code>.json, the polylines that 002's
// ModelLineCoordinates reads: each key a list of polylines, each a list of {X, Y, Z} in mm.
//   MOE1_2  "Travel_Distance": for every zone that is not an exit, a line from the middle of its
//           boundary to the middle of the nearest exit zone on the same level.
//   MOE5    "TRS": the outline of every temporary refuge space (its bounding box, or Width x
//           Length about its location), closed.
// Everything is computed from the input. Exit codes: 0 written, 1 unreadable input, 2 bad
// arguments or a code this stand-in does not check.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FireSafetyChecker
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: FireSafetyChecker \"target folder\" \"source json\" \"code\"");
                return 2;
            }

            string targetFolder = args[0], source = args[1], code = args[2];
            Func<JObject, JObject> check;
            switch (code)
            {
                case "MOE1_2": check = TravelDistance; break;
                case "MOE5": check = RefugeSpaces; break;
                default:
                    Console.Error.WriteLine($"Unknown code '{code}': this checker knows MOE1_2 and MOE5.");
                    return 2;
            }

            JObject model;
            try
            {
                model = JObject.Parse(File.ReadAllText(source));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                Console.Error.WriteLine($"Cannot read {source}: {e.Message}");
                return 1;
            }

            Directory.CreateDirectory(targetFolder);
            var output = Path.Combine(targetFolder, code + ".json");
            File.WriteAllText(output, check(model).ToString(Formatting.Indented));
            Console.WriteLine($"{code}: wrote {output}");
            return 0;
        }

        /// <summary>MOE1_2: from each zone that is not an exit to the nearest exit zone on its level.</summary>
        private static JObject TravelDistance(JObject model)
        {
            var zones = Entities(model, "Zones")
                .Select(z => new { Zone = z, Middle = Middle(z) })
                .Where(z => z.Middle != null)
                .ToList();
            var lines = new JArray();
            foreach (var zone in zones.Where(z => Flag(z.Zone, "IsExit") != true))
            {
                var level = Text(zone.Zone, "Level");
                var exit = zones
                    .Where(z => Flag(z.Zone, "IsExit") == true && Text(z.Zone, "Level") == level)
                    .OrderBy(z => Distance(z.Middle, zone.Middle))
                    .FirstOrDefault();
                if (exit != null && Distance(exit.Middle, zone.Middle) > 0)
                    lines.Add(new JArray(Point(zone.Middle), Point(exit.Middle)));
            }

            return new JObject { ["Travel_Distance"] = lines };
        }

        /// <summary>MOE5: the closed outline of each temporary refuge space.</summary>
        private static JObject RefugeSpaces(JObject model)
        {
            var outlines = new JArray();
            foreach (var trs in Entities(model, "TemporaryRefugeSpaces"))
            {
                var min = ReadPoint(Field(trs, "BoundingBoxMin"));
                var max = ReadPoint(Field(trs, "BoundingBoxMax"));
                double[] low, high;
                if (min != null && max != null && max[0] > min[0] && max[1] > min[1])
                {
                    low = min;
                    high = max;
                }
                else
                {
                    var x = Number(trs, "X");
                    var y = Number(trs, "Y");
                    var width = Number(trs, "Width");
                    var length = Number(trs, "Length");
                    if (x == null || y == null || !(width > 0) || !(length > 0))
                        continue;
                    var z = Number(trs, "Z") ?? 0;
                    low = new[] { x.Value - width.Value / 2, y.Value - length.Value / 2, z };
                    high = new[] { x.Value + width.Value / 2, y.Value + length.Value / 2, z };
                }

                var corners = new[]
                {
                    new[] { low[0], low[1] }, new[] { high[0], low[1] }, new[] { high[0], high[1] },
                    new[] { low[0], high[1] }, new[] { low[0], low[1] }
                };
                outlines.Add(new JArray(corners.Select(c => Point(new[] { c[0], c[1], low[2] }))));
            }

            return new JObject { ["TRS"] = outlines };
        }

        /// <summary>The entities of a collection: each item is { "key": entity } (or the entity itself).</summary>
        private static IEnumerable<JObject> Entities(JObject model, string collection)
        {
            foreach (var item in (Field(model, collection) as JArray ?? new JArray()).OfType<JObject>())
            {
                var properties = item.Properties().ToList();
                if (properties.Count == 1 && properties[0].Value is JObject entity)
                    yield return entity;
                else
                    yield return item;
            }
        }

        /// <summary>The middle of a zone: the mean of its outer boundary's distinct points.</summary>
        private static double[] Middle(JObject zone)
        {
            var outer = (Field(zone, "BoundaryPoints") as JArray)?.FirstOrDefault() as JArray;
            var points = (outer ?? new JArray()).Select(ReadPoint).Where(p => p != null).ToList();
            if (points.Count > 1 && Distance(points[0], points[points.Count - 1]) < 1e-6)
                points.RemoveAt(points.Count - 1);
            if (points.Count < 3)
                return null;
            return Enumerable.Range(0, 3).Select(i => points.Average(p => p[i])).ToArray();
        }

        private static JToken Field(JObject o, string name) => o[name];

        private static string Text(JObject o, string name) => Field(o, name)?.Type == JTokenType.String ? Field(o, name).Value<string>() : null;

        private static bool? Flag(JObject o, string name) => Field(o, name)?.Type == JTokenType.Boolean ? Field(o, name).Value<bool>() : (bool?)null;

        private static double? Number(JObject o, string name)
        {
            var token = Field(o, name);
            return token != null && (token.Type == JTokenType.Float || token.Type == JTokenType.Integer) ? token.Value<double>() : (double?)null;
        }

        /// <summary>A point written as { "X", "Y", "Z" } or [x, y, z]; null when it is neither.</summary>
        private static double[] ReadPoint(JToken token)
        {
            if (token is JArray a && a.Count == 3)
                return a.Select(v => v.Value<double>()).ToArray();
            if (token is JObject o)
            {
                var x = Number(o, "X");
                var y = Number(o, "Y");
                if (x == null || y == null)
                    return null;
                return new[] { x.Value, y.Value, Number(o, "Z") ?? 0 };
            }
            return null;
        }

        private static JObject Point(double[] p) => new JObject { ["X"] = Math.Round(p[0], 3), ["Y"] = Math.Round(p[1], 3), ["Z"] = Math.Round(p[2], 3) };

        private static double Distance(double[] a, double[] b) => Math.Sqrt(Enumerable.Range(0, 3).Sum(i => (a[i] - b[i]) * (a[i] - b[i])));
    }
}
