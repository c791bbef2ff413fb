namespace LANBEREX.FireSafety.Serialization.Entity;

/// <summary>What every exported element carries: its identity, document, level and bounding box (mm).</summary>
public class Element
{
    public string? Id { get; set; }

    public string? UniqueId { get; set; }

    public string? IfcGuid { get; set; }

    /// <summary>The title of the document (host or link) the element belongs to.</summary>
    public string? Document { get; set; }

    public string? Level { get; set; }

    public Point3d? BoundingBoxMax { get; set; }

    public Point3d? BoundingBoxMin { get; set; }
}

/// <summary>A point or, for directions, a unitless vector.</summary>
public class Point3d
{
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
}

/// <summary>
/// One curve of a boundary or profile, in millimetres: its kind ("Line", "Arc", "Ellipse", else the
/// curve class's name), end points, and for arcs the centre and radius, as
/// RevitGeometryExtractor.CreateCurveSegmentMillimeters records them; the mapper sets no member
/// itself.
/// </summary>
public class CurveSegment
{
    public string? Type { get; set; }

    public Point3d? StartPoint { get; set; }

    public Point3d? EndPoint { get; set; }

    public Point3d? Center { get; set; }

    public double? Radius { get; set; }
}

/// <summary>A stair run's or landing's walking line, in millimetres.</summary>
public class StairPath
{
    public double StartX { get; set; }

    public double StartY { get; set; }

    public double StartZ { get; set; }

    public double EndX { get; set; }

    public double EndY { get; set; }

    public double EndZ { get; set; }
}
