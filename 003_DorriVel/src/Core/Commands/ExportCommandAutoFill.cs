using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DorriVel.ViewModel;
using Phase2.Core.Commands;

namespace DorriVel.Core.Commands
{
    /// <summary>
    /// Ribbon "Smart Input": fills GFA definition and concession from Area names by the keyword
    /// workbook the user picks (MainViewModel.AutofillExcute).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportCommandAutoFill : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Phase2's Collector, which lists the rooms and areas, reads BDExportCommand.doc.
            ExportCommand.doc = BDExportCommand.doc = commandData.Application.ActiveUIDocument.Document;
            new MainViewModel(commandData).AutofillExcute();
            return Result.Succeeded;
        }
    }
}
