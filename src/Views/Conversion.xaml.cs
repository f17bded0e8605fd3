/*
 * Page listing documents that can be opened after login, with a filter box that narrows the list
 * by title. The full collection is cached from the list's ItemsSource on each load and swapped
 * back in whenever the filter is empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using zenmevik.Models;
using zenmevik.ViewModels;
using zenmevik.Utils;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System;

namespace zenmevik.Views
{
    /// <summary>
    /// Conversion.xaml 的交互逻辑
    /// </summary>
    public partial class Conversion : Page
    {
        private ObservableCollection<DocumentsModel> DocumentDatas;
        private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
        public Conversion()
        {
            InitializeComponent();
            base.DataContext = new CreationModel(); 
            this.Loaded += Conversion_Loaded;
        }

        private void Conversion_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing the filter first puts the cached full collection back through
            // filtMenuList_TextChanged, so the cast below sees the ObservableCollection rather
            // than a filtered List.
            if (filtMenuList.Text.Trim() != "")
            {
                filtMenuList.Text = "";
            }
            DocumentDatas = (ObservableCollection<DocumentsModel>)this.documentDataList.ItemsSource; 
        }

        private void ClickAssist(object sender, MouseButtonEventArgs e)
        {
            // The clicked element's DataContext is the DocumentsModel it shows.
            var documentsModel = (sender as FrameworkElement).DataContext as DocumentsModel;
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }
            GoAssist(documentsModel);
        } 
        private void GoAssist(DocumentsModel documentsModel)
        {
            _mainWindow.GoDocumentPage(documentsModel);
        }

        private void filtMenuList_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (filtMenuList.Text.Trim() == "")
            {
                documentDataList.ItemsSource = DocumentDatas;
            }
            else {
                // Filtering is a case-sensitive substring match on title, and the result is a
                // separate list, so with "Re" the title "Report" stays and "report" goes.
                List<DocumentsModel> list = DocumentDatas.Where(a => a.title.Contains(filtMenuList.Text.Trim())).ToList();
                documentDataList.ItemsSource = list;
            } 
             
        }
    }
}
