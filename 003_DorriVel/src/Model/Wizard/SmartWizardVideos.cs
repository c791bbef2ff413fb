/*
 * Collects the wizard's fixed links: named video guide entries, an index page entry, and the GFA
 * concession checklist that ties each item to a video and to practice-note PDF links. Video
 * entries are built once during type initialisation by V. Practice-note links are built by App and
 * Jpn through BdDocumentUrl, which picks the English or Chinese locale segment. The English
 * checklist is built once and cached, while the Chinese one is rebuilt on every request. Static
 * fields initialise in declaration order, so every video field must be declared above the
 * checklist property that reads them.
 */
using System.Collections.Generic;
using System.Linq;

namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// The class holds no instance state; its fields are readonly or const and are set during type
    /// initialisation.
    /// </summary>
    public static class SmartWizardVideos
    {
        /// <summary>
        /// This constant is public so callers can use the index page address directly;
        /// AllGuidesIndex wraps the same value.
        /// </summary>
        public const string BdVideoGuidesPage =
            "https://www.bd.gov.hk/en/resources/online-tools/building-information-modelling/index_videos.html";

        // BD official document portal (locale segment en / tc)
        private const string BdDocRoot = "https://www.bd.gov.hk/doc/";
        /// <summary>
        /// This path starts and ends with a slash, and BdDocRoot ends with one. BdDocumentUrl can
        /// therefore join the parts by plain concatenation, inserting only the locale between them.
        /// </summary>
        private const string BdPracticeNotesPath =
            "/resources/codes-and-references/practice-notes-and-circular-letters/";

        /// <summary>
        /// Each V call adds the "Video: " prefix to the title and turns the id into a watch URL.
        /// Both language checklists share these instances, so video titles stay in English either
        /// way.
        /// </summary>
        public static readonly SmartWizardVideoLink OverviewAreaTool =
            V("Overview of Area Tool", "r8Gq-pVYN5M");
        public static readonly SmartWizardVideoLink SmartInput =
            V("Smart Input", "sR2w9uoIan8");
        public static readonly SmartWizardVideoLink SmartCheck =
            V("Smart Check", "DZPhoMEviqs");
        public static readonly SmartWizardVideoLink SmartImport =
            V("Smart Import", "7EpoORwqhNI");
        public static readonly SmartWizardVideoLink InstallationInitialisation =
            V("Installation and Initialisation", "HIZk6tgltJo");
        public static readonly SmartWizardVideoLink SiteInformation =
            V("Site Information", "EINLc1LqwTI");
        public static readonly SmartWizardVideoLink GrossFloorArea =
            V("Gross Floor Area Calculation", "KJGnicLbfYE");
        public static readonly SmartWizardVideoLink UfaUfs =
            V("Usable Floor Area and Usable Floor Space Calculation", "wSkArbbQ07c");
        public static readonly SmartWizardVideoLink StoreyFlatSchedule =
            V("Storey and Flat Schedule", "rvXYgO3H98g");

        /// <summary>
        /// The Item* fields are the videos for the concession checklist. They must stay above
        /// GfaConcessionChecklist. If they were declared after it, they would still be null when
        /// BuildGfaConcessionChecklist runs, and C would throw on video.Url during type
        /// initialisation.
        /// </summary>
        public static readonly SmartWizardVideoLink Item1Carpark =
            V("Item 1 - Carpark", "JFIo1hWkSSQ");
        public static readonly SmartWizardVideoLink Item21TbeRsmrc =
            V("Item 2.1 - TBE & RSMRC", "0MMF98k0K-4");
        public static readonly SmartWizardVideoLink Item23Ahu =
            V("Item 2.3 - AHU", "rOC8yflg4yI");
        public static readonly SmartWizardVideoLink Item4Hotel =
            V("Item 4 - Hotel", "LYteG8_C61k");
        public static readonly SmartWizardVideoLink Item5_12_28BalconyUpAc =
            V("Item 5, 12 & 28 - Balcony, UP & AC Platform", "bHrzYL--054");
        public static readonly SmartWizardVideoLink Item7_8SkyPodiumGarden =
            V("Item 7 & 8 - Communal Skygarden Podium Garden", "udwE8CvB6Vc");
        public static readonly SmartWizardVideoLink Item15Rrf =
            V("Item 15 - Residential Recreational Facilities", "1BXCc-eeS5Y");
        public static readonly SmartWizardVideoLink Item17Trellis =
            V("Item 17 - Trellis", "QeK6btOH6Is");
        public static readonly SmartWizardVideoLink Item18LiftShaft =
            V("Item 18 - Larger Lift Shaft", "ifkRhxgikhk");
        public static readonly SmartWizardVideoLink Item24VoidArcade =
            V("Item 24 - Void in Shopping Arcade", "qz_g3GXWmi4");
        public static readonly SmartWizardVideoLink Item26VoidDuplex =
            V("Item 26 - Void in Duplex Flat House", "DSPaaqqhab8");
        public static readonly SmartWizardVideoLink Item35_37Dedication =
            V("Item 35 & 37 - Bonus from Dedication Surrender", "KSbQ-pDO0mQ");
        public static readonly SmartWizardVideoLink Item38Mic =
            V("Item 38 - Building adopting Modular Integrated Construction", "OD4DXSJZObE");

        public static readonly SmartWizardVideoLink SiteCoverage =
            V("Site Coverage Calculation", "ganLCwHvD6Y");
        public static readonly SmartWizardVideoLink SiteCoverageGreenery =
            V("Site Coverage of Greenery", "M-793dn1QEA");
        public static readonly SmartWizardVideoLink FlexibleSiteCoverage =
            V("Flexible Site Coverage", "LmNC2PYPq6c");
        public static readonly SmartWizardVideoLink SanitaryFitments =
            V("Sanitary Fitments", "YkB66Aqx_Uw");

        public static readonly SmartWizardVideoLink RoomUseClassification =
            V("Room and Use Classification", "fSsCg9xbrU0");
        public static readonly SmartWizardVideoLink ExitRoute =
            V("Exit Route", "b3i3RkDdMaQ");
        public static readonly SmartWizardVideoLink RequiredStaircase =
            V("Required Staircase and Internal Staircase serving as means of escape",
                "yWhL1EaoFOs");
        public static readonly SmartWizardVideoLink UltimatePlaceOfSafety =
            V("Ultimate Place of Safety", "_q1SrQAzDo0");
        public static readonly SmartWizardVideoLink ExitDoor =
            V("Exit Door", "XAKYlaAOuR0");
        public static readonly SmartWizardVideoLink FireCompartment =
            V("Fire Compartment", "oR97-8DD3uE");
        public static readonly SmartWizardVideoLink FireRatedElements =
            V("Fire-rated Elements", "8GsQ10WgqQ4");
        public static readonly SmartWizardVideoLink EmergencyVehicularAccess =
            V("Emergency Vehicular Access", "aZ40OuhECs0");

        /// <summary>
        /// English checklist; use <see cref="GetGfaConcessionChecklist"/> for UI language.
        /// </summary>
        public static IReadOnlyList<SmartWizardChecklistItemDefinition> GfaConcessionChecklist { get; } =
            BuildGfaConcessionChecklist(SmartWizardLanguage.English);

        /// <summary>
        /// This entry is built directly rather than through V, so its title has no "Video: " prefix
        /// and its URL is the index page. It can sit below the checklist because it reads only a
        /// const.
        /// </summary>
        public static readonly SmartWizardVideoLink AllGuidesIndex = new SmartWizardVideoLink
        {
            Title = "All BD Video Guides (web page)",
            Url = BdVideoGuidesPage
        };

        /// <summary>
        /// TraditionalChinese builds a new list on every call. Any other value returns the single
        /// cached English list, so English callers share one instance while each Chinese caller
        /// gets its own.
        /// </summary>
        public static IReadOnlyList<SmartWizardChecklistItemDefinition> GetGfaConcessionChecklist(SmartWizardLanguage language)
        {
            return language == SmartWizardLanguage.TraditionalChinese
                ? BuildGfaConcessionChecklist(SmartWizardLanguage.TraditionalChinese)
                : GfaConcessionChecklist;
        }

        /// <summary>
        /// Both languages produce thirteen items with the same ids, labels, order and video
        /// objects. Only the notes and the locale segment of the document URLs differ. The thirteen
        /// ids are all distinct.
        /// </summary>
        private static IReadOnlyList<SmartWizardChecklistItemDefinition> BuildGfaConcessionChecklist(
            SmartWizardLanguage language)
        {
            // The tc flag chooses between paired note strings. Items 17 and 26 use one note for
            // both languages.
            var tc = language == SmartWizardLanguage.TraditionalChinese;
            var items = new List<SmartWizardChecklistItemDefinition>();

            // Document links follow the video as params arguments, here App(2) then App(111), and
            // C keeps that order.
            items.Add(C("item1", "Item 1 – Carpark",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Concession_Definition]]；通常需要 [[p:BUD-GBP-GFA-Carpark_Zone]]"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_Definition]]; often need [[p:BUD-GBP-GFA-Carpark_Zone]]",
                Item1Carpark,
                App(2, language),
                App(111, language)));

            items.Add(C("item21", "Item 2.1 – TBE & RSMRC",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Definition]]（不計入）+ [[p:BUD-GBP-GFA-GFA_Concession_Definition]]（02.1）；通常需要 [[p:BUD-GBP-GFA-TBE_Zone]]"
                    : "[[p:BUD-GBP-GFA-GFA_Definition]] (disregarded) + [[p:BUD-GBP-GFA-GFA_Concession_Definition]] (02.1); often [[p:BUD-GBP-GFA-TBE_Zone]]",
                Item21TbeRsmrc,
                App(35, language),
                App(84, language)));

            items.Add(C("item23", "Item 2.3 – AHU",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Concession_Definition]]（02.3 AHU）；需要 [[p:BUD-GBP-GFA-AHU_Serving_Zone]]"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_Definition]] (02.3 AHU); need [[p:BUD-GBP-GFA-AHU_Serving_Zone]]",
                Item23Ahu,
                App(2, language),
                App(42, language)));

            items.Add(C("item4", "Item 4 – Hotel",
                tc
                    ? "Hotel BOH／相關 [[p:BUD-GBP-GFA-Function_of_Area]] 及 [[p:BUD-GBP-GFA-GFA_Definition]]"
                    : "Hotel BOH / related [[p:BUD-GBP-GFA-Function_of_Area]] & [[p:BUD-GBP-GFA-GFA_Definition]]",
                Item4Hotel,
                App(40, language)));

            // This item mixes joint and APP practice notes: Jpn(1) and Jpn(2) come before App(19)
            // and App(42).
            items.Add(C("item5_12_28", "Item 5, 12 & 28 – Balcony, UP & AC Platform",
                tc
                    ? "[[p:BUD-GBP-Common-Premises_ID]] / [[p:BUD-GBP-Common-Premises_Location]]；[[p:BUD-GBP-UFA-UFA_Definition]]；如適用 [[p:BUD-GBP-GFA-Combined_AC_Platform]]"
                    : "[[p:BUD-GBP-Common-Premises_ID]] / [[p:BUD-GBP-Common-Premises_Location]]; [[p:BUD-GBP-UFA-UFA_Definition]]; [[p:BUD-GBP-GFA-Combined_AC_Platform]] when applicable",
                Item5_12_28BalconyUpAc,
                Jpn(1, language),
                Jpn(2, language),
                App(19, language),
                App(42, language)));

            items.Add(C("item7_8", "Item 7 & 8 – Communal Skygarden / Podium Garden",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Concession_Definition]]（07/08 greenery / non-greenery，按適用）"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_Definition]] (07/08 greenery / non-greenery as applicable)",
                Item7_8SkyPodiumGarden,
                Jpn(1, language),
                Jpn(2, language),
                App(122, language)));

            items.Add(C("item15", "Item 15 – Residential Recreational Facilities",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Concession_Definition]]（15 RRF）及相關 rooms / voids"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_Definition]] (15 RRF) and related rooms / voids",
                Item15Rrf,
                App(2, language),
                App(42, language),
                App(104, language)));

            // There is no tc branch here because the note holds only parameter tokens.
            items.Add(C("item17", "Item 17 – Trellis",
                "[[p:BUD-GBP-GFA-Trellis_Location]] / [[p:BUD-GBP-GFA-Trellis_Location_Type]]",
                Item17Trellis,
                App(42, language)));

            items.Add(C("item18", "Item 18 – Larger Lift Shaft",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Concession_Definition]]（18 Domestic / Hotel / Office，按適用）"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_Definition]] (18 Domestic / Hotel / Office as applicable)",
                Item18LiftShaft,
                App(89, language)));

            items.Add(C("item24", "Item 24 – Void in Shopping Arcade",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Concession_Definition]]（24）；如適用 [[p:BUD-GBP-GFA-Shopping_Arcade_Location]]"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_Definition]] (24); [[p:BUD-GBP-GFA-Shopping_Arcade_Location]] when applicable",
                Item24VoidArcade,
                App(2, language)));

            items.Add(C("item26", "Item 26 – Void in Duplex Flat / House",
                "[[p:BUD-GBP-Common-Multiplex_ID]]",
                Item26VoidDuplex,
                App(2, language)));

            items.Add(C("item35_37", "Item 35 & 37 – Bonus from Dedication / Surrender",
                tc
                    ? "[[p:BUD-GBP-GFA-GFA_Concession_2_Definition]]（Dedication / bonus）"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_2_Definition]] (Dedication / bonus)",
                Item35_37Dedication,
                App(108, language)));

            items.Add(C("item38", "Item 38 – MiC",
                tc
                    ? "如適用，[[p:BUD-GBP-GFA-GFA_Concession_2_Definition]]（MiC 10% concession）"
                    : "[[p:BUD-GBP-GFA-GFA_Concession_2_Definition]] (MiC 10% concession) when applicable",
                Item38Mic,
                Jpn(8, language)));

            return items;
        }

        /// <summary>
        /// For example, V("Exit Door", id) gives the Title "Video: Exit Door" and a URL made of the
        /// fixed watch prefix followed by the id. The id is appended without encoding, so it must
        /// already be URL-safe.
        /// </summary>
        private static SmartWizardVideoLink V(string title, string youtubeId)
        {
            return new SmartWizardVideoLink
            {
                Title = "Video: " + title,
                Url = "https://www.youtube.com/watch?v=" + youtubeId
            };
        }

        /// <summary>
        /// The title uses the plain number, while the file name pads it to three digits. App(2)
        /// gives the Title "APP-2" and the path "pnap/APP/APP002.pdf", and App(111) gives "APP-111"
        /// and "APP111.pdf". D3 is only a minimum width, so 1000 would produce four digits.
        /// </summary>
        private static SmartWizardVideoLink App(int number, SmartWizardLanguage language)
        {
            return new SmartWizardVideoLink
            {
                Title = "APP-" + number.ToString(),
                Url = BdDocumentUrl(language, "pnap/APP/APP" + number.ToString("D3") + ".pdf")
            };
        }

        /// <summary>
        /// This follows the same pattern with two-digit padding and no hyphen in the title: Jpn(8)
        /// gives the Title "JPN8" and the path "joint/JPN08.pdf".
        /// </summary>
        private static SmartWizardVideoLink Jpn(int number, SmartWizardLanguage language)
        {
            return new SmartWizardVideoLink
            {
                Title = "JPN" + number.ToString(),
                Url = BdDocumentUrl(language, "joint/JPN" + number.ToString("D2") + ".pdf")
            };
        }

        /// <summary>
        /// Only TraditionalChinese maps to "tc"; every other value maps to "en". An English App(2)
        /// link is therefore BdDocRoot, then "en", then BdPracticeNotesPath, then
        /// "pnap/APP/APP002.pdf".
        /// </summary>
        private static string BdDocumentUrl(SmartWizardLanguage language, string relativeUnderPracticeNotes)
        {
            var locale = language == SmartWizardLanguage.TraditionalChinese ? "tc" : "en";
            return BdDocRoot + locale + BdPracticeNotesPath + relativeUnderPracticeNotes;
        }

        /// <summary>
        /// C copies the video's Url and Title into the item, so video must not be null. A null
        /// params array becomes empty and null entries are dropped. ToList gives each item its own
        /// list, in argument order.
        /// </summary>
        private static SmartWizardChecklistItemDefinition C(
            string id,
            string label,
            string notes,
            SmartWizardVideoLink video,
            params SmartWizardVideoLink[] documentLinks)
        {
            return new SmartWizardChecklistItemDefinition
            {
                Id = id,
                Label = label,
                Notes = notes,
                VideoUrl = video.Url,
                VideoTitle = video.Title,
                DocumentLinks = (documentLinks ?? new SmartWizardVideoLink[0])
                    .Where(d => d != null)
                    .ToList()
            };
        }
    }
}
