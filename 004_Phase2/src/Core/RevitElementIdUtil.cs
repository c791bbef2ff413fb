/*
 * Converts between ElementId and plain numeric ids through reflection. When the class first loads,
 * it looks up whichever of the Value or IntegerValue properties and the long or int constructors
 * ElementId exposes. The int wrappers go through the long methods, and those try the long-based
 * member first, so that member wins when both exist.
 */
namespace Phase2.Core;

using System;
using Autodesk.Revit.DB;

/// <summary>
/// Small compatibility shim covering the ElementId.Value (Revit 2024+) vs
/// ElementId.IntegerValue (Revit 2022/2023) API break. Use these wrappers
/// instead of calling .Value / .IntegerValue directly.
/// </summary>
public static class RevitElementIdUtil
{
    /// <summary>
    /// Looked up once for the class and null when ElementId lacks the member, which sends each
    /// conversion to its fallback.
    /// </summary>
    private static readonly System.Reflection.PropertyInfo? ValueProperty =
        typeof(ElementId).GetProperty("Value", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

    private static readonly System.Reflection.PropertyInfo? IntegerValueProperty =
        typeof(ElementId).GetProperty("IntegerValue", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

    private static readonly System.Reflection.ConstructorInfo? LongConstructor =
        typeof(ElementId).GetConstructor(new[] { typeof(long) });

    private static readonly System.Reflection.ConstructorInfo? IntConstructor =
        typeof(ElementId).GetConstructor(new[] { typeof(int) });

    public static int ToInt(ElementId? elementId)
    {
        return (int)ToLong(elementId);
    }

    public static long ToLong(ElementId? elementId)
    {
        // A null id and the invalid id both give -1 without any reflection call.
        if (elementId == null || elementId == ElementId.InvalidElementId)
        {
            return -1L;
        }

        if (ValueProperty != null)
        {
            // Convert.ToInt64 widens the boxed result, so an int or long property yields the same
            // number.
            return Convert.ToInt64(ValueProperty.GetValue(elementId));
        }

        if (IntegerValueProperty != null)
        {
            return Convert.ToInt64(IntegerValueProperty.GetValue(elementId));
        }

        throw new NotSupportedException("ElementId has neither Value nor IntegerValue on this Revit version.");
    }

    public static ElementId FromInt(int id)
    {
        return FromLong(id);
    }

    public static ElementId FromLong(long id)
    {
        if (LongConstructor != null)
        {
            return (ElementId)LongConstructor.Invoke(new object[] { id });
        }

        if (IntConstructor != null)
        {
            // The checked cast throws OverflowException for ids outside int range, such as
            // 3000000000, rather than building a different id.
            return (ElementId)IntConstructor.Invoke(new object[] { checked((int)id) });
        }

        throw new NotSupportedException("ElementId has neither long nor int constructor on this Revit version.");
    }
}
