namespace Phase2.Model.Excel
{
    /// <summary>
    /// Header texts the accessible WC and urinal tables (OrangeTables.SFOrangeTableT5/T6) switch
    /// on. They are constants so they can be case labels, and each equals, character for
    /// character, the header SanFitCommand passes in ExcelSheetData.HeaderNames; a header that
    /// differs leaves its column empty.
    /// </summary>
    public static class SheetHeaderObj
    {
        // Accessible WC provision (SFOrangeTableT5). "A" is the required count, "P" the provided.
        public const string SFLevel = "Provided Sanitary Fitment \r\n - Level";
        public const string SFTotalWaterCloset = "Total No. of WC\r\n(Pro'd)";
        public const string SFBarrierFreeA = "No. of accessible WC\r\n(Req'd)";
        public const string SFBarrierFreeP = "No. of accessible WC\r\n(Pro'd)";
        public const string SFNonCompliance = "Non-Comformity check";

        // Accessible urinal provision (SFOrangeTableT6).
        public const string UrinalSFLevel = "Level";
        public const string UrinalSFToiletName = "Toilet Name";
        public const string UrinalSFTotalUrinals = "Total No. of Urinal\r\n(Pro'd)";
        public const string UrinalSFBarrierFreeA = "No. of accessible urinal\r\n(Req'd)";
        public const string UrinalSFBarrierFreeP = "No. of accessible urinal\r\n(Pro'd)";
        public const string UrinalSFNotificationError = "Non-Comformity check";
    }
}
