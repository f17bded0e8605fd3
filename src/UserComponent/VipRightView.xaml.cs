/*
 * A user control whose close handler finds the first open MainWindow and asks it to hide the VIP
 * rights view.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// VipRightView.xaml 的交互逻辑
    /// </summary>
    public partial class VipRightView : UserControl
    {
        public VipRightView()
        {
            InitializeComponent();
        }

        private void Close(object sender, RoutedEventArgs e)
        {

            // The window is looked up again on every click; if no MainWindow is open, the next
            // call throws.
            MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
            _mainWindow.CloseVipRight();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
    }
}
