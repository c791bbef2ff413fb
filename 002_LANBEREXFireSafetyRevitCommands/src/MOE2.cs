/*
 * Revit command with manual transactions whose FireSafetyCommand base gets the same code,
 * "MOE1_2", as MOE1.
 */
#region Namespaces

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

[Transaction(TransactionMode.Manual)]
public class MOE2 : FireSafetyCommand
{
    public MOE2() : base("MOE1_2")
    {
    }
}
