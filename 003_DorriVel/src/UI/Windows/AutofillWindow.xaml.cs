using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.UI;
using DorriVel.Model.Report;

namespace DorriVel.UI.Windows
{
    /// <summary>
    /// Smart Input's review window: the areas it wrote values to.
    /// </summary>
    public partial class AutofillWindow : Window
    {
        public AutofillWindow(ExternalCommandData commandData)
        {
            InitializeComponent();
        }

        public void PopulateGridView(List<AreaObject> areaObjects)
        {
            ResultGrid.ItemsSource = areaObjects;
        }
    }
}
