/*
 * Holds the fixed text vocabulary the program matches against: area-type labels, GFA concession
 * labels, greenery categories, colour names, sanitary-fitment family names and parameter names.
 * Every value is a readonly instance field, and most are set by field initializers. Lists built
 * from other fields are filled in the constructor, because a C# field initializer cannot read
 * another instance field. Each new instance builds its own list objects, so changes made through
 * one instance never show in another. readonly only fixes which list a field points to; any code
 * holding the instance can still Add, Remove or Clear the contents.
 */
using System.Collections.Generic;

namespace Phase2.Model.Parameters
{
    /// <summary>
    /// Has no behaviour besides its constructor, so every string and list is ready as soon as new
    /// Parameters() returns, and nothing has to be called afterwards.
    /// </summary>
    public class Parameters
    {
        
        /// <summary>
        /// Has no initializer and is assigned only in the constructor, from the four balcony and
        /// utility platform fields further down. The entries are those fields' strings, so the list
        /// always holds the same text as the fields.
        /// </summary>
        public readonly List<string> BalUPvalues; //BalUPvalues[0] = BalConcessionValue; BalUPvalues[1] = UPConcessionValue; BalUPvalues[2] = UnderBalConcessionValue; BalUPvalues[3] = UnderUPConcessionValue;
        /// <summary>
        /// Also assigned only in the constructor: the three Concession01 car park labels (100
        /// percent, 50 percent and pro rata), in that order and nothing else.
        /// </summary>
        public readonly List<string> CarParkValues; // for counting proper carpark

        /// <summary>
        /// The empty list made here is discarded, because the constructor replaces it with a new
        /// list holding the hotel and office lift-shaft labels.
        /// </summary>
        public readonly List<string> NonDomLSValues = new List<string>();
        /// <summary>
        /// Replaced in the constructor by the hotel and domestic lift-shaft labels. LSHotelValue is
        /// in both this list and NonDomLSValues, so a hotel lift shaft passes a membership test on
        /// either list.
        /// </summary>
        public readonly List<string> DomHotelLSValues = new List<string>();
        public readonly string OfficeValue = "Office";
        /// <summary>
        /// The three lift-shaft labels differ only in their last word, and the constructor also
        /// puts all three into ConcessionsWithCap.
        /// </summary>
        public readonly string LSDomValue = "18 Larger lift shaft - Domestic";
        public readonly string LSOfficeValue = "18 Larger lift shaft - Office";
        public readonly string LSHotelValue = "18 Larger lift shaft - Hotel";

        /// <summary>
        /// The BD-side GFA list counts plain domestic area plus the label disregarded only by
        /// SelteVel. DomExemptAreavalues holds the other two domestic labels, so each of the four
        /// domestic labels falls into exactly one of the two BD lists.
        /// </summary>
        public readonly List<string> DomGFAvalues = new List<string>() {"Domestic area", "Domestic area to be disregarded from SelteVel GFA calculations only"};
        /// <summary>
        /// Mirror of DomGFAvalues with the BD-only and SelteVel-only labels swapped, so the label
        /// disregarded only by BD still counts here. Paired with LNDDomExemptAreavalues, the four
        /// domestic labels are again split with no overlap.
        /// </summary>
        public readonly List<string> LNDDomGFAvalues = new List<string>() { "Domestic area", "Domestic area to be disregarded from BD GFA calculations only" };
        /// <summary>
        /// Built the same way as the domestic pair: with NonDomExemptAreavalues it covers the four
        /// non-domestic labels, each exactly once. The SelteVel-only label counts as GFA here, and
        /// the BD-only label is exempt.
        /// </summary>
        public readonly List<string> NonDomGFAvalues = new List<string>() { "Non-domestic area", "Non-domestic area to be disregarded from SelteVel GFA calculations only" };
        /// <summary>
        /// Mirror of NonDomGFAvalues with the BD-only and SelteVel-only labels swapped; pairs with
        /// LNDNonDomExemptAreavalues.
        /// </summary>
        public readonly List<string> LNDNonDomGFAvalues = new List<string>() { "Non-domestic area", "Non-domestic area to be disregarded from BD GFA calculations only" };

        /// <summary>
        /// Exempt side of the BD split: the label disregarded from all GFA calculations plus the
        /// BD-only label. It shares no entry with DomGFAvalues, so no domestic label can be both
        /// counted and exempt on the BD side.
        /// </summary>
        public readonly List<string> DomExemptAreavalues = new List<string>() { "Domestic area to be disregarded from GFA calculations", "Domestic area to be disregarded from BD GFA calculations only"};
        /// <summary>
        /// Exempt side for the LND-prefixed lists: the general disregarded label plus the
        /// SelteVel-only one, the reverse of DomExemptAreavalues. It shares no entry with
        /// LNDDomGFAvalues.
        /// </summary>
        public readonly List<string> LNDDomExemptAreavalues = new List<string>() { "Domestic area to be disregarded from GFA calculations", "Domestic area to be disregarded from SelteVel GFA calculations only" };
        /// <summary>
        /// Non-domestic versions of the two exempt lists. The general label is in both lists; the
        /// BD-only label is here and the SelteVel-only label is in LNDNonDomExemptAreavalues.
        /// </summary>
        public readonly List<string> NonDomExemptAreavalues = new List<string>() { "Non-domestic area to be disregarded from GFA calculations", "Non-domestic area to be disregarded from BD GFA calculations only" };
        public readonly List<string> LNDNonDomExemptAreavalues = new List<string>() { "Non-domestic area to be disregarded from GFA calculations", "Non-domestic area to be disregarded from SelteVel GFA calculations only" };

        /// <summary>
        /// Single-string copies of entries from the exempt and GFA lists above. They are separate
        /// literals with equal text, so renaming a label means editing the list entry and the
        /// matching field together.
        /// </summary>
        public readonly string DomExemptAreavalue = "Domestic area to be disregarded from GFA calculations";
        public readonly string NonDomExemptAreavalue = "Non-domestic area to be disregarded from GFA calculations";
        public readonly string SelteVelDomExemptAreavalue = "Domestic area to be disregarded from SelteVel GFA calculations only";
        public readonly string SelteVelNonDomExemptAreavalue = "Non-domestic area to be disregarded from SelteVel GFA calculations only";
        public readonly string BDDomExemptAreavalue = "Domestic area to be disregarded from BD GFA calculations only";
        public readonly string BDNonDomExemptAreavalue = "Non-domestic area to be disregarded from BD GFA calculations only";

        /// <summary>
        /// The constructor copies these four fields into BalUPvalues in this order. The first two
        /// also go into SCstobeModified, and all four go into ConcessionsWithCap.
        /// </summary>
        public readonly string BalConcessionValue = "05 Balcony";
        public readonly string UPConcessionValue = "12 Utility platform";
        public readonly string UnderBalConcessionValue = "05 Covered area underneath Balcony";
        public readonly string UnderUPConcessionValue = "12 Covered area underneath Utility Platform";

        /// <summary>
        /// Three location phrases. The combined phrase contains neither "in Balcony" nor "in
        /// Utility Platform" as a substring, so a Contains test on either single phrase will not
        /// match the combined one.
        /// </summary>
        public readonly string InBalcony = "in Balcony";
        public readonly string InUP = "in Utility Platform";
        public readonly string InBalconyUP = "in combined Balcony and Utility Platform";

        public readonly string SiteAreaValue = "Site Area";
        public readonly string SiteAreaDeductValue = "Area to be deducted from site area under B(P)R 23(2)(a)";
        /// <summary>
        /// Repeats the texts of SiteAreaValue and SiteAreaDeductValue as literals rather than
        /// referring to those fields, so a wording change must be made in all three places.
        /// </summary>
        public readonly List<string> Sitevalues = new List<string>() {"Site Area","Area to be deducted from site area under B(P)R 23(2)(a)"};

        /// <summary>
        /// Same texts as SetbackDomValue and SetbackNonDomValue further down, written out again as
        /// literals, with the domestic setback first and the non-domestic one second.
        /// </summary>
        public readonly List<string> SiteSetBackvalues = new List<string>() {"Setback for domestic buildings under PNAP APP-132", "Setback for non-domestic buildings under PNAP APP-132" };

        /// <summary>
        /// Two pairs for site coverage: for both non-domestic and domestic, one label marks the
        /// area to include and one marks the area deducted.
        /// </summary>
        public readonly string NonDomSCvalue = "Area for non-domestic site coverage calculations";
        public readonly string NonDomSCDeductvalue = "Non-Domestic site coverage deducted from calculations";
        public readonly string DomSCvalue = "Area for domestic site coverage calculations";
        public readonly string DomSCDeductvalue = "Domestic site coverage deducted from calculations";

        /// <summary>
        /// Filled by the constructor with 25 labels. Some come from the fields below and some are
        /// literals; two of those literals have the same text as WiderCorridorValue and
        /// Concession14CounterDomValue.
        /// </summary>
        public readonly List<string> ConcessionsWithCap = new List<string>();

        /// <summary>
        /// Filled by the constructor with 31 labels, all taken from fields. No label is in both
        /// this list and ConcessionsWithCap, so a concession can only match one of the two.
        /// </summary>
        public readonly List<string> ConcessionsWithoutCap = new List<string>();

        /// <summary>
        /// Added to ConcessionsWithoutCap by the constructor.
        /// </summary>
        public readonly string MiCvalue = "38 MiC floor area - 10% concession";
        /// <summary>
        /// Has exactly the same text as Concession35DedicationValue, so comparing a label against
        /// either field gives the same result. Only the latter is added to ConcessionsWithoutCap,
        /// but the list entry still equals this field's text.
        /// </summary>
        public readonly string Dedicationvalue = "35 Dedication for use as public passage with GFA exemption";
        /// <summary>
        /// Both number-37 bonus labels are added to ConcessionsWithoutCap.
        /// </summary>
        public readonly string BonusGFvalue = "37 Dedication or surrendered area for use as public passage at G/F with bonus";
        public readonly string BonusOthervalue = "37 Dedication for use as public passage at other floor levels with bonus";

        /// <summary>
        /// Filled by the constructor with three labels: the balcony and utility platform concession
        /// fields, plus a literal A/C platform label that has no field of its own.
        /// </summary>
        public readonly List<string> SCstobeModified = new List<string>();

        /// <summary>
        /// Same text as the literal the constructor adds to ConcessionsWithCap, so a label equal to
        /// this field is found in that list.
        /// </summary>
        public readonly string WiderCorridorValue = "06 Wider common corridor and lift lobby for residential buildings";

        /// <summary>
        /// Short keywords rather than full concession labels; unlike most labels here, they carry
        /// no number prefix.
        /// </summary>
        public readonly List<string> FloorPlateAreavalues = new List<string>() { "MiC", "Skygarden", "Podium garden" };

        /// <summary>
        /// Five entries. UFAvalues is this list without the kitchen entry, and the single-value
        /// fields after it repeat each entry's text, so any edit has to be made in every copy.
        /// </summary>
        public readonly List<string> UFSvalues = new List<string> () {"Non-Domestic (Office and Shopping Arcade)", "Non-Domestic (Industrial)", "Non-Domestic (Others)", "Domestic", "UFS (Kitchen)"};

        public readonly List<string> UFAvalues = new List<string>() { "Non-Domestic (Office and Shopping Arcade)", "Non-Domestic (Industrial)", "Non-Domestic (Others)", "Domestic" };
        /// <summary>
        /// The two domestic entries, with the same text as UFADomValue and UFSDomKitchenValue.
        /// </summary>
        public readonly List<string> DomUFSvalues = new List<string>() { "Domestic","UFS (Kitchen)" };
        public readonly string UFANonDomOfficeShopValue = "Non-Domestic (Office and Shopping Arcade)";
        public readonly string UFANonDomIndustrialValue = "Non-Domestic (Industrial)";
        public readonly string UFANonDomOtherValue = "Non-Domestic (Others)";
        public readonly string UFADomValue = "Domestic";
        public readonly string UFSDomKitchenValue = "UFS (Kitchen)";

        /// <summary>
        /// Same texts as the two entries of SiteSetBackvalues, listed here non-domestic first.
        /// </summary>
        public readonly string SetbackNonDomValue = "Setback for non-domestic buildings under PNAP APP-132";
        public readonly string SetbackDomValue = "Setback for domestic buildings under PNAP APP-132";

        /// <summary>
        /// Added to ConcessionsWithoutCap by the constructor.
        /// </summary>
        public readonly string CoverPlaygroundValue = "16 Covered landscaped and play area";

        /// <summary>
        /// HotelBoHValue, the numbered concession label, goes into ConcessionsWithoutCap.
        /// HotelBoHAccGFAValue is a separate label that appears in FunctionOfArea instead.
        /// </summary>
        public readonly string HotelBoHValue = "04 Hotel BOH";
        public readonly string HotelBoHAccGFAValue = "Hotel BOH (GFA accountable)";

        /// <summary>
        /// Both texts are also entries of FunctionOfArea.
        /// </summary>
        public readonly string HotelFoHValue = "Hotel FOH";
        public readonly string HotelDomAcmValue = "Hotel Accountable GFA (Domestic accommodation)";

        /// <summary>
        /// In this group, the 02.3, 15, 26 and 29 labels go into ConcessionsWithCap. The three 01
        /// car park labels go only into CarParkValues, and the rest go into ConcessionsWithoutCap.
        /// </summary>
        public readonly string Concession09AcousticFinValue = "09 Acoustic fin";
        public readonly string Concession13NoiseBarrierValue = "13 Noise barrier";
        public readonly string Concession17TrellisCommonValue = "17 Trellis - Common";
        public readonly string Concession17TrellisPrivateValue = "17 Trellis - Private";
        public readonly string Concession24VoidArcadeValue = "24 High headroom/void in shopping arcade";
        public readonly string Concession24VoidOtherValue = "24 High headroom/void in front of cinema and theatre balcony, in banking hall, cockloft for storage within ground storey in single-staircase building, auditorium, sporting hall, school hall and religious institution having operational justifications";
        public readonly string Concession28ACPlatformValue = "28 A/C platform in/underneath combined Balcony and/or UP";
        public readonly string Concession26VoidDuplexValue = "26 Void in duplex domestic flat";
        public readonly string Concession26VoidHouseValue = "26 Void in house";
        public readonly string Concession29OtherProjectionValue = "29 Other projection not covered in paragraph 3(b) and (c) of PNAP APP-19";
        public readonly string Concession15ResidentRecreationalFacilitiesValue = "15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities";
        public readonly string Concession07SkyGardenNonGreeneryValue = "07 Communal sky garden (non-greenery area)";
        public readonly string Concession07SkyGardenGreeneryValue = "07 Communal sky garden (greenery area)";
        public readonly string Concession08PodiumGardenNonGreeneryValue = "08 Communal podium garden for non-residential buildings (non-greenery area)";
        public readonly string Concession08PodiumGardenGreeneryValue = "08 Communal podium garden for non-residential buildings (greenery area)";
        public readonly string Concession023ACPlantRoomValue = "02.3 A/C plant room";
        public readonly string Concession023AHURoomValue = "02.3 AHU room";
        public readonly string Concession023NonMandatoryPlantRoomValue = "02.3 other Non-mandatory/non-essential plant rooms disregarded under B(P)R 23(3)(b)";
        public readonly string Concession01Carpark100PercentValue = "01 carpark, loading/unloading areas and driveway that are 100% disregarded";
        public readonly string Concession01Carpark50PercentValue = "01 carpark, loading/unloading areas and driveway that are 50% disregarded";
        public readonly string Concession01CarparkProRataPercentValue = "01 driveway/carpark ancillary areas that are disregarded on pro rata";

        /// <summary>
        /// Every label in this group, from 02.1 through 36, is added to ConcessionsWithoutCap, as
        /// is ConcessionA2BA16NotSubjectTo10Percent.
        /// </summary>
        public readonly string Concession021MandatoryPlantRoomWithAreaLimitValue = "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc.";
        public readonly string Concession022MandatoryPlantRoomWithoutAreaLimitValue = "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc.";
        public readonly string Concession03HotelVehicleAreaValue = "03 Area for picking up and setting down persons departing from or arriving at the hotel by vehicle";
        public readonly string Concession10WingWallValue = "10 Wing wall, wind catcher and funnel";
        public readonly string Concession21PipeDuctMandatoryValue = "21 Pipe duct, air duct for mandatory feature or essential plant room";
        public readonly string Concession23EnvironmentalPlantRoomValue = "23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels";
        public readonly string Concession27SunshadeValue = "27 Sunshade and reflector";
        public readonly string Concession30RefugeFloorValue = "30 Refuge floor including refuge floor cum sky garden";
        public readonly string Concession31CoveredAreaValue = "31 Covered area under large projecting/overhanging feature";
        public readonly string Concession32PublicTransportTerminusValue = "32 Public transport terminus (PTT)";
        public readonly string Concession33PartyStructureValue = "33 Party structure and common staircase";
        public readonly string Concession34HorizontalAreaValue = "34 Horizontal area of staircase, lift shaft and vertical duct solely serving floor accepted as not being accountable for GFA";
        public readonly string Concession35DedicationValue = "35 Dedication for use as public passage with GFA exemption";
        public readonly string Concession36CoveredSetBackAreaValue = "36 Covered set back area";
        public readonly string ConcessionA2BA16NotSubjectTo10Percent = "A2 Other GFA concession of BD not subject to 10% cap";
        public readonly string ConcessionA1BA16SubjectTo10Percent = "A1 Other GFA concession of BD subject to 10% cap";


        /// <summary>
        /// "Primary Zone" is a substring of every "Non Primary Zone" label, so only an exact
        /// comparison keeps primary and non-primary apart. GreeneryNonPrimaryZoneValue is also a
        /// prefix of the longer non-primary labels.
        /// </summary>
        public readonly string GreeneryPrimaryZoneValue = "Primary Zone";
        public readonly string GreeneryNonPrimaryZoneValue = "Non Primary Zone";
        public readonly string GreeneryNonPrimaryZoneandUncoveredCommunalRoofValue = "Non Primary Zone and uncovered communal roof";
        public readonly string GreeneryNonPrimaryZoneandnonUncoveredCommunalRoofValue = "Non Primary Zone and non uncovered communal roof";

        /// <summary>
        /// The backslash escapes put literal double quotes around the car park phrase in the stored
        /// text, so a label compared against these must contain those quotes too.
        /// </summary>
        public readonly string GreeneryPrimaryZoneandCarParkValue = "Primary Zone and \"carpark spaces or loading/unloading areas\"";
        public readonly string GreeneryNonPrimaryZoneandCarParkValue = "Non Primary Zone and \"carpark spaces or loading/unloading areas\"";

        public readonly string GreeneryPrimaryZoneandExceptCarParkValue = "Primary Zone and except \"carpark spaces or loading/unloading areas\"";
        public readonly string GreeneryNonPrimaryZoneandExceptCarParkValue = "Non Primary Zone and except \"carpark spaces or loading/unloading areas\"";

        /// <summary>
        /// The constructor groups these eight labels into the three greenery lists below.
        /// </summary>
        public readonly string GreeneryValueUncoveredGreeneryArea = "Uncovered Greenery Area";
        public readonly string GreeneryValueCoveredGreeneryArea = "Covered Greenery Area accessible to public, occupiers or visitors from adjoining open space";
        public readonly string GreeneryValueWaterFeatures = "Water Features";
        public readonly string GreeneryValueGrassPaving = "Grass Paving";
        public readonly string GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof = "Planters on an inaccessible roof";
        public readonly string GreeneryValueVerticalGreening = "Vertical Greening";
        public readonly string GreeneryValueLandscapetreatedGreeningonSlopesRetainingStructureswithGradientsteeperthan45degree = "Landscape-treated Greening on slopes/retaining structures with gradient steeper than 45 degree";
        public readonly string GreeneryValueProjectingplanters = "Projecting planters meeting the criteria under paragraphs 1(ii) or 1(iii) in Appendix D of PNAP APP-152";

        /// <summary>
        /// After the constructor runs, GreeneryValues holds all eight greenery labels.
        /// GreeningFeatureValues holds six: all except the uncovered area and the projecting
        /// planters. Greenery50Values holds four: covered area, water features, grass paving and
        /// planters on an inaccessible roof.
        /// </summary>
        public readonly List<string> GreeneryValues = new List<string>();
        public readonly List<string> Greenery50Values = new List<string>();
        public readonly List<string> GreeningFeatureValues = new List<string>();

        /// <summary>
        /// The first three entries have the same text as HotelFoHValue, HotelBoHAccGFAValue and
        /// HotelDomAcmValue. The non-domestic accommodation entry has no field of its own.
        /// </summary>
        public readonly List<string> FunctionOfArea = new List<string>() {"Hotel FOH", "Hotel BOH (GFA accountable)", "Hotel Accountable GFA (Domestic accommodation)", "Hotel Accountable GFA (Non-Domestic accommodation)" };
        /// <summary>
        /// Not part of FunctionOfArea, so a membership test on that list does not match it.
        /// </summary>
        public readonly string FunctionofAreaShopValue = "Shopping Arcade";

        /// <summary>
        /// These texts are parameter names rather than labels. NameBUDGBPLevelInvalidLevel holds a
        /// name ending in Subfloor, so search by the text when tracing where a name is used.
        /// </summary>
        public readonly string NameBUDGBPLevelRoofOverhighestUFS = "BUD-GBP-Level-Roof_Over_highest_UFS";
        public readonly string NameBUDGBPLevelInvalidLevel = "BUD-GBP-Level-Subfloor";
        public readonly string NameBUDGBPCommonPremisesLocation = "BUD-GBP-Common-Premises_Location";
        public readonly string NameBUDGBPLevelBuildingHeightRestrictionunderOZPLease = "BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease";

        /// <summary>
        /// All four number-14 labels end up in ConcessionsWithCap; the domestic counter label gets
        /// there through a literal with the same text rather than through this field.
        /// </summary>
        public readonly string Concession14CounterDomValue = "14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving domestic)";
        public readonly string Concession14CounterNonDomValue = "14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving non-domestic)";
        public readonly string Concession14CareTakerQuarterValue = "14 Caretakers' Quarters";
        public readonly string Concession14OwnerOfficeValue = "14 Owners' Corporation Office";


        /// <summary>
        /// Names of two site parameters; the four values below are the choices for the bonus site
        /// coverage parameter.
        /// </summary>
        public readonly string BUDGBPSCBonusSiteCoverageParaName = "BUD-GBP-SC-Bonus_Site_Coverage";
        public readonly string BUDGBPSiteSiteAreaUnderLeaseParaName = "BUD-GBP-Site-Site_Area_Under_Lease";
        /// <summary>
        /// The four choices for the bonus site coverage parameter; each has a parameter name of its
        /// own in the block below, in the same order.
        /// </summary>
        public readonly string BUDGBPSCBonusSiteCoverageParaValueNoclaim = "No claim";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusNonDomesticSC = "Bonus SC Non-Domestic SC";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCNOTEXCEEDING15m = "Bonus SC Domestic SC NOT EXCEEDING 15m";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCEXCEEDING15m = "Bonus Domestic SC EXCEEDING 15m";

        /// <summary>
        /// Pairs one to one with the four choices above: no claim, non-domestic, domestic not
        /// exceeding 15m and domestic over 15m.
        /// </summary>
        public readonly string BUDGBPSCBonusSiteCoverageParaValueNoclaimParaName = "BUD-GBP-SC-Bonus_Site_Coverage-No_claim";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusNonDomesticSCParaName = "BUD-GBP-SC-Bonus_Site_Coverage-Non_Domestic_SC";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCNOTEXCEEDING15mParaName = "BUD-GBP-SC-Bonus_Site_Coverage-Domestic_SC_Not_Exceeding_15m";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCEXCEEDING15mParaName = "BUD-GBP-SC-Bonus_Site_Coverage-Domestic_SC_Over_15m";
        /// <summary>
        /// Names for existing GFA, plot ratio and site coverage values. Site coverage comes in four
        /// combinations: domestic or non-domestic, each over or not exceeding 15m.
        /// </summary>
        public readonly string NameBUDGBPGFAExistingDomesticGFA = "BUD-GBP-GFA-Existing_Domestic_GFA";
        public readonly string NameBUDGBPGFAExistingNonDomesticGFA = "BUD-GBP-GFA-Existing_Non_Domestic_GFA";
        public readonly string NameBUDGBPSCExistingDomesticSCOver15m = "BUD-GBP-SC-Existing_Domestic_SC_Over_15m";
        public readonly string NameBUDGBPSCExistingDomesticSCNotExceeding15m = "BUD-GBP-SC-Existing_Domestic_SC_Not_Exceeding_15m";
        public readonly string NameBUDGBPSCExistingNonDomesticSCOver15m = "BUD-GBP-SC-Existing_Non_Domestic_SC_Over_15m";
        public readonly string NameBUDGBPSCExistingNonDomesticSCNotExceeding15m = "BUD-GBP-SC-Existing_Non_Domestic_SC_Not_Exceeding_15m";
        public readonly string NameBUDGBPGFAExistingPermissibleDomesticPR = "BUD-GBP-GFA-Existing_Permissible_Domestic_PR";
        public readonly string NameBUDGBPGFAExistingPermissibleNonDomesticPR = "BUD-GBP-GFA-Existing_Permissible_Non_Domestic_PR";
        public readonly string NameBUDGBPSCExistingPermissibleDomesticSCOver15m = "BUD-GBP-SC-Existing_Permissible_Domestic_SC_Over_15m";
        public readonly string NameBUDGBPSCExistingPermissibleDomesticSCNotExceeding15m = "BUD-GBP-SC-Existing_Permissible_Domestic_SC_Not_Exceeding_15m";
        public readonly string NameBUDGBPSCExistingPermissibleNonDomesticSCOver15m = "BUD-GBP-SC-Existing_Permissible_Non_Domestic_SC_Over_15m";
        public readonly string NameBUDGBPSCExistingPermissibleNonDomesticSCNotExceeding15m = "BUD-GBP-SC-Existing_Permissible_Non_Domestic_SC_Not_Exceeding_15m";
        public readonly string NameBUDGBPCommonExistinghighestbuildingheightinsamesite = "BUD-GBP-Common-Existing_highest_building_height_in_same_site";
        public readonly string NameBUDGBPCommonRemarksforexistingPRSC = "BUD-GBP-Common-Remarks_for_existing_PR&SC";
        public readonly string BUDGBPSCApplication_of_PNAP_APP_132 = "BUD-GBP-SC-Application_of_PNAP_APP-132";

        /// <summary>
        /// The Yes and No texts used for yes/no parameter values; a match needs this exact
        /// capitalisation.
        /// </summary>
        public readonly string RevitBoolParaYesValue = "Yes";
        public readonly string RevitBoolParaNoValue = "No";

        /// <summary>
        /// Base colour names in upper case; the patterned colours further down are built from the
        /// same words.
        /// </summary>
        public readonly string OrangeColor = "ORANGE";
        public readonly string RedColor = "RED";
        public readonly string PurpleColor = "PURPLE";
        public readonly string WoodColor = "WOOD";
        public readonly string DeepBlueColor = "DEEP BLUE";
        public readonly string LightBlueColor = "LIGHT BLUE";

        /// <summary>
        /// Two parameter names, one with the BUD prefix and one with the LND prefix.
        /// </summary>
        public readonly string ColoringDigramProperty = "BUD-GBP-GFA-ColourDiagram";
        public readonly string ColoringDigramPropertySelteVel = "LND-GBP-GFA-ColourDiagram";
        
        /// <summary>
        /// Names of the GFA definition, concession, second concession and function-of-area
        /// parameters.
        /// </summary>
        public readonly string GFADefinitionParaName = "BUD-GBP-GFA-GFA_Definition";
        public readonly string GFAConcessionDefinitionParaName = "BUD-GBP-GFA-GFA_Concession_Definition";
        public readonly string GFAConcession2DefinitionParaName = "BUD-GBP-GFA-GFA_Concession_2_Definition";
        public readonly string GFAFunctionofAreaParaName = "BUD-GBP-GFA-Function_of_Area";
       
        /// <summary>
        /// Patterned colours, each written as base colour, pattern (hatched, cross hatched or
        /// stippled) and contrast colour (white or black).
        /// </summary>
        public readonly string DEEPBLUEHATCHEDWHITEColor = "DEEP BLUE HATCHED WHITE";

        public readonly string DEEPBLUECROSSHATCHEDWHITEColor = "DEEP BLUE CROSS HATCHED WHITE";
        public readonly string DEEPBLUECROSSHATCHEDBLACKColor = "DEEP BLUE CROSS HATCHED BLACK";
        public readonly string DEEPBLUESTIPPLEDWHITEColor = "DEEP BLUE STIPPLED WHITE";
        public readonly string DEEPBLUESTIPPLEDBLACKColor = "DEEP BLUE STIPPLED BLACK";
        public readonly string REDCROSSHATCHEDWHITEColor = "RED CROSS HATCHED WHITE";
        public readonly string REDCROSSHATCHEDBLACKColor = "RED CROSS HATCHED BLACK";
        public readonly string REDSTIPPLEDWHITEColor = "RED STIPPLED WHITE";
        public readonly string WOODHATCHEDBLACKColor = "WOOD HATCHED BLACK";
        public readonly string WOODHATCHEDWHITEColor = "WOOD HATCHED WHITE";
        public readonly string WHITEHATCHEDBLACKColor = "WHITE HATCHED BLACK";
        public readonly string PURPLEHATCHEDBLACKColor = "PURPLE HATCHED BLACK";


        /// <summary>
        /// Lease requirement names for site coverage, each as a domestic and non-domestic pair for
        /// the maximum, minimum and ad hoc items.
        /// </summary>
        public readonly string LND_Lease_Req_Domestic_Max_SC_Area = "LND-Lease-Req-Domestic_Max_SC_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Max_SC_Area = "LND-Lease-Req-Non_Domestic_Max_SC_Area";
        public readonly string LND_Lease_Req_Domestic_Min_SC_Area = "LND-Lease-Req-Domestic_Min_SC_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Min_SC_Area = "LND-Lease-Req-Non_Domestic_Min_SC_Area";
        public readonly string LND_Lease_Req_Domestic_SC_Ad_Hoc_Items_Area = "LND-Lease-Req-Domestic_SC_Ad_Hoc_Items_Area";
        public readonly string LND_Lease_Req_Non_Domestic_SC_Ad_Hoc_Items_Area = "LND-Lease-Req-Non_Domestic_SC_Ad_Hoc_Items_Area";
        
        /// <summary>
        /// GFA maximum and minimum names come in domestic and non-domestic pairs; the three
        /// caretaker, watchmen and owners' office names after them are domestic only and have no
        /// non-domestic partner.
        /// </summary>
        public readonly string LND_Lease_Req_Domestic_Max_GFA_Area = "LND-Lease-Req-Domestic_Max_GFA_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Max_GFA_Area = "LND-Lease-Req-Non_Domestic_Max_GFA_Area";
        public readonly string LND_Lease_Req_Domestic_Min_GFA_Area = "LND-Lease-Req-Domestic_Min_GFA_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Min_GFA_Area = "LND-Lease-Req-Non_Domestic_Min_GFA_Area";
        public readonly string LND_Lease_Req_Domestic_Caretakers_Watchmens_Office_Area = "LND-Lease-Req-Domestic_Caretakers_Watchmens_Office_Area";
        public readonly string LND_Lease_Req_Domestic_Owners_Corporation_Owners_Committee_Office_Area = "LND-Lease-Req-Domestic_Owners_Corporation_Owners_Committee_Office_Area";
        public readonly string LND_Lease_Req_Domestic_Caretakers_Watchmens_Quarters_Area = "LND-Lease-Req-Domestic_Caretakers_Watchmens_Quarters_Area";

        /// <summary>
        /// Each lease item here comes as a domestic and non-domestic pair.
        /// </summary>
        public readonly string LND_Lease_Req_Domestic_Covered_Walkways_Required_Under_Lease_Area = "LND-Lease-Req-Domestic_Covered_Walkways_Required_Under_Lease_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Covered_Walkways_Required_Under_Lease_Area = "LND-Lease-Req-Non_Domestic_Covered_Walkways_Required_Under_Lease_Area";
        public readonly string LND_Lease_Req_Domestic_Residential_Care_Homes_For_The_Elderly_Area = "LND-Lease-Req-Domestic_Residential_Care_Homes_For_The_Elderly_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Residential_Care_Homes_For_The_Elderly_Area = "LND-Lease-Req-Non_Domestic_Residential_Care_Homes_For_The_Elderly_Area";
        public readonly string LND_Lease_Req_Domestic_Government_Accommodation_Area = "LND-Lease-Req-Domestic_Government_Accommodation_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Government_Accommodation_Area = "LND-Lease-Req-Non_Domestic_Government_Accommodation_Area";
        public readonly string LND_Lease_Req_Domestic_Public_Transport_Terminus_Area = "LND-Lease-Req-Domestic_Public_Transport_Terminus_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Public_Transport_Terminus_Area = "LND-Lease-Req-Non_Domestic_Public_Transport_Terminus_Area";
        public readonly string LND_Lease_Req_Domestic_Public_Vehicle_Park_Area = "LND-Lease-Req-Domestic_Public_Vehicle_Park_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Public_Vehicle_Park_Area= "LND-Lease-Req-Non_Domestic_Public_Vehicle_Park_Area";

        public readonly string LND_Lease_Req_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Non_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area";
        /// <summary>
        /// From here the names are not split into domestic and non-domestic.
        /// </summary>
        public readonly string LND_Lease_Req_NOFA_Area = "LND-Lease-Req-NOFA_Area";
        public readonly string LND_Lease_Req_NOFA_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-NOFA_Ad_Hoc_Items_Under_Lease_Area";
        public readonly string LND_Lease_Req_Total_Greenery_Area = "LND-Lease-Req-Total_Greenery_Area";
        public readonly string LND_Lease_Req_Primary_Greenery_Area = "LND-Lease-Req-Primary_Greenery_Area";
        public readonly string LND_Lease_Req_Area_For_Water_Feature_Green_Paver_And_Other_50_Percent_Accountable_Green_Areas_Calculations = "LND-Lease-Req-Area_For_Water_Feature_Green_Paver_And_Other_50_Percent_Accountable_Green_Areas_Calculations";
        public readonly string LND_Lease_Req_Area_For_Green_Roof_Calculations = "LND-Lease-Req-Area_For_Green_Roof_Calculations";
        public readonly string LND_Lease_Req_Greenery_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Greenery_Ad_Hoc_Items_Under_Lease_Area";
        public readonly string LND_Lease_Req_Total_Open_Space_Area = "LND-Lease-Req-Total_Open_Space_Area";
        public readonly string LND_Lease_Req_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Ad_Hoc_Items_Under_Lease_Area";
        /// <summary>
        /// These two use the LND-GBP-Site prefix, not the LND-Lease-Req prefix used above.
        /// </summary>
        public readonly string LND_GBP_Site_Lot_No = "LND-GBP-Site-Lot_No";
        public readonly string LND_GBP_Site_Property_Address = "LND-GBP-Site-Property_Address";

        /// <summary>
        /// The field names all carry _1, but the texts start with other class codes, so go by the
        /// text. The swimming pool, columbaria and restaurant texts are entries of
        /// SFUFA_Use_1NotNA; the domestic kitchen and small kitchen texts are not.
        /// </summary>
        public readonly string SFUFA_Use_1DomesticKitchenUFS = "1_Domestic Kitchen (UFS)";
        public readonly string SFUFA_Use_1Swimming = "5d_Swimming pool";
        public readonly string SFUFA_Use_1Columbaria = "5d_Columbaria";
        public readonly string SFUFA_Use_1SmallRestaurants = "4b_Restaurants";
        public readonly string SFUFA_Use_1SmallKitchens = "6a_Commercial Kitchens (Restaurant not more than 300 persons)";

        /// <summary>
        /// Each entry starts with a class code and an underscore. Some entries are prefixes of
        /// others, such as "1b_Flats" of "1b_Flats (five or more flats per staircase)", so only an
        /// exact comparison tells them apart.
        /// </summary>
        public readonly List<string> SFUFA_Use_1NotNA = new List<string>() {"1a_Single family house","1b_Flats (five or more flats per staircase)","1b_Flats","1c_Tenement houses","2_Boarding houses","2_Hostels or hotels","2_Dormitories","2_Transient Accommodation (Others)","3a_Health/child care facilities (Others)","4a_Offices","4a_Offices (board rooms, conference rooms, function rooms)","4a_Offices (actual counting/determined by BA)","4b_Shopping arcade/department store below 3rd floor","4b_Shops (not within arcade) below 3rd floor","4b_Shopping arcade/department store at 3rd floor or above","4b_Shops (not within arcade) at 3rd floor or above","4b_Markets or supermarkets in acrade/department store below 3rd floor","4b_Markets or supermarkets in acrade/department store at 3rd floor or above","4b_Markets or supermarkets (not within arcade)","4b_Restaurants","4b_Public Area of banking halls or betting halls in arcade/department store below 3rd floor","4b_Public Area of banking halls or betting halls in arcade/department store at 3rd floor or above","4b_Public Area of banking halls or betting halls (not within arcade)","4b_Mercantile facilities (actual counting/determined by BA)","5a_Art galleries","5a_Exhibition areas","5a_Cinemas (Seating areas)","5a_Dance floors","5a_Sports facilities (standing or removable seating)","5a_Sports facilities (fixed seating/ bench seating)","5a_PPE (actual counting/determined by BA)","5b_Educational establishments (actual counting/determined by BA)","5b_Kindergarten (actual counting)","5d_Public halls (removable seating)","5d_Public halls (fixed seating)","5d_Gymnasia in arcade","5d_Gymnasia not within arcade","5d_Gymnasia in residential recreational facilities or sport complex","5d_Swimming pool","5d_Columbaria","5d_Religious institutions","5d_Funeral parlours","5d_Miscellaneous function rooms in residential recreational facilities","5d_Assembly Premises (Others)","6a_Commercial Laundries or Laboratories","6a_Factories or Workshops","6a_Commercial Kitchens (Restaurant more than 300 persons)","6b_Warehouses","6c_Storage" };
        /// <summary>
        /// All three entries are also in SFUFA_Use_1NotNA.
        /// </summary>
        public readonly List<string> seatsClassifcations = new List<string>() {"5a_Sports facilities (fixed seating/ bench seating)", "5a_Cinemas (Seating areas)", "5d_Public halls (fixed seating)" };
        /// <summary>
        /// Nine entries; all but the last, the industrial workplaces label, also appear in
        /// SFUFA_Use_1NotNA.
        /// </summary>
        public readonly List<string> ActualCountClassifcations = new List<string>() {"2_Transient Accommodation (Others)", "3a_Health/child care facilities (Others)", "4a_Offices (actual counting/determined by BA)", "4b_Mercantile facilities (actual counting/determined by BA)", "5a_PPE (actual counting/determined by BA)", "5b_Educational establishments (actual counting/determined by BA)", "5b_Kindergarten (actual counting)", "5d_Assembly Premises (Others)", "6a_Industrial workplaces (Others)"  };
        /// <summary>
        /// Its one entry is also in seatsClassifcations.
        /// </summary>
        public readonly List<string> benchClassifcations = new List<string>() { "5a_Sports facilities (fixed seating/ bench seating)" };

        /// <summary>
        /// Family names. The constructor puts the basin, urinal, water closet, shower mixer and
        /// bathtub names into SanFitFamilies.
        /// </summary>
        public readonly string BasinSanFitFamily = "PLM-SNK";
        public readonly string UrinalSanFitFamily = "PLM-URN";
        /// <summary>
        /// Not added to SanFitFamilies. Its text starts with UrinalSanFitFamily's text, so a
        /// StartsWith or Contains test against the urinal name also matches it.
        /// </summary>
        public readonly string accessibleURNSanFitFamily = "PLM-URN-Accessible";
        public readonly string WaterclosetSanFitFamily = "PLM-WCS";
        public readonly string ShowermixersSanFitFamily = "PLM-SHR";
        public readonly string BathtubSanFitFamily = "PLM-TUB";
        /// <summary>
        /// Both furniture families go into funritureSanFitFamilies, with the bench added before the
        /// fixed seat.
        /// </summary>
        public readonly string funritureSeatsbSanFitFamily = "FUR-SIT-FixedSeat";
        public readonly string funritureBenchsbSanFitFamily = "FUR-SIT-Bench";

        /// <summary>
        /// Both lists are created empty here and filled by Add calls in the constructor.
        /// </summary>
        public readonly List<string> SanFitFamilies = new List<string>();
        public readonly List<string> funritureSanFitFamilies = new List<string>();

        /// <summary>
        /// Gender labels. The two accessible labels say which gender they are counted under.
        /// </summary>
        public readonly string Male = "Male";
        public readonly string Female = "Female";
        public readonly string AccessibleMale = "Accessible (Count for Male)";
        public readonly string AccessibleFemale = "Accessible (Count for Female)";
        public readonly string Share_Domestic = "Share/Domestic";

        /// <summary>
        /// A second set of labels with different wording from the block above. SFDomestic has the
        /// same text as UFADomValue.
        /// </summary>
        public readonly string SFAccessible = "Accessible";
        public readonly string SFAccessibleFemale_1 = "Female_Accessible";
        public readonly string SFAccessibleMale_1 = "Male_Accessible";
        public readonly string SFNotSeparateForMaleOrFemale = "Not separate for Male/Female";
        public readonly string SFNotSeparateForMaleOrFemaleAccessible = "Not separate for Male/Female_Accessible";
        public readonly string SFDomestic = "Domestic";

        /// <summary>
        /// Runs after every field initializer, so all string fields already hold their text when it
        /// reads them. It reassigns the list fields that were declared with no initializer or an
        /// empty one. The lists that already exist from their initializers only get Add calls.
        /// Because these fields are readonly, the constructor is the only place they can be
        /// assigned.
        /// </summary>
        public Parameters()
        {
            // Built here rather than at the declaration because a field initializer cannot refer
            // to another instance field such as BalConcessionValue.
            BalUPvalues = new List<string>() { BalConcessionValue, UPConcessionValue, UnderBalConcessionValue, UnderUPConcessionValue };
            NonDomLSValues = new List<string>() { LSHotelValue,LSOfficeValue };
            DomHotelLSValues = new List<string>() { LSHotelValue,LSDomValue };
            CarParkValues = new List<string>() { Concession01Carpark100PercentValue, Concession01Carpark50PercentValue, Concession01CarparkProRataPercentValue};
            // Order follows the greenery field declarations. The two lists after it reuse the same
            // strings, taking subsets in the same order.
            GreeneryValues = new List<string>() { GreeneryValueUncoveredGreeneryArea, GreeneryValueCoveredGreeneryArea, GreeneryValueWaterFeatures, GreeneryValueGrassPaving, GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof, GreeneryValueVerticalGreening, GreeneryValueLandscapetreatedGreeningonSlopesRetainingStructureswithGradientsteeperthan45degree, GreeneryValueProjectingplanters};
            GreeningFeatureValues = new List<string>() { GreeneryValueCoveredGreeneryArea, GreeneryValueWaterFeatures, GreeneryValueGrassPaving, GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof, GreeneryValueVerticalGreening, GreeneryValueLandscapetreatedGreeningonSlopesRetainingStructureswithGradientsteeperthan45degree };
            Greenery50Values = new List<string>() { GreeneryValueCoveredGreeneryArea, GreeneryValueWaterFeatures, GreeneryValueGrassPaving ,GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof };

            // Capped concessions. The entries written as literals here have the same texts as
            // labels elsewhere only where noted; the rest exist only in this list.
            ConcessionsWithCap.Add(Concession023ACPlantRoomValue);
            ConcessionsWithCap.Add(Concession023AHURoomValue);
            ConcessionsWithCap.Add(Concession023NonMandatoryPlantRoomValue);
            ConcessionsWithCap.Add("11 Non-structural prefabricated external wall");
            ConcessionsWithCap.Add(Concession14CounterNonDomValue);
            ConcessionsWithCap.Add(Concession14OwnerOfficeValue);
            ConcessionsWithCap.Add(Concession15ResidentRecreationalFacilitiesValue);
            ConcessionsWithCap.Add("17 Horizontal screen/covered walkway subject to 10% overall cap");
            ConcessionsWithCap.Add(LSOfficeValue);
            ConcessionsWithCap.Add(LSHotelValue);
            ConcessionsWithCap.Add("19 Chimney shaft");
            ConcessionsWithCap.Add("20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room");
            ConcessionsWithCap.Add("22 Pipe duct, air duct for non-mandatory or non-essential plant room");
            ConcessionsWithCap.Add("25 Void over main common entrance (prestige entrance) in non-domestic development");
            ConcessionsWithCap.Add(Concession29OtherProjectionValue);
            ConcessionsWithCap.Add(BalConcessionValue);
            ConcessionsWithCap.Add(UnderBalConcessionValue);
            // Same text as WiderCorridorValue, written as a literal.
            ConcessionsWithCap.Add("06 Wider common corridor and lift lobby for residential buildings");
            ConcessionsWithCap.Add(UPConcessionValue);
            ConcessionsWithCap.Add(UnderUPConcessionValue);
            // Same text as Concession14CounterDomValue, written as a literal.
            ConcessionsWithCap.Add("14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving domestic)");
            ConcessionsWithCap.Add(Concession14CareTakerQuarterValue);
            ConcessionsWithCap.Add(LSDomValue);
            ConcessionsWithCap.Add(Concession26VoidDuplexValue);
            ConcessionsWithCap.Add(Concession26VoidHouseValue);
            // Uncapped concessions. This list includes HotelBoHValue but not HotelBoHAccGFAValue.
            ConcessionsWithoutCap.Add(Concession021MandatoryPlantRoomWithAreaLimitValue);
            ConcessionsWithoutCap.Add(Concession022MandatoryPlantRoomWithoutAreaLimitValue);
            ConcessionsWithoutCap.Add(Concession03HotelVehicleAreaValue);
            ConcessionsWithoutCap.Add(HotelBoHValue);
            ConcessionsWithoutCap.Add(Concession07SkyGardenGreeneryValue);
            ConcessionsWithoutCap.Add(Concession07SkyGardenNonGreeneryValue);
            ConcessionsWithoutCap.Add(Concession08PodiumGardenGreeneryValue);
            ConcessionsWithoutCap.Add(Concession08PodiumGardenNonGreeneryValue);
            ConcessionsWithoutCap.Add(Concession09AcousticFinValue);
            ConcessionsWithoutCap.Add(Concession10WingWallValue);
            ConcessionsWithoutCap.Add(Concession13NoiseBarrierValue);
            ConcessionsWithoutCap.Add(CoverPlaygroundValue);
            ConcessionsWithoutCap.Add(Concession17TrellisCommonValue);
            ConcessionsWithoutCap.Add(Concession17TrellisPrivateValue);
            ConcessionsWithoutCap.Add(Concession21PipeDuctMandatoryValue);
            ConcessionsWithoutCap.Add(Concession23EnvironmentalPlantRoomValue);
            ConcessionsWithoutCap.Add(Concession24VoidArcadeValue);
            ConcessionsWithoutCap.Add(Concession24VoidOtherValue);
            ConcessionsWithoutCap.Add(Concession27SunshadeValue);
            ConcessionsWithoutCap.Add(Concession28ACPlatformValue);
            ConcessionsWithoutCap.Add(Concession30RefugeFloorValue);
            ConcessionsWithoutCap.Add(Concession31CoveredAreaValue);
            ConcessionsWithoutCap.Add(Concession32PublicTransportTerminusValue);
            ConcessionsWithoutCap.Add(Concession33PartyStructureValue);
            ConcessionsWithoutCap.Add(Concession34HorizontalAreaValue);
            ConcessionsWithoutCap.Add(Concession35DedicationValue);
            ConcessionsWithoutCap.Add(Concession36CoveredSetBackAreaValue);
            ConcessionsWithoutCap.Add(BonusGFvalue);
            ConcessionsWithoutCap.Add(BonusOthervalue);
            ConcessionsWithoutCap.Add(MiCvalue);
            ConcessionsWithoutCap.Add(ConcessionA2BA16NotSubjectTo10Percent);
            
            // Two field labels plus one literal A/C platform label that has no field of its own.
            SCstobeModified.Add(BalConcessionValue);
            SCstobeModified.Add(UPConcessionValue);
            SCstobeModified.Add("28 A/C platform in combined Balcony and/or UP");
            
            // Five families; accessibleURNSanFitFamily is left out of this list.
            SanFitFamilies.Add(BasinSanFitFamily);
            SanFitFamilies.Add(UrinalSanFitFamily);
            SanFitFamilies.Add(WaterclosetSanFitFamily);
            SanFitFamilies.Add(ShowermixersSanFitFamily);
            SanFitFamilies.Add(BathtubSanFitFamily);

            funritureSanFitFamilies.Add(funritureBenchsbSanFitFamily);
            funritureSanFitFamilies.Add(funritureSeatsbSanFitFamily);
        }
    }
}
