namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// A checklist item as the wizard row shows it, copied from a
    /// <see cref="SmartWizardChecklistItemDefinition"/> by SmartWizardStepItem.FromDefinition; it
    /// carries the same members.
    /// </summary>
    public class SmartWizardChecklistItem : SmartWizardChecklistItemDefinition
    {
    }
}
