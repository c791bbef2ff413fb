/*
 * Backs the main window of a Revit add-in. The constructor keeps the Revit command data, binds
 * four button commands to their execute handlers, and builds the area object list once, so the
 * list reflects the model as it was when the view model was created. PropertyChanged lets WPF
 * bindings refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Data.Common;

using Autodesk.Revit.UI;

using DorriVel.UI.Windows;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Autodesk.Revit.DB;

namespace DorriVel.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        private WindowTableInport _secondaryWindow;

        private ExternalCommandData _commandData;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call makes raising with no subscribers a no-op.
            // CallerMemberName fills in the calling property's name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public MainViewModel(ExternalCommandData commandData)
        {
            _commandData = commandData;
            AutoFillButtonCommand = new Phase2.Model.Command(AutofillExcute, null);
            CheckingToolButtonCommand = new Phase2.Model.Command(ExcuteCheckRules, null);
            SmartImportCommand = new Phase2.Model.Command(ExcuteSmartImport, null);
            SmartCheckCommand = new Phase2.Model.Command(ExcuteSmartCheck, null);
            // The list is built after the commands are assigned.
            areaObjects = AreaObjectsCreator();

        }
        public Phase2.Model.Command AutoFillButtonCommand { get; set; }
        public Phase2.Model.Command CheckingToolButtonCommand { get; set; }

        public Phase2.Model.Command SmartImportCommand { get; set; }
        public Phase2.Model.Command SmartCheckCommand { get; set; }

        /// <summary>
        /// This setter raises no PropertyChanged, so replacing the list does not update bound
        /// views.
        /// </summary>
        public List<Model.Report.AreaObject> areaObjects { get; set; }
    }
}
