/*
 * Captures the Revit application, its active UI document, that document, the application services
 * and two paths, so they can be passed on as one object.
 */
#region Namespaces

using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands.PyScript;

public class PythonContext
{
    public UIApplication? uiapp { get; }
    
    public UIDocument? uidoc { get; }
    public Document? doc { get; }
    
    public Application? app { get; }
    
    public string? base_path { get; }
    
    public string? script_path { get; }
    
    public PythonContext(UIApplication application, string baseDirectory, string scriptPath)
    {
        uiapp = application;
        uidoc = application.ActiveUIDocument;
        // Requires an open document, because ActiveUIDocument is dereferenced without a check.
        doc = application.ActiveUIDocument.Document;
        app = application.Application;
        base_path = baseDirectory;
        script_path = scriptPath;
    }
}
