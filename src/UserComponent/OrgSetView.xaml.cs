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
    /// The writing-requirements panel of the rewrite page. The chosen styles, readers and article
    /// template go into APP.OriSetArray on confirm; closeSet hands back to the main window.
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

        // Each time the panel opens, the style and reader choices show what APP.OriSetArray holds.
        private void OrgSetView_Loaded(object sender, RoutedEventArgs e)
        {
            SelectSaved(styleList);
            SelectSaved(readerList);
        }

        private static void SelectSaved(ListBox list)
        {
            list.SelectedItems.Clear();
            foreach (CreationTypeModel item in list.Items)
            {
                if (APP.OriSetArray.Any(saved => saved.ToString() == item.title))
                {
                    list.SelectedItems.Add(item);
                }
            }
        }

        private void ClickConfirm(object sender, RoutedEventArgs e)
        {
            APP.OriSetArray.RemoveAll();
            foreach (CreationTypeModel item in styleList.SelectedItems)
            {
                APP.OriSetArray.Add(item.title);
            }
            foreach (CreationTypeModel item in readerList.SelectedItems)
            {
                APP.OriSetArray.Add(item.title);
            }
            // The template chosen through SelectSetNameCommand (the first of the type by default).
            if (APP.ArticleString.Length > 0)
            {
                APP.OriSetArray.Add(APP.ArticleString);
            }
            closeSet("confirm");
        }

        private void ClickClose(object sender, RoutedEventArgs e)
        {
            closeSet("close");
        }
    }
}
