namespace Phase2.Model.Calculation
{
    /// <summary>
    /// The refuse storage and material recovery chamber (RSMRC) one area type needs, as the RSMRC
    /// tables show it (OrangeTables.RSMRCT1 writes Factor and reqArea per area type, RSMRCT2 sums
    /// reqArea and asks for vehicular access when any type needs it).
    /// Required floor space ("Min. Floor Space ... Required") = "Total UFS" (m²) × "Factor", with
    /// the factors per area type below, and a vehicular access once the required space reaches
    /// VehicularAccessAreaInSqM.
    /// </summary>
    public class Refuse
    {
        public const double DomesticFactor = 0.002;
        public const double NonDomesticFactor = 0.003;
        public const double IndustrialFactor = 0.004;
        public const double VehicularAccessAreaInSqM = 20.0;

        public Refuse() { }

        public Refuse(string areaType, double totalUFS)
        {
            AreaType = areaType;
            TotalUFS = totalUFS;
            switch (areaType)
            {
                case "Domestic": Factor = DomesticFactor; break;
                case "Non-domestic": Factor = NonDomesticFactor; break;
                case "Industrial": Factor = IndustrialFactor; break;
            }
            reqArea = totalUFS * Factor;
            VehicularProvision = reqArea >= VehicularAccessAreaInSqM;
        }

        public string AreaType { get; }
        public double TotalUFS { get; }
        public double Factor { get; }
        public double reqArea { get; }
        public bool VehicularProvision { get; }
    }
}
