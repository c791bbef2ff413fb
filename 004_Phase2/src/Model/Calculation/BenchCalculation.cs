using System;

namespace Phase2.Model.Calculation
{
    /// <summary>
    /// Head count of bench seating, read by the sanitary fitment calculation (OrangeTables.SFOrangeTableT1) for
    /// uses with bench seating (Parameters.benchClassifcations).
    /// </summary>
    public static class BenchCalculation
    {
        /// <summary>
        /// Seat width per person on a bench, in metres: a bench seats one person per whole 0.45 m
        /// of its length.
        /// </summary>
        public const double SeatWidthPerPersonInM = 0.45;

        /// <summary>People a bench of the given length (metres) seats: whole seats only.</summary>
        public static double CaluateCountofPeople(double benchLengthInM)
        {
            if (benchLengthInM <= 0) return 0;
            // The small tolerance keeps a length such as 0.9 m, stored in feet and converted
            // back, at 2 seats.
            return Math.Floor(benchLengthInM / SeatWidthPerPersonInM + 1e-9);
        }
    }
}
