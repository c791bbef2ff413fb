#region Namespaces

using Autodesk.Revit.DB;
using Tuna.Revit.Extensions;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

/// <summary>
/// JSON coordinates are in millimetres; implicit conversion to Revit internal feet.
/// </summary>
internal class Point3D
{
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    /// <summary>
    /// Each axis is converted on its own, so 304.8 mm becomes 1.0 ft.
    /// </summary>
    public static implicit operator XYZ(Point3D point)
    {
        return new XYZ(point.X.ConvertToFeet(),
            point.Y.ConvertToFeet(),
            point.Z.ConvertToFeet());
    }
}
