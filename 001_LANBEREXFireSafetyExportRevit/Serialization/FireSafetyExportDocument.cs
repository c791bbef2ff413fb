using System.Collections.Generic;
using LANBEREX.FireSafety.Serialization.Entity;

namespace LANBEREX.FireSafety.Serialization;

/// <summary>
/// The fire-safety export: one list per kind of element. Each entry of a keyed list is a one-entry
/// dictionary from the element's export key to the element, as RevitElementMapper fills them; the
/// project information is kept without keys.
/// </summary>
public class FireSafetyExportDocument
{
    public List<Dictionary<string, Zone>> Zones { get; set; } = [];

    public List<Dictionary<string, Door>> Doors { get; set; } = [];

    public List<Dictionary<string, Stair>> Stairs { get; set; } = [];

    public List<Dictionary<string, Column>> Columns { get; set; } = [];

    public List<Dictionary<string, Column>> StructuralColumns { get; set; } = [];

    public List<Dictionary<string, Wall>> Walls { get; set; } = [];

    public List<Dictionary<string, Floor>> Floors { get; set; } = [];

    public List<Dictionary<string, Ceiling>> Ceilings { get; set; } = [];

    public List<Dictionary<string, Separator>> Separators { get; set; } = [];

    public List<Dictionary<string, Window>> Windows { get; set; } = [];

    public List<Dictionary<string, Level>> Levels { get; set; } = [];

    public List<ProjectInfo> ProjectInfo { get; set; } = [];

    public List<Dictionary<string, TemporaryRefugeSpace>> TemporaryRefugeSpaces { get; set; } = [];
}
