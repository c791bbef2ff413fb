#region Namespaces

using System;
using System.Threading;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands.ExternalApplications;

/// <summary>
/// The slots for checker processes shared by every ProcessTaskFactory in the session. A factory
/// starts a task only with a slot, and the task's releaser gives the slot back.
/// </summary>
public class ProcessPool
{
    /// <summary>
    /// One pool for the whole session ("shared", "global" in ProcessTaskFactory).
    /// </summary>
    public static ProcessPool Instance { get; } = new();

    /// <summary>
    /// One slot per processor: at most that many checker processes run at once.
    /// </summary>
    private readonly SemaphoreSlim _slots = new(Environment.ProcessorCount, Environment.ProcessorCount);

    /// <summary>
    /// Raised after a slot is given back, on the thread that gave it back.
    /// </summary>
    public event EventHandler? SlotReleased;

    /// <summary>
    /// Takes a free slot without waiting. On success the releaser frees it on its first Dispose;
    /// when every slot is taken it returns false and a null releaser.
    /// </summary>
    public bool TryAcquireSlot(out IDisposable? releaser)
    {
        if (!_slots.Wait(0))
        {
            releaser = null;
            return false;
        }

        releaser = new SlotReleaser(this);
        return true;
    }

    private sealed class SlotReleaser : IDisposable
    {
        private ProcessPool? _pool;

        public SlotReleaser(ProcessPool pool)
        {
            _pool = pool;
        }

        public void Dispose()
        {
            var pool = Interlocked.Exchange(ref _pool, null);
            if (pool == null)
                return;
            pool._slots.Release();
            pool.SlotReleased?.Invoke(pool, EventArgs.Empty);
        }
    }
}
