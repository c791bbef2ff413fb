using System.Collections.Generic;
using System.Linq;
using DorriVel.Model.Rules;

namespace DorriVel.Model.Wizard
{
    /// <summary>
    /// One wizard step as SmartWizardSteps builds it; SmartWizardStepItem.FromDefinition turns it
    /// into the row the wizard shows.
    /// </summary>
    public class SmartWizardStepDefinition
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string RelatedFunctions { get; set; }
        public SmartWizardSection Section { get; set; }
        public string WhatToDo { get; set; }
        public string Where { get; set; }
        public List<string> KeyParameters { get; set; }
        public List<string> TeachingTips { get; set; }
        public string ReferenceTableTitle { get; set; }
        public List<SmartWizardReferenceRow> ReferenceRows { get; set; }
        public string ImageResourceName { get; set; }
        public string ImageSectionTitle { get; set; }
        public string ImageCaption { get; set; }
        public SmartWizardAction Action { get; set; }
        public string ActionLabel { get; set; }
        public List<SmartWizardVideoLink> Videos { get; set; }
        public List<SmartWizardChecklistItemDefinition> ChecklistItems { get; set; }

        /// <summary>
        /// The Smart Input reference table: the keyword rules of <see cref="AutoFill"/> grouped by
        /// the (GFA definition, concession) pair they fill, in first-rule order, one row per pair
        /// with its keywords joined by ", ". A blank value shows the language's empty marker.
        /// The step text calls this table "Area Name keyword → GFA Definition / Concession".
        /// </summary>
        public static List<SmartWizardReferenceRow> BuildSmartInputReferenceRows(SmartWizardLanguage language)
        {
            var ui = SmartWizardUiStrings.For(language);
            return new AutoFill().autofillRulesClassList
                .GroupBy(rule => new { rule.GfaType, rule.ConcessionType })
                .Select(group => new SmartWizardReferenceRow
                {
                    Keywords = string.Join(", ", group.Select(rule => rule.RoomName.Trim()).Distinct()),
                    GfaDefinition = string.IsNullOrEmpty(group.Key.GfaType) ? ui.EmptyGfaDefinition : group.Key.GfaType,
                    Concession = string.IsNullOrEmpty(group.Key.ConcessionType) ? ui.EmptyConcession : group.Key.ConcessionType
                })
                .ToList();
        }
    }
}
