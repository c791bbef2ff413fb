namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// A titled link: a video guide or, in a checklist item's DocumentLinks, a practice-note PDF.
    /// </summary>
    public class SmartWizardVideoLink
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
