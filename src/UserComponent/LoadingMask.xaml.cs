using System.Windows.Controls;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// Busy overlay over the main window's page area; callers write the message into TextBox.Text
    /// and toggle Visibility.
    /// </summary>
    public partial class LoadingMask : UserControl
    {
        public LoadingMask()
        {
            InitializeComponent();
        }
    }
}
