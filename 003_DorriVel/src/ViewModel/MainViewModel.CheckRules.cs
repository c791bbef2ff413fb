/*
 * Audits the rooms and areas supplied by Collector against lists of rule classes and exports the
 * result to a new Excel workbook at a path the user picks. Each element gets one row of its ID,
 * name, area and eight named parameter values, and each rule violation turns the relevant cell
 * red. SetPara is a separate helper that writes a string into a named parameter of one element
 * inside its own Revit transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Window = System.Windows.Window;
using Microsoft.Office;
using System.Windows.Forms;
using System.Drawing;
using DorriVel.Model.Parameters;
using DorriVel.Model.Rules;
using Phase2.Service;
using System.ComponentModel;

namespace DorriVel.ViewModel
{
    public partial class MainViewModel:INotifyPropertyChanged
    {
        /// <summary>
        /// Writes strSetValue into every parameter of ar whose definition name equals strParaName,
        /// so duplicate names are all set and no match leaves the element unchanged. The
        /// transaction wraps the loop because Revit only accepts model changes inside an open
        /// transaction.
        /// </summary>
        public void SetPara(Element ar,string strParaName,string strSetValue)
        {
            var tx = new Transaction(ar.Document);
            tx.Start("enter value the remark");
            foreach (Parameter parameter in ar.Parameters)
            {
                if (parameter.Definition.Name ==strParaName )
                {
                    parameter.Set(strSetValue);
                }
            }
            tx.Commit();
        }
        /// <summary>
        /// Nothing is written unless the user confirms the save dialog. After that, the headers go
        /// in row 1 and rows are appended per element, then the workbook is saved under the chosen
        /// path and Excel is shut down.
        /// </summary>
        public void ExcuteCheckRules() {
            DorriVel.Model.Parameters.Parameters parameters = new DorriVel.Model.Parameters.Parameters();
            DorriVel.Model.Rules.Rules rules = new DorriVel.Model.Rules.Rules ();
            string filePath = "";
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Excel File Dialog";
            saveFileDialog.InitialDirectory = @"c:\";
            saveFileDialog.Filter = "Execl files (*.xlsx)|*.xlsx";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                
                
                filePath = saveFileDialog.FileName;
                Excel.Application xlApp = new Excel.Application();
                Excel.Workbook xlWorkBook = xlApp.Workbooks.Add(Type.Missing);
                Excel._Worksheet xlWorkSheet = xlWorkBook.Sheets[1];
                Excel.Range xlRange = xlWorkSheet.UsedRange;

                // These header texts match the parameter names tested in the switch below, so
                // column 3 through 11 headers line up with the values written under them.
                xlWorkSheet.Cells[1, 1] = "Element ID";
                xlWorkSheet.Cells[1, 2] = "Name";
                xlWorkSheet.Cells[1, 3] = "BUD-GBP-Common-Premises_Location";
                xlWorkSheet.Cells[1, 4] = "BUD-GBP-Common-Premises_ID";
                xlWorkSheet.Cells[1, 5] = "BUD-GBP-Common-Area_ID";
                xlWorkSheet.Cells[1, 6] = "Area";
                xlWorkSheet.Cells[1, 7] = "BUD-GBP-GFA-GFA_Definition";
                xlWorkSheet.Cells[1, 8] = "BUD-GBP-GFA-GFA_Concession_Definition";
                xlWorkSheet.Cells[1, 9] = "BUD-GBP-GFA-GFA_Concession_2_Definition";
                xlWorkSheet.Cells[1, 10] = "BUD-GBP-GFA-Function_of_Area";
                xlWorkSheet.Cells[1, 11] = "BUD-GBP-GFA-AHU_Serving_Zone";
                //add data
                foreach (Element roomAndArea in Collector.RoomsAndAreas)
                {
                    // Goes from the sheet's last row up to the last non-empty cell in column A and
                    // steps one down. Column A always receives the element ID, so with only the
                    // header present the first element lands in row 2, the next in row 3, and so
                    // on.
                    int newRow=xlWorkSheet.Cells[xlWorkSheet.Rows.Count, 1].End(Excel.XlDirection.xlUp).Row + 1;    // Next empty row
                    // These values are reset for each element, so a parameter the element lacks is
                    // seen by the rules as an empty string rather than a value left over from the
                    // previous element.
                    string strGFA_Definition = "";
                    string strGFA_Concession_Definition = "";
                    string strGFA_Concession_2_Definition = "";
                    string strGFA_Concession_Function_of_Area = "";
                    string strAHU_Serving_Zone = "";
                    string strPremises_ID = "";
                   //fill name and element ID 
                    xlWorkSheet.Cells[newRow, 1] = roomAndArea.Id.ToString();
                    xlWorkSheet.Cells[newRow, 2] = roomAndArea.Name;
                    string strName = roomAndArea.Name;
                    // AsValueString gives the area formatted with display units rather than the
                    // raw internal number.
                    xlWorkSheet.Cells[newRow,6]=roomAndArea.LookupParameter("Area").AsValueString();
                    foreach (Parameter parameter in roomAndArea.Parameters)
                    {
                        // Parameters are matched by display name; if two parameters share a name,
                        // the one visited last decides both the cell and the stored value.
                        switch (parameter.Definition.Name.ToString())
                        {
                            case "BUD-GBP-Common-Premises_Location":
                                xlWorkSheet.Cells[newRow,3] = parameter.AsString();
                                break;
                            case "BUD-GBP-Common-Premises_ID":
                                xlWorkSheet.Cells[newRow, 4] = parameter.AsString();
                                strPremises_ID= parameter.AsString();
                                break;
                            case "BUD-GBP-Common-Area_ID":
                                xlWorkSheet.Cells[newRow, 5] = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-GFA_Definition":
                                xlWorkSheet.Cells[newRow, 7] = parameter.AsString();
                                strGFA_Definition = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-GFA_Concession_Definition":
                                xlWorkSheet.Cells[newRow, 8] = parameter.AsString();
                                strGFA_Concession_Definition = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-GFA_Concession_2_Definition":
                                xlWorkSheet.Cells[newRow, 9] = parameter.AsString();
                                strGFA_Concession_2_Definition = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-Function_of_Area":
                                xlWorkSheet.Cells[newRow, 10] = parameter.AsString();
                                strGFA_Concession_Function_of_Area = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-AHU_Serving_Zone":
                                xlWorkSheet.Cells[newRow, 11] = parameter.AsString();
                                strAHU_Serving_Zone = parameter.AsString();
                                break;
                            default:
                                break;
                        }
                    
                    }
                    //rules1
                    if (rules.GFADefinitionRulesClassList.Any(c=>c.GfaType== strGFA_Definition&& c.ConcessionType==strGFA_Concession_Definition)) {
                        // ToOle converts the colour to the OLE integer form that Excel's
                        // Interior.Color expects.
                        xlWorkSheet.Cells[newRow, 7].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }

                    // Same pair test as rule 1, but one step down: concession definition against
                    // second concession definition, flagging column 9.
                    if (rules.GFAConcessionDefinitionRulesClassList.Any(c => c.GfaType == strGFA_Concession_Definition && c.ConcessionType ==strGFA_Concession_2_Definition))
                    {
                        xlWorkSheet.Cells[newRow, 9].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                    }

                    // Conditional requirements apply only when the concession definition is listed
                    // here. The three checks below then tie a specific concession value from
                    // parameters to a field that must be filled: premises ID in column 4, AHU
                    // serving zone in column 11, or function of area in column 10.
                    if (rules.GFAConcessionMustContainRulesClassList.Any(c => c.GfaType == strGFA_Concession_Definition))
                    {
                        if (strGFA_Concession_Definition == parameters.BalConcessionValue )
                        {
                            // AsString can return null for a parameter with no value, so both null
                            // and empty count as missing.
                            if (strPremises_ID == "" || strPremises_ID == null) {
                                xlWorkSheet.Cells[newRow, 4].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                        }
                        if (strGFA_Concession_Definition == parameters.AHUConcessionValue)
                        {
                            if (strAHU_Serving_Zone == "" || strAHU_Serving_Zone == null) {
                                xlWorkSheet.Cells[newRow, 11].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                        }
                        if (strGFA_Concession_Definition==parameters.HotelBOHConcessionValue)
                        {
                            if (strGFA_Concession_Function_of_Area == "" || strGFA_Concession_Function_of_Area == null) {
                                xlWorkSheet.Cells[newRow, 10].Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                        }
                    }
                    
                }
                // xlNoChange keeps the workbook's access mode as it is; the other arguments are
                // left at Excel's defaults through Type.Missing.
                xlWorkBook.SaveAs(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                xlWorkBook.Close(Type.Missing, Type.Missing, Type.Missing);
                // Quit closes the Excel instance that was started for this export.
                xlApp.Quit();
            }

           
        }
    }
}
