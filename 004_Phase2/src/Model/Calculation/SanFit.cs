/*
 * Works out sanitary fitment counts for a room from its classification text and head count. A
 * classification is looked up in RegulationMap to get a regulation code, and SF_GID turns that
 * code into a numeric group id. SanFitMale splits the head count into a male share as text,
 * SanFitFemale takes the rest, and the per-fitment methods turn each share into counts of WCs,
 * basins, urinals and baths. For some groups the basin, urinal and bath methods reuse the WC count
 * passed in, so SanFitMaleWC and SanFitFemaleWC must run first. The only state is two private
 * lookup tables that no method changes.
 */
using System;
using System.Collections.Generic;

namespace Phase2.Model.Calculation {
    /// <summary>
    /// Fitment counts are keyed by the group id from SF_GID. Head counts arrive as strings and go
    /// through int.Parse, which throws on non-numeric text; group 2 needs no head count, so the
    /// "-" that SanFitMale and SanFitFemale give for it is not parsed. A group a method doesn't
    /// list gets 0 unless noted.
    /// </summary>
    public class SanFit {

        /* Commentary
         * Male Formulas: Boys <= Girls
         * Female Formulas: Girls >= boys
         * 
         * PNAP 252 6.6 Provision of basic sanitary fitments may be calculated on the basis of sex ratio of 1:1 unless otherwise specified. 
         * PNAP 252 7.4 Provision of basic sanitary fitments are calculated on the basis of sex ratio of 1:1 unless otherwise specified. 
         * PNAP 252 8.4 Provision of basic sanitary fitments are calculated on the basis of sex ratio of 1:1 unless otherwise specified.
         * PNAP 252 9.4 Provision of basic sanitary fitments are calculated on the basis of sex ratio of 1:1 unless otherwise specified.
         * PNAP 252 11.3 Provision of basic sanitary fitments are calculated on the basis of sex ratio of 1:1 unless otherwise specified.
         * 
         * If the occupancy content does not match any entries, then 0 will return.
         * */

        // Regulation Map
        private readonly Dictionary<string, string> RegulationMap = new Dictionary<string, string>
        {
            {"1a_Single family house", "4"},
            {"1b_Flats (five or more flats per staircase)", "4"},
            {"1b_Flats", "4"},
            {"1c_Tenement houses", "4"},
            {"2_Boarding houses", "4"},
            {"2_Hostels or hotels", "4"},
            {"2_Dormitories", "4"},
            {"4a_Offices", "5"},
            {"4a_Offices (board rooms, conference rooms, function rooms)", "5"},
            {"4b_Shopping arcade/department store below 3rd floor", "7A"},
            {"4b_Shops (not within arcade) below 3rd floor", "5"},
            {"4b_Shopping arcade/department store at 3rd floor or above", "7A"},
            {"4b_Shops (not within arcade) at 3rd floor or above", "5"},
            {"4b_Markets or supermarkets in acrade/department store below 3rd floor", "7A"},
            {"4b_Markets or supermarkets in acrade/department store at 3rd floor or above", "7A"},
            {"4b_Markets or supermarkets (not within arcade)", "5"},
            {"4b_Restaurants", "8"},
            {"4b_Public Area of banking halls or betting halls in arcade/department store below 3rd floor", "7A"},
            {"4b_Public Area of banking halls or betting halls in arcade/department store at 3rd floor or above", "7A"},
            {"4b_Public Area of banking halls or betting halls (not within arcade)", "5"},
            {"5a_Art galleries", "6"},
            {"5a_Exhibition areas", "6"},
            {"5a_Cinemas (Seating areas)", "7"},
            {"5a_Dance floors", "6"},
            {"5a_Sports facilities (standing or removable seating)", "6A"},
            {"5a_Sports facilities (fixed seating/ bench seating)", "6A"},
            {"5d_Public halls (removable seating)", "6"},
            {"5d_Public halls (fixed seating)", "6"},
            {"5d_Gymnasia in arcade", "7A"},
            {"5d_Gymnasia not within arcade", "5"},
            {"5d_Gymnasia in residential recreational facilities or sport complex", "5"},
            {"5d_Swimming pool", "Swimming"},
            {"5d_Columbaria", "PNAP APP-154"},
            {"5d_Religious institutions", "7B"},
            {"5d_Funeral parlours", "7C"},
            {"5d_Miscellaneous function rooms in residential recreational facilities", "5"},
            {"6a_Commercial Laundries or Laboratories", "5"},
            {"6a_Factories or Workshops", "5"},
            {"6a_Commercial Kitchens (Restaurant more than 300 persons)", "5"},
            {"6a_Industrial workplaces (Others)", "5"},
            {"6b_Warehouses", "5"},
            {"6c_Storage", "5"},
        };

        // Occupancy Factor Dictionary
        // To establish MOU for Documentation ONLY.
        private readonly Dictionary<string, double> dataDictionary = new Dictionary<string, double>
        {
            {"1a_Single family house", 9.0},
            {"1b_Flats (five or more flats per staircase)",9.0},
            {"1b_Flats", 9.0},
            {"1c_Tenement houses",3.0},
            {"2_Boarding houses",3.0},
            {"2_Hostels or hotels",9.0},
            {"2_Dormitories",3.0},
            {"4a_Offices",9.0},
            {"4a_Offices (board rooms, conference rooms, function rooms)",9.0},
            {"4b_Shopping arcade/department store below 3rd floor", 3.0},
            {"4b_Shops (not within arcade) below 3rd floor", 15.0},
            {"4b_Shopping arcade/department store at 3rd floor or above",4.5},
            {"4b_Shops (not within arcade) at 3rd floor or above",15.0},
            {"4b_Markets or supermarkets in acrade/department store below 3rd floor",3.0},
            {"4b_Markets or supermarkets in acrade/department store at 3rd floor or above",4.5},
            {"4b_Markets or supermarkets (not within arcade)",15.0},
            {"4b_Restaurants",1.5},
            {"4b_Public Area of banking halls or betting halls in arcade/department store below 3rd floor",3.0},
            {"4b_Public Area of banking halls or betting halls in arcade/department store at 3rd floor or above",4.5},
            {"4b_Public Area of banking halls or betting halls (not within arcade)",15.0},
            {"5a_Art galleries",2.0},
            {"5a_Exhibition areas",2.0},
            {"5a_Cinemas (Seating areas)",-2.0},
            {"5a_Dance floors",0.75},
            {"5a_Sports facilities (standing or removable seating)",0.5},
            {"5a_Sports facilities (fixed seating/ bench seating)",-2.0},
            {"5a_PPE (actual counting/determined by BA)",-1.0},
            {"5b_Educational establishments (actual counting/determined by BA)",-1.0},
            {"5b_Kindergarten (actual counting)",-1.0},
            {"5d_Public halls (removable seating)",0.5},
            {"5d_Public halls (fixed seating)",-2.0},
            {"5d_Gymnasia in arcade",3.0},
            {"5d_Gymnasia not within arcade",15.0},
            {"5d_Gymnasia in residential recreational facilities or sport complex",15.0},
            {"5d_Swimming pool",3.0},
            {"5d_Columbaria",2.0},
            {"5d_Religious institutions",0.5},
            {"5d_Funeral parlours",0.5},
            {"5d_Miscellaneous function rooms in residential recreational facilities",15.0},
            {"6a_Commercial Laundries or Laboratories",4.5},
            {"6a_Factories or Workshops",4.5},
            {"6a_Commercial Kitchens (Restaurant more than 300 persons)",4.5},
            {"6b_Warehouses",30.0},
            {"6c_Storage",30.0},
        };

        /// <summary>
        /// Returns the total head count as text for groups 2 and 13, and for group 7 with fewer
        /// than 25 people, and returns "N/A" for all others; SanFitMaleOrFemaleString gives the
        /// reverse. Example: group 7 with 20 people gives "20", and with 30 gives "N/A".
        /// </summary>
        public string SanFitShareString(int SF_GID, int SF_CapacitySum) {
            // Establish MOU for the Shared Toilets in their MFBS Calculation
            if (SF_GID == 2 || SF_GID == 13 || (SF_GID == 7 && SF_CapacitySum < 25)) {
                return Convert.ToString(SF_CapacitySum);
            } else {
                return "N/A";
            }
        }

        /// <summary>
        /// A failed TryParse leaves SF_CapacityInt at 0, so for group 7 any non-numeric text counts
        /// as under 25 and gives "N/A". Otherwise the input string comes back unchanged, e.g. group
        /// 8 with "17" returns "17".
        /// </summary>
        public string SanFitMaleOrFemaleString(int SF_GID, string SF_CapacitySum) {
            _ = int.TryParse(SF_CapacitySum, out int SF_CapacityInt);
            // Establish MOU for the Shared Toilets in their MFBS Calculation
            if (SF_GID == 2 || SF_GID == 13 || (SF_GID == 7 && SF_CapacityInt < 25)) {
                return "N/A";
            } else {
                return SF_CapacitySum;
            }
        }

        /// <summary>
        /// Integer counterpart of SanFitMale's male share. The six ratio groups get 2 × capacity /
        /// 5 in whole numbers, which equals capacity / 2.5 rounded down, and every other group gets
        /// capacity / 2 rounded down. Example: capacity 101 in group 9 gives 202 / 5 = 40.
        /// </summary>
        public int SanFitMaleInt(int SF_GID, int SF_CapacitySum) {
            switch (SF_GID) {
                case 1:
                case 6:
                case 9:
                case 14:
                case 15:
                return Math.DivRem(SF_CapacitySum * 2, 5, out _);
                case 7:
                    // Internal is "Single Sex"
                    if (SF_CapacitySum < 25) {
                        // Below 25 people in group 7 the whole capacity counts as male, which
                        // matches the cases where SanFitShareString reports one shared total.
                        return SF_CapacitySum;
                    }
                    return Math.DivRem(SF_CapacitySum * 2, 5, out _);
                case 2:
                case 13:
                    // Not support "Single Sex"
                    return SF_CapacitySum / 2;
                default:
                    // Default like 2, 13 will divide 2 
                    return SF_CapacitySum / 2;
            }
        }

        /// <summary>
        /// Maps a regulation code from GetRegulation to the group id that all the count methods
        /// switch on. Unlisted codes give 0, including "-" for an unknown classification and
        /// "Swimming". For group 0 the WC, urinal and bath methods and SanFitFemaleBasin return 0,
        /// and SanFitMaleBasin returns the WC count passed in.
        /// </summary>
        public int SF_GID(string Regulation, int Capacity = 500) {
            switch (Regulation) {
                case "2": return 2;
                case "3": return 3;
                case "4": return 4;
                // Capacity chooses the group for code "5": 10 or fewer people gives 13, which gets
                // one male WC and one male basin, and more people gives 8. A call that omits
                // Capacity uses the default of 500, so it gets 8.
                case "5": return (Capacity <= 10) ? 13 : 8;
                case "6": return 6;
                case "6A": return 16;
                case "7": return 1;
                case "7A": return 9;
                case "7B": return 14;
                case "7C": return 15;
                // Columbaria share group 15 with code "7C".
                case "PNAP APP-154": return 15;
                case "8": return 7;
                default: return 0;
            }
        }

        /// <summary>
        /// Returns "-" when classification is null or not a key. Some classifications that
        /// GetOccupancyFactor knows, such as the 5a_PPE and 5b entries, are not keys here, so they
        /// get "-" and then group 0 from SF_GID.
        /// </summary>
        public string GetRegulation(string classification) {
            return classification != null && RegulationMap.ContainsKey(classification) ? RegulationMap[classification] : "-";
        }

        /// <summary>
        /// Returns 0.0 for null or unknown text. Some listed factors are negative (-2.0 or -1.0)
        /// and come back as they stand, so the result can be zero, negative or positive.
        /// "6a_Industrial workplaces (Others)" has a regulation code but no factor, so it gets 0.0.
        /// </summary>
        public double GetOccupancyFactor(string classification) {
            return classification != null && dataDictionary.ContainsKey(classification) ? dataDictionary[classification] : 0.0;
        }

        /// <summary>
        /// Returns 0 when there are no WCs, 1 for 1 to 20, and 2 above 20, so 21 gives 2. A
        /// negative input is neither 0 nor above 20, so it also gives 1.
        /// </summary>
        public int BFAWC(int NonDomWC) {
            if (NonDomWC == 0) {
                return 0;
            }
            return NonDomWC > 20 ? 2 : 1;
        }

        /// <summary>
        /// The result is at most one: 2 or more urinals give 1, and 0 or exactly 1 gives 0.
        /// </summary>
        public int BFAUrinal(int NonDomUrinal) {
            return NonDomUrinal > 1 ? 1 : 0;
        }

        /// <summary>
        /// Label for the split that SanFitMale uses. The six groups that take the 2.5 divisor show
        /// "1:1.5", group 2 shows "-" because its counts are not split, and all others show "1:1".
        /// </summary>
        public string SanFitMFRatio(int SF_GID, int TotalCapacity = 500) {
            if (SF_GID == 1 || SF_GID == 6 || SF_GID == 9 || SF_GID == 14 || SF_GID == 15 || SF_GID == 7) {
                return "1:1.5";
            } else if (SF_GID == 2) {
                return "-";
            }
            return "1:1";
        }

        /// <summary>
        /// Returns the male share as text so that group 2 can carry "-". The value feeds
        /// SanFitFemale and the male count methods, which turn it back into a number with
        /// int.Parse.
        /// </summary>
        public string SanFitMale(int SF_GID, int SF_CapacitySum) {
            try {
                string SanFit_M;
                switch (SF_GID) {
                    // Set 1.5 ratio: Boys <= Girls
                    case 1:
                    case 6:
                    case 9:
                    case 14:
                    case 15:
                    case 7:
                        // Negating, casting and negating again leaves capacity / 2.5 cut toward
                        // zero, so the male share rounds down and the remainder goes to females.
                        // Example: 101 gives 40.4, then -40.4, then -40, then 40.
                        SanFit_M = (-((int)-(SF_CapacitySum / 2.5))).ToString();
                        break;
                    case 2:
                        SanFit_M = "-";
                        break;
                    // The rest categories have 1:1 ratio: Boys = Girls
                    default:
                        // Same pattern with 2.0: 7 people gives 3.5, cut to 3, which leaves 4 for
                        // females.
                        SanFit_M = (-((int)-(SF_CapacitySum / 2.0))).ToString();
                        break;
                }
                return SanFit_M;
            } catch (OverflowException) {
                return "Error";
            }
        }

        /// <summary>
        /// Returns the female share as text: the capacity less the male share parsed from m. It
        /// must be called after SanFitMale and given that method's result for the same group and
        /// capacity.
        /// </summary>
        public string SanFitFemale(int SF_GID, int SF_CapacitySum, string m) {
            string SanFit_F = string.Empty;
            // Due to the previous SanFit_M calculated because of %1.5, need to calculate the opposite to cancel out
            int M = SF_GID == 2 ? 0 : int.Parse(m);
            switch (SF_GID) {
                case 2:
                    SanFit_F = "-";
                    break;
                default:
                    // Females get any odd person left over by the rounded-down male share, so with
                    // m from SanFitMale the two shares add up to the capacity. Example: 101 in
                    // group 1 gives 101 − 40 = 61.
                    SanFit_F = (SF_CapacitySum - M).ToString();
                    break;
            }
            return SanFit_F;
        }


        /// <summary>
        /// Returns the male WC count by group from the parsed male share; group 2 ignores m and
        /// uses the whole capacity. Each banded formula adds to a base count at the band's edge and
        /// rounds up with Math.Ceiling. Dividing by a double such as 500.0 keeps the fraction so
        /// that the rounding up works.
        /// </summary>
        public int SanFitMaleWC(int SF_GID, int SF_CapacitySum, string m) {
            int M = SF_GID == 2 ? 0 : int.Parse(m);
            int WC_Count = 0;
            switch (SF_GID) {
                case 1:
                    // Up to 200 gives 1, 201–500 gives 2, and 501–1000 gives 3. The over-1000 test
                    // has to come before the over-500 test, which would also catch it. Example:
                    // 1200 gives 3 + 200 / 500 = 3.4, rounded up to 4.
                    if (M <= 200) {
                        WC_Count = 1;
                    } else if (M > 1000) {
                        WC_Count = (int)Math.Ceiling(3 + (M - 1000) / 500.0);
                    } else if (M > 500) {
                        WC_Count = 3;
                    } else {
                        WC_Count = 2;
                    }
                    break;
                case 2:
                    // Group 2 counts everyone because its share is not split: 8 or fewer gives 1,
                    // and 21 gives 1 + 13 / 12 = 2.08, rounded up to 3.
                    if (SF_CapacitySum <= 8) {
                        WC_Count = 1;
                    } else {
                        WC_Count = (int)Math.Ceiling(1 + (SF_CapacitySum - 8) / 12.0);
                    }
                    break;
                case 3:
                    // One WC for up to 8, then one more for each started 12: 9 gives 1.08, so 2,
                    // and 20 gives exactly 2.
                    if (M <= 8) {
                        WC_Count = 1;
                    } else {
                        WC_Count = (int)Math.Ceiling(1 + (M - 8) / 12.0);
                    }
                    break;
                case 4:
                    if (M <= 8) {
                        WC_Count = 1;
                    } else {
                        WC_Count = (int)Math.Ceiling(1 + (M - 8) / 12.0);
                    }
                    break;
                case 5:
                case 8:
                    // Up to 10 gives 1. From 11 to 100 there is one per started 25, so 11–25 still
                    // give 1 and 60 gives 3. Above 100 each started 50 adds one to 4, e.g. 130
                    // gives 4.6, so 5.
                    if (M <= 10) {
                        WC_Count = 1;
                    } else if (M > 100) {
                        WC_Count = (int)Math.Ceiling(4 + (M - 100) / 50.0);
                    } else {
                        WC_Count = (int)Math.Ceiling(M / 25.0);
                    }
                    break;
                case 6:
                    // Up to 400 there is one per started 100, and 0 gives 0. Above that the count
                    // is 4 plus one per started 250, e.g. 450 gives 4.2, so 5.
                    if (M > 400) {
                        WC_Count = (int)Math.Ceiling(4 + (M - 400) / 250.0);
                    } else {
                        WC_Count = (int)Math.Ceiling(M / 100.0);
                    }
                    break;
                case 7:
                    // Fixed steps: 0–80 give 1, 81–200 give 2, 201–300 give 3, 301–400 give 4 and
                    // 401–650 give 5. Example: 700 falls in the last branch as 5.2, so 6.
                    if (M <= 40) {
                        WC_Count = 1;
                    } else if (M <= 80) {
                        WC_Count = 1; // UPWARD
                    } else if (M <= 150) {
                        WC_Count = 2;
                    } else if (M <= 200) {
                        WC_Count = 2; // UPWARD
                    } else if (M <= 300) {
                        WC_Count = 3;
                    } else if (M <= 400) {
                        WC_Count = 4;
                    } else if (M <= 650) {
                        WC_Count = 5; // UPWARD
                    } else {
                        WC_Count = (int)Math.Ceiling(5 + (M - 650) / 250.0); // +1 WC for every 250 extra users
                    }
                    break;
                case 9:
                    // The two formulas meet at 500, where both give 4. Example: 620 gives 4 + 120
                    // / 250 = 4.48, so 5.
                    if (M <= 500) {
                        WC_Count = (int)Math.Ceiling(M / 125.0);
                    } else {
                        WC_Count = (int)Math.Ceiling(4 + (M - 500) / 250.0);
                    }
                    break;
                case 10:
                    WC_Count = (int)Math.Ceiling(M / 30.0);
                    break;
                case 11:
                    WC_Count = (int)Math.Ceiling(M / 20.0);
                    break;
                case 12:
                    WC_Count = (int)Math.Ceiling(M / 15.0);
                    break;
                case 13:
                    // Group 13 gets one WC whatever the male share is.
                    WC_Count = 1;
                    break;
                case 14:
                    WC_Count = (int)Math.Ceiling(M / 100.0);
                    break;
                case 15:
                    WC_Count = (int)Math.Ceiling(M / 150.0);
                    break;
                case 16:
                    WC_Count = (int)Math.Ceiling(M / 100.0);
                    break;
            }
            // Groups not listed, such as 0 for an unknown regulation, keep the starting value of
            // 0.
            return WC_Count;
        }

        /// <summary>
        /// Returns the female WC count, parsed from the text that SanFitFemale returns. Group 2
        /// gets 0 here, while SanFitMaleWC counts its whole capacity.
        /// </summary>
        public int SanFitFemaleWC(int SF_GID, int SF_CapacitySum, string f) {
            int F = SF_GID == 2 ? 0 : int.Parse(f);
            int WC_Count = 0;
            switch (SF_GID) {
                case 1:
                    // Group 1 has four bands. Up to 120 there is one per started 40 (120 gives 3);
                    // 121–250 add one per started 65 to 3 (250 gives 5); 251–420 add one per
                    // started 85 to 5 (420 gives 7). Above 420 each started 100 adds one to 7. The
                    // else branch holds 251–420 because the over-420 test comes first.
                    if (F <= 120) {
                        WC_Count = (int)Math.Ceiling(F / 40.0);
                    } else if (F <= 250) {
                        WC_Count = (int)Math.Ceiling(3 + (F - 120) / 65.0);
                    } else if (F > 420) {
                        WC_Count = (int)Math.Ceiling(7 + (F - 420) / 100.0);
                    } else {
                        WC_Count = (int)Math.Ceiling(5 + (F - 250) / 85.0);
                    }
                    break;
                case 2:
                    WC_Count = 0;
                    break;
                case 3:
                case 4:
                    if (F <= 8) {
                        WC_Count = 1;
                    } else {
                        WC_Count = (int)Math.Ceiling(1 + (F - 8) / 12.0);
                    }
                    break;
                case 5:
                case 8:
                case 13:
                    // Up to 10 gives 1 and 11–25 give 2. Above 25 each started 25 adds one to 2,
                    // e.g. 60 gives 2 + 35 / 25 = 3.4, so 4.
                    if (F <= 10) {
                        WC_Count = 1;
                    } else if (F > 25) {
                        WC_Count = (int)Math.Ceiling(2 + (F - 25) / 25.0);
                    } else {
                        WC_Count = 2;
                    }
                    break;
                case 6:
                    if (F > 250) {
                        WC_Count = (int)Math.Ceiling(10 + (F - 250) / 40.0);
                    } else {
                        // Doubling after rounding keeps the count even: 120 gives ceil(2.4) = 3,
                        // times 2 = 6. At 250 this gives 10, where the upper formula starts.
                        WC_Count = (int)(2 * Math.Ceiling(F / 50.0));
                    }
                    break;
                case 7:
                    // 0–60 give 1, 61–120 give 2, 121–180 give 3 and 181–200 give 4. Above 200 the
                    // last branch applies, e.g. 250 gives 4.5, so 5.
                    if (F <= 60) {
                        WC_Count = 1;
                    } else if (F <= 120) {
                        WC_Count = 2;
                    } else if (F <= 180) {
                        WC_Count = 3;
                    } else if (F <= 200) {
                        WC_Count = 4;
                    } else {
                        WC_Count = (int)Math.Ceiling(4 + (F - 200) / 100.0);// +1 WC for every 100 extra users
                    }
                    break;
                case 9:
                    // Up to 50 there is one per started 25, and 51–125 get a flat 3. From 126 to
                    // 1800 there is one per started 80 on top of 3, and above 1800 one per started
                    // 90 on top of 24. At 1800 the middle formula gives 23.94, rounded up to 24,
                    // so the bands join.
                    if (F <= 50) {
                        WC_Count = (int)Math.Ceiling(F / 25.0);
                    } else if (F <= 125) {
                        WC_Count = 3;
                    } else if (F > 1800) {
                        WC_Count = (int)Math.Ceiling(24 + (F - 1800) / 90.0);
                    } else {
                        WC_Count = (int)Math.Ceiling(3 + (F - 125) / 80.0);
                    }
                    break;
                case 10:
                case 11:
                    WC_Count = (int)Math.Ceiling(F / 20.0);
                    break;
                case 12:
                    WC_Count = (int)Math.Ceiling(F / 15.0);
                    break;
                case 14:
                    WC_Count = (int)Math.Ceiling(F / 50.0);
                    break;
                case 15:
                    WC_Count = (int)Math.Ceiling(F / 75.0);
                    break;
                case 16:
                    WC_Count = (int)Math.Ceiling(F / 50.0);
                    break;
            }
            return WC_Count;
        }

        /// <summary>
        /// Returns the male basin count. Groups 2 and 3, and any group not listed, copy WC_M, so it
        /// should be the result of SanFitMaleWC for the same group; for group 2 that result came
        /// from the whole capacity.
        /// </summary>
        public int SanFitMaleBasin(int SF_GID, string m, int WC_M) {
            int M = SF_GID == 2 ? 0 : int.Parse(m);
            int Basin_Count = 0;
            switch (SF_GID) {
                case 1:
                    Basin_Count = (int)Math.Ceiling(M / 100.0);
                    break;
                case 2:
                case 3:
                    Basin_Count = WC_M;
                    break;
                case 4:
                    if (M <= 8) {
                        Basin_Count = 1;
                    } else {
                        Basin_Count = (int)Math.Ceiling(1 + (M - 8) / 12.0);
                    }
                    break;
                case 5:
                case 8:
                    // Unlike the WC rule, there is no floor of 1 here: 0 men give 0 basins and 20
                    // give 1. Above 100, 130 gives 4.6, so 5.
                    if (M > 100) {
                        Basin_Count = (int)Math.Ceiling(4 + (M - 100) / 50.0);
                    } else {
                        Basin_Count = (int)Math.Ceiling(M / 25.0);
                    }
                    break;
                case 6:
                    Basin_Count = (int)Math.Ceiling(M / 100.0);
                    break;
                case 7:
                    // 0–80 give 1, 81–120 give 2 and 121–150 give 3. Above 150 each started 100
                    // adds one, e.g. 200 gives 3.5, so 4.
                    if (M <= 80) {
                        Basin_Count = 1;
                    } else if (M <= 120) {
                        Basin_Count = 2; // UPWARD
                    } else if (M <= 150) {
                        Basin_Count = 3;
                    } else {
                        Basin_Count = (int)Math.Ceiling(3 + (M - 150) / 100.0);// +1 basin for every 100 extra users
                    }
                    break;
                case 9:
                    if (M <= 500) {
                        Basin_Count = (int)Math.Ceiling(M / 125.0);
                    } else {
                        Basin_Count = (int)Math.Ceiling(4 + (M - 500) / 250.0);
                    }
                    break;
                case 13:
                    Basin_Count = 1;
                    break;
                case 14:
                    Basin_Count = (int)Math.Ceiling(M / 100.0);
                    break;
                case 15:
                    Basin_Count = (int)Math.Ceiling(M / 300.0);
                    break;
                case 16:
                    Basin_Count = (int)Math.Ceiling(M / 100.0);
                    break;
                default:
                    Basin_Count = WC_M;
                    break;
            }
            return Basin_Count;
        }

        /// <summary>
        /// Returns the female basin count. Groups 3, 4, 10, 11 and 12 copy WC_F, so SanFitFemaleWC
        /// must run first. Group 2 and any unlisted group give 0, whereas the male method's default
        /// copies the WC count.
        /// </summary>
        public int SanFitFemaleBasin(int SF_GID, int SF_CapacitySum, string f, int WC_F) {
            int F = SF_GID == 2 ? 0 : int.Parse(f);
            int Basin_Count = 0;
            switch (SF_GID) {
                case 1:
                    Basin_Count = (int)Math.Ceiling(F / 100.0);
                    break;
                case 2:
                    Basin_Count = 0;
                    break;
                case 3:
                case 4:
                case 10:
                case 11:
                case 12:
                    Basin_Count = WC_F;
                    break;
                case 5:
                case 8:
                case 13:
                    if (F > 100) {
                        Basin_Count = (int)Math.Ceiling(4 + (F - 100) / 50.0);
                    } else {
                        Basin_Count = (int)Math.Ceiling(F / 25.0);
                    }
                    break;
                case 6:
                    Basin_Count = (int)Math.Ceiling(F / 100.0);
                    break;
                case 7:
                    // 0–120 give 1, 121–180 give 2, and 181–250 jump to 4. Above 250 each started
                    // 100 adds one, e.g. 300 gives 4.5, so 5.
                    if (F <= 120) {
                        Basin_Count = 1;
                    } else if (F <= 180) {
                        Basin_Count = 2; // UPWARD
                    } else if (F <= 250) {
                        Basin_Count = 4;
                    } else {
                        Basin_Count = (int)Math.Ceiling(4 + (F - 250) / 100.0);// +1 basin for every 100 extra users
                    }
                    break;
                case 9:
                    if (F <= 500) {
                        Basin_Count = (int)Math.Ceiling(F / 125.0);
                    } else {
                        Basin_Count = (int)Math.Ceiling(4 + (F - 500) / 250.0);
                    }
                    break;
                case 14:
                    Basin_Count = (int)Math.Ceiling(F / 100.0);
                    break;
                case 15:
                    Basin_Count = (int)Math.Ceiling(F / 300.0);
                    break;
                case 16:
                    Basin_Count = (int)Math.Ceiling(F / 100.0);
                    break;
            }
            return Basin_Count;
        }

        /// <summary>
        /// Returns the male urinal count; only group 4 reuses WC_M. Groups 2, 3, 11 and 13 and any
        /// unlisted group give 0.
        /// </summary>
        public int SanFitMaleUrinal(int SF_GID, string m, int WC_M) {
            int M = SF_GID == 2 ? 0 : int.Parse(m);
            int Urinal_Count = 0;
            switch (SF_GID) {
                case 1:
                    Urinal_Count = (int)Math.Ceiling(M / 100.0);
                    break;
                case 2:
                case 3:
                case 11:
                case 13:
                    Urinal_Count = 0;
                    break;
                case 4:
                    Urinal_Count = WC_M;
                    break;
                case 5:
                case 8:
                    // Ten or fewer men need no urinal. 11–50 give 1 and 51–100 give 2. Above 100
                    // each started 50 adds one to 2, e.g. 130 gives 2.6, so 3.
                    if (M > 10) {
                        if (M <= 50) {
                            Urinal_Count = 1;
                        } else if (M > 100) {
                            Urinal_Count = (int)Math.Ceiling(2 + (M - 100) / 50.0);
                        } else {
                            Urinal_Count = 2;
                        }
                    } else {
                        Urinal_Count = 0;
                    }
                    break;
                case 6:
                    Urinal_Count = (int)Math.Ceiling(M / 50.0);
                    break;
                case 7:
                    // Counts step from 1 to 4 up to 200 men. After that each band adds one per
                    // started 50 to a base of 4, 6 or 8, and above 650 the base is 13. Example:
                    // 250 gives 4 + 50 / 50 = 5, and 700 gives 13 + 1 = 14.
                    if (M <= 40) {
                        Urinal_Count = 1;
                    } else if (M <= 80) {
                        Urinal_Count = 2; // UPWARD
                    } else if (M <= 150) {
                        Urinal_Count = 3;
                    } else if (M <= 200) {
                        Urinal_Count = 4;
                    } else if (M <= 300) {
                        Urinal_Count = (int)Math.Ceiling(4 + (M - 200) / 50.0);
                    } else if (M <= 400) {
                        Urinal_Count = (int)Math.Ceiling(6 + (M - 300) / 50.0);
                    } else if (M <= 650) {
                        Urinal_Count = (int)Math.Ceiling(8 + (M - 400) / 50.0);// UPWARD
                    } else {
                        Urinal_Count = (int)Math.Ceiling(13 + (M - 650) / 50.0);
                    }
                    break;
                case 9:
                    Urinal_Count = (int)Math.Ceiling(M / 250.0);
                    break;
                case 10:
                    // Dividing by 30 and then doubling is the same as one per started 15: 31 men
                    // give 2.07, so 3.
                    Urinal_Count = (int)Math.Ceiling(M / 30.0 * 2);
                    break;
                case 12:
                    Urinal_Count = (int)Math.Ceiling(M / 15.0);
                    break;
                case 14:
                    Urinal_Count = (int)Math.Ceiling(M / 100.0);
                    break;
                case 15:
                    Urinal_Count = (int)Math.Ceiling(M / 150.0);
                    break;
                case 16:
                    Urinal_Count = (int)Math.Ceiling(M / 100.0);
                    break;
            }
            return Urinal_Count;
        }

        /// <summary>
        /// Only groups 2, 3 and 4 get baths. Groups 2 and 3 copy WC_M, and group 4 uses its own
        /// formula (1 up to 8, then one more per started 12), which gives the same numbers as its
        /// WC formula.
        /// </summary>
        public int SanFitMaleBath(int SF_GID, string m, int WC_M) {
            int M = SF_GID == 2 ? 0 : int.Parse(m);
            int Bath_Count = 0;
            switch (SF_GID) {
                case 2:
                case 3:
                    Bath_Count = WC_M;
                    break;
                case 4:
                    if (M <= 8) {
                        Bath_Count = 1;
                    } else {
                        Bath_Count = (int)Math.Ceiling(1 + (M - 8) / 12.0);
                    }
                    break;
                default:
                    // Default will return zero for no Bath Facilities
                    Bath_Count = 0;
                    break;
            }
            return Bath_Count;
        }

        /// <summary>
        /// This method takes no head count. Groups 3 and 4 copy WC_F from SanFitFemaleWC, and all
        /// others, group 2 included, give 0.
        /// </summary>
        public int SanFitFemaleBath(int SF_GID, int WC_F) {
            int Bath_Count = 0;

            switch (SF_GID) {
                case 2:
                    Bath_Count = 0;
                    break;
                case 3:
                case 4:
                    Bath_Count = WC_F;
                    break;
                default:
                    // Default will return zero for no Bath Facilities
                    Bath_Count = 0;
                    break;
            }
            return Bath_Count;
        }
    }
}
