/*
 * Code-behind for a loading overlay; it only loads its XAML.
 */
using System.Windows.Controls;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// LoadingMask.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingMask : UserControl
    {
        public LoadingMask()
        {
            InitializeComponent();
        }
    }
}
