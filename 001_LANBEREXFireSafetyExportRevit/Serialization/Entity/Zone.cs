/*
 * Declares the exported forms of rooms and areas, levels and the project information, all
 * extending Element. Most members are nullable and are left out of the JSON when unset. Area,
 * Volume, Elevation and IsInvalidLevel are plain values and are always written.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace LANBEREX.FireSafety.Serialization.Entity;

/// <summary>A room or area with its fire-safety classification, boundary (mm) and slabs.</summary>
public class Zone : Element
{
    /// <summary>"Room" or "Area".</summary>
    public string? Type { get; set; }

    public string? ZoneName { get; set; }

    public string? Number { get; set; }

    /// <summary>
    /// JToken fields like this one can hold a text or another JSON value, such as false, in the
    /// same property.
    /// </summary>
    public JToken? AreaId { get; set; }

    public JToken? Use1 { get; set; }

    public JToken? Use2 { get; set; }

    public string? Compartment { get; set; }

    public JToken? ExitRouteId { get; set; }

    public string? PremiseId { get; set; }

    public string? PremiseLocation { get; set; }

    public JToken? MultiplexId { get; set; }

    public string? SiteAreaDefinition { get; set; }

    public int? PersonCount { get; set; }

    public double? ExitWidth { get; set; }

    public bool? VentilatedStaircase { get; set; }

    public bool? Is2WayExit { get; set; }

    public bool? ScissorsStair { get; set; }

    public bool? IsFRS { get; set; }

    public bool? IsUPS { get; set; }

    public bool? IsProtectedLobby { get; set; }

    public bool? IsProtectedCorridor { get; set; }

    public bool? IsStaircase { get; set; }

    public bool? IsFSLobby { get; set; }

    public bool? IsOnExitPath { get; set; }

    public bool? IsExit { get; set; }

    public bool? IsEVA { get; set; }

    public bool? IsExcluded { get; set; }

    public double? BaseElevation { get; set; }

    public double? Height { get; set; }

    public double? Perimeter { get; set; }

    /// <summary>Square metres.</summary>
    public double Area { get; set; }

    /// <summary>Cubic metres.</summary>
    public double Volume { get; set; }

    public double? X { get; set; }

    public double? Y { get; set; }

    public double? Z { get; set; }

    /// <summary>
    /// One list of segments per boundary loop. RevitGeometryExtractor skips any loop without a
    /// readable curve, so such a loop is missing both here and in BoundaryPoints.
    /// </summary>
    public List<List<CurveSegment>>? Boundary { get; set; }

    /// <summary>
    /// Matches Boundary loop for loop. Each segment adds its tessellated points minus the last one,
    /// because that point is the next segment's start. A rectangular room bounded by four lines
    /// gives four segments and four points, while an arc adds its start and its inner points.
    /// </summary>
    public List<List<Point3d>>? BoundaryPoints { get; set; }

    /// <summary>Per loop, [curve kind, bounding element id] pairs.</summary>
    public JToken? BoundaryType { get; set; }

    /// <summary>Ids of the floors/ceilings below and above the zone.</summary>
    public List<long>? BottomSlab { get; set; }

    public List<long>? TopSlab { get; set; }
}

public class Level : Element
{
    public string? Name { get; set; }

    public string? PremiseLocation { get; set; }

    public JToken? HostLevel { get; set; }

    public double Elevation { get; set; }

    public bool? RoofOverUfs { get; set; }

    public bool IsInvalidLevel { get; set; }

    /// <summary>The outlines of the level's building (mm), from a temporary room around its walls.</summary>
    public List<List<CurveSegment>>? Envelope { get; set; }

    public List<List<Point3d>>? EnvelopePoints { get; set; }
}

public class ProjectInfo : Element
{
    public JToken? SprinklerProtectedLocation { get; set; }
}
