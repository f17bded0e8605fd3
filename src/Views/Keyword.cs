/*
 * Drives a text page that tracks the input length, highlights the copy control while output
 * exists, and copies that output to the clipboard. It also clears the input after a confirmation.
 * Extraction is gated by membership: non-members need a positive coin count, and members need a
 * daily count below their limit. Failing either check shows a warning, and non-members are also
 * sent to the VIP page. The main window, found once when the page is built, supplies the VIP page
 * and the loading overlay.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net.Http;
using System.Timers;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

namespace zenmevik.Views
{
    /// <summary>
    /// Keyword.xaml 的交互逻辑
    /// </summary>
    public partial class Keyword : Page
    {

        /// <summary>
        /// Taken from the application's open windows when the page is constructed; if no MainWindow
        /// is open then, this stays null and later uses of it throw NullReferenceException.
        /// </summary>
        private MainWindow _mainWindow = System.Windows.Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;

        public Keyword()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Keeps the counter equal to the input's character count, so "abc" shows "3".
        /// </summary>
        private void InputTextChanged(object sender, TextChangedEventArgs e)
        {
            if (inputText.Text == "")
            {
                textCount.Text = "0";
            }
            else
            {
                textCount.Text = inputText.Text.Length.ToString();
            }
        }


        private void OutputTextChanged(object sender, TextChangedEventArgs e)
        {
            // Switches the copy border between two brushes: one when the output has any text, the
            // other when it is empty.
            if (outputText.Text.Length > 0)
            {

                CopyBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1675FE"));
            }
            else
            {
                CopyBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFB9D5FF"));
            }
        }

        private void ClickInput(object sender, RoutedEventArgs e)
        {
            // The order matters. "\r\n" becomes one comma first, then lone "\n" or "\r" do:
            // "a\nb" and "a\r\nb" both give "a,b".
            var inputcontent = inputText.Text.Replace("\r\n", ",").Replace("\n", ",").Replace("\r", ",");
            // Only the value "1" takes the member path; any other stored value uses the coin
            // check.
            var vipstatus = Utils.UserInfo.GetSettingString("vipstatus");
            if (vipstatus != "1")
            {
                // With a coin count of 0 or less, the warning shows and the VIP page opens instead
                // of extraction.
                if (Convert.ToInt32(Common.APP.Coins) > 0)
                {
                    GoCreation(inputcontent);
                }
                else
                {
                    HandyControl.Controls.Growl.Warning("试用机会已用完，请开通会员使用");
                    // Reuses the main window's click handler with no sender or event arguments.
                    _mainWindow.ClickVip(null, null);
                }
            }
            else
            {
                var ailimit = Common.APP.Ailimit;
                var ainum = Common.APP.Ainum;
                //会员要小于设定的数量
                if (int.Parse(ailimit) > int.Parse(ainum))
                {
                    GoCreation(inputcontent);
                }
                else
                {
                    HandyControl.Controls.Growl.Warning("当天免费次数已经用完");
                }
            }
        }
        private async void GoCreation(string text)
        {
            JArray texts = new JArray();
            texts.Add(text);

            JObject param = new JObject();
            param.Add("text", texts);
            param.Add("num", 20);
            _mainWindow._loading.Visibility = System.Windows.Visibility.Visible;
            _mainWindow._loading.TextBox.Text = "正在提取";

            _mainWindow._loading.Visibility = System.Windows.Visibility.Hidden;
        }

        private void ClickOutput(object sender, RoutedEventArgs e)
        {
            // An empty output does nothing, with no message.
            if (outputText.Text.Length > 0)
            {
                Clipboard.SetDataObject(outputText.Text);
                HandyControl.Controls.Growl.Info("转换结果已经复制");
            }
        }

        private void ClickClear(object sender, RoutedEventArgs e)
        {
            var messageBoxResult = HandyControl.Controls.MessageBox.Show("是否清空文本", Common.APP.AppName, MessageBoxButton.YesNo);
            // Any answer other than Yes leaves the text untouched.
            if (messageBoxResult != MessageBoxResult.Yes) return;
            ClearText();
        }
        /// <summary>
        /// Only the input and its counter are reset; the output text stays as it was.
        /// </summary>
        private void ClearText()
        {
            textCount.Text = "0";
            inputText.Text = "";
        }

    }
}
