namespace Phase2.Model.Calculation
{
    /// <summary>
    /// The telecommunications and broadcasting equipment (TBE) room range one use needs, as the TBE
    /// table shows it (OrangeTables.TBE: "Use", "Assessment Factor" = number of flats or UFS,
    /// "Quantity", "Min./Max. Area of TBE Room Required").
    /// The room size grows with the quantity, per use, between a minimum and a maximum per unit of
    /// quantity given below.
    /// </summary>
    public class TBE
    {
        public TBE() { }

        public TBE(string use, double no)
        {
            Use = use;
            Quantity = no;
            if (no <= 0) return;
            switch (use)
            {
                case "Residential Buildings":                                          // per flat
                case "Hotels":                                                         // per room/flat
                    minArea = 0.02 * no;
                    maxArea = 0.04 * no;
                    break;
                case "Office/Commercial, Industrial Buildings and Shopping Arcades":   // per m² of UFS
                    minArea = 0.001 * no;
                    maxArea = 0.002 * no;
                    break;
            }
        }

        public string Use { get; }
        public double Quantity { get; }
        public double minArea { get; }
        public double maxArea { get; }
    }
}
