// Stand-in for Revit's API (not Revit itself): rooms and areas with their boundaries, and rooms created
// from room boundary lines (Creation.Document.NewRoom / NewRoomBoundaryLines).
// A room's or area's "boundary" in the model file: closed loops of points ([x, y] or [x, y, z], feet),
// the outer loop first. Its area and perimeter parameters are computed from it when the file does not
// give them. A boundary segment is bounded by the wall whose face it lies on, or by the room separation
// line it lies on.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class SpatialElementBoundaryOptions { }

    public partial class BoundarySegment
    {
        private readonly Curve _curve;
        internal BoundarySegment(Curve curve, ElementId elementId) { _curve = curve; ElementId = elementId; }
        /// <summary>The element bounding the room along this segment, or InvalidElementId.</summary>
        public ElementId ElementId { get; }
        public Curve GetCurve() => _curve;
    }

    public abstract partial class SpatialElement
    {
        /// <summary>The boundary loops (outer first), at the level's elevation; empty when the element is not placed or not enclosed.</summary>
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            var result = new List<IList<BoundarySegment>>();
            foreach (var loop in BoundaryLoops())
            {
                var segments = new List<BoundarySegment>();
                for (int i = 0; i < loop.Count; i++)
                {
                    var a = loop[i]; var b = loop[(i + 1) % loop.Count];
                    if (a.DistanceTo(b) < Curve.ShortCurveTolerance) continue;
                    segments.Add(new BoundarySegment(Line.CreateBound(a, b), BoundingElement(a, b)));
                }
                if (segments.Count > 0) result.Add(segments);
            }
            return result;
        }

        internal List<List<XYZ>> BoundaryLoops() =>
            GeometryData.ReadLoops(Data["boundary"], LevelElevation).Select(l => l.Select(p => new XYZ(p.X, p.Y, LevelElevation)).ToList()).ToList();

        /// <summary>The wall whose face holds the segment, else the room separation line under it, else InvalidElementId.</summary>
        private ElementId BoundingElement(XYZ a, XYZ b)
        {
            const double tolerance = 0.01;
            var d = (b - a).Normalize();
            var m = (a + b) / 2;
            var z = LevelElevation + 1e-6;
            foreach (var wall in Document.Elements.OfType<Wall>())
            {
                if (!((wall.Location as LocationCurve)?.Curve is Line line) || wall.BaseZ > z || wall.TopZ <= z) continue;
                var p = line.GetEndPoint(0); var q = line.GetEndPoint(1);
                var w = new XYZ(q.X - p.X, q.Y - p.Y, 0).Normalize();
                if (Math.Abs(w.X * d.Y - w.Y * d.X) > 1e-6) continue;
                var along = (m.X - p.X) * w.X + (m.Y - p.Y) * w.Y;
                var across = Math.Abs((m.X - p.X) * -w.Y + (m.Y - p.Y) * w.X);
                var length = new XYZ(q.X - p.X, q.Y - p.Y, 0).GetLength();
                if (Math.Abs(across - wall.Width / 2) <= tolerance && along >= -tolerance && along <= length + tolerance) return wall.Id;
            }
            foreach (var separator in Document.Elements.OfType<CurveElement>().Where(c => c.CurveElementType == CurveElementType.RoomSeparation))
            {
                if (!(separator.GeometryCurve is Line line)) continue;
                var p = line.GetEndPoint(0); var q = line.GetEndPoint(1);
                if (Math.Abs(p.Z - LevelElevation) > tolerance) continue;
                if (GeometryData.DistanceToSegment(m, p, q) <= tolerance && GeometryData.DistanceToSegment(a, p, q) <= tolerance && GeometryData.DistanceToSegment(b, p, q) <= tolerance)
                    return separator.Id;
            }
            return ElementId.InvalidElementId;
        }

        /// <summary>The box around the boundary, from the level up by a room's height (an area is flat).</summary>
        internal override BoundingBoxXYZ ComputeBoundingBox()
        {
            var points = BoundaryLoops().SelectMany(l => l).ToList();
            if (points.Count == 0) return null;
            var bottom = LevelElevation + (this is Room r ? r.BaseOffset : 0.0);
            var top = this is Room room ? bottom + room.UnboundedHeight : bottom;
            return new BoundingBoxXYZ { Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), bottom), Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), top) };
        }

        /// <summary>Gives a placed element its computed area and perimeter when the model file does not.</summary>
        protected internal override void OnLoaded()
        {
            base.OnLoaded();
            AddComputedParameters();
        }

        internal void AddComputedParameters()
        {
            var loops = BoundaryLoops();
            if (loops.Count == 0) return;
            if (get_Parameter(BuiltInParameter.ROOM_AREA) == null)
                AddParameter("Area", StorageType.Double, GeometryData.RegionArea(loops), SpecTypeId.Area, BuiltInParameter.ROOM_AREA).IsReadOnly = true;
            if (get_Parameter(BuiltInParameter.ROOM_PERIMETER) == null)
                AddParameter("Perimeter", StorageType.Double, loops.Sum(l => l.Select((p, i) => p.DistanceTo(l[(i + 1) % l.Count])).Sum()), SpecTypeId.Length, BuiltInParameter.ROOM_PERIMETER).IsReadOnly = true;
        }
    }

    internal static partial class GeometryData
    {
        /// <summary>The area inside the outer loop less the inner loops.</summary>
        public static double RegionArea(List<List<XYZ>> loops) =>
            loops.Count == 0 ? 0 : Math.Abs(PolygonArea(loops[0])) - loops.Skip(1).Sum(l => Math.Abs(PolygonArea(l)));
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room
    {
        /// <summary>ROOM_HEIGHT, else 8 ft (the limit offset a new room gets).</summary>
        public double UnboundedHeight => DoubleParameter(BuiltInParameter.ROOM_HEIGHT, 8.0);
        public double BaseOffset => DoubleParameter(BuiltInParameter.ROOM_LOWER_OFFSET, 0.0);
        /// <summary>ROOM_VOLUME, else area times unbounded height.</summary>
        public double Volume => DoubleParameter(BuiltInParameter.ROOM_VOLUME, Area * UnboundedHeight);

        /// <summary>True for a point within the room's plan region (edges included) and its height range.</summary>
        public bool IsPointInRoom(XYZ point)
        {
            var loops = BoundaryLoops();
            if (loops.Count == 0) return false;
            var bottom = LevelElevation + BaseOffset;
            if (point.Z < bottom - 1e-6 || point.Z > bottom + UnboundedHeight + 1e-6) return false;
            if (!GeometryData.Contains(loops[0], point, 1e-6)) return false;
            return !loops.Skip(1).Any(l => GeometryData.Contains(l, point, 0) && Enumerable.Range(0, l.Count).All(i => GeometryData.DistanceToSegment(point, l[i], l[(i + 1) % l.Count]) > 1e-6));
        }

        /// <summary>The first room of the document existing in the phase (created in it or before) that contains the point.</summary>
        internal static Room At(Document document, Phase phase, XYZ point)
        {
            if (document == null) return null;
            var phases = document.Phases.Cast<Phase>().Select(p => p.Id).ToList();
            var phaseIndex = phase == null ? int.MaxValue : phases.IndexOf(phase.Id);
            return document.Elements.OfType<Room>()
                .Where(r => phaseIndex < 0 || phases.IndexOf(r.CreatedPhaseId) <= phaseIndex)
                .FirstOrDefault(r => r.IsPointInRoom(point));
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;

    public partial class Document
    {
        /// <summary>Creates room separation lines (model curves) on the sketch plane, on the view's level.</summary>
        public ModelCurveArray NewRoomBoundaryLines(SketchPlane sketchPlane, CurveArray curves, View view)
        {
            var array = new ModelCurveArray();
            var levelId = view?.LevelId ?? ElementId.InvalidElementId;
            foreach (Curve curve in curves)
                array.Append(CurveElement.Create<ModelCurve>(Owner, curve, sketchPlane, CurveElementType.RoomSeparation, BuiltInCategory.OST_RoomSeparationLines, levelId));
            return array;
        }

        /// <summary>
        /// Places a room at the point on the level. Its outer boundary is the smallest closed loop of room
        /// separation lines on the level around the point; its inner loops are the outlines of the groups
        /// of walls inside that loop (each wall taken as its plan box). With no loop around the point the
        /// room is placed but not enclosed (no boundary, no area), as in Revit.
        /// </summary>
        public Room NewRoom(Level level, UV point)
        {
            var location = new XYZ(point.U, point.V, level.Elevation);
            var room = new Room { LevelId = level.Id };
            room.Data["location"] = GeometryData.Write(location);
            var loops = RoomRegion.Compute(Owner, level, location);
            if (loops.Count > 0)
                room.Data["boundary"] = new JArray(loops.Select(l => new JArray(l.Select(GeometryData.Write))));
            var number = Owner.Elements.OfType<Room>().Count() + 1;
            room.AddParameter("Name", StorageType.String, "Room", null, BuiltInParameter.ROOM_NAME);
            room.AddParameter("Number", StorageType.String, number.ToString(), null, BuiltInParameter.ROOM_NUMBER);
            room.Document = Owner;
            room.AddComputedParameters();
            return Owner.AddElement(room);
        }
    }

    /// <summary>The region a new room fills (see NewRoom).</summary>
    internal static class RoomRegion
    {
        public static List<List<XYZ>> Compute(Autodesk.Revit.DB.Document document, Level level, XYZ point)
        {
            var z = level.Elevation;
            var outer = SeparationLoops(document, level)
                .Where(l => GeometryData.Contains(l, point))
                .OrderBy(l => Math.Abs(GeometryData.PolygonArea(l)))
                .FirstOrDefault();
            if (outer == null) return new List<List<XYZ>>();
            if (GeometryData.PolygonArea(outer) < 0) outer.Reverse();

            var boxes = document.Elements.OfType<Wall>()
                .Where(w => w.BaseZ <= z + 1e-6 && w.TopZ > z + 1e-6)
                .Select(w => w.Footprint()).Where(f => f != null)
                .Where(f => f.All(p => GeometryData.Contains(outer, p)))
                .Select(f => (minX: f.Min(p => p.X), minY: f.Min(p => p.Y), maxX: f.Max(p => p.X), maxY: f.Max(p => p.Y)))
                .ToList();
            var loops = new List<List<XYZ>> { outer.Select(p => new XYZ(p.X, p.Y, z)).ToList() };
            foreach (var outline in Outlines(boxes))
            {
                // inner loops run clockwise, the room on their left
                if (GeometryData.PolygonArea(outline) > 0) outline.Reverse();
                loops.Add(outline.Select(p => new XYZ(p.X, p.Y, z)).ToList());
            }
            return loops;
        }

        /// <summary>Closed chains of the level's room separation lines (straight ones), as point loops.</summary>
        private static List<List<XYZ>> SeparationLoops(Autodesk.Revit.DB.Document document, Level level)
        {
            var segments = document.Elements.OfType<CurveElement>()
                .Where(c => c.CurveElementType == CurveElementType.RoomSeparation)
                .Where(c => c.LevelId == level.Id || (c.GeometryCurve != null && Math.Abs(c.GeometryCurve.GetEndPoint(0).Z - level.Elevation) < 1e-6))
                .Select(c => c.GeometryCurve).OfType<Line>()
                .Select(l => (a: l.GetEndPoint(0), b: l.GetEndPoint(1))).ToList();
            var used = new bool[segments.Count];
            var loops = new List<List<XYZ>>();
            for (int s = 0; s < segments.Count; s++)
            {
                if (used[s]) continue;
                used[s] = true;
                var loop = new List<XYZ> { segments[s].a };
                var end = segments[s].b;
                while (!end.IsAlmostEqualTo(loop[0], 1e-6))
                {
                    var next = Enumerable.Range(0, segments.Count).Where(i => !used[i] && (segments[i].a.IsAlmostEqualTo(end, 1e-6) || segments[i].b.IsAlmostEqualTo(end, 1e-6))).DefaultIfEmpty(-1).First();
                    if (next < 0) { loop = null; break; }
                    used[next] = true;
                    loop.Add(end);
                    end = segments[next].a.IsAlmostEqualTo(end, 1e-6) ? segments[next].b : segments[next].a;
                }
                if (loop != null && loop.Count >= 3) loops.Add(loop);
            }
            return loops;
        }

        /// <summary>The outlines of the groups of boxes (holes filled), counter-clockwise, collinear points merged.</summary>
        private static List<List<XYZ>> Outlines(List<(double minX, double minY, double maxX, double maxY)> boxes)
        {
            var result = new List<List<XYZ>>();
            if (boxes.Count == 0) return result;
            var xs = Distinct(boxes.SelectMany(b => new[] { b.minX, b.maxX }));
            var ys = Distinct(boxes.SelectMany(b => new[] { b.minY, b.maxY }));
            int nx = xs.Count - 1, ny = ys.Count - 1;
            // cells padded by one ring of empty cells: cell (i, j) spans xs[i-1]..xs[i], ys[j-1]..ys[j]
            var filled = new bool[nx + 2, ny + 2];
            for (int i = 1; i <= nx; i++)
                for (int j = 1; j <= ny; j++)
                {
                    double cx = (xs[i - 1] + xs[i]) / 2, cy = (ys[j - 1] + ys[j]) / 2;
                    filled[i, j] = boxes.Any(b => cx > b.minX && cx < b.maxX && cy > b.minY && cy < b.maxY);
                }
            var outside = Flood(nx + 2, ny + 2, (0, 0), c => !filled[c.Item1, c.Item2]);
            var inside = new bool[nx + 2, ny + 2];
            for (int i = 0; i < nx + 2; i++) for (int j = 0; j < ny + 2; j++) inside[i, j] = !outside.Contains((i, j));
            var seen = new HashSet<(int, int)>();
            for (int i = 1; i <= nx; i++)
                for (int j = 1; j <= ny; j++)
                {
                    if (!inside[i, j] || seen.Contains((i, j))) continue;
                    var component = Flood(nx + 2, ny + 2, (i, j), c => inside[c.Item1, c.Item2]);
                    seen.UnionWith(component);
                    result.Add(Trace(component, xs, ys));
                }
            return result;
        }

        private static List<double> Distinct(IEnumerable<double> values)
        {
            var list = new List<double>();
            foreach (var v in values.OrderBy(v => v)) if (list.Count == 0 || v - list[list.Count - 1] > 1e-6) list.Add(v);
            return list;
        }

        private static HashSet<(int, int)> Flood(int width, int height, (int, int) start, Func<(int, int), bool> passable)
        {
            var set = new HashSet<(int, int)> { start };
            var stack = new Stack<(int, int)>(); stack.Push(start);
            while (stack.Count > 0)
            {
                var (i, j) = stack.Pop();
                foreach (var n in new[] { (i + 1, j), (i - 1, j), (i, j + 1), (i, j - 1) })
                    if (n.Item1 >= 0 && n.Item2 >= 0 && n.Item1 < width && n.Item2 < height && !set.Contains(n) && passable(n)) { set.Add(n); stack.Push(n); }
            }
            return set;
        }

        /// <summary>The boundary of a group of cells, walked with the cells on the left; grid corner (i, j) is (xs[i], ys[j]).</summary>
        private static List<XYZ> Trace(HashSet<(int, int)> cells, List<double> xs, List<double> ys)
        {
            // cell (i, j) has corners (i-1, j-1) .. (i, j)
            var edges = new Dictionary<(int, int), (int, int)>();
            foreach (var (i, j) in cells)
            {
                if (!cells.Contains((i, j - 1))) edges[(i - 1, j - 1)] = (i, j - 1);   // bottom, going +x
                if (!cells.Contains((i + 1, j))) edges[(i, j - 1)] = (i, j);           // right, going +y
                if (!cells.Contains((i, j + 1))) edges[(i, j)] = (i - 1, j);           // top, going -x
                if (!cells.Contains((i - 1, j))) edges[(i - 1, j)] = (i - 1, j - 1);   // left, going -y
            }
            var start = edges.Keys.OrderBy(k => k.Item2).ThenBy(k => k.Item1).First();
            var corners = new List<(int, int)>();
            var at = start;
            do { corners.Add(at); at = edges[at]; } while (at != start && corners.Count <= edges.Count);
            // keep only the corners where the direction turns
            var kept = corners.Where((c, k) =>
            {
                var prev = corners[(k - 1 + corners.Count) % corners.Count]; var next = corners[(k + 1) % corners.Count];
                return (c.Item1 - prev.Item1) * (next.Item2 - c.Item2) - (c.Item2 - prev.Item2) * (next.Item1 - c.Item1) != 0;
            }).ToList();
            return kept.Select(c => new XYZ(xs[c.Item1], ys[c.Item2], 0)).ToList();
        }
    }
}
