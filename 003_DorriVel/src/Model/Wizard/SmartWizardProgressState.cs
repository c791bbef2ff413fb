/*
 * Plain settable record of Smart Wizard progress. Both lists start empty rather than null, Version
 * defaults to 1 and Language defaults to "en".
 */
using System.Collections.Generic;

namespace DorriVel.Model.Wizard
{
    public class SmartWizardProgressState
    {
        public int Version { get; set; } = 1;
        public string Language { get; set; } = "en";
        public bool IncludeSf { get; set; }
        public bool IncludeFs { get; set; }
        public string SelectedStepId { get; set; }

        public List<string> DoneStepIds { get; set; } = new List<string>();
        public List<string> CheckedItemKeys { get; set; } = new List<string>();
    }
}
