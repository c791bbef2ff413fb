using Phase2.Model.DWFM;
using Phase2.Model.Handler;

namespace Phase2.Model.Excel.WorkSheets
{
    /// <summary>
    /// Declares no members, so instances carry no state or behavior.
    /// </summary>
    public class SummarizeTables
    {
    }
}
