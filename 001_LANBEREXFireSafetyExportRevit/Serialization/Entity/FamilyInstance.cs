/*
 * Holds exported placed families as plain data. FamilyInstance adds a type name, mark and location
 * to Element's identity and bounding box, and Door, Window, Column and TemporaryRefugeSpace each
 * add their own fields. Nullable members that stay unset are left out of the JSON, because
 * FireSafetyJson ignores nulls.
 */
using Newtonsoft.Json.Linq;

namespace LANBEREX.FireSafety.Serialization.Entity;

/// <summary>A placed family: its type name, mark and location point (mm).</summary>
public class FamilyInstance : Element
{
    public string? FamilyTypeName { get; set; }

    /// <summary>
    /// A JToken can hold any JSON value, so the mark may be written as text, a number or a boolean.
    /// </summary>
    public JToken? Mark { get; set; }

    public double? X { get; set; }

    public double? Y { get; set; }

    public double? Z { get; set; }
}

public class Door : FamilyInstance
{
    /// <summary>Ids of the rooms on either side and of the host wall.</summary>
    public long? ToRoom { get; set; }

    public long? FromRoom { get; set; }

    public long? HostingWall { get; set; }

    public bool? SmokeSeal { get; set; }

    public bool? VisionPanel { get; set; }

    public double? NominalWidth { get; set; }

    public bool? IsFireExit { get; set; }

    public bool? SprinklerBothSide { get; set; }

    public bool? Is2WayExit { get; set; }

    public bool? FireRatedPaint { get; set; }

    /// <summary>
    /// FRR is a JToken, so any JSON value can be exported here as it stands.
    /// </summary>
    public JToken? FRR { get; set; }
}

public class Window : FamilyInstance
{
    public long? ToRoom { get; set; }

    public long? FromRoom { get; set; }

    public long? HostingWall { get; set; }

    public JToken? FRR { get; set; }

    public double? NominalWidth { get; set; }
}

public class Column : FamilyInstance
{
    /// <summary>The type name of a column whose material is left "By Category".</summary>
    public string? MissingMaterial { get; set; }

    public string? Material { get; set; }

    public double? Width { get; set; }

    public double? Depth { get; set; }

    public double? BaseOffset { get; set; }

    public double? TopOffset { get; set; }

    public string? TopLevel { get; set; }

    public double? Rotation { get; set; }
}

public class TemporaryRefugeSpace : FamilyInstance
{
    /// <summary>
    /// RoomId is text here, while Door and Window hold their room ids as long.
    /// </summary>
    public string? RoomId { get; set; }

    public double? Width { get; set; }

    public double? Length { get; set; }

    public string? Name { get; set; }
}
