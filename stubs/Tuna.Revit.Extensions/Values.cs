// Stand-in for Tuna.Revit.Extensions (not that library): comparisons, unit conversions (Revit's
// internal units are feet) and element ids, as the fire-safety add-ins call them.
using System;
using Autodesk.Revit.DB;

namespace Tuna.Revit.Extensions
{
    public static class ValueExtensions
    {
        private const double MillimetersPerFoot = 304.8;

        public static bool AlmostEquals(this double value, double other, double tolerance = 1e-9) => Math.Abs(value - other) <= tolerance;

        public static double FeetToMillimeters(this double feet) => feet * MillimetersPerFoot;
        public static double MillimetersToFeet(this int millimeters) => millimeters / MillimetersPerFoot;
        /// <summary>Millimetres to feet (Revit's internal length unit).</summary>
        public static double ConvertToFeet(this double millimeters) => millimeters / MillimetersPerFoot;
        public static double SquareFeetToSquareMeters(this double squareFeet) => squareFeet * 0.09290304;
        public static double CubicFeetToCubicMeters(this double cubicFeet) => cubicFeet * 0.028316846592;

        /// <summary>The id's value; an invalid id has none and throws.</summary>
        public static long ToLong(this ElementId elementId)
        {
            if (elementId == null || elementId == ElementId.InvalidElementId) throw new ArgumentException("The element id is invalid.", nameof(elementId));
            return elementId.Value;
        }
    }
}
