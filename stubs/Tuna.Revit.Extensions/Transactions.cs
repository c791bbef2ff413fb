// Stand-in for Tuna.Revit.Extensions (not that library): transactions and transaction groups run
// around an action, as the fire-safety add-ins call them.
using System;
using Autodesk.Revit.DB;

namespace Tuna.Revit.Extensions
{
    /// <summary>Thrown inside an action to ask for its transaction (group) to be rolled back.</summary>
    public class TransactionRollbackException : Exception
    {
        public TransactionRollbackException() : base("The transaction was rolled back on request.") { }
    }

    /// <summary>How a transaction run through NewTransaction/NewTransactionGroup ended.</summary>
    public sealed class TransactionResult
    {
        internal TransactionResult(TransactionStatus status, Exception exception = null) { Status = status; Exception = exception; }
        public TransactionStatus Status { get; }
        /// <summary>The exception that ended the action, if any.</summary>
        public Exception Exception { get; }
        public bool IsCommitted => Status == TransactionStatus.Committed;
    }

    public static class TransactionExtensions
    {
        /// <summary>
        /// Runs the action in a new transaction and commits it. A TransactionRollbackException rolls
        /// the transaction back quietly; any other exception rolls it back and is rethrown.
        /// </summary>
        public static TransactionResult NewTransaction(this Document document, Action<FailureHandlingOptions> action, string name = "Tuna transaction")
        {
            using (var transaction = new Transaction(document, name))
            {
                transaction.Start();
                try
                {
                    var options = transaction.GetFailureHandlingOptions();
                    action(options);
                    transaction.SetFailureHandlingOptions(options);
                    return new TransactionResult(transaction.Commit());
                }
                catch (TransactionRollbackException e)
                {
                    return new TransactionResult(transaction.RollBack(), e);
                }
                catch
                {
                    transaction.RollBack();
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs the action in a transaction group and assimilates it. Any exception (a
        /// TransactionRollbackException or another) rolls the group back and is swallowed.
        /// </summary>
        public static TransactionResult NewTransactionGroup(this Document document, Action action, string name = "Tuna transaction group")
        {
            using (var group = new TransactionGroup(document, name))
            {
                group.Start();
                try
                {
                    action();
                    return new TransactionResult(group.Assimilate());
                }
                catch (Exception e)
                {
                    return new TransactionResult(group.RollBack(), e);
                }
            }
        }
    }
}
