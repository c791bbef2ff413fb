/*
 * Treats two Revit levels as equal when their names match, and hashes the name (0 if null) to stay
 * consistent with Equals.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Phase2.Model.Report
{
    public class RevitLvComparer : IEqualityComparer<Level>
    {
        public bool Equals(Level x, Level y)
        {
            if (x.Name == y.Name) return true;
            else return false;
        }

        public int GetHashCode(Level obj)
        {
            return obj.Name == null ? 0 : obj.Name.GetHashCode();
        }
    }
}
