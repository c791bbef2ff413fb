/*
 * Holds building category labels as get-only string properties. Each value has the form code,
 * underscore, description, such as "2_Dormitories" with code "2". The codes run from 1a to 8 in
 * the order of the group comments. The properties are instance members, so an object must be
 * created to read them, and every instance yields the same texts.
 */
namespace Phase2.Model.Parameters
{
    /// <summary>
    /// No property has a setter, so the labels cannot change at run time; the code is the text
    /// before the first underscore, e.g. "4b" for the Café label.
    /// </summary>
    public class BuildingCategoryParameters
    {
        //Category 1
        public string SingleFamilyHouseUpToThreeStoreysHigh { get; } = "1a_Single family house up to three storeys high";

        /// <summary>
        /// This label and the next share the code 1b, so only the description tells them apart.
        /// </summary>
        public string FlatsWithCorridorOrBalconyAccessHavingFiveOrMoreFlatsOnEachFloorServedByEachStaircase { get; } = "1b_Flats with corridor or balcony access having five or more flats on each floor served by each staircase";

        public string FlatsNotCoveredByTheAbove { get; } = "1b_Flats not covered by the above";

        /// <summary>
        /// 1c closes category 1; category 2 codes carry no letter, as in "2_Boarding houses".
        /// </summary>
        public string TenementHouses { get; } = "1c_Tenement houses";

        //Category 2
        public string BoardingHouses { get; } = "2_Boarding houses";

        public string HostelsHotelsMotelsGuesthouses { get; } = "2_Hostels, hotels, motels, Guesthouses";

        public string Dormitories { get; } = "2_Dormitories";

        /// <summary>
        /// Several groups have an Others label whose text differs only in its code, e.g. "2_Others"
        /// against "3a_Others". The property names therefore end in the category to stay unique.
        /// </summary>
        public string OthersCategory2 { get; } = "2_Others";

        //Category 3
        public string DayCareCentresNurseriesChildCareCentres { get; } = "3a_Day care centres, nurseries, child care centres";

        public string HospitalsAreasOtherThanThePatientCareAreas { get; } = "3a_Hospitals (areas other than the patient care areas)";

        public string PatientCareAreas { get; } = "3a_Patient care areas";

        public string OthersCategory3a { get; } = "3a_Others";

        /// <summary>
        /// 3b has a single label and no Others entry.
        /// </summary>
        public string DetentionAndCorrectionalCentres { get; } = "3b_Detention and Correctional Centres";

        //Category 4
        public string OfficesOfficeStaffRooms { get; } = "4a_Offices/ Office staff rooms";

        public string OfficesBoardRoomsConferenceRoomsFunctionRooms { get; } = "4a_Offices Board rooms, conference rooms, function rooms";

        public string OthersCategory4a { get; } = "4a_Others";

        /// <summary>
        /// This label and the next differ only in the floor range at the end: Basement to 2/F here,
        /// 3rd floor and above next.
        /// </summary>
        public string RetailShopsDepartmentStoresIncludingArcadeAndCommonAreasBasementGF1F2F { get; } = "4b_Retail shops / Department Stores (including arcade and common areas) Basement, G/F, 1/F & 2/F";

        public string RetailShopsDepartmentStoresIncludingArcadeAndCommonAreas3rdFloorAbove { get; } = "4b_Retail shops / Department Stores (including arcade and common areas) 3rd floor & above";

        public string MarketsSupermarketsShowroomsJewelleryAndGoldsmithShopsPawnShopsAndMoneyChangers { get; } = "4b_Markets, supermarkets, showrooms, jewellery and goldsmith shops, pawn shops and money changers";

        /// <summary>
        /// Both the value and the property name contain é, a non-ASCII character.
        /// </summary>
        public string CaféRestaurantsDiningAreasLoungesBarsAndPubs { get; } = "4b_Café, restaurants, dining areas, lounges, bars and pubs";

        public string BankingHallsBettingHallsPlacesWithPublicInformationOrServiceCountersPublicAreas { get; } = "4b_Banking halls/ Betting halls/ Places with public information or service counters (public areas)";

        public string OthersCategory4b { get; } = "4b_Others";

        //Category 5
        public string ArtGalleries { get; } = "5a_Art galleries";

        public string ExhibitionAreasMuseums { get; } = "5a_Exhibition areas, museums";

        public string CinemasTheatresSeatingAreas { get; } = "5a_Cinemas/ Theatres (Seating areas)";

        public string CinemasTheatresFoyerAreas { get; } = "5a_Cinemas/ Theatres (Foyer areas)";

        public string DanceFloors { get; } = "5a_Dance floors";

        /// <summary>
        /// Three 5a sports labels follow, differing only in the bracketed seating kind: standing or
        /// removable, fixed, bench.
        /// </summary>
        public string SportsStadiaIndoorSportsFacilitiesStandingOrRemovableSeating { get; } = "5a_Sports Stadia/ Indoor sports facilities (standing or removable seating)";

        public string SportsStadiaIndoorSportsFacilitiesFixedSeating { get; } = "5a_Sports Stadia/ Indoor sports facilities (fixed seating)";

        public string SportsStadiaIndoorSportsFacilitiesBenchSeating { get; } = "5a_Sports Stadia/ Indoor sports facilities (bench seating)";

        public string IndoorSportsFacilitiesSportsActivityAreas { get; } = "5a_Indoor sports facilities Sports / activity areas";

        public string OthersCategory5a { get; } = "5a_Others";

        public string Libraries { get; } = "5b_Libraries";

        public string ReadingRoomsStudyRooms { get; } = "5b_Reading rooms, study rooms";

        public string ClassroomsNotCoveredByEducationOrdinanceLectureRooms { get; } = "5b_Classrooms not covered by the Education Ordinance, lecture rooms";

        public string OthersCategory5b { get; } = "5b_Others";

        /// <summary>
        /// 5c has one label and no Others entry.
        /// </summary>
        public string TransportFacilitiesLikePassengerTerminalsRailwayStations { get; } = "5c_Transport facilities like passenger terminals, railway stations";

        /// <summary>
        /// The 5d hall labels split on removable versus fixed seating, with viewing galleries
        /// joined to the removable one by a slash.
        /// </summary>
        public string PublicHallsAssemblyHallsConferenceHallsRemovableSeatingViewingGalleries { get; } = "5d_Public halls, assembly halls, conference halls (removable seating)/ Viewing galleries";

        public string PublicHallsAssemblyHallsConferenceHallsFixedSeating { get; } = "5d_Public halls, assembly halls, conference halls (fixed seating)";

        public string GymnasiaSwimmingPool { get; } = "5d_Gymnasia/ Swimming Pool";

        public string Columbaria { get; } = "5d_Columbaria";

        public string ReligiousInstitutions { get; } = "5d_Religious institutions";

        public string FuneralParlours { get; } = "5d_Funeral parlours";

        public string OthersCategory5d { get; } = "5d_Others";

        //Category 6
        public string CommercialLaundriesLaboratories { get; } = "6a_Commercial Laundries/ Laboratories";

        public string FactoriesWorkshops { get; } = "6a_Factories / Workshops";

        public string CommercialKitchens { get; } = "6a_Commercial Kitchens";

        public string OthersCategory6a { get; } = "6a_Others";

        /// <summary>
        /// 6b and 6c each hold one label.
        /// </summary>
        public string Warehouses { get; } = "6b_Warehouses";

        /// <summary>
        /// This is the last category 6 label; categories 7 and 8 follow with one label each and no
        /// letter in the code.
        /// </summary>
        public string StorageManufacturingOfHazardousDangerousGoodsPremises { get; } = "6c_Storage, manufacturing of hazardous/ dangerous goods premises";

        //Category 7
        public string Carparks { get; } = "7_Carparks";

        //Category 8
        public string PlantRoomsSwitchRoomsTransformerRoomsEtc { get; } = "8_Plant rooms, switch rooms, transformer rooms, etc.";
    }
}
