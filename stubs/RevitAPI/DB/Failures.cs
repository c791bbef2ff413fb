// Stand-in for Revit's API (not Revit itself): a transaction's failure handling options (kept, not acted on:
// the stand-in raises no warnings).
namespace Autodesk.Revit.DB
{
    public partial class FailureHandlingOptions
    {
        internal FailureHandlingOptions() { }
    }

    public partial class Transaction
    {
        private FailureHandlingOptions _failureHandlingOptions = new FailureHandlingOptions();
        public FailureHandlingOptions GetFailureHandlingOptions() => _failureHandlingOptions;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _failureHandlingOptions = options;
    }
}
