/*
 * Builds two site-coverage-of-greenery tables in an Excel worksheet from grouped area objects.
 * SCofGreeneryT1 writes one summary row per group: provided greenery area, its percentage of site
 * area, the share from greening features, and a non-conformity message, which it also stores on
 * the group's first object. SCofGreeneryT2 writes one detail row per area object. Both draw the
 * title and header row through TablesData, fill each cell by matching its header name, then pass
 * the cell's displayed text to TablesData.FormatCells. Any exception is shown in a message box,
 * leaving the table partly written.
 */
using Autodesk.Revit.UI;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Application = Microsoft.Office.Interop.Excel.Application;
using Color = System.Drawing.Color;

namespace Phase2.Model.Excel.WorkSheets
{
	public partial class OrangeTables
	{
		public static void SCofGreeneryT1(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, double SiteArea, string titleName)
		{
			try
			{
				// The title spans every header except the last one.
				TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames.Take(ExcelData.HeaderNames.Count - 1).ToList(), wksheet);
				TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, Color.DarkOrange, false);
				// Sets the height of the row just above startRow.
				wksheet.Cells[startRow - 1, startCol].RowHeight = 30;

				double totalrows = 0;
				int rows = 0;
				// These values carry from one column to the next, so header order matters:
				// greenery area must come before coverage and contribution, and coverage before
				// the check. While condition is still "<", no non-conformity rule matches.
				string condition = "<";
				Greenery greenery = new Greenery(SiteArea);
				double Providedgreneryarea = 0;
				double ProvidedSitecoverage = 0;
				double primaryzonetotgreenery = 0;
				double Totalareaofgreeningfeatures = 0;
				double percentcontri = 0;
				Parameters.Parameters Para = new Parameters.Parameters();


				foreach (var group in groupedareaObjects)
				{
					for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
					{
						if (group.Any())
						{
							switch (ExcelData.HeaderNames[j])
							{
								case "Site Area(m²)":
									wksheet.Cells[rows + startRow + 1, j + startCol] = SiteArea;
									break;
								case "Min.Site Coverage of Greenery":
									primaryzonetotgreenery = greenery.PrimaryZoneMinPercent;
									wksheet.Cells[rows + startRow + 1, j + startCol] = primaryzonetotgreenery.ToString() + "%";
									wksheet.Cells[rows + startRow + 1, j + startCol].NumberFormat = "0.000%";
									break;
								case "Provided Greenery Area(m²)":
									// Each object adds area × stories × greenery fraction; for
									// example, 100 m² × 2 × 0.5 gives 100 m².
									wksheet.Cells[rows + startRow + 1, j + startCol] = Providedgreneryarea = group.Sum(s => s.RoomArea * s.NoofStory * s.GreeneryPercent);
									break;
								case "Provided Site Coverage of Greenery":
									// With 150 m² provided on a 1000 m² site, this gives 15. Excel
									// reads the string "15%" as 0.15, which the format shows as
									// 15.000%.
									ProvidedSitecoverage = SiteArea != 0 ? Math.Round(Providedgreneryarea / SiteArea * 100, 3) : 0;
									wksheet.Cells[rows + startRow + 1, j + startCol] = ProvidedSitecoverage.ToString() + "%";
									wksheet.Cells[rows + startRow + 1, j + startCol].NumberFormat = "0.000%";
									// The ">" condition means the required minimum is above the
									// provided coverage, which is a shortfall.
									if (primaryzonetotgreenery > ProvidedSitecoverage)
									{
										condition = ">";
									}
									else
									{
										condition = "≤";
									}
									break;
								case "Total Area of Greening Features (m²)":

									// Counts only definitions listed as greening features.
									// Planters along the perimeter of an inaccessible roof are
									// left out when their zone starts with the non-primary value.
									wksheet.Cells[rows + startRow + 1, j + startCol] = 
										Totalareaofgreeningfeatures = group
											.Where(w => Para.GreeningFeatureValues.Contains(w.GreeneryDefinition) && (!(w.GreeneryDefinition == Para.GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof) || !(w.PrimaryZone.StartsWith(Para.GreeneryNonPrimaryZoneValue))))
											.Sum(s => s.RoomArea * s.NoofStory * s.GreeneryPercent);  
									break;
								case "'% Contribution of Greening Features":
									percentcontri = Providedgreneryarea != 0 ? Math.Round(Totalareaofgreeningfeatures / Providedgreneryarea * 100, 3) : 0;
									wksheet.Cells[rows + startRow + 1, j + startCol] = percentcontri.ToString() + "%";
									wksheet.Cells[rows + startRow + 1, j + startCol].NumberFormat = "0.000%";
									break;
								case "Non-Comformity check":
									string conclusion;
									List<string> noncomformitycheck = new List<string>();

									// When there is a shortfall and zero contribution, both this
									// message and the next are added, because 0 is also ≤ 30.
									if (condition == ">" && percentcontri == 0)
									{
										noncomformitycheck.Add("Provided greenery area in primary zone is less than required");
									}
									if (condition == ">" && percentcontri <= 30)
									{
										noncomformitycheck.Add("Provided overall greenery area is less than required");
									}
									else if (condition == "≤" && percentcontri > 30)
									{
										noncomformitycheck.Add("Summation of greening features areas exceeds permissible");
									}
									else if (condition == ">" && percentcontri > 30)
									{
										noncomformitycheck.Add("Provided overall greenery area is less than required and Summation of greening features areas exceeds permissible");
									}
									// The result of CombinedIDStr is both written to the cell and
									// stored as the message below.
									conclusion = CombinedIDStr(noncomformitycheck, true);
									wksheet.Cells[rows + startRow + 1, j + startCol] = conclusion;
									if (noncomformitycheck.Count > 0)
									{
										wksheet.Cells[rows + startRow + 1, j + startCol].Interior.Color = ColorTranslator.ToOle(Color.Red);
										// Replaces any earlier ComfortableCheck on the group's
										// first object, tagging it with this sheet's name.
										group.FirstOrDefault().ComfortableCheck = new ComfortableCheck();
										group.FirstOrDefault().ComfortableCheck.Message = conclusion;
										group.FirstOrDefault().ComfortableCheck.SheetName = wksheet.Name;
									}
									break;
								default:
									break;
							}
							// Text returns the cell's formatted display string, which FormatCells
							// uses to decide the cell's styling.
							string warning = wksheet.Cells[startRow + rows + 1, startCol + j].Text;
							TablesData.FormatCells(startRow, startCol, warning, wksheet, j, rows);
						}

					}
					rows++;
					totalrows += group.Count();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		public static void SCofGreeneryT2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, IEnumerable<IGrouping<object, AreaObject>> groupedareaObjects, string titleName, Color color)
		{
			try
			{
				TablesData.TitleofTable(titleName, startRow, startCol, ExcelData.HeaderNames, wksheet);
				TablesData.CreateTableColumnsNames(startRow, startCol, ExcelData.HeaderNames, wksheet, color, false);
				wksheet.Cells[startRow - 1, startCol].RowHeight = 30;

				double totalrows = 0;
				int rows = 0;

				foreach (var group in groupedareaObjects)
				{
					// The row counter is not reset per group, so rows from all groups follow one
					// after another.
					foreach (AreaObject room in group)
					{
						for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
						{
							if (group.Any())
							{
								switch (ExcelData.HeaderNames[j])
								{
									case "Area ID":
										wksheet.Cells[rows + startRow + 1, j + startCol] = room.General_Area_ID;
										break;
									case "Level":
										wksheet.Cells[rows + startRow + 1, j + startCol] = room.TypLvNameRange ?? room.LevelName;
										break;
									case "Greenery Definition":
										wksheet.Cells[rows + startRow + 1, j + startCol] = room.GreeneryDefinition;
										break;
									case "Location":
										wksheet.Cells[rows + startRow + 1, j + startCol] = room.PrimaryZone;
										break;
									case "Area(m²)":
										wksheet.Cells[rows + startRow + 1, j + startCol] = room.RoomArea;
										break;
									case "Reduction Factor":
										// The reduction factor is the part not counted as
										// greenery; a fraction of 0.8 gives "20%", shown as
										// 20.000%.
										wksheet.Cells[rows + startRow + 1, j + startCol] = ((1 - room.GreeneryPercent) * 100).ToString() + "%";
										wksheet.Cells[rows + startRow + 1, j + startCol].NumberFormat = "0.000%";
										break;
									case "Effective Greenery Area(m²)":
										// Unlike SCofGreeneryT1, the number of stories is not
										// applied here.
										wksheet.Cells[rows + startRow + 1, j + startCol] = room.RoomArea * room.GreeneryPercent;
										break;
									default:
										break;
								}
								string warning = wksheet.Cells[startRow + rows + 1, startCol + j].Text;
								TablesData.FormatCells(startRow, startCol, warning, wksheet, j, rows);
							}
						}
						rows++;
						totalrows += group.Count();
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
	}
}
