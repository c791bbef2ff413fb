// Stand-in for Revit's API (not Revit itself): dockable panes, the members a page providing one
// (IDockablePaneProvider.SetupDockablePane) fills in. Nothing here registers or shows a pane.
using System;

namespace Autodesk.Revit.UI
{
    public enum DockPosition { Tabbed = 60, Floating = 61 }

    public class DockablePaneId
    {
        public DockablePaneId(Guid guid) { }
    }

    public static class BuiltInDockablePanes
    {
        public static DockablePaneId ProjectBrowser { get; } = new DockablePaneId(new Guid("b9d4f3f2-6b1f-4b5f-9e7a-3b7c1f0a0001"));
    }

    public class DockablePaneState
    {
        public DockPosition DockPosition { get; set; } = DockPosition.Tabbed;
        public DockablePaneId TabBehind { get; set; }
    }

    public class DockablePaneProviderData
    {
        public System.Windows.FrameworkElement FrameworkElement { get; set; }
        public DockablePaneState InitialState { get; set; }
    }

    public interface IDockablePaneProvider
    {
        void SetupDockablePane(DockablePaneProviderData data);
    }
}
