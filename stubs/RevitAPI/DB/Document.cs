// Stand-in for Revit's API (not Revit itself): a document holding the in-memory model.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private readonly Dictionary<ElementId, Element> _elements = new Dictionary<ElementId, Element>();
        private readonly List<Action> _undo = new List<Action>();
        private long _nextId = 1;

        public Document(string title = "Untitled") { Title = title; Guid = Guid.NewGuid(); }

        public string Title { get; set; }
        public string PathName { get; set; } = "";
        public Guid Guid { get; }
        public ProjectInfo ProjectInformation => Elements.OfType<ProjectInfo>().FirstOrDefault();
        public View ActiveView { get; set; }
        public ApplicationServices.Application Application { get; set; }

        /// <summary>Every element, in id order.</summary>
        public IEnumerable<Element> Elements => _elements.Values.OrderBy(e => e.Id.Value).ToList();

        public Element GetElement(ElementId id) => id != null && _elements.TryGetValue(id, out var e) ? e : null;

        /// <summary>Adds an element under its own id, or a new one when it has none.</summary>
        public T AddElement<T>(T element) where T : Element
        {
            if (element.Id == ElementId.InvalidElementId) element.Id = new ElementId(_nextId);
            _nextId = Math.Max(_nextId, element.Id.Value + 1);
            element.Document = this;
            _elements[element.Id] = element;
            RecordChange(() => _elements.Remove(element.Id));
            return element;
        }

        // ---- transactions: every change is recorded while one is open, so RollBack can undo it ----
        internal int OpenTransactions { get; set; }
        internal int UndoMark => _undo.Count;
        internal bool Loading { get; set; }

        /// <summary>Records how to undo a change; a change outside a transaction is refused.</summary>
        internal void RecordChange(Action undo)
        {
            if (Loading) return;
            if (OpenTransactions == 0) throw new Exceptions.ModificationOutsideTransactionException();
            _undo.Add(undo);
        }

        internal void UndoTo(int mark)
        {
            for (int i = _undo.Count - 1; i >= mark; i--) _undo[i]();
            _undo.RemoveRange(mark, _undo.Count - mark);
        }
    }
}
