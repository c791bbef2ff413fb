using Autodesk.Revit.DB;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using System.Windows.Controls;
using System.Linq;

namespace Phase2.UI.Windows
{
    public partial class Viewer : Page, IDockablePaneProvider
    {
        public void SetupDockablePane(DockablePaneProviderData data)
        {
            // Assign this WPF page to the FrameworkElement property
            data.FrameworkElement = this;

            // Set the initial position and state of the panel
            data.InitialState = new DockablePaneState()
            {
                // Show it as a floating panel
                DockPosition = DockPosition.Floating,

                // Tab it behind the "Project Browser" panel
                TabBehind = BuiltInDockablePanes.ProjectBrowser
            };
        }

        public ExternalCommandData eData = null;

        /// <summary> The Revit Document on which to work on.</summary>
        public Document doc = null;

        /// <summary> The Revit UIDocument on which to work on.</summary>
        public UIDocument uidoc = null;

        public Viewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before DisplayTreeViewItem, which reads doc.
        /// </summary>
        public void CustomInitiator(ExternalCommandData e)
        {
            // Define the document
            eData = e;
            doc = e.Application.ActiveUIDocument.Document;
            uidoc = eData.Application.ActiveUIDocument;

            // Display the name of current document
            docName.Text = doc.PathName.ToString().Split('\\').Last();
            viewName.Text = doc.ActiveView.Name;

            // Display collected items in the TreeView
            DisplayTreeViewItem();
        }

        public void DisplayTreeViewItem()
        {
            // Rebuilding from scratch keeps repeated calls from duplicating nodes.
            treeview.Items.Clear();

            var viewTypeNodes = new SortedDictionary<string, TreeViewItem>();

            var list = new List<string>();

            // Materialized once because it is enumerated twice, for the kind nodes and then for
            // the view nodes.
            var elements = new FilteredElementCollector(doc).OfClass(typeof(View)).ToList();

            foreach (var ele in elements)
            {
                var view = ele as View;
                list.Add(view.ViewType.ToString());
            }

            // One parent per distinct kind, added in ordinal string order; this order, not the
            // dictionary's, decides display order.
            foreach (var name in list.Distinct().OrderBy(name => name).ToList())
            {
                TreeViewItem parent = new TreeViewItem { Header = name };
                viewTypeNodes[name] = parent;

                treeview.Items.Add(parent);
            }

            foreach (var ele in elements)
            {
                var view = ele as View;
                var viewName = view.Name;
                var viewType = view.ViewType.ToString();

                // View names keep collector order under their kind; only kinds are sorted.
                TreeViewItem subChild = new TreeViewItem { Header = viewName};
                // Both loops walk the same element list, so every view's kind already has a parent
                // node here and the lookup cannot miss.
                viewTypeNodes[viewType].Items.Add(subChild);
            }
        }
    }
}
