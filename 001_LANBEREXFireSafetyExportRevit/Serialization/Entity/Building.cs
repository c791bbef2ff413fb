/*
 * Declares the exported forms of walls, floors, ceilings, room separation lines and stairs, each
 * adding its own fields to the identity, level and bounding box it inherits from Element.
 * FireSafetyJson leaves out every null member, so a nullable field the mapper does not set is
 * missing from the JSON rather than written as null.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace LANBEREX.FireSafety.Serialization.Entity;

public class Wall : Element
{
    public string? FamilyTypeName { get; set; }

    /// <summary>The location curve's kind: "Line", "Arc" or "Ellipse".</summary>
    public string? WallType { get; set; }

    /// <summary>
    /// JToken rather than string, so the same property can hold a text or another JSON value such
    /// as false.
    /// </summary>
    public JToken? FRR { get; set; }

    public bool? FireRatedPaint { get; set; }

    public bool? ProvidePressurization { get; set; }

    public double? WallThickness { get; set; }

    public double? BaseOffset { get; set; }

    public double? UnconnectedHeight { get; set; }

    public string? TopConstraint { get; set; }

    public string[]? Material { get; set; }

    public Point3d? StartPoint { get; set; }

    public Point3d? EndPoint { get; set; }

    public Point3d? Normal { get; set; }

    public Point3d? Center { get; set; }

    public double? Radius { get; set; }

    public double? StartAngle { get; set; }

    public double? EndAngle { get; set; }

    public double? RadiusX { get; set; }

    public double? RadiusY { get; set; }

    public Point3d? MajorAxis { get; set; }

    public Point3d? MinorAxis { get; set; }

    public double? Orientation { get; set; }
}

public class Floor : Element
{
    public string? FamilyTypeName { get; set; }

    public string[]? Material { get; set; }

    public JToken? FRR { get; set; }

    /// <summary>
    /// One inner list per boundary loop of the floor, each a run of curve segments.
    /// </summary>
    public List<List<CurveSegment>>? FloorProfile { get; set; }

    /// <summary>
    /// Unlike the nullable members, this plain double is always written: a floor whose thickness is
    /// never set is written with 0.
    /// </summary>
    public double Thickness { get; set; }
}

public class Ceiling : Element
{
    public string? FamilyTypeName { get; set; }

    public string[]? Material { get; set; }

    public JToken? FRR { get; set; }

    public List<List<CurveSegment>>? CeilingProfile { get; set; }
}

/// <summary>A room separation line.</summary>
public class Separator : Element
{
    /// <summary>The line style's name.</summary>
    public string? WallType { get; set; }

    public Point3d? StartPoint { get; set; }

    public Point3d? EndPoint { get; set; }
}

public class Stair : Element
{
    public double? RiserHeight { get; set; }

    public double? TreadDepth { get; set; }

    public double? Width { get; set; }

    public List<StairPath>? RunPaths { get; set; }

    public JToken? LandingPaths { get; set; }

    public Point3d? FirstStepCenter { get; set; }
}
