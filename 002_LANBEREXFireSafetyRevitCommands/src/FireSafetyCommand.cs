#region Namespaces

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LANBEREX.FireSafety.Export.Revit;
using LANBEREX.FireSafety.Revit.Commands.ExternalApplications;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

/// <summary>
/// The body of the MOE commands, which pass only their code: export the model, run the external
/// checker for the code (ProcessTaskFactory), then draw the lines it writes in the line styles of
/// ModelLineStyles.
/// </summary>
public abstract class FireSafetyCommand : IExternalCommand, ICommandIdentity, IModelLinesDrawer
{
    /// <summary>
    /// The line weight of each line style created here.
    /// </summary>
    private const int LineWeight = 5;

    private string? _targetFolderPath;

    private string? _runName;

    private ProcessTask? _task;

    private ExternalEvent? _drawEvent;

    protected FireSafetyCommand(string code)
    {
        Code = code;
    }

    public string Code { get; }

    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var document = commandData.Application.ActiveUIDocument?.Document;
        if (document == null)
        {
            message = "Open a model first.";
            return Result.Failed;
        }

        // One new folder per run under the temp folder holds the exported model and the
        // checker's <code>.json.
        _runName = $"{Code} {DateTime.Now:yyyyMMdd-HHmmss-fff}";
        _targetFolderPath = Path.Combine(Path.GetTempPath(), "LANBEREX.FireSafety", _runName.Replace(' ', '-'));
        Directory.CreateDirectory(_targetFolderPath);
        var sourceFilePath = Path.Combine(_targetFolderPath, "model.json");

        try
        {
            // No transaction is open here: the exporter needs the document modifiable.
            new FireSafetyRevitExporter().ExportToFile(document, sourceFilePath);
        }
        catch (Exception e)
        {
            message = $"The export failed: {e.Message}";
            return Result.Failed;
        }

        // AllTasksCompleted is raised on a pool thread; the external event brings Draw back into
        // Revit's API context once Revit is idle. The factory lives on in the task's continuation.
        _drawEvent = ExternalEvent.Create(new DrawLinesHandler(this));
        var factory = new ProcessTaskFactory(sourceFilePath, _targetFolderPath);
        factory.AllTasksCompleted += (sender, args) => _drawEvent.Raise();
        _task = factory.StartNew(Code);
        return Result.Succeeded;
    }

    /// <summary>
    /// Draws the checker's polylines, one line style and one group per non-empty JSON key, in one
    /// transaction. A failed or cancelled check draws nothing and says why.
    /// </summary>
    public void Draw(UIApplication application)
    {
        if (_task == null || _targetFolderPath == null)
        {
            return;
        }

        if (_task.Status != ProcessTaskStatus.Completed)
        {
            TaskDialog.Show(Code, _task.Status == ProcessTaskStatus.Cancelled
                ? "The fire-safety check was cancelled; nothing was drawn."
                : $"The fire-safety check failed; nothing was drawn. {_task.Error}");
            return;
        }

        var document = application.ActiveUIDocument?.Document;
        if (document == null)
        {
            TaskDialog.Show(Code, "No model is open; nothing was drawn.");
            return;
        }

        // The checker writes its lines to <code>.json in the target folder.
        var coordinates = ModelLineCoordinates.ReadFromPath(Path.Combine(_targetFolderPath, Code + ".json"));
        if (coordinates == null)
        {
            TaskDialog.Show(Code, "The fire-safety check has no lines to draw.");
            return;
        }

        // GetLineStyleSpec takes the JSON key, so the keys are listed here as ModelLineCoordinates
        // names them.
        var lineSets = new Dictionary<string, List<List<Point3D>>>
        {
            ["TRS"] = coordinates.TRSCoordinates,
            ["Travel_Distance"] = coordinates.TravelDistanceCoordinates,
            ["Deadend_Travel_Distance"] = coordinates.DeadendTravelDistanceCoordinates,
            ["FRS"] = coordinates.FRSCoordinates,
            ["FS_Lobby"] = coordinates.FSLobbyCoordinates,
            ["Discharge_Separation"] = coordinates.DischargeSeparationCoordinates,
            ["Along_Wall"] = coordinates.AlongWallCoordinates,
            ["EVA"] = coordinates.EVACoordinates,
            ["EVA_Overlap"] = coordinates.EVAOverlapCoordinates
        };

        using var transaction = new Transaction(document, $"Draw {_runName}");
        transaction.Start();
        try
        {
            foreach (var lineSet in lineSets.Where(set => set.Value != null && set.Value.Count > 0))
            {
                var (styleName, color) = ModelLineStyles.GetLineStyleSpec(lineSet.Key, Code == "MOE3");
                var graphicsStyle = ModelLineStyles.GetOrCreateGraphicsStyle(document, styleName, color, LineWeight);
                var curves = ModelLine3D.Create(document, lineSet.Value, graphicsStyle).Values.SelectMany(lines => lines).ToList();
                // A group type's name must be new in the document, so it carries the run's time.
                ModelLine3D.Group(document, curves, $"{lineSet.Key} {_runName}");
            }

            transaction.Commit();
        }
        catch (Exception e)
        {
            transaction.RollBack();
            TaskDialog.Show(Code, $"The lines could not be drawn: {e.Message}");
        }
    }

    /// <summary>
    /// Runs Draw when Revit calls the raised external event, then lets the event and the task go.
    /// </summary>
    private sealed class DrawLinesHandler : IExternalEventHandler
    {
        private readonly FireSafetyCommand _command;

        public DrawLinesHandler(FireSafetyCommand command)
        {
            _command = command;
        }

        public void Execute(UIApplication app)
        {
            try
            {
                _command.Draw(app);
            }
            finally
            {
                _command._task?.Dispose();
                _command._drawEvent?.Dispose();
            }
        }

        public string GetName() => $"Draw {_command.Code} lines";
    }
}
