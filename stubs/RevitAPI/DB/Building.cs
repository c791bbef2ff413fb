// Stand-in for Revit's API (not Revit itself): building elements: walls, floors, ceilings and their
// types with compound structures and materials, sketches, phases, stairs with runs and landings,
// the rooms a door or window leads between, links to other model files, and the bounding-box based
// intersection filters. Model-file fields are listed in ModelFile.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>The model file's "createdPhase", else the document's last phase (where new elements go).</summary>
        public ElementId CreatedPhaseId =>
            Data["createdPhase"] != null ? new ElementId(Data.Value<long>("createdPhase"))
                : Document?.Phases.Cast<Phase>().LastOrDefault()?.Id ?? ElementId.InvalidElementId;

        internal Level LevelElement => Document?.GetElement(LevelId) as Level;
        internal double LevelElevation => LevelElement?.Elevation ?? 0.0;
        internal double DoubleParameter(BuiltInParameter parameter, double fallback) =>
            get_Parameter(parameter) is Parameter p && p.StorageType == StorageType.Double && p.HasValue ? p.AsDouble() : fallback;
    }

    public partial class Material : Element { }

    public partial class Phase : Element { }

    public partial class PhaseArray : IEnumerable
    {
        private readonly List<Phase> _phases;
        internal PhaseArray(IEnumerable<Phase> phases) { _phases = phases.ToList(); }
        public IEnumerator GetEnumerator() => _phases.GetEnumerator();
    }

    public partial class Document
    {
        /// <summary>The phases in their order (the model file's Phase elements in id order).</summary>
        public PhaseArray Phases => new PhaseArray(Elements.OfType<Phase>());
    }

    public partial class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width, ElementId materialId) { Width = width; MaterialId = materialId; }
        public double Width { get; set; }
        public ElementId MaterialId { get; set; }
    }

    public partial class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> _layers;
        internal CompoundStructure(IEnumerable<CompoundStructureLayer> layers) { _layers = layers.ToList(); }
        public IList<CompoundStructureLayer> GetLayers() => _layers.ToList();
        public double GetWidth() => _layers.Sum(l => l.Width);
    }

    /// <summary>A wall, floor or ceiling type; "layers": [{ "material": id, "width": feet }] is its compound structure.</summary>
    public partial class HostObjAttributes : ElementType
    {
        public CompoundStructure GetCompoundStructure()
        {
            if (!(Data["layers"] is JArray layers)) return null;
            return new CompoundStructure(layers.Select(l => new CompoundStructureLayer(
                l.Value<double?>("width") ?? 0.0, new ElementId(l.Value<long?>("material") ?? -1))));
        }
    }

    public partial class WallType : HostObjAttributes
    {
        public WallType() { BuiltInCategory = BuiltInCategory.OST_Walls; }
        public double Width => DoubleParameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM, GetCompoundStructure()?.GetWidth() ?? 0.0);
    }

    public partial class FloorType : HostObjAttributes { public FloorType() { BuiltInCategory = BuiltInCategory.OST_Floors; } }

    public partial class CeilingType : HostObjAttributes { public CeilingType() { BuiltInCategory = BuiltInCategory.OST_Ceilings; } }

    public partial class HostObject : Element { }

    /// <summary>
    /// A wall along its location "curve" on its level. It rises from the level plus WALL_BASE_OFFSET to
    /// the level of WALL_HEIGHT_TYPE plus WALL_TOP_OFFSET, or by "height" (feet, default 10) when unconnected;
    /// an unconnected wall gets that height as its WALL_USER_HEIGHT_PARAM.
    /// </summary>
    public partial class Wall : HostObject
    {
        public Wall() { BuiltInCategory = BuiltInCategory.OST_Walls; }

        protected internal override void OnLoaded()
        {
            base.OnLoaded();
            if (get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE) == null && get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM) == null)
                AddParameter("Unconnected Height", StorageType.Double, Data.Value<double?>("height") ?? 10.0, SpecTypeId.Length, BuiltInParameter.WALL_USER_HEIGHT_PARAM);
        }

        public WallType WallType => Document?.GetElement(TypeId) as WallType;
        public double Width => WallType?.Width ?? 0.0;

        internal double BaseZ => LevelElevation + DoubleParameter(BuiltInParameter.WALL_BASE_OFFSET, 0.0);
        internal double TopZ =>
            get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE)?.AsElementId() is ElementId top && Document?.GetElement(top) is Level topLevel
                ? topLevel.Elevation + DoubleParameter(BuiltInParameter.WALL_TOP_OFFSET, 0.0)
                : BaseZ + DoubleParameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM, Data.Value<double?>("height") ?? 10.0);

        /// <summary>The plan rectangle of a straight wall: its location line widened by half the width each side.</summary>
        internal List<XYZ> Footprint()
        {
            if (!((Location as LocationCurve)?.Curve is Curve curve)) return null;
            var points = curve.Tessellate();
            var a = points[0]; var b = points[points.Count - 1];
            var d = new XYZ(b.X - a.X, b.Y - a.Y, 0).Normalize();
            var n = new XYZ(-d.Y, d.X, 0) * (Width / 2);
            if (curve is Line)
            {
                // an end joined to another wall (touching its location line) reaches across that wall's
                // half width, so that joined walls close their corners
                if (JoinedAt(a)) a -= d * (Width / 2);
                if (JoinedAt(b)) b += d * (Width / 2);
                return new List<XYZ> { a - n, b - n, b + n, a + n }.Select(p => new XYZ(p.X, p.Y, 0)).ToList();
            }
            // a curved wall: the box around its tessellation, widened
            var w = Width / 2;
            double minX = points.Min(p => p.X) - w, minY = points.Min(p => p.Y) - w, maxX = points.Max(p => p.X) + w, maxY = points.Max(p => p.Y) + w;
            return new List<XYZ> { new XYZ(minX, minY, 0), new XYZ(maxX, minY, 0), new XYZ(maxX, maxY, 0), new XYZ(minX, maxY, 0) };
        }

        private bool JoinedAt(XYZ end) =>
            Document != null && Document.Elements.OfType<Wall>().Any(w => w != this && w.LevelId == LevelId
                && (w.Location as LocationCurve)?.Curve is Line other
                && GeometryData.DistanceToSegment(end, other.GetEndPoint(0), other.GetEndPoint(1)) <= 1e-6);

        internal override BoundingBoxXYZ ComputeBoundingBox()
        {
            var footprint = Footprint();
            if (footprint == null) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(footprint.Min(p => p.X), footprint.Min(p => p.Y), BaseZ),
                Max = new XYZ(footprint.Max(p => p.X), footprint.Max(p => p.Y), TopZ),
            };
        }
    }

    /// <summary>A sketch; "profile" is a list of closed loops of points ([x, y] or [x, y, z], feet).</summary>
    public partial class Sketch : Element
    {
        public CurveArrArray Profile
        {
            get
            {
                var profile = new CurveArrArray();
                foreach (var loop in Loops())
                {
                    var curves = new CurveArray();
                    for (int i = 0; i < loop.Count; i++) curves.Append(Line.CreateBound(loop[i], loop[(i + 1) % loop.Count]));
                    profile.Append(curves);
                }
                return profile;
            }
        }

        internal List<List<XYZ>> Loops() => GeometryData.ReadLoops(Data["profile"]);
    }

    /// <summary>Floors and ceilings: a sketched slab; the bounding box spans the sketch in plan and the slab's height range.</summary>
    public abstract partial class CeilingAndFloor : HostObject
    {
        public ElementId SketchId => new ElementId(Data.Value<long?>("sketch") ?? -1);

        internal abstract (double bottom, double top) HeightRange();

        internal override BoundingBoxXYZ ComputeBoundingBox()
        {
            var loops = (Document?.GetElement(SketchId) as Sketch)?.Loops();
            if (loops == null || loops.Count == 0) return null;
            var points = loops.SelectMany(l => l).ToList();
            var (bottom, top) = HeightRange();
            return new BoundingBoxXYZ { Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), bottom), Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), top) };
        }
    }

    /// <summary>A floor: its top at the level plus "heightOffset" (feet), FLOOR_ATTR_THICKNESS_PARAM below it.</summary>
    public partial class Floor : CeilingAndFloor
    {
        public Floor() { BuiltInCategory = BuiltInCategory.OST_Floors; }
        public FloorType FloorType => Document?.GetElement(TypeId) as FloorType;

        internal override (double bottom, double top) HeightRange()
        {
            var top = LevelElevation + (Data.Value<double?>("heightOffset") ?? 0.0);
            var thickness = DoubleParameter(BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM, FloorType?.GetCompoundStructure()?.GetWidth() ?? 0.0);
            return (top - thickness, top);
        }
    }

    /// <summary>A ceiling: its bottom at the level plus "heightOffset" (feet), its type's layers (or "thickness") above it.</summary>
    public partial class Ceiling : CeilingAndFloor
    {
        public Ceiling() { BuiltInCategory = BuiltInCategory.OST_Ceilings; }

        internal override (double bottom, double top) HeightRange()
        {
            var bottom = LevelElevation + (Data.Value<double?>("heightOffset") ?? 0.0);
            var type = Document?.GetElement(TypeId) as CeilingType;
            return (bottom, bottom + (Data.Value<double?>("thickness") ?? type?.GetCompoundStructure()?.GetWidth() ?? 0.0));
        }
    }

    public partial class FamilyInstance
    {
        /// <summary>
        /// Which way the instance faces in plan: the model file's "facing" ([x, y]), default +Y, turned
        /// by its "rotation".
        /// </summary>
        public XYZ FacingOrientation
        {
            get
            {
                var f = GeometryData.ReadPoint(Data["facing"]) ?? XYZ.BasisY;
                var r = (Location as LocationPoint)?.Rotation ?? 0.0;
                return new XYZ(f.X * Math.Cos(r) - f.Y * Math.Sin(r), f.X * Math.Sin(r) + f.Y * Math.Cos(r), 0).Normalize();
            }
        }

        /// <summary>The room the instance faces into (a door's or window's "to" side) in the phase.</summary>
        public Room get_ToRoom(Phase phase) => RoomBeside(phase, +1);
        /// <summary>The room behind the instance (the "from" side) in the phase.</summary>
        public Room get_FromRoom(Phase phase) => RoomBeside(phase, -1);

        /// <summary>The model file's "room", else the room of the phase containing the instance's location point.</summary>
        public Room get_Room(Phase phase)
        {
            if (Data["room"] != null) return Room;
            var point = (Location as LocationPoint)?.Point;
            return point == null ? null : Room.At(Document, phase, point);
        }

        /// <summary>A point half the host wall's width plus 0.5 ft to one side of the instance, and the room there.</summary>
        private Room RoomBeside(Phase phase, int side)
        {
            var point = (Location as LocationPoint)?.Point;
            if (point == null) return null;
            var offset = ((Host as Wall)?.Width ?? 0.0) / 2 + 0.5;
            return Room.At(Document, phase, point + FacingOrientation * (side * offset));
        }
    }

    /// <summary>A link type (the type of RevitLinkInstance elements, see Phase2.cs); "loaded": false marks it unloaded.</summary>
    public partial class RevitLinkType : ElementType
    {
        public RevitLinkType() { BuiltInCategory = BuiltInCategory.OST_RvtLinks; }
        internal bool Loaded => Data.Value<bool?>("loaded") ?? true;

        /// <summary>True when the type is loaded and its instances' model files can be read.</summary>
        public static bool IsLoaded(Document document, ElementId typeId)
        {
            if (!(document.GetElement(typeId) is RevitLinkType type)) throw new Exceptions.ArgumentException("The id is not a link type.");
            return type.Loaded && document.Elements.OfType<RevitLinkInstance>().Where(i => i.TypeId == typeId).Any(i => i.GetLinkDocument() != null);
        }
    }

    /// <summary>Elements whose bounding box meets the outline (touching counts).</summary>
    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline _outline;
        public BoundingBoxIntersectsFilter(Outline outline) { _outline = outline; }
        public override bool PassesFilter(Element element)
        {
            var box = element.get_BoundingBox(null);
            return box != null && new Outline(box.Min, box.Max).Intersects(_outline, 0.0);
        }
    }

    /// <summary>Elements whose geometry (their bounding box, in the stand-in) shares a volume with the solid.</summary>
    public class ElementIntersectsSolidFilter : ElementFilter
    {
        private readonly Solid _solid;
        public ElementIntersectsSolidFilter(Solid solid) { _solid = solid; }
        public override bool PassesFilter(Element element)
        {
            var box = element.get_BoundingBox(null);
            return box != null && _solid.IntersectsBox(box.Min, box.Max);
        }
    }

    internal static partial class GeometryData
    {
        /// <summary>Closed loops of points: [[[x, y], [x, y], ...], ...]; z defaults to the given value.</summary>
        public static List<List<XYZ>> ReadLoops(JToken token, double z = 0) =>
            (token as JArray)?.OfType<JArray>().Select(l => l.Select(p => ReadPoint(p, z)).Where(p => p != null).ToList()).Where(l => l.Count >= 3).ToList()
            ?? new List<List<XYZ>>();
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>
    /// A stair: its runs and landings are the StairsRun/StairsLanding elements whose "stairs" is its id;
    /// "baseElevation" (feet) defaults to its level's elevation.
    /// </summary>
    public partial class Stairs : Element
    {
        public Stairs() { BuiltInCategory = BuiltInCategory.OST_Stairs; }
        public double BaseElevation => Data.Value<double?>("baseElevation") ?? LevelElevation;
        public ICollection<ElementId> GetStairsRuns() => Parts<StairsRun>();
        public ICollection<ElementId> GetStairsLandings() => Parts<StairsLanding>();
        private ICollection<ElementId> Parts<T>() where T : Element =>
            Document?.Elements.OfType<T>().Where(p => StairsParts.StairsId(p) == Id).Select(p => p.Id).ToList() ?? new List<ElementId>();
    }

    /// <summary>Runs and landings: "stairs" (id), "path" (points of the walking line, feet), elevations relative to the stair's base.</summary>
    internal static class StairsParts
    {
        internal static ElementId StairsId(Element part) => new ElementId(part.Data.Value<long?>("stairs") ?? -1);

        internal static CurveLoop Path(Element part)
        {
            var loop = new CurveLoop();
            var points = (part.Data["path"] as JArray)?.Select(p => GeometryData.ReadPoint(p)).Where(p => p != null).ToList() ?? new List<XYZ>();
            for (int i = 0; i + 1 < points.Count; i++) loop.Append(Line.CreateBound(points[i], points[i + 1]));
            return loop;
        }
    }

    /// <summary>A run: "runWidth", "baseElevation", "topElevation" (feet); its box spans the path widened by the run width.</summary>
    public partial class StairsRun : Element
    {
        public CurveLoop GetStairsPath() => StairsParts.Path(this);
        internal Stairs Stairs => Document?.GetElement(StairsParts.StairsId(this)) as Stairs;
        public double ActualRunWidth => Data.Value<double?>("runWidth") ?? 0.0;
        public double BaseElevation => Data.Value<double?>("baseElevation") ?? 0.0;
        public double TopElevation => Data.Value<double?>("topElevation") ?? 0.0;

        internal override BoundingBoxXYZ ComputeBoundingBox()
        {
            var curves = GetStairsPath().ToList();
            if (curves.Count == 0) return null;
            var corners = new List<XYZ>();
            foreach (var c in curves)
            {
                var a = c.GetEndPoint(0); var b = c.GetEndPoint(1);
                var d = (b - a).Normalize(); var n = new XYZ(-d.Y, d.X, 0) * (ActualRunWidth / 2);
                corners.AddRange(new[] { a - n, a + n, b - n, b + n });
            }
            var stairBase = Stairs?.BaseElevation ?? 0.0;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(corners.Min(p => p.X), corners.Min(p => p.Y), stairBase + BaseElevation),
                Max = new XYZ(corners.Max(p => p.X), corners.Max(p => p.Y), stairBase + TopElevation),
            };
        }
    }

    public partial class StairsLanding : Element
    {
        public CurveLoop GetStairsPath() => StairsParts.Path(this);
    }
}
