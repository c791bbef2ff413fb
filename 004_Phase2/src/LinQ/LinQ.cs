using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;

namespace Phase2.LinQ
{
    class LinQ
    {
        /// <summary>
        /// Returns FirstObjs itself when SecondObjs is empty. SecondObjs is enumerated once by Any
        /// and again by the concatenation.
        /// </summary>
        public static IEnumerable<object> Concat(IEnumerable<object> FirstObjs , IEnumerable<object> SecondObjs)
        {
            var ConcatedObjs = SecondObjs.Any() ? FirstObjs.Concat(SecondObjs) : FirstObjs; // If SecondObjs any thing  Concat else equal with FirstObjs
            return ConcatedObjs;
        }
    }
}
