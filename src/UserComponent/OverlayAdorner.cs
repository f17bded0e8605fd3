using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// Shows one element over the whole adorned element (the main window's root grid) on a dimmed
    /// backdrop. The same instance can be added to and removed from the adorner layer again.
    /// </summary>
    public class OverlayAdorner : Adorner
    {
        private readonly UIElement _child;

        private static readonly Brush Backdrop = new SolidColorBrush(Color.FromArgb(0x80, 0x26, 0x25, 0x26));

        public OverlayAdorner(UIElement adornedElement, UIElement child) : base(adornedElement)
        {
            _child = child;
            AddVisualChild(child);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size size = AdornedElement.RenderSize;
            _child.Measure(size);
            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Backdrop, null, new Rect(AdornedElement.RenderSize));
        }
    }
}
