namespace Phase2.Model.Calculation
{
    /// <summary>
    /// Site figures shown by the GFA raw-data internal tables (SummarizeTables.GFARawDataInternalTable1
    /// and GFARawDataInternalTable2): areas in square metres, levels in mPD, counts of flats and rooms.
    /// </summary>
    public class SiteInfo
    {
        public double SiteAreainSqM { get; set; }
        public double RoofLevelOverHighestUFSinmPD { get; set; }
        public double MeanStreetLevelinmPD { get; set; }
        public string ClassofSite { get; set; }
        /// <summary>"Domestic", "Non-Domestic", or "Domestic, Non-Domestic" for a composite building.</summary>
        public string BldgTypeforRSMRC { get; set; }
        public double NonDomesticUFSOfficeShopinSqM { get; set; }
        public double NonDomesticUFSIndustrialinSqM { get; set; }
        public double NonDomesticUFSOtherinSqM { get; set; }
        public double DomesticUFAinSqM { get; set; }
        public double DomesticUFSKitcheninSqM { get; set; }
        public double TotalNoofFlatReside { get; set; }
        public double TotalNoofRoomHotel { get; set; }
    }
}
