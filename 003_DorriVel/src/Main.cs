/*
 * Adds a Revit ribbon entry at startup. It makes sure a tab and a panel exist, then adds a
 * pulldown button holding three push buttons, each tied by class name to a command type in this
 * assembly. Button icons are decoded from PNG resources embedded in the assembly. Panel lookup has
 * to finish before AddPulldownButtonGroup runs, because that method writes into whichever panel
 * was obtained.
 */
using System.Collections.Generic;
using Autodesk.Revit.UI;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Reflection;
using System.Windows.Interop;
using System.Windows;

namespace DorriVel
{
    public class Main : IExternalApplication
    {
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            string kRevitTabName1 = "Northwind Add-Ins";
            string kRevitPanelName = "Automated tools @ Northwind";
            // CreateRibbonTab throws when a tab with this name already exists, so any exception is
            // swallowed and the existing tab is used.
            try
            {
                application.CreateRibbonTab(kRevitTabName1);
            }
            catch
            {

            }
            RibbonPanel ribbonPanel = null;
            try
            {

                // This literal equals kRevitTabName1, so the tab and panel calls refer to the same
                // tab.
                ribbonPanel = application.CreateRibbonPanel("Northwind Add-Ins", kRevitPanelName);
            }
            catch
            {
                // When the panel cannot be created, the tab's existing panels are searched for an
                // exact name match. If nothing matches, ribbonPanel stays null.
                List<RibbonPanel> panels = application.GetRibbonPanels("Northwind Add-Ins");
                foreach (RibbonPanel ribbonPanel1 in panels)
                {
                    if (ribbonPanel1.Name == kRevitPanelName)
                    {
                        ribbonPanel = ribbonPanel1;
                        break;
                    }
                }
            }

            AddPulldownButtonGroup(ribbonPanel);

            return Result.Succeeded;
        }

        /// <summary>
        /// Opens the embedded resource stream by its full manifest name and returns the first
        /// decoded frame as the image.
        /// </summary>
        private ImageSource BmpImageSource(string embeddedPath)
        {
            BitmapDecoder bmp = new BmpBitmapDecoder(
                 this.GetType().Assembly.GetManifestResourceStream(embeddedPath),
                 BitmapCreateOptions.PreservePixelFormat,
                 BitmapCacheOption.Default);
            return bmp.Frames[0];
        }
        private ImageSource PngImageSource(string embeddedPath)
        {
            // Works like BmpImageSource, but for PNG. The name must match the manifest resource
            // name exactly, for example DorriVel.Resources.Smarter7.png.
            BitmapDecoder png = new PngBitmapDecoder(GetType().Assembly.GetManifestResourceStream(embeddedPath), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            return png.Frames[0];
        }


        private void AddPulldownButtonGroup(RibbonPanel panel)
        {
            PulldownButtonData pulldownButtonData = new PulldownButtonData("PulldownGroup1", "Smart");
            pulldownButtonData.ToolTip = "Boost on efficiency and accuracy: automated data input, check for data error, batch import of schedules with ease";
            pulldownButtonData.LargeImage = PngImageSource("DorriVel.Resources.Smarter7.png");
            PulldownButton pulldownButton = panel.AddItem(pulldownButtonData) as PulldownButton;
            // Revit uses this assembly path together with each button's full class name to find
            // the command it runs when the button is clicked.
            string m_AddInPath = Assembly.GetExecutingAssembly().Location;


            // The last argument must match the namespace and name of a command class in this
            // assembly exactly.
            PushButtonData psBtnData = new PushButtonData("itemName11", "Smart Input", m_AddInPath, "DorriVel.Core.Commands.ExportCommandAutoFill");
            PushButton pushButton2 = pulldownButton.AddPushButton(psBtnData);
            pushButton2.ToolTip = "Populate essential parameters based on room name";
            pushButton2.LargeImage = PngImageSource("DorriVel.Resources.new_input7.png");

            PushButtonData psBtnData2 = new PushButtonData("itemName12", "Smart Check", m_AddInPath, "DorriVel.Core.Commands.ExportCommandRuleCheck");
            PushButton pushButton3 = pulldownButton.AddPushButton(psBtnData2);
            pushButton3.ToolTip = "Gatekeeper against data input error";
            pushButton3.LargeImage = PngImageSource("DorriVel.Resources.new_check7.png");

            PushButtonData psBtnData3 = new PushButtonData("itemName13", "Smart Import", m_AddInPath, "DorriVel.Core.Commands.ExportCommandExcelImport");
            PushButton pushButton4 = pulldownButton.AddPushButton(psBtnData3);
            pushButton4.ToolTip = "Batch import of schedules for preparation of calculation sheets";
            pushButton4.LargeImage = PngImageSource("DorriVel.Resources.new_import7.png");
        }



    }
}
