/*
 * Picks line-style names and colours for drawn model lines, and finds or creates the matching
 * Revit line subcategory, returning its projection graphics style.
 */
#region Namespaces

using System;
using System.Linq;
using Autodesk.Revit.DB;
using Tuna.Revit.Extensions;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

internal class ModelLineStyles
{
    public static Color TRS { get; } = new Color(0, 0, 255);

    public static Color MoeTravelDistance { get; } = new Color(0, 149, 0);

    public static Color FiremansLiftCoverage { get; } = new Color(0, 0, 255);

    public static Color DischargeSeparation { get; } = new Color(255, 0, 0);

    public static Color EvaTotal { get; } = new Color(255, 0, 255);

    public static Color EvaServedByEva { get; } = new Color(0, 0, 255);

    /// <summary>
    /// TRS matches case-insensitively, so "trs" yields ("TRS", blue). Any other group name maps to
    /// MOE Travel Distance when isMoe3 is set, and to Fireman's Lift Coverage otherwise.
    /// </summary>
    public static (string StyleName, Color Color) GetLineStyleSpec(string groupName, bool isMoe3)
    {
        if (string.Equals(groupName, "TRS", StringComparison.OrdinalIgnoreCase))
        {
            return ("TRS", TRS);
        }

        return isMoe3
            ? ("MOE Travel Distance", MoeTravelDistance)
            : ("Fireman's Lift Coverage", FiremansLiftCoverage);
    }

    public static GraphicsStyle GetOrCreateGraphicsStyle(Document doc, string name, Color color, int weight)
    {
        // A style already named exactly name is returned as it is, so color and weight only take
        // effect when the subcategory is first created.
        var existing = doc.GetElements<GraphicsStyle>(s => string.Equals(s.Name, name, StringComparison.Ordinal))
            .FirstOrDefault();
        if (existing != null)
        {
            return existing;
        }

        var categories = doc.Settings.Categories;
        var modelLines = categories[BuiltInCategory.OST_Lines];
        var subCategory = categories.NewSubcategory(modelLines, name);
        subCategory.LineColor = color;
        subCategory.SetLineWeight(weight, GraphicsStyleType.Projection);
        return subCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
    }
}
