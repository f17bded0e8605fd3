/*
 * The writing-requirement popup. On every Loaded it reselects the style and reader chips whose
 * titles are stored in APP.OriSetArray, and Confirm rebuilds that array from the current
 * selections plus APP.ArticleString, then calls closeSet. The host must set closeSet, and both
 * lists must hold CreationTypeModel items.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.ViewModels;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// OrgSetView.xaml 的交互逻辑
    /// </summary>
    public partial class OrgSetView : UserControl
    {
        public Action<string> closeSet;

        public OrgSetView()
        {
            InitializeComponent();
            this.DataContext = new OriginalSetViewModel();
            this.Loaded += OrgSetView_Loaded;
        }

        //每次打开时选中已保存的风格和读者
        private void OrgSetView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the control enters the tree, so reopening the popup restores
            // the saved choices.
            SelectSaved(styleList);
            SelectSaved(readerList);
        }

        private static void SelectSaved(ListBox list)
        {
            list.SelectedItems.Clear();
            foreach (CreationTypeModel item in list.Items)
            {
                // The match is by title text, so a title found in either list is selected in both.
                if (APP.OriSetArray.Any(saved => saved.ToString() == item.title))
                {
                    list.SelectedItems.Add(item);
                }
            }
        }

        //确定，保存选中的风格、读者和文章模板
        private void ClickConfirm(object sender, RoutedEventArgs e)
        {
            // Clearing first keeps a repeated confirm from adding duplicates. The order is styles,
            // then readers, then the template.
            APP.OriSetArray.RemoveAll();
            foreach (CreationTypeModel item in styleList.SelectedItems)
            {
                APP.OriSetArray.Add(item.title);
            }
            foreach (CreationTypeModel item in readerList.SelectedItems)
            {
                APP.OriSetArray.Add(item.title);
            }
            //文章模板，默认为该类型的第一个
            if (APP.ArticleString.Length > 0)
            {
                APP.OriSetArray.Add(APP.ArticleString);
            }
            closeSet("confirm");
        }

        //关闭写作要求弹框
        private void ClickClose(object sender, RoutedEventArgs e)
        {
            closeSet("close");
        }
    }
}
