namespace Phase2.Model.Excel.WorkSheets
{
    /// <summary>
    /// Element type of a list that WorkSheet.TableItem4dat creates and never uses; nothing reads a
    /// member of it.
    /// </summary>
    public class ParameterObject
    {
    }
}
