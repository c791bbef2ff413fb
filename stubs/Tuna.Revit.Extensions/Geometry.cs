// Stand-in for Tuna.Revit.Extensions (not that library): an element's solids, as the
// fire-safety add-ins read them.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Tuna.Revit.Extensions
{
    /// <summary>Geometry options the caller sets up through ResolveSolids.</summary>
    public class GeometryOptions : Options { }

    public static class GeometryExtensions
    {
        /// <summary>The non-empty solids of the element's geometry read with the configured options.</summary>
        public static List<Solid> ResolveSolids(this Element element, Action<GeometryOptions> configure)
        {
            var options = new GeometryOptions();
            configure?.Invoke(options);
            var geometry = element.get_Geometry(options);
            if (geometry == null) return new List<Solid>();
            return geometry.OfType<Solid>().Where(s => s.Volume > 0).ToList();
        }
    }
}
