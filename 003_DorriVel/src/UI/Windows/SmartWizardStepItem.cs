/*
 * Represents one wizard step as a bindable view model. FromDefinition copies a step definition
 * into a new item, putting the supplied UI strings in place of blank titles and loading the guide
 * image from an embedded resource. Collections are copied into new lists. Only IsDone and
 * ShowSectionLabel raise PropertyChanged. The other properties, including the Has* flags and
 * DisplayTitle, are worked out on each read and send no notification, so a binding sees their
 * changes only when it reads them again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using DorriVel.Model.Wizard;

namespace DorriVel.UI.Windows
{
    /// <summary>
    /// Wizard row bound to <see cref="SmartWizardStepDefinition"/>.
    /// </summary>
    public class SmartWizardStepItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for IsDone. Setting it through the property raises PropertyChanged, but
        /// assigning the field directly does not.
        /// </summary>
        private bool _isDone;
        private bool _showSectionLabel;

        // Identity ------------------------------------------------------
        public string Id { get; set; }
        public string Title { get; set; }
        public string RelatedFunctions { get; set; }
        public string WhatToDo { get; set; }
        public string Where { get; set; }
        /// <summary>
        /// Lists start empty, so a fresh item has no null collections. The Has* checks still guard
        /// against null in case a caller assigns null later.
        /// </summary>
        public List<string> KeyParameters { get; set; } = new List<string>();
        public List<string> TeachingTips { get; set; } = new List<string>();
        /// <summary>Optional authoritative reference table for this step.</summary>
        public List<SmartWizardReferenceRow> ReferenceRows { get; set; } =
            new List<SmartWizardReferenceRow>();
        public string ReferenceTableTitle { get; set; }
        /// <summary>Heading for the guide image; falls back to the UI default when empty.</summary>
        public string ImageSectionTitle { get; set; }
        /// <summary>Optional caption rendered below the guide image.</summary>
        public string ImageCaption { get; set; }

        /// <summary>Guide image loaded from an embedded manifest resource.</summary>
        public BitmapImage GuideImage { get; set; }

        // Buttons -------------------------------------------------------
        public SmartWizardAction Action { get; set; }
        public string ActionLabel { get; set; }

        // Section grouping ---------------------------------------------
        public SmartWizardSection Section { get; set; }
        public string SectionLabel { get; set; }

        // Video guide ---------------------------------------------------
        public List<SmartWizardVideoLink> Videos { get; set; } =
            new List<SmartWizardVideoLink>();

        // Checklist -----------------------------------------------------
        public List<SmartWizardChecklistItem> ChecklistItems { get; set; } =
            new List<SmartWizardChecklistItem>();

        // UI-only state -------------------------------------------------
        public int DisplayIndex { get; set; }
        /// <summary>
        /// For example, DisplayIndex 3 with Title "Setup" gives "3. Setup". A null Title gives "3.
        /// ".
        /// </summary>
        public string DisplayTitle => $"{DisplayIndex}. {Title}";
        /// <summary>
        /// A null RelatedFunctions is shown as an empty string instead of null.
        /// </summary>
        public string RelatedFunctionsDisplay => RelatedFunctions ?? string.Empty;
        public bool HasRelatedFunctions =>
            !string.IsNullOrWhiteSpace(RelatedFunctions);

        public bool ShowSectionLabel
        {
            get => _showSectionLabel;
            set
            {
                // Returning early when the value is unchanged raises no event, so bindings skip a
                // refresh that would change nothing.
                if (_showSectionLabel == value) return;
                _showSectionLabel = value;
                OnPropertyChanged();
            }
        }

        // Derived -------------------------------------------------------
        public bool HasAction => Action != SmartWizardAction.None
                                 && !string.IsNullOrEmpty(ActionLabel);
        /// <summary>
        /// HasAction above needs both a non-None action and a non-empty label. A label of only
        /// whitespace still counts as present, because it is checked with IsNullOrEmpty.
        /// </summary>
        public bool HasTeachingTips => TeachingTips != null && TeachingTips.Count > 0;
        public bool HasVideo => Videos != null && Videos.Count > 0;
        public bool HasChecklist => ChecklistItems != null && ChecklistItems.Count > 0;
        public bool HasReferenceTable => ReferenceRows != null && ReferenceRows.Count > 0;
        public bool HasGuideImage => GuideImage != null;
        /// <summary>
        /// Only a step whose Id is exactly "common-init" shows the colour key. The string
        /// comparison is case-sensitive.
        /// </summary>
        public bool ShowColourKey => Id == "common-init";

        public bool IsDone
        {
            get => _isDone;
            set
            {
                if (_isDone == value) return;
                _isDone = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the IsDone setter raises a
        /// change for "IsDone" without passing it in.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Builds a UI item from the manifest, propagating per-link titles
        /// and falling back to UI-supplied defaults when titles are blank.
        /// </summary>
        public static SmartWizardStepItem FromDefinition(
            SmartWizardStepDefinition def,
            int displayIndex,
            bool showSectionLabel,
            SmartWizardUiStrings ui)
        {
            // Both def and ui are read without null checks, so either being null throws. A video
            // title that is blank or only whitespace becomes ui.OpenVideoGuide, and a blank
            // checklist video title becomes ui.Video. Document link titles are copied as they are,
            // with no fallback. ShowSectionLabel is set through its setter here, but nothing can
            // have subscribed yet, so no event is seen.
            var item = new SmartWizardStepItem
            {
                Id                = def.Id,
                Title             = def.Title,
                RelatedFunctions  = def.RelatedFunctions,
                WhatToDo          = def.WhatToDo,
                Where             = def.Where,
                KeyParameters     = def.KeyParameters?.ToList() ?? new List<string>(),
                TeachingTips      = def.TeachingTips?.ToList() ?? new List<string>(),
                Videos            = def.Videos?
                    .Select(v => new SmartWizardVideoLink
                    {
                        Url   = v.Url,
                        Title = string.IsNullOrWhiteSpace(v.Title)
                                    ? ui.OpenVideoGuide : v.Title
                    })
                    .ToList() ?? new List<SmartWizardVideoLink>(),
                ChecklistItems    = def.ChecklistItems?
                    .Select(c => new SmartWizardChecklistItem
                    {
                        Id        = c.Id,
                        Label     = c.Label,
                        Notes     = c.Notes,
                        VideoUrl  = c.VideoUrl,
                        VideoTitle = string.IsNullOrWhiteSpace(c.VideoTitle)
                                     ? ui.Video : c.VideoTitle,
                        DocumentLinks = c.DocumentLinks?
                            .Select(d => new SmartWizardVideoLink
                            {
                                Title = d.Title,
                                Url   = d.Url
                            }).ToList() ?? new List<SmartWizardVideoLink>()
                    })
                    .ToList() ?? new List<SmartWizardChecklistItem>(),
                ReferenceRows     = def.ReferenceRows?.ToList()
                                    ?? new List<SmartWizardReferenceRow>(),
                ReferenceTableTitle = string.IsNullOrWhiteSpace(def.ReferenceTableTitle)
                                    ? ui.ReferenceFallback : def.ReferenceTableTitle,
                ImageSectionTitle = string.IsNullOrWhiteSpace(def.ImageSectionTitle)
                                    ? ui.GuideImageFallback : def.ImageSectionTitle,
                ImageCaption       = def.ImageCaption,
                GuideImage        = LoadEmbeddedImage(def.ImageResourceName),
                Action            = def.Action,
                ActionLabel       = def.ActionLabel,
                Section           = def.Section,
                SectionLabel      = ui.SectionLabel(def.Section),
                DisplayIndex      = displayIndex,
                ShowSectionLabel  = showSectionLabel
            };

            // The item is returned with IsDone false, because FromDefinition never sets it.
            return item;
        }

        /// <summary>
        /// Looks up the name in the executing assembly's manifest resources, so it must match the
        /// full manifest resource name exactly.
        /// </summary>
        private static BitmapImage LoadEmbeddedImage(string resourceName)
        {
            if (string.IsNullOrWhiteSpace(resourceName)) return null;
            // Any exception while opening or decoding the stream is caught and gives null. A bad
            // resource then leaves the step without an image instead of stopping FromDefinition.
            try
            {
                using (var stream = Assembly.GetExecutingAssembly()
                                             .GetManifestResourceStream(resourceName))
                {
                    // A name with no matching resource returns null, so HasGuideImage reports
                    // false for that step.
                    if (stream == null) return null;
                    var bmp = new BitmapImage();
                    bmp.BeginInit();
                    // OnLoad decodes the whole image during EndInit. Without it, the bitmap would
                    // still need the stream after the using block disposes it.
                    bmp.CacheOption   = BitmapCacheOption.OnLoad;
                    bmp.StreamSource  = stream;
                    bmp.EndInit();
                    // Freezing makes the bitmap read-only, so it can be used from threads other
                    // than the one that created it.
                    bmp.Freeze();
                    return bmp;
                }
            }
            catch { return null; }
        }
    }
}
