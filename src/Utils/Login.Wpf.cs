using System.Windows;

namespace zenmevik.Utils
{
    /// <summary>
    /// The WPF half of Login, left out of the test build.
    /// </summary>
    public partial class Login
    {
        static partial void ShowLogin()
        {
            Application.Current.Dispatcher.Invoke(() => ((MainWindow)Application.Current.MainWindow).changeLoginStatus());
        }

        /// <summary>
        /// Sets the browser's Silent flag, which keeps script error dialogs of the loaded page from showing.
        /// </summary>
        public static void SuppressScriptErrors(System.Windows.Controls.WebBrowser wb, bool hide)
        {
            System.Reflection.FieldInfo field = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            object comWebBrowser = field?.GetValue(wb);
            if (comWebBrowser == null)
            {
                return;
            }
            comWebBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, comWebBrowser, new object[] { hide });
        }
    }
}
