using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using LANBEREX.FireSafety.Serialization.Entity;
using Tuna.Revit.Extensions;
using Curve = Autodesk.Revit.DB.Curve;
using Element = Autodesk.Revit.DB.Element;

namespace LANBEREX.FireSafety.Export.Revit.Internal;

/// <summary>
/// Reads element geometry (Revit's feet) as millimetres: boundaries, location points, curve end
/// points and bounding boxes.
/// </summary>
internal static class RevitGeometryExtractor
{
    /// <summary>
    /// The boundary loops of a room or area, outer loop first: per loop the curve segments and the
    /// loop's points (each segment's start, plus the inner points of curved segments). Never null; an
    /// unplaced or unenclosed element gives two empty lists.
    /// </summary>
    public static (List<List<CurveSegment>> Boundary, List<List<Point3d>> BoundaryPoints) TryGetSpatialElementBoundaryMillimeters(this SpatialElement spatialElement)
    {
        var boundary = new List<List<CurveSegment>>();
        var boundaryPoints = new List<List<Point3d>>();
        IList<IList<BoundarySegment>>? loops = spatialElement.GetBoundarySegments(new SpatialElementBoundaryOptions());
        if (loops is null)
            return (boundary, boundaryPoints);
        foreach (IList<BoundarySegment> loop in loops)
        {
            var segments = new List<CurveSegment>();
            var points = new List<Point3d>();
            foreach (BoundarySegment segment in loop)
            {
                Curve? curve = segment.GetCurve();
                if (curve is null)
                    continue;
                segments.Add(CreateCurveSegmentMillimeters(curve));
                IList<XYZ> tessellation = curve.Tessellate();
                points.AddRange(tessellation.Take(tessellation.Count - 1).Select(ToMillimeters));
            }
            if (segments.Count == 0)
                continue;
            boundary.Add(segments);
            boundaryPoints.Add(points);
        }
        return (boundary, boundaryPoints);
    }

    /// <summary>The point of a point-placed element, else null.</summary>
    public static Point3d? TryGetLocationPointMillimeters(Element element) =>
        element.Location is LocationPoint locationPoint ? ToMillimeters(locationPoint.Point) : null;

    /// <summary>
    /// The end points of a curve-placed element. Without a location curve they come from the bounding
    /// box (the mapper's bounding-box fallback): the middle line of its longer plan side at its
    /// bottom; without either, (null, null).
    /// </summary>
    public static (Point3d? Start, Point3d? End) TryGetCurveEndpointsMillimeters(Element element)
    {
        if (element.Location is LocationCurve { Curve: { } curve })
            return (ToMillimeters(curve.GetEndPoint(0)), ToMillimeters(curve.GetEndPoint(1)));
        BoundingBoxXYZ? box = element.get_BoundingBox(null);
        if (box is null)
            return (null, null);
        XYZ min = box.Transform.OfPoint(box.Min);
        XYZ max = box.Transform.OfPoint(box.Max);
        double midX = (min.X + max.X) / 2, midY = (min.Y + max.Y) / 2;
        return max.X - min.X >= max.Y - min.Y
            ? (ToMillimeters(new XYZ(min.X, midY, min.Z)), ToMillimeters(new XYZ(max.X, midY, min.Z)))
            : (ToMillimeters(new XYZ(midX, min.Y, min.Z)), ToMillimeters(new XYZ(midX, max.Y, min.Z)));
    }

    public static CurveSegment CreateCurveSegmentMillimeters(Curve curve)
    {
        var segment = new CurveSegment
        {
            Type = curve switch
            {
                Line => "Line",
                Arc => "Arc",
                Ellipse => "Ellipse",
                _ => curve.GetType().Name
            },
            StartPoint = ToMillimeters(curve.GetEndPoint(0)),
            EndPoint = ToMillimeters(curve.GetEndPoint(1)),
        };
        if (curve is Arc arc)
        {
            segment.Center = ToMillimeters(arc.Center);
            segment.Radius = arc.Radius.FeetToMillimeters();
        }
        return segment;
    }

    /// <summary>The element's bounding box as (Max, Min), in that order; (null, null) without one.</summary>
    public static (Point3d? Max, Point3d? Min) TryGetBoundingBoxMillimeters(Element element)
    {
        BoundingBoxXYZ? box = element.get_BoundingBox(null);
        if (box is null)
            return (null, null);
        return (ToMillimeters(box.Transform.OfPoint(box.Max)), ToMillimeters(box.Transform.OfPoint(box.Min)));
    }

    private static Point3d ToMillimeters(XYZ point) => new()
    {
        X = point.X.FeetToMillimeters(),
        Y = point.Y.FeetToMillimeters(),
        Z = point.Z.FeetToMillimeters()
    };
}
