// Stand-in for HandyControl's InfoElement: the attached Placeholder text; the TextBox template in
// Themes/Theme.xaml shows it while the box is empty.
using System.Windows;

namespace HandyControl.Controls
{
    public static class InfoElement
    {
        public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.RegisterAttached(
            "Placeholder", typeof(string), typeof(InfoElement), new FrameworkPropertyMetadata(string.Empty));

        public static void SetPlaceholder(DependencyObject element, string value)
        {
            element.SetValue(PlaceholderProperty, value);
        }

        public static string GetPlaceholder(DependencyObject element)
        {
            return (string)element.GetValue(PlaceholderProperty);
        }
    }
}
