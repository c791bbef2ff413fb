/*
 * Lets the user pick an .xlsx rule workbook, reads its first sheet through Excel COM interop and
 * uses it to flag area objects for the grid. A first scan finds section heading cells whose
 * positions fix the rule columns and the first data row. A second pass turns each data row into
 * entries in up to four rule lists. Each AreaObject from AreaObjectsCreator is then checked
 * against the list for the selected tool tab and the essential-information list, and the sorted
 * list goes to PopulateGridView. Any exception ends the handler silently, and the finally block
 * closes the workbook and quits Excel in either case.
 */
using DorriVel.Model.Parameters;
using DorriVel.Model.Report;
using DorriVel.Model.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using _excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace DorriVel.UI.Windows
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            var view = new List<AreaObject>();
            var param = new Parameters();

            var errors = 0;

            string excelFilePath="";

            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog()
            {
                Title = "Excel File Dialog",
                InitialDirectory = @"c:\",
                Filter = "Excel files (*.xlsx)|*.xlsx",
                FilterIndex = 2,
                RestoreDirectory = true,
            };

            // Cancelling returns before Excel is started, so there is nothing to release.
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            excelFilePath = openFileDialog1.FileName;

            _excel.Application xlApp = null;
            _excel.Workbook xlWorkBook = null;
            _excel._Worksheet xlWorkSheet = null;
            _excel.Range currentFind = null;

            try
            {
                xlApp = new _excel.Application();
                xlWorkBook = xlApp.Workbooks.Open(excelFilePath);

                // Interop sheet collections are 1-based, so this is the first sheet.
                xlWorkSheet = xlWorkBook.Sheets[1];

                // UsedRange need not start at A1. Both scans index through this range's Cells, so
                // row and column numbers are relative to its top-left corner.
                currentFind = xlWorkSheet.UsedRange;
                int intRowsNumber = currentFind.Rows.Count;
                int intColumnsNumber = currentFind.Columns.Count;

                // Every index starts at 0 and stays 0 if its heading is not found.
                var columnDefinition = 0;
                var columnType = 0;
                var columnBasis = 0;
                var columnbas = 0;
                var columnbasDefinition = 0;
                var columnEssential = 0;
                var columnEssentialDefinition = 0;
                var columnType2 = 0;
                var opening = 0;


                _excel.Range cells = currentFind.Cells;

               // The row loop breaks on the row after the B heading is found. The C and D headings
               // are therefore picked up only if they sit in the same row as B or above it.
               for (int iRow = 1; iRow <= intRowsNumber; iRow++)
                {
                    if (opening != 0)
                        break;


                    for (int iCol = 1; iCol <= intColumnsNumber; iCol++)
                    {
                         if (currentFind.Cells[iRow, iCol].Value2 != null && currentFind.Cells[iRow, iCol].Value2.ToString() == "B. Data input checking by type of GFA Definition")
                        {
                            // Data starts three rows below the B heading; for example, a heading
                            // in row 5 gives opening 8. The B columns are taken as four
                            // consecutive columns starting at the heading column.
                            opening = iRow + 3;
                            columnBasis = iCol;
                            columnDefinition = iCol + 1;
                            columnType = iCol + 2;
                            columnType2 = iCol + 3;


                        }
                        if (currentFind.Cells[iRow, iCol].Value2 != null && currentFind.Cells[iRow, iCol].Value2.ToString() == "C. Data input checking by type of GFA Concession Definition")
                        {
                            // The C heading column holds the concession and the next column holds
                            // its second concession definition.
                            columnbas = iCol;
                            columnbasDefinition = iCol + 1;
                        }

                        if (currentFind.Cells[iRow, iCol].Value2 != null && currentFind.Cells[iRow, iCol].Value2.ToString() == "D. Essential information missing during Data input")
                        {
                            columnEssential = iCol;
                            columnEssentialDefinition = iCol + 1;
                        }

                    }
                 

                }

                #region Rules
                var rules1 = new List<RulesClass>();
                var rules2 = new List<RulesClass>();
                var rules3 = new List<RulesClass>();
                var rules4 = new List<RulesClass>();


               // Each row from opening to the last used row is read once, and one row can feed
               // several rule lists.
               for (int iii = opening; iii <= intRowsNumber; iii++)
                {

                    // Null-conditional reads turn empty cells into null strings. dynamic defers
                    // member binding to run time.
                    dynamic cella3 = cells[iii, columnType]?.Value2?.ToString();
                    dynamic cella4 = cells[iii, columnBasis]?.Value2?.ToString();
                    dynamic item = cells[iii, columnDefinition]?.Value2?.ToString();
                    dynamic cella1 = cells[iii, columnType2]?.Value2?.ToString();
                    dynamic cella5 = cells[iii, columnbas]?.Value2?.ToString();
                    dynamic cella6 = cells[iii, columnbasDefinition]?.Value2?.ToString();
                    dynamic cella7 = cells[iii, columnEssential]?.Value2?.ToString();
                    dynamic cella8 = cells[iii, columnEssentialDefinition]?.Value2?.ToString();

                    // When the basis is a capped concession, the type cell is lowercased and its
                    // spaces removed, so "Non - Domestic" becomes "non-domestic". A matching row
                    // adds four rules that pair the basis with the first two GFA values and the
                    // first two exempt-area values for that type. Any other type adds nothing.
                    if (cells[iii, columnType]?.Value2 != null && cells[iii, columnBasis]?.Value2 != null)
                    {
                        if (param.ConcessionsWithCap.Contains(cella4))
                        {
                            if (cella3?.ToLower().Replace(" ", "") == "domestic")
                            {
                                rules1.AddRange(new RulesClass[]
                                   {
                       new RulesClass(param.DomGFAvalues[0], cella4),
                       new RulesClass(param.DomGFAvalues[1], cella4),
                       new RulesClass(param.DomExemptAreavalues[0], cella4),
                       new RulesClass(param.DomExemptAreavalues[1], cella4)
                                   });
                            }

                            else if (cella3?.ToLower().Replace(" ", "") == "non-domestic")
                            {

                                rules1.AddRange(new RulesClass[]
                                {
                       new RulesClass(param.NonDomGFAvalues[0], cella4),
                       new RulesClass(param.NonDomGFAvalues[1], cella4),
                       new RulesClass(param.NonDomExemptAreavalues[0], cella4),
                       new RulesClass(param.NonDomExemptAreavalues[1], cella4)
                                });
                            }
                        }
                    }

                    // Kept only when the type2 value is in CheckCaseFunctionofArea; the definition
                    // text and the type2 value form the pair.
                    if (cells[iii, columnDefinition]?.Value2 != null && cells[iii, columnType2]?.Value2 != null)
                    {
                        if (param.CheckCaseFunctionofArea.Contains(cella1))
                            rules2.Add(new RulesClass(item, cella1));
                    }

                    // Both concession cells must be in their capped lists for the pair to become a
                    // rule.
                    if (cells[iii, columnbas]?.Value2 != null && cells[iii, columnbasDefinition]?.Value2 != null)
                    {
                        if (param.ConcessionsWithCap.Contains(cella5) && param.Concessions2WithCap.Contains(cella6))
                            rules3.Add(new RulesClass(cella5, cella6));
                    }

                    // Only the concession (GfaType) of these rules is compared later; the second
                    // value is stored but not used below.
                    if (cells[iii, columnEssential]?.Value2 != null && cells[iii, columnEssentialDefinition]?.Value2 != null)
                    {
                        if (param.ConcessionsWithCap.Contains(cella7))
                            rules4.Add(new RulesClass(cella7, cella8));
                    }
                   }
                #endregion

                // The selected tab's header chooses the rule set, and its Name is passed to
                // PopulateGridView.
                var excelSelectedView = ToolTabControl.SelectedItem as TabItem;
                var excelSelectedCategory = excelSelectedView?.Header.ToString();

                foreach (var ar in AreaObjectsCreator())
                {
                    var cccondition = false;
                    switch (excelSelectedCategory)
                    {
                        case "Area Tools":
                            // Flags an area whose GFA definition and concession match a rule
                            // exactly. For example, a rule pairing DomGFAvalues[0] with a capped
                            // concession flags any area holding exactly those two values.
                            cccondition = rules1.Any(c => c.GfaType == ar.GFA_Definition && c.ConcessionType == ar.GFA_Concession_Definition);
                            if (cccondition)
                            {
                                ar.IsRedGFADefinition = true;
                                errors++;
                            }
                            break;

                        case "Sanitary Fitments Tool":
                            // The rule's GfaType is matched case-insensitively as a substring of
                            // Name. An area whose Name contains it but whose Function_of_Area
                            // differs from the rule's ConcessionType is flagged; a null Name never
                            // matches.
                            cccondition = rules2.Any(c => ar.Name?.ToLower().Contains(c.GfaType.ToLower()) == true && c.ConcessionType != ar.Function_of_Area);
                            if (cccondition)
                            {
                                ar.IsRedFunctionOfArea = true;
                                errors++;
                            }
                            break;

                        case "Fire Safety Tools":
                            // Concession-2 rules run only when the sub-tab named RoomAreaSubTab is
                            // active; other sub-tabs flag nothing in this case.
                            var activeFireSafetyCategory = FireSafetySubTabControl.SelectedItem as TabItem;
                            if (activeFireSafetyCategory?.Name == "RoomAreaSubTab")
                            {
                                cccondition = rules3.Any(c => c.GfaType == ar.GFA_Concession_Definition && c.ConcessionType == ar.GFA_Concession_2_Definition);
                                if (cccondition)

                                {
                                    ar.IsRedGFAConcession2Definition = true;
                                    errors++;
                                }
                            }
                            break;

                        // Any other header, including a null one, falls back to the Area Tools
                        // check.
                        default:
                            cccondition = rules1.Any(c => c.GfaType == ar.GFA_Definition && c.ConcessionType == ar.GFA_Concession_Definition);
                            if (cccondition)
                            {
                                ar.IsRedGFADefinition = true;
                                errors++;
                            }
                            break;
                    }

                    // Runs for every tab. When the area's concession appears in set D, the field
                    // required for that concession value must be non-empty. These checks are
                    // independent, so errors can rise more than once for one area.
                    cccondition = rules4.Any(c => c.GfaType == ar.GFA_Concession_Definition);

                    if (cccondition)
                    {
                        if (ar.GFA_Concession_Definition == param.BalConcessionValue && String.IsNullOrEmpty(ar.PremiseID))
                        {
                            ar.IsRedPremises_ID = true;
                            errors++;
                        }

                        if (ar.GFA_Concession_Definition == param.AHUConcessionValue && String.IsNullOrEmpty(ar.Air_Handling_Unit_Serving_Zone))
                        {
                            ar.IsRedAHU_Serving_Zone = true;
                            errors++;
                        }
                        if (ar.GFA_Concession_Definition == param.HotelBOHConcessionValue && String.IsNullOrEmpty(ar.Function_of_Area))
                        {
                            ar.IsRedFunctionOfArea = true;
                            errors++;
                        }
                    }
                    view.Add(ar);


                }
                // OrderBy on strings uses the default comparer, which puts null RedDetail values
                // first.
                PopulateGridView(excelSelectedView.Name, view.OrderBy(a => a.RedDetail).ToList());

                return;
            }


            catch (Exception)
            {
                // Any failure ends the click without feedback, and the finally block still runs.
                return;

            }

            finally
            {
                //cleanup

                if (xlWorkBook != null)
                {

                    // Closes without saving, so the chosen workbook is left unchanged and Excel
                    // shows no save prompt.
                    xlWorkBook.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(xlWorkBook);
                }
                if (xlApp != null)
                {
                    // Quit is called before release, otherwise the Excel process can keep running
                    // after the handler ends.
                    xlApp.Quit();
                    Marshal.ReleaseComObject(xlApp);
                }

                // Releases the remaining sheet and range references.
                if (xlWorkSheet != null) Marshal.ReleaseComObject(xlWorkSheet);
                if (currentFind != null) Marshal.ReleaseComObject(currentFind);




            }
        }
    }
}
