// Stand-in for HandyControl's Growl: a short notice at the top right of the main window that does not block
// and closes by itself after a few seconds. Callable from any thread.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace HandyControl.Controls
{
    public static class Growl
    {
        private const double NoticeWidth = 300;
        private static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(3);
        private static Popup _popup;
        private static StackPanel _panel;

        public static void Info(string message)
        {
            Show(message, Color.FromRgb(0x32, 0x6C, 0xF3));
        }

        /// <summary>The second string is accepted as the callers pass it; there is one notice area.</summary>
        public static void Info(string message, string token)
        {
            // token is ignored here. In HandyControl it sends the notice to the panel registered
            // under that token with Growl.SetToken.
            Info(message);
        }

        public static void Success(string message)
        {
            Show(message, Color.FromRgb(0x2D, 0xB8, 0x4D));
        }

        public static void Success(string message, string token)
        {
            // As with Info, the token is ignored, unlike HandyControl, where it picks the
            // registered panel.
            Success(message);
        }

        public static void Warning(string message)
        {
            Show(message, Color.FromRgb(0xE9, 0xAF, 0x20));
        }

        private static void Show(string message, Color color)
        {
            Application app = Application.Current;
            if (app == null)
            {
                return;
            }
            app.Dispatcher.BeginInvoke(new Action(() => Add(message, color)));
        }

        private static void Add(string message, Color color)
        {
            if (_popup == null)
            {
                _panel = new StackPanel { Width = NoticeWidth };
                _popup = new Popup
                {
                    Child = _panel,
                    AllowsTransparency = true,
                    StaysOpen = true,
                    Focusable = false,
                    Placement = PlacementMode.Relative
                };
            }
            Window owner = Application.Current.MainWindow;
            _popup.PlacementTarget = owner;
            _popup.HorizontalOffset = owner == null ? 0 : Math.Max(0, owner.ActualWidth - NoticeWidth - 16);
            _popup.VerticalOffset = 16;

            Border notice = new Border
            {
                Background = Brushes.White,
                BorderBrush = new SolidColorBrush(color),
                BorderThickness = new Thickness(4, 1, 1, 1),
                CornerRadius = new CornerRadius(4),
                Padding = new Thickness(12, 10, 12, 10),
                Margin = new Thickness(0, 0, 0, 8),
                Child = new TextBlock
                {
                    Text = message,
                    TextWrapping = TextWrapping.Wrap,
                    Foreground = new SolidColorBrush(Color.FromRgb(0x21, 0x21, 0x21)),
                    FontSize = 14
                }
            };
            _panel.Children.Add(notice);
            _popup.IsOpen = true;

            DispatcherTimer timer = new DispatcherTimer { Interval = ShowTime };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                _panel.Children.Remove(notice);
                if (_panel.Children.Count == 0)
                {
                    _popup.IsOpen = false;
                }
            };
            timer.Start();
        }
    }
}
