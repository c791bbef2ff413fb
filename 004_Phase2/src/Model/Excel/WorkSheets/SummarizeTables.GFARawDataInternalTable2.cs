/*
 * Writes a small table of site area and count figures into an Excel worksheet, with a label column
 * followed by a "For TBE room" value column and a "For RSMRC" value column. Each entry in
 * HeaderNames becomes one row, in list order, filled from SiteInfo. Cells that do not apply are
 * shaded light gray, and a thin black border is drawn around the value columns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using Phase2.Model.Calculation;
using System.Drawing;
namespace Phase2.Model.Excel.WorkSheets
{
	public partial class SummarizeTables
	{
		/// <summary>
		/// startRow and startCol must both be at least 2, because headings go one row above and one
		/// column left of the table. Any Excel error, including an out-of-range cell, is shown in a message,
		/// which can leave a partly written table.
		/// </summary>
		public static void GFARawDataInternalTable2(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol, List<string> HeaderNames, SiteInfo siteinfo)
		{
			try
			{
				// num is the label column. Values go in num + 1 for TBE room and num + 2 for
				// RSMRC.
				int num = startCol;
				wksheet.Cells[startRow - 1, num + 1] = "For TBE room";
				wksheet.Cells[startRow - 1, num + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
				wksheet.Cells[startRow - 1, num + 1].Interior.Color = ColorTranslator.ToOle(Color.Green);
				wksheet.Cells[startRow - 1, num + 2] = "For RSMRC";
				wksheet.Cells[startRow - 1, num + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;
				wksheet.Cells[startRow - 1, num + 2].Interior.Color = ColorTranslator.ToOle(Color.Green);
				// This note sits one column left of the labels, on the sixth table row (offset 5
				// from startRow).
				wksheet.Cells[startRow + 5, num - 1] = "For Item 14";
				wksheet.Cells[startRow + 5, num - 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
				wksheet.Cells[startRow + 5, num - 1].Interior.Color = ColorTranslator.ToOle(Color.Green);
				// Row startRow + i holds HeaderNames[i], so the list order fixes the layout. A
				// name matching no case leaves that row empty but still formatted.
				for (int i = 0; i < HeaderNames.Count; i++)
				{
					switch (HeaderNames[i])
					{
					// The three non-domestic UFA figures apply to both columns, so the same value
					// is written twice.
					case "Total Non-domestic (Office and Shopping Arcade) UFA:":
						wksheet.Cells[i + startRow, num] = "Total Non-domestic (Office and Shopping Arcade) UFA:";
						wksheet.Cells[i + startRow, num + 1] = siteinfo.NonDomesticUFSOfficeShopinSqM;
						wksheet.Cells[i + startRow, num + 2] = siteinfo.NonDomesticUFSOfficeShopinSqM;
						break;
					case "Total Non-domestic (Industrial) UFA:":
						wksheet.Cells[i + startRow, num] = "Total Non-domestic (Industrial) UFA:";
						wksheet.Cells[i + startRow, num + 1] = siteinfo.NonDomesticUFSIndustrialinSqM;
						wksheet.Cells[i + startRow, num + 2] = siteinfo.NonDomesticUFSIndustrialinSqM;
						break;
					case "Total Non-domestic (Others) UFA:":
						wksheet.Cells[i + startRow, num] = "Total Non-domestic (Others) UFA:";
						wksheet.Cells[i + startRow, num + 1] = siteinfo.NonDomesticUFSOtherinSqM;
						wksheet.Cells[i + startRow, num + 2] = siteinfo.NonDomesticUFSOtherinSqM;
						break;
					// Domestic UFA and kitchen UFS apply only to RSMRC, so the TBE room cell is
					// shaded instead.
					case "Total Domestic UFA:":
						wksheet.Cells[i + startRow, num] = "Total Domestic UFA:";
						wksheet.Cells[i + startRow, num + 1].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
						wksheet.Cells[i + startRow, num + 2] = siteinfo.DomesticUFAinSqM;
						break;
					case "Total UFS (Kitchen):":
						wksheet.Cells[i + startRow, num] = "Total UFS (Kitchen):";
						wksheet.Cells[i + startRow, num + 1].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
						wksheet.Cells[i + startRow, num + 2] = siteinfo.DomesticUFSKitcheninSqM;
						break;
					// Flat and hotel room counts apply only to TBE room, so the RSMRC cell is
					// shaded.
					case "Total No. of flats:":
						wksheet.Cells[i + startRow, num] = "Total No. of flats:";
						wksheet.Cells[i + startRow, num + 1] = siteinfo.TotalNoofFlatReside;
						wksheet.Cells[i + startRow, num + 2].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
						break;
					case "Total No. of hotel rooms:":
						wksheet.Cells[i + startRow, num] = "Total No. of hotel rooms:";
						wksheet.Cells[i + startRow, num + 1] = siteinfo.TotalNoofRoomHotel;
						wksheet.Cells[i + startRow, num + 2].Interior.Color = ColorTranslator.ToOle(Color.LightGray);
						break;
					}
					wksheet.Cells[i + startRow, num].HorizontalAlignment = XlHAlign.xlHAlignRight;
					// Widths are set on whole columns, so repeating them on every pass gives the
					// same result.
					wksheet.Cells[startRow, num].ColumnWidth = 30;
					wksheet.Cells[startRow, num + 2].ColumnWidth = 30;
					wksheet.Cells[i + startRow, num + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
					wksheet.Cells[i + startRow, num + 1].VerticalAlignment = XlVAlign.xlVAlignCenter;
					wksheet.Cells[i + startRow, num + 2].HorizontalAlignment = XlHAlign.xlHAlignCenter;
					wksheet.Cells[i + startRow, num + 2].VerticalAlignment = XlVAlign.xlVAlignCenter;
				}
				// The border spans a fixed range from the heading row through startRow + 8,
				// whatever the number of headers. For example, startRow 3 boxes rows 2 to 11.
				wksheet.Range[wksheet.Cells[startRow - 1, num + 1], wksheet.Cells[startRow + 8, num + 2]].BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));
			}
			catch (Exception ex)
			{
				// The exception is not rethrown, so the caller carries on after the message is
				// closed.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
	}
}
