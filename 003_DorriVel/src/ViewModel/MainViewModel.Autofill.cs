/*
 * Reads an autofill table from the first worksheet of an Excel workbook the user picks, and uses
 * it to fill empty GFA definition parameters on area elements in the open Revit document.
 * AutofillExcute finds the table's header row and turns each row below it into a rule. It matches
 * each rule to the view model's areaObjects by room name, writes values through SetPara and
 * records them on the area objects. It then lists the affected objects in an AutofillWindow. It
 * shares areaObjects and _commandData with the rest of MainViewModel and reads the document from
 * ExportCommand.doc.
 */
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Document = Autodesk.Revit.DB.Document;
using WinForm = System.Windows.Forms;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using System.ComponentModel;
using System.Xml.Schema;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using Parameter = Autodesk.Revit.DB.Parameter;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;
using DorriVel.Core.Commands;
using Microsoft.Office.Interop.Excel;
using System.Windows.Controls;
using System.Windows;
using System.Text.RegularExpressions;

namespace DorriVel.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs the whole autofill in one pass: pick the file, read the rules, update the elements,
        /// show the results.
        /// </summary>
        public void AutofillExcute()
        {
            try
            {
                Model.Parameters.Parameters parameters = new Model.Parameters.Parameters();
                string path = "";
                WinForm.OpenFileDialog dlg = new WinForm.OpenFileDialog();
                dlg.Title = "Excel File Dialog";
                dlg.InitialDirectory = "c:\\";
                dlg.Filter = "Execl files (*..xlsx)|*.xlsx";
                dlg.FilterIndex = 2;
                dlg.RestoreDirectory = true;

                // If the dialog is cancelled, nothing is read or changed and no window opens.
                if (dlg.ShowDialog() == WinForm.DialogResult.OK)
                {
                    path = dlg.FileName;
                    Microsoft.Office.Interop.Excel.Application app = new Microsoft.Office.Interop.Excel.Application();
                    Workbook workbook = app.Workbooks.Open(path);
                    // Excel interop collections are 1-based, so this is the first sheet in the
                    // workbook.
                    _Worksheet sheet = workbook.Sheets[1];
                    Range range = sheet.UsedRange;

                    // Rows and columns are counted over UsedRange, and the Cells indices below are
                    // relative to that range.
                    int rows = range.Rows.Count;
                    int cols = range.Columns.Count;
                    int index = 0;
                    int index2 = 0;
                    int index3 = 0;
                    int index4 = 0;
                    // flag is both the "header found" marker and the first data row; 0 can only
                    // mean "not found" because row indices start at 1.
                    int flag = 0;

                    for (int i = 1; i <= rows; i++)
                    {
                        // The break on a match only leaves the column loop, so this check stops
                        // the row scan on the next pass.
                        if (flag != 0)
                        {
                            break;
                        }

                        for (int j = 1; j <= cols; j++)
                        {
                            // A header match needs the three header cells and the three cells
                            // beneath them to be non-empty.
                            if (range.Cells[i, j] != null &&
                                range.Cells[i, j].Value2 != null &&
                                range.Cells[i, j + 1].Value2 != null &&
                                range.Cells[i, j + 2].Value2 != null &&
                                range.Cells[i + 1, j].Value2 != null &&
                                range.Cells[i + 1, j + 1].Value2 != null &&
                                range.Cells[i + 1, j + 2].Value2 != null)
                            {
                                if (range.Cells[i, j].Value2.ToString() == "Input" &&
                                    range.Cells[i, j + 1].Value2.ToString() == "Autofill" &&
                                    range.Cells[i, j + 2].Value2.ToString() == "Autofill")
                                {
                                    // Data starts two rows under the header. For example, a header
                                    // at row 3, column 2 gives data rows from 5 and columns 2 to 5
                                    // for room name, GFA definition, concession definition and
                                    // function of area.
                                    flag = i + 2;
                                    index = j;
                                    index2 = j + 1;
                                    index3 = j + 2;
                                    index4 = j + 3;
                                    break;
                                }
                            }
                        }
                    }

                    List<Model.Rules.AutoFillClass> rooms = new List<Model.Rules.AutoFillClass>();

                    // Without a header, rooms stays empty, no element changes, and the window
                    // still opens with an empty list.
                    if (flag != 0)
                    {
                        for (int m = flag; m <= rows; m++)
                        {
                            // Empty cells become "" so the later comparisons against "" never meet
                            // null.
                            string roomName = range.Cells[m, index].Value2?.ToString() ?? "";
                            string gfa_Definition = range.Cells[m, index2].Value2?.ToString() ?? "";
                            string gfa_ConcessionDefinition = range.Cells[m, index3].Value2?.ToString() ?? "";
                            string function_Of_Area = range.Cells[m, index4].Value2?.ToString() ?? "";
                            Model.Rules.AutoFillClass t = new Model.Rules.AutoFillClass(roomName, gfa_Definition, gfa_ConcessionDefinition);
                            rooms.Add(t);
                        }
                    }

                    List<Model.Report.AreaObject> areaObjectsList = new List<Model.Report.AreaObject>();

                    foreach (Model.Report.AreaObject areaObject in areaObjects)
                    {
                        foreach (Model.Rules.AutoFillClass autoFillClass in rooms)
                        {
                            // Matches the rule's room name as a whole word anywhere in the area
                            // name, ignoring case. For example, "lobby" matches "Main Lobby 2" but
                            // not "Lobbyist". A rule with an empty room name matches any area name
                            // that contains a word character.
                            if (Regex.IsMatch(areaObject.Name.ToLower(), @"\b" + Regex.Escape(autoFillClass.RoomName.ToLower()) + @"\b", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                            {
                                // Fills the parameter only when the area has no definition yet, so
                                // existing values are never overwritten.
                                if (autoFillClass.GfaType != "" && (areaObject.GFA_Definition ?? "") == "")
                                {
                                    ElementId elementId = Phase2.Core.RevitElementIdUtil.FromInt(areaObject.ID);
                                    Autodesk.Revit.DB.Element element = Core.Commands.ExportCommand.doc.GetElement(elementId);
                                    SetPara(element, "BUD-GBP-GFA-GFA_Definition", autoFillClass.GfaType);
                                    areaObject.UpdatedGFA_Definition = autoFillClass.GfaType;
                                }

                                if (autoFillClass.ConcessionType != "" && (areaObject.GFA_Concession_Definition ?? "") == "")
                                {
                                    ElementId elementId = Phase2.Core.RevitElementIdUtil.FromInt(areaObject.ID);
                                    Autodesk.Revit.DB.Element element = Core.Commands.ExportCommand.doc.GetElement(elementId);
                                    SetPara(element, "BUD-GBP-GFA-GFA_Concession_Definition", autoFillClass.ConcessionType);
                                    areaObject.UpdatedGFA_Concession_Definition = autoFillClass.ConcessionType;
                                }

                                // UpdatedFunction_of_Area is not set in this method, so a value
                                // already on the object from elsewhere also puts it in the list.
                                if ((areaObject.UpdatedGFA_Definition != "" && areaObject.UpdatedGFA_Definition != null)  || 
                                    (areaObject.UpdatedGFA_Concession_Definition != "" && areaObject.UpdatedGFA_Concession_Definition != null) ||
                                    (areaObject.UpdatedFunction_of_Area != "" && areaObject.UpdatedFunction_of_Area != null))
                                {
                                    areaObjectsList.Add(areaObject);
                                }
                                
                            }
                        }
                    }

                    // The message appears before the results window opens.
                    System.Windows.MessageBox.Show("The process is finished");

                    UI.Windows.AutofillWindow autofillWindow = new UI.Windows.AutofillWindow(_commandData);
                    autofillWindow.Show();

                    // The grid is filled after the window is shown.
                    autofillWindow.PopulateGridView(areaObjectsList);
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from Excel, the dialog or Revit, ends the run and shows
                // only the exception message.
                TaskDialog.Show("Error Message", ex.Message.ToString());
            }
        }
    }
}
