// Stand-in for Revit's API (not Revit itself): the user-interface side: applications, commands,
// task dialogs (printed to the console) and external events (queued for the host to run).
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application { }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }
}

namespace Autodesk.Revit.DB
{
    public class ElementSet : System.Collections.IEnumerable
    {
        private readonly List<Element> _items = new List<Element>();
        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
        public IDictionary<string, string> JournalData { get; set; } = new Dictionary<string, string>();
    }

    public enum TaskDialogResult { Close = 8 }

    public class TaskDialog
    {
        /// <summary>Every dialog shown so far, as "title: text" (the host prints them; tests read them).</summary>
        public static List<string> Shown { get; } = new List<string>();

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            lock (Shown) Shown.Add(title + ": " + mainInstruction);
            Console.WriteLine($"[TaskDialog] {title}: {mainInstruction}");
            return TaskDialogResult.Close;
        }
    }

    public enum ExternalEventRequest { Accepted, Pending }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    /// <summary>Raise queues the handler; the host runs the queue once the command has returned.</summary>
    public class ExternalEvent : IDisposable
    {
        private static readonly Queue<ExternalEvent> Pending = new Queue<ExternalEvent>();
        private readonly IExternalEventHandler _handler;
        private static int _neverRaised;
        private bool _raised, _everRaised;

        private ExternalEvent(IExternalEventHandler handler) { _handler = handler; }
        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            lock (Pending) _neverRaised++;
            return new ExternalEvent(handler);
        }

        /// <summary>Host side: how many created events have never been raised (work still under way).</summary>
        public static int AwaitedCount { get { lock (Pending) return _neverRaised; } }

        public ExternalEventRequest Raise()
        {
            lock (Pending)
            {
                if (_raised) return ExternalEventRequest.Pending;
                if (!_everRaised) _neverRaised--;
                _raised = _everRaised = true;
                Pending.Enqueue(this);
                System.Threading.Monitor.PulseAll(Pending);
                return ExternalEventRequest.Accepted;
            }
        }

        /// <summary>Host side: runs every raised event's handler in Revit's API context; returns how many ran.</summary>
        public static int RunPending(UIApplication app)
        {
            int count = 0;
            while (true)
            {
                ExternalEvent next;
                lock (Pending)
                {
                    if (Pending.Count == 0) return count;
                    next = Pending.Dequeue();
                    next._raised = false;
                }
                next._handler.Execute(app);
                count++;
            }
        }

        /// <summary>Host side: waits until an event is raised or the time is up; true when one is queued.</summary>
        public static bool WaitForRaise(TimeSpan timeout)
        {
            lock (Pending)
            {
                if (Pending.Count == 0) System.Threading.Monitor.Wait(Pending, timeout);
                return Pending.Count > 0;
            }
        }

        public void Dispose()
        {
            lock (Pending) if (!_everRaised) { _everRaised = true; _neverRaised--; }
        }
    }
}
