/*
 * A window that hosts a WebBrowser showing the WeChat QR-connect login page and passes the
 * returned authorization code to Login.GetOpenid. After each navigation it turns off script error
 * dialogs. On each completed load it reads code and state from the current URL and acts only when
 * the state matches the one it generated.
 */
using System;

using System.Windows;

using System.Windows.Controls;

using System.Windows.Navigation;


using Newtonsoft.Json;
using zenmevik.Common;
using zenmevik.Api;

using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using zenmevik.Utils;

namespace zenmevik.UserComponent;
/// <summary>
/// WxLogin.xaml 的交互逻辑
/// </summary>
public partial class WxLogin : Window
{
    public WxLogin()
    {
        InitializeComponent();

        WebBrowserOverlay overlay = new WebBrowserOverlay(this.BdBrowser);

        WebBrowser wb = overlay.WebBrowser;

        // 16 random bytes become a 32-character hex state, which is compared against the state in
        // the redirect.
        string state = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

        string qrconnect = UserInfo.GetSettingString("qrconnect");
        string url = (qrconnect.Length > 0 ? qrconnect : "https://open.weixin.qq.com/connect/qrconnect") + "?appid="+zenmevik.Common.APP.WXAppId+ "&redirect_uri=http%3a%2f%2f"+zenmevik.Common.APP.WXLoginUrl+"&response_type=code&scope=snsapi_login&state="+state+"#wechat_redirect";

        wb.Navigate(new Uri(url));

        wb.Navigated += (s, e) =>
        {
            //禁用弹错窗口
            Login.SuppressScriptErrors(wb, true);
        };

        wb.LoadCompleted += (object sender, NavigationEventArgs args) =>
        {

             string curUrl = wb.Source.ToString();

            string code = Tools.GetQueryString("code", curUrl);

            string returnedState = Tools.GetQueryString("state", curUrl);

            // The match is ordinal. The window closes before the code is exchanged, so this runs
            // at most once per redirect.
            if (code != string.Empty && string.Equals(returnedState, state, StringComparison.Ordinal))
            {
                this.Close();
                Login.GetOpenid(code);
            }
        };

    }
}
