/*
 * Holds a fixed lookup table that pairs room or feature labels with two strings: a domestic or
 * non-domestic disregarded-area heading (sometimes empty) and a numbered item label. The labels
 * include abbreviations and spelling variants. A field initializer builds the whole table when an
 * AutoFill object is constructed, so no setup call is needed. Entries are grouped by the number
 * that starts the third string. A second region adds more keywords that map into the same numbered
 * items. This file holds no matching logic: the list is exposed as a public field, and the code
 * that reads it decides how labels are compared.
 */
using System.Collections.Generic;

namespace DorriVel.Model.Rules
{
    /// <summary>
    /// The only state is an instance field, so each new AutoFill builds its own full copy of the
    /// list. Because the field is readonly, it cannot be pointed at another list, but Add, Remove
    /// or edits to its contents still work and affect only that one instance.
    /// </summary>
    public class AutoFill
    {
        /// <summary>
        /// Each entry is built from three strings in a fixed order: keyword, area heading, numbered
        /// item. The heading is set on each entry, not derived from the item. For example, the
        /// earlier item 21 keywords "PD" and "P.D." pass an empty heading, while the later "S.E.D."
        /// and "L.P.D." pass the non-domestic heading. Some keywords overlap as substrings ("FS"
        /// and "FSI", "PD" and "PD(E)", "Bal" and "underneath bal"), and some appear in two casings
        /// ("elv" and "ELV"). So if a reader stops at the first match, the order of the list
        /// decides the result.
        /// </summary>
        public readonly List<AutoFillClass> autofillRulesClassList = new List<AutoFillClass>()
        {
            #region "Disregarded Area"
            // 2.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc.
            new AutoFillClass("Lift machine", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("LMR", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("TBE", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("Tele", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("Telephone duct", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("TDL", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("T.B.E.", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("Refuse", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("RSMRC", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("RS&MRC", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("RSMRR", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("RS&MRR", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("R.S. & M.R.R.", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("R.S.M.R.", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("RCP", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),

            // 2.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc.
            new AutoFillClass("FSI", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("FS", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Fire control centre", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("FCC", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Fire service control", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("FSCR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Sprinkler inlet", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("SI", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Meter room", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Transformer", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("TX", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Main switch", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("MSR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Emergency generator", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("EMGR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Fuel tank", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Potable", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Flushing", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("CMC", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Check meter", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("water pump", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("PRM", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("CWPR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("water tank", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("FWTPR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("PFWTPR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("PWTPR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("WTPR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("fresh water", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("water meter", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("WMC", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("W.M.C.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("WMR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Hose Reel", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("H.R.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("HR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Drencher", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("E&M", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Electric room", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Elect. Rm.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("ELR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("elect", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("elv", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("ele. Room", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("sewage treatment", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),

            // 2.3 A/C plant room and AHU room
            new AutoFillClass("A/C plant", "", "02.3 A/C plant room"),
            new AutoFillClass("chiller", "", "02.3 A/C plant room"),
            new AutoFillClass("ACC", "", "02.3 A/C plant room"),
            new AutoFillClass("Fan room", "", "02.3 AHU room"),
            new AutoFillClass("AHU", "", "02.3 AHU room"),
            new AutoFillClass("PAU", "", "02.3 AHU room"),

            // 05 Balcony
            new AutoFillClass("Balcony", "Domestic area to be disregarded from GFA calculations", "05 Balcony"),
            new AutoFillClass("Bal", "Domestic area to be disregarded from GFA calculations", "05 Balcony"),
            new AutoFillClass("BAL", "Domestic area to be disregarded from GFA calculations", "05 Balcony"),
            new AutoFillClass("underneath balcony", "Domestic area to be disregarded from GFA calculations", "05 Covered area underneath Balcony"),
            new AutoFillClass("underneath bal", "Domestic area to be disregarded from GFA calculations", "05 Covered area underneath Balcony"),

            // 06 Wider common corridor and lift lobby for residential buildings
            new AutoFillClass("Wider corridor", "Domestic area to be disregarded from GFA calculations", "06 Wider common corridor and lift lobby for residential buildings"),
            new AutoFillClass("Wider", "Domestic area to be disregarded from GFA calculations", "06 Wider common corridor and lift lobby for residential buildings"),

            // Other
            new AutoFillClass("Acoustic fin", "", "09 Acoustic fin"),
            new AutoFillClass("Wing wall", "", "10 Wing wall, wind catcher and funnel"),
            new AutoFillClass("wind catcher", "", "10 Wing wall, wind catcher and funnel"),
            new AutoFillClass("funnel", "", "10 Wing wall, wind catcher and funnel"),

            // 11 Non-structural prefabricated external wall
            new AutoFillClass("prefabricated external wall", "", "11 Non-structural prefabricated external wall"),
            new AutoFillClass("Prefab. Ext. wall", "", "11 Non-structural prefabricated external wall"),

            // 12 Utility platform
            new AutoFillClass("Utility platform", "Domestic area to be disregarded from GFA calculations", "12 Utility platform"),
            new AutoFillClass("UP", "Domestic area to be disregarded from GFA calculations", "12 Utility platform"),
            new AutoFillClass("underneath utility platform", "Domestic area to be disregarded from GFA calculations", "12 Covered area underneath Utility platform"),
            new AutoFillClass("underneath UP", "Domestic area to be disregarded from GFA calculations", "12 Covered area underneath Utility platform"),

            new AutoFillClass("Noise barrier", "", "13 Noise barrier"),

            // 14 Caretakers' Quarters
            new AutoFillClass("Caretakers' Quarters", "Domestic area to be disregarded from GFA calculations", "14 Caretakers' Quarters"),
            new AutoFillClass("Caretaker's Quarter", "Domestic area to be disregarded from GFA calculations", "14 Caretakers' Quarters"),
            new AutoFillClass("Caretaker's Quarters", "Domestic area to be disregarded from GFA calculations", "14 Caretakers' Quarters"),
            new AutoFillClass("CTQ", "Domestic area to be disregarded from GFA calculations", "14 Caretakers' Quarters"),
            new AutoFillClass("Owners' Corporation Office", "Non-domestic area to be disregarded from GFA calculations", "14 Owners' Corporation Office"),
            new AutoFillClass("Owner's Corporation Office", "Non-domestic area to be disregarded from GFA calculations", "14 Owners' Corporation Office"),
            new AutoFillClass("OCO", "Non-domestic area to be disregarded from GFA calculations", "14 Owners' Corporation Office"),
            new AutoFillClass("O.C.O.", "Non-domestic area to be disregarded from GFA calculations", "14 Owners' Corporation Office"),

            // 15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities
            new AutoFillClass("RRF", "", "15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities"),
            new AutoFillClass("residential recreational", "", "15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities"),

            // 16 Covered landscaped and play area
            new AutoFillClass("Covered landscape", "Domestic area to be disregarded from GFA calculations", "16 Covered landscaped and play area"),

            // 19 Chimney shaft
            new AutoFillClass("Chimney", "", "19 Chimney shaft"),

            // 20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room
            new AutoFillClass("boiler", "", "20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room"),
            new AutoFillClass("SMATV", "", "20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room"),

            // 21 Pipe duct, air duct for mandatory feature or essential plant room
            new AutoFillClass("PD(E)", "", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("PD", "", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("P.D.", "", "21 Pipe duct, air duct for mandatory feature or essential plant room"),

            // 22 Pipe duct, air duct for non-mandatory or non-essential plant room
            new AutoFillClass("PD(NE)", "", "22 Pipe duct, air duct for non-mandatory or non-essential plant room"),
            new AutoFillClass("A/C duct", "", "22 Pipe duct, air duct for non-mandatory or non-essential plant room"),
            new AutoFillClass("AC duct", "", "22 Pipe duct, air duct for non-mandatory or non-essential plant room"),

            // 23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels
            new AutoFillClass("rainwater", "Non-domestic area to be disregarded from GFA calculations", "23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels"),
            new AutoFillClass("recycling", "Non-domestic area to be disregarded from GFA calculations", "23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels"),
            new AutoFillClass("RRCR", "Non-domestic area to be disregarded from GFA calculations", "23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels"),
            new AutoFillClass("battery room", "Non-domestic area to be disregarded from GFA calculations", "23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels"),

            // 27 Sunshade and reflector
            new AutoFillClass("Sunshade", "", "27 Sunshade and reflector"),
            new AutoFillClass("reflector", "", "27 Sunshade and reflector"),

            // 28 A/C platform in/underneath combined Balcony and/or UP
            new AutoFillClass("A/C platform ", "Domestic area to be disregarded from GFA calculations", "28 A/C platform in/underneath combined Balcony and/or UP"),
            new AutoFillClass("A/C Platform ", "Domestic area to be disregarded from GFA calculations", "28 A/C platform in/underneath combined Balcony and/or UP"),
            new AutoFillClass("AC platform", "Domestic area to be disregarded from GFA calculations", "28 A/C platform in/underneath combined Balcony and/or UP"),
            new AutoFillClass("AC Platform", "Domestic area to be disregarded from GFA calculations", "28 A/C platform in/underneath combined Balcony and/or UP"),
            new AutoFillClass("ACPF", "Domestic area to be disregarded from GFA calculations", "28 A/C platform in/underneath combined Balcony and/or UP"),

            // 30 Refuge floor including refuge floor cum sky garden
            new AutoFillClass("Refuge", "", "30 Refuge floor including refuge floor cum sky garden"),
            #endregion
            #region "New"
            new AutoFillClass("F.S.P.D.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Fire service duct", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("Electric meter", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("EMC", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("E.M.C.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("E.M.R.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("U.P.", "Domestic area to be disregarded from GFA calculations", "12 Utility platform"),
            new AutoFillClass("recreational facilities", "", "15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities"),
            new AutoFillClass("Covered landscape and play area", "Domestic area to be disregarded from GFA calculations", "16 Covered landscaped and play area"),
            new AutoFillClass("Covered play area", "Domestic area to be disregarded from GFA calculations", "16 Covered landscaped and play area"),
            new AutoFillClass("Headend equipment", "", "20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room"),
            new AutoFillClass("booster pump room", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("FS pump room", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("fire services pump room", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("covered landscaped", "Domestic area to be disregarded from GFA calculations", "16 Covered landscaped and play area"),
            new AutoFillClass("cover landscape", "Domestic area to be disregarded from GFA calculations", "16 Covered landscaped and play area"),
            new AutoFillClass("residents' recreational", "", "15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities"),
            new AutoFillClass("EV charging", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("EV charger", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("EMR", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("ELECTIC METER RM", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("ELV", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("EXTRA-LOW VOLTAGE SYSTEM (ELECTRIC)", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("FTNS", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("TELECOMMUNICATIONS EQUIREMENTS", "Non-domestic area to be disregarded from GFA calculations", "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc."),
            new AutoFillClass("S.W.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("SWITCH ROOM", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("L.P.F.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("LOBBY PRESSURIZATION FAN ROOM", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("S.P.F.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("STAIRCASE PRESSURIZATION FAN ROOM", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("A.R.F.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("AIR RELEASE FAN ROOM", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("S.E.F.", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("SMOKE EXTRACTION FAN ROOM", "Non-domestic area to be disregarded from GFA calculations", "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc."),
            new AutoFillClass("S.E.D.", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("SMOKE EXTRACTION DUCT", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("S.M.D.", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("SMOKE EXTRACTION MAKE-UP DUCT", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("S.P.D. ", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("STAIRCASE PRESSURIZATION AIR DUCT", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("S.V.D. ", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("STAIRCASE PRESSURIZATION ACCOUMMADION AIR RELIEF VENT DUCT", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("AIR RELEASE DUCT", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("A.R.D.", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("L.P.D.", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room"),
            new AutoFillClass("LOBBY PRESSURIZATION DUCT", "Non-domestic area to be disregarded from GFA calculations", "21 Pipe duct, air duct for mandatory feature or essential plant room")

            #endregion



        };
    }
}
