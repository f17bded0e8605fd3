using System;
using System.Windows;
using System.Windows.Controls;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// The sign-in panel the main window shows over itself. It opens the WeChat sign-in window and
    /// calls closeLogin when that window closes or when the panel is closed.
    /// </summary>
    public partial class LoginView : UserControl
    {
        public Action<string> closeLogin;

        public LoginView()
        {
            InitializeComponent();
        }

        private void ClickWxLogin(object sender, RoutedEventArgs e)
        {
            WxLogin wxLogin = new WxLogin();
            wxLogin.Owner = Window.GetWindow(this);
            wxLogin.Closed += (s, args) => closeLogin("wxlogin");
            wxLogin.Show();
        }

        private void ClickClose(object sender, RoutedEventArgs e)
        {
            closeLogin("close");
        }
    }
}
