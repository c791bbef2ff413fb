/*
 * Turns model data into spreadsheet content for a summary worksheet. GetTheTypeOfAreaObj compares
 * one area object's GFA concession definitions with values from a freshly built Parameters
 * instance. It returns a list of anonymous Value/ColNo pairs, typed as dynamic, where ColNo (1 to
 * 12) says which detail column each value belongs in. Several values are derived from sibling
 * collections such as rooms, AC platforms, floor plates, roofs and gardens, matched by premise,
 * level or trellis location. GFARawDataInternalTable1 separately writes site information as
 * label/value rows into an Excel interop worksheet, then centres the cells and draws a border
 * around the block.
 */
using Microsoft.Office.Interop.Excel;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Table;
using Phase2.Model.Calculation;
using Phase2.Model.Excel.WorkSheets;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Excel = Microsoft.Office.Interop.Excel;
using XlDirection = Microsoft.Office.Interop.Excel.XlDirection;

namespace Phase2.Model.Excel.WorkSheets
{
    public partial class SummarizeTables
    {

        /// <summary>
        /// Returns an empty list for a null area object. Three decision groups run one after
        /// another, so one object can yield several pairs. The first picks at most one of columns 1
        /// to 3, the second adds column 4 on its own test, and the third picks at most one of
        /// columns 5 to 12. A void arcade definition therefore gets column 3 and can also get
        /// column 11. The optional collections are read only by the branches that need them, and
        /// must be non-null when those branches run.
        /// </summary>
        static List<dynamic> GetTheTypeOfAreaObj(AreaObject areaObject,
            IEnumerable<AreaObject> Rooms,
            IEnumerable<AreaObject> ACPlatforms = null,
            IEnumerable<AreaObject> FloorPlatesMiC = null,
            IEnumerable<AreaObject> FloorPlatesSkyGarden = null,
            IEnumerable<AreaObject> FloorPlatesPodiumGarden = null,
            IEnumerable<AreaObject> Roofs = null,
            IEnumerable<AreaObject> Gardens = null,
            bool MutlipleShopLocation = false)
        {
            List<dynamic> rr = new List<dynamic>();
            if (areaObject != null)
            {
                // Parameters supplies the definition strings compared below, and a new instance is
                // built on every call.
                Phase2.Model.Parameters.Parameters parameters = new Phase2.Model.Parameters.Parameters();

                // The checks in this first group exclude each other. Car park definitions give the
                // car park zone in column 1. AC plant, AHU and non-mandatory plant rooms give the
                // serving zone in column 2. The hotel, LS and void definitions give the area's
                // function in column 3.
                if (parameters.CarParkValues.Contains(areaObject.GFA_Concession_Definition))
                {
                    rr.Add(new { Value = areaObject.CarparkZone, ColNo = 1 });
                }
                else if (areaObject.GFA_Concession_Definition == parameters.Concession023ACPlantRoomValue ||
                         areaObject.GFA_Concession_Definition == parameters.Concession023AHURoomValue ||
                         areaObject.GFA_Concession_Definition == parameters.Concession023NonMandatoryPlantRoomValue)
                {
                    rr.Add(new { Value = areaObject.Air_Handling_Unit_Serving_Zone, ColNo = 2 });
                }
                else if (areaObject.GFA_Concession_Definition == parameters.HotelBoHValue || parameters.DomHotelLSValues.Contains(areaObject.GFA_Concession_Definition) ||
                         areaObject.GFA_Concession_Definition == parameters.LSOfficeValue || areaObject.GFA_Concession_Definition == parameters.Concession24VoidArcadeValue ||
                         areaObject.GFA_Concession_Definition == parameters.Concession24VoidOtherValue)
                {
                    rr.Add(new { Value = areaObject.Function_of_Area, ColNo = 3 });
                }


                // Column 4 is the total RoomArea of the rooms that AreaObject.SameRooms pairs with
                // this object; an empty match gives 0.
                if (parameters.BalUPvalues.Contains(areaObject.GFA_Concession_Definition) || parameters.Concession26VoidDuplexValue == areaObject.GFA_Concession_Definition ||
                    parameters.Concession26VoidHouseValue == areaObject.GFA_Concession_Definition)
                {
                    var s = AreaObject.SameRooms(areaObject, Rooms);
                    rr.Add(new { Value = s.Sum(a => a.RoomArea), ColNo = 4 });
                }

                // Column 5 holds the combined AC platform marker of platforms sharing this
                // object's rooms. For the AC platform definition, Cac stays null unless that value
                // equals one of the four tested inside, and the column then gets an empty string.
                if (parameters.BalUPvalues.Contains(areaObject.GFA_Concession_Definition) ||
                    areaObject.GFA_Concession_Definition == parameters.Concession28ACPlatformValue)
                {
                    var sameRooms = AreaObject.SameRooms(areaObject, Rooms);

                    // Collects AC platforms on the same premise location, premise ID and level
                    // name as any of the same rooms. Grouping by Id keeps one copy of a platform
                    // matched by several rooms. The query is lazy, so ACPlatforms is first
                    // enumerated by Any below and must not be null when any same room exists.
                    var acPlatformsInArea = sameRooms.SelectMany(s => ACPlatforms.Where(w => w.PremiseLocation == s.PremiseLocation && w.PremiseID == s.PremiseID
                    && w.Level.Name == s.Level.Name)).GroupBy(g => g.Id).Select(sl => sl.AsEnumerable().FirstOrDefault());

                    var Bal = parameters.BalConcessionValue;
                    var UP = parameters.UPConcessionValue;
                    var UnderBal = parameters.UnderBalConcessionValue;
                    var UnderUP = parameters.UnderUPConcessionValue;
                    var InBalcony = parameters.InBalcony;
                    var InUP = parameters.InUP;
                    var InBalconyUP = parameters.InBalconyUP;

                    IEnumerable<AreaObject> Cac = null;

                    if (acPlatformsInArea.Any())
                    {
                        // Each definition prefers platforms marked InBalconyUP and falls back to
                        // its own single marker: InBalcony for Bal and UnderBal, InUP for UP and
                        // UnderUP. For example, a Bal area whose platforms are marked InBalcony
                        // and InBalconyUP reports the InBalconyUP value.
                        if (areaObject.GFA_Concession_Definition == Bal)
                        {
                            Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (Cac != null && Cac.Count() > 0)
                            { }
                            else
                            {
                                Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InBalcony);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UP)
                        {
                            Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (Cac != null && Cac.Count() > 0)
                            { }
                            else
                            {
                                Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InUP);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UnderBal)
                        {
                            Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (Cac != null && Cac.Count() > 0)
                            { }
                            else
                            {
                                Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InBalcony);
                            }
                        }
                        else if (areaObject.GFA_Concession_Definition == UnderUP)
                        {
                            Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InBalconyUP);
                            if (Cac != null && Cac.Count() > 0)
                            { }
                            else
                            {
                                Cac = acPlatformsInArea.Where(n => n.Combined_AC_Platform == InUP);
                            }
                        }
                    }
                    // Only the first matching platform's marker is written, and when nothing
                    // matched the column still receives an empty string.
                    var combinedAc = "";
                    try
                    {
                        if (Cac != null && Cac.Any())
                        {
                            combinedAc = Cac.FirstOrDefault()?.Combined_AC_Platform ?? "";
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    rr.Add(new { Value = combinedAc, ColNo = 5 });

                }
                else if (areaObject.GFA_Concession_Definition == parameters.Concession07SkyGardenGreeneryValue ||
                    areaObject.GFA_Concession_Definition == parameters.Concession07SkyGardenNonGreeneryValue)
                {

                    // Sky and podium gardens share column 6. It holds the total RoomArea of floor
                    // plates from the matching collection that have the same premise location and
                    // level name.
                    var roomsInPlateSky = FloorPlatesSkyGarden.Where(w => w.PremiseLocation == areaObject.PremiseLocation && w.LevelName == areaObject.LevelName);

                    rr.Add(new { Value = roomsInPlateSky.Sum(s => s.RoomArea), ColNo = 6 });
                }
                else if (areaObject.GFA_Concession_Definition == parameters.Concession08PodiumGardenGreeneryValue ||
                    areaObject.GFA_Concession_Definition == parameters.Concession08PodiumGardenNonGreeneryValue)
                {

                    var roomsInPlateSky = FloorPlatesPodiumGarden.Where(w => w.PremiseLocation == areaObject.PremiseLocation && w.LevelName == areaObject.LevelName);

                    rr.Add(new { Value = roomsInPlateSky.Sum(s => s.RoomArea), ColNo = 6 });
                }
                else if (areaObject.GFA_Concession_2_Definition == parameters.MiCvalue)
                {

                    // MiC is tested on GFA_Concession_2_Definition. It is reached only when the
                    // primary definition matched none of the branches above it in this group.
                    var roomsInPlateMic = FloorPlatesMiC.Where(w => w.PremiseLocation == areaObject.PremiseLocation && w.LevelName == areaObject.LevelName);

                    rr.Add(new { Value = roomsInPlateMic.Sum(s => s.RoomArea), ColNo = 7 });
                }
                else if (areaObject.GFA_Concession_Definition == parameters.Concession17TrellisCommonValue ||
                    areaObject.GFA_Concession_Definition == parameters.Concession17TrellisPrivateValue)
                {
                    // Roofs and gardens are linked to this trellis by an equal
                    // GFA_Trellis_Location, and both collections must be non-null here.
                    var roofCharsAreaObjects = Roofs.Where(w => areaObject.GFA_Trellis_Location == w.GFA_Trellis_Location);
                    var gardensChars = Gardens.Where(w => areaObject.GFA_Trellis_Location == w.GFA_Trellis_Location);

                    IEnumerable<AreaObject> useCharsArea = null;


                    // When both kinds exist, one set is chosen by comparing 5% of the roof area
                    // with 10% of the garden area. For example, roofs of 200 give 10 and gardens
                    // of 80 give 8, so the gardens are used; a tie keeps the roofs.
                    if (roofCharsAreaObjects.Any() && gardensChars.Any())
                    {
                        if (roofCharsAreaObjects.Sum(s => s.RoomArea * 0.05) > gardensChars.Sum(s => s.RoomArea * 0.10))
                        {
                            useCharsArea = gardensChars;
                        }
                        else
                        {
                            useCharsArea = roofCharsAreaObjects;
                        }
                    }
                    else
                    {
                        // With only one kind present, that kind is used. With neither, the set is
                        // empty, giving a null type and an area of 0.
                        useCharsArea = roofCharsAreaObjects.Concat(gardensChars);
                    }

                    var charIdsStr = OrangeTables.CombinedIDStr(useCharsArea.Select(s => s.GFA_Trellis_Location), false);

                    var gfaTrellisType = useCharsArea.FirstOrDefault()?.GFA_Trellis_Location_Type;

                    var roomArea = useCharsArea.Sum(s => s.RoomArea);

                    // Column 8 repeats this object's own trellis location. Column 9 takes the type
                    // from the first object of the chosen set, and column 10 takes that set's
                    // total area.
                    rr.Add(new { Value = areaObject.GFA_Trellis_Location, ColNo = 8 });
                    rr.Add(new { Value = gfaTrellisType, ColNo = 9 });
                    rr.Add(new { Value = roomArea, ColNo = 10 });
                }

                else if (areaObject.GFA_Concession_Definition == parameters.Concession24VoidArcadeValue)
                {
                    // Column 11 is added only when the caller passes true for several shop
                    // locations. Otherwise this branch adds nothing and still ends the group.
                    if (MutlipleShopLocation)
                    {
                        rr.Add(new { Value = areaObject.ShoppingArcadeLocation, ColNo = 11 });
                    }

                }
                else if (areaObject.GFA_Concession_Definition == parameters.Dedicationvalue ||
                    areaObject.GFA_Concession_2_Definition == parameters.BonusGFvalue ||
                    areaObject.GFA_Concession_2_Definition == parameters.BonusOthervalue)
                {
                    // Column 12 carries the apportionment factor. Dedication is checked on the
                    // primary definition, and both bonus values on the secondary one.
                    rr.Add(new { Value = areaObject.Apportionment_Factor, ColNo = 12 });
                }
            }
            else
            {
                return rr;
            }

            return rr;
        }

        /// <summary>
        /// Writes each label in startCol and its value two columns to the right. Exceptions are
        /// shown in a message, and a failure leaves whatever cells were already written.
        /// </summary>
        public static void GFARawDataInternalTable1(ExcelSheetData ExcelData, Microsoft.Office.Interop.Excel.Worksheet wksheet, int startRow, int startCol, List<string> HeaderNames, Phase2.Model.Calculation.SiteInfo siteinfo)
        {
            try
            {
                // repeatingCol stays equal to startCol, and every label and value cell is
                // addressed from it.
                int repeatingCol = startCol;
                for (int i = 0; i < HeaderNames.Count; i++)
                {
                    // A header not listed below leaves its row empty, but that row still receives
                    // the alignment settings after the switch.
                    switch (HeaderNames[i])
                    {
                        case "Site Area":
                            // Each label goes on startRow plus its position in HeaderNames.
                            wksheet.Cells[i + startRow, repeatingCol] = "Site Area";
                            wksheet.Cells[i + startRow, repeatingCol + 2] = siteinfo.SiteAreainSqM;
                            break;
                        case "Roof Level over highest UFS (mPD)":
                            wksheet.Cells[i + startRow, repeatingCol] = "Roof Level over highest UFS (mPD)";
                            wksheet.Cells[i + startRow, repeatingCol + 2] = siteinfo.RoofLevelOverHighestUFSinmPD;
                            break;
                        case "Mean Street Level (mPD)":
                            wksheet.Cells[i + startRow, repeatingCol] = "Mean Street Level (mPD)";
                            wksheet.Cells[i + startRow, repeatingCol + 2] = siteinfo.MeanStreetLevelinmPD;
                            break;
                        case "Class of Site":
                            wksheet.Cells[i + startRow, repeatingCol] = "Class of Site";
                            wksheet.Cells[i + startRow, repeatingCol + 2] = siteinfo.ClassofSite;
                            break;
                        case "Building type for RSMRC":
                            wksheet.Cells[i + startRow, repeatingCol] = "Building type for RSMRC";
                            // The combined domestic and non-domestic value is shown as Composite;
                            // any other value is written unchanged.
                            var RSMRC = siteinfo.BldgTypeforRSMRC;
                            if (RSMRC == "Domestic, Non-Domestic")
                            {
                                RSMRC = "Composite";
                            }
                            wksheet.Cells[i + startRow, repeatingCol + 2] = RSMRC;
                            break;
                    }

                    // Width applies to the whole column, so each pass sets the same two columns to
                    // 30 again. The column in between keeps its width.
                    wksheet.Cells[startRow, repeatingCol].ColumnWidth = 30;
                    wksheet.Cells[startRow, repeatingCol + 2].ColumnWidth = 30;
                    // Both the label and value cells of the current row are centred horizontally
                    // and vertically.
                    wksheet.Cells[i + startRow, repeatingCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[i + startRow, repeatingCol].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                    wksheet.Cells[i + startRow, repeatingCol + 2].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    wksheet.Cells[i + startRow, repeatingCol + 2].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                }
                // The thin black border always encloses six rows from startRow and the three
                // columns from label to value, whatever the number of headers.
                // ColorTranslator.ToOle converts the colour into the OLE value that interop
                // expects.
                wksheet.Range[wksheet.Cells[startRow, repeatingCol], wksheet.Cells[startRow + 5, repeatingCol + 2]].BorderAround(
           Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, ColorTranslator.ToOle(System.Drawing.Color.Black));
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
