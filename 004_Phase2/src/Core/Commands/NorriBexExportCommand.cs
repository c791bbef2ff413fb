/*
 * Runs the summary through MainViewModel.ExcuteSummary with argument 2 for the active document.
 * Unlike BDExportCommand, it does not run a colouring command afterwards.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Phase2.Model.Report;
using Phase2.ViewModel;
using System;
namespace Phase2.Core.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class NorriBexExportCommand : IExternalCommand
    {
        public static Document doc;
       
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            doc = uiDoc.Document;
            // Also stores the document in BDExportCommand.doc, so code that reads that static
            // field sees the current document even though BDExportCommand did not run.
            BDExportCommand.doc = uiDoc.Document;
            try
            {
                MainViewModel mainViewModel = new MainViewModel();
                mainViewModel.ExcuteSummary(2);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }        
    }
}
