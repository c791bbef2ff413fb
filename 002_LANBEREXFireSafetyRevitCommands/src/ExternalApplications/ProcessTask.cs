#region Namespaces

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands.ExternalApplications;

/// <summary>
/// One run of the external checker program for one code. Status goes Pending, Running, then
/// Completed, Failed or Cancelled; ProcessTaskFactory queues it and calls Run once it has a slot.
/// </summary>
public class ProcessTask : IDisposable
{
    /// <summary>
    /// The checker's executable: FireSafetyChecker.exe beside this assembly, where the build puts
    /// it (see README). CodeBase is where the assembly was loaded from, also when a test runner
    /// runs a shadow copy.
    /// </summary>
    private static readonly string CheckerPath = Path.Combine(
        Path.GetDirectoryName(new Uri(typeof(ProcessTask).Assembly.CodeBase).LocalPath) ?? ".", "FireSafetyChecker.exe");

    private readonly object _gate = new();

    private readonly CancellationTokenSource _cancellation = new();

    private bool _disposed;

    public ProcessTask(string identityCode)
    {
        this.Id = Guid.NewGuid();
        this.IdentityCode = identityCode;
    }

    /// <summary>
    /// The code passed to the checker as its last argument
    /// </summary>
    public string IdentityCode { get; }

    /// <summary>
    /// Target folder and source file, set by the factory
    /// </summary>
    public ProcessParameters Arguments { get; set; } = new();

    public Guid Id { get; }

    public ProcessTaskStatus Status { get; private set; } = ProcessTaskStatus.Pending;

    /// <summary>
    /// Why the task failed (the checker's exit code and error output), for the command's message
    /// </summary>
    public string? Error { get; private set; }

    /// <summary>
    /// Set by Run; it completes once the checker has exited and the slot is released.
    /// </summary>
    public Task Task { get; private set; } = Task.CompletedTask;

    /// <summary>
    /// Starts the checker on a pool thread. The releaser frees the pool slot before Task completes,
    /// as the factory's continuation refills the slot at once. A task cancelled while queued does
    /// not start.
    /// </summary>
    public void Run(IDisposable? releaser)
    {
        lock (_gate)
        {
            if (Status != ProcessTaskStatus.Pending)
            {
                releaser?.Dispose();
                return;
            }

            Status = ProcessTaskStatus.Running;
        }

        var token = _cancellation.Token;
        Task = Task.Run(() => Execute(token, releaser));
    }

    /// <summary>
    /// A queued task is cancelled at once; a running one has its checker process killed.
    /// </summary>
    public void Cancel()
    {
        lock (_gate)
        {
            if (_disposed)
                return;
            if (Status == ProcessTaskStatus.Pending)
                Status = ProcessTaskStatus.Cancelled;
            _cancellation.Cancel();
        }
    }

    public void Dispose()
    {
        lock (_gate)
        {
            if (_disposed)
                return;
            _disposed = true;
        }

        _cancellation.Dispose();
    }

    private void Execute(CancellationToken token, IDisposable? releaser)
    {
        var status = ProcessTaskStatus.Failed;
        try
        {
            token.ThrowIfCancellationRequested();
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo(CheckerPath, Arguments.GetArguments(IdentityCode))
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true
                }
            };
            process.Start();
            var errorOutput = process.StandardError.ReadToEndAsync();
            using (token.Register(() => Kill(process)))
            {
                process.WaitForExit();
            }

            if (token.IsCancellationRequested)
            {
                status = ProcessTaskStatus.Cancelled;
            }
            else if (process.ExitCode == 0)
            {
                status = ProcessTaskStatus.Completed;
            }
            else
            {
                Error = $"{Path.GetFileName(CheckerPath)} exited with code {process.ExitCode}: {errorOutput.Result.Trim()}";
            }
        }
        catch (OperationCanceledException)
        {
            status = ProcessTaskStatus.Cancelled;
        }
        catch (Exception e)
        {
            Error = $"{Path.GetFileName(CheckerPath)} could not run: {e.Message}";
        }
        finally
        {
            lock (_gate)
            {
                Status = status;
            }

            releaser?.Dispose();
        }
    }

    private static void Kill(Process process)
    {
        try
        {
            process.Kill();
        }
        catch (InvalidOperationException)
        {
            // It has exited already.
        }
    }
}
