/*
 * Shows the writing templates through a CreationModel data context and opens a chosen template in
 * the main window's AI writer. A user with no stored id is sent to login instead. Both click
 * handlers set APP.MenuMark to "2" before that check. The search box filters the templates by
 * title, using the JSON stored under "templateDatas", and swaps the full list for the filtered one
 * while it holds text.
 */
using zenmevik.Common;
using zenmevik.Models;
using HandyControl.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using zenmevik.Utils;

namespace zenmevik.Views
{
    /// <summary>
    /// MakeWorks.xaml 的交互逻辑
    /// </summary>
    public partial class MakeWorks : Page
    {
        private MainWindow _mainWindow = System.Windows.Application.Current.Windows.Cast<System.Windows.Window>()
           .FirstOrDefault(window => window is MainWindow) as MainWindow;
        public MakeWorks()
        {
            InitializeComponent();

            this.DataContext = new ViewModels.CreationModel();
        }
        private void ClickCreation(object sender, MouseButtonEventArgs e)
        {
            APP.MenuMark = "2";
            // The clicked element's DataContext is the template; if it is not a
            // CreationContentModel, model is null and is passed on as null.
            CreationContentModel model = (sender as FrameworkElement).DataContext as CreationContentModel;

            // A blank or whitespace-only user id counts as not logged in.
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
            }
            else
            {
                _mainWindow.SelectOneOfAiWriter(model);
            }
        }

        private void filtMenuList_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the search, or typing only spaces, brings the full list back.
            if (filtMenuList.Text.Trim() == "")
            {
                menuList.Visibility = Visibility.Visible;
                filterMenuList.Visibility = Visibility.Hidden;
            }
            else
            {
                // The stored JSON is read and deserialized again on every keystroke while the
                // search has text.
                var menus = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"));

                // Matching is a case-sensitive substring test on the trimmed search text, so " 写作
                // " matches titles containing "写作".
                var searchMenus = menus.Where(menu => menu.title.Contains(filtMenuList.Text.Trim())).Distinct().ToList();
                menuList_.ItemsSource = searchMenus;
                menuList.Visibility = Visibility.Hidden;
                filterMenuList.Visibility = Visibility.Visible;
            }
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {

            APP.MenuMark = "2";

            // A fixed template for free-form writing, built here rather than taken from the
            // template list.
            CreationContentModel model = new CreationContentModel("1","56",
                "智能写作",
                "https://assets.example/website/img/create1.png",
                "当你不知道选那个模板,试试这个",
                "/pages/customInput/customInput",
                false);

            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
            }
            else
            {
                _mainWindow.SelectOneOfAiWriter(model);
            }
        }
    }
}
