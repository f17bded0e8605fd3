/*
 * A user control whose radio buttons each carry a Tag; clicking one copies that Tag, as a string,
 * into APP.ChangeType. It also exposes a GroupName dependency property whose default is null.
 */
using System.Windows;
using System.Windows.Controls;
using zenmevik.Common;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// RadioButtonGroup.xaml 的交互逻辑
    /// </summary>
    public partial class RadioButtonGroup : UserControl
    {
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register(
           nameof(GroupName), typeof(string), typeof(RadioButtonGroup), new PropertyMetadata(null));

        public string GroupName
        {
            get => (string)GetValue(GroupNameProperty);
            set => SetValue(GroupNameProperty, value);
        }

        public RadioButtonGroup()
        {
            InitializeComponent();
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // The cast expects the sender to be a RadioButton and its Tag to be a string or null;
            // a Tag of any other type throws InvalidCastException.
            APP.ChangeType = (string)((RadioButton)sender).Tag;
        }

    }
}
