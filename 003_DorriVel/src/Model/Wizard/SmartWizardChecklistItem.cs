using System.Collections.Generic;

namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// A checklist item as the wizard row shows it, copied from a
    /// <see cref="SmartWizardChecklistItemDefinition"/> by SmartWizardStepItem.FromDefinition.
    /// </summary>
    public class SmartWizardChecklistItem
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public string Notes { get; set; }
        public string VideoUrl { get; set; }
        public string VideoTitle { get; set; }
        public List<SmartWizardVideoLink> DocumentLinks { get; set; }
    }
}
