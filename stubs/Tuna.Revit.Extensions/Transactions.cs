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

    public static class TransactionExtensions
    {
        /// <summary>
        /// Runs the action in a new transaction and commits it. A TransactionRollbackException rolls
        /// the transaction back quietly; any other exception rolls it back and is rethrown.
        /// </summary>
        public static void NewTransaction(this Document document, Action<FailureHandlingOptions> action, string name = "Tuna transaction")
        {
            using (var transaction = new Transaction(document, name))
            {
                transaction.Start();
                try
                {
                    var options = transaction.GetFailureHandlingOptions();
                    action(options);
                    transaction.SetFailureHandlingOptions(options);
                    transaction.Commit();
                }
                catch (TransactionRollbackException)
                {
                    transaction.RollBack();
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
        public static void NewTransactionGroup(this Document document, Action action, string name = "Tuna transaction group")
        {
            using (var group = new TransactionGroup(document, name))
            {
                group.Start();
                try
                {
                    action();
                    group.Assimilate();
                }
                catch (Exception)
                {
                    group.RollBack();
                }
            }
        }
    }
}
