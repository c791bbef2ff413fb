// Stand-in for Revit's API (not Revit itself): where an element stands (a point or a curve), its
// bounding box and its geometry, read from the model file:
//   "location": [x, y, z] (feet) with "rotation" (radians) -> LocationPoint
//   "curve": [[x, y, z], [x, y, z]] a line; [[start], [end], [point on arc]] an arc -> LocationCurve
//   "bbox": { "min": [x, y, z], "max": [x, y, z] } -> get_BoundingBox; element kinds may compute one instead.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>The model file's "curve" (a LocationCurve) or "location" (a LocationPoint); null when neither.</summary>
        public virtual Location Location
        {
            get
            {
                var curve = ReadCurve(Data["curve"]);
                if (curve != null) return new LocationCurve(curve);
                var point = GeometryData.ReadPoint(Data["location"], (Document?.GetElement(LevelId) as Level)?.Elevation ?? 0);
                return point == null ? null : new LocationPoint(point, Data.Value<double?>("rotation") ?? 0.0);
            }
        }

        /// <summary>The model file's "bbox", else the box the element's kind computes; null when neither.</summary>
        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            if (Data["bbox"] is JObject box)
            {
                var min = GeometryData.ReadPoint(box["min"]); var max = GeometryData.ReadPoint(box["max"]);
                if (min != null && max != null) return new BoundingBoxXYZ { Min = min, Max = max };
            }
            return ComputeBoundingBox();
        }

        /// <summary>A box from the element's own geometry; the base has none.</summary>
        internal virtual BoundingBoxXYZ ComputeBoundingBox() => null;

        /// <summary>The element's geometry: one box solid of its bounding box (null when it has none).</summary>
        public GeometryElement get_Geometry(Options options)
        {
            var box = get_BoundingBox(null);
            if (box == null || box.Max.Z - box.Min.Z <= 0) return null;
            return new GeometryElement(new List<GeometryObject> { Solid.FromBox(box.Min, box.Max) });
        }

        /// <summary>A line from two points, an arc from three (start, end, a point on the arc).</summary>
        internal static Curve ReadCurve(JToken token)
        {
            if (!(token is JArray a) || a.Count < 2) return null;
            var start = GeometryData.ReadPoint(a[0]); var end = GeometryData.ReadPoint(a[1]);
            if (a.Count > 2) return Arc.Create(start, end, GeometryData.ReadPoint(a[2]));
            return Line.CreateBound(start, end);
        }

        internal static JArray WriteCurve(Curve curve) =>
            curve is Line ? new JArray(GeometryData.Write(curve.GetEndPoint(0)), GeometryData.Write(curve.GetEndPoint(1)))
                : new JArray(GeometryData.Write(curve.GetEndPoint(0)), GeometryData.Write(curve.GetEndPoint(1)), GeometryData.Write(curve.Evaluate(0.5, true)));
    }

    public abstract partial class Location { }

    public partial class LocationPoint : Location
    {
        internal LocationPoint(XYZ point, double rotation) { Point = point; Rotation = rotation; }
        public XYZ Point { get; }
        public double Rotation { get; }
    }

    public partial class LocationCurve : Location
    {
        internal LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; }
    }
}
