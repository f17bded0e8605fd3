/*
 * Code-behind for the login popup. Both buttons report through closeLogin, which the host must set
 * before either one is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// LoginView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginView : UserControl
    {
        public Action<string> closeLogin;

        public LoginView()
        {
            InitializeComponent();
        }

        //打开微信扫码登录窗口，窗口关闭后关闭登录弹框
        private void ClickWxLogin(object sender, RoutedEventArgs e)
        {
            WxLogin wxLogin = new WxLogin();
            wxLogin.Owner = Window.GetWindow(this);
            // "wxlogin" is reported only when the scan window closes, whatever its outcome, so the
            // popup stays open until then.
            wxLogin.Closed += (s, args) => closeLogin("wxlogin");
            wxLogin.Show();
        }

        //关闭登录弹框
        private void ClickClose(object sender, RoutedEventArgs e)
        {
            closeLogin("close");
        }
    }
}
