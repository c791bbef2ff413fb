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
        /// The area list Smart Input works on, built by ExportCommand.AreaObjectsCreator (inferred:
        /// the only builder of AreaObjects in the code).
        /// </summary>
        public List<AreaObject> AreaObjectsCreator()
        {
            return new ExportCommand().AreaObjectsCreator();
        }

        /// <summary>
        /// Button1Command: opens Smart Import in the view model's secondary window (inferred from
        /// the type of _secondaryWindow).
        /// </summary>
        public void Excute3()
        {
            _secondaryWindow = new WindowTableInport(_commandData);
            _secondaryWindow.Show();
        }

        /// <summary>
        /// Button2Command: opens Smart Check (inferred: the one Smart tool the other commands leave
        /// out).
        /// </summary>
        public void Excute4()
        {
            new ExportCommand().CheckRulesExcute(_commandData);
        }
    }
}
