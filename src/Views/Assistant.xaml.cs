/*
 * Page that lists assistants from AssistantVewModel and, when one is clicked, opens the creation
 * page for it, sending the user to login first if no user id is stored.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using zenmevik.Models;
using zenmevik.ViewModels;
using zenmevik.Utils;
using Newtonsoft.Json;

namespace zenmevik.Views
{
    /// <summary>
    /// Assistant.xaml 的交互逻辑
    /// </summary>
    public partial class Assistant : Page
    {
        private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
        public Assistant()
        {
            InitializeComponent();
            base.DataContext = new AssistantVewModel();
        }
        private void ClickAssist(object sender, MouseButtonEventArgs e)
        {
            // The clicked element's DataContext is the AssistantModel of the item it displays.
            var assistantModel = (sender as FrameworkElement).DataContext as AssistantModel;
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }
            GoAssist(assistantModel);
        } 
 
        private void GoAssist(AssistantModel assistantModel)
        { 
            // Navigation is handed to the MainWindow that was found among the open windows when
            // this page was created.
            _mainWindow.GoCreationPage(assistantModel);
        }       
    }
}
