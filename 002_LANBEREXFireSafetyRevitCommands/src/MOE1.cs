/*
 * Revit command with manual transactions that builds its FireSafetyCommand base using the code
 * "MOE1_2".
 */
#region Namespaces

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

[Transaction(TransactionMode.Manual)]
public class MOE1 : FireSafetyCommand
{
    public MOE1() : base("MOE1_2")
    {
    }
}
