/*
 * Launches writing tools from the workspace. The left tile opens one fixed writing template, each
 * radio button opens the template it is bound to, and the right tile switches the main menu. Both
 * template paths set APP.MenuMark and send logged-out users to login instead.
 */
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.ViewModels;
using zenmevik.Utils;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zenmevik.Views
{
    /// <summary>
    /// WorkSpace.xaml 的交互逻辑
    /// </summary>
    public partial class WorkSpace : UserControl
    {

        private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;

        public WorkSpace()
        {
            InitializeComponent();
            this.DataContext = new WorkSpaceViewModel();
        }

        private void Left_Click(object sender, MouseButtonEventArgs e)
        {
            // MenuMark "2" marks this fixed-template entry, while RadioButton_Click sets "1"; it
            // is set before the login check, so it changes even when the login page is shown
            // instead.
            APP.MenuMark = "2";
            CreationContentModel model = new CreationContentModel("1", "56", "智能写作", "../Assets/Images/makeWorks/create_000.png", "当你不知道选那个模板,试试这个", "/pages/customInput/customInput", false);
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
            }
            else
            {
                _mainWindow.SelectOneOfAiWriter(model);
            }
        }

        private void Right_Click(object sender, MouseButtonEventArgs e)
        {
            _mainWindow.checkedMenu6(null, null);
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            APP.MenuMark = "1";
            CreationContentModel model = (sender as FrameworkElement).DataContext as CreationContentModel;
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
            }else
            {
                _mainWindow.SelectOneOfAiWriter(model);
            }
        }
    }
}
