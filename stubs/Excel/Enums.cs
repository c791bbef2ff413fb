// Stand-in for Excel's COM interop assembly (Microsoft.Office.Interop.Excel): the enumerations
// and marker interfaces the add-ins name. Cells live in memory; .xlsx files are written and read
// through EPPlus 4.5.3.3 (see Workbook.cs). Values are Excel's constants.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152,
    }

    public enum XlVAlign
    {
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignTop = -4160,
    }

    public enum XlBorderWeight
    {
        xlHairline = 1,
        xlThin = 2,
        xlMedium = -4138,
        xlThick = 4,
    }

    public enum XlColorIndex
    {
        xlColorIndexAutomatic = -4105,
        xlColorIndexNone = -4142,
    }

    public enum XlDirection
    {
        xlUp = -4162,
        xlDown = -4121,
        xlToLeft = -4159,
        xlToRight = -4161,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }

    /// <summary>Only an alias target in the add-ins (OrangeTables.Item4datOrangeTableT3.cs); no value is used.</summary>
    public enum XlRgbColor
    {
        rgbBlack = 0,
        rgbWhite = 16777215,
    }

    /// <summary>Only an alias target in the add-ins (OrangeTables.cs); nothing is called on it.</summary>
    public interface TextBox
    {
    }
}
