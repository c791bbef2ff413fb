/*
 * Defines the enums the smart wizard uses to pick a checklist section, a display language and the
 * next action to run.
 */
namespace DorriVel.Model.Wizard
{
    // ==========================================
    // Helper: Section Definitions & Enums
    // ==========================================
    public enum SmartWizardSection
    {
        /// <summary>
        /// The explicit numbers keep each section's integer value fixed even if members are
        /// reordered or new ones are inserted.
        /// </summary>
        Common = 0,          // 第一節：公共部分
        Area = 1,            // 第二節：面積計算
        SanitaryFitments = 2,// 第三節：衛生潔具
        FireSafety = 3       // 第四節：消防措施
    }

    public enum SmartWizardLanguage
    {
        English,
        TraditionalChinese
    }

    public enum SmartWizardAction
    {
        /// <summary>
        /// None is the first member and gets the value 0, so it is the default of any unset
        /// SmartWizardAction field.
        /// </summary>
        None,
        RunInitialisation,
        RunSmartInput,
        RunSmartCheck,
        ContinueToSfTool,
        ContinueToFsTool
    }
}
