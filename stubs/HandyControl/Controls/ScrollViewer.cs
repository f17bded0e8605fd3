// Stand-in for HandyControl's ScrollViewer: a plain WPF ScrollViewer that accepts IsInertiaEnabled.
using System.Windows;

namespace HandyControl.Controls
{
    public class ScrollViewer : System.Windows.Controls.ScrollViewer
    {
        /// <summary>Set by MainWindow.xaml; the stand-in keeps it but scrolls the ordinary way.</summary>
        public static readonly DependencyProperty IsInertiaEnabledProperty = DependencyProperty.Register(
            "IsInertiaEnabled", typeof(bool), typeof(ScrollViewer), new PropertyMetadata(false));

        public bool IsInertiaEnabled
        {
            get { return (bool)GetValue(IsInertiaEnabledProperty); }
            set { SetValue(IsInertiaEnabledProperty, value); }
        }
    }
}
