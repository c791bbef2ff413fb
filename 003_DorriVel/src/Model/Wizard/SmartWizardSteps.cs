/*
 * Supplies the wizard's step content as four ordered lists: common setup, Area Tool, Sanitary
 * Fitments and Fire Safety. Each list comes in an English and a Traditional Chinese variant. Each
 * public getter checks the requested SmartWizardLanguage and hands off to one of eight private
 * builders. A builder constructs new SmartWizardStepDefinition objects with object initializers on
 * every call, so the class keeps no state between calls. Steps carry display strings with embedded
 * double-bracket tokens, plus optional Action values, image resource names, checklist and
 * reference-table data, and video links drawn from SmartWizardVideos. Item order within each list
 * matters, because the Fire Safety texts cite common steps by their 1-based position.
 */
using System.Collections.Generic;
using System.Linq;

namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// The class is static and has no fields, so nothing is cached. Every getter call rebuilds the
    /// whole list and its step objects, and a caller that edits a returned step never affects
    /// another call's result. The SmartWizardVideoLink values those steps reference are still the
    /// members exposed by SmartWizardVideos. Each English builder has a Traditional Chinese twin. A
    /// pair uses the same Id strings in the same positions, and the same Section, Action and image
    /// resource names. The two differ in display strings and in the language passed to the
    /// reference-row and checklist sources. Adding, removing or reordering a step means editing
    /// both builders of the pair together.
    /// </summary>
    public static class SmartWizardSteps
    {
        /// <summary>
        /// Returns the setup checklist of eight steps in this order: initialisation, levels, level
        /// parameters, GFA area plans, site area plan, site coverage plan, room placement and room
        /// identity. The IReadOnlyList return type exposes the mutable List the builder allocates
        /// only for indexed, ordered reading. Code holding this reference cannot add or remove
        /// steps without a cast. The same eight Ids come back in both languages, so a caller can
        /// keep progress keyed by Id and switch language without losing its place.
        /// </summary>
        public static IReadOnlyList<SmartWizardStepDefinition> GetCommonSteps(
            SmartWizardLanguage language)
        {
            // Only SmartWizardLanguage.TraditionalChinese selects the ZhHant builder. English, and
            // any other member of the enum, falls through to BuildCommonSteps. For example,
            // passing English yields a first step titled Initialisation with Id common-init.
            // Passing TraditionalChinese yields the Chinese-titled copy that keeps the same Id,
            // Section and RunInitialisation action.
            return language == SmartWizardLanguage.TraditionalChinese
                ? BuildCommonStepsZhHant()
                : BuildCommonSteps();
        }

        /// <summary>
        /// Returns the five Area Tool steps. They cover GFA parameter entry with the Smart Input
        /// reference table, the GFA concession checklist, Smart Check, running the tool, and a
        /// closing step whose Action offers to continue into the Sanitary Fitments list. The Site
        /// Area and Site Coverage steps also carry Section Area, but they are delivered by
        /// GetCommonSteps rather than here. Code that filters by Section must therefore combine
        /// both lists to see every Area-tagged step.
        /// </summary>
        public static IReadOnlyList<SmartWizardStepDefinition> GetAreaSteps(SmartWizardLanguage language)
        {
            // The same two-way language choice as the other getters. TraditionalChinese picks
            // BuildAreaStepsZhHant, and every other language value gets the English builder. The
            // language also reaches deeper data, because each builder passes its own fixed
            // language constant to the Smart Input reference-row source. The two results differ in
            // table content as well as in visible strings.
            return language == SmartWizardLanguage.TraditionalChinese
                ? BuildAreaStepsZhHant()
                : BuildAreaSteps();
        }

        /// <summary>
        /// Returns the six Sanitary Fitments steps. They cover fixture families, Use_1
        /// classification, toilet linking, Smart Check, running the tool, and a closing step
        /// carrying ContinueToFsTool. The list's first step is the only one here with an embedded
        /// image, which is named by ImageResourceName. Its Ids all start with sf- and every step's
        /// Section is SanitaryFitments, so either the prefix or the Section identifies this list's
        /// steps.
        /// </summary>
        public static IReadOnlyList<SmartWizardStepDefinition> GetSfSteps(SmartWizardLanguage language)
        {
            // TraditionalChinese maps to BuildSfStepsZhHant, and anything else maps to
            // BuildSfSteps. The two lists match item for item. For example, index 3 in both is
            // sf-smart-check with Action RunSmartCheck, and index 5 in both is sf-done-optional-fs
            // with Action ContinueToFsTool. Only the Title, body strings and ActionLabel change
            // between them.
            return language == SmartWizardLanguage.TraditionalChinese
                ? BuildSfStepsZhHant()
                : BuildSfSteps();
        }

        /// <summary>
        /// Returns the ten Fire Safety steps, from use classification through running the
        /// compliance check. No step in this list carries a continue action, so the chain of
        /// ContinueToSfTool and ContinueToFsTool actions seen in the Area and SF lists ends here.
        /// The refuge and EVA steps say in their text that they can be skipped. No property set on
        /// them marks them optional.
        /// </summary>
        public static IReadOnlyList<SmartWizardStepDefinition> GetFsSteps(SmartWizardLanguage language)
        {
            // Language routing matches the other three getters: TraditionalChinese gets
            // BuildFsStepsZhHant and every other value gets BuildFsSteps. Both lists hold the ten
            // Ids in identical order, so an index chosen in one language points to the same step
            // in the other. For example, index 8 is fs-smart-check in both.
            return language == SmartWizardLanguage.TraditionalChinese
                ? BuildFsStepsZhHant()
                : BuildFsSteps();
        }

        /// <summary>
        /// Builds the English common list. Section is set on each step and does not follow from the
        /// list that holds it. common-init, common-levels-ready, common-level-params,
        /// common-area-plans, common-place-rooms and common-room-identity are tagged Common.
        /// area-site-area and area-site-coverage are tagged Area even though they sit between the
        /// GFA plans step and room placement. Of the eight steps, only common-init has an Action,
        /// and only common-level-params sets the three Image properties. The string bodies embed
        /// bracketed tokens such as p:, s:, ui: and v:. This builder stores them verbatim and never
        /// parses them.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildCommonSteps()
        {
            // A fresh List is allocated on every call, and the collection-initializer order here
            // is the step order. Positions matter outside this method. common-place-rooms is the
            // seventh item and common-room-identity the eighth, and the fs-use-classification text
            // in both languages tells the user to complete step 7 and step 8 first. Inserting or
            // moving a step above those two leaves that text pointing at the wrong steps unless
            // the Fire Safety strings are updated as well.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // Each Id prefix matches that step's Section (common-, area-, sf-, fs-), not
                    // the list the step sits in. Each Id string appears again at the same position
                    // in the ZhHant builder of the pair. Renaming an Id here without renaming its
                    // twin breaks the match between languages. This step is the common list's only
                    // one with an Action, RunInitialisation, which is paired with an ActionLabel.
                    // Steps that leave out Action and ActionLabel keep whatever defaults
                    // SmartWizardStepDefinition assigns.
                    Id = "common-init",
                    Title = "Initialisation",
                    RelatedFunctions = "parameters / schedules / Area Schemes",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "Run Initialisation once per model before data entry. It creates shared " +
                               "parameters, Area Schemes, schedules, view templates and filters.\n\n" +
                               "Afterwards you should see schedules such as " +
                               "[[s:2. Level Schedule (BUD-GBP-Level)]] and " +
                               "[[s:3. Area Schedule (BUD-GBP-GFA)]] in the Project Browser.",
                    Where = "[[ui:Smart]] menu → [[ui:Initialisation]], or click the button below.",
                    KeyParameters = new List<string>
                    {
                        "Schedules: [[s:2. Level Schedule (BUD-GBP-Level)]], [[s:3. Area Schedule (BUD-GBP-GFA)]], [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]], [[s:7. Area Schedule (BUD-GBP-SC)]], [[s:1. Area Schedule (BUD-GBP-Site Area)]], …",
                        "Area Schemes: [[s:BUD-GBP-GFA]], [[s:BUD-GBP-SC]], [[s:BUD-GBP-Site Area]], [[s:BUD-GBP-SC of Greenery]], …"
                    },
                    TeachingTips = new List<string>
                    {
                        "Run once per project model that has not been initialised yet."
                    },
                    Action = SmartWizardAction.RunInitialisation,
                    ActionLabel = "Run Initialisation",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.InstallationInitialisation,
                        SmartWizardVideos.OverviewAreaTool,
                        SmartWizardVideos.AllGuidesIndex
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-levels-ready",
                    Title = "Levels ready",
                    RelatedFunctions = "Storey Schedule / GFA / SF / FS",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "Ensure every storey needed for GFA / Storey Schedule / SF exists " +
                               "as a Revit Level.\n\n" +
                               "Floor Plan [[p:Name]] (e.g. Q1 2/F) is the Level [[p:Name]] by default — " +
                               "the same name appears in section / elevation.",
                    Where = "Project Browser → Levels / Floor Plans / Elevations",
                    KeyParameters = new List<string>
                    {
                        "Typical floors, refuge, R/F, UR/F, transfer plate, podium, staircase intermediate landing (as needed)",
                        "Use clear Level [[p:Name]] — they appear in Area Plans and schedules"
                    },
                    TeachingTips = new List<string>
                    {
                        "Create a Level whenever a slab / landing needs GFA counting or [[p:BUD-GBP-Level-Subfloor]] classification."
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.StoreyFlatSchedule }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-level-params",
                    Title = "Level parameters",
                    RelatedFunctions = "Storey & Flat Schedule",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "In [[s:2. Level Schedule (BUD-GBP-Level)]], set Level parameters. " +
                               "See the diagram for [[p:BUD-GBP-Level-Subfloor]] / " +
                               "[[p:BUD-GBP-Level-Roof_Over_highest_UFS]] examples.",
                    Where = "[[s:2. Level Schedule (BUD-GBP-Level)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Premises_Location]] — tower / podium name",
                        "[[p:BUD-GBP-Level-Subfloor]] = (blank) → Typical Floors",
                        "[[p:BUD-GBP-Level-Subfloor]] = [[v:Subfloor Level]] → e.g. UR/F",
                        "[[p:BUD-GBP-Level-Subfloor]] = [[v:Subfloor Level with GFA]] → Transfer Plate, staircase landing, Podium G/F (H/L), R/F",
                        "[[p:BUD-GBP-Level-Roof_Over_highest_UFS]] = [[v:Yes]] → main R/F",
                        "[[p:BUD-GBP-Level-Parent_Level]] (if used)",
                        "[[p:BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease]] (optional)"
                    },
                    TeachingTips = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Premises_Location]] on Level must later match Rooms / Areas on that Level."
                    },
                    ImageResourceName = "DorriVel.Resources.level_subfloor_guide.png",
                    ImageSectionTitle = "Level setting example",
                    ImageCaption = "Example: [[p:BUD-GBP-Level-Subfloor]] / [[p:BUD-GBP-Level-Roof_Over_highest_UFS]] on tower, transfer plate, podium and staircase landing.",
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.StoreyFlatSchedule }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-area-plans",
                    Title = "GFA Area Plans & Areas",
                    RelatedFunctions = "GFA",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "Create GFA diagrams for required Levels, then place Areas.\n\n" +
                               "1. [[ui:Architecture]] → [[ui:Area]] → [[ui:Area Plan]] → Type [[s:BUD-GBP-GFA]] → select Level → OK.\n" +
                               "2. Draw [[ui:Area Boundary]] for each region (uses / concession / MiC, etc.).\n" +
                               "3. [[ui:Area]] → click inside each boundary to place Areas; use [[ui:Tag All Not Tagged]] for tags.\n" +
                               "4. Fill identity fields in [[s:3. Area Schedule (BUD-GBP-GFA)]] (filter by Level if needed).",
                    Where = "[[ui:Architecture]] → [[ui:Area]] → [[ui:Area Plan]] ([[s:BUD-GBP-GFA]]); then [[s:3. Area Schedule (BUD-GBP-GFA)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Area_ID]] — enter on Area Tag / schedule",
                        "[[p:BUD-GBP-Common-Premises_Location]] — tower / podium (can batch-fill by grouping schedule)",
                        "[[p:Name]] — Area name (used by Smart Input to suggest GFA / Concession)",
                        "[[p:BUD-GBP-Common-Premises_ID]] — usually unit / flat no.",
                        "[[p:BUD-GBP-GFA-GFA_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_Definition]] — fill in later Area Tool steps (or Smart Input)"
                    },
                    TeachingTips = new List<string>
                    {
                        "Floor Plan [[p:Name]] = Level [[p:Name]] by default.",
                        "Name Areas clearly (e.g. Balcony, AHU, LMR) so Smart Input can match and fill GFA parameters.",
                        "In Area Schedule: Filter by Level; sort by [[p:BUD-GBP-Common-Area_ID]]. To batch [[p:BUD-GBP-Common-Premises_Location]]: Sorting/Grouping → uncheck Itemize every instance → sort by [[p:BUD-GBP-Common-Premises_Location]] → fill once → itemize again.",
                        "Drag schedule to screen bottom for parallel input with the Area Plan.",
                        "Next: prepare Site Area and Site Coverage plans, then Place Rooms."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.GrossFloorArea,
                        SmartWizardVideos.OverviewAreaTool,
                        SmartWizardVideos.SmartInput
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-site-area",
                    Title = "Site Area Plan",
                    RelatedFunctions = "Site Area",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "After GFA plans, create the Site Area diagram, define boundary, place Area, then fill Site Area schedule parameters.",
                    Where = "[[ui:Area Plan]] ([[s:BUD-GBP-Site Area]]) → [[s:1. Area Schedule (BUD-GBP-Site Area)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Site-Site_Area_Definition]]",
                        "[[p:BUD-GBP-Site-Class_of_Site]]",
                        "[[p:BUD-GBP-Site-Mean_Street_Level]]"
                    },
                    TeachingTips = new List<string>
                    {
                        "[[ui:Architecture]] → [[ui:Area]] → [[ui:Area Plan]] → Type [[s:BUD-GBP-Site Area]].",
                        "Define site area with [[ui:Area Boundary]], then create the Area object."
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SiteInformation }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-site-coverage",
                    Title = "Site Coverage Plan",
                    RelatedFunctions = "Site Coverage / Greenery / Flexible SC",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "Create [[s:BUD-GBP-SC]] Area Plans (e.g. domestic SC above 15m from mean street level). " +
                               "Define core roof-over area and concession areas (balcony, UP, wider corridor, MiC, …), then fill SC schedule.\n\n" +
                               "Also prepare [[s:BUD-GBP-SC of Greenery]] / Flexible SC when the project claims them.",
                    Where = "[[ui:Area Plan]] ([[s:BUD-GBP-SC]]) → [[s:7. Area Schedule (BUD-GBP-SC)]]; [[s:5. Area Schedule (BUD-GBP-SC of Greenery)]] if applicable",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Premises_Location]]",
                        "[[p:BUD-GBP-Common-Premises_ID]]",
                        "[[p:BUD-GBP-Common-Area_ID]]",
                        "[[p:BUD-GBP-SC-Site_Coverage_Definition]]",
                        "[[p:BUD-GBP-GFA-GFA_Definition]] (as required for SC items)",
                        "[[p:BUD-GBP-SC-Level]] — must tally with the corresponding GFA concession item Level"
                    },
                    TeachingTips = new List<string>
                    {
                        "Exclude balcony / UP / prefab wall / curtain wall / cladding / projections from the core roof-over area as applicable.",
                        "[[p:BUD-GBP-SC-Level]] should match the Level used for the related GFA concession item.",
                        "You can revisit SC after filling GFA Concession items if Levels change."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SiteCoverage,
                        SmartWizardVideos.SiteCoverageGreenery,
                        SmartWizardVideos.FlexibleSiteCoverage
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-place-rooms",
                    Title = "Place Rooms",
                    RelatedFunctions = "UFA / UFS",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "Place Rooms on relevant Levels for Area Tool (UFA / UFS).\n\n" +
                               "Also place toilet / served rooms now if you already know the layout — they will be needed later if you continue to Sanitary Fitments Tool.",
                    Where = "[[ui:Room]] tool / plans; then [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "Cover UFA/UFS spaces (and toilets / served rooms if known)",
                        "Room Area > 0; correct Level",
                        "Toilet Room [[p:Name]] can include Toilet / WC / LAV / bath / powder, etc. (helps Smart Check / SF later)"
                    },
                    TeachingTips = new List<string>
                    {
                        "Do not skip Rooms for Area Tool — UFA / UFS come from Rooms."
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.UfaUfs }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-room-identity",
                    Title = "Common Room identity",
                    RelatedFunctions = "Premises / UFA",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "Fill common identity on Rooms. [[p:BUD-GBP-Common-Premises_Location]] should match the Level.",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Premises_Location]]",
                        "[[p:BUD-GBP-Common-Premises_ID]]",
                        "[[p:BUD-GBP-Common-Multiplex_ID]]",
                        "[[p:BUD-GBP-Common-Area_ID]]",
                        "[[p:Name]]"
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.UfaUfs }
                }
            };
        }

        /// <summary>
        /// Builds the English Area Tool list of five steps. area-gfa-fields sets
        /// ReferenceTableTitle and ReferenceRows and has Action RunSmartInput.
        /// area-gfa-concession-checklist sets ChecklistItems. area-smart-check has RunSmartCheck.
        /// area-run-tool has no Action. area-done-optional-next has ContinueToSfTool. The checklist
        /// comes from the SmartWizardVideos.GfaConcessionChecklist member, while the Chinese
        /// builder calls SmartWizardVideos.GetGfaConcessionChecklist with TraditionalChinese.
        /// Changing the checklist data therefore means checking both sources.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildAreaSteps()
        {
            // Each call allocates a new List and runs the nested calls inside the initializers.
            // BuildSmartInputReferenceRows and the GfaConcessionChecklist ToList call therefore
            // execute every time GetAreaSteps is called with a non-Chinese language. LINQ's ToList
            // copies the checklist into a new List. The step owns that list, and adding or
            // removing items in it leaves the SmartWizardVideos collection unchanged.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // This is the only English step with reference-table data. ReferenceRows is
                    // produced by SmartWizardStepDefinition.BuildSmartInputReferenceRows with the
                    // English constant. The ZhHant twin passes TraditionalChinese, so the table
                    // language follows the builder chosen by the getter rather than a parameter.
                    // RunSmartInput appears on this step alone in all eight builders. Removing or
                    // reordering this step moves the only place the Smart Input action is offered.
                    Id = "area-gfa-fields",
                    Title = "GFA parameters",
                    RelatedFunctions = "GFA / Smart Input",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "In [[s:3. Area Schedule (BUD-GBP-GFA)]], complete GFA classification. " +
                               "Smart Input matches [[p:Name]] keywords (table below) to fill " +
                               "[[p:BUD-GBP-GFA-GFA_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_Definition]].\n\n" +
                               "If the project has disregarded / concession areas, continue to the GFA Concession Items checklist " +
                               "and watch the matching item videos.",
                    Where = "[[s:3. Area Schedule (BUD-GBP-GFA)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:Name]] — Area name (Smart Input looks at this)",
                        "[[p:BUD-GBP-GFA-GFA_Definition]] — e.g. [[v:Domestic area]], [[v:Non-domestic area]], or disregarded values such as [[v:Domestic area to be disregarded from GFA calculations]]",
                        "[[p:BUD-GBP-GFA-GFA_Concession_Definition]] — PNAP APP-151 item for disregarded areas",
                        "[[p:BUD-GBP-GFA-GFA_Concession_2_Definition]] — Dedication / MiC when applicable",
                        "[[p:BUD-GBP-GFA-Function_of_Area]] (when applicable)",
                        "Extra when required: [[p:BUD-GBP-GFA-AHU_Serving_Zone]] / [[p:BUD-GBP-GFA-Carpark_Zone]] / [[p:BUD-GBP-GFA-Trellis_Location]] / [[p:BUD-GBP-UFA-UFA_Definition]], …"
                    },
                    TeachingTips = new List<string>
                    {
                        "Smart Input is driven by Area [[p:Name]] (not Room [[p:Name]]).",
                        "Name the Area using a keyword from the reference table (word boundary match, case-insensitive).",
                        "Accountable GFA: choose [[v:Domestic area]] or [[v:Non-domestic area]] under [[p:BUD-GBP-GFA-GFA_Definition]].",
                        "Disregarded GFA: choose a disregarded [[p:BUD-GBP-GFA-GFA_Definition]] value, then set [[p:BUD-GBP-GFA-GFA_Concession_Definition]] (APP-151 item no.)."
                    },
                    ReferenceTableTitle = "Smart Input rules — Area Name keyword → GFA Definition / Concession",
                    ReferenceRows = SmartWizardStepDefinition.BuildSmartInputReferenceRows(SmartWizardLanguage.English),
                    Action = SmartWizardAction.RunSmartInput,
                    ActionLabel = "Run Smart Input",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.GrossFloorArea,
                        SmartWizardVideos.SmartInput,
                        SmartWizardVideos.SmartImport
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-gfa-concession-checklist",
                    Title = "GFA Concession Items",
                    RelatedFunctions = "GFA Concession (APP-151)",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "Tick each concession item that appears in this project. Open the item video for how to model / input parameters.\n\n" +
                               "Only tick items you actually claim. Unticked items can be skipped.",
                    Where = "[[s:3. Area Schedule (BUD-GBP-GFA)]] — [[p:BUD-GBP-GFA-GFA_Concession_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_2_Definition]] and related zone fields",
                    KeyParameters = new List<string>
                    {
                        "For each claimed item: set [[p:BUD-GBP-GFA-GFA_Definition]] (disregarded) + [[p:BUD-GBP-GFA-GFA_Concession_Definition]]",
                        "See Notes beside each checklist item for extra parameters ([[p:BUD-GBP-GFA-Carpark_Zone]], [[p:BUD-GBP-GFA-AHU_Serving_Zone]], [[p:BUD-GBP-Common-Premises_ID]], [[p:BUD-GBP-Common-Multiplex_ID]], Trellis, MiC, …)"
                    },
                    TeachingTips = new List<string>
                    {
                        "Full BD video list: Buildings Department BIM Video Guides web page (button below).",
                        "Site Area / Site Coverage were prepared earlier — revisit [[p:BUD-GBP-SC-Level]] if concession Levels changed."
                    },
                    ChecklistItems = SmartWizardVideos.GfaConcessionChecklist.ToList(),
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.AllGuidesIndex,
                        SmartWizardVideos.GrossFloorArea
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-smart-check",
                    Title = "Smart Check (Area)",
                    RelatedFunctions = "GFA / SC / UFA & UFS",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "Run Smart Check for Area Tool. Fix red / yellow items (double-click to locate).",
                    Where = "[[ui:Smart]] menu → [[ui:Smart Check]] → Area Tool, or button below",
                    KeyParameters = new List<string> { "Review Area / Room / Level tabs" },
                    Action = SmartWizardAction.RunSmartCheck,
                    ActionLabel = "Run Smart Check (Area)",
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SmartCheck }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-run-tool",
                    Title = "Run Area Tool",
                    RelatedFunctions = "GFA, SC, UFA & UFS",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "When parameters look complete, run Area Tool to generate calculation Excel.",
                    Where = "GBP Hub → Compliance Checking → Area",
                    KeyParameters = new List<string>
                    {
                        "Command: Area",
                        "Output: GFA / SC / UFA calculation result"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.OverviewAreaTool,
                        SmartWizardVideos.AllGuidesIndex
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-done-optional-next",
                    Title = "Area Tool complete",
                    RelatedFunctions = "optional SF / Fire Safety",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "Area Tool checklist is complete.\n\n" +
                               "Optional next tools (you may skip either):\n" +
                               "• Sanitary Fitments (SF) Tool — Cap. 123I sanitary provision\n" +
                               "• Fire Safety Tool — means of escape / fire resisting construction / MOA\n\n" +
                               "Otherwise you can Close the wizard.",
                    Where = "Optional — SF Tool / Fire Safety Tool",
                    KeyParameters = new List<string>
                    {
                        "SF: fixtures, [[p:BUD-GBP-UFA-Use_1]], [[p:BUD-GBP-SanFit-SF_Zone]] / [[p:BUD-GBP-SanFit-Toilet_Type]], Smart Check, Run SF",
                        "FS: exit routes / doors / staircases, [[p:BUD-GBP-FS-FRC-Compartment]], fire-rated elements, Smart Check, Run Compliance (MOE / FRC / MOA)"
                    },
                    TeachingTips = new List<string>
                    {
                        "You can continue to SF first, or skip SF and go straight to Fire Safety.",
                        "[[p:BUD-GBP-UFA-Use_1]] / [[p:BUD-GBP-UFA-Use_2]] are shared by SF and Fire Safety."
                    },
                    Action = SmartWizardAction.ContinueToSfTool,
                    ActionLabel = "Continue to SF Tool checklist",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SanitaryFitments,
                        SmartWizardVideos.RoomUseClassification,
                        SmartWizardVideos.AllGuidesIndex
                    }
                }
            };
        }

        /// <summary>
        /// Builds the English Sanitary Fitments list of six steps. sf-fixtures is the only step
        /// with ImageResourceName, ImageSectionTitle and ImageCaption. sf-smart-check has
        /// RunSmartCheck, the same Action value used by the Area and Fire Safety check steps, so
        /// the Action alone does not reveal which tool's check is meant. The Id, Section and
        /// ActionLabel do. The last step, sf-done-optional-fs, carries ContinueToFsTool.
        /// sf-use-classification, sf-link-toilets and sf-run-tool set no Action.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildSfSteps()
        {
            // The List is allocated fresh per call, and its item order is the order the getter
            // returns. Unlike BuildAreaSteps, nothing here calls into another builder or a data
            // source. Every value is either a literal or a SmartWizardVideos member, so building
            // this list has no side work beyond the object allocations.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // The ImageResourceName on this step uses a dotted resource path. The ZhHant
                    // twin repeats the identical string, so both languages load the same image and
                    // differ only in ImageSectionTitle and ImageCaption. Renaming or moving the
                    // embedded image requires updating the string in both builders. The same
                    // applies to level_subfloor_guide.png in the common builders.
                    Id = "sf-fixtures",
                    Title = "Load & place sanitary fixtures",
                    RelatedFunctions = "Sanitary Fitment count",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "SF Tool counts sanitary fitments by family Category and Function Type (see naming diagram below).\n\n" +
                               "1. [[ui:Insert]] → [[ui:Load Family]] → select sanitary fitment family → Open.\n" +
                               "2. Drag families from Project Browser onto the floor plan (inside the correct Rooms).\n" +
                               "3. Repeat until all fixtures are placed.\n\n" +
                               "Family name format: PLM - <Function Type> - <Originator> - <Descriptor 1> - <Descriptor 2>\n" +
                               "Accessible urinal: Descriptor 1 must be [[v:Accessible]].",
                    Where = "[[ui:Insert]] → [[ui:Load Family]]; Project Browser → drag to floor plan",
                    KeyParameters = new List<string>
                    {
                        "Category must be [[v:PLM]]",
                        "Function Type: [[v:WCS]] (WC), [[v:SNK]] (sink/basin), [[v:URN]] (urinal), [[v:TUB]] (bath), [[v:SHR]] (shower)",
                        "Accessible urinal: [[v:PLM-URN-…-Accessible-…]] (Descriptor 1 = [[v:Accessible]])",
                        "Place fixtures inside the Room they belong to"
                    },
                    TeachingTips = new List<string>
                    {
                        "Loaded families appear in Project Browser (bottom left).",
                        "Wrong Category / Function Type → tool will not count the fixture."
                    },
                    ImageResourceName = "DorriVel.Resources.sanfit_family_naming.png",
                    ImageSectionTitle = "Sanitary fitment family naming",
                    ImageCaption = "Category / Function Type naming; Accessible urinal needs Descriptor 1 = [[v:Accessible]].",
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SanitaryFitments }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-use-classification",
                    Title = "Room use classification (Use_1)",
                    RelatedFunctions = "Sanitary provision / FS occupancy",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "SF Tool and Fire Safety Tool share [[p:BUD-GBP-UFA-Use_1]] for use classification.\n\n" +
                               "Open [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]] and set [[p:BUD-GBP-UFA-Use_1]] for each room (occupancy / use type used for sanitary provision).",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-UFA-Use_1]] — use classification for each room",
                        "[[p:BUD-GBP-UFA-Use_2]] (when applicable)"
                    },
                    TeachingTips = new List<string>
                    {
                        "See BIM Video Guide \"Room and Use Classification\" for [[p:BUD-GBP-UFA-Use_1]] values."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SanitaryFitments,
                        SmartWizardVideos.RoomUseClassification
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-link-toilets",
                    Title = "Link toilets to served units",
                    RelatedFunctions = "Sanitary Fitment",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "Choose the linking method based on how toilets are provided:\n\n" +
                               "A) Separate WCs ([[v:Male]] / [[v:Female]] / [[v:Accessible]]):\n" +
                               "   • Assign the same unique [[p:BUD-GBP-SanFit-SF_Zone]] to toilets AND the unit(s) they serve.\n" +
                               "   • On toilet rooms set [[p:BUD-GBP-SanFit-Toilet_Type]] = [[v:Male]] / [[v:Female]] / [[v:Accessible]] / [[v:Male_Accessible]] / [[v:Female_Accessible]].\n\n" +
                               "B) [[v:Not separate for Male/Female]] (typical domestic / shared):\n" +
                               "   • Match [[p:BUD-GBP-Common-Premises_Location]] + [[p:BUD-GBP-Common-Premises_ID]] between toilet and the unit served.\n" +
                               "   • [[p:BUD-GBP-SanFit-Toilet_Type]] = [[v:Domestic]] / [[v:Not separate for Male/Female]] / [[v:Not separate for Male/Female_Accessible]].\n\n" +
                               "C) One toilet shared by more than one unit (e.g. hostel / two offices):\n" +
                               "   • Use [[p:BUD-GBP-SanFit-SF_Zone]] on the toilet AND all served units (even if toilets are not gender-separated).",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-SanFit-SF_Zone]] — Sanitary Fitment Zone (case A & C)",
                        "[[p:BUD-GBP-SanFit-Toilet_Type]] — [[v:Male]] / [[v:Female]] / [[v:Accessible]] / [[v:Male_Accessible]] / [[v:Female_Accessible]] / [[v:Domestic]] / [[v:Not separate for Male/Female]] / [[v:Not separate for Male/Female_Accessible]]",
                        "[[p:BUD-GBP-Common-Premises_Location]] + [[p:BUD-GBP-Common-Premises_ID]] — case B (must match unit)",
                        "Optional overrides: [[p:BUD-GBP-SanFit-Overriding_Person_Count]] / [[p:BUD-GBP-SanFit-Overriding_Occupancy_Factor]] / [[p:BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio]]"
                    },
                    TeachingTips = new List<string>
                    {
                        "[[p:BUD-GBP-SanFit-SF_Zone]] links toilets ↔ served rooms when [[p:BUD-GBP-Common-Premises_ID]] alone is not enough.",
                        "Toilet rooms must have [[p:BUD-GBP-SanFit-Toilet_Type]] filled for Smart Check / SF Tool."
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SanitaryFitments }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-smart-check",
                    Title = "Smart Check (SF)",
                    RelatedFunctions = "Sanitary Fitment",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "Run Smart Check for Sanitary Fitments Tool. Fix missing [[p:BUD-GBP-SanFit-SF_Zone]] / [[p:BUD-GBP-SanFit-Toilet_Type]] / Premises links (double-click to locate).",
                    Where = "[[ui:Smart]] menu → [[ui:Smart Check]] → Sanitary Fitments Tool, or button below",
                    KeyParameters = new List<string> { "Review red items under Sanitary Fitments Tool tab" },
                    Action = SmartWizardAction.RunSmartCheck,
                    ActionLabel = "Run Smart Check (SF)",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SmartCheck,
                        SmartWizardVideos.SanitaryFitments
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-run-tool",
                    Title = "Run SF Tool",
                    RelatedFunctions = "Sanitary Fitment",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "Run Sanitary Fitment Tool to generate Excel results (separated / not separated / accessible provision).",
                    Where = "GBP Hub → Compliance Checking → Sanitary Fitment",
                    KeyParameters = new List<string>
                    {
                        "Command: SF",
                        "Output sheets: Not separated for male & female / Separated for male & female / Acc WC and Urinal provision"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SanitaryFitments,
                        SmartWizardVideos.AllGuidesIndex
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-done-optional-fs",
                    Title = "SF Tool complete",
                    RelatedFunctions = "optional Fire Safety",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "Sanitary Fitments checklist is complete.\n\n" +
                               "If this project also needs Fire Safety checking, continue to the Fire Safety Tool checklist.\n\n" +
                               "Otherwise you can Close the wizard.",
                    Where = "Optional — Fire Safety Tool",
                    KeyParameters = new List<string>
                    {
                        "FS covers exit routes / doors / staircases, compartments, fire-rated elements, EVA / MOA, then Compliance Checking"
                    },
                    TeachingTips = new List<string>
                    {
                        "[[p:BUD-GBP-UFA-Use_1]] / [[p:BUD-GBP-UFA-Use_2]] already filled for SF should also support Fire Safety occupancy / refuge classification."
                    },
                    Action = SmartWizardAction.ContinueToFsTool,
                    ActionLabel = "Continue to Fire Safety checklist",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RoomUseClassification,
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.AllGuidesIndex
                    }
                }
            };
        }

        /// <summary>
        /// Builds the English Fire Safety list of ten steps. The order is use classification, exit
        /// routes, exit doors, staircases, compartments, fire-rated elements, refuge and TRS, EVA
        /// and MOA, Smart Check, and compliance run. fs-smart-check is the only step with an Action
        /// (RunSmartCheck), and fs-run-tool ends the list without one. Every step here has a
        /// non-empty Videos list, and no step sets an image, reference table or checklist.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildFsSteps()
        {
            // A new List on each call; the initializer order is the returned order. fs-smart-check
            // sits second to last and fs-run-tool last, mirroring the check-then-run pair at the
            // end of the Area and SF lists. Keeping that pattern means placing any new input step
            // before index 8. Appending after fs-run-tool would put input after the run.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // The first Fire Safety step's text tells the user to complete step 7 (Place
                    // Rooms) and step 8 (Common Room identity) first. Those numbers are the
                    // 1-based positions of common-place-rooms and common-room-identity in the
                    // common lists. This list does not compute them. They are fixed in the strings
                    // of both languages, so reordering the common builders needs a matching edit
                    // here and in BuildFsStepsZhHant.
                    Id = "fs-use-classification",
                    Title = "Room / Use classification",
                    RelatedFunctions = "Discharge Value / Fire separation",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "Follow step 7 (Place Rooms) and step 8 (Common Room identity) first — Rooms must exist with correct premises identity before use classification.\n\n" +
                               "Confirm occupancy / use classification used by Fire Safety calculations.\n\n" +
                               "In [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]], set [[p:BUD-GBP-UFA-Use_1]] for each room.\n" +
                               "Set [[p:BUD-GBP-UFA-Use_2]] when needed (e.g. [[v:Refuge Area]], [[v:Fireman's Lift Lobby]], [[v:Notional Exit Route]], [[v:Discharge Point]]).",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-UFA-Use_1]] — primary use / occupancy classification",
                        "[[p:BUD-GBP-UFA-Use_2]] — [[v:Notional Exit Route]] / [[v:Special Hazard]] / [[v:Circulation Area]] / [[v:Discharge Point]] / [[v:Fireman's Lift Lobby]] / [[v:Refuge Area]] / [[v:Balcony Approach]]",
                        "[[p:BUD-GBP-Common-Premises_Location]] / [[p:BUD-GBP-Common-Premises_ID]] should already match Level / unit identity"
                    },
                    TeachingTips = new List<string>
                    {
                        "Complete steps 7 and 8 first (Place Rooms + Common Room identity).",
                        "Same Use_1 / Use_2 fields are shared with SF Tool.",
                        "[[v:Refuge Area]] under [[p:BUD-GBP-UFA-Use_2]] is used for refuge-floor related checks."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RoomUseClassification
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-exit-routes",
                    Title = "Exit routes & place of safety",
                    RelatedFunctions = "Travel / Dead-end / Discharge Value",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "Identify means-of-escape rooms by Room [[p:Name]] so FS export / Smart Check can recognise them. Matching rules come from the Fire Safety DataExporter.\n\n" +
                               "Exact Room [[p:Name]] (whole name must match):\n" +
                               "• [[v:UPS]] — exact match (case-sensitive in FS export: name must be exactly [[v:UPS]])\n\n" +
                               "Contains in Room [[p:Name]] (case-insensitive; keyword may appear anywhere in the name):\n" +
                               "• Staircase: [[v:STAIRCASE]], [[v:STAIR]], [[v:ST-]]\n" +
                               "• Protected corridor: [[v:Protected Corridor]], [[v:PC]]\n" +
                               "• Protected lobby: [[v:Protected Lobby]]\n" +
                               "• Fireman's lift lobby: [[v:FS Lobby]], [[v:Fireman's Lift Lobby]]\n" +
                               "• EVA: [[v:EVA]]\n\n" +
                               "Also fill MOE fields in [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]] where required.\n" +
                               "Set project sprinkler coverage in Project Information — it affects Discharge Value (Table B3 vs B4).",
                    Where = "Floor plans + [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]; Project Information",
                    KeyParameters = new List<string>
                    {
                        "Exact: Room [[p:Name]] = [[v:UPS]]",
                        "Contains: [[v:STAIRCASE]] / [[v:STAIR]] / [[v:ST-]] (e.g. [[v:ST-01]], [[v:STAIRCASE A]])",
                        "Contains: [[v:Protected Corridor]] / [[v:PC]]",
                        "Contains: [[v:Protected Lobby]]",
                        "Contains: [[v:FS Lobby]] / [[v:Fireman's Lift Lobby]]",
                        "Contains: [[v:EVA]] (Area [[p:Name]] for EVA scheme also used)",
                        "[[p:BUD-GBP-FS-MOE-Staircase_ID]] — required on required staircases (Smart Check: names with [[v:ST-]] but not [[v:INT-ST]])",
                        "[[p:BUD-GBP-FS-MOE-Overriding_Person_Count]] — when person count must be overridden",
                        "[[p:BUD-GBP-UFA-Use_2]] = [[v:Discharge Point]] (alternative to naming a room [[v:UPS]] for discharge / UPS recognition in calculation)",
                        "[[p:BUD-GBP-FS-FRC-Sprinkler_Protected]] — Project Information (enter [[p:BUD-GBP-Common-Premises_Location]] value(s); used for Discharge Value)"
                    },
                    TeachingTips = new List<string>
                    {
                        "Internal staircase: use [[v:INT-ST]] in the name (Smart Check treats [[v:INT-ST]] differently from required [[v:ST-]] staircases).",
                        "Do not put [[p:BUD-GBP-FS-MOE-Staircase_ID]] on ordinary rooms that are not staircases / exit routes.",
                        "Short contains-keywords can false-match unrelated room names (e.g. any name containing [[v:PC]] is treated as Protected Corridor). Prefer full wording [[v:Protected Corridor]], or avoid embedding [[v:PC]] / [[v:ST-]] / [[v:STAIR]] inside unrelated names.",
                        "Excluded room names (exact, case-insensitive — not treated as exit-route rooms): [[v:toilet]], [[v:P.D.]], [[v:Fireman Lift]].",
                        "Defined in source but not used by current name-matching export: [[v:DEPLUX]], [[v:DEPLUX-]], [[v:LOWER_IN_ST]], [[v:UPPER_IN_ST]].",
                        "[[p:BUD-GBP-FS-FRC-Sprinkler_Protected]] belongs in Project Information (not on compartments). Enter the matching [[p:BUD-GBP-Common-Premises_Location]] value(s). If more than one, separate with [[v:,]] (comma). Leave blank if none. This drives Discharge Value (Table B3 vs B4), not compartment drawing.",
                        "Watch Exit Route and Ultimate Place of Safety videos for modelling / tagging conventions."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.UltimatePlaceOfSafety
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-exit-doors",
                    Title = "Exit doors",
                    RelatedFunctions = "Nos. and width of exits / Exit Door FRR",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "Mark fire-escape doors and related door properties in [[s:11. Door Schedule (BUD-GBP-Door)]].\n\n" +
                               "1. Set [[p:BUD-GBP-FS-MOE-Exit_Door]] = [[v:Yes]] for each means-of-escape door.\n" +
                               "2. Fill [[p:BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal]] / [[p:BUD-GBP-FS-MOE-Exit_Door_Vision_Panel]] as required.\n" +
                               "3. Enter [[p:BUD-GBP-FS-FRC_FRR]] using Stability / Integrity / Insulation in minutes, separated by \"/\".",
                    Where = "[[s:11. Door Schedule (BUD-GBP-Door)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-MOE-Exit_Door]] = [[v:Yes]] for MOE exit doors",
                        "[[p:BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal]] = [[v:Yes]] / [[v:No]]",
                        "[[p:BUD-GBP-FS-MOE-Exit_Door_Vision_Panel]] = [[v:Yes]] / [[v:No]]",
                        "[[p:BUD-GBP-FS-MOE-2_Way_Exit]] when a two-way exit condition applies",
                        "[[p:BUD-GBP-FS-FRC_FRR]] format: [[v:Stability/Integrity/Insulation]] (minutes; use [[v:-]] if that criterion is not required)"
                    },
                    TeachingTips = new List<string>
                    {
                        "FRR examples for doors: [[v:60/60/60]], [[v:120/120/120]], [[v:240/240/240]], [[v:-/60/60]], [[v:-/120/120]].",
                        "Meaning: first number = Stability, second = Integrity, third = Insulation (minutes). [[v:-]] = no requirement for that part.",
                        "Typical exit door into a protected staircase / lobby often uses [[v:60/60/60]] or higher, matching the required FRR of the compartment / exit route.",
                        "Smoke seal / vision panel are separate Yes/No parameters — do not put Y/N inside [[p:BUD-GBP-FS-FRC_FRR]]. Use only three parts: [[v:Stability/Integrity/Insulation]].",
                        "From Room / To Room columns help verify the door connects the correct exit route rooms."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.ExitDoor
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-staircases",
                    Title = "Required / FRS staircases",
                    RelatedFunctions = "Staircase distance / Fire protection / FRS",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "On staircase rooms in [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]], set staircase identity and protection type flags used by MOE / FRC / MOA checks.",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-MOE-Staircase_ID]]",
                        "[[p:BUD-GBP-FS-Stair-Scissors_Staircase]] = [[v:Yes]] when scissors staircase",
                        "[[p:BUD-GBP-FS-Stair-Pressurised_Staircase]] = [[v:Yes]] when pressurised",
                        "[[p:BUD-GBP-FS-Stair-Ventilated_Staircase]] = [[v:Yes]] when ventilated",
                        "[[p:BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway]] = [[v:Yes]] for FRS"
                    },
                    TeachingTips = new List<string>
                    {
                        "Internal staircases serving as means of escape also need clear Room [[p:Name]] + [[p:BUD-GBP-FS-MOE-Staircase_ID]]."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RequiredStaircase
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-compartments",
                    Title = "Fire compartments",
                    RelatedFunctions = "Compartment table",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "Create compartment diagrams under Area Scheme [[s:BUD-GBP-Compartmentation]], place Areas, then fill compartment IDs in [[s:9. Area Schedule (BUD-GBP-Compartmantation)]].",
                    Where = "[[ui:Area Plan]] ([[s:BUD-GBP-Compartmentation]]) → [[s:9. Area Schedule (BUD-GBP-Compartmantation)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-FRC-Compartment]] — compartment ID on compartment Areas (scheme [[s:BUD-GBP-Compartmentation]] only)",
                        "[[p:BUD-GBP-Common-Premises_Location]] / [[p:BUD-GBP-Common-Area_ID]]"
                    },
                    TeachingTips = new List<string>
                    {
                        "Do not put [[p:BUD-GBP-FS-FRC-Compartment]] on Areas that are not under [[s:BUD-GBP-Compartmentation]].",
                        "Schedule name follows Initialisation spelling: [[s:9. Area Schedule (BUD-GBP-Compartmantation)]]."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.FireCompartment
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-fire-rated",
                    Title = "Fire-rated elements",
                    RelatedFunctions = "FRR / Fire separation / Staircase protection",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "Assign fire resistance rating / related flags on fire-rated walls, floors, doors, roofs and framing as required by the design.\n\n" +
                               "Use element properties / schedules (including [[s:11. Door Schedule (BUD-GBP-Door)]] for door FRR).",
                    Where = "Element properties; [[s:11. Door Schedule (BUD-GBP-Door)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-FRC_FRR]] — e.g. [[v:60/60/60]], [[v:120/120/120]], [[v:-/60/60]] on Doors / Walls / Floors / Roofs / Columns / Framing / Windows",
                        "[[p:BUD-GBP-FS-FRC-FRC-Fire_Rated_Paint]] = [[v:Yes]] when fire-rated paint is used",
                        "[[p:BUD-GBP-FS-FRC-Sprinkler_Both_Side]] = [[v:Yes]] on doors when both sides are sprinkler-protected"
                    },
                    TeachingTips = new List<string>
                    {
                        "Same FRR format as doors: [[v:Stability/Integrity/Insulation]], e.g. [[v:60/60/60]], [[v:120/120/120]], [[v:-/60/60]].",
                        "[[v:-]] means that criterion is not required (e.g. [[v:-/120/120]] = no Stability requirement)."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.FireRatedElements
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-refuge-trs",
                    Title = "Refuge / TRS",
                    RelatedFunctions = "Provision of refuge floors",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "If the project has refuge floors / temporary refuge spaces:\n\n" +
                               "• Mark refuge rooms with [[p:BUD-GBP-UFA-Use_2]] = [[v:Refuge Area]]\n" +
                               "• Place TRS family [[v:PRK-___-BUD-TempRefugeSpace-01]] inside the correct Room when temporary refuge space is claimed\n" +
                               "• Ensure clear headroom / geometry is correct for the refuge rooms",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]; place TRS family on floor plans",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-UFA-Use_2]] = [[v:Refuge Area]]",
                        "TRS family [[v:PRK-___-BUD-TempRefugeSpace-01]] (Width / Length type parameters)"
                    },
                    TeachingTips = new List<string>
                    {
                        "Skip this step if the project has no refuge floor / TRS claim."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RoomUseClassification,
                        SmartWizardVideos.ExitRoute
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-eva-moa",
                    Title = "EVA / Fireman's lift / MOA",
                    RelatedFunctions = "Fireman's lift / FRS / EVA facade",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "Prepare Emergency Vehicular Access and fireman's lift / FRS-related inputs when MOA checks are required.\n\n" +
                               "• Name EVA / fireman's lift lobby rooms clearly\n" +
                               "• Set [[p:BUD-GBP-UFA-Use_2]] = [[v:Fireman's Lift Lobby]] where applicable\n" +
                               "• Mark FRS staircases with [[p:BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway]] = [[v:Yes]]",
                    Where = "Floor plans + [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]; EVA Area Plan if used ([[s:BUD-GBP-EVA]])",
                    KeyParameters = new List<string>
                    {
                        "Room [[p:Name]] containing EVA / Fireman's Lift Lobby keywords",
                        "[[p:BUD-GBP-UFA-Use_2]] = [[v:Fireman's Lift Lobby]]",
                        "[[p:BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway]] = [[v:Yes]]",
                        "Area Scheme [[s:BUD-GBP-EVA]] when EVA areas are modelled"
                    },
                    TeachingTips = new List<string>
                    {
                        "Skip if this submission does not claim / check EVA / fireman's lift provision."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.EmergencyVehicularAccess
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-smart-check",
                    Title = "Smart Check (FS)",
                    RelatedFunctions = "MOE / FRC / MOA",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "Run Smart Check for Fire Safety Tool. Select the FS rule groups you want to validate, then fix red / yellow items (double-click to locate).",
                    Where = "[[ui:Smart]] menu → [[ui:Smart Check]] → Fire Safety Tool, or button below",
                    KeyParameters = new List<string>
                    {
                        "Review Rooms / Areas / Doors / Levels under Fire Safety tabs",
                        "Common issues: missing [[p:BUD-GBP-FS-MOE-Staircase_ID]], [[p:BUD-GBP-FS-FRC-Compartment]], exit door flags"
                    },
                    Action = SmartWizardAction.RunSmartCheck,
                    ActionLabel = "Run Smart Check (FS)",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SmartCheck,
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.FireCompartment
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-run-tool",
                    Title = "Run Fire Safety Compliance",
                    RelatedFunctions = "MOE / FRC / MOA",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "When FS parameters look complete, run Fire Safety Compliance Checking from GBP Hub.\n\n" +
                               "Select the required checks (MOE / FRC / MOA) and Run. Typical outputs include nos./width of exits, travel distance, compartment table, staircase protection, building separation, fireman's lift / EVA.",
                    Where = "GBP Hub → Compliance Checking → Fire Safety (MOE / FRC / MOA)",
                    KeyParameters = new List<string>
                    {
                        "MOE: Nos. and width of exits / Travel and dead-end / Distance between staircases / Refuge floors",
                        "FRC: Compartment table / Fire separation / Fire protection for staircases / Separation between buildings",
                        "MOA: Fireman's lift / FRS provision / Distances / Major façade by EVA"
                    },
                    TeachingTips = new List<string>
                    {
                        "Only tick the Compliance items required for this submission.",
                        "Full BD FS video list is on the Buildings Department BIM Video Guides page."
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.AllGuidesIndex,
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.FireCompartment,
                        SmartWizardVideos.EmergencyVehicularAccess
                    }
                }
            };
        }

        /// <summary>
        /// Traditional Chinese copy of BuildCommonSteps. It has the same eight Ids in the same
        /// order with the same Section tags: area-site-area and area-site-coverage are still Area,
        /// and the rest are Common. The same RunInitialisation action and the same
        /// level_subfloor_guide.png resource name appear. Display strings are translated while the
        /// bracketed tokens mostly stay as in the English text, and some non-display fields such as
        /// RelatedFunctions stay in English. Because the two lists are separate literals, the
        /// compiler does not keep them in step. Every structural change must be copied here by
        /// hand.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildCommonStepsZhHant()
        {
            // A new List is built on each call, in the same item order as the English common list.
            // The step 7 and step 8 references in BuildFsStepsZhHant point to the seventh and
            // eighth items here. That order holds only because this list matches BuildCommonSteps
            // position for position.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // The Id stays in English so it matches the English list's common-init
                    // exactly. Only Title, WhatToDo, Where, the key-parameter and tip text, and
                    // ActionLabel are localised. Action remains RunInitialisation, and the Videos
                    // entries reference the same three SmartWizardVideos members in the same
                    // order, so both languages offer identical links.
                    Id = "common-init",
                    Title = "初始化",
                    RelatedFunctions = "parameters / schedules / Area Schemes",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "在輸入資料前，每個模型請執行一次 Initialisation。它會建立共用參數、Area Schemes、明細表、視圖範本及篩選器。\n\n" +
                               "完成後，你應可在 Project Browser 看見 " +
                               "[[s:2. Level Schedule (BUD-GBP-Level)]] 及 " +
                               "[[s:3. Area Schedule (BUD-GBP-GFA)]] 等明細表。",
                    Where = "[[ui:Smart]] 選單 → [[ui:Intialize]]，或按下方按鈕。",
                    KeyParameters = new List<string>
                    {
                        "明細表：[[s:2. Level Schedule (BUD-GBP-Level)]], [[s:3. Area Schedule (BUD-GBP-GFA)]], [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]], [[s:7. Area Schedule (BUD-GBP-SC)]], [[s:1. Area Schedule (BUD-GBP-Site Area)]], …",
                        "Area Schemes：[[s:BUD-GBP-GFA]], [[s:BUD-GBP-SC]], [[s:BUD-GBP-Site Area]], [[s:BUD-GBP-SC of Greenery]], …"
                    },
                    TeachingTips = new List<string>
                    {
                        "每個尚未初始化的項目模型只需執行一次。"
                    },
                    Action = SmartWizardAction.RunInitialisation,
                    ActionLabel = "執行 Initialisation",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.InstallationInitialisation,
                        SmartWizardVideos.OverviewAreaTool,
                        SmartWizardVideos.AllGuidesIndex
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-levels-ready",
                    Title = "樓層已準備",
                    RelatedFunctions = "Storey Schedule / GFA / SF / FS",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "確保 GFA / Storey Schedule / SF 所需的每一層均已建立為 Revit Level。\n\n" +
                               "Floor Plan [[p:Name]]（例如 Q1 2/F）預設為該 Level 的 [[p:Name]]，同一名稱亦會在剖面／立面中出現。",
                    Where = "Project Browser → Levels / Floor Plans / Elevations",
                    KeyParameters = new List<string>
                    {
                        "標準樓層、避難層、R/F、UR/F、轉換層、裙樓、樓梯中間平台（按需要）",
                        "使用清晰的 Level [[p:Name]]，它們會顯示於 Area Plans 及明細表"
                    },
                    TeachingTips = new List<string>
                    {
                        "每當樓板／平台需要計算 GFA 或作 [[p:BUD-GBP-Level-Subfloor]] 分類時，便建立一個 Level。"
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.StoreyFlatSchedule }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-level-params",
                    Title = "樓層參數",
                    RelatedFunctions = "Storey & Flat Schedule",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "在 [[s:2. Level Schedule (BUD-GBP-Level)]] 中設定 Level 參數。" +
                               "請參閱圖示中的 [[p:BUD-GBP-Level-Subfloor]] / [[p:BUD-GBP-Level-Roof_Over_highest_UFS]] 範例。",
                    Where = "[[s:2. Level Schedule (BUD-GBP-Level)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Premises_Location]] — 座數／裙樓名稱",
                        "[[p:BUD-GBP-Level-Subfloor]] = （留空）→ 標準樓層",
                        "[[p:BUD-GBP-Level-Subfloor]] = [[v:Subfloor Level]] → 例如 UR/F",
                        "[[p:BUD-GBP-Level-Subfloor]] = [[v:Subfloor Level with GFA]] → 轉換層、樓梯平台、裙樓 G/F（H/L）、R/F",
                        "[[p:BUD-GBP-Level-Roof_Over_highest_UFS]] = [[v:Yes]] → 主 R/F",
                        "[[p:BUD-GBP-Level-Parent_Level]]（如使用）",
                        "[[p:BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease]]（可選）"
                    },
                    TeachingTips = new List<string>
                    {
                        "Level 上的 [[p:BUD-GBP-Common-Premises_Location]] 之後必須與該層的 Rooms / Areas 相符。"
                    },
                    ImageResourceName = "DorriVel.Resources.level_subfloor_guide.png",
                    ImageSectionTitle = "樓層設定範例",
                    ImageCaption = "範例：座數、轉換層、裙樓及樓梯平台上的 [[p:BUD-GBP-Level-Subfloor]] / [[p:BUD-GBP-Level-Roof_Over_highest_UFS]]。",
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.StoreyFlatSchedule }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-area-plans",
                    Title = "GFA Area Plans 及 Areas",
                    RelatedFunctions = "GFA",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "為所需 Level 建立 GFA 圖則，然後放置 Areas。\n\n" +
                               "1. [[ui:Architecture]] → [[ui:Area]] → [[ui:Area Plan]] → Type [[s:BUD-GBP-GFA]] → 選取 Level → OK。\n" +
                               "2. 為每個區域繪製 [[ui:Area Boundary]]（用途／寬免／MiC 等）。\n" +
                               "3. [[ui:Area]] → 在每個邊界內點擊以放置 Areas；以 [[ui:Tag All Not Tagged]] 加上標籤。\n" +
                               "4. 在 [[s:3. Area Schedule (BUD-GBP-GFA)]] 填寫識別欄位（需要時按 Level 篩選）。",
                    Where = "[[ui:Architecture]] → [[ui:Area]] → [[ui:Area Plan]]（[[s:BUD-GBP-GFA]]）；然後 [[s:3. Area Schedule (BUD-GBP-GFA)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Area_ID]] — 於 Area Tag／明細表輸入",
                        "[[p:BUD-GBP-Common-Premises_Location]] — 座數／裙樓（可透過明細表分組批量填寫）",
                        "[[p:Name]] — Area 名稱（Smart Input 用以建議 GFA／Concession）",
                        "[[p:BUD-GBP-Common-Premises_ID]] — 一般為單位／住宅單位編號",
                        "[[p:BUD-GBP-GFA-GFA_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_Definition]] — 稍後於 Area Tool 步驟（或 Smart Input）填寫"
                    },
                    TeachingTips = new List<string>
                    {
                        "Floor Plan [[p:Name]] 預設等同 Level [[p:Name]]。",
                        "為 Areas 使用清晰名稱（例如 Balcony、AHU、LMR），使 Smart Input 可配對及填寫 GFA 參數。",
                        "在 Area Schedule：按 Level 篩選；按 [[p:BUD-GBP-Common-Area_ID]] 排序。批量填寫 [[p:BUD-GBP-Common-Premises_Location]]：Sorting/Grouping → 取消勾選 Itemize every instance → 按 [[p:BUD-GBP-Common-Premises_Location]] 排序 → 填寫一次 → 再次 itemize。",
                        "將明細表拖到畫面底部，以便與 Area Plan 平行輸入。",
                        "下一步：準備 Site Area 及 Site Coverage 圖則，然後放置 Rooms。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.GrossFloorArea,
                        SmartWizardVideos.OverviewAreaTool,
                        SmartWizardVideos.SmartInput
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-site-area",
                    Title = "Site Area Plan",
                    RelatedFunctions = "Site Area",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "完成 GFA 圖則後，建立 Site Area 圖則、定義邊界、放置 Area，然後填寫 Site Area 明細表參數。",
                    Where = "[[ui:Area Plan]]（[[s:BUD-GBP-Site Area]]）→ [[s:1. Area Schedule (BUD-GBP-Site Area)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Site-Site_Area_Definition]]",
                        "[[p:BUD-GBP-Site-Class_of_Site]]",
                        "[[p:BUD-GBP-Site-Mean_Street_Level]]"
                    },
                    TeachingTips = new List<string>
                    {
                        "[[ui:Architecture]] → [[ui:Area]] → [[ui:Area Plan]] → Type [[s:BUD-GBP-Site Area]]。",
                        "以 [[ui:Area Boundary]] 定義 Site Area，然後建立 Area 物件。"
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SiteInformation }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-site-coverage",
                    Title = "Site Coverage Plan",
                    RelatedFunctions = "Site Coverage / Greenery / Flexible SC",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "建立 [[s:BUD-GBP-SC]] Area Plans（例如平均街道水平以上 15m 的住宅 SC）。" +
                               "定義主要有上蓋面積及寬免面積（露台、UP、較闊走廊、MiC 等），然後填寫 SC 明細表。\n\n" +
                               "如項目申請，亦請準備 [[s:BUD-GBP-SC of Greenery]] / Flexible SC。",
                    Where = "[[ui:Area Plan]]（[[s:BUD-GBP-SC]]）→ [[s:7. Area Schedule (BUD-GBP-SC)]]；如適用，[[s:5. Area Schedule (BUD-GBP-SC of Greenery)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Premises_Location]]",
                        "[[p:BUD-GBP-Common-Premises_ID]]",
                        "[[p:BUD-GBP-Common-Area_ID]]",
                        "[[p:BUD-GBP-SC-Site_Coverage_Definition]]",
                        "[[p:BUD-GBP-GFA-GFA_Definition]]（SC 項目按需要）",
                        "[[p:BUD-GBP-SC-Level]] — 必須與相應 GFA 寬免項目的 Level 相符"
                    },
                    TeachingTips = new List<string>
                    {
                        "按適用情況，從主要有上蓋面積排除露台／UP／預製牆／幕牆／飾面／突出物。",
                        "[[p:BUD-GBP-SC-Level]] 應與相關 GFA 寬免項目所用的 Level 一致。",
                        "如 GFA Concession 項目的 Levels 有更改，可於之後再檢視 SC。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SiteCoverage,
                        SmartWizardVideos.SiteCoverageGreenery,
                        SmartWizardVideos.FlexibleSiteCoverage
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-place-rooms",
                    Title = "放置 Rooms",
                    RelatedFunctions = "UFA / UFS",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "在 Area Tool 所需的相關 Levels 放置 Rooms（UFA / UFS）。\n\n" +
                               "如已知道佈局，亦請現在放置廁所／服務房間；若稍後繼續使用 Sanitary Fitments Tool，便會需要它們。",
                    Where = "[[ui:Room]] 工具／圖則；然後 [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "涵蓋 UFA/UFS 空間（如已知亦包括廁所／服務房間）",
                        "Room Area > 0；Level 正確",
                        "廁所 Room [[p:Name]] 可包括 Toilet / WC / LAV / bath / powder 等（有助稍後 Smart Check / SF）"
                    },
                    TeachingTips = new List<string>
                    {
                        "Area Tool 不可略過 Rooms：UFA / UFS 由 Rooms 產生。"
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.UfaUfs }
                },
                new SmartWizardStepDefinition
                {
                    Id = "common-room-identity",
                    Title = "通用 Room 識別資料",
                    RelatedFunctions = "Premises / UFA",
                    Section = SmartWizardSection.Common,
                    WhatToDo = "在 Rooms 填寫通用識別資料。[[p:BUD-GBP-Common-Premises_Location]] 應與 Level 相符。",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-Common-Premises_Location]]",
                        "[[p:BUD-GBP-Common-Premises_ID]]",
                        "[[p:BUD-GBP-Common-Multiplex_ID]]",
                        "[[p:BUD-GBP-Common-Area_ID]]",
                        "[[p:Name]]"
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.UfaUfs }
                }
            };
        }

        /// <summary>
        /// Traditional Chinese copy of BuildAreaSteps, with the same five Ids, Sections and Actions
        /// (RunSmartInput, RunSmartCheck, ContinueToSfTool) at the same positions. Two data sources
        /// get language arguments here. BuildSmartInputReferenceRows receives TraditionalChinese.
        /// The concession checklist comes from
        /// SmartWizardVideos.GetGfaConcessionChecklist(TraditionalChinese) instead of the
        /// GfaConcessionChecklist member that the English builder reads.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildAreaStepsZhHant()
        {
            // The List is allocated fresh per call. Its initializers run
            // BuildSmartInputReferenceRows and GetGfaConcessionChecklist each time, so any cost in
            // those calls is paid on every GetAreaSteps call with TraditionalChinese. The ToList
            // after GetGfaConcessionChecklist gives this step its own List copy of whatever
            // sequence that method returns.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // This matches area-gfa-fields in the English list. ReferenceRows is built
                    // with SmartWizardLanguage.TraditionalChinese, so the table's row text follows
                    // this builder rather than the getter's argument. The ReferenceTableTitle
                    // string here is written in Chinese to match. The RunSmartInput action and the
                    // three Videos entries are identical to the English step.
                    Id = "area-gfa-fields",
                    Title = "GFA 參數",
                    RelatedFunctions = "GFA / Smart Input",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "在 [[s:3. Area Schedule (BUD-GBP-GFA)]] 完成 GFA 分類。" +
                               "Smart Input 會按 [[p:Name]] 關鍵字（下表）配對，以填寫 " +
                               "[[p:BUD-GBP-GFA-GFA_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_Definition]]。\n\n" +
                               "如項目有不計入／寬免面積，請繼續至 GFA Concession Items 清單並觀看相應項目影片。",
                    Where = "[[s:3. Area Schedule (BUD-GBP-GFA)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:Name]] — Area 名稱（Smart Input 讀取此欄）",
                        "[[p:BUD-GBP-GFA-GFA_Definition]] — 例如 [[v:Domestic area]]、[[v:Non-domestic area]]，或不計入值如 [[v:Domestic area to be disregarded from GFA calculations]]",
                        "[[p:BUD-GBP-GFA-GFA_Concession_Definition]] — 不計入面積的 PNAP APP-151 項目",
                        "[[p:BUD-GBP-GFA-GFA_Concession_2_Definition]] — 如適用的 Dedication / MiC",
                        "[[p:BUD-GBP-GFA-Function_of_Area]]（如適用）",
                        "需要時的額外欄位：[[p:BUD-GBP-GFA-AHU_Serving_Zone]] / [[p:BUD-GBP-GFA-Carpark_Zone]] / [[p:BUD-GBP-GFA-Trellis_Location]] / [[p:BUD-GBP-UFA-UFA_Definition]], …"
                    },
                    TeachingTips = new List<string>
                    {
                        "Smart Input 由 Area [[p:Name]] 驅動（不是 Room [[p:Name]]）。",
                        "使用參考表中的關鍵字命名 Area（字詞邊界配對、不分大小寫）。",
                        "應計 GFA：在 [[p:BUD-GBP-GFA-GFA_Definition]] 選取 [[v:Domestic area]] 或 [[v:Non-domestic area]]。",
                        "不計入 GFA：選取不計入的 [[p:BUD-GBP-GFA-GFA_Definition]] 值，然後設定 [[p:BUD-GBP-GFA-GFA_Concession_Definition]]（APP-151 項目編號）。"
                    },
                    ReferenceTableTitle = "Smart Input 規則 — Area Name 關鍵字 → GFA Definition / Concession",
                    ReferenceRows = SmartWizardStepDefinition.BuildSmartInputReferenceRows(SmartWizardLanguage.TraditionalChinese),
                    Action = SmartWizardAction.RunSmartInput,
                    ActionLabel = "執行 Smart Input",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.GrossFloorArea,
                        SmartWizardVideos.SmartInput,
                        SmartWizardVideos.SmartImport
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-gfa-concession-checklist",
                    Title = "GFA Concession Items",
                    RelatedFunctions = "GFA Concession (APP-151)",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "勾選本項目出現的每一項寬免項目。開啟項目影片以了解如何建模／輸入參數。\n\n" +
                               "只勾選實際申請的項目；未勾選的項目可略過。",
                    Where = "[[s:3. Area Schedule (BUD-GBP-GFA)]] — [[p:BUD-GBP-GFA-GFA_Concession_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_2_Definition]] 及相關 zone 欄位",
                    KeyParameters = new List<string>
                    {
                        "每個申請項目：設定 [[p:BUD-GBP-GFA-GFA_Definition]]（不計入）+ [[p:BUD-GBP-GFA-GFA_Concession_Definition]]",
                        "請參閱每個清單項目旁的 Notes，以了解額外參數（[[p:BUD-GBP-GFA-Carpark_Zone]], [[p:BUD-GBP-GFA-AHU_Serving_Zone]], [[p:BUD-GBP-Common-Premises_ID]], [[p:BUD-GBP-Common-Multiplex_ID]], Trellis, MiC, …）"
                    },
                    TeachingTips = new List<string>
                    {
                        "完整 BD 影片清單：Buildings Department BIM Video Guides 網頁（下方按鈕）。",
                        "Site Area / Site Coverage 已較早準備；如寬免 Levels 有更改，請重檢 [[p:BUD-GBP-SC-Level]]。"
                    },
                    ChecklistItems = SmartWizardVideos.GetGfaConcessionChecklist(
                        SmartWizardLanguage.TraditionalChinese).ToList(),
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.AllGuidesIndex,
                        SmartWizardVideos.GrossFloorArea
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-smart-check",
                    Title = "Smart Check（Area）",
                    RelatedFunctions = "GFA / SC / UFA & UFS",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "執行 Area Tool 的 Smart Check。修正紅色／黃色項目（按兩下以定位）。",
                    Where = "[[ui:Smart]] 選單 → [[ui:Smart Check]] → Area Tool，或下方按鈕",
                    KeyParameters = new List<string> { "檢視 Area / Room / Level 分頁" },
                    Action = SmartWizardAction.RunSmartCheck,
                    ActionLabel = "執行 Smart Check（Area）",
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SmartCheck }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-run-tool",
                    Title = "執行 Area Tool",
                    RelatedFunctions = "GFA, SC, UFA & UFS",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "參數看似完整後，執行 Area Tool 以產生計算 Excel。",
                    Where = "GBP Hub → Compliance Checking → Area",
                    KeyParameters = new List<string>
                    {
                        "指令：Area",
                        "輸出：GFA / SC / UFA 計算結果"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.OverviewAreaTool,
                        SmartWizardVideos.AllGuidesIndex
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "area-done-optional-next",
                    Title = "Area Tool 已完成",
                    RelatedFunctions = "optional SF / Fire Safety",
                    Section = SmartWizardSection.Area,
                    WhatToDo = "Area Tool 清單已完成。\n\n" +
                               "可選的下一個工具（可略過其中任何一個）：\n" +
                               "• Sanitary Fitments (SF) Tool — Cap. 123I 衛生設備供應\n" +
                               "• Fire Safety Tool — 逃生途徑／耐火結構／MOA\n\n" +
                               "否則可關閉精靈。",
                    Where = "可選 — SF Tool / Fire Safety Tool",
                    KeyParameters = new List<string>
                    {
                        "SF：設備、[[p:BUD-GBP-UFA-Use_1]]、[[p:BUD-GBP-SanFit-SF_Zone]] / [[p:BUD-GBP-SanFit-Toilet_Type]]、Smart Check、執行 SF",
                        "FS：逃生路線／門／樓梯、[[p:BUD-GBP-FS-FRC-Compartment]]、耐火構件、Smart Check、執行 Compliance（MOE / FRC / MOA）"
                    },
                    TeachingTips = new List<string>
                    {
                        "你可先繼續至 SF，或略過 SF 直接前往 Fire Safety。",
                        "[[p:BUD-GBP-UFA-Use_1]] / [[p:BUD-GBP-UFA-Use_2]] 由 SF 及 Fire Safety 共用。"
                    },
                    Action = SmartWizardAction.ContinueToSfTool,
                    ActionLabel = "繼續至 SF Tool 清單",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SanitaryFitments,
                        SmartWizardVideos.RoomUseClassification,
                        SmartWizardVideos.AllGuidesIndex
                    }
                }
            };
        }

        /// <summary>
        /// Traditional Chinese copy of BuildSfSteps. It keeps the six Ids in the same order, the
        /// sf-fixtures image resource name unchanged, RunSmartCheck on sf-smart-check and
        /// ContinueToFsTool on sf-done-optional-fs. Only display strings, ImageSectionTitle,
        /// ImageCaption and ActionLabel are localised, so the two lists behave alike apart from
        /// what the user reads.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildSfStepsZhHant()
        {
            // A fresh List per call, ordered exactly like BuildSfSteps. Position-based logic
            // written against one language therefore holds for the other. For example, index 2 in
            // both lists is sf-link-toilets and index 4 is sf-run-tool.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // This has the same Id and the same ImageResourceName string as the English
                    // sf-fixtures, so both languages show one image. The Function Type codes and
                    // family naming pattern inside the text stay in their English form. Only the
                    // surrounding explanation is translated, so a change to the codes must be made
                    // in both builders.
                    Id = "sf-fixtures",
                    Title = "載入及放置衛生設備",
                    RelatedFunctions = "Sanitary Fitment count",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "SF Tool 按 family Category 及 Function Type 計算衛生設備（請參閱下方命名圖）。\n\n" +
                               "1. [[ui:Insert]] → [[ui:Load Family]] → 選取衛生設備 family → Open。\n" +
                               "2. 從 Project Browser 將 families 拖至平面圖（正確的 Rooms 內）。\n" +
                               "3. 重複至所有設備均已放置。\n\n" +
                               "Family 名稱格式：PLM - <Function Type> - <Originator> - <Descriptor 1> - <Descriptor 2>\n" +
                               "Accessible 小便器：Descriptor 1 必須為 [[v:Accessible]]。",
                    Where = "[[ui:Insert]] → [[ui:Load Family]]；Project Browser → 拖至平面圖",
                    KeyParameters = new List<string>
                    {
                        "Category 必須為 [[v:PLM]]",
                        "Function Type：[[v:WCS]]（WC）、[[v:SNK]]（洗滌盆／面盆）、[[v:URN]]（小便器）、[[v:TUB]]（浴缸）、[[v:SHR]]（淋浴）",
                        "Accessible 小便器：[[v:PLM-URN-…-Accessible-…]]（Descriptor 1 = [[v:Accessible]]）",
                        "將設備放於其所屬的 Room 內"
                    },
                    TeachingTips = new List<string>
                    {
                        "已載入 families 會顯示於 Project Browser（左下角）。",
                        "Category / Function Type 錯誤 → 工具不會計算該設備。"
                    },
                    ImageResourceName = "DorriVel.Resources.sanfit_family_naming.png",
                    ImageSectionTitle = "衛生設備 family 命名",
                    ImageCaption = "Category / Function Type 命名；Accessible 小便器需 Descriptor 1 = [[v:Accessible]]。",
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SanitaryFitments }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-use-classification",
                    Title = "Room 用途分類（Use_1）",
                    RelatedFunctions = "Sanitary provision / FS occupancy",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "SF Tool 與 Fire Safety Tool 共用 [[p:BUD-GBP-UFA-Use_1]] 作用途分類。\n\n" +
                               "開啟 [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]，並為每個 room 設定 [[p:BUD-GBP-UFA-Use_1]]（供衛生設備使用的佔用／用途類別）。",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-UFA-Use_1]] — 每個 room 的用途分類",
                        "[[p:BUD-GBP-UFA-Use_2]]（如適用）"
                    },
                    TeachingTips = new List<string>
                    {
                        "請參閱 BIM Video Guide「Room and Use Classification」了解 [[p:BUD-GBP-UFA-Use_1]] 值。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SanitaryFitments,
                        SmartWizardVideos.RoomUseClassification
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-link-toilets",
                    Title = "將廁所連結至服務單位",
                    RelatedFunctions = "Sanitary Fitment",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "按廁所的供應方式選取連結方法：\n\n" +
                               "A) 獨立男女廁（[[v:Male]] / [[v:Female]] / [[v:Accessible]]）：\n" +
                               "   • 為廁所及其服務的單位設定相同且唯一的 [[p:BUD-GBP-SanFit-SF_Zone]]。\n" +
                               "   • 在廁所 rooms 設定 [[p:BUD-GBP-SanFit-Toilet_Type]] = [[v:Male]] / [[v:Female]] / [[v:Accessible]] / [[v:Male_Accessible]] / [[v:Female_Accessible]]。\n\n" +
                               "B) [[v:Not separate for Male/Female]]（一般住宅／共用）：\n" +
                               "   • 在廁所及所服務單位間配對 [[p:BUD-GBP-Common-Premises_Location]] + [[p:BUD-GBP-Common-Premises_ID]]。\n" +
                               "   • [[p:BUD-GBP-SanFit-Toilet_Type]] = [[v:Domestic]] / [[v:Not separate for Male/Female]] / [[v:Not separate for Male/Female_Accessible]]。\n\n" +
                               "C) 一個廁所服務多於一個單位（例如宿舍／兩個辦公室）：\n" +
                               "   • 在廁所及所有服務單位使用 [[p:BUD-GBP-SanFit-SF_Zone]]（即使廁所並非男女分隔）。",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-SanFit-SF_Zone]] — Sanitary Fitment Zone（情況 A 及 C）",
                        "[[p:BUD-GBP-SanFit-Toilet_Type]] — [[v:Male]] / [[v:Female]] / [[v:Accessible]] / [[v:Male_Accessible]] / [[v:Female_Accessible]] / [[v:Domestic]] / [[v:Not separate for Male/Female]] / [[v:Not separate for Male/Female_Accessible]]",
                        "[[p:BUD-GBP-Common-Premises_Location]] + [[p:BUD-GBP-Common-Premises_ID]] — 情況 B（必須與單位相符）",
                        "可選覆寫：[[p:BUD-GBP-SanFit-Overriding_Person_Count]] / [[p:BUD-GBP-SanFit-Overriding_Occupancy_Factor]] / [[p:BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio]]"
                    },
                    TeachingTips = new List<string>
                    {
                        "當單靠 [[p:BUD-GBP-Common-Premises_ID]] 不足夠時，[[p:BUD-GBP-SanFit-SF_Zone]] 會連結廁所 ↔ 服務 rooms。",
                        "廁所 rooms 必須填寫 [[p:BUD-GBP-SanFit-Toilet_Type]]，供 Smart Check / SF Tool 使用。"
                    },
                    Videos = new List<SmartWizardVideoLink> { SmartWizardVideos.SanitaryFitments }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-smart-check",
                    Title = "Smart Check（SF）",
                    RelatedFunctions = "Sanitary Fitment",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "執行 Sanitary Fitments Tool 的 Smart Check。修正缺少的 [[p:BUD-GBP-SanFit-SF_Zone]] / [[p:BUD-GBP-SanFit-Toilet_Type]] / Premises 連結（按兩下以定位）。",
                    Where = "[[ui:Smart]] 選單 → [[ui:Smart Check]] → Sanitary Fitments Tool，或下方按鈕",
                    KeyParameters = new List<string> { "檢視 Sanitary Fitments Tool 分頁下的紅色項目" },
                    Action = SmartWizardAction.RunSmartCheck,
                    ActionLabel = "執行 Smart Check（SF）",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SmartCheck,
                        SmartWizardVideos.SanitaryFitments
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-run-tool",
                    Title = "執行 SF Tool",
                    RelatedFunctions = "Sanitary Fitment",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "執行 Sanitary Fitment Tool 以產生 Excel 結果（男女分隔／不分隔／無障礙供應）。",
                    Where = "GBP Hub → Compliance Checking → Sanitary Fitment",
                    KeyParameters = new List<string>
                    {
                        "指令：SF",
                        "輸出工作表：Not separated for male & female / Separated for male & female / Acc WC and Urinal provision"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SanitaryFitments,
                        SmartWizardVideos.AllGuidesIndex
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "sf-done-optional-fs",
                    Title = "SF Tool 已完成",
                    RelatedFunctions = "optional Fire Safety",
                    Section = SmartWizardSection.SanitaryFitments,
                    WhatToDo = "Sanitary Fitments 清單已完成。\n\n" +
                               "如本項目亦需 Fire Safety 檢查，請繼續至 Fire Safety Tool 清單。\n\n" +
                               "否則可關閉精靈。",
                    Where = "可選 — Fire Safety Tool",
                    KeyParameters = new List<string>
                    {
                        "FS 涵蓋逃生路線／門／樓梯、間隔、耐火構件、EVA / MOA，然後執行 Compliance Checking"
                    },
                    TeachingTips = new List<string>
                    {
                        "已為 SF 填寫的 [[p:BUD-GBP-UFA-Use_1]] / [[p:BUD-GBP-UFA-Use_2]] 亦應支援 Fire Safety 的佔用／避難分類。"
                    },
                    Action = SmartWizardAction.ContinueToFsTool,
                    ActionLabel = "繼續至 Fire Safety 清單",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RoomUseClassification,
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.AllGuidesIndex
                    }
                }
            };
        }

        /// <summary>
        /// Traditional Chinese copy of BuildFsSteps. It has ten steps with the same Ids, all tagged
        /// FireSafety, and only fs-smart-check carries an Action (RunSmartCheck). The Videos lists
        /// reference the same SmartWizardVideos members in the same order as the English twin.
        /// Keeping the two aligned by position lets a step index chosen in one language address the
        /// same step in the other.
        /// </summary>
        private static IReadOnlyList<SmartWizardStepDefinition> BuildFsStepsZhHant()
        {
            // A new List each call, with item order matching BuildFsSteps. fs-smart-check sits
            // second to last and fs-run-tool last, and the run step has no Action in either
            // language.
            return new List<SmartWizardStepDefinition>
            {
                new SmartWizardStepDefinition
                {
                    // As in the English twin, this text cites step 7 and step 8 by number. The
                    // numbers depend on common-place-rooms and common-room-identity staying
                    // seventh and eighth in BuildCommonStepsZhHant. Moving either of those steps
                    // requires editing this string and its English counterpart together.
                    Id = "fs-use-classification",
                    Title = "Room／用途分類",
                    RelatedFunctions = "Discharge Value / Fire separation",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "請先完成步驟 7（放置 Rooms）及步驟 8（通用 Room 識別資料）— 用途分類前，Rooms 必須已存在並有正確的 premises 識別。\n\n" +
                               "確認 Fire Safety 計算所用的佔用／用途分類。\n\n" +
                               "在 [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]] 為每個 room 設定 [[p:BUD-GBP-UFA-Use_1]]。\n" +
                               "需要時設定 [[p:BUD-GBP-UFA-Use_2]]（例如 [[v:Refuge Area]]、[[v:Fireman's Lift Lobby]]、[[v:Notional Exit Route]]、[[v:Discharge Point]]）。",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-UFA-Use_1]] — 主要用途／佔用分類",
                        "[[p:BUD-GBP-UFA-Use_2]] — [[v:Notional Exit Route]] / [[v:Special Hazard]] / [[v:Circulation Area]] / [[v:Discharge Point]] / [[v:Fireman's Lift Lobby]] / [[v:Refuge Area]] / [[v:Balcony Approach]]",
                        "[[p:BUD-GBP-Common-Premises_Location]] / [[p:BUD-GBP-Common-Premises_ID]] 應已與 Level／單位識別相符"
                    },
                    TeachingTips = new List<string>
                    {
                        "請先完成步驟 7 及 8（放置 Rooms + 通用 Room 識別資料）。",
                        "相同的 Use_1 / Use_2 欄位亦與 SF Tool 共用。",
                        "[[p:BUD-GBP-UFA-Use_2]] 下的 [[v:Refuge Area]] 用於與避難層相關的檢查。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RoomUseClassification
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-exit-routes",
                    Title = "逃生路線及終極安全地點",
                    RelatedFunctions = "Travel / Dead-end / Discharge Value",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "按 Room [[p:Name]] 識別逃生 rooms，讓 FS export / Smart Check 可辨認。配對規則來自 Fire Safety DataExporter。\n\n" +
                               "精確的 Room [[p:Name]]（整個名稱必須相符）：\n" +
                               "• [[v:UPS]] — 必須完全相符（FS export 區分大小寫：名稱必須正確為 [[v:UPS]]）\n\n" +
                               "Room [[p:Name]] 包含的字串（不分大小寫；關鍵字可出現於名稱任何位置）：\n" +
                               "• 樓梯：[[v:STAIRCASE]], [[v:STAIR]], [[v:ST-]]\n" +
                               "• 防護走廊：[[v:Protected Corridor]], [[v:PC]]\n" +
                               "• 防護大堂：[[v:Protected Lobby]]\n" +
                               "• 消防員升降機大堂：[[v:FS Lobby]], [[v:Fireman's Lift Lobby]]\n" +
                               "• EVA：[[v:EVA]]\n\n" +
                               "並按需要在 [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]] 填寫 MOE 欄位。\n" +
                               "在 Project Information 設定項目的灑水系統覆蓋範圍；它會影響 Discharge Value（Table B3 或 B4）。",
                    Where = "平面圖 + [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]；Project Information",
                    KeyParameters = new List<string>
                    {
                        "精確：Room [[p:Name]] = [[v:UPS]]",
                        "包含：[[v:STAIRCASE]] / [[v:STAIR]] / [[v:ST-]]（例如 [[v:ST-01]], [[v:STAIRCASE A]]）",
                        "包含：[[v:Protected Corridor]] / [[v:PC]]",
                        "包含：[[v:Protected Lobby]]",
                        "包含：[[v:FS Lobby]] / [[v:Fireman's Lift Lobby]]",
                        "包含：[[v:EVA]]（EVA scheme 亦使用 Area [[p:Name]]）",
                        "[[p:BUD-GBP-FS-MOE-Staircase_ID]] — 所需樓梯必填（Smart Check：名稱有 [[v:ST-]] 而沒有 [[v:INT-ST]]）",
                        "[[p:BUD-GBP-FS-MOE-Overriding_Person_Count]] — 必須覆寫人數時計",
                        "[[p:BUD-GBP-UFA-Use_2]] = [[v:Discharge Point]]（可取代將 room 命名為 [[v:UPS]]，供計算辨認 discharge / UPS）",
                        "[[p:BUD-GBP-FS-FRC-Sprinkler_Protected]] — Project Information（輸入 [[p:BUD-GBP-Common-Premises_Location]] 值；供 Discharge Value 使用）"
                    },
                    TeachingTips = new List<string>
                    {
                        "內部樓梯：在名稱使用 [[v:INT-ST]]（Smart Check 對 [[v:INT-ST]] 與所需 [[v:ST-]] 樓梯有不同處理）。",
                        "不要在非樓梯／逃生路線的一般 rooms 填寫 [[p:BUD-GBP-FS-MOE-Staircase_ID]]。",
                        "短的 contains 關鍵字或會錯配不相關 room 名稱（例如任何含 [[v:PC]] 的名稱均會當作 Protected Corridor）。宜使用完整字詞 [[v:Protected Corridor]]，或避免在無關名稱嵌入 [[v:PC]] / [[v:ST-]] / [[v:STAIR]]。",
                        "排除 room 名稱（精確、不分大小寫，不視作逃生路線 rooms）：[[v:toilet]], [[v:P.D.]], [[v:Fireman Lift]]。",
                        "於 source 有定義但現時 name-matching export 未使用：[[v:DEPLUX]], [[v:DEPLUX-]], [[v:LOWER_IN_ST]], [[v:UPPER_IN_ST]]。",
                        "[[p:BUD-GBP-FS-FRC-Sprinkler_Protected]] 應填於 Project Information（不是間隔）。輸入相符的 [[p:BUD-GBP-Common-Premises_Location]] 值；如多於一個，請以 [[v:,]]（逗號）分隔。沒有則留空。此設定影響 Discharge Value（Table B3 或 B4），不是繪製間隔。",
                        "請觀看 Exit Route 及 Ultimate Place of Safety 影片，了解建模／標籤慣例。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.UltimatePlaceOfSafety
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-exit-doors",
                    Title = "逃生門",
                    RelatedFunctions = "Nos. and width of exits / Exit Door FRR",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "在 [[s:11. Door Schedule (BUD-GBP-Door)]] 標記逃生門及相關門屬性。\n\n" +
                               "1. 為每扇逃生門設定 [[p:BUD-GBP-FS-MOE-Exit_Door]] = [[v:Yes]]。\n" +
                               "2. 按需要填寫 [[p:BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal]] / [[p:BUD-GBP-FS-MOE-Exit_Door_Vision_Panel]]。\n" +
                               "3. 使用 Stability / Integrity / Insulation（分鐘）輸入 [[p:BUD-GBP-FS-FRC_FRR]]，並以 \"/\" 分隔。",
                    Where = "[[s:11. Door Schedule (BUD-GBP-Door)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-MOE-Exit_Door]] = [[v:Yes]]（MOE 逃生門）",
                        "[[p:BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal]] = [[v:Yes]] / [[v:No]]",
                        "[[p:BUD-GBP-FS-MOE-Exit_Door_Vision_Panel]] = [[v:Yes]] / [[v:No]]",
                        "[[p:BUD-GBP-FS-MOE-2_Way_Exit]]（如適用雙向出口情況）",
                        "[[p:BUD-GBP-FS-FRC_FRR]] 格式：[[v:Stability/Integrity/Insulation]]（分鐘；該準則不需要時用 [[v:-]]）"
                    },
                    TeachingTips = new List<string>
                    {
                        "門的 FRR 範例：[[v:60/60/60]], [[v:120/120/120]], [[v:240/240/240]], [[v:-/60/60]], [[v:-/120/120]]。",
                        "意思：第一個數字 = Stability、第二個 = Integrity、第三個 = Insulation（分鐘）。[[v:-]] = 該部分無要求。",
                        "通往防護樓梯／大堂的典型逃生門，常用 [[v:60/60/60]] 或更高，並與間隔／逃生路線所需 FRR 相符。",
                        "Smoke seal / vision panel 是獨立 Yes/No 參數；不要在 [[p:BUD-GBP-FS-FRC_FRR]] 內填 Y/N。只使用三部分：[[v:Stability/Integrity/Insulation]]。",
                        "From Room / To Room 欄有助核實該門連接正確的逃生路線 rooms。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.ExitDoor
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-staircases",
                    Title = "所需／FRS 樓梯",
                    RelatedFunctions = "Staircase distance / Fire protection / FRS",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "在 [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]] 的樓梯 rooms，設定 MOE / FRC / MOA 檢查使用的樓梯識別及防護類型標示。",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-MOE-Staircase_ID]]",
                        "[[p:BUD-GBP-FS-Stair-Scissors_Staircase]] = [[v:Yes]]（剪刀梯）",
                        "[[p:BUD-GBP-FS-Stair-Pressurised_Staircase]] = [[v:Yes]]（加壓）",
                        "[[p:BUD-GBP-FS-Stair-Ventilated_Staircase]] = [[v:Yes]]（通風）",
                        "[[p:BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway]] = [[v:Yes]]（FRS）"
                    },
                    TeachingTips = new List<string>
                    {
                        "作為逃生用途的內部樓梯亦需清晰的 Room [[p:Name]] + [[p:BUD-GBP-FS-MOE-Staircase_ID]]。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RequiredStaircase
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-compartments",
                    Title = "防火間隔",
                    RelatedFunctions = "Compartment table",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "在 Area Scheme [[s:BUD-GBP-Compartmentation]] 建立間隔圖則、放置 Areas，然後在 [[s:9. Area Schedule (BUD-GBP-Compartmantation)]] 填寫間隔 IDs。",
                    Where = "[[ui:Area Plan]]（[[s:BUD-GBP-Compartmentation]]）→ [[s:9. Area Schedule (BUD-GBP-Compartmantation)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-FRC-Compartment]] — 間隔 Areas 的間隔 ID（僅限 scheme [[s:BUD-GBP-Compartmentation]]）",
                        "[[p:BUD-GBP-Common-Premises_Location]] / [[p:BUD-GBP-Common-Area_ID]]"
                    },
                    TeachingTips = new List<string>
                    {
                        "不要在非 [[s:BUD-GBP-Compartmentation]] 之下的 Areas 填寫 [[p:BUD-GBP-FS-FRC-Compartment]]。",
                        "明細表名稱遵照 Initialisation 的拼寫：[[s:9. Area Schedule (BUD-GBP-Compartmantation)]]。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.FireCompartment
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-fire-rated",
                    Title = "耐火構件",
                    RelatedFunctions = "FRR / Fire separation / Staircase protection",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "按設計要求，為耐火牆、樓板、門、屋頂及骨架設定耐火等級／相關標示。\n\n" +
                               "使用構件屬性／明細表（門 FRR 包括 [[s:11. Door Schedule (BUD-GBP-Door)]]）。",
                    Where = "構件屬性；[[s:11. Door Schedule (BUD-GBP-Door)]]",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-FS-FRC_FRR]] — 例如 Doors / Walls / Floors / Roofs / Columns / Framing / Windows 的 [[v:60/60/60]], [[v:120/120/120]], [[v:-/60/60]]",
                        "[[p:BUD-GBP-FS-FRC-FRC-Fire_Rated_Paint]] = [[v:Yes]]（使用耐火漆時）",
                        "[[p:BUD-GBP-FS-FRC-Sprinkler_Both_Side]] = [[v:Yes]]（門兩側均有灑水保護時）"
                    },
                    TeachingTips = new List<string>
                    {
                        "FRR 格式與門相同：[[v:Stability/Integrity/Insulation]]，例如 [[v:60/60/60]], [[v:120/120/120]], [[v:-/60/60]]。",
                        "[[v:-]] 表示該準則不需要（例如 [[v:-/120/120]] = 無 Stability 要求）。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.FireRatedElements
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-refuge-trs",
                    Title = "避難／TRS",
                    RelatedFunctions = "Provision of refuge floors",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "如項目有避難層／臨時避難空間：\n\n" +
                               "• 以 [[p:BUD-GBP-UFA-Use_2]] = [[v:Refuge Area]] 標記避難 rooms\n" +
                               "• 如申請臨時避難空間，於正確 Room 內放置 TRS family [[v:PRK-___-BUD-TempRefugeSpace-01]]\n" +
                               "• 確保避難 rooms 的淨空高度／幾何正確",
                    Where = "[[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]；於平面圖放置 TRS family",
                    KeyParameters = new List<string>
                    {
                        "[[p:BUD-GBP-UFA-Use_2]] = [[v:Refuge Area]]",
                        "TRS family [[v:PRK-___-BUD-TempRefugeSpace-01]]（Width / Length type parameters）"
                    },
                    TeachingTips = new List<string>
                    {
                        "如項目沒有避難層／TRS 申請，略過此步驟。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.RoomUseClassification,
                        SmartWizardVideos.ExitRoute
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-eva-moa",
                    Title = "EVA／消防員升降機／MOA",
                    RelatedFunctions = "Fireman's lift / FRS / EVA facade",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "如需 MOA 檢查，準備 Emergency Vehicular Access 及消防員升降機／FRS 相關輸入。\n\n" +
                               "• 清晰命名 EVA／消防員升降機大堂 rooms\n" +
                               "• 如適用，設定 [[p:BUD-GBP-UFA-Use_2]] = [[v:Fireman's Lift Lobby]]\n" +
                               "• 以 [[p:BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway]] = [[v:Yes]] 標記 FRS 樓梯",
                    Where = "平面圖 + [[s:6. Room Schedule (BUD-GBP-UFA&UFS)]]；如使用則為 EVA Area Plan（[[s:BUD-GBP-EVA]]）",
                    KeyParameters = new List<string>
                    {
                        "Room [[p:Name]] 包含 EVA / Fireman's Lift Lobby 關鍵字",
                        "[[p:BUD-GBP-UFA-Use_2]] = [[v:Fireman's Lift Lobby]]",
                        "[[p:BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway]] = [[v:Yes]]",
                        "如建模 EVA areas，使用 Area Scheme [[s:BUD-GBP-EVA]]"
                    },
                    TeachingTips = new List<string>
                    {
                        "如本次提交不申請／檢查 EVA／消防員升降機供應，請略過。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.EmergencyVehicularAccess
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-smart-check",
                    Title = "Smart Check（FS）",
                    RelatedFunctions = "MOE / FRC / MOA",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "執行 Fire Safety Tool 的 Smart Check。選取要驗證的 FS rule groups，然後修正紅色／黃色項目（按兩下以定位）。",
                    Where = "[[ui:Smart]] 選單 → [[ui:Smart Check]] → Fire Safety Tool，或下方按鈕",
                    KeyParameters = new List<string>
                    {
                        "檢視 Fire Safety 分頁下的 Rooms / Areas / Doors / Levels",
                        "常見問題：缺少 [[p:BUD-GBP-FS-MOE-Staircase_ID]]、[[p:BUD-GBP-FS-FRC-Compartment]]、逃生門標示"
                    },
                    Action = SmartWizardAction.RunSmartCheck,
                    ActionLabel = "執行 Smart Check（FS）",
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.SmartCheck,
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.FireCompartment
                    }
                },
                new SmartWizardStepDefinition
                {
                    Id = "fs-run-tool",
                    Title = "執行 Fire Safety Compliance",
                    RelatedFunctions = "MOE / FRC / MOA",
                    Section = SmartWizardSection.FireSafety,
                    WhatToDo = "FS 參數看似完整後，從 GBP Hub 執行 Fire Safety Compliance Checking。\n\n" +
                               "選取所需檢查（MOE / FRC / MOA）並執行。典型輸出包括出口數目／闊度、行走距離、間隔表、樓梯防護、建築物分隔、消防員升降機／EVA。",
                    Where = "GBP Hub → Compliance Checking → Fire Safety（MOE / FRC / MOA）",
                    KeyParameters = new List<string>
                    {
                        "MOE：出口數目及闊度／行走及盡端距離／樓梯間距離／避難層",
                        "FRC：間隔表／防火分隔／樓梯防火保護／建築物之間的分隔",
                        "MOA：消防員升降機／FRS 供應／距離／EVA 主要外牆"
                    },
                    TeachingTips = new List<string>
                    {
                        "只勾選本次提交所需的 Compliance 項目。",
                        "完整 BD FS 影片清單見 Buildings Department BIM Video Guides 網頁。"
                    },
                    Videos = new List<SmartWizardVideoLink>
                    {
                        SmartWizardVideos.AllGuidesIndex,
                        SmartWizardVideos.ExitRoute,
                        SmartWizardVideos.FireCompartment,
                        SmartWizardVideos.EmergencyVehicularAccess
                    }
                }
            };
        }
    }
}
