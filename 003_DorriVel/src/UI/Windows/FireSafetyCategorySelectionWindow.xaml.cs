using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DorriVel.UI.Windows
{
    /// <summary>
    /// The fire-safety picker of ToolSelectionWindow: the same categories and check steps as the
    /// journal codes of ExportCommand.CheckRulesExcute.
    /// </summary>
    public partial class FireSafetyCategorySelectionWindow : Window
    {
        /// <summary>Category → the ticked steps, in the order shown; categories with none ticked are left out.</summary>
        public Dictionary<string, List<string>> SelectedCategories { get; private set; }

        public FireSafetyCategorySelectionWindow()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedCategories = StepPanel.Children.OfType<CheckBox>()
                .Where(box => box.IsChecked == true)
                .GroupBy(box => (string)box.Tag)
                .ToDictionary(group => group.Key, group => group.Select(box => (string)box.Content).ToList());
            DialogResult = true;
        }
    }
}
