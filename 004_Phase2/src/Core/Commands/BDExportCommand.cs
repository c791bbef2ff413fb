/*
 * Runs a summary through MainViewModel.ExcuteSummary with argument 1, then runs
 * BDColoringCommand's Execute with the same command data, so the colouring is applied after the
 * summary.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Phase2.ViewModel;
using System;

namespace Phase2.Core.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class BDExportCommand : IExternalCommand
    {
        public static Document doc;
       
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            doc = uiDoc.Document;

            try
            {
                MainViewModel mainViewModel = new MainViewModel();
                mainViewModel.ExcuteSummary(1);

                // The colouring command sets its own static doc and opens its own transaction. Its
                // returned Result is ignored, so this command reports Succeeded even if the
                // colouring fails.
                BDColoringCommand BDColoringTool = new BDColoringCommand();
                BDColoringTool.Execute(commandData, ref message, elements);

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
