namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// One row of the Smart Input reference table, one property per column under the table's
    /// headings in SmartWizardUiStrings (ColKeyword, ColGfaDefinition, ColConcession).
    /// </summary>
    public class SmartWizardReferenceRow
    {
        public string Keywords { get; set; }
        public string GfaDefinition { get; set; }
        public string Concession { get; set; }
    }
}
