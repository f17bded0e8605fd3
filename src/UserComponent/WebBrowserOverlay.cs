using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// A borderless window owned by the placement target's window that holds a WebBrowser and
    /// keeps itself over the placement target, following its size and place.
    /// </summary>
    public class WebBrowserOverlay : Window
    {
        private readonly FrameworkElement _placementTarget;

        private readonly Window _owner;

        public WebBrowser WebBrowser
        {
            get { return (WebBrowser)Content; }
        }

        public WebBrowserOverlay(FrameworkElement placementTarget)
        {
            _placementTarget = placementTarget;
            _owner = Window.GetWindow(placementTarget);

            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Content = new WebBrowser();

            _owner.LocationChanged += (s, e) => Follow();
            _placementTarget.SizeChanged += (s, e) => Follow();

            if (_owner.IsVisible)
            {
                ShowOverOwner();
            }
            else
            {
                _owner.IsVisibleChanged += (s, e) =>
                {
                    if (_owner.IsVisible && !IsVisible)
                    {
                        ShowOverOwner();
                    }
                };
            }
        }

        // Owner can be set only once the owner window has been shown.
        private void ShowOverOwner()
        {
            Owner = _owner;
            Follow();
            Show();
        }

        private void Follow()
        {
            PresentationSource source = PresentationSource.FromVisual(_placementTarget);
            if (source == null)
            {
                return;
            }
            // PointToScreen answers device pixels; Left/Top/Width/Height are device-independent.
            Matrix fromDevice = source.CompositionTarget.TransformFromDevice;
            Point topLeft = fromDevice.Transform(_placementTarget.PointToScreen(new Point(0, 0)));
            Left = topLeft.X;
            Top = topLeft.Y;
            Width = _placementTarget.ActualWidth;
            Height = _placementTarget.ActualHeight;
        }

        protected override void OnContentRendered(System.EventArgs e)
        {
            base.OnContentRendered(e);
            Follow();
        }
    }
}
