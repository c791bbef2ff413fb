
namespace Phase2.Model.Excel.WorkSheets
{
    /// <summary>
    /// Declares no members, so instances carry no state or behavior.
    /// </summary>
    public partial class SummarizeTables
    {
    }
}
