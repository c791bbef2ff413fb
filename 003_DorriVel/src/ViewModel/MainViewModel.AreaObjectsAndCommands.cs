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
        /// Button1Command: opens Smart Import (WindowTableInport) in the view model's secondary
        /// window.
        /// </summary>
        public void Excute3()
        {
            _secondaryWindow = new WindowTableInport(_commandData);
            _secondaryWindow.Show();
        }

        /// <summary>
        /// Button2Command: opens Smart Check (ExportCommand.CheckRulesExcute).
        /// </summary>
        public void Excute4()
        {
            new ExportCommand().CheckRulesExcute(_commandData);
        }
    }
}
