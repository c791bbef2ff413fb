using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Phase2
{
    public class Main : IExternalApplication
    {
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            string tabName = "SelteVel Add-Ins";
            string panelName = "SelteVel Department App";

            // Create custom tab
            try
            {
                // Revit throws if a tab with this name already exists, for example when the add-in
                // is loaded again. The empty catch lets startup go on and use that tab.
                application.CreateRibbonTab(tabName);
            }
            catch { }


            // Button data
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            #region CalculateGFAAndCheckSC Button
            // The class name string must match the full name of a command class in the assembly at
            // path. The first argument must be unique within the panel, or AddItem throws.
            PushButtonData exporterEntryButtonData = new PushButtonData("Button3(Trial1)", "Area Checking", path, "Phase2.Core.Commands.NorriBexExportCommand")
            {
                ToolTip = "Effortless area checks and Create submission schedules in one click"
            };
            // Resource names are the default namespace plus the folder and file name joined by
            // dots, with the spaces kept as they are.
            exporterEntryButtonData.Image = PngImageSource("Phase2.Resources.Calculation Tool 16.png");
            exporterEntryButtonData.LargeImage = PngImageSource("Phase2.Resources.Calculation Tool 32.png");
            #endregion


            #region AutoColor Button
            PushButtonData exporterEntryButtonColor = new PushButtonData("Button4(Trial1)", "Auto Coloring", path, "Phase2.Core.Commands.NorriBexColoringCommand")
            {
                ToolTip = "Coloring Tool"
            };
            exporterEntryButtonColor.Image = PngImageSource("Phase2.Resources.Auto ColouringTool16.png");
            exporterEntryButtonColor.LargeImage = PngImageSource("Phase2.Resources.Auto ColouringTool32.png");
            #endregion

            RibbonPanel mypanel = null;

            try
            {
                // If the panel does not exist, create a new one. If it already exists, an exception will be thrown, 
                // and in that case use the existing panel.
                mypanel = application.CreateRibbonPanel(tabName, panelName);
            }
            catch
            {
                // If an exception is thrown when trying to create the panel, it means the panel already exists. Retrieve the existing panel.
                mypanel = application.GetRibbonPanels(tabName)[0];
            }

            // A failure while adding either button is swallowed, so startup still reports
            // Succeeded with one or both buttons missing.
            try
            {
                // Add the button to the panel.
                PushButton button = mypanel.AddItem(exporterEntryButtonData) as PushButton;

                PushButton button1 = mypanel.AddItem(exporterEntryButtonColor) as PushButton;
            }
            catch
            {

            }


            return Result.Succeeded;
        }

        /// <summary>
        /// Reads an embedded PNG resource and returns its first frame. The name must match the
        /// embedded resource name exactly.
        /// </summary>
        private ImageSource PngImageSource(string embeddedPath)
        {
            Stream stm = GetType().Assembly.GetManifestResourceStream(embeddedPath);
            PngBitmapDecoder decoder = new PngBitmapDecoder(stm,
              BitmapCreateOptions.PreservePixelFormat,
              BitmapCacheOption.Default);

            return decoder.Frames[0];
        }
    }
}
