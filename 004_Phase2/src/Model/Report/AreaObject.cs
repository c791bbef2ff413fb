/*
 * Models one Revit area as a set of shared parameter values plus derived quantities, and supplies
 * static helpers that work on collections of such areas. Each property's Display attribute links
 * it to a shared parameter name (Name) and to a report column header (Description). The reflection
 * helpers write values by matching the first named argument and read values or headers by matching
 * the last. Computed properties multiply single-storey areas by NoofStory and apply MiC, greenery
 * and sanitary fitment rules through calculator objects built on every read. The collection
 * helpers sum exempted GFA per concession number, count flats, choose a display key per area, and
 * gather the rooms and balcony or utility platform areas that share a premise, level or multiplex.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Data;
using Phase2.Model.Calculation;

namespace Phase2.Model.Report
{
    /// <summary>
    /// Each instance carries one area's parameter values and the figures derived from them. Where
    /// both Display arguments are given, Name is the shared parameter key used when writing and
    /// Description is the header used when reading. Where only one is given, that single string
    /// serves both roles.
    /// </summary>
    public class AreaObject
    {
        #region Input Parameter
        /// <summary>
        /// Only a Description is given here, so the string "Name" is both the set-by-name key and
        /// the header that resolves to this property.
        /// </summary>
        [Display(Description = "Name")]
        public string Name { get; set; }
        /// <summary>
        /// Has no Display attribute, so none of the attribute-driven helpers ever read or write it;
        /// it is assigned directly.
        /// </summary>
        public Element Element { get; set; }
        /// <summary>
        /// Serves as the identity key when the multiplex lookups deduplicate concession areas
        /// collected once per matching room.
        /// </summary>
        public int Id { get; set; }



        /// <summary>
        /// Backing field for PremiseID further down. It stays null until PremiseID is first
        /// assigned and is never null after that.
        /// </summary>
        private string _premisesID;
        [Display(Name = "BUD-GBP-Common-Premises_Location", Description = "Premises Location")]
        public string PremiseLocation
        {
            get { return _premiseLocation; }
            set
            {
                // Null or empty input is ignored and the earlier location is kept. This differs
                // from PremiseID, ShoppingArcadeLocation and General_Area_ID, which reset to an
                // empty string.
                if (value != null && value != string.Empty)
                {
                    _premiseLocation = value;
                }
                else { }
            }
        }

        private string _premiseLocation;
        private string _ShoppingArcadeLocation;
        [Display(Name = "BUD-GBP-GFA-Shopping_Arcade_Location", Description = "Shopping Arcade Location")]
        public string ShoppingArcadeLocation
        {
            get { return _ShoppingArcadeLocation; }
            set
            {
                // Null or empty input becomes an empty string, so once any value has been assigned
                // the getter never returns null.
                if (value != null && value != string.Empty)
                {
                    _ShoppingArcadeLocation = value;
                }
                else _ShoppingArcadeLocation = "";
            }
        }

        private string _general_Area_ID;
        [Display(Name = "BUD-GBP-Common-Area_ID", Description = "Area ID")]
        public string General_Area_ID
        {
            get { return _general_Area_ID; }
            set
            {
                // Same normalisation as ShoppingArcadeLocation: null or empty input is stored as
                // an empty string.
                if (value != null && value != string.Empty)
                {
                    _general_Area_ID = value;
                }
                else _general_Area_ID = "";
            }
        }

        private double _flatCount;

        [Display(Description = "No. of Storey (Quantity)")]
        public double NoofStory { get; set; } = 1;

        public double FinalSC { get; set; } = 0;

        [Display(Description = "Flat Count")]
        public double FlatCount { get; set; } = 0;

        [Display(Name = "Valid for MiC concession?")]
        public string ValidMiC { get; set; } = "Y";

        public double MiCEligibleBldgHeight { get; set; } = 0;

        public double BalExemptedArea { get; set; } = 0;

        public double UPExemptedArea { get; set; } = 0;

        private string _combined_AC_Platform;
        [Display(Name = "BUD-GBP-GFA-Combined_AC_Platform", Description = "Combined AC Platform")]
        public string Combined_AC_Platform
        {
            get { return _combined_AC_Platform; }
            set
            {
                // Null or empty values are skipped, leaving the previous value in place, which is
                // null until the first non-empty assignment.
                if (value != null && value != string.Empty)
                {
                    _combined_AC_Platform = value;
                }
            }
        }

        [Display(Name = "BUD-GBP-Common-Premises_ID", Description = "Premise ID")]
        public string PremiseID
        {
            get { return _premisesID; }
            set
            {
                // Empty or null input clears the ID to an empty string. FlatNo and the display-key
                // helpers then treat the area as having no premise.
                if (value != null && value != string.Empty)
                {
                    _premisesID = value;
                }
                else _premisesID = "";
            }
        }

        [Display(Description = "Premise ID/ Multiplex ID")]
        public string MulitplexIDorPremiseIDorName { get; set; }


        private string _function_of_Area;
        [Display(Name = "BUD-GBP-GFA-Function_of_Area", Description = "Function of Area")]
        public string Function_of_Area
        {
            get { return _function_of_Area; }
            set
            {
                _function_of_Area = value;
            }
        }

        private string _tbe_zone;
        [Display(Name = "BUD-GBP-GFA-TBE_Zone", Description = "TBE Zone")]
        public string TBEZone { get; set; }

        private double _apportionment_Factor;
        [Display(Name = "BUD-GBP-GFA-Bonus_GFA_Apportionment_Factor", Description = "Apportionment Factor")]
        public double Apportionment_Factor
        {
            get { return _apportionment_Factor; }
            set
            {
                _apportionment_Factor = value;
            }
        }

        public double BonusFactor { get; set; }

        private string _floor_Plate_Area;
        [Display(Name = "BUD-GBP-GFA-Floor_Plate_Area", Description = "Floor Plate Area")]
        public string Floor_Plate_Area
        {
            get { return _floor_Plate_Area; }
            set
            {
                _floor_Plate_Area = value;
            }
        }

        private string _gFA_Concession_Definition;
        [Display(Name = "BUD-GBP-GFA-GFA_Concession_Definition", Description = "GFA Concession Definition")]
        public string GFA_Concession_Definition
        {
            get { return _gFA_Concession_Definition; }
            set
            {
                _gFA_Concession_Definition = value;
            }
        }

        private string _gFA_Concession_2_Definition;
        [Display(Name = "BUD-GBP-GFA-GFA_Concession_2_Definition", Description = "GFA Concession 2 Definition")]
        public string GFA_Concession_2_Definition
        {
            get { return _gFA_Concession_2_Definition; }
            set
            {
                _gFA_Concession_2_Definition = value;
            }
        }


        private string _gFA_Definition;
        [Display(Name = "BUD-GBP-GFA-GFA_Definition", Description = "GFA Definition")]
        public string GFA_Definition
        {
            get { return _gFA_Definition; }
            set
            {
                _gFA_Definition = value;
            }
        }

        private string _uFA_Use_1;
        /// <summary>
        /// With only a Name argument, this shared parameter name is also the header returned by the
        /// read helpers. SF_Category and SF_Regulation derive their text from this value on every
        /// read.
        /// </summary>
        [Display(Name = "BUD-GBP-UFA-Use_1")]
        public string UFA_Use_1
        {
            get { return _uFA_Use_1; }
            set
            {
                _uFA_Use_1 = value;
            }
        }

        private string _gFA_Trellis_Location;
        [Display(Name = "BUD-GBP-GFA-Trellis_Location", Description = "Trellis Location")]
        public string GFA_Trellis_Location
        {
            get { return _gFA_Trellis_Location; }
            set
            {
                _gFA_Trellis_Location = value;
            }
        }

        private string _gFA_Trellis_Location_Type;
        [Display(Name = "BUD-GBP-GFA-Trellis_Location_Type", Description = "Trellis Location Type")]
        public string GFA_Trellis_Location_Type
        {
            get { return _gFA_Trellis_Location_Type; }
            set
            {
                _gFA_Trellis_Location_Type = value;
            }
        }

        private string _gFA_Trellis_Garden;
        [Display(Name = "BUD-GBP-GFA-Trellis_Garden", Description = "Trellis Garden")]
        public string GFA_Trellis_Garden
        {
            get { return _gFA_Trellis_Garden; }
            set
            {
                _gFA_Trellis_Garden = value;
            }
        }

        private string _gFA_Trellis_Roof;
        [Display(Name = "BUD-GBP-GFA-Trellis_Roof", Description = "Trellis Roof")]
        public string GFA_Trellis_Roof
        {
            get { return _gFA_Trellis_Roof; }
            set
            {
                _gFA_Trellis_Roof = value;
            }
        }

        private string _uFA_Definition;
        [Display(Name = "BUD-GBP-UFA-UFA_Definition")]
        public string UFA_Definition
        {
            get { return _uFA_Definition; }
            set
            {
                _uFA_Definition = value;
            }
        }
        /// <summary>
        /// Read-only view of the same backing field as UFA_Definition, exposed under an "Area Type"
        /// header. Assigning UFA_Definition changes it too.
        /// </summary>
        [Display(Description = "Area Type")]
        public string Area_Type
        {
            get { return _uFA_Definition; }
        }
        private string _site_Area_Defination;
        [Display(Name = "BUD-GBP-Site-Site_Area_Definition")]
        public string Site_Area_Defination
        {
            get { return _site_Area_Defination; }
            set
            {
                _site_Area_Defination = value;
            }
        }

        private double _building_Heigh;
        [Display(Name = "BUD-GBP-Site-Building_Height")]
        public double Building_Heigh
        {
            get { return _building_Heigh; }
            set
            {
                _building_Heigh = value;
            }
        }
        private string _ClassOfSite;
        [Display(Name = "BUD-GBP-Site-Class_of_Site")]
        public string ClassofSite
        {
            get { return _ClassOfSite; }
            set
            {
                _ClassOfSite = value;
            }
        }
        private double _StreetLevel;
        [Display(Name = "BUD-GBP-Site-Mean_Street_Level")]
        public double StreetLevel
        {
            get { return _StreetLevel; }
            set {_StreetLevel = value; }
        }

        private string _SiteCoverageDefinition;
        [Display(Name = "BUD-GBP-SC-Site_Coverage_Definition", Description = "Site Coverage Definition")]
        public string SiteCoverageDefinition
        {
            get {
                return _SiteCoverageDefinition;
            }
            set {
                _SiteCoverageDefinition = value;
            
            }
        }

        private string _SiteCoverageLevel;
        [Display(Name = "BUD-GBP-SC-Level", Description = "Site Coverage Level")]
        public string SiteCoverageLevel
        {
            get {
                return _SiteCoverageLevel;
            }
            set {
                _SiteCoverageLevel = value;
            
            }
        }

        private string _SiteSetback;
        [Display(Name = "BUD-GBP-Site-Site_Setback", Description = "Site Setback")]
        public string SiteSetback
        {
            get { return _SiteSetback; }
            set { _SiteSetback = value; }
        }
        private int _SiteSetBackPass;
        [Display(Name = "BUD-GBP-Site-Site_Setback_Pass", Description = "Site Setback Pass")]
        public int SiteSetbackPass
        {
            get { return _SiteSetBackPass; }
        set {
                _SiteSetBackPass = value;
            }
        }

         private string _GreeneryDefinition;
        [Display(Name = "BUD-GBP-Greenery-Greenery_Definition", Description = "Greenery Definition")]
        public string GreeneryDefinition
        {
            get { return _GreeneryDefinition; }
            set { _GreeneryDefinition = value; }
        }

         private string _PrimaryZone;
        [Display(Name = "BUD-GBP-Greenery-Primary_Zone", Description = "Primary Zone")]
        public string PrimaryZone
        {
            get { return _PrimaryZone; }
            set { _PrimaryZone = value; }
        }
        private string _air_Handling_Unit_Serving_Zone;
        [Display(Name = "BUD-GBP-GFA-AHU_Serving_Zone", Description = "AHU Serving Zone")]
        public string Air_Handling_Unit_Serving_Zone
        {
            get { return _air_Handling_Unit_Serving_Zone; }
            set { _air_Handling_Unit_Serving_Zone = value; }
        }

        #endregion

        #region Control Parameter
        private double _FlexibleSiteCoverageSimplifiedHeight;
        [Display(Name = "FlexibleSiteCoverageSimpliedHeight", Description = "Flexible SiteCoverage Simplified Height")]
        public double FlexibleSiteCoverageSimplifiedHeight
        {
            get { return _FlexibleSiteCoverageSimplifiedHeight; }
            set { _FlexibleSiteCoverageSimplifiedHeight = value; }
        }

        #endregion
        /// <summary>
        /// Read-only alias of NoofStory with the same Description. A description lookup for that
        /// text returns whichever of the two properties reflection lists first.
        /// </summary>
        [Display(Description = "No. of Storey (Quantity)")]
        public double NoofStoryQunatity
        {
            get { return NoofStory; }
        }



        public Level Level { get; set; }
        [Display(Description = "Level")]
        public string LevelName { get; set; }
        /// <summary>
        /// LevelName and Elevation share the Description "Level", so description-based lookups
        /// cannot tell them apart. FlatNo sorts by this Elevation but groups by Level?.Elevation.
        /// </summary>
        [Display(Description = "Level")]
        public double Elevation { get; set; }
        public double NoofFlat { get; set; }
        [Display(Description = "Area for Single Storey\r\n(m²)")]
        public double RoomArea { get; set; }

        private double _accountableGFA;
        /// <summary>
        /// A NaN input is stored as 0, so one NaN cannot turn sums over many areas into NaN.
        /// </summary>
        [Display(Description = "Accountable GFA (m²)")]
        public double AccountableGFA
        {
            get
            { return _accountableGFA; }
            set
            { _accountableGFA = double.IsNaN(value) ? 0 : value; }
        }

        /// <summary>
        /// Single-storey accountable figure, RoomArea minus MiCExemptedArea, e.g. 80 − 8 = 72. The
        /// trailing space in the Description keeps this header distinct from AccountableGFA's, so a
        /// lookup by description reaches this property.
        /// </summary>
        [Display(Description = "Accountable GFA (m²) ")]
        public double AccountableGFAItem4
        {
            get
            { return RoomArea - MiCExemptedArea; }
        }
        /// <summary>
        /// Stored accountable GFA times storey count, e.g. 72 × 3 = 216. Two trailing spaces keep
        /// this header distinct from the previous two.
        /// </summary>
        [Display(Description = "Accountable GFA (m²)  ")]
        public double AccountableGFAItem18
        {
            get
            { return _accountableGFA * NoofStory; }
        }

        private double _exemptedGFAarea;
        [Display(Description = "Exempted GFA area (m²)")]
        public double ExemptedGFAarea
        {
            get
            { return _exemptedGFAarea; }
            // NaN is stored as 0, matching AccountableGFA, so the sums in ExemptArea stay finite.
            set
            { _exemptedGFAarea = double.IsNaN(value) ? 0 : value; }
        }
        /// <summary>
        /// Storey count times single-storey area, e.g. 3 × 80 = 240. This is the same formula as
        /// SubTotalArea under a different header.
        /// </summary>
        [Display(Description = "MiC floor area (m²)")]
        public double Total_MiC
        {
            get
            { return NoofStory * RoomArea; }
        }

        /// <summary>
        /// 10% of Total_MiC only when ValidMiC is exactly "Y". With 240 m² that gives 24; in every
        /// other case it gives 0.
        /// </summary>
        [Display(Description = "Disregarded GFA for MiC (m²)")]
        public double Disregarded_GFA_for_MiC38
        {
            get {
                if(ValidMiC == "Y")
                {
                    return 0.1 * Total_MiC;
                }
                else
                {
                    return 0;
                }
            }
        }

        [Display(Description = "Area(m²)")]
        public double SubTotalArea
        {
            get
            { return NoofStory * RoomArea; }

        }
        [Display(Description = "Typical Levels Range Name")]
        public string TypLvNameRange { get; set; }
        [Display(Description = "Typical Levels Total Height")]
        public double TypLvTotalHghtinM { get; set; }

        /// <summary>
        /// Always 10% of Total_MiC whatever ValidMiC holds, unlike Disregarded_GFA_for_MiC38.
        /// </summary>
        [Display(Description = "10% of the MiC Floor Area\r\n(m²)")]
        public double Total_MiC10PercntageVal
        {
            get
            { return 0.1 * Total_MiC; }
        }

        /// <summary>
        /// Stored rather than computed. It is subtracted in AccountableGFAItem4 and, per storey, in
        /// ExemptArea for every concession except 18.
        /// </summary>
        [Display(Description = "10% of the MiC Floor Area\r\n(m²)  ")]
        public double MiCExemptedArea { get; set; }

        /// <summary>
        /// Only a Name argument is given, so this header text is also the key
        /// SetTheValueBasedOnAttributeName matches.
        /// </summary>
        [Display(Name = "Disregarded GFA\r\n(m²)")]
        public double CarparkDisregardPercent { get; set; }

        [Display(Name = "BUD-GBP-GFA-Carpark_Zone", Description = "Served by Carpark Zone")]
        public string CarparkZone { get; set; }
        public double CarparkRelated100PercentDisregardArea { get; set; }
        public double CarparkRelated50PercentDisregardArea { get; set; }

        /// <summary>
        /// Recomputed on every read by a new Greenery calculator from GreeneryDefinition and
        /// PrimaryZone. Nothing is cached, so a change to either input shows up on the next read.
        /// </summary>
        public double GreeneryPercent
        {
            get {
                var greenery = new Phase2.Model.Calculation.Greenery();
                return greenery.findFeatureFactor(this.GreeneryDefinition, this.PrimaryZone); 
            }

        }

        [Display(Name = "BUD-GBP-Common-Multiplex_ID", Description = "Multiplex ID")]
        public string Multiplex_ID { get; set; }

        private bool _isCombinedACPlatform = false;
        public bool isCombinedACPlatform
        {
            get
            { return _isCombinedACPlatform; }
            set
            { _isCombinedACPlatform = value; }
        }

        private bool _isAreaUnderCombinedACPlatform = false;
        public bool isAreaUnderCombinedACPlatform
        {
            get
            { return _isAreaUnderCombinedACPlatform; }
            set
            { _isAreaUnderCombinedACPlatform = value; }
        }
        [Display(Name = "BUD-GBP-UFA-Use_Classification", Description = "Use_Classification")]
        public string Use_Classification
        { get; set; } = "";

        [Display(Name = "LND-GBP-UFA-Ad_Hoc_Items_Under_Lease", Description = "Misc_Deduction")]
        public string UFA_Ad_HOC { get; set; }

        [Display(Description = "UFS of Unit")]
        public double UFS_UNIT_Item5_12 { get; set; }

        [Display(Name = "LND-GBP-NOFA-Classification", Description = "NOFA Classification")]
        public string NOFAClassification { get; set; }

        [Display(Name = "LND-GBP-OpenSpace-Classification", Description = "OpenSpace Classification")]
        public string OpenSpaceClassification { get; set; }

        [Display(Name = "LND-GBP-GFA-Public_Vehicle_Park", Description = "Public Car Park")]
        public string PublicCarpark { get; set; }

        [Display(Name = "LND-GBP-GFA-Covered_Walkway_Required_Under_Lease", Description = "Covered Walkway")]
        public string SelteVelCoveredWalkway { get; set; }
        [Display(Name = "LND-GBP-GFA-Home_Elderly", Description = "Home Elderly")]
        public string HomeElderly { get; set; }

        [Display(Name = "LND-GBP-GFA-Government_Accommodation", Description = "Government Accommodation")]
        public string GovernmentAccommodation { get; set; }

        [Display(Name = "LND-GBP-GFA-Public_Transport_Terminus", Description = "Public Transport Terminus")]
        public string PublicTransportTerminus { get; set; }

        private int _selteVelQuantity = 1;
        [Display(Name = "LND-GBP-Common-Quantity", Description = "SelteVel Quantity")]
        public int SelteVelQuantity 
        {
            get { return _selteVelQuantity; }
            set 
            {
                // Values of 1 or less, including 0 and negatives, are stored as 1, so together
                // with the field's initial value the quantity is always at least 1.
                if (value > 1)
                {
                    _selteVelQuantity = value;
                }
                else 
                {
                    _selteVelQuantity = 1;    
                }
                
            }
        }

        [Display(Name = "LND-GBP-GFA-Domestic_Ad_Hoc_Items_Under_Lease", Description = "Domestic_GFA_Misc_Deduction")]
        public string Domestic_GFA_Misc_Deduction { get; set; }


        [Display(Name = "LND-GBP-GFA-Non_Domestic_Ad_Hoc_Items_Under_Lease", Description = "NonDomestic_GFA_Misc_Deduction")]
        public string NonDomestic_GFA_Misc_Deduction { get; set; }

        [Display(Name = "LND-GBP-NOFA-Ad_Hoc_Items_Under_Lease", Description = "NOFA_Misc_Deduction")]
        public string NOFA_Misc_Deduction { get; set; }


        [Display(Name = "LND-GBP-Greenery-Ad_Hoc_Items_Under_Lease", Description = "Greenery-Misc_Deduction")]
        public string Greenery_Misc_Deduction { get; set; }

        [Display(Name = "LND-GBP-OpenSpace-Ad_Hoc_Items_Under_Lease", Description = "OpenSpace-Misc_Deduction")]
        public string OpenSpace_Misc_Deduction { get; set; }

        [Display(Name = "LND-GBP-Greenery-Green_Roof", Description = "Greenery Green Roof")]
        public string GreeneryGreenRoof { get; set; }
        [Display(Name = "LND-GBP-SC-Domestic_Ad_Hoc_Items_Under_Lease", Description = "Dom_SC_Misc_Deduction")]
        public string Dom_SC_Misc_Deduction { get; set; }
        [Display(Name = "LND-GBP-SC-Non_Domestic_Ad_Hoc_Items_Under_Lease", Description = "NonDom_SC_Misc_Deduction")]
        public string NonDom_SC_Misc_Deduction { get; set; }
        [Display(Name = "LND-GBP-SC-Curtain_Wall", Description = "Sc_Curtain_Wall")]
        public string Sc_Curtain_Wall {  get; set; }
        [Display(Name = "LND-GBP-SC-Caretaker_Office", Description = "SC_Caretaker_Office")]
        public string SC_Caretaker_Office { get; set; }
        [Display(Name = "LND-GBP-SC-Caretaker_Quarter", Description = "SC_Caretaker_Quarter")]
        public string SC_Caretaker_Quarter { get; set; }
        [Display(Name = "LND-GBP-SC-Owner_Office", Description = "SC_Owner_Office")]
        public string SC_Owner_Office { get; set; }



        #region Sanitary Fitment
        public string Doc_SF_Zone { get; set; }
        [Display(Name = "BUD-GBP-SanFit-SF_Zone", Description = "SF Zone")]
        public string Object_SF_Zone { get; set; } = "";

        /// <summary>
        /// Each read creates a SanFit and looks up the regulation for UFA_Use_1. SF_Regulation
        /// below makes the same call but carries no Display attribute.
        /// </summary>
        [Display(Name = "BUD-GBP-SF-Category", Description = "Sanitary Fitment Category under Cap 123i")]
        public string SF_Category { get {
                Phase2.Model.Calculation.SanFit docfitment = new Phase2.Model.Calculation.SanFit();
                string SFRegulation = docfitment.GetRegulation(this.UFA_Use_1);
                return SFRegulation;
            } }

        public string SF_Regulation
        {
            get
            {
                Phase2.Model.Calculation.SanFit docfitment = new Phase2.Model.Calculation.SanFit();
                string SFRegulation = docfitment.GetRegulation(this.UFA_Use_1);
                return SFRegulation;
            }
        }

        [Display(Name = "BUD-GBP-SanFit-Toilet_Type", Description = "Toilet Type")]
        public string Toilet_Type { get; set; } = "";
        public bool SF_TypicalAndNonTypical { get; set; }

        [Display(Name = "BUD-GBP-SanFit-Overriding_Person_Count", Description = "SanFit-Overriding_Person_Count")]
        public double Overriding_Person_Count { get; set; }
        [Display(Name = "BUD-GBP-SanFit-Overriding_Occupancy_Factor", Description = "SanFit-Overriding_Occupancy_Factor")]
        public double Overriding_Occupancy_Factor { get; set; }
        [Display(Name = "BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio", Description = "SanFit-Overriding_Male_to_Female_Ratio")]
        public string SF_Overriding_Male_to_Female_Ratio { get; set; }

        /// <summary>
        /// These counts carry no Display attribute, so the name- and description-based helpers
        /// never match them; they are only read or written directly.
        /// </summary>
        public int SFZoneCapacity { get; set; }
        public int SFMaleReqWC { get; set; }
        public int SFFemaleReqWC { get; set; }
        public int SFShareReqWC { get; set; }
        public int SFMaleReqBasin { get; set; }
        public int SFFemaleReqBasin { get; set; }
        public int SFShareReqBasin { get; set; }
        public int SFMaleReqUrinal { get; set; }
        public int SFShareReqBath { get; set; }
        public string MaleFemaleRatio { get; set; }
        public bool isExistNoofSeats { get; set; }
        public bool isExistBenchlength { get; set; }
        public ComfortableCheck ComfortableCheck { get; set; }
        #endregion


        public AreaObject()
        {
            // Each instance gets its own list from ParameterNames, so changing one object's
            // SharedParameters leaves the others untouched.
            SharedParameters = ParameterNames();

            if (SelteVelQuantity == 0)
            {
                SelteVelQuantity = 1;
            }
        }
        /// <summary>
        /// Returns i itself when it is one of this object's shared parameter names and null
        /// otherwise. It is a membership test, not a value lookup: this["BUD-GBP-GFA-TBE_Zone"]
        /// returns that same string.
        /// </summary>
        public string this[string i]
        {
            get
            {
                return SharedParameters.FirstOrDefault(pr => pr == i );
            }
        }
        public List<string> SharedParameters { get; set; }
        /// <summary>
        /// Builds a new list on every call, so callers may modify the result freely.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return new List<string>
            {
                "BUD-GBP-Common-Premises_ID",
                "BUD-GBP-Common-Area_ID",
                "BUD-GBP-Common-Premises_Location",
                "BUD-GBP-GFA-Function_of_Area",
                "BUD-GBP-GFA-TBE_Zone",
                "BUD-GBP-GFA-Floor_Plate_Area",
                "BUD-GBP-GFA-GFA_Definition",
                "BUD-GBP-GFA-GFA_Concession_Definition",
                "BUD-GBP-GFA-Trellis_Location",
                "BUD-GBP-GFA-Trellis_Location_Type",
                "BUD-GBP-GFA-Trellis_Garden",
                "BUD-GBP-GFA-Trellis_Roof",
                "BUD-GBP-UFA-UFA_Definition",
                "BUD-GBP-UFA-Use_1",
                "BUD-GBP-GFA-GFA_Concession_2_Definition",
                "BUD-GBP-GFA-Bonus_GFA_Apportionment_Factor",
                "BUD-GBP-Site-Site_Area_Definition",
                "BUD-GBP-Site-Building_Height",
                "BUD-GBP-GFA-Combined_AC_Platform",
                "BUD-GBP-GFA-AHU_Serving_Zone",
                "BUD-GBP-Site-Class_of_Site",
                "BUD-GBP-Site-Mean_Street_Level",
                "BUD-GBP-SC-Site_Coverage_Definition",
                "BUD-GBP-SC-Level",
                "BUD-GBP-SC-Application_of_PNAP_APP-132",
                "BUD-GBP-GFA-Shopping_Arcade_Location",
                "BUD-GBP-Site-Site_Setback",
                "BUD-GBP-Greenery-Greenery_Definition",
                "BUD-GBP-Greenery-Primary_Zone",
                "BUD-GBP-GFA-Carpark_Zone",
                "BUD-GBP-Common-Multiplex_ID",
                "LND-GBP-UFA-Ad_Hoc_Items_Under_Lease",
                "LND-GBP-NOFA-Classification",
                "LND-GBP-OpenSpace-Classification",
                "LND-GBP-GFA-Public_Vehicle_Park",
                "LND-GBP-GFA-Covered_Walkway_Required_Under_Lease",
                "LND-GBP-GFA-Home_Elderly",
                "LND-GBP-GFA-Government_Accommodation",
                "LND-GBP-GFA-Public_Transport_Terminus",
                "LND-GBP-Common-Quantity",
                "LND-GBP-Greenery-Classification",
                "LND-GBP-Greenery-50%_Classification",
                "LND-GBP-Greenery-Green_Roof",
                "LND-GBP-OpenSpace-Ad_Hoc_Items_Under_Lease",
                "LND-GBP-Greenery-Ad_Hoc_Items_Under_Lease",
                "LND-GBP-NOFA-Ad_Hoc_Items_Under_Lease",
                "LND-GBP-GFA-Non_Domestic_Ad_Hoc_Items_Under_Lease",
                "LND-GBP-GFA-Domestic_Ad_Hoc_Items_Under_Lease",
                "LND-GBP-SC-Curtain_Wall",
                "LND-GBP-SC-Caretaker_Office",
                "LND-GBP-SC-Caretaker_Quarter",
                "LND-GBP-SC-Owner_Office",
                "LND-GBP-SC-Domestic_Ad_Hoc_Items_Under_Lease",
                "LND-GBP-SC-Non_Domestic_Ad_Hoc_Items_Under_Lease",
                "BUD-GBP-UFA-Use_Classification",
                "BUD-GBP-SanFit-SF_Zone",
                "BUD-GBP-SanFit-Toilet_Type",
                "BUD-GBP-SanFit-Overriding_Person_Count",
                "BUD-GBP-SanFit-Overriding_Occupancy_Factor",
                "BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio",
                "BUD-GBP-SF-Separate_Fitment",
                "BUD-GBP-SF-Separate_Fitment_with_Urinal",

            };
        }

       /// <summary>
       /// Writes val into every property whose attributes' first named argument equals attrName.
       /// For Display(Name = ..., Description = ...) that is the shared parameter name, e.g.
       /// "BUD-GBP-Common-Premises_ID" selects PremiseID.
       /// </summary>
       public static AreaObject SetTheValueBasedOnAttributeName(AreaObject aobj, object val, string attrName)
        {
            try
            {
                PropertyInfo[] prop = aobj.GetType().GetProperties();
                foreach (var item in prop)
                {
                    // Compares only the first named argument of each attribute, so for properties
                    // with both arguments the Description text is never matched here.
                    IEnumerable<CustomAttributeData> myHeaderDisplayAttributes = item.CustomAttributes.Where(s => s.NamedArguments.FirstOrDefault().TypedValue.Value.ToString() == attrName);
                    if (myHeaderDisplayAttributes.Any())
                    {
                        // The loop keeps going after a match, so every property carrying the same
                        // key receives the value, not just the first.
                        item.SetValue(aobj, val);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a type mismatch in SetValue, ends the loop and is
                // swallowed. Properties assigned before the failure keep their new values, and the
                // object is returned either way.
                var mystring = ex.Message;
            }
            return aobj;
        }

        /// <summary>
        /// Matches each property's last named argument, which is the Description when both are
        /// given, e.g. "Premise ID" returns PremiseID. A matching property holding null yields
        /// null; no match yields an empty string.
        /// </summary>
        public static string GetTheValueOfParameter(AreaObject aobj, string HeaderNames)
        {
            PropertyInfo[] prop = aobj.GetType().GetProperties();
            foreach (var item in prop)
            {
                IEnumerable<CustomAttributeData> myHeaderDisplayAttributes = item.CustomAttributes.Where(s => s.NamedArguments.LastOrDefault().TypedValue.Value.ToString() == HeaderNames);
                if (myHeaderDisplayAttributes.Any())
                {
                    return item.GetValue(aobj)?.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Uses the same last-argument match as GetTheValueOfParameter without reading a value.
        /// "Premise ID" gives true but "BUD-GBP-Common-Premises_ID" gives false, because that
        /// property's last argument is its Description.
        /// </summary>
        public static bool IsTheHeaderNameExist(AreaObject aobj, string HeaderNames)
        {
            PropertyInfo[] prop = aobj.GetType().GetProperties();
            foreach (var item in prop)
            {
                IEnumerable<CustomAttributeData> myHeaderDisplayAttributes = item.CustomAttributes.Where(s => s.NamedArguments.LastOrDefault().TypedValue.Value.ToString() == HeaderNames);
                if (myHeaderDisplayAttributes.Any())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Getting all the column header from the aobj
        /// first it will check whether the names available in the aobj otherwise it will add the same one itself
        /// This will be used for all the tabulation generation as part of the generic class 
        /// </summary>
        /// <param name="PropertyNames"> accepting the list of names</param>
        /// <returns></returns>
        public static List<string> GetTheColumnHeaderNames(List<string> PropertyNames)
        {
            List<string> myHeaderNames = new List<string>();
            foreach (String name in PropertyNames)
            {
                string HeaderNames = "";
                // Looks the property up by its exact C# name, not by a Display string.
                PropertyInfo myColumnDisplayPropertyInfo = new AreaObject().GetType().GetProperty(name);
                if (myColumnDisplayPropertyInfo != null)
                {
                    // Takes the last named argument of the property's first attribute, e.g.
                    // "PremiseID" gives "Premise ID" and "UFA_Use_1" gives "BUD-GBP-UFA-Use_1". A
                    // property with no attributes, such as "Element", adds null to the list.
                    HeaderNames = new AreaObject().GetType().GetProperty(name)?.CustomAttributes
                                 .Select(s => s.NamedArguments?.LastOrDefault().TypedValue.Value.ToString()).FirstOrDefault();
                    // case 1: Add the HeaderNames as the given name
                }
                else
                {
                    // An unknown name is passed through unchanged, so callers can mix property
                    // names with literal header text.
                    HeaderNames = name; // case 2 : is there is no such headerName
                }
                myHeaderNames.Add(HeaderNames);
            }
            return myHeaderNames;
        }

        /// <summary>
        /// Returns the string form of the first named argument of the first attribute on the named
        /// property. That text includes the argument name as well as its value. A property with no
        /// attributes, or an unknown name, gives an empty string.
        /// </summary>
        public static string GetTheValueOfDisplayAttribute(AreaObject aobj, string NameofTheProperty)
        {
            IEnumerable<PropertyInfo> prop = aobj.GetType().GetProperties().Where(s => s.Name == NameofTheProperty);
            foreach (var item in prop)
            {
                IEnumerable<CustomAttributeNamedArgument> myHeaderDisplayAttributes = item.CustomAttributes.Select(s => s.NamedArguments.FirstOrDefault());
                if (myHeaderDisplayAttributes.Any())
                {
                    CustomAttributeNamedArgument mydisplayAttribute = myHeaderDisplayAttributes.FirstOrDefault();
                    string HeaderNames = mydisplayAttribute.ToString();
                    return HeaderNames;
                }
            }
            return "";
        }

        /// <summary>
        /// Lazily yields each level the first time it appears, in input order. Equality is decided
        /// by RevitLvComparer, and nothing runs until the result is enumerated.
        /// </summary>
        public static IEnumerable<Level> GetLevelwAObj(IEnumerable<AreaObject> AObjs)
        {
            RevitLvComparer LvC = new RevitLvComparer();
            var uniqueLevels = new HashSet<Level>(LvC);

            foreach (var item in AObjs)
            {
                if (uniqueLevels.Add(item.Level))
                    yield return item.Level;
            }
        }



        /// <summary>
        /// With ParaExist true, a missing parameter gives null through the null-conditional call.
        /// With ParaExist false, no lookup happens and an empty string is returned.
        /// </summary>
        public static string GetParameterValue(Element Ele, string ParaName,bool ParaExist = true) {

            if (ParaExist)
                return Ele.LookupParameter(ParaName)?.AsString();
            else
                return "";


        }
        /// <summary>
        /// Sums exempted GFA for one concession number across the given areas. Each area's
        /// GFA_Concession_Definition must be non-null because it is split.
        /// </summary>
        public static double ExemptArea (IEnumerable<AreaObject> ExemptAreas, string ConcessionNo ,double ConcessionCapArea = 0)
        {
            // A positive cap makes the method return 0, leaving capped concessions to be totalled
            // elsewhere.
            if (ConcessionCapArea > 0)
            {
                // show remark that capping value exist so SUMM would be handled outside the automation tool.
                return 0;
            }
            if (ExemptAreas == null) return 0;
            if (!ExemptAreas.Any()) return 0;
            int beforeDotLength = 0;
            var mystr = ConcessionNo;
            // Only the part before any dot counts toward the length check, so "5.1" is examined as
            // "5".
            if (ConcessionNo.Contains('.'))
            {
                mystr = ConcessionNo.Split('.')[0];
            }

            beforeDotLength = mystr.Length;
            // Single-digit numbers get a leading zero to match the two-digit prefix of the
            // definitions, e.g. "5" becomes "05" and "5.1" becomes "05.1"; "18" is unchanged.
            if (beforeDotLength == 1) {
                ConcessionNo = "0" + ConcessionNo; 
            }
            // Matches the first space-separated token of the definition exactly, so "05.1 ..."
            // matches ConcessionNo "5.1" but not "5".
            var MyExaObj = ExemptAreas.Where(n => n.GFA_Concession_Definition.Split(' ').FirstOrDefault() == ConcessionNo);
            if (MyExaObj.Any())
            {
                if (ConcessionNo == "18")
                {
                    // Concession 18 sums ExemptedGFAarea as stored, with no MiC deduction and no
                    // storey multiplier.
                    return MyExaObj.Sum(n => n.ExemptedGFAarea);
                }
                else {
                    // Every other concession deducts the MiC area and multiplies by storeys, e.g.
                    // (12 − 2) × 3 = 30 per area.
                    return MyExaObj.Sum(n => (n.ExemptedGFAarea - n.MiCExemptedArea) * n.NoofStory);
                }
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// Counts flats: premises without a multiplex count per storey, while each multiplex counts
        /// once however many levels it spans.
        /// </summary>
        public static double FlatNo (IEnumerable<AreaObject> UFSs)
        {

            var NoOfFlatwO_Multiplex = UFSs.Where(w => !string.IsNullOrEmpty(w.PremiseID) && string.IsNullOrEmpty(w.Multiplex_ID)).OrderBy(o => (o.PremiseLocation, o.Elevation, o.PremiseID));
            // Areas with the same location, level elevation and premise ID form one flat, so
            // several rooms of one flat on a level count once.
            var GNoOfFlatWO_Multiplex = NoOfFlatwO_Multiplex.GroupBy(g => (g.PremiseLocation, g.Level?.Elevation, g.PremiseID));
            // Each group adds the NoofStory of its first member after ordering, e.g. a flat with 3
            // storeys adds 3, not 1 per room.
            double rNo = GNoOfFlatWO_Multiplex.Sum(s=> s.AsEnumerable().FirstOrDefault().NoofStory);

            // Every distinct multiplex ID adds exactly 1. For example, a 3-storey premise plus one
            // two-level multiplex totals 4.
            var NoOfFlatwMultiplex = UFSs.Where(w => !string.IsNullOrEmpty(w.Multiplex_ID)).Select(s=>s.Multiplex_ID).Distinct();
            rNo += NoOfFlatwMultiplex.Count();
            return rNo;

        }


        /// <summary>
        /// Sets each area's display key to the multiplex ID if present, else the premise ID, else
        /// the area's Name, so every area ends up with some key.
        /// </summary>
        static public void MultiplexIDPremiseIDName (IEnumerable<AreaObject> UFSs)
        {
            foreach (var item in UFSs)
            {
                if (!string.IsNullOrEmpty(item.Multiplex_ID))
                {
                    item.MulitplexIDorPremiseIDorName = item.Multiplex_ID;
                }
                else if (!string.IsNullOrEmpty(item.PremiseID))
                {
                    item.MulitplexIDorPremiseIDorName = item.PremiseID;
                }
                else {
                    item.MulitplexIDorPremiseIDorName = item.Name;
                }
            }
        }

        /// <summary>
        /// Same priority as MultiplexIDPremiseIDName but without the Name fallback. An area with
        /// neither ID keeps whatever key it already had.
        /// </summary>
        static public void MultiplexIDPremiseID (IEnumerable<AreaObject> UFSs)
        {
            foreach (var item in UFSs)
            {
                if (!string.IsNullOrEmpty(item.Multiplex_ID))
                {
                    item.MulitplexIDorPremiseIDorName = item.Multiplex_ID;
                }
                else if (!string.IsNullOrEmpty(item.PremiseID))
                {
                    item.MulitplexIDorPremiseIDorName = item.PremiseID;
                }
            }
        }

        /// <summary>
        /// It will find the other balcony or Utiltiy platform , similar as the  selected BalUP
        /// </summary>
        /// <param name="myBalUPs"></param>
        /// <param name="AllBalUPs"></param>
        /// <param name="AllUFSs"></param>
        /// <param name="FindOtherBalUP"></param>
        /// <param name="myRooms"></param>
        /// <param name="myOtherBalUPs"></param>
        /// <returns></returns>
        static public IEnumerable<AreaObject> BalsorUPsSameMultiplex(IEnumerable<AreaObject> myBalUPs, IEnumerable<AreaObject> AllBalUPs, IEnumerable<AreaObject> AllUFSs, bool FindOtherBalUP, ref IEnumerable<AreaObject> myRooms, ref IEnumerable<AreaObject> myOtherBalUPs)
        {
            // Both ref outputs are reset before any early return, so callers never see values left
            // over from an earlier call.
            myOtherBalUPs = new List<AreaObject>();
            myRooms = new List<AreaObject>();
            var mp = new Parameters.Parameters();
            if (myBalUPs == null || !myBalUPs.Any())
            {
                // Null or empty input is returned as it stands, with empty room and paired lists.
                return myBalUPs;
            }

            // Only the first area is used as the reference; its location, premise ID, level name
            // and concession definition drive every filter below.
            var myBalUP = myBalUPs.FirstOrDefault();
            var FirstUFSs = AllUFSs.Where(w=>w.PremiseLocation == myBalUP.PremiseLocation && w.PremiseID == myBalUP.PremiseID && w.Level.Name == myBalUP.Level.Name);
            // Rooms on the same location, premise and level name. Every area compared here must
            // have a non-null Level.
            myRooms = AllUFSs.Where(w => w.PremiseLocation == myBalUP.PremiseLocation && w.PremiseID == myBalUP.PremiseID && w.Level.Name == myBalUP.Level.Name);

            // The paired concession value (balcony to utility platform and back), used to find the
            // counterpart areas.
            var mytocompare = BaltoUP(myBalUP.GFA_Concession_Definition);
            var FirstBalUPs = AllBalUPs.Where(w => w.PremiseLocation == myBalUP.PremiseLocation && w.PremiseID == myBalUP.PremiseID && w.Level.Name == myBalUP.Level.Name);
            if (FindOtherBalUP)
            {
                myOtherBalUPs = FirstBalUPs.Where(w => w.GFA_Concession_Definition == mytocompare);
            }

            // Exactly one distinct multiplex ID among those rooms widens the search to the whole
            // multiplex. None, or several, keeps the single-level result.
            var MultiPlexIDs = FirstUFSs.Where(w => !string.IsNullOrEmpty(w.Multiplex_ID)).Select(s => s.Multiplex_ID).Distinct();
            if (MultiPlexIDs.Count() == 1)
            {
                // Selects rooms on every level carrying that multiplex ID, replacing the
                // single-level room set.
                var UFSAfterMultiplexFilter = AllUFSs.Where(w => w.Multiplex_ID == MultiPlexIDs.FirstOrDefault());
                myRooms = UFSAfterMultiplexFilter;
                // Collects concession areas at each multiplex room's location, premise and level.
                // Rooms sharing a level would repeat the same areas, so grouping by Id keeps one
                // of each.
                IEnumerable<AreaObject> ConcessionAreaAfterMultiplex = UFSAfterMultiplexFilter.SelectMany(s => AllBalUPs.Where(w => w.PremiseLocation == s.PremiseLocation && w.PremiseID == s.PremiseID && w.Level.Name == s.Level.Name)).GroupBy(g => g.Id).Select(sl => sl.AsEnumerable().FirstOrDefault());

                IEnumerable<AreaObject> myConcessionAObjsSame = ConcessionAreaAfterMultiplex.Where(w => w.GFA_Concession_Definition == myBalUP.GFA_Concession_Definition);
                if (FindOtherBalUP)
                {
                    myOtherBalUPs = ConcessionAreaAfterMultiplex.Where(w => w.GFA_Concession_Definition == mytocompare);
                }

                // Returns only areas with the reference's own definition. The counterpart areas
                // leave through myOtherBalUPs, and every result is a deferred query over the
                // inputs.
                return myConcessionAObjsSame;
            }
            else return myBalUPs;
        }


        /// <summary>
        /// Finds the rooms that belong with AObj: those on its location, premise and level, or the
        /// whole multiplex when those rooms carry exactly one multiplex ID.
        /// </summary>
        static public IEnumerable<AreaObject> SameRooms(AreaObject AObj, IEnumerable<AreaObject> AllUFSs)
        {
            List<AreaObject> myAreaObjects = new List<AreaObject>();
            myAreaObjects.Add(AObj);
            List<AreaObject> myAreaObjects1 = new List<AreaObject>();
            // An empty concession list and FindOtherBalUP false mean only the room search matters;
            // its result is read from UFSs.
            Calculation.MultiplexData mydata = BalsorUPsSameMultiplexNew(myAreaObjects, myAreaObjects1, AllUFSs, false);
            return mydata.UFSs;
        }
        /// <summary>
        /// Same search as BalsorUPsSameMultiplex, but it returns the rooms, matching concession
        /// areas and counterpart areas in one MultiplexData instead of through ref parameters.
        /// </summary>
        static public Phase2.Model.Calculation.MultiplexData BalsorUPsSameMultiplexNew(IEnumerable<AreaObject> myBalUPs, IEnumerable<AreaObject> AllBalUPs, IEnumerable<AreaObject> AllUFSs, bool FindOtherBalUP)
        {
            var thedata = new Calculation.MultiplexData();

            IEnumerable<AreaObject> myRooms = new List<AreaObject>();
            IEnumerable<AreaObject> myOtherBalUPs = new List<AreaObject>();
            var mp = new Parameters.Parameters();
            // Only null is returned early, as a MultiplexData with none of its properties set
            // here.
            if (myBalUPs == null)
            {
                return thedata;
            }

            // An empty myBalUPs is not returned early. myBalUP is then null, and the
            // null-conditional comparisons match only areas whose location, premise ID and level
            // name are null themselves.
            var myBalUP = myBalUPs.FirstOrDefault();
            myRooms = AllUFSs.Where(w => w.PremiseLocation == myBalUP?.PremiseLocation && w.PremiseID == myBalUP?.PremiseID && w.Level.Name == myBalUP?.Level.Name);
            // Defaults to the input areas, replaced below only when a single multiplex is found.
            thedata.ConcessionAObjs = myBalUPs;
            thedata.UFSs = myRooms;

            var mytocompare = BaltoUP(myBalUP?.GFA_Concession_Definition);
            var FirstBalUPs = AllBalUPs.Where(w => w.PremiseLocation == myBalUP?.PremiseLocation && w.PremiseID == myBalUP?.PremiseID && w.Level.Name == myBalUP?.Level?.Name);
            if (FindOtherBalUP)
            {
                myOtherBalUPs = FirstBalUPs.Where(w => w.GFA_Concession_Definition == mytocompare);
                thedata.OtherBalUPAObjs = myOtherBalUPs;
            }

            // Exactly one distinct multiplex ID among the rooms switches all three results to the
            // multiplex-wide sets; otherwise the single-level sets stand.
            var MultiPlexIDs = myRooms.Where(w => !string.IsNullOrEmpty(w.Multiplex_ID)).Select(s => s.Multiplex_ID).Distinct();
            if (MultiPlexIDs.Count() == 1)
            {
                var UFSAfterMultiplexFilter = AllUFSs.Where(w => w.Multiplex_ID == MultiPlexIDs.FirstOrDefault());
                myRooms = UFSAfterMultiplexFilter;
                thedata.UFSs = myRooms;
                // Deduplicates by Id for the same reason as in BalsorUPsSameMultiplex: rooms
                // sharing a level would otherwise repeat their concession areas.
                IEnumerable<AreaObject> ConcessionAreaAfterMultiplex = UFSAfterMultiplexFilter.SelectMany(s => AllBalUPs.Where(w => w.PremiseLocation == s.PremiseLocation && w.PremiseID == s.PremiseID && w.Level.Name == s.Level.Name)).GroupBy(g => g.Id).Select(sl => sl.AsEnumerable().FirstOrDefault());
                IEnumerable<AreaObject> myConcessionAObjsSame = ConcessionAreaAfterMultiplex.Where(w => w.GFA_Concession_Definition == myBalUP?.GFA_Concession_Definition);
                thedata.ConcessionAObjs = myConcessionAObjsSame;
                if (FindOtherBalUP)
                {
                    myOtherBalUPs = ConcessionAreaAfterMultiplex.Where(w => w.GFA_Concession_Definition == mytocompare);
                    thedata.OtherBalUPAObjs = myOtherBalUPs;
                }
                return thedata;
            }
            else return thedata;
        }
        /// <summary>
        /// Swaps each balcony concession value with its utility platform counterpart, and each
        /// "under" variant with its own counterpart, both ways. Any other input, including null,
        /// gives an empty string, which then matches only areas whose definition is empty.
        /// </summary>
        static public string BaltoUP(string myValue)
        {
            Phase2.Model.Parameters.Parameters myparam = new Phase2.Model.Parameters.Parameters();
            if (myValue == myparam.BalConcessionValue)
            {
                return myparam.UPConcessionValue;
            }
            else if(myValue == myparam.UnderBalConcessionValue)
            {
                return myparam.UnderUPConcessionValue;
            }
            else if (myValue == myparam.UPConcessionValue)
            {
                return myparam.BalConcessionValue;
            }
            else if (myValue == myparam.UnderUPConcessionValue)
            {
                return myparam.UnderBalConcessionValue;
            }
            else return "";
        }
    }
}
