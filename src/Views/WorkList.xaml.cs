/*
 * Lists the user's saved works from WorksViewModel and shows an empty placeholder when there are
 * none or no one is logged in. Clicking a work opens its detail page after a login check. Deleting
 * a work removes it from SQLite and swaps in a new view model.
 */
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.Utils;
using zenmevik.ViewModels;
using HandyControl.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zenmevik.Views
{
    /// <summary>
    /// WorkList.xaml 的交互逻辑
    /// </summary>
    public partial class WorkList : Page
    {


        private WorksViewModel worksViewModel; 

        /// <summary>
        /// Looked up once, at construction, among the open windows; it is null if no MainWindow is
        /// open.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;

        public WorkList()
        {
            InitializeComponent();
            worksViewModel = new WorksViewModel();
            this.DataContext = worksViewModel;
            Loaded += WorkList_Loaded;
        }

        private void WorkList_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        public void RefreshData()
        {
            worksViewModel.RefreshData();
            // The list appears only when there are works and a non-empty user id; e.g. a
            // logged-out user with saved works still sees the placeholder.
            if (worksViewModel.workDatas.Count > 0 &&
                UserInfo.GetSettingString("userid") != null &&
                UserInfo.GetSettingString("userid").Length > 0
                )
            {
                workDataList.Visibility = Visibility.Visible;
                empty.Visibility = Visibility.Hidden;
            }
            else
            {
                workDataList.Visibility = Visibility.Hidden;
                empty.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 作品点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickWork(object sender, MouseButtonEventArgs e)
        {
            var model = (sender as FrameworkElement).DataContext as WritingModel;
           
            // A logged-out user is sent to login instead of the detail page.
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
            }
            else
            {
                GoWorkDetail(model);
            }            
        }

        private void GoWorkDetail(WritingModel model)
        {
            _mainWindow.GoWorkDetailPage(model);
        }

        /// <summary>
        /// 删除作品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Deletework(object sender, RoutedEventArgs e)
        {
            var model = (sender as FrameworkElement).DataContext as WritingModel;
            SqliteHelperUtil.Instance.deleteModel(model);
            // A new view model and DataContext rebuild the bound list, and its count decides
            // whether the placeholder shows.
            worksViewModel = new WorksViewModel();
            if (worksViewModel.workDatas.Count == 0)
            {
                empty.Visibility = Visibility.Visible;
            }else
            {
                empty.Visibility = Visibility.Hidden;
            }
            this.DataContext = worksViewModel;
            // Marks the routed event handled so handlers on ancestor elements do not also act on
            // this click.
            e.Handled = true;
            Growl.Success("删除成功");
        }
    }
}
