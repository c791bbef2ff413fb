namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// One glossary row as SmartWizardGlossary.Build fills it.
    /// </summary>
    public class SmartWizardGlossaryEntry
    {
        public string Name { get; set; }
        public string UsedIn { get; set; }
        public string VariableType { get; set; }
        public string AppliesTo { get; set; }
        public string Detail { get; set; }
        public string Options { get; set; }
    }
}
