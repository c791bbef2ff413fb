/*
 * Declares the INotifyPropertyChanged event that WPF bindings subscribe to for MainViewModel
 * changes.
 */
using System.ComponentModel;

namespace Phase2.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
