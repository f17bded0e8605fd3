using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// The membership-benefits card; its close control hands back to the main window.
    /// </summary>
    public partial class Equity : UserControl
    {
        public Equity()
        {
            InitializeComponent();
        }

        private void Close(object sender, RoutedEventArgs e)
        {
            MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
            _mainWindow.CloseEquityPopup();
        }
    }
}
