/*
 * Fills an Excel worksheet with a table of area objects that fall into any of nine concession or
 * exemption categories. Below the table it adds domestic, non-domestic and combined total rows,
 * plus a grand total column. One Parameters instance supplies every flag value and definition list
 * that the category filters and the cell rules compare against. The method first builds lazy LINQ
 * sets per category, from the four domestic and non-domestic input lists and from GFA_Definition
 * matches in AllAreaObjects. It then writes the headers, one row per distinct object, and finally
 * the totals. Column placement follows ExcelData.HeaderNames, so each header string must match a
 * case label exactly, line breaks included.
 */
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Drawing;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class OrangeTables
    {
        /// <summary>
        /// startRow is the header row and startCol is the column of the first header; data rows
        /// begin one row below the headers. The first and third lists feed the domestic side of
        /// seven flag-based categories, and the second and fourth lists feed the non-domestic side.
        /// AllAreaObjects feeds only the SelteVel and BD disregard columns. Nothing is returned,
        /// since the result is the sheet contents. A failure ends in a message box instead of
        /// propagating to the caller.
        /// </summary>
        public static void GFAaOrangeTable(ExcelSheetData ExcelData, Worksheet wksheet, int startRow, int startCol,
            IEnumerable<AreaObject> DomesticGFAandExemptedAreas, IEnumerable<AreaObject> NonDomesticGFAandExemptedAreas, IEnumerable<AreaObject> SelteVelDomesticExemptAreas, IEnumerable<AreaObject> SelteVelNonDomesticExemptAreas, IEnumerable<AreaObject> AllAreaObjects)
        {
            // Any exception from here on is shown in a message, including Excel rejecting a cell
            // address.
            // The sheet keeps whatever was written before the failure.
            try
            {
                // This single Parameters object is read both by the deferred queries below and by
                // the per-cell rules. Because of that, the category sets and the row values
                // compare against the same flag values and definition lists.
                Parameters.Parameters Para = new Parameters.Parameters();

                #region Map with CSV File Data
                //-------------------------------------------------------------

                //only with Private car parking spaces, loading and
                //unloading spaces concession and not a public car park
                var DomGFAPrivateCarParking = DomesticGFAandExemptedAreas.Where(w => Para.CarParkValues.Contains(w.GFA_Concession_Definition) && w.PublicCarpark == Para.RevitBoolParaNoValue);
                // Each Where here is deferred. Nothing is filtered until a set is enumerated, in
                // the row loop or in a Sum below, and every enumeration runs the filter over the
                // inputs again. An object qualifies only when its concession definition is in
                // CarParkValues and its PublicCarpark flag equals the No value. An object whose
                // PublicCarpark holds some other value lands in neither this category nor the
                // public vehicle park one.
                var DomDomExemptPrivateCarParking = SelteVelDomesticExemptAreas.Where(w => Para.CarParkValues.Contains(w.GFA_Concession_Definition) && w.PublicCarpark == Para.RevitBoolParaNoValue);
                //combining the two list:
                var AllDomPrivateCarParking = DomGFAPrivateCarParking.Concat(DomDomExemptPrivateCarParking).Distinct();

                // The non-domestic side applies the identical test to
                // NonDomesticGFAandExemptedAreas and SelteVelNonDomesticExemptAreas. Keeping the
                // two sides apart lets the Dom-Total and NonDom-Total rows sum them separately.
                var NonDomGFAPrivateCarParking = NonDomesticGFAandExemptedAreas.Where(w => Para.CarParkValues.Contains(w.GFA_Concession_Definition) && w.PublicCarpark == Para.RevitBoolParaNoValue);
                var NonDomDomExemptPrivateCarParking = SelteVelNonDomesticExemptAreas.Where(w => Para.CarParkValues.Contains(w.GFA_Concession_Definition) && w.PublicCarpark == Para.RevitBoolParaNoValue);
                //combining the two list:
                var AllNonDomPrivateCarParking = NonDomGFAPrivateCarParking.Concat(NonDomDomExemptPrivateCarParking).Distinct();
                // Concat then Distinct, using AreaObject's default equality comparer, collapses an
                // object that sits in more than one input list so it gets a single row. The
                // combined All sets of each category only decide which objects appear in the
                // table; the total rows sum the per-side sets instead.
                var AllPrivateCarParking = AllDomPrivateCarParking.Concat(AllNonDomPrivateCarParking).Distinct();

                //---------------------------covered walkway required under lease -----------------------
                var DomGFACoveredWalkwayLease = DomesticGFAandExemptedAreas.Where(w => w.SelteVelCoveredWalkway == Para.RevitBoolParaYesValue);
                // Covered walkway membership rests on the SelteVelCoveredWalkway flag alone. There
                // is no check of GFA_Concession_Definition, unlike the car parking filter.
                var DomDomExemptCoveredWalkwayLease = SelteVelDomesticExemptAreas.Where(w => w.SelteVelCoveredWalkway == Para.RevitBoolParaYesValue);
                //combining the two list:
                var AllDomDCoveredWalkwayLease = DomGFACoveredWalkwayLease.Concat(DomDomExemptCoveredWalkwayLease).Distinct();

                var NonDomGFACoveredWalkwayLease = NonDomesticGFAandExemptedAreas.Where(w => w.SelteVelCoveredWalkway == Para.RevitBoolParaYesValue);
                var NonDomDomExemptCoveredWalkwayLease = SelteVelNonDomesticExemptAreas.Where(w => w.SelteVelCoveredWalkway == Para.RevitBoolParaYesValue);
                //combining the two list:
                var AllNonDomDCoveredWalkwayLease = NonDomGFACoveredWalkwayLease.Concat(NonDomDomExemptCoveredWalkwayLease).Distinct();
                var AllCoveredWalkwayLease = AllDomDCoveredWalkwayLease.Concat(AllNonDomDCoveredWalkwayLease).Distinct();


                //-----------------Residential Care Homes for the Elderly --------------------------------

                var DomGFAHmaElder = DomesticGFAandExemptedAreas.Where(w => w.HomeElderly == Para.RevitBoolParaYesValue);
                var DomDomExemptHmaElder = SelteVelDomesticExemptAreas.Where(w => w.HomeElderly == Para.RevitBoolParaYesValue);

                var AllDomDHmaElder = DomGFAHmaElder.Concat(DomDomExemptHmaElder).Distinct();

                var NonDomGFAHmaElder = NonDomesticGFAandExemptedAreas.Where(w => w.HomeElderly == Para.RevitBoolParaYesValue);
                var NonDomDomExemptHmaElder = SelteVelNonDomesticExemptAreas.Where(w => w.HomeElderly == Para.RevitBoolParaYesValue);

                var AllNonDomDHmaElder = NonDomGFAHmaElder.Concat(NonDomDomExemptHmaElder).Distinct();

                var AllHmaElder = AllDomDHmaElder.Concat(AllNonDomDHmaElder).Distinct();

                //-----------------GovernmentAccommodation --------------------------------
                var DomGFAAccommodation = DomesticGFAandExemptedAreas.Where(w => w.GovernmentAccommodation == Para.RevitBoolParaYesValue);
                var DomDomExemptAccommodation = SelteVelDomesticExemptAreas.Where(w => w.GovernmentAccommodation == Para.RevitBoolParaYesValue);

                var AllDomAccommodation = DomGFAAccommodation.Concat(DomDomExemptAccommodation).Distinct();

                var NonDomGFAAccommodation = NonDomesticGFAandExemptedAreas.Where(w => w.GovernmentAccommodation == Para.RevitBoolParaYesValue);
                var NonDomDomExemptAccommodation = SelteVelNonDomesticExemptAreas.Where(w => w.GovernmentAccommodation == Para.RevitBoolParaYesValue);

                var AllNonDomAccommodation = NonDomGFAAccommodation.Concat(NonDomDomExemptAccommodation).Distinct();

                var AllAccommodation = AllDomAccommodation.Concat(AllNonDomAccommodation).Distinct();

                //-----------------PublicTransportTerminus --------------------------------
                var DomGFAtransport = DomesticGFAandExemptedAreas.Where(w => w.PublicTransportTerminus == Para.RevitBoolParaYesValue);
                var DomDomExempttransport = SelteVelDomesticExemptAreas.Where(w => w.PublicTransportTerminus == Para.RevitBoolParaYesValue);

                var AllDomTransport = DomGFAtransport.Concat(DomDomExempttransport).Distinct();

                var NonDomGFAtransport = NonDomesticGFAandExemptedAreas.Where(w => w.PublicTransportTerminus == Para.RevitBoolParaYesValue);
                var NonDomDomExempttransport = SelteVelNonDomesticExemptAreas.Where(w => w.PublicTransportTerminus == Para.RevitBoolParaYesValue);

                var AllNonDomTransport = NonDomGFAtransport.Concat(NonDomDomExempttransport).Distinct();

                var AllTransport = AllDomTransport.Concat(AllNonDomTransport).Distinct();

                //-----------------Public Vehicle Park --------------------------------
                // Y-YES public, N - "NO public"

                var DomGFAPubCarpark = DomesticGFAandExemptedAreas.Where(w => w.PublicCarpark == Para.RevitBoolParaYesValue);
                // The public vehicle park filter needs only PublicCarpark equal to the Yes value.
                // CarParkValues is not consulted, so any flagged object counts whatever its
                // concession definition.
                var DomDomExemptPubCarpark = SelteVelDomesticExemptAreas.Where(w => w.PublicCarpark == Para.RevitBoolParaYesValue);

                var AllDomPubCarpark = DomGFAPubCarpark.Concat(DomDomExemptPubCarpark).Distinct();

                var NonDomGFAPubCarpark = NonDomesticGFAandExemptedAreas.Where(w => w.PublicCarpark == Para.RevitBoolParaYesValue);
                var NonDomDomExemptPubCarpark = SelteVelNonDomesticExemptAreas.Where(w => w.PublicCarpark == Para.RevitBoolParaYesValue);

                var AllNonDomPubCarpark = NonDomGFAPubCarpark.Concat(NonDomDomExemptPubCarpark).Distinct();

                var AllPubCarpark = AllDomPubCarpark.Concat(AllNonDomPubCarpark).Distinct();

                //-----------------Misc_Deduction --------------------------------

                var DomGFAMisc = DomesticGFAandExemptedAreas.Where(w => w.Domestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue);
                // The misc category tests a different flag per side. Domestic lists test
                // Domestic_GFA_Misc_Deduction and non-domestic lists test
                // NonDomestic_GFA_Misc_Deduction. An object carrying only the other side's flag is
                // therefore left out of that side's set.
                var DomDomExemptMisc = SelteVelDomesticExemptAreas.Where(w => w.Domestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue);

                var AllDomMisc = DomGFAMisc.Concat(DomDomExemptMisc).Distinct();

                var NonDomGFAMisc = NonDomesticGFAandExemptedAreas.Where(w => w.NonDomestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue);
                var NonDomDomExemptMisc = SelteVelNonDomesticExemptAreas.Where(w => w.NonDomestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue);

                var AllNonDomMisc = NonDomGFAMisc.Concat(NonDomDomExemptMisc).Distinct();

                var AllMisc = AllDomMisc.Concat(AllNonDomMisc).Distinct();

                //-----------------Area to be disregarded from SelteVel calculation--------------------------------
                //selteVel Dom:
                var SelteVel_GFA_Definition_Domestic = AllAreaObjects.Where(w => w.GFA_Definition != null && Para.SelteVelDomExemptAreavalue == w.GFA_Definition).Distinct();
                //selteVel Non Dom:
                var SelteVel_GFA_Definition_NonDomestic = AllAreaObjects.Where(w => w.GFA_Definition != null && Para.SelteVelNonDomExemptAreavalue == w?.GFA_Definition).Distinct();

                //-----------------Area to be disregarded from BD calculation--------------------------------
                //BD Dom:
                var BD_GFA_Definition_Domestic = AllAreaObjects.Where(w => w.GFA_Definition != null && Para.BDDomExemptAreavalue == w?.GFA_Definition).Distinct();
                //BD Non Dom:
                var BD_GFA_Definition_NonDomestic = AllAreaObjects.Where(w => w.GFA_Definition != null && Para.BDNonDomExemptAreavalue == w?.GFA_Definition).Distinct();

                //--------------------------------------------------------
                var AllAreaValues = AllPrivateCarParking.Concat(AllCoveredWalkwayLease).Concat(AllHmaElder).Concat(AllAccommodation)
                    .Concat(AllTransport).Concat(AllPubCarpark).Concat(AllMisc)
                    .Concat(SelteVel_GFA_Definition_Domestic).Concat(SelteVel_GFA_Definition_NonDomestic)
                    .Concat(BD_GFA_Definition_Domestic).Concat(BD_GFA_Definition_NonDomestic).Distinct();

                #endregion

                //Write Headers:
                for (int i = 0; i < ExcelData.HeaderNames.Count; i++)
                {
                    // Headers go on startRow from startCol rightward, in HeaderNames order. That
                    // order fixes the column index j used by the switch below and by the IndexOf
                    // lookups in the totals.
                    wksheet.Cells[startRow, i + startCol] = ExcelData.HeaderNames[i];
                    // The width is the header's character count plus 3, counting an embedded \r\n
                    // as two characters. Example: "Public Vehicle Park" has 19 characters, giving
                    // a width of 22.
                    wksheet.Cells[startRow, i + startCol].ColumnWidth = ExcelData.HeaderNames[i].Length + 3;
                    // Draws a thin border around the header cell. The line style is passed as
                    // Type.Missing so Excel's default applies, and the color is Black converted to
                    // an OLE color value.
                    wksheet.Cells[startRow, i + startCol].BorderAround(System.Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(Color.Black));

                    wksheet.Cells[startRow, i + startCol].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    wksheet.Cells[startRow, i + startCol].VerticalAlignment = XlVAlign.xlVAlignCenter;
                }
                // r counts the data rows written so far, and the object at index r goes on sheet
                // row startRow + r + 1. After the loop r equals the number of objects, which
                // places the three total rows directly below the last data row.
                int r = 0;

                // These unions of Parameters definition lists decide whether a GFA_Definition
                // counts as listed on the domestic or the non-domestic side. They stay lazy, so
                // each Contains call in the ad hoc column walks the concatenated lists again.
                var distinctGFADom = Para.DomGFAvalues.Concat(Para.DomExemptAreavalues).Concat(Para.LNDDomExemptAreavalues).Distinct();
                var distinctGFANonDom = Para.NonDomGFAvalues.Concat(Para.NonDomExemptAreavalues).Concat(Para.LNDNonDomExemptAreavalues).Distinct();
                // combinedList is materialised once with ToList and may hold a definition from
                // both sides twice. It is used only for membership tests, so the repeats have no
                // effect.
                var combinedList = distinctGFADom.Concat(distinctGFANonDom).ToList();

                // one and three start at zero. After the rows they collect the domestic and the
                // non-domestic total of each category column, and they feed the Grand Total
                // column.
                double one = 0;
                double two = 0;
                double three = 0;

                // Each object appears once here even when it qualifies for several categories, so
                // one row can carry values in more than one category column. The set also holds
                // every object from AllAreaObjects whose GFA_Definition equals one of the SelteVel
                // or BD exempt values. Those objects are picked by GFA_Definition alone, not from
                // the four per-use lists.
                foreach (var item in AllAreaValues)
                {
                    // Every header is visited for every object. A header with no matching case
                    // still leaves its cell blank and passes it on to FormatCells.
                    for (int j = 0; j < ExcelData.HeaderNames.Count; j++)
                    {
                        // Matching is by exact string. The car parking and SelteVel headers must
                        // contain the \r\n sequence exactly as written in their case labels, or
                        // those columns stay empty.
                        switch (ExcelData.HeaderNames[j])
                        {
                            case "Level Name":
                                wksheet.Cells[r + startRow + 1, j + startCol] = item.LevelName;
                                break;
                            case "BIM Object ID":
                                wksheet.Cells[r + startRow + 1, j + startCol] = item.Id;
                                break;
                            case "Name":
                                wksheet.Cells[r + startRow + 1, j + startCol] = item.Name;
                                break;
                            case "Quantity":
                                double quantity = 0;
                                // An object whose GFA_Definition is in none of the GFA or exempt
                                // value lists takes its count from SelteVelQuantity; a listed one
                                // uses NoofStory. Every area-based category column below repeats
                                // this choice. Example: RoomArea 12.5 with NoofStory 3 shows 3
                                // here and 37.5 in its category column.
                                if (!combinedList.Contains(item.GFA_Definition))
                                {
                                    quantity = item.SelteVelQuantity;
                                }
                                else
                                {
                                    quantity = item.NoofStory;
                                }
                                wksheet.Cells[r + startRow + 1, j + startCol] = quantity;
                                break;
                            case "Area":
                                wksheet.Cells[r + startRow + 1, j + startCol] = item.RoomArea;
                                break;
                            case "GFA Definition":
                                wksheet.Cells[r + startRow + 1, j + startCol] = item.GFA_Definition;
                                break;
                            case "Private car parking spaces, \r\nloading and unloading spaces":
                                //for PrivateCarParking Column: whether has "private car parking spaces, loading/unloading spaces" or not 
                                double PrivateCarParkingQuan = 0;
                                // Membership is tested again from the object's own fields instead
                                // of being looked up in the category set. So an object that
                                // reached the table only through the SelteVel or BD definition
                                // match can still show a value here. The multiplier follows the
                                // same combinedList rule as Quantity. Example: RoomArea 20 with an
                                // unlisted definition and SelteVelQuantity 2 gives 40.
                                if (Para.CarParkValues.Contains(item.GFA_Concession_Definition) && item.PublicCarpark == Para.RevitBoolParaNoValue)
                                {
                                    if (!combinedList.Contains(item.GFA_Definition))
                                    {
                                        PrivateCarParkingQuan = item.RoomArea * item.SelteVelQuantity;
                                    }
                                    else
                                    {
                                        PrivateCarParkingQuan = item.RoomArea * item.NoofStory;
                                    }
                                }
                                else
                                {
                                    // An object that fails the test writes an explicit 0 here
                                    // rather than leaving the cell empty.
                                    PrivateCarParkingQuan = 0;
                                }
                                // Update Total varlue
                                wksheet.Cells[r + startRow + 1, j + startCol] = PrivateCarParkingQuan;
                                two = two + PrivateCarParkingQuan;
                                break;
                            case "Covered walkways required under lease":

                                //Covered WalkWayUnderLease Quantity:
                                double coveredWQuan = 0;
                                // Only the flag counts here; which input list the object came from
                                // plays no part. Example: RoomArea 10 with a listed definition and
                                // NoofStory 4 gives 40.
                                if (item.SelteVelCoveredWalkway == Para.RevitBoolParaYesValue)
                                {
                                    if (!combinedList.Contains(item.GFA_Definition))
                                    {
                                        coveredWQuan = item.RoomArea * item.SelteVelQuantity;
                                    }
                                    else
                                    {
                                        coveredWQuan = item.RoomArea * item.NoofStory;
                                    }
                                }
                                else
                                {
                                    coveredWQuan = 0;
                                }
                                // Update Total varlue
                                wksheet.Cells[r + startRow + 1, j + startCol] = coveredWQuan;
                                two = two + coveredWQuan;
                                break;
                            case "Residential Care Homes for the Elderly":

                                //Home Elderly Quantity
                                double HomeElderlyQuan = 0;
                                // This follows the covered walkway pattern, keyed on HomeElderly.
                                // Example: RoomArea 8.5 with an unlisted definition and
                                // SelteVelQuantity 2 gives 17.
                                if (item.HomeElderly == Para.RevitBoolParaYesValue)
                                {
                                    if (!combinedList.Contains(item.GFA_Definition))
                                    {
                                        HomeElderlyQuan = item.RoomArea * item.SelteVelQuantity;
                                    }
                                    else
                                    {
                                        HomeElderlyQuan = item.RoomArea * item.NoofStory;
                                    }
                                }
                                else
                                {
                                    HomeElderlyQuan = 0;
                                }
                                // Update Total varlue
                                wksheet.Cells[r + startRow + 1, j + startCol] = HomeElderlyQuan;
                                two = two + HomeElderlyQuan;
                                break;
                            case "Government Accommodation":
                                //Government Accommodation Quantity
                                double GovernmentAccommodationQuan = 0;
                                // The flag columns are independent. An object flagged both here
                                // and for elderly homes shows its full area in both columns, and
                                // both amounts reach the totals.
                                if (item.GovernmentAccommodation == Para.RevitBoolParaYesValue)
                                {
                                    if (!combinedList.Contains(item.GFA_Definition))
                                    {
                                        GovernmentAccommodationQuan = item.RoomArea * item.SelteVelQuantity;

                                    }
                                    else
                                    {
                                        GovernmentAccommodationQuan = item.RoomArea * item.NoofStory;
                                    }
                                }
                                else
                                {
                                    GovernmentAccommodationQuan = 0;
                                }
                                //Update Total varlue
                                wksheet.Cells[r + startRow + 1, j + startCol] = GovernmentAccommodationQuan;
                                two = two + GovernmentAccommodationQuan;
                                break;
                            case "Public transport terminus":
                                //PublicTransportTerminus Quantity
                                double PublicTransportTerminusQuan = 0;
                                // This follows the same rule, keyed on PublicTransportTerminus.
                                // Example: RoomArea 30 with a listed definition and NoofStory 1
                                // gives 30.
                                if (item.PublicTransportTerminus == Para.RevitBoolParaYesValue)
                                {
                                    if (!combinedList.Contains(item.GFA_Definition))
                                    {
                                        PublicTransportTerminusQuan = item.RoomArea * item.SelteVelQuantity;

                                    }
                                    else
                                    {
                                        PublicTransportTerminusQuan = item.RoomArea * item.NoofStory;
                                    }
                                }
                                else
                                {
                                    PublicTransportTerminusQuan = 0;
                                }
                                //Update Total varlue
                                wksheet.Cells[r + startRow + 1, j + startCol] = PublicTransportTerminusQuan;
                                two = two + PublicTransportTerminusQuan;
                                break;
                            case "Public Vehicle Park":
                                //PublicCarpark Quantity
                                double PublicCarparkQuan = 0;
                                // Only PublicCarpark against the Yes value is tested here. As long
                                // as the Yes and No parameter values differ, a row never shows a
                                // value in both this column and the private car parking column.
                                if (item.PublicCarpark == Para.RevitBoolParaYesValue)
                                {
                                    if (!combinedList.Contains(item.GFA_Definition))
                                    {
                                        PublicCarparkQuan = item.RoomArea * item.SelteVelQuantity;
                                    }
                                    else
                                    {
                                        PublicCarparkQuan = item.RoomArea * item.NoofStory;
                                    }
                                }
                                else
                                {
                                    PublicCarparkQuan = 0;
                                }
                                //Update Total varlue
                                wksheet.Cells[r + startRow + 1, j + startCol] = PublicCarparkQuan;
                                two = two + PublicCarparkQuan;
                                break;
                            case "Ad hoc items under lease":
                                //Ad hoc Quantity
                                double MiscQuan = 0;
                                // Which flag counts depends on the list holding GFA_Definition. A
                                // domestic definition needs the domestic flag and is checked
                                // first; a non-domestic one needs the non-domestic flag. Only a
                                // null or empty GFA_Definition falls back to SelteVelQuantity with
                                // either flag. A definition in neither list gives 0 even when
                                // flagged.
                                if ((distinctGFADom.Contains(item.GFA_Definition) && item.Domestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue))
                                {
                                    MiscQuan = item.RoomArea * item.NoofStory;
                                }
                                else if ((distinctGFANonDom.Contains(item.GFA_Definition) && item.NonDomestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue))
                                {
                                    // This branch is reached only when the domestic test failed.
                                    // An object whose definition is in both lists and which
                                    // carries both flags counts once, through the domestic branch.
                                    MiscQuan = item.RoomArea * item.NoofStory;
                                }
                                else if (string.IsNullOrEmpty(item.GFA_Definition) && (item.Domestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue || item.NonDomestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue))
                                {
                                    // Example: an empty GFA_Definition, only the non-domestic flag
                                    // set, RoomArea 6 and SelteVelQuantity 3 gives 18.
                                    MiscQuan = item.RoomArea * item.SelteVelQuantity;
                                }
                                //Update Total varlue
                                wksheet.Cells[r + startRow + 1, j + startCol] = MiscQuan;
                                two = two + MiscQuan;
                                break;
                            case "Area to be disregarded from SelteVel \r\nGFA calculations only":
                                // Area to be disregarded from SelteVel calculations
                                double SelteVelQuan = 0;
                                // for SelteVel Dom:
                                if (Para.SelteVelDomExemptAreavalue == item.GFA_Definition)
                                {
                                    // AccountableGFA takes the place of RoomArea here, and
                                    // SelteVelQuantity is never used in this column. The domestic
                                    // value is tested first, but both branches compute the same
                                    // product. Example: AccountableGFA 15 with NoofStory 2 gives
                                    // 30; a definition matching neither value gives 0.
                                    SelteVelQuan = item.AccountableGFA * item.NoofStory;
                                }
                                //for SelteVel Non Dom:
                                else if (Para.SelteVelNonDomExemptAreavalue == item.GFA_Definition)
                                {
                                    SelteVelQuan = item.AccountableGFA * item.NoofStory;
                                }
                                wksheet.Cells[r + startRow + 1, j + startCol] = SelteVelQuan;
                                two = two + SelteVelQuan;
                                break;
                            case "Area to be disregarded from BD GFA calculations only":
                                // Area to be disregarded from BD calculations
                                double SelteVel_BDQuan = 0;
                                // for BD Dom:
                                if (Para.BDDomExemptAreavalue == item.GFA_Definition)
                                {
                                    // This column uses ExemptedGFAarea rather than RoomArea,
                                    // always times NoofStory. The domestic value is tested first,
                                    // as in the SelteVel column.
                                    SelteVel_BDQuan = item.ExemptedGFAarea * item.NoofStory;
                                }
                                //for BD Non Dom:
                                else if (Para.BDNonDomExemptAreavalue == item.GFA_Definition)
                                {
                                    SelteVel_BDQuan = item.ExemptedGFAarea * item.NoofStory;
                                }
                                wksheet.Cells[r + startRow + 1, j + startCol] = SelteVel_BDQuan;
                                two = two + SelteVel_BDQuan;
                                break;
                        }

                        // Text returns the cell's displayed string after the write. FormatCells
                        // receives that string along with the table origin and the j and r
                        // offsets, and it runs once for every cell, blank ones included.
                        string text = wksheet.Cells[r + startRow + 1, j + startCol].Text;
                        TablesData.FormatCells(startRow, startCol, text, wksheet, j, r);
                    }
                    // r advances only after all columns of this object are written, so every cell
                    // of the row shares one sheet row.
                    r++;
                }

                // The three labels go one column left of the car parking column, on the three rows
                // just below the last data row. If HeaderNames lacks that header, IndexOf gives -1
                // and the labels land two columns left of startCol.
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces") - 1] = ("Dom-Total");
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces") - 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces") - 1] = ("NonDom-Total");
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces") - 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces") - 1] = ("Sub-Total");
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces") - 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                #region Summarizing the Subtotals

                // The totals rows are summed from the category sets, not read back from the row
                // cells. Every sum multiplies by NoofStory, including objects whose row used
                // SelteVelQuantity. dval and nondval are reassigned column by column through the
                // assignment expressions, and one and three collect them. Example: private car
                // parking domestic 40 and non-domestic 10, covered walkway domestic 25 and
                // non-domestic 0, gives one = 65 and three = 10.
                double dval = 0;
                double nondval = 0;
                double totval = 0;

                //Calculate total for the Dat column "Private car parking spaces, \r\nloading and\r\nunloading spaces":

                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces")] =
                    dval = AllDomPrivateCarParking.Sum(s => s.RoomArea * s.NoofStory);
                // The chained assignment above stores the sum in dval and writes that same value
                // to the cell. The Sub-Total and the one accumulator therefore use exactly the
                // number shown.
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // This sum covers only the matches from the non-domestic lists. An object present
                // on both sides counts in both the domestic and the non-domestic total, even
                // though it has a single data row.
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces")] =
                    nondval = AllNonDomPrivateCarParking.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;

                // The Sub-Total is written as a plain number, not as an Excel formula. Editing a
                // Dom-Total or NonDom-Total cell later leaves it unchanged.
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces")] =
                    (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Private car parking spaces, \r\nloading and unloading spaces")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate total for the Data column "Covered walkways required under lease":
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Covered walkways required under lease")] =
                    dval = AllDomDCoveredWalkwayLease.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Covered walkways required under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Covered walkways required under lease")] =
                    nondval = AllNonDomDCoveredWalkwayLease.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Covered walkways required under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;

                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Covered walkways required under lease")] =
                     (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Covered walkways required under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;


                // Calculate total for the Data column ""Residential Care Homes for the Elderly":
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Residential Care Homes for the Elderly")] =
                    dval = AllDomDHmaElder.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Residential Care Homes for the Elderly")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Residential Care Homes for the Elderly")] =
                    nondval = AllNonDomDHmaElder.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Residential Care Homes for the Elderly")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;

                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Residential Care Homes for the Elderly")] =
                    (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Residential Care Homes for the Elderly")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate total for the Data column "Government Accommodation":
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Government Accommodation")] =
                    dval = AllDomAccommodation.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Government Accommodation")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Government Accommodation")] =
                    nondval = AllNonDomAccommodation.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Government Accommodation")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;

                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Government Accommodation")] =
                    (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Government Accommodation")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate total for the Data column "Public transport terminus":
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Public transport terminus")] =
                    dval = AllDomTransport.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Public transport terminus")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Public transport terminus")] =
                    nondval = AllNonDomTransport.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Public transport terminus")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;

                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Public transport terminus")] =
                    (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Public transport terminus")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate total for the Data column "Public Vehicle Park":
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Public Vehicle Park")] =
                    dval = AllDomPubCarpark.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Public Vehicle Park")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Public Vehicle Park")] =
                    nondval = AllNonDomPubCarpark.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Public Vehicle Park")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;

                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Public Vehicle Park")] =
                    (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Public Vehicle Park")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate total for the Data column "Ad hoc items under lease":
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")] =
                    dval = AllDomMisc.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // The misc sets were filtered by the side-specific flag only, so these totals can
                // include objects whose row cell shows 0. An example is a domestic-list object
                // with the domestic flag whose definition is in neither Parameters list.
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")] =
                    nondval = AllNonDomMisc.Sum(s => s.RoomArea * s.NoofStory);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;

                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")] =
                    (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Ad hoc items under lease")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate total for the Data column "Area to be disregarded from SelteVel":
                wksheet.Cells[startRow + r + 1,
                    startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from SelteVel \r\nGFA calculations only")] =
                    dval = SelteVel_GFA_Definition_Domestic.Sum(s => s.NoofStory * s.AccountableGFA);
                // The SelteVel totals multiply NoofStory by AccountableGFA, matching the row cells
                // for this column.
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from SelteVel \r\nGFA calculations only")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // The SelteVel sets come from AllAreaObjects by GFA_Definition alone. Every object
                // with the matching definition counts here, whether it is in one of the four
                // per-use lists or in none. An object with a null definition is never included.
                wksheet.Cells[startRow + r + 2,
                    startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from SelteVel \r\nGFA calculations only")] =
                    nondval = SelteVel_GFA_Definition_NonDomestic.Sum(s => s.NoofStory * s.AccountableGFA);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from SelteVel \r\nGFA calculations only")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;
                wksheet.Cells[startRow + r + 3,
                    startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from SelteVel \r\nGFA calculations only")] = (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from SelteVel \r\nGFA calculations only")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate total for the Data column "Area to be disregarded from BD ":
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only")] =
                    dval = BD_GFA_Definition_Domestic.Sum(s => s.NoofStory * s.ExemptedGFAarea);
                // BD totals use ExemptedGFAarea, the same field as the row cells. Example:
                // ExemptedGFAarea 12 with NoofStory 3 adds 36 to the domestic BD total.
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only")] =
                    nondval = BD_GFA_Definition_NonDomestic.Sum(s => s.NoofStory * s.ExemptedGFAarea);
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only")].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                one += dval;
                three += nondval;
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only")] = (nondval + dval);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only")].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Calculate Grand total for the Filroed Data:
                wksheet.Cells[startRow + r, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1] = "Grand Total";
                // The Grand Total label sits one row above the totals, in the column just right of
                // the BD column. That is the last data row, or the header row when no object was
                // written.
                wksheet.Cells[startRow + r, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // one is the sum of the nine domestic column totals and three the sum of the nine
                // non-domestic ones, and the third row adds the two. Example: with one = 65 and
                // three = 10, the rows show 65, 10 and 75.
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1] = one;
                wksheet.Cells[startRow + r + 1, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1] = three;
                wksheet.Cells[startRow + r + 2, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1] = (one + three);
                wksheet.Cells[startRow + r + 3, startCol + ExcelData.HeaderNames.IndexOf("Area to be disregarded from BD GFA calculations only") + 1].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                #endregion

            }
            catch (Exception ex)
            {
                // Only the message text is shown; the exception type and stack are dropped. The
                // method then returns normally, so the caller cannot tell that the table is
                // incomplete.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
