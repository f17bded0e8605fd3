/*
 * Code-behind for the membership benefits popup; its close button asks the main window to close
 * it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// Equity.xaml 的交互逻辑
    /// </summary>
    public partial class Equity : UserControl
    {
        public Equity()
        {
            InitializeComponent();
        }

        //关闭会员权益弹框
        private void Close(object sender, RoutedEventArgs e)
        {
            // The popup holds no reference to its host, so it looks up the open MainWindow among
            // the application's windows.
            MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
            _mainWindow.CloseEquityPopup();
        }
    }
}
