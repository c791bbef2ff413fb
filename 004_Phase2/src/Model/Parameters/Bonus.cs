/*
 * Groups the bonus gross floor area, plot ratio and site coverage figures. Most are split into
 * total, domestic and non-domestic values, next to the exempted-area factors tied to them. Every
 * value starts at zero, so an unset figure reads as zero.
 */
namespace Phase2.Model.Parameters
{
    public class Bonus
    {
        public double BonusGFA { get; set; } = 0;

        public double BonusPlotRatio { get; set; } = 0;
        public double BonusPlotRatioNonDom { get; set; } = 0;
        public double BonusPlotRatioDom { get; set; } = 0;
        public double BonusSiteCoverage { get; set; } = 0;
        /// <summary>
        /// Site coverage has both an amount and a percentage for each split, and nothing here keeps
        /// the two in step.
        /// </summary>
        public double BonusSiteCoverinPercentage { get; set; } = 0;
        public double BonusSiteCoverageNonDom { get; set; } = 0;
        public double BonusSiteCoverinPercentageNonDom { get; set; } = 0;
        public double BonusSiteCoverageDom { get; set; } = 0;
        public double BonusSiteCoverinPercentageDom { get; set; } = 0;
        public double DomExemptedFactorAreaforBonusSiteCoverage { get; set; } = 0;
        public double NonDomExemptedFactorAreaforBonusSiteCoverage { get; set; } = 0;

        public double DomExemptedFactorBonusAreaforBonusGFA { get; set; } = 0;
        public double NonDomExemptedAreaFactorBonusforBonusGFA { get; set; } = 0;
    }
}
