/*
 * Builds the Buildings Department schedules workbook from the model's area objects, level objects
 * and global parameters. BuildingsDepartmentSummary first adds every sheet, then runs through the
 * report items in sheet order. For each item it filters the areas by their GFA, concession, UFA,
 * site-coverage or greenery definitions, replaces the shared ExcelSheetData's headers, calls one
 * writer per table and names the range the table covers. Some results carry forward to later
 * steps: SetCarparkConcessions writes factors and exempted areas onto the car park areas before
 * their tables read them, and the item 35–37 table returns the Bonus the overall sheet uses. The
 * setback and overall PR/SC messages and NonConformities, which scans ComfortableCheck by
 * reflection, feed the closing checklist.
 */
using Autodesk.Revit.DB;
using Phase2.Core.Commands;
using Phase2.Model.Calculation;
using Phase2.Model.Excel;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using Phase2.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Phase2.ViewModel
{
    /// <summary>
    /// Mode 1 of ExcuteSummary: the Buildings Department (BD) schedules workbook of
    /// BDExportCommand: each table writer gets the header list its header switches expect and the
    /// inputs its columns read; the sheets carry the names the checklist matches against the
    /// ComfortableCheck Display names, and those OverallPRSCCal and Item35_37OrangeTableT1 give.
    /// </summary>
    public partial class MainViewModel
    {
        /// <summary>The sheet OverallPRSCCal writes; the checklist's hyperlinks point at it.</summary>
        internal const string OverallPRSCSheetName = "Overall PR & SC Cal.";

        /// <summary>
        /// One sheet per report item in item order, each table writer called once with the inputs
        /// the model or an earlier table gives, then the non-conformity checklist.
        /// </summary>
        private void BuildingsDepartmentSummary(Excel.Workbook workbook, List<AreaObject> AreaObjs, List<LevelObject> levelObjects)
        {
            // A fresh Parameters instance supplies every definition list and parameter name the
            // filters below compare against. The static BDExportCommand.doc is the document read
            // for global parameters, project information and the car-park families.
            var Para = new Phase2.Model.Parameters.Parameters();
            Document doc = BDExportCommand.doc;

            // Sheets.Add inserts before the active sheet: added last tab first, the tabs run in item order.
            string[] sheetNames =
            {
                "Item 1 data", "item 2.3 data", "Item 4 data", "Item 05 Bal & Item 12 UP data", "Item 7 data", "Item 8 data", "Item 14 data", "Item 15 data", "Item 17(Private)", "Item 17(Common)", "Item 18 data",
                "item 24 data", "item 26 data", "Item 31 data", "item 35 & 37", "Item 38 data", "RSMRC", "TBE", "SC Calculation", "Flexible SC and Setback", "SC of Greenery",
                OverallPRSCSheetName, "Storey Schedule", "GFA Raw Data", "GFA Summary", "Floor Summary", "UFA UFS Summary", "Non-Conformity Checklist",
            };
            // From here on each section fetches its sheet by name, so its string must equal an
            // entry of sheetNames exactly, or the dictionary indexer throws KeyNotFoundException.
            var sheets = new Dictionary<string, Excel.Worksheet>();
            // The dictionary is keyed by name, so a repeated name in sheetNames would leave only
            // its last added sheet reachable.
            foreach (string name in sheetNames.Reverse()) { sheets[name] = AddSummarySheet(workbook, name); }

            // One ExcelSheetData is shared by every writer below. Each section overwrites
            // HeaderNames before its call, but Name and HeadersCell stay as the last section left
            // them, which is why the item 38 and RSMRC sections clear HeadersCell after use.
            ExcelSheetData data = new ExcelSheetData();

            #region Inputs
            // Domestic and non-domestic GFA areas, chosen by GFA_Definition. An area whose
            // definition is in neither list, or is null, belongs to neither side. Most GFA totals
            // and floor plates below come from these two lists.
            var domGFAs = AreaObjs.Where(a => Para.DomGFAvalues.Contains(a.GFA_Definition)).ToList();
            var nonDomGFAs = AreaObjs.Where(a => Para.NonDomGFAvalues.Contains(a.GFA_Definition)).ToList();
            // Every area drawn as GFA or as exempt area of either side. The site-coverage tables,
            // the raw data, the GFA summary and the floor summaries read this set.
            var gfaAndExempt = AreaObjs.Where(a => Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).Concat(Para.DomExemptAreavalues).Concat(Para.NonDomExemptAreavalues).Contains(a.GFA_Definition)).ToList();
            // Site-wide figures: the site area under lease (global parameter), the building height
            // from the lowest level to the roof over the highest UFS (levelObjects), the
            // mean street level and class of site of the areas that carry them.
            double siteAreaUnderLease = Collector.ReadNumericalGlobalParameterValue(doc, Para.BUDGBPSiteSiteAreaUnderLeaseParaName);
            // The lowest Revit level elevation, in feet, is the datum for both the building height
            // and the 15 m site-coverage split; with no levels it falls back to 0.
            double lowest = Collector.LevelsFromRevit.Select(l => l.Elevation).DefaultIfEmpty(0).Min();
            // The largest height of any level object's roof over the datum, converted to metres;
            // with no level objects it is 0.
            double bldgHeightinM = levelObjects.Select(l => UnitConversion.FeettoM(l.LevelOverHighestUFS - lowest)).DefaultIfEmpty(0).Max();
            // Takes the first non-zero street level in area order, so areas carrying differing
            // values are not averaged. With none it is 0, which then reaches item 38, flexible SC,
            // the overall sheet and SiteInfo.
            double streetLevelinM = AreaObjs.Select(a => a.StreetLevel).FirstOrDefault(s => s != 0);
            // The flats' floor space: the domestic UFS areas (AreaObject.FlatNo counts the flats).
            var domUFSs = AreaObjs.Where(a => Para.DomUFSvalues.Contains(a.UFA_Definition)).ToList();
            #endregion

            #region Item 1: car parks (PNAP APP-2 item 1, APP-111)
            // Every sheet's first table starts on row 3, column 2 (column B); the row variable
            // then walks down the sheet through NextTableRow.
            var sheet = sheets["Item 1 data"];
            int row = 3;
            // The car-park families (OST_Parking types) and spaces of the model and its links.
            var carparkFamilies = Collector.GetLoadableFamilies(doc).Where(f => f.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Parking).ToList();
            var spaces = Collector.GetParkingFamilyinstance(doc);
            data.HeaderNames = new List<string> { "Stall Dimensions for Car Parks & Loading/Unloading Bays", "Length (m)", "Width (m)", "Number Count", "Object Name in BIM", "Remark" };
            OrangeTables.CarparkOrangeTable(data, sheet, row, 2, carparkFamilies);
            // The named range runs from the start row down one row per family, across columns 2 to
            // 1 + header count; with these six headers that is columns 2 to 7.
            AddingNameForRange(workbook, sheet, row, row + carparkFamilies.Count, 2, 1 + data.HeaderNames.Count, "bd_item1_carpark_table1");
            // With 3 families and row 3, NextTableRow gives 3 + 3 + 4 = 10 for the next table.
            row = NextTableRow(row, carparkFamilies.Count);
            // One group, and so one row, per distinct Carpark_Carpark_Provision value among the
            // spaces.
            var byProvision = spaces.GroupBy(f => f.Carpark_Carpark_Provision).ToList();
            data.HeaderNames = new List<string> { "Carpark provision", "Nos. of carpark provided" };
            OrangeTables.CarparkOrangeTable1_V1(data, sheet, row, 2, "Car parking spaces provided", byProvision);
            AddingNameForRange(workbook, sheet, row, row + byProvision.Count, 2, 1 + data.HeaderNames.Count, "bd_item1_carpark_table2");
            row = NextTableRow(row, byProvision.Count);
            // Accessible spaces: the types SummarizeTables.CarparkTypeName calls accessible; the
            // minimum is reckoned on every space provided.
            double accessible = spaces.Count(f => SummarizeTables.CarparkTypeName(f.Name ?? "") == "Accessible Carpark");
            data.HeaderNames = new List<string> { "Min. required of Accessible Carpark under Design Manual : Barrier Free Access 2008", "Nos. of Accessible Carpark provided" };
            OrangeTables.CarparkOrangeTable2_V1(data, sheet, row, 2, "Accessible car parking spaces", spaces.Count, accessible);
            // This table has a single data row, hence row + 1 and a step of one row.
            AddingNameForRange(workbook, sheet, row, row + 1, 2, 1 + data.HeaderNames.Count, "bd_item1_carpark_table3");
            row = NextTableRow(row, 1);
            // The summary key's "unit": the premises ID of the space.
            var spaceGroups = spaces.GroupBy(f => (location: f.PermiseLocation, level: f.Level_Id, provision: f.Carpark_Carpark_Provision, unit: f.PremiseID)).ToList();
            var carparkSummaryHeaders = new List<string> { "Location", "Level", "Carpark provision", "Object Name in BIM", "Type under PNAP APP-111", "Count" };
            SummarizeTables.CarParkSummaryGrayTable(data, sheet, row, 2, carparkSummaryHeaders, spaceGroups, "Car parking spaces summary");
            AddingNameForRange(workbook, sheet, row, row + spaceGroups.Count, 2, 1 + carparkSummaryHeaders.Count, "bd_item1_carpark_summary");
            row = NextTableRow(row, spaceGroups.Count);

            // The concession areas: 100% and 50% disregarded car parks, and ancillary areas
            // disregarded pro rata, by the car-park zone they serve.
            var carparks = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession01Carpark100PercentValue || a.GFA_Concession_Definition == Para.Concession01Carpark50PercentValue
                                            || a.GFA_Concession_Definition == Para.Concession01CarparkProRataPercentValue).OrderBy(a => a.PremiseLocation).ThenBy(a => a.Elevation).ToList();
            // SetCarparkConcessions must run before Item1data1 and every later reader of these
            // areas. It writes CarparkDisregardPercent, ExemptedGFAarea and AccountableGFA onto
            // each car park area, and later tables see those values rather than values of their
            // own.
            var zones = SetCarparkConcessions(carparks, Para);
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Area ID", "Name", "Carpark Zone", "Area\r\n(m²)", "Concession Factor", "Disregarded GFA\r\n(m²)", "Accountable GFA\r\n(m²)" };
            // Zones are cast to object keys because the writers take object-keyed groupings. The
            // range then spans one row per car park area, not per zone.
            OrangeTables.Item1data1(data, sheet, row, 2, carparks.GroupBy(a => (object)a.CarparkZone), "Item 1: Carpark, loading/unloading areas and driveway");
            AddingNameForRange(workbook, sheet, row, row + carparks.Count, 2, 1 + data.HeaderNames.Count, "bd_item1_table1");
            row = NextTableRow(row, carparks.Count);
            data.HeaderNames = new List<string> { "Carpark Zone", "Carpark area with 100% concession\r\n(m²)", "Carpark area with 50% concession\r\n(m²)", "Total area\r\n(m²)", "Pro-rata Concession Factor" };
            OrangeTables.Item1data2(data, sheet, row, 2, zones, "Item 1: Pro-rata concession factor per carpark zone");
            AddingNameForRange(workbook, sheet, row, row + zones.Count, 2, 1 + data.HeaderNames.Count, "bd_item1_table2");
            row = NextTableRow(row, zones.Count);
            // Only the areas disregarded pro rata are summarized, one group per zone, each
            // carrying the zone factor set above.
            var proRata = carparks.Where(a => a.GFA_Concession_Definition == Para.Concession01CarparkProRataPercentValue).GroupBy(a => (object)a.CarparkZone).ToList();
            var item1SummaryHeaders = new List<string> { "Carpark Zone", "Concession Factor", "Total Serving Area(m²)" };
            SummarizeTables.Item1SummaryGrayTable(data, sheet, row, 2, item1SummaryHeaders, proRata, "Item 1: Areas disregarded pro rata");
            AddingNameForRange(workbook, sheet, row, row + proRata.Count, 2, 1 + item1SummaryHeaders.Count, "bd_item1_summary");
            #endregion

            #region Item 2.3: AHU rooms within 4% of the zone they serve
            sheet = sheets["item 2.3 data"];
            var ahuRooms = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession023AHURoomValue).ToList();
            // The AHU rooms grouped by their serving zone feed both table 1, one row per room, and
            // table 2, one row per zone.
            var ahuByZone = ahuRooms.GroupBy(a => (object)a.Air_Handling_Unit_Serving_Zone).ToList();
            data.HeaderNames = new List<string> { "AHU Serving Zone", "Premises Location", "Level", "Area ID", "Area\r\n(m²)" };
            OrangeTables.Item23data1(data, sheet, 3, 2, ahuByZone, "Item 2.3: AHU rooms");
            // Table 2's start row is counted directly from the room count: five rooms put it at 3
            // + 5 + 4 = 12.
            int item23Row2 = 3 + ahuRooms.Count + 4;
            AddingNameForRange(workbook, sheet, 3, 3 + ahuRooms.Count, 2, 1 + data.HeaderNames.Count, "bd_item23_table1");
            // "The Serving Zone Area": the GFA areas of the zone.
            data.HeaderNames = new List<string> { "AHU Serving Zone", "The Serving Zone Area(m²)", "4% of the Serving Zone Area(m²)", "Area of AHU Room for the Serving Zone\r\n(m²)", "Remark" };
            // Each zone's serving area is taken from the GFA areas of both sides, grouped by the
            // same Air_Handling_Unit_Serving_Zone key, so the writer can pair each AHU group with
            // the area it serves.
            OrangeTables.Item23data2(data, sheet, item23Row2, 2, ahuByZone, domGFAs.Concat(nonDomGFAs).GroupBy(a => (object)a.Air_Handling_Unit_Serving_Zone), "Item 2.3: AHU rooms against the serving zone");
            // Math.Max keeps at least one data row in the named range even when no AHU room
            // exists.
            AddingNameForRange(workbook, sheet, item23Row2, item23Row2 + Math.Max(1, ahuByZone.Count), 2, 1 + data.HeaderNames.Count, "bd_item23_table2");
            // A/C plant rooms within 1% of each side's GFA; then both sides' AHU and A/C plant
            // rooms disregarded.
            int item23Row3 = NextTableRow(item23Row2, ahuByZone.Count);
            var acPlantRooms = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession023ACPlantRoomValue).ToList();
            // Sums RoomArea x NoofStory over the areas whose GFA_Definition is in the given side's
            // list. For example, an A/C plant room of 20 m² on 3 storeys adds 60.
            Func<IEnumerable<AreaObject>, List<string>, double> storeyArea = (areas, side) => areas.Where(a => side.Contains(a.GFA_Definition)).Sum(a => a.RoomArea * a.NoofStory);
            data.HeaderNames = new List<string> { "Area Type", "Total GFA(m²)", "1% of the total GFA(m²)", "Total Area of A/C Plant Room(m²)", "Remark" };
            // The A/C plant rooms are split by side through the exempt-area lists, and the two
            // totals are checked against each side's GFA; the last argument is passed as null.
            OrangeTables.Item23data3(data, sheet, item23Row3, 2, domGFAs, nonDomGFAs, storeyArea(acPlantRooms, Para.DomExemptAreavalues), storeyArea(acPlantRooms, Para.NonDomExemptAreavalues), "Item 2.3: A/C plant rooms", null);
            AddingNameForRange(workbook, sheet, item23Row3, item23Row3 + 2, 2, 1 + data.HeaderNames.Count, "bd_item23_table3");
            // Table 3 has two data rows, one per side, so the summary starts at item23Row3 + 2 +
            // 4.
            int item23Row4 = NextTableRow(item23Row3, 2);
            var ahuAndAc = ahuRooms.Concat(acPlantRooms).ToList();
            var item23SummaryHeaders = new List<string> { "Total GFA of AHU and A/C Plant Room (Item 2.3) for Domestic Building Disregarded\r\n(m²)",
                "Total GFA of AHU and A/C Plant Room (Item 2.3) for Non-Domestic Building Disregarded\r\n(m²)" };
            // The summary totals the AHU and A/C plant rooms together, again split into domestic
            // and non-domestic by the exempt-area lists.
            SummarizeTables.Item23SummaryGrayTable(data, sheet, item23Row4, 2, item23SummaryHeaders, storeyArea(ahuAndAc, Para.DomExemptAreavalues), storeyArea(ahuAndAc, Para.NonDomExemptAreavalues));
            AddingNameForRange(workbook, sheet, item23Row4, item23Row4 + 1, 2, 1 + item23SummaryHeaders.Count, "bd_item23_summary");
            #endregion

            #region Item 4: hotel back-of-house within 5% of the hotel's GFA
            sheet = sheets["Item 4 data"];
            // The hotel: GFA areas whose function of area is a hotel one; its BOH the item 4 areas.
            var hotelGFAs = domGFAs.Concat(nonDomGFAs).Where(a => Para.FunctionOfArea.Contains(a.Function_of_Area)).ToList();
            var hotelBoHs = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.HotelBoHValue).ToList();
            var hotelByFunction = hotelGFAs.GroupBy(a => (object)a.Function_of_Area).ToList();
            row = 3;
            data.HeaderNames = new List<string> { "Function of Area", "GFA(m²)" };
            // Each function's GFA is its areas' RoomArea x NoofStory, paired with the function
            // name. The `as string` cast gives null for a key that is not a string.
            OrangeTables.Item4datOrangeTableT1(data, sheet, row, 2, hotelByFunction.Select(g => (g.Sum(a => a.RoomArea * a.NoofStory), g.Key as string)).ToList(), "Item 4: GFA of the hotel");
            // The range covers one row per function plus one more row, across the table's two
            // columns, 2 and 3.
            AddingNameForRange(workbook, sheet, row, row + hotelByFunction.Count + 1, 2, 3, "bd_item4_table1");
            row = NextTableRow(row, hotelByFunction.Count + 1);
            data.HeaderNames = new List<string> { "Area Type", "Area Provided(m²)", "Total GFA of the Hotel(m²)", "5% of the Total GFA of the Hotel(m²)", "Remarks" };
            // The 5 passed last is the percentage of the hotel's GFA that the back-of-house may
            // reach.
            OrangeTables.Item4datOrangeTableT2(data, sheet, row, 2, hotelByFunction, hotelBoHs, "Item 4: Hotel back-of-house against the hotel's GFA", 5);
            AddingNameForRange(workbook, sheet, row, row + 1, 2, 1 + data.HeaderNames.Count, "bd_item4_table2");
            row = NextTableRow(row, 1);
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Area ID", "Name", "Area for Single Storey\r\n(m²)", "No. of Storey (Quantity)", "Area(m²)" };
            OrangeTables.Item4datOrangeTableT3(data, sheet, row, 2, hotelBoHs, "Item 4: Hotel back-of-house areas");
            AddingNameForRange(workbook, sheet, row, row + hotelBoHs.Count, 2, 1 + data.HeaderNames.Count, "bd_item4_table3");
            #endregion

            #region Items 5 and 12: balconies and utility platforms within their share of the flat
            // (the sheet name the GFA summary's remarks refer to)
            sheet = sheets["Item 05 Bal & Item 12 UP data"];
            // Table 1 the balconies and UPs, table 2 the areas covered by them (the writer's
            // Orangetable1 flag picks the header set); the flats: the domestic UFS areas; A/C
            // platforms: the item 28 areas.
            var acPlatforms = AreaObjs.Where(a => a.GFA_Concession_Definition != null && a.GFA_Concession_Definition.StartsWith("28 ")).ToList();
            var balUPs = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.BalConcessionValue || a.GFA_Concession_Definition == Para.UPConcessionValue).ToList();
            var underBalUPs = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.UnderBalConcessionValue || a.GFA_Concession_Definition == Para.UnderUPConcessionValue).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Premises ID/ Multiplex ID", "Type", "UFS of the Flat\r\n(m²)", "Area of Balcony\r\n(m²)", "Area of UP\r\n(m²)",
                "Area of AC Platform\r\n(m²)", "Max. GFA & SC Exemption for Balcony & UP\r\n(m²)", "GFA & SC of Balcony Exempted\r\n(m²)", "GFA & SC of UP Exemptd\r\n(m²)",
                "Accountable GFA & SC for Balcony & UP & AC Platform\r\n(m²)", "No. of Floor", "Total GFA & SC of Balcony Exempted\r\n(m²)", "Total GFA & SC of UP Exempted\r\n(m²)" };
            // The writer returns the number of rows it wrote, and that count sizes the named range
            // and places table 2.
            int balRows = OrangeTables.Item5_12Areat1(data, sheet, 3, 2, "Items 5 & 12: Balconies and utility platforms", balUPs, acPlatforms, domUFSs, true);
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, balRows), 2, 1 + data.HeaderNames.Count, "bd_item5_12_table1");
            row = NextTableRow(3, balRows);
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Premises ID/ Multiplex ID", "Type", "UFS of the residential unit (m²)", "Area Covered by Balcony\r\n(m²)",
                "Area Covered by UP\r\n(m²)", "Area Covered by AC Platform\r\n(m²)", "Max. GFA & SC Exemption of the Area Covered by Balcony & UP\r\n(m²)",
                "GFA & SC of Area Covered by Balcony Exempted\r\n(m²)", "GFA & SC of the Area Covered by UP Exempted\r\n(m²)",
                "Accountable GFA & SC of the Area Covered by Balcony & UP & AC Platform\r\n(m²)", "No. of Floor" };
            // The same writer, with false, lists the areas covered by balconies and utility
            // platforms against the same flats and A/C platforms.
            int underRows = OrangeTables.Item5_12Areat1(data, sheet, row, 2, "Items 5 & 12: Areas covered by balconies and utility platforms", underBalUPs, acPlatforms, domUFSs, false);
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, underRows), 2, 1 + data.HeaderNames.Count, "bd_item5_12_table2");
            #endregion

            #region Items 7 and 8: communal sky gardens and podium gardens against their floor plate
            // The same writer serves both (it words its findings by the "7" in the sheet name): a
            // garden's non-greenery (A) and greenery (B) areas against the floor plate of its storey,
            // the GFA areas of that premises location and level.
            var floorPlatesByLevel = domGFAs.Concat(nonDomGFAs).Where(a => a.Level != null).GroupBy(a => (object)(a.PremiseLocation + "|" + a.Level.Name)).ToList();
            var gardenHeaders = new List<string> { "Premises Location", "Floor Level", "Area of Floor Plate\r\n(m²)", "Required Net Area of the Garden\r\n(i.e. not less than 50% of the Floor Plate Area)\r\n(m²)", " ",
                "(A) + (B)\r\nProvided Net Area of the Garden\r\n(m²)", "(A)\r\nProvided Non-greenery Area of the Garden\r\n(m²)", "Area ID of (A)",
                "Required Greenery Area of the Garden\r\n(i.e. not less than 15% of the Floor Plate Area)\r\n(m²)", "  ", "(B)\r\nProvided Greenery Area of the Garden\r\n(m²)", "Area ID of (B)",
                "GFA Exempted\r\n(m²)", "Non-Comformity check" };
            Func<string, List<IGrouping<object, AreaObject>>> gardenByLevel = concession => AreaObjs.Where(a => a.GFA_Concession_Definition == concession && a.Level != null)
                .GroupBy(a => (object)(a.PremiseLocation + "|" + a.Level.Name)).ToList();
            // Items 7 and 8 differ only in sheet, title, concession values and range name, so one
            // loop writes both with the shared header list.
            var gardens = new[]
            {
                (sheet: "Item 7 data", title: "Item 7: Communal sky gardens", nonGreenery: gardenByLevel(Para.Concession07SkyGardenNonGreeneryValue), greenery: gardenByLevel(Para.Concession07SkyGardenGreeneryValue), name: "bd_item7_table1"),
                (sheet: "Item 8 data", title: "Item 8: Communal podium gardens", nonGreenery: gardenByLevel(Para.Concession08PodiumGardenNonGreeneryValue), greenery: gardenByLevel(Para.Concession08PodiumGardenGreeneryValue), name: "bd_item8_table1"),
            };
            foreach (var garden in gardens)
            {
                sheet = sheets[garden.sheet];
                data.HeaderNames = gardenHeaders;
                OrangeTables.CommSkyGarden_8PoduimGardenOrangeTable(data, sheet, 3, 2, floorPlatesByLevel, garden.nonGreenery, garden.greenery, garden.title);
                // The range is sized by the number of non-greenery level groups, with at least one
                // row.
                AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, garden.nonGreenery.Count), 2, 1 + data.HeaderNames.Count, garden.name);
            }
            // Item 7 also counts the sky gardens of each premises location against its storeys.
            sheet = sheets["Item 7 data"];
            // Both greenery kinds of sky garden count here, grouped by premises location only, so
            // several levels of one location form one group.
            var skyGardens = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession07SkyGardenNonGreeneryValue || a.GFA_Concession_Definition == Para.Concession07SkyGardenGreeneryValue)
                .GroupBy(a => (object)a.PremiseLocation).ToList();
            // gardens[0] is the item 7 entry, so table 2 starts below the item 7 table's
            // non-greenery group count.
            row = NextTableRow(3, gardens[0].nonGreenery.Count);
            data.HeaderNames = new List<string> { "Premises Location", "Total no. of sky garden provided", "No. of storey in the premises", "Quantity in order", "Seperation in order" };
            // The writer also receives the GFA areas and the domestic UFS areas, from which it can
            // count storeys per location.
            OrangeTables.CommSkyGardenOrangeTable(data, sheet, row, 2, skyGardens, "Item 7: Number and separation of sky gardens", domGFAs.Concat(nonDomGFAs), domUFSs);
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, skyGardens.Count), 2, 1 + data.HeaderNames.Count, "bd_item7_table2");
            #endregion

            #region Item 14: owners' corporation office, counters, offices and quarters of the staff
            sheet = sheets["Item 14 data"];
            // The owners' corporation offices are grouped by premises location; the writer
            // compares each group with the smaller of 0.2% of domestic GFA and 5 m² per 50 flats.
            var ocOffices = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession14OwnerOfficeValue).GroupBy(a => (object)a.PremiseLocation).ToList();
            row = 3;
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Area ID", "Total Domestic GFA of the Building Served\r\n(m²)", "(A)\r\n0.2% of the Total Domestic GFA\r\n(m²)",
                "No. of Flats of the Building Served", "(B)\r\n5m² for every 50 flats\r\n(m²)", "Smaller Value of (A) & (B)\r\n(m²)", " ", "GFA Exempted / Area Provided\r\n(m²)", "Non-Comformity check", "Exempted GFA area\r\n(m²)" };
            // AreaObject.FlatNo(domUFSs) supplies the flat count, and domGFAs the domestic GFA
            // served.
            OrangeTables.Item14dataOrangeTableT1(data, sheet, row, 2, ocOffices, "Item 14: Owners' corporation office", AreaObject.FlatNo(domUFSs), domGFAs);
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, ocOffices.Count), 2, 1 + data.HeaderNames.Count, "bd_item14_table1");
            row = NextTableRow(row, ocOffices.Count);
            // Every other item 14 concession (prefix "14 ", owners' office excluded) goes here,
            // one group per location and definition pair joined with " / ".
            var otherItem14 = AreaObjs.Where(a => a.GFA_Concession_Definition != null && a.GFA_Concession_Definition.StartsWith("14 ") && a.GFA_Concession_Definition != Para.Concession14OwnerOfficeValue)
                .GroupBy(a => (object)(a.PremiseLocation + " / " + a.GFA_Concession_Definition)).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Area ID", "GFA Exempted / Area Provided\r\n(m²)", "Remarks\r\n(e.g. Required Area under Lease or AP's Justifications)" };
            OrangeTables.Item14dataOrangeTableT2(data, sheet, row, 2, otherItem14, "Item 14: Counters, offices, stores, guard rooms and quarters of watchmen and management staff");
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, otherItem14.Count), 2, 1 + data.HeaderNames.Count, "bd_item14_table2");
            #endregion

            #region Item 15: residential recreational facilities within the APP-104 share of the domestic GFA
            sheet = sheets["Item 15 data"];
            var recreational = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession15ResidentRecreationalFacilitiesValue).GroupBy(a => (object)a.PremiseLocation).ToList();
            // Domestic GFA here is AccountableGFA x NoofStory rather than RoomArea, so an area
            // already made partly exempt counts only its accountable share.
            double domGFA = domGFAs.Sum(a => a.AccountableGFA * a.NoofStory);
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Area ID", "Area for Single Storey\r\n(m²)" };
            OrangeTables.Item15OrangeTableT1(data, sheet, 3, 2, recreational, "Item 15: Residential recreational facilities", domGFA);
            // Table 2's position counts areas, not groups. Five areas put it at 3 + 5 + 4 = 12,
            // and the first range then ends at row 12 - 4 = 8, which is 3 + 5.
            row = NextTableRow(3, recreational.Sum(g => g.Count()));
            AddingNameForRange(workbook, sheet, 3, row - 4, 2, 1 + data.HeaderNames.Count, "bd_item15_table1");
            data.HeaderNames = new List<string> { "(A)\r\nTotal Domestic GFA\r\n(m²)", "(B)\r\nMax. % of the Total Domestic GFA set out in PNAP APP-104\r\n(%)", "(C) = (A) x (B)\r\n(m²)",
                "(D)\r\nMax. Area for GFA Concession set out in PNAP APP-104\r\n(m²)", "Greater Value of (C) & (D)\r\n(m²)", " ", "Area Provided\r\n(m²)",
                "Accountable GFA for the Area over the Max.  GFA Exemption\r\n(m²)", "Exempted GFA\r\n(m²)" };
            OrangeTables.Item15OrangeTableT2(data, sheet, row, 2, recreational, "Item 15: Against the domestic GFA (PNAP APP-104)", domGFA);
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, recreational.Count), 2, 1 + data.HeaderNames.Count, "bd_item15_table2");
            #endregion

            #region Item 17: trellises within their share of the roof or garden below
            // Trellises by the roof/garden they stand on (Trellis_Location); the roofs and gardens:
            // the other areas naming a trellis location.
            var trellises = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession17TrellisPrivateValue || a.GFA_Concession_Definition == Para.Concession17TrellisCommonValue).ToList();
            // The roofs and gardens are the areas naming a trellis location that are not
            // themselves trellises. List.Contains compares each area against the trellis list.
            var roofsAndGardens = AreaObjs.Where(a => !string.IsNullOrEmpty(a.GFA_Trellis_Location) && !trellises.Contains(a)).ToList();
            sheet = sheets["Item 17(Private)"];
            // A private trellis with no location is dropped, so it can neither match a roof nor
            // appear in the table.
            var privateTrellises = trellises.Where(a => a.GFA_Concession_Definition == Para.Concession17TrellisPrivateValue && !string.IsNullOrEmpty(a.GFA_Trellis_Location))
                .GroupBy(a => (object)a.GFA_Trellis_Location).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Premises ID", "Area ID", "Area of the Private Roof / Garden Involved \r\n(m²)",
                "5% of the Private Roof / Garden Area subject to Max. Cap at 20m²\r\n(m²)", " ", "Area of trellis\r\n(m²)", "Non-Comformity check" };
            OrangeTables.Item17PrivatedataOrangeTable(data, sheet, 3, 2, privateTrellises, roofsAndGardens, "Item 17: Trellises on private roofs / gardens");
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, privateTrellises.Count), 2, 1 + data.HeaderNames.Count, "bd_item17_private");
            sheet = sheets["Item 17(Common)"];
            // Common trellises are keyed by trellis location, level name and premises ID joined
            // with "|", so trellises on different levels or premises of one roof form separate
            // rows.
            var commonTrellises = trellises.Where(a => a.GFA_Concession_Definition == Para.Concession17TrellisCommonValue)
                .GroupBy(a => (object)(a.GFA_Trellis_Location + "|" + a.LevelName + "|" + a.PremiseID)).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Area ID", "Area of the Common Roof Involved\r\n(m²)", "10% of the Common Roof Area\r\n(m²)", " ",
                "Area of trellis\r\n(m²)", "Non-Comformity check" };
            OrangeTables.Item17Commondata(data, sheet, 3, 2, roofsAndGardens, commonTrellises, "Item 17: Trellises on common roofs / gardens");
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, commonTrellises.Count), 2, 1 + data.HeaderNames.Count, "bd_item17_common");
            #endregion

            #region Item 18: larger lift shafts, exempt beyond the accountable share of the GFA they serve
            sheet = sheets["Item 18 data"];
            // The shafts (item 18 areas drawn as GFA) by premises location and kind; the GFA served:
            // the location's GFA areas (domestic ones for a domestic shaft). The table stores each
            // group's exemption on its first area, which OverallPRSCCal then deducts.
            var liftShaftValues = Para.DomHotelLSValues.Concat(Para.NonDomLSValues).Distinct().ToList();
            // Shafts are taken only from GFA areas, so a lift shaft area drawn as exempt area is
            // not part of this table.
            var liftShafts = domGFAs.Concat(nonDomGFAs).Where(a => liftShaftValues.Contains(a.GFA_Concession_Definition)).ToList();
            // One group per premises location and lift shaft kind, so a location with both a
            // domestic and an office shaft gets two rows.
            var shaftGroups = liftShafts.GroupBy(a => (object)(a.PremiseLocation + "|" + a.GFA_Concession_Definition)).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Total GFA of Lift Shaft\r\n(m²)", "Total GFA of the Building\r\n(m²)",
                "% of Total GFA of Lift Shaft GFA \r\nover Total GFA of the \r\nBuilding", "Min. Acountable GFA of Lift Shaft (i.e. 2.5% of Total GFA of the Building Served by the Lift)\r\n(m²)",
                "Max. GFA Exemption\r\n(i.e. 3.5% of Total GFA of the Building Served by the Lift)\r\n(m²)", "GFA of Lift Shaft Exempted\r\n(m²)" };
            // The writer gets the total GFA per location, both sides, and the domestic GFA per
            // location as the GFA served by each kind of shaft.
            OrangeTables.Item18officedatOrangeTable(data, sheet, 3, 2, shaftGroups, domGFAs.Concat(nonDomGFAs).GroupBy(a => (object)a.PremiseLocation), "Item 18: Larger lift shafts",
                domGFAs.GroupBy(a => (object)a.PremiseLocation));
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, shaftGroups.Count), 2, 1 + data.HeaderNames.Count, "bd_item18_table1");
            #endregion

            #region Item 24: voids in shopping arcades within 10% of the arcade's GFA
            sheet = sheets["item 24 data"];
            // Voids are grouped by shopping arcade location, and the writer reads each arcade's
            // GFA from the GFA areas passed after the title.
            var arcadeVoids = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession24VoidArcadeValue).GroupBy(a => (object)a.ShoppingArcadeLocation).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Shopping Arcade Location", "Total GFA of the shopping arcade (m²)", "10% of the Total GFA of the shopping arcade (m²)", " ", "Total area of Voids(m²)", "Non-Comformity check" };
            OrangeTables.Item24datOrangeTable(data, sheet, 3, 2, arcadeVoids, "Item 24: High headroom/void in shopping arcade", domGFAs.Concat(nonDomGFAs));
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, arcadeVoids.Count), 2, 1 + data.HeaderNames.Count, "bd_item24_table1");
            #endregion

            #region Item 26: voids in duplex flats and houses
            sheet = sheets["item 26 data"];
            // Each flat's voids against 10% of its UFS (the flat: the domestic UFS areas of its
            // premises, AreaObject.BalsorUPsSameMultiplexNew), then all of them against 0.5% of the
            // domestic GFA; a house's voids are exempt as drawn (no table checks them).
            var duplexVoids = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession26VoidDuplexValue).ToList();
            // House voids get no check table of their own; their exempted areas feed only the
            // summary below.
            var houseVoids = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession26VoidHouseValue).ToList();
            // The key joins premises location and premises ID, so each duplex flat's voids form
            // one group, one table row.
            var voidsByFlat = duplexVoids.GroupBy(a => (dynamic)(a.PremiseLocation + "|" + a.PremiseID)).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Premise ID/ Multiplex ID", "Area ID", "UFS of the Flat (m²)", "10% of the UFS of the Flat (m²)", " ",
                "GFA Exempted / Void Area (m²)", "Non-Comformity check", "Accountable GFA for Void (m²)", "Exempted GFA for Void (m²)" };
            // The writer returns the voids' exempted total, which table 2 then checks against 0.5%
            // of the domestic GFA.
            double voidExempted = OrangeTables.Item26dataOrangeTable1(data, sheet, 3, voidsByFlat, duplexVoids, domUFSs, "Item 26: Voids in duplex domestic flats");
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, voidsByFlat.Count), 2, 1 + data.HeaderNames.Count, "bd_item26_table1");
            row = NextTableRow(3, voidsByFlat.Count);
            data.HeaderNames = new List<string> { "Total Domestic GFA of the development (m²)", "0.5% of the Total Domestic GFA of the development (m²)", "  ", "GFA Exempted / Void Area (m²)",
                "Non-Comformity check for total void area", "Exempted GFA for total Void area (m²)" };
            // Table 2 returns the exempted area that survives that development-wide cap, and this
            // value is the one the summary shows.
            double duplexExempted = OrangeTables.Item26dataOrangeTable2(data, sheet, row, domGFAs, voidExempted, duplexVoids.GroupBy(a => (object)a.PremiseLocation), "Item 26: Voids in duplex domestic flats against the development");
            AddingNameForRange(workbook, sheet, row, row + 1, 2, 1 + data.HeaderNames.Count, "bd_item26_table2");
            row = NextTableRow(row, 1);
            var item26SummaryHeaders = new List<string> { "Total GFA of Void in Duplex \r\nFlat (Item 26) Exempted (m²)", "Total GFA of Void in \r\nHouse (Item 26) Exempted (m²)" };
            // The summary gets the duplex total from table 2, and the house voids' ExemptedGFAarea
            // x NoofStory as drawn.
            SummarizeTables.Item26SummaryGrayTable(data, sheet, row, 2, item26SummaryHeaders, duplexVoids.Concat(houseVoids).ToList(),
                new List<double> { duplexExempted, houseVoids.Sum(a => a.ExemptedGFAarea * a.NoofStory) });
            AddingNameForRange(workbook, sheet, row, row + 1, 2, 1 + item26SummaryHeaders.Count, "bd_item26_summary");
            #endregion

            #region Item 31: covered landscaped and play areas within 5% of the domestic GFA
            sheet = sheets["Item 31 data"];
            // Covered areas are grouped by premises location and checked against 5% of the
            // domestic GFA, passed as domGFAs.
            var coveredAreas = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession31CoveredAreaValue).GroupBy(a => (object)a.PremiseLocation).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "Floor Level", "Area ID", "Area for Single Storey\r\n(m²)", "Total Domestic GFA\r\n(m²)", "5% of Total Domestic GFA\r\n(m²)", " ",
                "Total Area of Communal Podium Garden, Covered Landscaped and Play Area Provided\r\n(m²)", "Non-Comformity check" };
            OrangeTables.Covered31LandscapeDataOrangeTable(data, sheet, 3, 2, coveredAreas, domGFAs, "Item 31: Covered area under large projecting / overhanging feature");
            // The range is sized by the number of covered areas, not groups, since the table lists
            // each area.
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, coveredAreas.Sum(g => g.Count())), 2, 1 + data.HeaderNames.Count, "bd_item31_table1");
            #endregion

            #region Items 35-37: dedication and surrender, the Bonus the overall sheet reads
            sheet = sheets["item 35 & 37"];
            // Items 35 and 37 are recognised by their "35 " and "37 " prefixes; a null definition
            // is skipped before StartsWith.
            var item35_37 = AreaObjs.Where(a => a.GFA_Concession_Definition != null && (a.GFA_Concession_Definition.StartsWith("35 ") || a.GFA_Concession_Definition.StartsWith("37 "))).ToList();
            data.HeaderNames = new List<string> { "GFA Definition", "Premises Location", "Floor Level", "Area ID", "Name", "GFA Exemption Involved", "Bonus GFA / SC Involved",
                "(A)\r\nArea of Dedication / Surrender\r\n(m²)", "(B)\r\nApportionment Factor", "(A) x (B)\r\nExempted GFA for Public Passage with Dedication\r\n(m²)", "(C)\r\nBonus Factor",
                "(A) x (B) x (C)\r\nBonus GFA of Dedication / Surrender\r\n(m²)", "Additional Bonus Site Coverage for concession item 37 (m²)" };
            // The returned Bonus carries the bonus plot ratio and site coverage that table 2, the
            // summary and OverallPRSCCal all read. The writer receives the count of domestic GFA
            // areas, not their area.
            Bonus bonus = OrangeTables.Item35_37OrangeTableT1(data, sheet, 3, 2, item35_37, AreaObjs, bldgHeightinM, "Items 35-37: Dedication / surrender for public passage", domGFAs.Count, siteAreaUnderLease);
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, item35_37.Count), 2, 1 + data.HeaderNames.Count, "bd_item35_37_table1");
            // Like item 2.3, table 2's start row is counted directly: 3 + areas + 4.
            int item35Row2 = 3 + item35_37.Count + 4;
            data.HeaderNames = new List<string> { "Bonus Plot Ratio", "Bonus Site Coverage" };
            // Table 2 has one data row, so each value goes in as a one-element list.
            OrangeTables.Item35_37OrangeTableT2(data, sheet, item35Row2, 2, new List<double> { bonus.BonusPlotRatio }, new List<double> { bonus.BonusSiteCoverinPercentage });
            AddingNameForRange(workbook, sheet, item35Row2, item35Row2 + 1, 2, 3, "bd_item35_37_table2");
            int item35Row3 = NextTableRow(item35Row2, 1);
            var item35SummaryHeaders = new List<string> { "Total Exempted GFA for Public Passage with Dedication (Item 35) for Domestic Builidng\r\n(m²)",
                "Total Exempted GFA for Public Passage with Dedication (Item 35) for Non-domestic Builidng\r\n(m²)", "Bonus GFA of Dedication / Surrender (Item 37) (m²)", "Bonus PR", "Bonus SC" };
            SummarizeTables.Item35_37SummaryGrayTable(data, sheet, item35Row3, 2, item35SummaryHeaders, item35_37, bonus, bonus.BonusPlotRatio, bonus.BonusSiteCoverinPercentage);
            AddingNameForRange(workbook, sheet, item35Row3, item35Row3 + 1, 2, 1 + item35SummaryHeaders.Count, "bd_item35_37_summary");
            #endregion

            #region Item 38: MiC floor area and the building-height relaxation it earns
            sheet = sheets["Item 38 data"];
            // MiC areas are chosen by the second concession definition, so an area can also carry
            // a first concession.
            var micAreas = AreaObjs.Where(a => a.GFA_Concession_2_Definition == Para.MiCvalue).ToList();
            // The number of distinct premises locations sizes the tables that have one row per
            // location.
            var micLocations = micAreas.Select(a => a.PremiseLocation).Distinct().Count();
            data.HeaderNames = new List<string> { "Premises Location", "Proposed building height\r\n(m)", "(A) \r\nBH restriction under OZP/Lease(m)",
                "(B)\r\nMax. eligible relaxation of  BH restriction\r\n(m)", "(A) + (B)\r\nRelaxed BH restriction under OZP/Lease(m)", " " };
            OrangeTables.Item38OrangeTable(data, sheet, 3, 2, micAreas, levelObjects, "Item 38: Building height and MiC relaxation", streetLevelinM);
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, micLocations), 2, 1 + data.HeaderNames.Count, "bd_item38_table1");
            row = NextTableRow(3, micLocations);
            data.HeaderNames = new List<string> { "Total GFA of MiC floor area for Domestic Building Exempted\r\n(m²)", "Total GFA of MiC floor area for Non-Domestic Building Exempted\r\n(m²)" };
            SummarizeTables.Item38SummaryGrayTableT1(data, sheet, row, 2, micAreas);
            AddingNameForRange(workbook, sheet, row, row + 1, 2, 1 + data.HeaderNames.Count, "bd_item38_summary1");
            row = NextTableRow(row, 1);
            // The title tuple sits on the row above this table. It is cleared right after the call
            // so that later writers sharing data do not draw it again.
            data.Name = "Item 38 data";
            data.HeaderNames = new List<string> { "Premises Location", "Total storey height of MiC floors\r\n(m)", "Max. eligible relaxation of BH restriction\r\n(m)" };
            data.HeadersCell = new List<Tuple<int, int, int, string>> { Tuple.Create(row - 1, 2, 12, "Item 38: MiC storey heights") };
            SummarizeTables.Item38SummaryGrayTableT3V2(data, sheet, row, 2, micAreas);
            data.HeadersCell = new List<Tuple<int, int, int, string>>();
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, micLocations), 2, 1 + data.HeaderNames.Count, "bd_item38_summary3");
            #endregion

            #region RSMRC: refuse storage and material recovery chambers
            sheet = sheets["RSMRC"];
            // UFS per area type (UFA definitions); the chambers: mandatory plant rooms
            // (item 2.1) named for refuse or material recovery.
            Func<Func<string, bool>, double> ufs = which => AreaObjs.Where(a => a.UFA_Definition != null && which(a.UFA_Definition)).Sum(a => a.RoomArea * a.NoofStory);
            double domUFS = ufs(d => Para.DomUFSvalues.Contains(d));
            double industrialUFS = ufs(d => d == "Non-Domestic (Industrial)");
            // Non-domestic UFS here excludes both the domestic values and the industrial one, so
            // each UFS area counts in at most one of the three totals.
            double nonDomUFS = ufs(d => Para.UFSvalues.Contains(d) && !Para.DomUFSvalues.Contains(d) && d != "Non-Domestic (Industrial)");
            // Only item 2.1 plant rooms qualify. "Refuse" and "Material Recovery" are matched in
            // the name regardless of case, "RSMRC" only in exact case.
            var refuseRooms = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession021MandatoryPlantRoomWithAreaLimitValue
                && a.Name != null && (a.Name.IndexOf("Refuse", StringComparison.OrdinalIgnoreCase) >= 0 || a.Name.IndexOf("Material Recovery", StringComparison.OrdinalIgnoreCase) >= 0 || a.Name.Contains("RSMRC"))).ToList();
            row = 3;
            const string rsmrcRequired = "Min. Floor Space of Material Recovery Chamber / Refuse Storage and Material Recovery Chamber Required";
            data.HeaderNames = new List<string> { "Area Type", "Total UFS", "Factor", rsmrcRequired };
            // RSMRCT1 returns the refuse classes it worked out, and RSMRCT2 compares the chambers
            // provided against them.
            List<Phase2.Model.Calculation.Refuse> refuseClasses = OrangeTables.RSMRCT1(data, sheet, row, 2, domUFS, nonDomUFS, industrialUFS, "RSMRC required under B(P)R");
            // The required table spans four rows below its start.
            AddingNameForRange(workbook, sheet, row, row + 4, 2, 1 + data.HeaderNames.Count, "bd_rsmrc_table1");
            row = NextTableRow(row, 4);
            data.HeaderNames = new List<string> { rsmrcRequired, " ", "Floor Space of Material Recovery Chamber / Refuse Storage and Material Recovery Chamber Provided", "Provision of Vehicular Access", "Non-Comformity check" };
            OrangeTables.RSMRCT2(data, sheet, row, 2, refuseRooms.Sum(a => a.RoomArea * a.NoofStory), refuseClasses, refuseRooms);
            AddingNameForRange(workbook, sheet, row, row + 1, 2, 1 + data.HeaderNames.Count, "bd_rsmrc_table2");
            row = NextTableRow(row, 1);
            data.HeaderNames = new List<string> { "Premises Location", "Level", "Premises ID", "Name", "Area ID", "Area for Single Storey\r\n(m²)" };
            data.HeadersCell = new List<Tuple<int, int, int, string>> { Tuple.Create(row - 1, 2, 12, "RSMRC provided") };
            // Groups key on General_Area_ID and fall back to the area's name when the ID is null.
            var refuseGroups = refuseRooms.GroupBy(a => (object)a.General_Area_ID ?? a.Name).ToList();
            SummarizeTables.RSMRCGrayTableT1(data, sheet, row, 2, refuseGroups);
            data.HeadersCell = new List<Tuple<int, int, int, string>>();
            AddingNameForRange(workbook, sheet, row, row + refuseGroups.Count, 2, 1 + data.HeaderNames.Count, "bd_rsmrc_summary");
            #endregion

            #region TBE: telecommunications and broadcasting equipment rooms per TBE zone
            sheet = sheets["TBE"];
            // Per zone: the flats (domestic UFS) and the other UFS it serves (Phase2.Model.Calculation.TBE
            // sizes the room per use); the rooms provided: item 2.1 areas of the zone named TBE.
            var tbeRooms = AreaObjs.Where(a => a.GFA_Concession_Definition == Para.Concession021MandatoryPlantRoomWithAreaLimitValue && !string.IsNullOrEmpty(a.TBEZone)
                && a.Name != null && a.Name.Contains("TBE")).ToList();
            // DataTable.Columns.Add(string) creates string-typed columns, so the numbers added
            // below are stored as text.
            var tbeUses = new System.Data.DataTable();
            foreach (string column in new[] { "Use", "TBE Zone", "Assessment Factor", "Quantity", "Min. Area of TBE Room Required", "Max. Area of TBE Room Required" }) { tbeUses.Columns.Add(column); }
            var tbeZones = new System.Data.DataTable();
            foreach (string column in new[] { "TBE Zone", "Min. Area of TBE Room Required", "Max. Area of TBE Room Required", "Area of TBE Room provided" }) { tbeZones.Columns.Add(column); }
            // One pass per distinct TBE zone; areas with no zone are ignored.
            foreach (var zone in AreaObjs.Where(a => !string.IsNullOrEmpty(a.TBEZone)).GroupBy(a => a.TBEZone))
            {
                // Only the zone's areas whose UFA definition is a UFS value count toward the room
                // sizing.
                var zoneUFS = zone.Where(a => a.UFA_Definition != null && Para.UFSvalues.Contains(a.UFA_Definition)).ToList();
                // Residential use is sized by the flat count and other use by UFS (RoomArea x
                // NoofStory). A use whose quantity is 0 is dropped, so a purely domestic zone
                // yields a single row.
                var uses = new[]
                {
                    (tbe: new Phase2.Model.Calculation.TBE("Residential Buildings", AreaObject.FlatNo(zoneUFS.Where(a => Para.DomUFSvalues.Contains(a.UFA_Definition)))), factor: "No. of flats"),
                    (tbe: new Phase2.Model.Calculation.TBE("Office/Commercial, Industrial Buildings and Shopping Arcades", zoneUFS.Where(a => !Para.DomUFSvalues.Contains(a.UFA_Definition)).Sum(a => a.RoomArea * a.NoofStory)), factor: "UFS (m²)"),
                }.Where(u => u.tbe.Quantity > 0).ToList();
                foreach (var use in uses) { tbeUses.Rows.Add(use.tbe.Use, zone.Key, use.factor, use.tbe.Quantity, use.tbe.minArea, use.tbe.maxArea); }
                // Each zone's row sums the minimum and maximum areas of the uses kept, and the
                // provided area is the RoomArea x NoofStory of that zone's TBE rooms.
                tbeZones.Rows.Add(zone.Key, uses.Sum(u => u.tbe.minArea), uses.Sum(u => u.tbe.maxArea), tbeRooms.Where(a => a.TBEZone == zone.Key).Sum(a => a.RoomArea * a.NoofStory));
            }
            row = 3;
            data.HeaderNames = new List<string> { "Use", "TBE Zone", "Assessment Factor", "Quantity", "Min. Area of TBE Room Required", "Max. Area of TBE Room Required" };
            OrangeTables.TBE_new(data, sheet, row, 2, tbeUses, "TBE rooms required");
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, tbeUses.Rows.Count), 2, 1 + data.HeaderNames.Count, "bd_tbe_table1");
            row = NextTableRow(row, tbeUses.Rows.Count);
            data.HeaderNames = new List<string> { "TBE Zone", "Min. Area of TBE Room Required", "Max. Area of TBE Room Required", "Area of TBE Room provided", "Non-Comformity check" };
            OrangeTables.TBE2_new(data, sheet, row, 2, tbeZones, tbeRooms);
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, tbeZones.Rows.Count), 2, 1 + data.HeaderNames.Count, "bd_tbe_table2");
            #endregion

            #region Site coverage: one table per side and height band
            // Over 15m: an SC area on a level more than 15 m above the lowest level.
            // One group per table, so its FinalSC is the table's total, which OverallPRSCCal reads.
            sheet = sheets["SC Calculation"];
            // An area with no Level takes the datum elevation, giving a height of 0, so it falls
            // in the band not exceeding 15 m.
            Func<AreaObject, bool> over15m = a => UnitConversion.FeettoM((a.Level?.Elevation ?? lowest) - lowest) > 15;
            Func<string, bool, List<IGrouping<object, AreaObject>>> scGroups = (definition, over) =>
                AreaObjs.Where(a => a.SiteCoverageDefinition == definition && over15m(a) == over).GroupBy(a => (object)a.SiteCoverageDefinition).ToList();
            var domOver = scGroups(Para.DomSCvalue, true);
            var nonDomOver = scGroups(Para.NonDomSCvalue, true);
            var domBelow = scGroups(Para.DomSCvalue, false);
            var nonDomBelow = scGroups(Para.NonDomSCvalue, false);
            // Domestic tables carry the balcony/UP, wider-corridor and MiC columns; non-domestic ones
            // only MiC, whose rows are domestic: the two header sets of the sub-total's switch.
            var domHeaders = new List<string> { "Area ID", "(A)\r\nRoof over area (m²)", "(B)\r\nAccountable SC of Balcony/UP/Combined AC Platform", "(C)\r\nExempted SC of Wider Corridor",
                "(D)\r\nExempted SC for 10% MiC Floor Area (m²)", "Sub - total:\r\n(A) + (B) - (D)", "Site Coverage (%)" };
            var nonDomHeaders = new List<string> { "Area ID", "(A)\r\nRoof over area (m²)", "(B)\r\nExempted SC for 10% MiC Floor Area (m²)", "Sub - total:\r\n(A) - (B)", "Site Coverage (%)" };
            var domExempt = AreaObjs.Where(a => Para.DomExemptAreavalues.Contains(a.GFA_Definition)).ToList();
            var nonDomExempt = AreaObjs.Where(a => Para.NonDomExemptAreavalues.Contains(a.GFA_Definition)).ToList();
            // The four tables differ by side and height band. The domestic ones take the domestic
            // exempt areas and headers, the non-domestic ones the non-domestic ones.
            var scTables = new[]
            {
                (title: "Domestic site coverage over 15m", groups: domOver, exempt: domExempt, headers: domHeaders, name: "bd_sc_domestic_over15m"),
                (title: "Domestic site coverage not exceeding 15m", groups: domBelow, exempt: domExempt, headers: domHeaders, name: "bd_sc_domestic_not_exceeding15m"),
                (title: "Non-domestic site coverage over 15m", groups: nonDomOver, exempt: nonDomExempt, headers: nonDomHeaders, name: "bd_sc_nondomestic_over15m"),
                (title: "Non-domestic site coverage not exceeding 15m", groups: nonDomBelow, exempt: nonDomExempt, headers: nonDomHeaders, name: "bd_sc_nondomestic_not_exceeding15m"),
            };
            int scRow = 3;
            foreach (var t in scTables)
            {
                data.HeaderNames = t.headers;
                // Of each table's areas, only those also drawn as GFA or exempt area go in as the
                // GFA-side input.
                OrangeTables.ItemScCalculationOrangeTable1(data, sheet, scRow, 2, t.title, t.groups, t.groups.SelectMany(g => g).Where(a => gfaAndExempt.Contains(a)), t.exempt, siteAreaUnderLease);
                AddingNameForRange(workbook, sheet, scRow, scRow + 1, 2, 1 + data.HeaderNames.Count, t.name);
                // Each table gets a fixed step of five rows, which fits because each table holds
                // at most one group.
                scRow += 5;
            }
            #endregion

            #region Flexible site coverage and setback (PNAP APP-132)
            sheet = sheets["Flexible SC and Setback"];
            // The setback areas by kind first (the table marks each area passed or not), then the
            // flexible SC per site-coverage level, which reads that mark, so it runs only when there
            // are setback areas; last the mean street level both rest on.
            var setbacks = AreaObjs.Where(a => Para.SiteSetBackvalues.Contains(a.SiteSetback)).ToList();
            // The setback writer fills this list with its non-domestic and domestic findings,
            // which the checklist reads at the end.
            var setbackMessages = new List<string>();
            data.HeaderNames = new List<string> { "Site Setback", "Area (m²)", "Site Area", "% of site area", " ", "Min. % required" };
            OrangeTables.SetBackAreaOrangeTableV1(data, sheet, 3, 2, setbacks.GroupBy(a => (object)a.SiteSetback), siteAreaUnderLease, "Setback under PNAP APP-132", setbackMessages);
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, setbacks.Select(a => a.SiteSetback).Distinct().Count()), 2, 1 + data.HeaderNames.Count, "bd_setback_table1");
            // The next table starts below one row per distinct setback kind, at least one.
            row = NextTableRow(3, setbacks.Select(a => a.SiteSetback).Distinct().Count());
            // Areas are ordered by elevation before grouping, and GroupBy keeps the order in which
            // keys first appear, so levels run from low to high. SiteCoverageLevel overrides the
            // level name when set.
            var scByLevel = AreaObjs.Where(a => a.SiteCoverageDefinition == Para.DomSCvalue || a.SiteCoverageDefinition == Para.NonDomSCvalue)
                .OrderBy(a => a.Elevation).GroupBy(a => (object)(a.SiteCoverageLevel ?? a.LevelName)).ToList();
            // The sheet name set here stays on data until the overall section replaces it.
            data.Name = "Flexible SC and Setback";
            data.HeaderNames = new List<string> { "Floor Level", "Use", "Height from mean street level (m)", "Area ID", "(A)\r\nRoof over area (m²)", "(B)\r\nAccountable SC of Balcony/UP/Combined AC Platform",
                "(C)\r\nExempted SC of Wider Corridor", "(D)\r\nDisregarded SC for 10 % MiC Floor Area", "Sub - total:\r\n(A) + (B) - (D)", "Proposed SC", "Permitted SC under APP-132", "Remarks" };
            if (setbacks.Any())
            {
                OrangeTables.FlexibleSCdataOrangeTableV2(data, sheet, row, 2, "Flexible site coverage under PNAP APP-132", scByLevel, siteAreaUnderLease, streetLevelinM,
                    setbacks.GroupBy(a => a.SiteSetback), domExempt, nonDomExempt);
            }
            // The range is named over the level rows whether or not the table was written.
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, scByLevel.Count), 2, 1 + data.HeaderNames.Count, "bd_flexible_sc_table1");
            row = NextTableRow(row, scByLevel.Count);
            data.HeaderNames = new List<string> { "Mean Street Level (mPD):" };
            // The mean street level is a single cell, so its range spans one row and columns 2 to
            // 3.
            SummarizeTables.FlexibleSCandSetbackSummaryTableV2(data, sheet, row, 2, streetLevelinM);
            AddingNameForRange(workbook, sheet, row, row, 2, 3, "bd_flexible_sc_summary");
            #endregion

            #region Site coverage of greenery (PNAP APP-152)
            sheet = sheets["SC of Greenery"];
            // The site's greenery areas, counted at their GreeneryPercent: one row for the site in
            // table 1 (its checks are of the site's greenery), listed by zone in table 2.
            var greeneries = AreaObjs.Where(a => Para.GreeneryValues.Contains(a.GreeneryDefinition)).ToList();
            // A single group keyed "Site" holds all greenery areas, giving table 1 its one row.
            var greenerySite = greeneries.GroupBy(a => (object)"Site").ToList();
            // Areas in the "Primary Zone" are ordered first, and GroupBy keeps that first-seen
            // order, so its group leads table 2.
            var greeneryByZone = greeneries.OrderBy(a => a.PrimaryZone == "Primary Zone" ? 0 : 1).GroupBy(a => (object)a.PrimaryZone).ToList();
            data.HeaderNames = new List<string> { "Site Area(m²)", "Min.Site Coverage of Greenery", "Provided Greenery Area(m²)", "Provided Site Coverage of Greenery", "Total Area of Greening Features (m²)",
                "'% Contribution of Greening Features", "Non-Comformity check" };
            OrangeTables.SCofGreeneryT1(data, sheet, 3, 2, greenerySite, siteAreaUnderLease, "Site coverage of greenery");
            // Table 1 always spans rows 3 to 4, its one data row included.
            AddingNameForRange(workbook, sheet, 3, 4, 2, 1 + data.HeaderNames.Count, "bd_sc_greenery_table1");
            row = NextTableRow(3, 1);
            data.HeaderNames = new List<string> { "Area ID", "Level", "Greenery Definition", "Location", "Area(m²)", "Reduction Factor", "Effective Greenery Area(m²)" };
            // Table 2 is drawn in dark orange; the range spans one row per greenery area.
            OrangeTables.SCofGreeneryT2(data, sheet, row, 2, greeneryByZone, "Greenery areas", System.Drawing.Color.DarkOrange);
            AddingNameForRange(workbook, sheet, row, row + Math.Max(1, greeneryByZone.Sum(g => g.Count())), 2, 1 + data.HeaderNames.Count, "bd_sc_greenery_table2");
            #endregion

            #region Overall PR & SC
            sheet = sheets[OverallPRSCSheetName];
            data.Name = OverallPRSCSheetName;
            // OverallPRSCCal fills this through the ref argument.
            var actual = new ActualSCPR();
            // Reads a numeric global parameter by name; used for each existing-development figure
            // below.
            Func<string, double> number = name => Collector.ReadNumericalGlobalParameterValue(doc, name);
            // With no project information, no such parameter or no text value, the claim falls
            // back to the no-claim value.
            string bonusSCClaim = doc.ProjectInformation?.LookupParameter(Para.BUDGBPSCBonusSiteCoverageParaName)?.AsString() ?? Para.BUDGBPSCBonusSiteCoverageParaValueNoclaim;
            // Each side's GFA and exempt areas (SanFit's GroupbydomappwithExemption): it sums
            // AccountableGFA, which is 0 for an exempt area unless a concession table found it over
            // its cap (e.g. item 24) and made it accountable. The lift shafts' exemptions (set by
            // the item 18 table) come off each side's GFA. The existing-development figures, the
            // remarks and the site area under lease are global parameters; the bonus SC claim is
            // a project information parameter (as MainViewModel.AreaObjectsCreator1 reads it).
            var domGFAandExempt = domGFAs.Concat(domExempt).ToList();
            // Each side's GFA and exempt areas are joined so the overall sheet sums both in one
            // pass.
            var nonDomGFAandExempt = nonDomGFAs.Concat(nonDomExempt).ToList();
            // The lift shafts are split by which side's GFA list holds them. The returned
            // messages, domestic PR first, feed the checklist. PNAP APP-132 applies only when the
            // global parameter reads yes.
            List<string> prscMessages = OrangeTables.OverallPRSCCal(data, sheet, 1, AreaObjs, domGFAandExempt, nonDomGFAandExempt, bonus, domOver, nonDomOver, domBelow, nonDomBelow,
                liftShafts.Where(a => domGFAs.Contains(a)), liftShafts.Where(a => nonDomGFAs.Contains(a)),
                0, bldgHeightinM, streetLevelinM, bonusSCClaim, YesNoGlobalParameter(doc, Para.BUDGBPSCApplication_of_PNAP_APP_132, Para.RevitBoolParaYesValue), ref actual,
                number(Para.NameBUDGBPGFAExistingDomesticGFA), number(Para.NameBUDGBPGFAExistingNonDomesticGFA), number(Para.NameBUDGBPSCExistingDomesticSCOver15m),
                number(Para.NameBUDGBPSCExistingDomesticSCNotExceeding15m), number(Para.NameBUDGBPSCExistingNonDomesticSCOver15m), number(Para.NameBUDGBPSCExistingNonDomesticSCNotExceeding15m),
                number(Para.NameBUDGBPGFAExistingPermissibleDomesticPR), number(Para.NameBUDGBPGFAExistingPermissibleNonDomesticPR), number(Para.NameBUDGBPSCExistingPermissibleDomesticSCOver15m),
                number(Para.NameBUDGBPSCExistingPermissibleDomesticSCNotExceeding15m), number(Para.NameBUDGBPSCExistingPermissibleNonDomesticSCOver15m),
                Collector.ReadStringGlobalParameterValue(doc, Para.NameBUDGBPCommonRemarksforexistingPRSC) ?? "", siteAreaUnderLease);
            // The overall sheet's range runs from row 1 to the sheet's last used row, across
            // columns 2 to 19.
            AddingNameForRange(workbook, sheet, 1, LastRow(sheet), 2, 19, "bd_overall_pr_sc");
            #endregion

            #region Storey schedule: residential storeys per premises location
            sheet = sheets["Storey Schedule"];
            // Residential storeys: the storeys of the plan levels holding domestic GFA.
            var storeys = domGFAs.Where(a => a.Level != null).GroupBy(a => a.PremiseLocation)
                .Select(g => new Phase2.Model.Calculation.NoofStory { PremiseLocation = g.Key, StoryNo = g.GroupBy(a => a.Level.Name).Sum(l => l.First().NoofStory) }).ToList();
            data.HeaderNames = new List<string> { "Premises Location", "No. of residential storey" };
            // The writer gets one NoofStory object per premises location.
            SummarizeTables.SummaryTableStorey_Flat_ScheduleV6_7(data, sheet, 3, 2, storeys, "Storey schedule");
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, storeys.Count), 2, 1 + data.HeaderNames.Count, "bd_storey_schedule");
            #endregion

            #region GFA raw data: every GFA, exempt and concession area
            sheet = sheets["GFA Raw Data"];
            // Columns 14-25 are the writer's own (items 1-35&37), so its 13 headers start at column A.
            // Its other inputs, for those columns: the UFS of the units, the A/C
            // platforms, the floor plates (the GFA areas of a storey), the roofs and the gardens.
            var floorPlates = domGFAs.Concat(nonDomGFAs).ToList();
            data.HeaderNames = new List<string> { "Element ID/Unique ID", "Premises Location", "Level", "Premise ID/Multiplex ID", "Name", "Area ID", "GFA Definition", "GFA Concession Definition",
                "GFA Concession 2 Definition", "Area for Single Storey\r\n(m²)", "No. of Storey (Quantity)", "Accountable GFA (m²)", "GFA Concession Area (m²)" };
            // The writer returns the number of rows written. Its last argument is true when more
            // than one distinct shopping arcade location exists.
            int rawRows = SummarizeTables.GFARAWDATA(data, sheet, 3, 1, gfaAndExempt, AreaObjs.Where(a => a.UFA_Definition != null && Para.UFSvalues.Contains(a.UFA_Definition)),
                AreaObjs.Where(a => a.GFA_Concession_Definition != null && a.GFA_Concession_Definition.StartsWith("28 ")), floorPlates, floorPlates, floorPlates,
                roofsAndGardens.Where(a => a.GFA_Trellis_Location_Type == "Roof"), roofsAndGardens.Where(a => a.GFA_Trellis_Location_Type == "Garden"),
                AreaObjs.Select(a => a.ShoppingArcadeLocation).Where(l => !string.IsNullOrEmpty(l)).Distinct().Count() > 1);
            // The raw data range spans columns 1 to 25: the 13 listed headers plus the writer's
            // item columns.
            AddingNameForRange(workbook, sheet, 3, 3 + Math.Max(1, rawRows), 1, 25, "bd_gfa_raw_data");
            // Beside it, the site and UFA figures the item tables rest on (SiteInfo, built here):
            // the roof over the highest UFS in mPD as the overall sheet takes it (building height +
            // mean street level), the building type for RSMRC from the UFS kinds present.
            var ufsKinds = AreaObjs.Where(a => a.UFA_Definition != null && Para.UFSvalues.Contains(a.UFA_Definition)).ToList();
            // Sums RoomArea x NoofStory of the UFS areas with exactly this UFA definition.
            Func<string, double> ufsOf = kind => ufsKinds.Where(a => a.UFA_Definition == kind).Sum(a => a.RoomArea * a.NoofStory);
            // When the lease parameter is 0 or less, the site area is the drawn site areas less
            // the deductions, e.g. 1000 - 50 = 950 m², without NoofStory. The building type reads
            // "Domestic", "Non-Domestic", both joined by ", ", or empty text.
            var siteInfo = new SiteInfo
            {
                SiteAreainSqM = siteAreaUnderLease > 0 ? siteAreaUnderLease
                    : AreaObjs.Where(a => a.Site_Area_Defination == Para.SiteAreaValue).Sum(a => a.RoomArea) - AreaObjs.Where(a => a.Site_Area_Defination == Para.SiteAreaDeductValue).Sum(a => a.RoomArea),
                RoofLevelOverHighestUFSinmPD = bldgHeightinM + streetLevelinM,
                MeanStreetLevelinmPD = streetLevelinM,
                ClassofSite = string.Join(", ", AreaObjs.Where(a => a.Site_Area_Defination == Para.SiteAreaValue).Select(a => a.ClassofSite).Where(c => !string.IsNullOrEmpty(c)).Distinct()),
                BldgTypeforRSMRC = string.Join(", ", new[] { ufsKinds.Any(a => Para.DomUFSvalues.Contains(a.UFA_Definition)) ? "Domestic" : null,
                    ufsKinds.Any(a => !Para.DomUFSvalues.Contains(a.UFA_Definition)) ? "Non-Domestic" : null }.Where(t => t != null)),
                NonDomesticUFSOfficeShopinSqM = ufsOf("Non-Domestic (Office and Shopping Arcade)"),
                NonDomesticUFSIndustrialinSqM = ufsOf("Non-Domestic (Industrial)"),
                NonDomesticUFSOtherinSqM = ufsOf("Non-Domestic (Others)"),
                DomesticUFAinSqM = ufsOf("Domestic"),
                DomesticUFSKitcheninSqM = ufsOf(Para.UFSDomKitchenValue),
                TotalNoofFlatReside = AreaObject.FlatNo(domUFSs),
                // The areas carry no hotel room count, so it is 0.
                TotalNoofRoomHotel = 0,
            };
            // The site block sits at column 28, beside the raw data, with its five labels on rows
            // 3 to 7.
            SummarizeTables.GFARawDataInternalTable1(data, sheet, 3, 28, new List<string> { "Site Area", "Roof Level over highest UFS (mPD)", "Mean Street Level (mPD)", "Class of Site", "Building type for RSMRC" }, siteInfo);
            AddingNameForRange(workbook, sheet, 3, 7, 28, 30, "bd_gfa_raw_data_site");
            var ufaLabels = new List<string> { "Total Non-domestic (Office and Shopping Arcade) UFA:", "Total Non-domestic (Industrial) UFA:", "Total Non-domestic (Others) UFA:", "Total Domestic UFA:",
                "Total UFS (Kitchen):", "Total No. of flats:", "Total No. of hotel rooms:" };
            // The UFA block starts at row 11, column 28; its seven labels end at row 17, which is
            // 10 + 7.
            SummarizeTables.GFARawDataInternalTable2(data, sheet, 11, 28, ufaLabels, siteInfo);
            AddingNameForRange(workbook, sheet, 11, 10 + ufaLabels.Count, 28, 30, "bd_gfa_raw_data_ufa");
            #endregion

            #region GFA summary: per premises location, per level
            sheet = sheets["GFA Summary"];
            data.Name = "GFA Summary";
            data.HeaderNames = new List<string> { "Premises Location", "Level", "Premise ID", "Area ID", "Name", "Use", "Disregarded GFA", "Accountable GFA", "Remark" };
            // Areas are grouped first by TypLvNameRange and then by the premises location of each
            // group's first area, giving location groups of level groups in location and elevation
            // order.
            var byLocation = gfaAndExempt.OrderBy(a => a.PremiseLocation).ThenBy(a => a.Elevation)
                .GroupBy(a => (object)a.TypLvNameRange).GroupBy(g => g.First().PremiseLocation).ToList();
            // The writer fills rows from 3 on, and the range then ends at the sheet's last used
            // row.
            OrangeTables.GFA_SCFloorSummarydata(data, sheet, 3, byLocation, "GFA Summary");
            AddingNameForRange(workbook, sheet, 3, LastRow(sheet), 2, 1 + data.HeaderNames.Count, "bd_gfa_summary");
            #endregion

            #region Floor summaries: GFA per plan level, then UFA and UFS per level
            sheet = sheets["Floor Summary"];
            data.HeaderNames = new List<string> { "Premises ID/ Multiplex ID / Name", "Area ID", "Area for Single Storey\r\n(m²)", "Exempted GFA for Balcony\r\n(m²)", "Exempted GFA for Utility Platform\r\n(m²)",
                "Exempted GFA for 10% MiC Floor Area\r\n(m²)", "Accountable GFA (m²)", "Exempted / Disregarded GFA (m²)", "GFA Concession Definition", "GFA Concession 2 Definition" };
            row = 3;
            int floorTable = 1;
            // One table per premises location and TypLvNameRange, ordered by elevation; areas with
            // no Level are left out.
            foreach (var floor in gfaAndExempt.Where(a => a.Level != null).OrderBy(a => a.Elevation).GroupBy(a => (object)(a.PremiseLocation + " " + a.TypLvNameRange)))
            {
                // Each table takes one row per area plus one more row, so the next table starts at
                // row + count + 1 + 4.
                OrangeTables.FloorSummardataV2(data, sheet, row, 2, "Floor summary: " + floor.Key, floor);
                // The counter numbers the ranges bd_floor_summary1, bd_floor_summary2 and so on,
                // keeping each name unique.
                AddingNameForRange(workbook, sheet, row, row + floor.Count() + 1, 2, 1 + data.HeaderNames.Count, "bd_floor_summary" + floorTable++);
                row = NextTableRow(row, floor.Count() + 1);
            }
            sheet = sheets["UFA UFS Summary"];
            data.Name = "UFA UFS Summary";
            // The UFS areas are ordered by elevation, and the writer groups them by premises
            // location and level name.
            var ufsAreas = AreaObjs.Where(a => a.UFA_Definition != null && Para.UFSvalues.Contains(a.UFA_Definition)).OrderBy(a => a.Elevation).ToList();
            data.HeaderNames = new List<string> { "Area ID", "Premise ID", "Name", "UFA (m²)", "UFS (m²)" };
            // The writer returns the last row it used.
            int ufsEnd = OrangeTables.UFAUFSFloorSummaryOrangeTable(data, sheet, 3, 2, "UFA and UFS per level", ufsAreas, ufsAreas.GroupBy(a => (object)(a.PremiseLocation + " " + a.LevelName)));
            // The range ends at the larger of that row and the sheet's last used row, and never
            // above row 4.
            AddingNameForRange(workbook, sheet, 3, Math.Max(4, Math.Max(ufsEnd, LastRow(sheet))), 2, 1 + data.HeaderNames.Count, "bd_ufa_ufs_summary");
            #endregion

            #region Non-conformity checklist
            sheet = sheets["Non-Conformity Checklist"];
            // NonConformities also replaces the static checklist names the writer reads below.
            var check = NonConformities(AreaObjs, sheetNames, prscMessages);
            // The setback table returns its findings (non-domestic, then domestic) instead of
            // marking an area.
            check.ItemSetBackNonDom = string.IsNullOrEmpty(setbackMessages.ElementAtOrDefault(0)) ? check.ItemSetBackNonDom : setbackMessages[0];
            // Each setback finding replaces the reflected value only when the message is
            // non-empty; a missing entry leaves it as set.
            check.ItemSetBackDom = string.IsNullOrEmpty(setbackMessages.ElementAtOrDefault(1)) ? check.ItemSetBackDom : setbackMessages[1];
            data.HeaderNames = new List<string> { "Item", "Non-Comformity", " " };
            // The writer lists one row per name in SheetNoncomformityNames, and the range spans
            // those rows across columns 2 to 4.
            SummarizeTables.NonComformityChecklist(data, sheet, 3, 2, "Non-Conformity Checklist", check);
            AddingNameForRange(workbook, sheet, 3, 3 + SummarizeTables.SheetNoncomformityNames.Count, 2, 4, "bd_noncomformity_checklist");
            #endregion
        }

        /// <summary>The start row of the next table on a sheet: below this one's rows, a blank row and the next title.</summary>
        private static int NextTableRow(int startRow, int dataRows) => startRow + Math.Max(1, dataRows) + 4;

        /// <summary>
        /// Sets item 1's concession factors (PNAP APP-2), which OrangeTables.Item1data1/2 show:
        /// 100% and 50% car parks are disregarded at that factor; ancillary areas pro rata at the
        /// zone's factor, the disregarded share of its car parks, (100% area + 50% x 50% area) /
        /// (100% area + 50% area). Returns one AreaObject per zone carrying its areas and factor,
        /// the rows of Item1data2.
        /// </summary>
        internal static List<AreaObject> SetCarparkConcessions(IEnumerable<AreaObject> carparks, Phase2.Model.Parameters.Parameters Para)
        {
            // One AreaObject is added per distinct CarparkZone, including a null zone when areas
            // carry none.
            var zones = new List<AreaObject>();
            foreach (var zone in carparks.GroupBy(a => a.CarparkZone))
            {
                // Both the 100% and 50% totals count every storey (RoomArea x NoofStory).
                double full = zone.Where(a => a.GFA_Concession_Definition == Para.Concession01Carpark100PercentValue).Sum(a => a.RoomArea * a.NoofStory);
                double half = zone.Where(a => a.GFA_Concession_Definition == Para.Concession01Carpark50PercentValue).Sum(a => a.RoomArea * a.NoofStory);
                // Full 300 m² and half 100 m² give (300 + 50) / 400 x 100 = 87.5. With no 100% or
                // 50% car park in the zone the factor is 0, leaving its ancillary areas wholly
                // accountable.
                double factor = full + half > 0 ? Math.Round((full + 0.5 * half) / (full + half) * 100, 3) : 0;
                foreach (var a in zone)
                {
                    // Any area of the zone that is neither 100% nor 50%, the pro-rata ancillary
                    // areas, takes the zone factor.
                    a.CarparkDisregardPercent = a.GFA_Concession_Definition == Para.Concession01Carpark100PercentValue ? 100
                        : a.GFA_Concession_Definition == Para.Concession01Carpark50PercentValue ? 50 : factor;
                    // This uses single-storey RoomArea: a 40 m² ancillary area at 87.5 is exempted
                    // 35 and accountable 5.
                    a.ExemptedGFAarea = a.RoomArea * a.CarparkDisregardPercent / 100;
                    a.AccountableGFA = a.RoomArea - a.ExemptedGFAarea;
                }
                // The summary object carries the zone's totals and factor for Item1data2 and
                // belongs to no model area.
                zones.Add(new AreaObject { CarparkZone = zone.Key, CarparkRelated100PercentDisregardArea = full, CarparkRelated50PercentDisregardArea = half, CarparkDisregardPercent = factor });
            }
            return zones;
        }

        /// <summary>
        /// The checklist's input: per sheet the longest ComfortableCheck message of its areas, put
        /// in the ComfortableCheck properties whose Display name the sheet name contains (the first
        /// of a Dom/NonDom pair), and the names of those sheets in SheetNoncomformityNames; then the
        /// three overall PR/SC rows from OverallPRSCCal's messages (in its documented order).
        /// </summary>
        internal static ComfortableCheck NonConformities(IEnumerable<AreaObject> areaObjs, IEnumerable<string> sheetNames, List<string> prscMessages)
        {
            var check = new ComfortableCheck();
            var names = new List<string>();
            // Only properties carrying a DisplayAttribute with a Name are candidates, and each is
            // paired with that name for matching.
            var properties = typeof(ComfortableCheck).GetProperties()
                .Select(p => (property: p, display: (Attribute.GetCustomAttribute(p, typeof(DisplayAttribute)) as DisplayAttribute)?.Name))
                .Where(p => p.display != null).ToList();
            foreach (string sheetName in sheetNames)
            {
                // The first property whose display name appears in the sheet name wins. A sheet
                // matching none is skipped and left out of the checklist names.
                var property = properties.FirstOrDefault(p => sheetName.Contains(p.display)).property;
                if (property == null) { continue; }
                // Only areas whose ComfortableCheck names this exact sheet contribute; a null
                // message clears the property.
                string message = GetLongestComfortableMessage(areaObjs.Where(a => a.ComfortableCheck?.SheetName == sheetName));
                property.SetValue(check, message == null ? null : FlattenLineBreaks(message));
                names.Add(sheetName);
            }
            // A null message list, an index past its end or an empty message all give null.
            Func<int, string> prsc = i => string.IsNullOrEmpty(prscMessages?.ElementAtOrDefault(i)) ? null : FlattenLineBreaks(prscMessages[i]);
            // Indexes 0 to 4 follow OverallPRSCCal's message order: domestic PR, non-domestic PR,
            // domestic SC up to 15 m, domestic SC over 15 m, then non-domestic SC over 15 m.
            check.ItemDomPRNCMessage = prsc(0);
            check.ItemNonDomPRNCMessage = prsc(1);
            check.ItemDomSCNotExceed15mNCMessage = prsc(2);
            check.ItemDomSCExceed15mNCMessage = prsc(3);
            check.ItemNonDomSCExceed15mNCMessage = prsc(4);
            // Three overall rows follow the sheet rows in the checklist: PR, SC not exceeding 15 m
            // and SC over 15 m.
            names.AddRange(new[] { "Overall Calculation - PR", "Overall Calculation - SC (not exceeding 15m)", "Overall Calculation - SC (over 15m)" });
            // The list is static: replaced, so an earlier run's names do not stay.
            SummarizeTables.SheetNoncomformityNames = names;
            return check;
        }

        /// <summary>A Yes/No global parameter: a Yes/No (integer) value or the text "Yes"; false when absent.</summary>
        private static bool YesNoGlobalParameter(Document doc, string name, string yes)
        {
            // When the name finds no global parameter, the cast yields null, and so does the value
            // below.
            var parameter = doc.GetElement(GlobalParametersManager.FindByName(doc, name)) as GlobalParameter;
            var value = parameter?.GetValue();
            // An integer value counts as yes when non-zero, e.g. 1. A string value counts only on
            // an exact, case-sensitive match with yes, and any other value type gives false.
            return value is IntegerParameterValue i ? i.Value != 0 : value is StringParameterValue s && s.Value == yes;
        }
    }
}
