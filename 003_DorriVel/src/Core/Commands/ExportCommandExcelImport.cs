using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DorriVel.Core.Handlers;
using DorriVel.UI.Windows;

namespace DorriVel.Core.Commands
{
    /// <summary>
    /// Ribbon "Smart Import": opens the window that lists a workbook's named tables
    /// (WindowTableInport), with the event that imports the selected ones into schedules.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportCommandExcelImport : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ExportCommand.doc = commandData.Application.ActiveUIDocument.Document;
            var window = new WindowTableInport(commandData);
            window.SetExternalEvent(ExternalEvent.Create(new ExcelImportHandler()));
            window.Show();
            return Result.Succeeded;
        }
    }
}
