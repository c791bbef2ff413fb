using System.Collections.Generic;

namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// One GFA concession item of a step's checklist, as SmartWizardVideos builds it.
    /// </summary>
    public class SmartWizardChecklistItemDefinition
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public string Notes { get; set; }
        public string VideoUrl { get; set; }
        public string VideoTitle { get; set; }
        public List<SmartWizardVideoLink> DocumentLinks { get; set; }
    }
}
