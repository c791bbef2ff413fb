namespace Phase2.Model
{
    /// <summary>
    /// GFA exemption of lift shafts per building kind, read by the lift shaft table (OrangeTables.Item18officedatOrangeTable).
    /// Its callers fill one pair of arguments: domestic first and fourth, hotel second and fifth,
    /// office third and sixth (total GFA served, lift shaft GFA, m²).
    /// The rule: a minimum share of the total GFA stays
    /// accountable ("Min. Acountable GFA of Lift Shaft", 2.5% domestic, 3.5% hotel, 5% office), and
    /// the exemption is what the shaft exceeds that by, capped at the "Max. GFA Exemption" share
    /// (3.5% domestic, 2.5% hotel, 3% office); an office building of 10,000 to 12,000 m² GFA is
    /// exempted at most 300 m².
    /// </summary>
    public class LiftShaft
    {
        public LiftShaft(double domGFA, double hotelGFA, double officeGFA, double domLS, double hotelLS, double officeLS)
        {
            DomLiftShaftExemArea = Exempted(domGFA, domLS, 2.5, 3.5);
            HotelLiftShaftExemArea = Exempted(hotelGFA, hotelLS, 3.5, 2.5);
            OfficeLiftShaftExemArea = Exempted(officeGFA, officeLS, 5, 3);
            if (officeGFA >= 10000 && officeGFA <= 12000 && OfficeLiftShaftExemArea > 300) OfficeLiftShaftExemArea = 300;
        }

        public double DomLiftShaftExemArea { get; }
        public double HotelLiftShaftExemArea { get; }
        public double OfficeLiftShaftExemArea { get; }

        private static double Exempted(double gfa, double liftShaft, double minAccountablePercent, double maxExemptionPercent)
        {
            var exempted = liftShaft - gfa * minAccountablePercent / 100;
            if (exempted < 0) return 0;
            var max = gfa * maxExemptionPercent / 100;
            return exempted > max ? max : exempted;
        }
    }
}
