// Stand-in for HandyControl's LoadingLine: a thin indeterminate progress bar that runs while it is visible.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace HandyControl.Controls
{
    public class LoadingLine : ProgressBar
    {
        public LoadingLine()
        {
            IsIndeterminate = true;
            Height = 4;
            BorderThickness = new Thickness(0);
            Background = Brushes.Transparent;
            Foreground = new SolidColorBrush(Color.FromRgb(0x32, 0x6C, 0xF3));
            IsHitTestVisible = false;
        }
    }
}
