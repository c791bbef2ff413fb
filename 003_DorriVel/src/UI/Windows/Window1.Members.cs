using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Autodesk.Revit.UI;
using DorriVel.Core.Commands;
using DorriVel.Model.Report;

namespace DorriVel.UI.Windows
{
    /// <summary>
    /// The Smart Check window: one tab per tool, the fire-safety categories as sub-tabs, and the
    /// checked areas in one grid.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Opens on the tab whose header is tool and, for fire safety, on the sub-tab of the first
        /// requested category; the headers are the tool and category names ExportCommand passes.
        /// </summary>
        public Window1(ExternalCommandData commandData, string tool, Dictionary<string, List<string>> fireSafetyMap)
        {
            InitializeComponent();

            var toolTab = ToolTabControl.Items.OfType<TabItem>().FirstOrDefault(t => (string)t.Header == tool);
            if (toolTab != null)
                ToolTabControl.SelectedItem = toolTab;

            var categoryTab = FireSafetySubTabControl.Items.OfType<TabItem>().FirstOrDefault(t => fireSafetyMap?.ContainsKey((string)t.Header) == true);
            if (categoryTab != null)
                FireSafetySubTabControl.SelectedItem = categoryTab;
        }

        public void ShowInFront()
        {
            Show();
            Activate();
        }

        private List<AreaObject> AreaObjectsCreator()
        {
            return new ExportCommand().AreaObjectsCreator();
        }

        /// <summary>
        /// Shows the checked areas; one grid serves every tab, so tabName only names the tab the
        /// check ran for.
        /// </summary>
        private void PopulateGridView(string tabName, List<AreaObject> areaObjects)
        {
            ResultGrid.ItemsSource = areaObjects;
        }
    }
}
