using System.Collections.Generic;

namespace DorriVel.Model.Parameters
{
    /// <summary>
    /// Phase2's parameter values under the names the Smart tools use. Everything else (the
    /// concession lists, the GFA definition lists, BalConcessionValue) is Phase2's own.
    /// </summary>
    public class Parameters : Phase2.Model.Parameters.Parameters
    {
        /// <summary>
        /// Values of BUD-GBP-GFA-GFA_Concession_2_Definition, which the wizard and the glossary
        /// describe as "Dedication / MiC": Phase2's MiC, dedication and bonus labels.
        /// </summary>
        public readonly List<string> Concessions2WithCap;

        /// <summary>
        /// Function-of-area values a row of the rules workbook may name: Phase2's FunctionOfArea
        /// list (the hotel functions).
        /// </summary>
        public readonly List<string> CheckCaseFunctionofArea;

        public readonly string AHUConcessionValue;
        public readonly string HotelBOHConcessionValue;

        public Parameters()
        {
            Concessions2WithCap = new List<string> { MiCvalue, Dedicationvalue, BonusGFvalue, BonusOthervalue };
            CheckCaseFunctionofArea = FunctionOfArea;
            AHUConcessionValue = Concession023AHURoomValue;
            HotelBOHConcessionValue = HotelBoHValue;
        }
    }
}
