using System.Windows;

namespace zenmevik.Views
{
    /// <summary>
    /// Dialog CustomizeAiPage opens for a template without a panel of its own; it shows the
    /// template's url (a mini-program page path, not a web address).
    /// </summary>
    public partial class Creation : Window
    {
        public Creation(string url)
        {
            InitializeComponent();
            UrlText.Text = url;
        }
    }
}
