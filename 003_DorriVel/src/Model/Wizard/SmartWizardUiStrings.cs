/*
 * Holds every piece of fixed interface text the wizard shows, as one immutable set per language.
 * Callers get a set from For, which builds a fresh instance from one of two private factory
 * methods on each call, and then read its properties directly. SectionLabel turns a section value
 * into the matching heading from the same set. The two factories assign the same properties in the
 * same order. A property left out of one of them would read as null only in that language, so both
 * lists must be kept in step when text is added.
 */
namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// The class is sealed and every setter is private, so values are fixed once an object
    /// initializer inside this class has run. Code elsewhere can read a set but cannot change or
    /// subclass it.
    /// </summary>
    public sealed class SmartWizardUiStrings
    {
        /// <summary>
        /// WindowTitle has the same text in both language sets.
        /// </summary>
        public string WindowTitle { get; private set; }

        public string TextSize { get; private set; }
        public string DecreaseTextSize { get; private set; }
        public string ResetTextSize { get; private set; }
        public string IncreaseTextSize { get; private set; }
        public string Language { get; private set; }
        /// <summary>
        /// The two language-switch labels are identical in both sets, so the switcher shows the
        /// same two captions whichever language is active.
        /// </summary>
        public string LanguageEnglish { get; private set; }
        public string LanguageTraditionalChinese { get; private set; }

        public string Steps { get; private set; }
        /// <summary>
        /// These are the long continue labels. ContinueToSfShort and ContinueToFsShort further down
        /// carry the same meaning in fewer characters.
        /// </summary>
        public string ContinueToSf { get; private set; }
        public string ContinueToFs { get; private set; }
        public string WhatToDo { get; private set; }
        public string Where { get; private set; }
        public string KeyParameters { get; private set; }
        public string TeachingTips { get; private set; }
        /// <summary>
        /// ColourKeyPrefix carries its own separator: a trailing space after the colon in English,
        /// and a full-width colon in Chinese. Text that follows it is appended with no extra
        /// spacing.
        /// </summary>
        public string ColourKeyPrefix { get; private set; }
        public string ColourKeyParameter { get; private set; }
        public string ColourKeyValue { get; private set; }
        public string ColourKeySchedule { get; private set; }
        public string ColourKeyCommand { get; private set; }
        public string GuideImageTooltip { get; private set; }
        /// <summary>
        /// ReferenceTableIntro embeds [[p:...]] tokens. The token text is exactly the same in both
        /// sets, and only the words around it are translated.
        /// </summary>
        public string ReferenceTableIntro { get; private set; }
        public string ColKeyword { get; private set; }
        /// <summary>
        /// Both column headers keep the English terms in the Chinese set as well.
        /// </summary>
        public string ColGfaDefinition { get; private set; }
        public string ColConcession { get; private set; }
        public string ChecklistTitle { get; private set; }
        public string ChecklistHint { get; private set; }
        public string Video { get; private set; }
        public string MarkDone { get; private set; }
        public string Previous { get; private set; }
        public string Close { get; private set; }
        public string Next { get; private set; }

        public string ContinueToSfShort { get; private set; }
        public string ContinueToFsShort { get; private set; }
        /// <summary>
        /// These four back SectionLabel. In the Chinese set only SectionCommon is translated; the
        /// three tool names stay in English.
        /// </summary>
        public string SectionCommon { get; private set; }
        public string SectionArea { get; private set; }
        public string SectionSf { get; private set; }
        public string SectionFs { get; private set; }
        public string OpenVideoGuide { get; private set; }
        public string ReferenceFallback { get; private set; }
        public string GuideImageFallback { get; private set; }
        public string EmptyGfaDefinition { get; private set; }
        public string EmptyConcession { get; private set; }

        public string Glossary { get; private set; }
        public string GlossaryBack { get; private set; }
        public string GlossaryTitle { get; private set; }
        public string GlossaryHint { get; private set; }
        public string GlossarySearch { get; private set; }
        public string ColParameterName { get; private set; }
        public string ColUsedIn { get; private set; }
        public string ColVariableType { get; private set; }
        public string ColAppliesTo { get; private set; }
        public string ColDetail { get; private set; }
        public string ColOptions { get; private set; }

        public string StepSearchPlaceholder { get; private set; }
        public string StepSearchNoResults { get; private set; }
        /// <summary>
        /// StepSearchMatchedIn ends with no punctuation or space in either language, so any
        /// separator placed after it must be added by the code that shows it.
        /// </summary>
        public string StepSearchMatchedIn { get; private set; }
        /// <summary>
        /// The Field* group names the parts of a step and is kept apart from the WhatToDo, Where,
        /// KeyParameters and TeachingTips headings above, even where the text matches.
        /// FieldKeyParameters already differs from KeyParameters, because the heading adds "/
        /// notes".
        /// </summary>
        public string FieldTitle { get; private set; }
        public string FieldAbout { get; private set; }
        public string FieldWhatToDo { get; private set; }
        public string FieldWhere { get; private set; }
        public string FieldKeyParameters { get; private set; }
        public string FieldTeachingTips { get; private set; }
        public string FieldAction { get; private set; }
        public string FieldChecklist { get; private set; }

        /// <summary>
        /// Only TraditionalChinese selects the Chinese set. English and any other value, including
        /// an undefined enum number, fall back to English. Nothing is cached: two calls return two
        /// distinct objects with equal content, so comparing sets by reference says nothing about
        /// their language.
        /// </summary>
        public static SmartWizardUiStrings For(SmartWizardLanguage language)
        {
            return language == SmartWizardLanguage.TraditionalChinese
                ? ZhHant()
                : English();
        }

        /// <summary>
        /// Maps the four known sections to their headings; for example, SanitaryFitments gives
        /// SectionSf, which is "Sanitary Fitments Tool" in both languages. An unrecognised value
        /// returns an empty string instead of throwing. A new section value therefore needs its own
        /// case and property, or it shows with a blank label.
        /// </summary>
        public string SectionLabel(SmartWizardSection section)
        {
            switch (section)
            {
                case SmartWizardSection.Common: return SectionCommon;
                case SmartWizardSection.Area: return SectionArea;
                case SmartWizardSection.SanitaryFitments: return SectionSf;
                case SmartWizardSection.FireSafety: return SectionFs;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Builds the English set in a single object initializer. The property list here and the
        /// one in ZhHant must name the same properties.
        /// </summary>
        private static SmartWizardUiStrings English()
        {
            return new SmartWizardUiStrings
            {
                WindowTitle = "Smart Wizard",
                TextSize = "Text size",
                DecreaseTextSize = "Decrease text size",
                ResetTextSize = "Reset to 100%",
                IncreaseTextSize = "Increase text size",
                Language = "Language",
                LanguageEnglish = "EN",
                LanguageTraditionalChinese = "繁",
                Steps = "Steps",
                ContinueToSf = "Continue to SF Tool…",
                ContinueToFs = "Continue to Fire Safety…",
                WhatToDo = "What to do",
                Where = "Where",
                KeyParameters = "Key parameters / notes",
                TeachingTips = "Teaching tips",
                ColourKeyPrefix = "Colour key: ",
                ColourKeyParameter = "parameter name",
                ColourKeyValue = "parameter value",
                ColourKeySchedule = "schedule / scheme / plan",
                ColourKeyCommand = "Revit command",
                GuideImageTooltip = "Click to open full-size image",
                ReferenceTableIntro =
                    "Use these keywords in [[p:Name]] (Area Name) so Smart Input can fill " +
                    "[[p:BUD-GBP-GFA-GFA_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_Definition]].",
                ColKeyword = "Area Name keyword(s)",
                ColGfaDefinition = "GFA Definition",
                ColConcession = "GFA Concession",
                ChecklistTitle = "Concession / item checklist",
                ChecklistHint = "Tick items used in this project. Open the video for that item when needed.",
                Video = "Video",
                MarkDone = "Mark this step as done",
                Previous = "Previous",
                Close = "Close",
                Next = "Next",
                ContinueToSfShort = "Continue to SF…",
                ContinueToFsShort = "Continue to FS…",
                SectionCommon = "Common",
                SectionArea = "Area Tool",
                SectionSf = "Sanitary Fitments Tool",
                SectionFs = "Fire Safety Tool",
                OpenVideoGuide = "Open video guide",
                ReferenceFallback = "Reference",
                GuideImageFallback = "Guide image",
                EmptyGfaDefinition = "(empty — fill manually / by other rules)",
                EmptyConcession = "(empty)",
                Glossary = "Glossary",
                GlossaryBack = "Back to steps",
                GlossaryTitle = "Parameter glossary",
                GlossaryHint =
                    "All BUD-GBP parameters from Initialisation: where used, type, detail and options. " +
                    "Parameter names and option values stay in English.",
                GlossarySearch = "Search parameter / detail…",
                ColParameterName = "Parameter name",
                ColUsedIn = "Used in",
                ColVariableType = "Variable type",
                ColAppliesTo = "Applies to",
                ColDetail = "Detail of use",
                ColOptions = "Options",
                StepSearchPlaceholder = "Search steps…",
                StepSearchNoResults = "No matching steps.",
                StepSearchMatchedIn = "Matched in",
                FieldTitle = "Title",
                FieldAbout = "About",
                FieldWhatToDo = "What to do",
                FieldWhere = "Where",
                FieldKeyParameters = "Key parameters",
                FieldTeachingTips = "Teaching tips",
                FieldAction = "Action",
                FieldChecklist = "Checklist"
            };
        }

        /// <summary>
        /// Builds the Traditional Chinese set. Parameter names, option values and [[p:...]] tokens
        /// are left in English, as GlossaryHint itself says. The Chinese text uses full-width
        /// punctuation such as ／, ： and （）.
        /// </summary>
        private static SmartWizardUiStrings ZhHant()
        {
            return new SmartWizardUiStrings
            {
                WindowTitle = "Smart Wizard",
                TextSize = "文字大小",
                DecreaseTextSize = "縮小文字",
                ResetTextSize = "重設為 100%",
                IncreaseTextSize = "放大文字",
                Language = "語言",
                LanguageEnglish = "EN",
                LanguageTraditionalChinese = "繁",
                Steps = "步驟",
                ContinueToSf = "繼續至 SF Tool…",
                ContinueToFs = "繼續至 Fire Safety…",
                WhatToDo = "要做甚麼",
                Where = "在哪裏操作",
                KeyParameters = "主要參數／備註",
                TeachingTips = "提示",
                ColourKeyPrefix = "顏色說明：",
                ColourKeyParameter = "參數名稱",
                ColourKeyValue = "參數值",
                ColourKeySchedule = "明細表／Scheme／圖則",
                ColourKeyCommand = "Revit 指令",
                GuideImageTooltip = "按一下開啟完整尺寸圖片",
                ReferenceTableIntro =
                    "在 [[p:Name]]（Area Name）使用這些關鍵字，讓 Smart Input 可填寫 " +
                    "[[p:BUD-GBP-GFA-GFA_Definition]] / [[p:BUD-GBP-GFA-GFA_Concession_Definition]]。",
                ColKeyword = "Area Name 關鍵字",
                ColGfaDefinition = "GFA Definition",
                ColConcession = "GFA Concession",
                ChecklistTitle = "寬免／項目清單",
                ChecklistHint = "勾選本項目使用的項目。需要時可開啟該項目的影片。",
                Video = "影片",
                MarkDone = "將此步驟標示為完成",
                Previous = "上一步",
                Close = "關閉",
                Next = "下一步",
                ContinueToSfShort = "繼續至 SF…",
                ContinueToFsShort = "繼續至 FS…",
                SectionCommon = "共用準備",
                SectionArea = "Area Tool",
                SectionSf = "Sanitary Fitments Tool",
                SectionFs = "Fire Safety Tool",
                OpenVideoGuide = "開啟影片指南",
                ReferenceFallback = "參考",
                GuideImageFallback = "指南圖片",
                EmptyGfaDefinition = "（空白 — 請手動或以其他規則填寫）",
                EmptyConcession = "（空白）",
                Glossary = "詞彙表",
                GlossaryBack = "返回步驟",
                GlossaryTitle = "參數詞彙表",
                GlossaryHint =
                    "Initialisation 建立的全部 BUD-GBP 參數：使用工具、類型、用途說明及選項。" +
                    "參數名稱與選項值維持英文。",
                GlossarySearch = "搜尋參數／說明…",
                ColParameterName = "參數名稱",
                ColUsedIn = "使用於",
                ColVariableType = "變數類型",
                ColAppliesTo = "套用於",
                ColDetail = "用途說明",
                ColOptions = "選項",
                StepSearchPlaceholder = "搜尋步驟…",
                StepSearchNoResults = "沒有符合的步驟。",
                StepSearchMatchedIn = "匹配於",
                FieldTitle = "標題",
                FieldAbout = "關於",
                FieldWhatToDo = "要做甚麼",
                FieldWhere = "在哪裏操作",
                FieldKeyParameters = "主要參數",
                FieldTeachingTips = "提示",
                FieldAction = "動作",
                FieldChecklist = "清單"
            };
        }
    }
}
