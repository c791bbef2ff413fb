/*
 * Reads an element's parameter values by name, by built-in parameter or by parameter id, as text,
 * yes/no, integers or doubles. Each typed reader switches on the parameter's storage type. Where
 * the stored kind differs from the one asked for, it converts the value: numbers are rounded or
 * widened, and texts are parsed with the invariant culture. A value that cannot be converted gives
 * null, as a missing parameter does.
 */
using System;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Tuna.Revit.Extensions;

namespace LANBEREX.FireSafety.Export.Revit.Internal;

/// <summary>
/// Reads element parameters by name, built-in parameter or parameter id. A missing parameter, or one
/// without a value, gives null. Values are returned as Revit stores them (lengths in feet), except
/// GetLengthMillimeters.
/// </summary>
internal static class RevitParameterReader
{
    public static string? GetString(Element element, string name) => AsString(element.LookupParameter(name));

    public static string? GetString(Element element, BuiltInParameter parameter) => AsString(element.get_Parameter(parameter));

    public static string? GetString(Element element, ElementId parameterId) => AsString(Find(element, parameterId));

    /// <summary>Yes/No (integer) parameters; texts "Yes"/"No", "true"/"false", "1"/"0" are read too.</summary>
    public static bool? GetBool(Element element, string name)
    {
        Parameter? p = element.LookupParameter(name);
        if (p is null || !p.HasValue)
            return null;
        switch (p.StorageType)
        {
            case StorageType.Integer:
                // Yes/No parameters are stored as integers, so any nonzero value, not only 1,
                // reads as true.
                return p.AsInteger() != 0;
            case StorageType.Double:
                // A double counts as true unless it lies within 1e-9 of zero, so noise such as
                // 1e-12 still reads as false.
                return Math.Abs(p.AsDouble()) > 1e-9;
            case StorageType.String:
                string text = p.AsString().Trim();
                if (text.Equals("Yes", StringComparison.OrdinalIgnoreCase) || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text == "1")
                    return true;
                if (text.Equals("No", StringComparison.OrdinalIgnoreCase) || text.Equals("false", StringComparison.OrdinalIgnoreCase) || text == "0")
                    return false;
                // Any other text, such as "Y" or "2", is neither yes nor no and gives null.
                return null;
            default:
                return null;
        }
    }

    public static int? GetInteger(Element element, string name)
    {
        Parameter? p = element.LookupParameter(name);
        if (p is null || !p.HasValue)
            return null;
        switch (p.StorageType)
        {
            case StorageType.Integer:
                return p.AsInteger();
            case StorageType.Double:
                // Math.Round rounds halves to the even integer, so 2.5 gives 2 and 3.5 gives 4.
                // The double is in Revit's internal units, so a length is rounded in feet.
                return (int)Math.Round(p.AsDouble());
            case StorageType.String:
                // Whitespace and a sign are accepted, but "12.0" does not parse and gives null.
                return int.TryParse(p.AsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : null;
            default:
                return null;
        }
    }

    public static double? GetDouble(Element element, string name) => AsDouble(element.LookupParameter(name));

    public static double? GetDouble(Element element, BuiltInParameter parameter) => AsDouble(element.get_Parameter(parameter));

    public static double? GetDouble(Element element, ElementId parameterId) => AsDouble(Find(element, parameterId));

    /// <summary>A length parameter (stored in feet) in millimetres.</summary>
    public static double? GetLengthMillimeters(Element element, string name)
    {
        Parameter? p = element.LookupParameter(name);
        // Only double storage is read here, so an integer or text parameter gives null even where
        // GetDouble would return a number.
        if (p is null || !p.HasValue || p.StorageType != StorageType.Double)
            return null;
        return p.AsDouble().FeetToMillimeters();
    }

    /// <summary>
    /// Scans the element's parameters in order and returns the first one whose id matches, or null.
    /// </summary>
    private static Parameter? Find(Element element, ElementId parameterId) =>
        element.Parameters.Cast<Parameter>().FirstOrDefault(p => p.Id == parameterId);

    /// <summary>Texts as stored; other kinds as Revit displays them (e.g. an element id as the element's name).</summary>
    private static string? AsString(Parameter? p)
    {
        if (p is null || !p.HasValue)
            return null;
        return p.StorageType == StorageType.String ? p.AsString() : p.AsValueString();
    }

    private static double? AsDouble(Parameter? p)
    {
        if (p is null || !p.HasValue)
            return null;
        switch (p.StorageType)
        {
            case StorageType.Double:
                return p.AsDouble();
            case StorageType.Integer:
                return p.AsInteger();
            case StorageType.String:
                // With the invariant culture, "1.5" parses to 1.5, while "1,5" gives null.
                return double.TryParse(p.AsString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : null;
            default:
                return null;
        }
    }
}
