/*
 * Drives the account panel. Four menu radio buttons each show one of four panels. User details are
 * filled from stored settings, and the bill history is fetched into a list. Company or personal
 * invoice forms are validated and submitted. Both invoice handlers read the last entry of that
 * fetched list for the trade number, bill id and fee, so initRecordsOfConsumption must have loaded
 * bills before an invoice can be sent. The Loaded event, closing the popup and a successful
 * submission all empty the invoice inputs through ClearText.
 */
using zenmevik.Api;
using zenmevik.Models;
using Newtonsoft.Json.Linq;
using QRCoder;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;
using zenmevik.Utils;
using zenmevik.Common;
using HandyControl.Controls;
using System.Threading.Tasks;
using ListBox = System.Windows.Controls.ListBox;
using MessageBox = System.Windows.MessageBox;
using Window = System.Windows.Window;

namespace zenmevik.UserComponent
{
    /// <summary>
    /// UserInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class UserInfoView : UserControl
    {
        /// <summary>
        /// Starts empty and is replaced on each fetch that returns a non-empty history. Its last
        /// element supplies the order fields of every invoice request.
        /// </summary>
        private List<RecordsOfConsumptionModle> recordsOfConsumptionList = new List<RecordsOfConsumptionModle>();
        /// <summary>
        /// Found once, when the control is constructed, by scanning the application's open windows
        /// for the first MainWindow. The close, logout and invoice paths call back into this
        /// instance.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;

        public UserInfoView()
        {
            InitializeComponent();
            // Opens on the my-info tab; the handler ignores its arguments, so null is passed for
            // both.
            this.RadioButton1_Checked(null, null);
            // Clearing runs on Loaded, so the invoice inputs are emptied each time the control is
            // loaded into the visual tree.
            this.Loaded += UserInfoView_Loaded;
        }

        private void UserInfoView_Loaded(object sender, RoutedEventArgs e)
        {
            this.ClearText();
        }

        /// <summary>
        /// 初始化用户信息
        /// </summary>
        public void initUserInfo()
        {
            // The image and the user id are overwritten only when their stored values are
            // non-empty, so an empty setting leaves whatever was shown before.
            if (UserInfo.GetSettingString("userImage").Length > 0)
            {
                this.userImage.ImageSource = new BitmapImage(new Uri(UserInfo.GetSettingString("userImage")));
            }
            // The display name falls back from user name to telephone, and then to a fixed prefix
            // followed by the user id.
            if (UserInfo.GetSettingString("userName").Length > 0)
            {
                this.userName.Text = UserInfo.GetSettingString("userName");
            }
            else
            {
                if (UserInfo.GetSettingString("telephone").Length > 0)
                {
                    this.userName.Text = UserInfo.GetSettingString("telephone");
                }
                else
                {
                    this.userName.Text = "用户" + UserInfo.GetSettingString("userid");
                }
            }
            if (UserInfo.GetSettingString("userid").Length > 0)
            {
                this.userId.Text = UserInfo.GetSettingString("userid");
            }
            // Only a vipStatus of exactly "1" counts as a member; any other value, including
            // empty, shows the join prompt and hides the badge.
            if (UserInfo.GetSettingString("vipStatus").Equals("1"))
            {

                // The year is the text before the first hyphen of vipendtime; Convert.ToInt32
                // throws if that text is not numeric. Any year above 2100 is shown as a lifetime
                // membership.
                var year = Convert.ToInt32(UserInfo.GetSettingString("vipendtime").Split("-")[0]);
                if (year > 2100)
                {
                    this.vipInfo.Text = "会员：永久会员";
                }
                else
                {
                    // Only the part before the first space is shown, which drops any time-of-day
                    // portion.
                    string[] parts = UserInfo.GetSettingString("vipendtime").Split(" ");
                    this.vipInfo.Text = "会员：" + parts[0];
                }
                vipSignImage.Visibility = Visibility.Visible;
                vipSignImage.Source = new BitmapImage(new Uri("/Assets/Images/svipsign.png", UriKind.Relative));
            }
            else
            {
                this.vipInfo.Text = "您还不是VIP会员，充值会员享特权";
                vipSignImage.Visibility = Visibility.Hidden;

            }
            // The version label is a fixed literal rather than a stored setting.
            this.currentVersion.Text = "1.5.5";
            this.appName.Text = APP.AppName;
        }

        /// <summary>
        /// 初始化消费记录
        /// </summary>
        public async void initRecordsOfConsumption()
        {
            // Because this method is async void, RadioButton2_Checked returns before the list is
            // refreshed. Exceptions from the request or from JSON indexing are raised on the UI
            // thread's context.
            JObject bills = await RequestApi.getBills();
            // A null response leaves both the list and the panels unchanged. The records panel is
            // shown only if its tab is still the selected one when the bills arrive.
            if (bills != null)
            {
                var NewRecordsOfConsumptionList = new List<RecordsOfConsumptionModle>();
                // An empty history string means no bills. The placeholder element is shown, and
                // the previous list and ItemsSource are kept as they were.
                if (bills["history"].ToString() == "")
                {
                    this.chooseOneOfTheConsumptionRecords.Visibility = Visibility.Visible;
                    this.visibilityRecordsOfConsumption.Visibility = this.userInfoMenu2.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
                }
                else
                {
                    // Each history item must be a JSON object with all seven keys; a missing key
                    // yields null, and calling ToString on it throws.
                    foreach (JObject data in bills["history"])
                    {
                        var RecordsOfConsumptionModle = new RecordsOfConsumptionModle(data["description"].ToString(),
                                      data["time"].ToString(),
                                      data["userid"].ToString(),
                                      data["fee"].ToString(),
                                      data["tradeno"].ToString(),
                                      data["type"].ToString(),
                                      data["bill_id"].ToString()
                                      );
                        NewRecordsOfConsumptionList.Add(RecordsOfConsumptionModle);
                    }
                    // The new list is bound first and then stored in the field, so the grid and
                    // the invoice handlers share one instance.
                    this.recordsOfConsumption.ItemsSource = NewRecordsOfConsumptionList;
                    // The old list is cleared only after ItemsSource points at the new one, so the
                    // view does not flicker empty.
                    this.recordsOfConsumptionList.Clear();
                    this.recordsOfConsumptionList = NewRecordsOfConsumptionList;
                    this.chooseOneOfTheConsumptionRecords.Visibility = Visibility.Hidden;
                    this.visibilityRecordsOfConsumption.Visibility = this.userInfoMenu2.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// 选择我的信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RadioButton1_Checked(object sender, RoutedEventArgs e)
        {
            // Each tab handler checks its own menu button and makes exactly one of the four panels
            // visible, so the panels act as a single choice.
            this.userInfoMenu1.IsChecked = true;
            this.visibilityMyInfo.Visibility = Visibility.Visible;
            this.visibilityRecordsOfConsumption.Visibility = Visibility.Hidden;
            this.visibilityInvoice.Visibility = Visibility.Hidden;
            this.visibilityAboutUs.Visibility = Visibility.Hidden;
            // The logo is reloaded from APP.LogoImage as a relative URI every time this tab is
            // shown.
            this.LogoImage.Source = new BitmapImage(new Uri(APP.LogoImage, UriKind.Relative));
        }
        /// <summary>
        /// 选择消费记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RadioButton2_Checked(object sender, RoutedEventArgs e)
        {
            this.userInfoMenu2.IsChecked = true;
            this.visibilityMyInfo.Visibility = Visibility.Hidden;
            this.visibilityRecordsOfConsumption.Visibility = Visibility.Visible;
            this.visibilityInvoice.Visibility = Visibility.Hidden;
            this.visibilityAboutUs.Visibility = Visibility.Hidden;

            // The bills are fetched again every time this tab is selected, not only the first
            // time.
            this.initRecordsOfConsumption();
        }
        /// <summary>
        /// 选择开发票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton3_Checked(object sender, RoutedEventArgs e)
        {
            // This tab does not fetch bills, so invoicing relies on a list loaded earlier.
            this.userInfoMenu3.IsChecked = true;
            this.visibilityMyInfo.Visibility = Visibility.Hidden;
            this.visibilityRecordsOfConsumption.Visibility = Visibility.Hidden;
            this.visibilityInvoice.Visibility = Visibility.Visible;
            this.visibilityAboutUs.Visibility = Visibility.Hidden;

        }
        /// <summary>
        /// 选择关于我们
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RadioButton4_Checked(object sender, RoutedEventArgs e)
        {
            this.userInfoMenu4.IsChecked = true;
            this.visibilityMyInfo.Visibility = Visibility.Hidden;
            this.visibilityRecordsOfConsumption.Visibility = Visibility.Hidden;
            this.visibilityInvoice.Visibility = Visibility.Hidden;
            this.visibilityAboutUs.Visibility = Visibility.Visible;

        }
        /// <summary>
        /// 关闭用户信息页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseShowUserInfoPopup(object sender, RoutedEventArgs e)
        {
            // The popup is hidden through MainWindow, and then the forms are emptied so the next
            // opening starts blank.
            this._mainWindow.CloseShowUserinfo();
            ClearText();
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginOut(object sender, RoutedEventArgs e)
        {
            // Logout is handed to MainWindow with null event arguments.
            this._mainWindow.LoginOut(null, null);
        }

        /// <summary>
        /// 选择开企业发票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedCompanyInvoice(object sender, RoutedEventArgs e)
        {
            // The two forms are switched by toggling both each form and its submit button.
            this.companyInvoice.Visibility = Visibility.Visible;
            this.companyInvoiceButton.Visibility = Visibility.Visible;
            this.personInvoice.Visibility = Visibility.Hidden;
            this.personInvoiceButton.Visibility = Visibility.Hidden;
            this.companyInvoiceButton.Visibility = Visibility.Visible;
            this.personInvoiceButton.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// 选择开个人发票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedPersonInvoice(object sender, RoutedEventArgs e)
        {
            this.companyInvoice.Visibility = Visibility.Hidden;
            this.companyInvoiceButton.Visibility = Visibility.Hidden;
            this.personInvoice.Visibility = Visibility.Visible;
            this.personInvoiceButton.Visibility = Visibility.Visible;
            this.companyInvoiceButton.Visibility = Visibility.Hidden;
            this.personInvoiceButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 企业发票开票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompanyInvoiceButton(object sender, RoutedEventArgs e)
        {
            // Trim is used only for this check, and the untrimmed texts are what gets submitted.
            // All eight fields need non-whitespace content.
            if (companyName.Text.Trim().Length <= 0  
                || companyNumber.Text.Trim().Length <= 0 
                || companyEmail.Text.Trim().Length <= 0
                || componyPhoneNumber.Text.Trim().Length <= 0
                || enterprise_phone.Text.Trim().Length <= 0
                || enterprise_address.Text.Trim().Length <= 0
                || open_bank.Text.Trim().Length <= 0
                || bank_account.Text.Trim().Length <= 0
                )
            {
                Growl.Info("请将信息填写完整！");
                return;
            }
            // Only length is checked: any 10 or more characters after trimming pass, for example
            // ten letters.
            if (componyPhoneNumber.Text.Trim().Length < 10) {
                Growl.Info("请输入正确的手机号！");
                return;
            }
            JObject param = new JObject();
            param.Add("header_type", "1");
            param.Add("appname", APP.AppName);
            param.Add("header_title", companyName.Text);
            param.Add("tax_id", companyNumber.Text);
            param.Add("enterprise_phone", enterprise_phone.Text);
            param.Add("enterprise_address", enterprise_address.Text);
            param.Add("open_bank", open_bank.Text);
            param.Add("bank_account", bank_account.Text);
            param.Add("id_card", "");
            param.Add("email", companyEmail.Text);
            param.Add("phone", componyPhoneNumber.Text);
            // An empty bill list stops the request here, after the parameters are built, with a
            // message.
            if (this.recordsOfConsumptionList.Count == 0) {
                Growl.Info("未消费，无法开票！");
                return;
            }
            // The last bill is the final item of the server's history array as iterated, so which
            // bill is invoiced depends on the server's ordering.
            param.Add("out_trade_no", this.recordsOfConsumptionList.Last().tradeno);
            param.Add("bill_id", this.recordsOfConsumptionList.Last().billid);
            param.Add("fee", this.recordsOfConsumptionList.Last().fee);
            Invoice(param);
        }
        /// <summary>
        /// 个人发票开票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PersonInvoiceButton(object sender, RoutedEventArgs e)
        {
            if (personName.Text.Trim().Length <= 0 
                || personNumber.Text.Trim().Length <= 0 
                || personEmail.Text.Trim().Length <= 0
                || personPhoneNumber.Text.Trim().Length <= 0
                )
            {
                Growl.Info("请将信息填写完整！");
                return;
            }
            if (personPhoneNumber.Text.Trim().Length < 10)
            {
                Growl.Info("请输入正确的手机号！");
                return;
            }
            JObject param = new JObject();
            // Header type "2" marks a personal invoice. The company-only fields are sent empty,
            // and the person's number goes into id_card.
            param.Add("header_type", "2");
            param.Add("header_title", personName.Text);
            param.Add("tax_id","");
            param.Add("enterprise_phone", "");
            param.Add("enterprise_address", "");
            param.Add("open_bank", "");
            param.Add("bank_account", "");
            param.Add("id_card", personNumber.Text);
            param.Add("email", personEmail.Text);
            param.Add("phone", personPhoneNumber.Text);
            param.Add("appname", APP.AppName);
            if (this.recordsOfConsumptionList.Count == 0)
            {
                Growl.Info("未消费过，无法开票！");
                return;
            }
            param.Add("out_trade_no", this.recordsOfConsumptionList.Last().tradeno);
            param.Add("bill_id", this.recordsOfConsumptionList.Last().billid);
            param.Add("fee", this.recordsOfConsumptionList.Last().fee);
            Invoice(param);
        }
        /// <summary>
        /// 执行开票接口
        /// </summary>
        /// <param name="param"></param>
        private async void Invoice(JObject param)
        {
            Growl.Info("处理中，请稍后...");
            JObject data = await RequestApi.ApplyInvoice(param);
            // Success is recognized only by a descinfo of exactly "success"; any other text is
            // shown to the user as it is. The indexing expects a non-null response that has
            // descinfo.
            if (data["descinfo"].ToString() == "success")
            {
                Growl.Success("发票创建成功，工作人员会在七个工作日内为您处理，请注意邮箱查收！");
                // The forms are emptied before the popup closes, so it reopens blank.
                this.ClearText();
                this._mainWindow.CloseShowUserinfo();
            }
            else {
                Growl.Info(data["descinfo"].ToString());
            }
        
        }
        /// <summary>
        /// 清空输入框
        /// </summary>
        public void ClearText() {
            // Empties the eight company inputs and the four person inputs. The bill list, the
            // selected tab and the visible form are left as they are.
            this.companyName.Text = string.Empty;
            this.companyNumber.Text = string.Empty;
            this.enterprise_phone.Text = string.Empty;
            this.enterprise_address.Text = string.Empty;
            this.open_bank.Text = string.Empty;
            this.bank_account.Text = string.Empty;
            this.companyEmail.Text = string.Empty;
            this.componyPhoneNumber.Text = string.Empty;

            this.personName.Text = string.Empty;
            this.personNumber.Text = string.Empty;
            this.personEmail.Text = string.Empty;
            this.personPhoneNumber.Text = string.Empty;
        }

        /// <summary>
        /// 复制用户id
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copyUserId(object sender, MouseButtonEventArgs e)
        {
            // Copies the displayed user id text, which initUserInfo filled or left unchanged.
            Clipboard.SetDataObject(this.userId.Text);
            Growl.Success("复制成功！");
        }

        /// <summary>
        /// 刷新vip信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void FlushVipInfo(object sender, MouseButtonEventArgs e)
        {
            // 倒计时中再点击不再重复刷新
            if (this.flushVip.Text != "刷新会员")
            {
                return;
            }
            // With a value of 5 the label shows 4s, 3s, 2s, 1s and 0s, one second apart, so it
            // takes about five seconds. The guard above compares against the idle text, so the
            // label must end on exactly that text.
            int countdown = 5; // 倒计时秒数

            for (int i = countdown - 1; i >= 0; i--)
            {
                this.flushVip.Text = i.ToString() + "s";
                await Task.Delay(TimeSpan.FromSeconds(1));
            }
            // The idle text comes back before the request starts, so a click during the request
            // can start another countdown.
            this.flushVip.Text = "刷新会员";
            var data = await RequestApi.getPaymentInfo();
            if (data != null)
            {
                // The stored VIP settings are rewritten only when status is "0". Any non-null
                // response re-renders the panel from settings.
                if (data["status"].ToString().Equals("0"))
                {
                    UserInfo.UpdateSettingString("userid", data["userid"].ToString());
                    UserInfo.UpdateSettingString("vipendtime", data["vipendtime"].ToString());
                    UserInfo.UpdateSettingString("vipStatus", data["vipStatus"].ToString());
                }
                this.initUserInfo();
            }
            // Login.GetUserInfo runs even when the payment request returns null.
            Login.GetUserInfo();
        }

    }
}
