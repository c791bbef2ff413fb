#region Namespaces

using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands.ExternalApplications;

/// <summary>
/// Runs queued tasks as slots in the shared ProcessPool allow, and raises AllTasksCompleted once
/// each time the work drains.
/// </summary>
public class ProcessTaskFactory
{
    /// <summary>
    /// Task running internal data storage
    /// </summary>
    private readonly ConcurrentDictionary<Guid, ProcessTask> _runningTasks = new();

    /// <summary>
    /// Synchronization lock
    /// </summary>
    private readonly object _lock = new();

    /// <summary>
    /// Whether AllTasksCompleted has been raised (avoid duplicate raising)
    /// </summary>
    private bool _allTasksCompletedRaised = true;

    /// <summary>
    /// Whether a wait for a slot freed by another factory is pending
    /// </summary>
    private bool _waitingForSlot;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="sourceFilePath"></param>
    /// <param name="targetFolderPath"></param>
    public ProcessTaskFactory(string sourceFilePath, string targetFolderPath)
    {
        this.Id = Guid.NewGuid();
        this.SourceFilePath = sourceFilePath;
        this.TargetFolderPath = targetFolderPath;
        this.Tasks = new();
        // Every task created by StartNew is given this same instance.
        this.Arguments = new()
        {
            TargetFolderPath = targetFolderPath,
            SourceFilePath = sourceFilePath
        };
    }

    /// <summary>
    /// Callback method when all tasks are completed
    /// </summary>
    public event EventHandler? AllTasksCompleted;

    /// <summary>
    /// Task identifier
    /// </summary>
    public Guid Id { get; }

    /// <summary>
    /// Input file path
    /// </summary>
    public string SourceFilePath { get; }

    /// <summary>
    /// Output folder path
    /// </summary>
    public string TargetFolderPath { get; }

    /// <summary>
    /// Task queue
    /// </summary>
    public ConcurrentQueue<ProcessTask> Tasks { get; }

    /// <summary>
    /// Task parameters
    /// </summary>
    public ProcessParameters Arguments { get; }


    /// <summary>
    /// Create a new task
    /// </summary>
    /// <param name="identityCode"></param>
    /// <returns></returns>
    public ProcessTask StartNew(string identityCode)
    {
        var task = new ProcessTask(identityCode)
        {
            Arguments = this.Arguments
        };
        lock (_lock)
        {
            // Cleared on each enqueue so the event can fire again for the next batch. Its initial
            // value of true stops it firing before anything is queued.
            _allTasksCompletedRaised = false;
            Tasks.Enqueue(task);
        }

        TryStartPendingTasks();
        return task;
    }

    /// <summary>
    /// Check if any tasks are not completed (running tasks, or queued tasks that are Pending or Running)
    /// </summary>
    /// <returns>Returns true if there are incomplete tasks</returns>
    public bool HasIncompleteTasks()
    {
        if (!_runningTasks.IsEmpty)
            return true;
        // Tasks holds only work not yet started. Dequeued tasks are tracked in _runningTasks until
        // their continuation runs.
        return Tasks.Any(task => task.Status == ProcessTaskStatus.Pending || task.Status == ProcessTaskStatus.Running);
    }

    /// <summary>
    /// Cancel all tasks (clear queue, cancel running tasks)
    /// </summary>
    public void CancelAllTasks()
    {
        lock (_lock)
        {
            // Queued tasks are cancelled and disposed here. Running tasks are only cancelled, and
            // they leave _runningTasks in their continuation.
            while (Tasks.TryDequeue(out ProcessTask? queuedTask))
            {
                queuedTask.Cancel();
                queuedTask.Dispose();
            }

            foreach (var task in _runningTasks.Values)
            {
                task.Cancel();
            }
        }

        // This fires only if nothing is still running. Otherwise the last continuation raises the
        // event.
        TryRaiseAllTasksCompleted();
    }

    /// <summary>
    /// Internal method: Get permission from global pool, then start next task in queue
    /// </summary>
    private void TryStartPendingTasks()
    {
        lock (_lock)
        {
            // Takes one slot per queued task until the pool is full or the queue is empty.
            while (ProcessPool.Instance.TryAcquireSlot(out IDisposable? releaser))
            {
                ProcessTask? nextTask;
                if (!Tasks.TryDequeue(out nextTask))
                {
                    // A slot taken with nothing left to run is released at once.
                    releaser?.Dispose();
                    break;
                }

                // Registered before Run so that HasIncompleteTasks and the completion check see it
                // while it starts.
                _runningTasks.TryAdd(nextTask.Id, nextTask);
                nextTask.Run(releaser);

                // Removes the task and refills the freed slot before checking completion, so a
                // task started here keeps the event from firing early.
                nextTask.Task.ContinueWith(t =>
                {
                    _runningTasks.TryRemove(nextTask.Id, out _);
                    TryStartPendingTasks();
                    TryRaiseAllTasksCompleted();
                }, TaskScheduler.Default);
            }

            // With the pool full of other factories' work and none of this factory's tasks running,
            // no continuation here would start the queue: it starts when the pool gives a slot back.
            // The second pass takes a slot given back before the subscription.
            if (!Tasks.IsEmpty && _runningTasks.IsEmpty && !_waitingForSlot)
            {
                _waitingForSlot = true;
                ProcessPool.Instance.SlotReleased += OnSlotReleased;
                TryStartPendingTasks();
            }
        }
    }

    /// <summary>
    /// Starts the queue on a pool thread once another factory gives a slot back, so no factory's
    /// lock is taken on the releasing thread.
    /// </summary>
    private void OnSlotReleased(object? sender, EventArgs e)
    {
        ProcessPool.Instance.SlotReleased -= OnSlotReleased;
        Task.Run(() =>
        {
            lock (_lock) _waitingForSlot = false;
            TryStartPendingTasks();
        });
    }

    /// <summary>
    /// Check if all tasks are completed and trigger AllTasksCompleted event
    /// </summary>
    private void TryRaiseAllTasksCompleted()
    {
        // The handler is read under the lock and invoked after the lock is released, so subscriber
        // code never runs while _lock is held.
        EventHandler? handler = null;

        lock (_lock)
        {
            if (_allTasksCompletedRaised)
                return;
            if (!_runningTasks.IsEmpty)
                return;

            if (Tasks.Any(task => task.Status == ProcessTaskStatus.Pending || task.Status == ProcessTaskStatus.Running))
            {
                return;
            }

            // Set before invoking so that concurrent callers cannot raise the event twice.
            _allTasksCompletedRaised = true;
            handler = AllTasksCompleted;
        }

        handler?.Invoke(this, EventArgs.Empty);
    }
}
