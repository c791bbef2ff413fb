using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DorriVel.UI.Windows;

namespace DorriVel.Core.Commands
{
    /// <summary>
    /// Ribbon "Smart Import": opens the window that lists a workbook's named tables
    /// (WindowTableInport).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportCommandExcelImport : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ExportCommand.doc = commandData.Application.ActiveUIDocument.Document;
            new WindowTableInport(commandData).Show();
            return Result.Succeeded;
        }
    }
}
