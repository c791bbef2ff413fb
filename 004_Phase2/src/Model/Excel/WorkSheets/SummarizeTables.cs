/*
 * Declares one part of a partial class with an empty parameterless constructor.
 */
using Autodesk.Revit.UI;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {
        public SummarizeTables()
        {
        }
    }
}
