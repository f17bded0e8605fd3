// Stand-in for HandyControl's TextBox: a plain WPF TextBox; Themes/Theme.xaml gives it a template that shows
// InfoElement.Placeholder while it is empty.
namespace HandyControl.Controls
{
    public class TextBox : System.Windows.Controls.TextBox
    {
    }
}
