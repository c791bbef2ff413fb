// Stand-in for Revit's API (not Revit itself): the ribbon, recording what an application adds at start-up.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        private readonly Dictionary<string, List<RibbonPanel>> _tabs = new Dictionary<string, List<RibbonPanel>> { [""] = new List<RibbonPanel>() };

        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.ContainsKey(tabName)) throw new Exceptions.ArgumentException($"Tab '{tabName}' already exists.");
            _tabs[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!_tabs.TryGetValue(tabName, out var panels)) throw new Exceptions.ArgumentException($"Tab '{tabName}' does not exist.");
            if (panels.Any(p => p.Name == panelName)) throw new Exceptions.ArgumentException($"Panel '{panelName}' already exists.");
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) =>
            _tabs.TryGetValue(tabName, out var panels) ? new List<RibbonPanel>(panels) : throw new Exceptions.ArgumentException($"Tab '{tabName}' does not exist.");
    }

    public class RibbonPanel
    {
        public RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();

        public RibbonItem AddItem(RibbonItemData data)
        {
            var item = data.CreateItem();
            Items.Add(item);
            return item;
        }
    }

    public abstract class RibbonItemData
    {
        /// <summary>
        /// The name and text are dropped here, whereas Revit keeps them as the item's Name and
        /// Text.
        /// </summary>
        protected RibbonItemData(string name, string text) { }
        public string ToolTip { get; set; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
        internal abstract RibbonItem CreateItem();
    }

    public class PushButtonData : RibbonItemData
    {
        /// <summary>
        /// The assembly and class names are ignored here, whereas Revit uses them to find and run
        /// the external command when the button is pressed.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text) { }
        internal override RibbonItem CreateItem() => new PushButton(this);
    }

    public class PulldownButtonData : RibbonItemData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
        internal override RibbonItem CreateItem() => new PulldownButton(this);
    }

    public abstract class RibbonItem
    {
        /// <summary>
        /// Only ToolTip and LargeImage are copied here, whereas Revit's buttons also keep the small
        /// Image.
        /// </summary>
        protected RibbonItem(RibbonItemData data) { ToolTip = data.ToolTip; LargeImage = data.LargeImage; }
        public string ToolTip { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public class RibbonButton : RibbonItem { protected RibbonButton(RibbonItemData data) : base(data) { } }

    public class PushButton : RibbonButton
    {
        public PushButton(PushButtonData data) : base(data) { }
    }

    public class PulldownButton : RibbonButton
    {
        public PulldownButton(PulldownButtonData data) : base(data) { }
        public List<PushButton> Buttons { get; } = new List<PushButton>();
        public PushButton AddPushButton(PushButtonData data) { var b = new PushButton(data); Buttons.Add(b); return b; }
    }
}
