/*
 * A window that only shows, in UrlText, the template path passed to its constructor.
 */
using System.Windows;

namespace zenmevik.Views
{
    /// <summary>
    /// Creation.xaml 的交互逻辑
    /// </summary>
    public partial class Creation : Window
    {
        public Creation(string url)
        {
            InitializeComponent();
            //显示模板的小程序路径
            UrlText.Text = url;
        }
    }
}
