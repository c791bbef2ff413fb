using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Phase2.Core.Commands;

namespace DorriVel.Core.Commands
{
    /// <summary>
    /// Ribbon "Smart Check": opens the checking window for the tool the journal names or the user
    /// picks (ExportCommand.CheckRulesExcute).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportCommandRuleCheck : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Phase2's Collector, which lists the rooms and areas, reads BDExportCommand.doc.
            ExportCommand.doc = BDExportCommand.doc = commandData.Application.ActiveUIDocument.Document;
            new ExportCommand().CheckRulesExcute(commandData);
            return Result.Succeeded;
        }
    }
}
