/*
 * Holds fixed lookup tables of string pairs for the GFA rules, built as field initialisers each
 * time a Rules object is created. Every row is a RulesClass whose two strings act as a key and a
 * value. Only the first table uses them as area category and concession; the others put a
 * concession or a room name in the first slot. The class has no methods, so callers read the lists
 * directly and do their own matching. Matching is by exact text, and keys repeat across rows, so a
 * lookup must gather every matching row rather than stop at the first.
 */
using System.Collections.Generic;

namespace DorriVel.Model.Rules
{
    /// <summary>
    /// The class has only instance fields, with no constructor logic or methods, so a caller
    /// creates a Rules object and reads its public lists. Each new instance builds its own 106
    /// RulesClass rows (80 + 4 + 9 + 13). Changes made through one instance's lists are not seen by
    /// another. readonly stops the fields from being reassigned but leaves the lists open to Add,
    /// Remove and Clear.
    /// </summary>
    internal class Rules
    {
        /// <summary>
        /// Area category to barred concession, 80 rows: eight categories with ten concessions
        /// each, in blocks of ten kept in ascending order of the leading number. The four
        /// non-domestic categories (plain, disregarded from GFA, SelteVel only, BD only) list
        /// identical concession strings, and the four domestic categories list the same ten
        /// numbered headings. Adding a concession to one category therefore normally means adding
        /// it to its three siblings too, or the blocks stop matching. The leading number is not
        /// unique: '05 Balcony' and '05 Covered area underneath Balcony' both start with 05, and
        /// 18, 24 and 26 repeat the same way, so the prefix alone does not tell concessions apart.
        /// </summary>
        public readonly List<RulesClass> GFADefinitionRulesClassList = new List<RulesClass>
        {
            new RulesClass("Non-domestic area", "05 Balcony"),
            new RulesClass("Non-domestic area", "05 Covered area underneath Balcony"),
            new RulesClass("Non-domestic area", "06 Wider common corridor and lift lobby for residential buildings"),
            new RulesClass("Non-domestic area", "12 Covered area underneath Utility platform"),
            new RulesClass("Non-domestic area", "12 Utility platform"),
            new RulesClass("Non-domestic area", "14 Caretakers' Quarters"),
            new RulesClass("Non-domestic area", "18 Larger lift shaft - Domestic"),
            new RulesClass("Non-domestic area", "26 Void in duplex domestic flat"),
            new RulesClass("Non-domestic area", "26 Void in house"),
            new RulesClass("Non-domestic area", "28 A/C platform in/underneath combined Balcony and/or UP"),

            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "05 Balcony"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "05 Covered area underneath Balcony"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "06 Wider common corridor and lift lobby for residential buildings"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "12 Covered area underneath Utility platform"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "12 Utility platform"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "14 Caretakers' Quarters"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "18 Larger lift shaft - Domestic"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "26 Void in duplex domestic flat"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "26 Void in house"),
            new RulesClass("Non-domestic area to be disregarded from GFA calculations", "28 A/C platform in/underneath combined Balcony and/or UP"),

            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "05 Balcony"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "05 Covered area underneath Balcony"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "06 Wider common corridor and lift lobby for residential buildings"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "12 Covered area underneath Utility platform"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "12 Utility platform"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "14 Caretakers' Quarters"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "18 Larger lift shaft - Domestic"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "26 Void in duplex domestic flat"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "26 Void in house"),
            new RulesClass("Non-domestic area to be disregarded from SelteVel GFA calculations only", "28 A/C platform in/underneath combined Balcony and/or UP"),

            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "05 Balcony"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "05 Covered area underneath Balcony"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "06 Wider common corridor and lift lobby for residential buildings"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "12 Covered area underneath Utility platform"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "12 Utility platform"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "14 Caretakers' Quarters"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "18 Larger lift shaft - Domestic"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "26 Void in duplex domestic flat"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "26 Void in house"),
            new RulesClass("Non-domestic area to be disregarded from BD GFA calculations only", "28 A/C platform in/underneath combined Balcony and/or UP"),

            new RulesClass("Domestic area", "03 Area for picking up and setting down persons departing from or arriving at the hotel by vehicle"),
            new RulesClass("Domestic area", "04 Hotel BOH"),
            new RulesClass("Domestic area", "08 Communal podium garden for non-residential buildings (non-greenery area)"),
            new RulesClass("Domestic area", "08 Communal podium garden for non-residential buildings (greenery area)"),
            new RulesClass("Domestic area", "18 Larger lift shaft - Hotel"),
            new RulesClass("Domestic area", "18 Larger lift shaft - Office"),
            new RulesClass("Domestic area", "24 High headroom/void in front of cinema and theatre balcony, banking hall, cockloft for storage within ground storey in single-staircase building, auditorium, sporting hall, school hall and religious institution having operational justifications"),
            new RulesClass("Domestic area", "24 High headroom/void in shopping arcade"),
            new RulesClass("Domestic area", "25 Void over main common entrance (prestige entrance) in non-domestic development"),
            new RulesClass("Domestic area", "32 Public transport terminus (PTT)"),

            new RulesClass("Domestic area to be disregarded from GFA calculations", "03 Area for picking up and setting down persons departing from or arriving at the hotel by vehicle"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "04 Hotel BOH"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "08 Communal podium garden for non-residential buildings (non-greenery area)"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "08 Communal podium garden for non-residential buildings (greenery area)"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "18 Larger lift shaft - Hotel"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "18 Larger lift shaft - Office"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "24 High headroom/void in front of cinema and theatre balcony, banking hall, cockloft for storage within ground storey in single-staircase building, auditorium, sporting hall, school hall and religious institution having operational justifications"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "24 High headroom/void in shopping arcade"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "25 Void over main common entrance (prestige entrance) in non-domestic development"),
            new RulesClass("Domestic area to be disregarded from GFA calculations", "32 Public transport terminus (PTT)"),

            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "03 Area for picking up and setting down persons departing from or arriving at the hotel by vehicle"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "04 Hotel BOH"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "08 Communal podium garden for non-residential buildings (non-greenery area)"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "08 Communal podium garden for non-residential buildings (greenery area)"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "18 Larger lift shaft - Hotel"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "18 Larger lift shaft - Office"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "24 High headroom/void in front of cinema and theatre balcony, banking hall, cockloft for storage within ground storey in single-staircase building, auditorium, sporting hall, school hall and religious institution having operational justifications"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "24 High headroom/void in shopping arcade"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "25 Void over main common entrance (prestige entrance) in non-domestic development"),
            new RulesClass("Domestic area to be disregarded from SelteVel GFA calculations only", "32 Public transport terminus (PTT)"),
            
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "03 Area for picking up and setting down persons departing from or arriving at the hotel by vehicle"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "04 Hotel BOH"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "08 Communal podium garden for non-residential buildings (non-greenery area)"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "08 Communal podium garden for non-residential buildings (greenery area)"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "18 Larger lift shaft - Hotel"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "18 Larger lift shaft - Office"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "24 High headroom/void in front of cinema and theatre balcony, banking hall, cockloft for storage within ground storey in single-staircase building, auditorium, sporting hall, school hall and religious institution having operational justifications"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "24 High headroom/void in shopping arcade"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "25 Void over main common entrance (prestige entrance) in non-domestic development"),
            new RulesClass("Domestic area to be disregarded from BD GFA calculations only", "32 Public transport terminus (PTT)")
        };

        /// <summary>
        /// Four rows pair a numbered concession with the same second value, '38 MiC floor area -
        /// 10% concession', so here GfaType holds a concession, not an area category. The four
        /// first values are distinct. The 28 row reads 'A/C platform in combined Balcony and/or
        /// UP', while GFADefinitionRulesClassList has 'in/underneath combined'. An exact string
        /// comparison between these two lists therefore does not link them. Editing any literal
        /// changes what an exact comparison against it will match.
        /// </summary>
        public readonly List<RulesClass> GFAConcessionDefinitionRulesClassList = new List<RulesClass>
        {
            new RulesClass("09 Acoustic fin", "38 MiC floor area - 10% concession"),
            new RulesClass("13 Noise barrier", "38 MiC floor area - 10% concession"),
            new RulesClass("28 A/C platform in combined Balcony and/or UP", "38 MiC floor area - 10% concession"),
            new RulesClass("29 Other projection not covered by paragrapgh 3(b) and (c) of PNAP APP-19", "38 MiC floor area - 10% concession")
        };

        /// <summary>
        /// Maps a room name (held in GfaType) to its function of area (held in ConcessionType).
        /// Four office rows give 'Hotel BOH (GFA accountable)' and five rows give 'Hotel FOH'. The
        /// room names are distinct, so an exact lookup by name finds at most one row, and an
        /// unlisted name finds none. The BOH value is not the same text as '04 Hotel BOH' in
        /// GFADefinitionRulesClassList, so the two lists cannot be joined on that string.
        /// </summary>
        public readonly List<RulesClass> RoomNameFunctionofAreaRulesClassList = new List<RulesClass>
        {
            new RulesClass("Administration Office", "Hotel BOH (GFA accountable)"),
            new RulesClass("Management Office", "Hotel BOH (GFA accountable)"),
            new RulesClass("Purchasing & Receiving Office", "Hotel BOH (GFA accountable)"),
            new RulesClass("Security Office", "Hotel BOH (GFA accountable)"),
            new RulesClass("Reception Counter", "Hotel FOH"),
            new RulesClass("Shopping Facilities", "Hotel FOH"),
            new RulesClass("Dining Facilities", "Hotel FOH"),
            new RulesClass("Business Centre", "Hotel FOH"),
            new RulesClass("Function Rooms", "Hotel FOH")
        };

        /// <summary>
        /// Pairs a concession with a name beginning 'BUD-GBP-', one name per row, so a concession
        /// that needs several names repeats. '05 Balcony' has three rows and each 17 Trellis
        /// concession has two, giving 13 rows for nine distinct concessions. Rows for one key are
        /// not always adjacent: the Trellis rows alternate Common and Private. Collecting a
        /// concession's names therefore means scanning the whole list, and a search that stops at
        /// the first match returns only one. The 28 concessions here use the 'in combined' wording
        /// of GFAConcessionDefinitionRulesClassList.
        /// </summary>
        public readonly List<RulesClass> GFAConcessionMustContainRulesClassList = new List<RulesClass>
        {
            new RulesClass("01 driveway/carpark ancillary areas that are disregarded on pro rata", "BUD-GBP-GFA-Carpark_Zone"),
            new RulesClass("02.3 AHU room", "BUD-GBP-GFA-AHU_Serving_Zone"),
            new RulesClass("05 Balcony","BUD-GBP-Common-Premises_ID"),
            new RulesClass("05 Balcony","BUD-GBP-Common-Premises_Location"),
            new RulesClass("05 Balcony","BUD-GBP-UFA-UFA_Definition"),
            new RulesClass("17 Trellis - Common", "BUD-GBP-GFA-Trellis_Location"),
            new RulesClass("17 Trellis - Private", "BUD-GBP-GFA-Trellis_Location"),
            new RulesClass("17 Trellis - Common", "BUD-GBP-GFA-Trellis_Location_Type"),
            new RulesClass("17 Trellis - Private", "BUD-GBP-GFA-Trellis_Location_Type"),
            new RulesClass("26 Void in duplex domestic flat", "BUD-GBP-Common-Multiplex_ID"),
            new RulesClass("26 Void in house", "BUD-GBP-Common-Multiplex_ID"),
            new RulesClass("28 A/C platform in combined Balcony and/or UP", "BUD-GBP-GFA-Combined_AC_Platform"),
            new RulesClass("28 Covered area underneath A/C platform in combined Balcony and/or UP", "BUD-GBP-GFA-Combined_AC_Platform")
        };
    }
}
