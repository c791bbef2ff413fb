/*
 * Contracts for exposing a command code and for drawing model lines into a Revit application.
 */
#region Namespaces


#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

public interface ICommandIdentity
{
    string Code { get; }
}

public interface IModelLinesDrawer
{
    void Draw(Autodesk.Revit.UI.UIApplication application);
}
