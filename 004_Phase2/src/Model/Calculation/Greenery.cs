namespace Phase2.Model.Calculation
{
    /// <summary>
    /// Greenery rules read by AreaObject.GreeneryPercent and the greenery tables (OrangeTables.SCofGreenery).
    /// The factors, by the lists in Parameters: those in Greenery50Values count half, the other
    /// greenery definitions (GreeneryValues) in full, anything else not.
    /// </summary>
    public class Greenery
    {
        private readonly Parameters.Parameters _para = new Parameters.Parameters();

        public Greenery() { }

        public Greenery(double siteArea)
        {
            SiteArea = siteArea;
        }

        public double SiteArea { get; }

        /// <summary>
        /// Minimum greenery coverage of the primary zone, in percent of the site area (the table
        /// compares it with the provided coverage in percent): none below 1,000 m², 10% up to
        /// 20,000 m², 15% above.
        /// </summary>
        public double PrimaryZoneMinPercent => SiteArea < 1000 ? 0 : SiteArea <= 20000 ? 10 : 15;

        /// <summary>The share of an area that counts as greenery: 1, 0.5 or 0.</summary>
        public double findFeatureFactor(string greeneryDefinition, string primaryZone)
        {
            if (string.IsNullOrEmpty(greeneryDefinition)) return 0;
            if (_para.Greenery50Values.Contains(greeneryDefinition)) return 0.5;
            return _para.GreeneryValues.Contains(greeneryDefinition) ? 1.0 : 0;
        }
    }
}
