using System.Collections.Generic;
using System.ComponentModel;
using DorriVel.Core.Commands;
using DorriVel.Model.Report;
using DorriVel.UI.Windows;

namespace DorriVel.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The area list Smart Input works on, built by ExportCommand.AreaObjectsCreator.
        /// </summary>
        public List<AreaObject> AreaObjectsCreator()
        {
            return new ExportCommand().AreaObjectsCreator();
        }

        /// <summary>
        /// SmartImportCommand: opens Smart Import (WindowTableInport) in the view model's secondary
        /// window.
        /// </summary>
        public void ExcuteSmartImport()
        {
            _secondaryWindow = new WindowTableInport(_commandData);
            _secondaryWindow.Show();
        }

        /// <summary>
        /// SmartCheckCommand: opens Smart Check (ExportCommand.CheckRulesExcute).
        /// </summary>
        public void ExcuteSmartCheck()
        {
            new ExportCommand().CheckRulesExcute(_commandData);
        }
    }
}
