// Stand-in for Revit's API (not Revit itself): transactions; RollBack undoes what was changed since Start.
using System;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    public partial class Transaction : IDisposable
    {
        private readonly Document _document;
        private int _mark;

        public Transaction(Document document) { _document = document; }
        public Transaction(Document document, string name) : this(document) { }

        public TransactionStatus Status { get; private set; } = TransactionStatus.Uninitialized;

        /// <summary>
        /// The name is ignored here, whereas Revit keeps a transaction's name as the label of its
        /// entry in the Undo list.
        /// </summary>
        public TransactionStatus Start(string name) => Start();
        public TransactionStatus Start()
        {
            if (Status == TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has already started.");
            if (_document.OpenTransactions > 0) throw new Exceptions.InvalidOperationException("Another transaction is open.");
            _mark = _document.UndoMark;
            _document.OpenTransactions++;
            return Status = TransactionStatus.Started;
        }

        /// <summary>
        /// Commit here always ends Committed, whereas Revit's Commit runs failure processing first
        /// and can end in another status, such as RolledBack.
        /// </summary>
        public TransactionStatus Commit()
        {
            if (Status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not started.");
            _document.OpenTransactions--;
            return Status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (Status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not started.");
            _document.OpenTransactions--;
            _document.UndoTo(_mark);
            return Status = TransactionStatus.RolledBack;
        }

        public void Dispose() { if (Status == TransactionStatus.Started) RollBack(); }
    }

    public class TransactionGroup : IDisposable
    {
        private readonly Document _document;
        private int _mark;
        public TransactionGroup(Document document) { _document = document; }
        public TransactionGroup(Document document, string name) : this(document) { }
        public TransactionStatus Status { get; private set; } = TransactionStatus.Uninitialized;
        public TransactionStatus Start()
        {
            if (_document.OpenTransactions > 0) throw new Exceptions.InvalidOperationException("A transaction is open.");
            _mark = _document.UndoMark;
            return Status = TransactionStatus.Started;
        }
        /// <summary>
        /// Assimilate here only sets the status and does not check it, whereas Revit's throws
        /// unless the group has started and merges the group's transactions into one undo entry.
        /// </summary>
        public TransactionStatus Assimilate() => Status = TransactionStatus.Committed;
        public TransactionStatus RollBack()
        {
            if (Status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The group has not started.");
            _document.UndoTo(_mark);
            return Status = TransactionStatus.RolledBack;
        }
        public void Dispose() { if (Status == TransactionStatus.Started) RollBack(); }
    }
}
