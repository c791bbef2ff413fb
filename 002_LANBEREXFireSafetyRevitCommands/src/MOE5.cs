/*
 * Revit command with manual transactions that builds its FireSafetyCommand base with the code
 * "MOE5".
 */
namespace LANBEREX.FireSafety.Revit.Commands;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

[Transaction(TransactionMode.Manual)]
public class MOE5 : FireSafetyCommand
{
    public MOE5() : base("MOE5")
    {
    }
}
