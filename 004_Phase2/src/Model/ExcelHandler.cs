/*
 * Writes a DataTable to a new Excel workbook through COM interop. The user picks a save path, then
 * Excel starts and one named sheet is added. Row 1 gets the styled column names, the rows below
 * get the data, and the workbook is saved. The finally block releases each COM object that was
 * obtained and quits Excel, whether or not the export worked. The constructor separately opens an
 * existing workbook and keeps it and one sheet in fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using _Excel = Microsoft.Office.Interop.Excel;

namespace Phase2.Model
{
    public class ExcelHandler
    {
        private string path = "";
        private _Excel.Workbook wb;
        private _Excel.Worksheet ws;
        /// <summary>
        /// Each ExcelHandler starts its own Excel instance before its constructor body runs.
        /// </summary>
        private _Excel._Application excel = new _Excel.Application();



       

        public ExcelHandler(string path, int sheet)
        {
            this.path = path;
            wb = excel.Workbooks.Open(path);
            // Excel worksheet indexes start at 1, so 1 selects the first sheet.
            ws = wb.Worksheets[sheet];
        }



       

        public static void excelFile(DataTable dtTable, string sheetName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Execl files (*..xlsx)|*.xlsx";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            sfd.CreatePrompt = true;
            // The default file name is read from BDExportCommand.doc, which must already hold a
            // document.
            sfd.FileName = Core.Commands.BDExportCommand.doc.ProjectInformation.Name;
            sfd.Title = "Save path of the file to be exported";
            // Cancelling returns before Excel is started, so nothing needs releasing.
            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string exePath = AppDomain.CurrentDomain.BaseDirectory;
            _Excel.Application excelApp = null;
            _Excel.Workbooks workBooks = null;
            _Excel.Workbook workBook = null;
            _Excel.Sheets excelSheets = null;
            _Excel.Worksheet workSheet = null;
            try
            {
                excelApp = new _Excel.Application();

                workBooks = excelApp.Workbooks;
                workBook = workBooks.Add();
                excelSheets = workBook.Sheets;
                workSheet = excelSheets.Add();
                workSheet.Name = sheetName;
                try
                {
                    for (int j = 0; j < dtTable.Columns.Count; j++)
                    {
                        // Excel cells are 1-based, so DataTable column j goes to column j + 1 of
                        // row 1.
                        workSheet.Cells[1, j + 1] = dtTable.Columns[j].ColumnName;
                        workSheet.Cells[1, j + 1].Interior.Color = ColorTranslator.ToOle(Color.DarkOrange);
                        workSheet.Cells[1, j + 1].Font.Bold = true;
                        workSheet.Cells[1, j + 1].ColumnWidth = 20;
                        // These three header names get white text on the dark orange fill; other
                        // headers keep the default colour.
                        if (dtTable.Columns[j].ColumnName == "Permise Location" || dtTable.Columns[j].ColumnName == "Level" || dtTable.Columns[j].ColumnName == "Permise ID")
                        {
                            workSheet.Cells[1, j + 1].Font.Color = ColorTranslator.ToOle(Color.White);
                        }
                    }
                    for (int i = 0; i < dtTable.Rows.Count; i++)
                    {
                        for (int j = 0; j < dtTable.Columns.Count; j++)
                        {
                            // Data start below the header: DataTable row 0, column 0 lands in cell
                            // (2, 1).
                            workSheet.Cells[i + 2, j + 1] = dtTable.Rows[i][j];
                        }
                    }
                    workBook.SaveAs(sfd.FileName);
                    // Closing the Workbooks collection closes every workbook of this Excel
                    // instance.
                    workBooks.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Export failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The outer handler catches failures before the sheet is filled, such as Excel not
                // starting or a rejected sheet name.
                MessageBox.Show(ex.Message, "Export failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Objects are released in reverse order of acquisition, and only those actually
                // assigned.
                if (workSheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(workSheet);
                if (excelSheets != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelSheets);
                if (workBook != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(workBook);
                if (workBooks != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(workBooks);
                if (excelApp != null)
                {
                    // Alerts are off so that Quit does not prompt about a workbook left unsaved
                    // after a failure.
                    excelApp.DisplayAlerts = false;
                    excelApp.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                }
            }
           
        }
    }
}
