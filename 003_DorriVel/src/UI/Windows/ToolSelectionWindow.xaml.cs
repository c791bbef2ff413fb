/*
 * Modal chooser that stores the picked tool as a label string in SelectedTool and closes with a
 * DialogResult for the caller; the fire-safety choice first opens a nested category dialog and
 * keeps its selections.
 */
using System.Windows;
using System.Collections.Generic;

namespace DorriVel.UI.Windows
{
    public partial class ToolSelectionWindow : Window
    {
        public string SelectedTool { get; private set; }
        public Dictionary<string, List<string>> SelectedFireSafetyCategories { get; private set; }

        public ToolSelectionWindow()
        {
            InitializeComponent();
            // Starts empty, so after any choice other than fire safety, or a cancel, callers read
            // an empty map rather than null.
            SelectedFireSafetyCategories = new Dictionary<string, List<string>>();
        }

        private void AreaToolsButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedTool = "Area Tools";
            // Setting DialogResult to true makes the caller's ShowDialog return true.
            DialogResult = true;
            Close();
        }

        private void SanitaryFitmentsButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedTool = "Sanitary Fitments Tool";
            DialogResult = true;
            Close();
        }

        private void FireSafetyButton_Click(object sender, RoutedEventArgs e)
        {
            var categoryWindow = new FireSafetyCategorySelectionWindow();
            // Only a confirmed category dialog closes this window; cancelling it leaves this
            // chooser open for another pick.
            if (categoryWindow.ShowDialog() == true)
            {
                SelectedFireSafetyCategories = categoryWindow.SelectedCategories;
                SelectedTool = "Fire Safety Tools";
                DialogResult = true;
                Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
