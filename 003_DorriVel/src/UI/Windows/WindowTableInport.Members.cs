using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Autodesk.Revit.DB;

namespace DorriVel.UI.Windows
{
    public partial class WindowTableInport
    {
        /// <summary>
        /// Names of the document's schedules, loaded when the window opens; Import hands them to
        /// the handler, which replaces the rows of a schedule named here.
        /// </summary>
        private List<string> _scheduleNames = new List<string>();

        /// <summary>Loads the names of the document's schedules (not templates); none without a document.</summary>
        private void LoadAllSchedules()
        {
            if (doc == null)
                return;
            _scheduleNames = new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>()
                .Where(v => v.ViewType == ViewType.Schedule && !v.IsTemplate)
                .Select(v => v.Name)
                .ToList();
        }

        /// <summary>Shows how many named tables are selected.</summary>
        private void UpdateSelectionCount()
        {
            txtSelectionCount.Text = listboxNameTable.SelectedItems.Count + " of " + listboxNameTable.Items.Count + " selected";
        }

        private void ListboxNameTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSelectionCount();
        }
    }
}
