/*
 * Main window code-behind that gives its markup a newly created MainViewModel as binding source
 * before loading it.
 */
using Phase2.ViewModel;
using System.Windows;

namespace Phase2.UI.Windows
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.DataContext = new MainViewModel();
            InitializeComponent();
        }
    }
}
