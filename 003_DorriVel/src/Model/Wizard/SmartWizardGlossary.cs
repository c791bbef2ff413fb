/*
 * Produces the rows of a bilingual glossary for every parameter definition whose name starts with
 * "BUD-GBP-", taking the definitions from ExportCommandInitialize.GetAllParameterDefinitions.
 * Build chooses the English or Traditional Chinese detail table once. It then turns each
 * definition into a SmartWizardGlossaryEntry, asking GetUsedIn for its tool group, GetVariableType
 * for a type label and GetOptions for its allowed values, and joining its categories into one
 * line. Detail text comes from two static dictionaries keyed by exact parameter name, with a
 * placeholder when no entry exists. Nothing is cached or changed, so each call rebuilds and
 * re-sorts the full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DorriVel.Core.Commands;

namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// Stateless: the only shared data are the two read-only detail tables, which are initialized
    /// once before the type is first used, so Build can be called from anywhere and in any order.
    /// </summary>
    public static class SmartWizardGlossary
    {
        /// <summary>
        /// Returns a new list on every call, sorted by the localized UsedIn label and then by
        /// parameter name. UsedIn is already translated when the sort runs, so group order depends
        /// on the language. In English "Area Tool" sorts before "Common"; in Chinese the groups are
        /// compared as "共用" against Latin labels. Both use the default culture-sensitive string
        /// comparer.
        /// </summary>
        public static IReadOnlyList<SmartWizardGlossaryEntry> Build(SmartWizardLanguage language)
        {
            // Any language value other than TraditionalChinese, not only English, selects the
            // English table. The same two-way choice is made again below for the placeholder text
            // and inside GetUsedIn.
            var details = language == SmartWizardLanguage.TraditionalChinese
                ? TraditionalChineseDetails
                : EnglishDetails;

            // The prefix test is ordinal and case-sensitive, so a name with different casing, such
            // as "bud-gbp-X", is left out entirely. AppliesTo removes every "OST_" from each
            // category's string form and turns underscores into spaces: "OST_Rooms" becomes
            // "Rooms", and several categories are joined with ", ". A definition with no
            // categories gets an empty string. A name missing from the chosen detail table gets
            // the placeholder sentence in that same language. The English table is never consulted
            // as a fallback for Chinese.
            return ExportCommandInitialize.GetAllParameterDefinitions()
                .Where(definition => definition.Name.StartsWith("BUD-GBP-", StringComparison.Ordinal))
                .Select(definition => new SmartWizardGlossaryEntry
                {
                    Name = definition.Name,
                    UsedIn = GetUsedIn(definition.Name, language),
                    VariableType = GetVariableType(definition.Type),
                    AppliesTo = string.Join(", ", definition.Categories.Select(category => category.ToString().Replace("OST_", string.Empty).Replace("_", " "))),
                    Detail = details.TryGetValue(definition.Name, out var detail)
                        ? detail
                        : language == SmartWizardLanguage.TraditionalChinese
                            ? "（暫無說明 — 請參閱相關 Smart Wizard 步驟。）"
                            : "(No description yet — see the related Smart Wizard step.)",
                    Options = GetOptions(definition)
                })
                .OrderBy(entry => entry.UsedIn)
                .ThenBy(entry => entry.Name)
                .ToList();
        }

        /// <summary>
        /// Maps four Revit spec ids to short labels by comparing ForgeTypeId values with ==. The
        /// labels are English in both languages, because Build does not pass the language to this
        /// method.
        /// </summary>
        private static string GetVariableType(ForgeTypeId type)
        {
            if (type == SpecTypeId.String.Text) return "Text";
            if (type == SpecTypeId.Boolean.YesNo) return "Yes/No";
            // Number and Integer are separate specs, so a whole-number parameter reads "Integer"
            // and not "Number".
            if (type == SpecTypeId.Number) return "Number";
            if (type == SpecTypeId.Int.Integer) return "Integer";
            // Any other spec, such as a length or area spec, falls through to its raw TypeId
            // string rather than a friendly label.
            return type.TypeId;
        }

        /// <summary>
        /// Builds the Options cell with one value per line. The Yes/No test runs first, so a Yes/No
        /// parameter always shows "Yes" and "No" whatever its PredefinedValues hold. These labels
        /// stay in English in both languages.
        /// </summary>
        private static string GetOptions(ParameterDefinition definition)
        {
            if (definition.Type == SpecTypeId.Boolean.YesNo)
                return "Yes\nNo";
            // An empty predefined list is shown as an em dash, so a parameter with no fixed
            // choices still fills the cell instead of leaving it blank.
            if (!definition.PredefinedValues.Any())
                return "—";
            // Each value's string form goes on its own line: for example, values "Domestic" and
            // "Non-Domestic" become "Domestic\nNon-Domestic".
            return string.Join("\n", definition.PredefinedValues);
        }

        /// <summary>
        /// Assigns a tool group from the parameter name. The checks run top to bottom and the first
        /// match wins. Only UFA_Definition, Use_1 and Use_2 are named among the "BUD-GBP-UFA-"
        /// parameters; any other UFA name, and any prefix not listed, lands in "Common". Placing a
        /// new prefix test above an existing one can move parameters between groups.
        /// </summary>
        private static string GetUsedIn(string name, SmartWizardLanguage language)
        {
            // Holds the English group label, which is also the switch key for translation below,
            // so renaming a label here also requires changing the matching case label.
            string usedIn;
            // Traces: "BUD-GBP-FS-FRC_FRR" matches "BUD-GBP-FS-" and gives "Fire Safety Tool";
            // "BUD-GBP-Level-Subfloor" gives "Common / Area Tool"; "BUD-GBP-UFA-Use_2" gives "SF
            // Tool / Fire Safety Tool".
            if (name.StartsWith("BUD-GBP-Common-", StringComparison.Ordinal))
                usedIn = "Common";
            else if (name.StartsWith("BUD-GBP-Level-", StringComparison.Ordinal))
                usedIn = "Common / Area Tool";
            else if (name.StartsWith("BUD-GBP-GFA-", StringComparison.Ordinal)
                || name.StartsWith("BUD-GBP-Site-", StringComparison.Ordinal)
                || name.StartsWith("BUD-GBP-SC-", StringComparison.Ordinal)
                || name.StartsWith("BUD-GBP-Greenery-", StringComparison.Ordinal)
                || name.StartsWith("BUD-GBP-Carpark-", StringComparison.Ordinal)
                || name.StartsWith("BUD-GBP-SBD-", StringComparison.Ordinal))
                usedIn = "Area Tool";
            else if (name == "BUD-GBP-UFA-UFA_Definition")
                usedIn = "Area Tool";
            else if (name == "BUD-GBP-UFA-Use_1" || name == "BUD-GBP-UFA-Use_2")
                usedIn = "SF Tool / Fire Safety Tool";
            else if (name.StartsWith("BUD-GBP-SanFit-", StringComparison.Ordinal))
                usedIn = "Sanitary Fitments Tool";
            else if (name.StartsWith("BUD-GBP-FS-", StringComparison.Ordinal))
                usedIn = "Fire Safety Tool";
            else
                usedIn = "Common";

            // English, and every language other than TraditionalChinese, gets the label unchanged.
            if (language != SmartWizardLanguage.TraditionalChinese)
                return usedIn;

            // Only "Common" becomes Chinese text. The two combined labels only swap " / " for a
            // full-width slash, and the single-tool labels reach the default branch unchanged.
            switch (usedIn)
            {
                case "Common":
                    return "共用";
                case "Common / Area Tool":
                    return "共用／Area Tool";
                case "SF Tool / Fire Safety Tool":
                    return "SF Tool／Fire Safety Tool";
                // The default branch also catches any label added above without a case here,
                // returning it untranslated instead of failing.
                default:
                    return usedIn;
            }
        }

        /// <summary>
        /// English detail text keyed by exact parameter name, using the default ordinal,
        /// case-sensitive comparer. A key that matches no returned definition is never shown, and a
        /// definition without a key here gets the English placeholder. Index initializers assign
        /// through the indexer, so a repeated key would replace the earlier text instead of
        /// throwing.
        /// </summary>
        private static readonly Dictionary<string, string> EnglishDetails = new Dictionary<string, string>
        {
            ["BUD-GBP-Carpark-Carpark_Provision"] = "Identify parking spaces or parking provision for Area Tool calculations.",
            ["BUD-GBP-Common-Area_ID"] = "Unique Area identifier. Use consistently when linking related Area plans and schedules.",
            ["BUD-GBP-Common-Multiplex_ID"] = "Identifier for a multiplex or group of premises; keep it consistent across the related Areas and Rooms.",
            ["BUD-GBP-Common-Premises_ID"] = "Unit, flat or premises identifier. Match it between Rooms, Areas and the Level where appropriate.",
            ["BUD-GBP-Common-Premises_Location"] = "Tower, block or podium location. Use the same value on Levels and their related Rooms / Areas.",
            ["BUD-GBP-Common-Existing_highest_building_height_in_same_site"] = "Enter the highest existing building height on the same site when the project requires this site information.",
            ["BUD-GBP-Common-Remarks_for_existing_PR&SC"] = "Free-text remarks for existing PR and Site Coverage information.",
            ["BUD-GBP-GFA-AHU_Serving_Zone"] = "Name the zone served by an AHU where the AHU-room concession requires zone identification.",
            ["BUD-GBP-GFA-Bonus_GFA_Apportionment_Factor"] = "Enter the numeric factor used to apportion bonus GFA.",
            ["BUD-GBP-GFA-Carpark_Zone"] = "Identify the carpark zone for parking-related GFA concession calculations.",
            ["BUD-GBP-GFA-ColourDiagram"] = "Colour classification used by the BUD-GBP-GFA diagram and its filters.",
            ["BUD-GBP-GFA-Combined_AC_Platform"] = "Choose the location of the A/C platform within the combined balcony / utility-platform arrangement.",
            ["BUD-GBP-GFA-Floor_Plate_Area"] = "Classify the special floor-plate area, for example MiC, Podium garden or Skygarden.",
            ["BUD-GBP-GFA-Function_of_Area"] = "Choose the functional classification required for the Area Tool, such as Office, Shopping Arcade or TBE.",
            ["BUD-GBP-GFA-GFA_Concession_2_Definition"] = "Choose the secondary concession item for public-passage dedication or MiC where applicable.",
            ["BUD-GBP-GFA-GFA_Concession_Definition"] = "Choose the applicable PNAP APP-151 concession item for a disregarded GFA Area. Set GFA_Definition to a disregarded value as well.",
            ["BUD-GBP-GFA-GFA_Definition"] = "Classify each GFA Area as accountable or disregarded. Smart Input can fill this from Area Name keywords.",
            ["BUD-GBP-GFA-Shopping_Arcade_Location"] = "Enter the shopping arcade location when it is needed to distinguish the relevant GFA calculation.",
            ["BUD-GBP-GFA-TBE_Zone"] = "Enter the TBE zone identifier for TBE-related GFA areas.",
            ["BUD-GBP-GFA-Trellis_Location"] = "Enter the trellis location so the concession item can be identified and checked.",
            ["BUD-GBP-GFA-Trellis_Location_Type"] = "Choose whether the trellis is at Garden or Roof.",
            ["BUD-GBP-GFA-Existing_Domestic_GFA"] = "Enter existing domestic GFA for site / development calculations when applicable.",
            ["BUD-GBP-GFA-Existing_Non_Domestic_GFA"] = "Enter existing non-domestic GFA for site / development calculations when applicable.",
            ["BUD-GBP-Greenery-Greenery_Definition"] = "Choose the qualifying greenery type for the greenery Area plan.",
            ["BUD-GBP-Greenery-Primary_Zone"] = "Choose the applicable Primary Zone or Non Primary Zone classification for greenery calculations.",
            ["BUD-GBP-Site-Site_Area_Definition"] = "Classify each Site Area as Site Area, street abutting the site, or an area deducted under B(P)R 23(2)(a).",
            ["BUD-GBP-Site-Site_Setback"] = "Choose the PNAP APP-132 domestic or non-domestic setback classification.",
            ["BUD-GBP-Site-Class_of_Site"] = "Choose the applicable Class of Site for the Site Area.",
            ["BUD-GBP-Site-Mean_Street_Level"] = "Enter the numeric mean street level used by height and site-coverage checks.",
            ["BUD-GBP-Site-Site_Area_Under_Lease"] = "Enter the site area under lease when this project requires lease-based calculations.",
            ["BUD-GBP-UFA-UFA_Definition"] = "Classify a Room as Domestic, the appropriate Non-Domestic type, or UFS (Kitchen) for UFA / UFS calculation.",
            ["BUD-GBP-UFA-Use_1"] = "Choose the primary room-use / occupancy classification. It is shared by the SF Tool and Fire Safety Tool.",
            ["BUD-GBP-UFA-Use_2"] = "Choose the secondary Fire Safety use when needed, such as Notional Exit Route, Discharge Point or Refuge Area. Refuge Area does not use FS-MOE-Overriding_Person_Count.",
            ["BUD-GBP-SanFit-SF_Zone"] = "Link a toilet to all Rooms it serves. Use the same SF_Zone for separate toilets or one toilet shared by multiple units.",
            ["BUD-GBP-SanFit-Toilet_Type"] = "Set on toilet Rooms. For Male / Female / Accessible cases, use SF_Zone; for Domestic or Not separate for Male/Female, match Premises_Location and Premises_ID unless the toilet serves multiple units.",
            ["BUD-GBP-SanFit-Overriding_Person_Count"] = "Override the calculated person count for the sanitary-fitments calculation when justified.",
            ["BUD-GBP-SanFit-Overriding_Occupancy_Factor"] = "Override the default occupancy factor for this Room when justified.",
            ["BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio"] = "Enter the male-to-female ratio override used by the sanitary-fitments calculation.",
            ["BUD-GBP-FS-MOE-Overriding_Person_Count"] = "Override the Fire Safety person count for a Room when justified; do not use it for a Room classified as Refuge Area.",
            ["BUD-GBP-FS-FRC-Compartment"] = "Enter the compartment ID only on Areas in the BUD-GBP-Compartmentation Area Scheme.",
            ["BUD-GBP-FS-MOE-Exit_Door"] = "Set Yes on every means-of-escape exit door.",
            ["BUD-GBP-FS-MOE-2_Way_Exit"] = "Set Yes when the door forms part of a two-way exit condition.",
            ["BUD-GBP-FS-FRC-Sprinkler_Protected"] = "In Project Information, enter the applicable Premises_Location values separated by commas. This controls Discharge Value (Table B3 / B4), not compartment drawing.",
            ["BUD-GBP-FS-MOE-Staircase_ID"] = "Enter a unique staircase identifier on required staircase Rooms; do not apply it to ordinary Rooms.",
            ["BUD-GBP-FS-FRC-Sprinkler_Both_Side"] = "Set Yes on a door when both sides of that door are sprinkler-protected.",
            ["BUD-GBP-FS-FRC-FRC-Fire_Rated_Paint"] = "Set Yes where fire-rated paint is used on the rated element.",
            ["BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal"] = "Set Yes when the exit door requires a smoke seal.",
            ["BUD-GBP-FS-MOE-Exit_Door_Vision_Panel"] = "Set Yes when the exit door has the required vision panel.",
            ["BUD-GBP-FS-Stair-Scissors_Staircase"] = "Set Yes on staircase Rooms that are scissors staircases.",
            ["BUD-GBP-FS-Stair-Pressurised_Staircase"] = "Set Yes on staircase Rooms that are pressurised.",
            ["BUD-GBP-FS-Stair-Ventilated_Staircase"] = "Set Yes on staircase Rooms that are ventilated.",
            ["BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway"] = "Set Yes on Rooms representing a Firefighting and Rescue Stairway (FRS).",
            ["BUD-GBP-FS-FRC_FRR"] = "Enter fire resistance as Stability/Integrity/Insulation in minutes, for example 60/60/60 or -/60/60. Use - where a criterion is not required.",
            ["BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease"] = "Enter the applicable numeric building-height restriction under OZP / lease, when required.",
            ["BUD-GBP-Level-Roof_Over_highest_UFS"] = "Set Yes for the main roof over the highest UFS where applicable.",
            ["BUD-GBP-Level-Parent_Level"] = "Enter the parent Level name when the Level should be grouped or interpreted under another Level.",
            ["BUD-GBP-Level-Subfloor"] = "Classify the Level as Subfloor Level or Subfloor Level with GFA. Leave blank for a typical floor.",
            ["BUD-GBP-SC-Application_of_PNAP_APP-132"] = "Set Yes in Project Information when PNAP APP-132 is applicable to the project.",
            ["BUD-GBP-SC-Bonus_Site_Coverage-No_claim"] = "Set Yes when no bonus Site Coverage claim is made.",
            ["BUD-GBP-SC-Bonus_Site_Coverage-Non_Domestic_SC_Over_15m"] = "Set Yes when claiming the applicable non-domestic bonus Site Coverage over 15 m.",
            ["BUD-GBP-SC-Bonus_Site_Coverage-Domestic_SC_Not_Exceeding_15m"] = "Set Yes when claiming the applicable domestic bonus Site Coverage not exceeding 15 m.",
            ["BUD-GBP-SC-Bonus_Site_Coverage-Domestic_SC_Over_15m"] = "Set Yes when claiming the applicable domestic bonus Site Coverage over 15 m.",
            ["BUD-GBP-SC-Existing_Domestic_SC_Over_15m"] = "Enter existing domestic Site Coverage over 15 m when applicable.",
            ["BUD-GBP-SC-Existing_Domestic_SC_Not_Exceeding_15m"] = "Enter existing domestic Site Coverage not exceeding 15 m when applicable.",
            ["BUD-GBP-SC-Existing_Non_Domestic_SC_Over_15m"] = "Enter existing non-domestic Site Coverage over 15 m when applicable.",
            ["BUD-GBP-SC-Existing_Non_Domestic_SC_Not_Exceeding_15m"] = "Enter existing non-domestic Site Coverage not exceeding 15 m when applicable.",
            ["BUD-GBP-SC-Level"] = "Enter the Level for the Site Coverage item; it must match the Level of its related GFA concession item.",
            ["BUD-GBP-SC-Site_Coverage_Definition"] = "Choose whether the Area is for domestic or non-domestic Site Coverage calculations.",
            ["BUD-GBP-SBD-Height_Override_from_Base_Level"] = "Enter the base-Level height override for the building-separation-distance calculation where required."
        };

        /// <summary>
        /// Traditional Chinese detail text, used only when Build receives TraditionalChinese.
        /// Nothing falls back to EnglishDetails: a name missing here shows the Chinese placeholder
        /// even if an English description exists. A new parameter therefore needs an entry in both
        /// tables to be described in both languages. Repeated keys behave as in the English table.
        /// </summary>
        private static readonly Dictionary<string, string> TraditionalChineseDetails = new Dictionary<string, string>
        {
            ["BUD-GBP-Carpark-Carpark_Provision"] = "識別停車位或停車設施，以供 Area Tool 計算。",
            ["BUD-GBP-Common-Area_ID"] = "Area 的唯一識別碼；在相關 Area Plan 及 Schedule 中應一致。",
            ["BUD-GBP-Common-Multiplex_ID"] = "多個 premises 或群組的識別碼；相關 Areas 及 Rooms 應使用相同值。",
            ["BUD-GBP-Common-Premises_ID"] = "單位、flat 或 premises 識別碼；應與相關 Rooms、Areas 及 Level 相符。",
            ["BUD-GBP-Common-Premises_Location"] = "塔樓、座或 podium 位置；同一位置的 Levels、Rooms 及 Areas 應使用相同值。",
            ["BUD-GBP-Common-Existing_highest_building_height_in_same_site"] = "如項目需要，填寫同一地盤內現有建築物的最高高度。",
            ["BUD-GBP-Common-Remarks_for_existing_PR&SC"] = "為現有 PR 及 Site Coverage 資料填寫自由文字備註。",
            ["BUD-GBP-GFA-AHU_Serving_Zone"] = "如 AHU 房間寬免項目需要識別服務範圍，填寫 AHU 所服務的 zone。",
            ["BUD-GBP-GFA-Bonus_GFA_Apportionment_Factor"] = "填寫分攤 bonus GFA 的數值因子。",
            ["BUD-GBP-GFA-Carpark_Zone"] = "識別停車場 zone，以供與停車場相關的 GFA 寬免計算。",
            ["BUD-GBP-GFA-ColourDiagram"] = "BUD-GBP-GFA 圖及其 filters 使用的顏色分類。",
            ["BUD-GBP-GFA-Combined_AC_Platform"] = "選擇 A/C platform 在組合 balcony／utility platform 內的位置。",
            ["BUD-GBP-GFA-Floor_Plate_Area"] = "分類特殊 floor plate area，例如 MiC、Podium garden 或 Skygarden。",
            ["BUD-GBP-GFA-Function_of_Area"] = "選擇 Area Tool 所需的功能分類，例如 Office、Shopping Arcade 或 TBE。",
            ["BUD-GBP-GFA-GFA_Concession_2_Definition"] = "如適用，選擇公共通道交還或 MiC 的第二項 concession。",
            ["BUD-GBP-GFA-GFA_Concession_Definition"] = "為不計入 GFA 的 Area 選擇適用的 PNAP APP-151 concession；同時把 GFA_Definition 設為 disregarded 值。",
            ["BUD-GBP-GFA-GFA_Definition"] = "將每個 GFA Area 分類為 accountable 或 disregarded；Smart Input 可按 Area Name 關鍵字填寫。",
            ["BUD-GBP-GFA-Shopping_Arcade_Location"] = "如需區分相關 GFA 計算，填寫 Shopping Arcade 的位置。",
            ["BUD-GBP-GFA-TBE_Zone"] = "為 TBE 相關 GFA Area 填寫 TBE zone 識別碼。",
            ["BUD-GBP-GFA-Trellis_Location"] = "填寫 trellis 位置，以識別及核對相關 concession 項目。",
            ["BUD-GBP-GFA-Trellis_Location_Type"] = "選擇 trellis 位於 Garden 或 Roof。",
            ["BUD-GBP-GFA-Existing_Domestic_GFA"] = "如適用，填寫現有 domestic GFA 以作地盤／發展計算。",
            ["BUD-GBP-GFA-Existing_Non_Domestic_GFA"] = "如適用，填寫現有 non-domestic GFA 以作地盤／發展計算。",
            ["BUD-GBP-Greenery-Greenery_Definition"] = "為 greenery Area Plan 選擇合資格的綠化類型。",
            ["BUD-GBP-Greenery-Primary_Zone"] = "為綠化計算選擇適用的 Primary Zone 或 Non Primary Zone 分類。",
            ["BUD-GBP-Site-Site_Area_Definition"] = "將 Site Area 分類為 Site Area、毗鄰街道或 B(P)R 23(2)(a) 下扣減的面積。",
            ["BUD-GBP-Site-Site_Setback"] = "選擇 PNAP APP-132 的 domestic 或 non-domestic setback 分類。",
            ["BUD-GBP-Site-Class_of_Site"] = "選擇 Site Area 適用的 Class of Site。",
            ["BUD-GBP-Site-Mean_Street_Level"] = "填寫用於高度及 Site Coverage 核對的 mean street level 數值。",
            ["BUD-GBP-Site-Site_Area_Under_Lease"] = "如項目需要 lease-based 計算，填寫 lease 下的 site area。",
            ["BUD-GBP-UFA-UFA_Definition"] = "將 Room 分類為 Domestic、適用的 Non-Domestic 類別或 UFS (Kitchen)，以作 UFA／UFS 計算。",
            ["BUD-GBP-UFA-Use_1"] = "選擇主要房間用途／occupancy 分類；SF Tool 與 Fire Safety Tool 共用此值。",
            ["BUD-GBP-UFA-Use_2"] = "需要時選擇第二用途，例如 Notional Exit Route、Discharge Point 或 Refuge Area。Refuge Area 不使用 FS-MOE-Overriding_Person_Count。",
            ["BUD-GBP-SanFit-SF_Zone"] = "把廁所連結至其服務的所有 Rooms；獨立廁所或一個廁所服務多個單位時使用相同 SF_Zone。",
            ["BUD-GBP-SanFit-Toilet_Type"] = "在廁所 Room 填寫。Male／Female／Accessible 個案使用 SF_Zone；Domestic 或 Not separate for Male/Female 個案應配對 Premises_Location 及 Premises_ID，除非廁所服務多個單位。",
            ["BUD-GBP-SanFit-Overriding_Person_Count"] = "有合理依據時，覆寫 sanitary-fitments 計算的 person count。",
            ["BUD-GBP-SanFit-Overriding_Occupancy_Factor"] = "有合理依據時，覆寫此 Room 的預設 occupancy factor。",
            ["BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio"] = "填寫 sanitary-fitments 計算使用的 male-to-female ratio 覆寫值。",
            ["BUD-GBP-FS-MOE-Overriding_Person_Count"] = "有合理依據時，覆寫 Fire Safety 的 Room person count；分類為 Refuge Area 的 Room 不應使用此值。",
            ["BUD-GBP-FS-FRC-Compartment"] = "只在 BUD-GBP-Compartmentation Area Scheme 的 Areas 填寫 compartment ID。",
            ["BUD-GBP-FS-MOE-Exit_Door"] = "每扇 means-of-escape exit door 均設為 Yes。",
            ["BUD-GBP-FS-MOE-2_Way_Exit"] = "當門屬於 two-way exit 條件時設為 Yes。",
            ["BUD-GBP-FS-FRC-Sprinkler_Protected"] = "在 Project Information 輸入適用的 Premises_Location 值，以逗號分隔。此值控制 Discharge Value（Table B3／B4），並非 compartment 繪圖。",
            ["BUD-GBP-FS-MOE-Staircase_ID"] = "在所需 staircase Rooms 輸入唯一 staircase 識別碼；不要套用於一般 Rooms。",
            ["BUD-GBP-FS-FRC-Sprinkler_Both_Side"] = "門的兩側均受 sprinkler 保護時設為 Yes。",
            ["BUD-GBP-FS-FRC-FRC-Fire_Rated_Paint"] = "rated element 使用 fire-rated paint 時設為 Yes。",
            ["BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal"] = "exit door 需要 smoke seal 時設為 Yes。",
            ["BUD-GBP-FS-MOE-Exit_Door_Vision_Panel"] = "exit door 設有規定 vision panel 時設為 Yes。",
            ["BUD-GBP-FS-Stair-Scissors_Staircase"] = "scissors staircase 的 Room 設為 Yes。",
            ["BUD-GBP-FS-Stair-Pressurised_Staircase"] = "pressurised staircase 的 Room 設為 Yes。",
            ["BUD-GBP-FS-Stair-Ventilated_Staircase"] = "ventilated staircase 的 Room 設為 Yes。",
            ["BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway"] = "代表 Firefighting and Rescue Stairway (FRS) 的 Room 設為 Yes。",
            ["BUD-GBP-FS-FRC_FRR"] = "以分鐘填寫 Stability/Integrity/Insulation，例如 60/60/60 或 -/60/60；不需要的準則填 -。",
            ["BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease"] = "需要時填寫 OZP／lease 下適用的建築高度限制數值。",
            ["BUD-GBP-Level-Roof_Over_highest_UFS"] = "如適用，在最高 UFS 上方的主 roof 設為 Yes。",
            ["BUD-GBP-Level-Parent_Level"] = "當 Level 應歸入另一 Level 時，填寫 parent Level 名稱。",
            ["BUD-GBP-Level-Subfloor"] = "把 Level 分類為 Subfloor Level 或 Subfloor Level with GFA；典型樓層留空。",
            ["BUD-GBP-SC-Application_of_PNAP_APP-132"] = "PNAP APP-132 適用於項目時，在 Project Information 設為 Yes。",
            ["BUD-GBP-SC-Bonus_Site_Coverage-No_claim"] = "沒有提出 bonus Site Coverage 申請時設為 Yes。",
            ["BUD-GBP-SC-Bonus_Site_Coverage-Non_Domestic_SC_Over_15m"] = "申請適用的 non-domestic bonus Site Coverage over 15 m 時設為 Yes。",
            ["BUD-GBP-SC-Bonus_Site_Coverage-Domestic_SC_Not_Exceeding_15m"] = "申請適用的 domestic bonus Site Coverage not exceeding 15 m 時設為 Yes。",
            ["BUD-GBP-SC-Bonus_Site_Coverage-Domestic_SC_Over_15m"] = "申請適用的 domestic bonus Site Coverage over 15 m 時設為 Yes。",
            ["BUD-GBP-SC-Existing_Domestic_SC_Over_15m"] = "如適用，填寫現有 domestic Site Coverage over 15 m。",
            ["BUD-GBP-SC-Existing_Domestic_SC_Not_Exceeding_15m"] = "如適用，填寫現有 domestic Site Coverage not exceeding 15 m。",
            ["BUD-GBP-SC-Existing_Non_Domestic_SC_Over_15m"] = "如適用，填寫現有 non-domestic Site Coverage over 15 m。",
            ["BUD-GBP-SC-Existing_Non_Domestic_SC_Not_Exceeding_15m"] = "如適用，填寫現有 non-domestic Site Coverage not exceeding 15 m。",
            ["BUD-GBP-SC-Level"] = "填寫 Site Coverage 項目的 Level；必須與相關 GFA concession 項目的 Level 相符。",
            ["BUD-GBP-SC-Site_Coverage_Definition"] = "選擇 Area 用於 domestic 或 non-domestic Site Coverage 計算。",
            ["BUD-GBP-SBD-Height_Override_from_Base_Level"] = "需要時填寫從 base Level 起計的建築間距高度覆寫值。"
        };
    }
}
