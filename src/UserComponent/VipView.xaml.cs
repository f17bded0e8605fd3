/*
 * A WPF user control that shows membership plans, a coupon discount, a countdown to midnight and a
 * payment QR code. On load it picks a default plan, sets prices through RefreshUI, requests a QR
 * code through ClickPay, starts a one-second timer and then reloads membership status from the
 * server in RefreshVip. Plan radio buttons, payment-method clicks and the coupon button all lead
 * back to ClickPay. ClickPay recomputes the price first and then places a WeChat or Alipay order,
 * depending on isWxPay. The shared state is info, papuo and isValidCoupon, together with the
 * settings read and written through UserInfo.
 */
namespace zenmevik.UserComponent;

using Api;

using Utils;

using System;

using System.Linq;

using System.Windows;

using Microsoft.Win32;


using System.Windows.Input;

using System.Windows.Controls;

using System.Windows.Threading;

using System.Windows.Media.Animation;

using System.Windows.Media.Imaging;

using Aliyun.OSS;



using System.Windows.Markup;

using Newtonsoft.Json.Linq;

/// <summary>
/// VipView.xaml 的交互逻辑
/// </summary>
public partial class VipView : UserControl
{

    /// <summary>
    /// A new timer is created on every Loaded, and the Unloaded handler stops it, so reopening the
    /// view restarts the countdown.
    /// </summary>
    private DispatcherTimer _timer;

	public Models.VipInfoModel info {
		get; set;
	}

	public zenmevik.Common.VipViewModel model { get; set; }

    public int selectVipIndex { get; set; }

    /// <summary>
    /// A value of 1 makes ClickPay order an Alipay QR code, and any other value orders a WeChat
    /// native QR code; the constructor starts it at 0.
    /// </summary>
    public int isWxPay { get; set; }

    /// <summary>
    /// The coupon amount taken off the first plan's price. RefreshUI sets it to Common.APP.Coupon
    /// when the coupon applies and resets it to 0 otherwise.
    /// </summary>
    public int papuo {get;set;}

    /// <summary>
    /// This is true only when the coupon applies and plan index 0 is selected. In that case
    /// ClickPay adds the coupon id to the order.
    /// </summary>
    public bool isValidCoupon { get; set;}

    public int dseconds {get;set;}

    /// <summary>
    /// The first open MainWindow is looked up once, when the control is constructed. Closing this
    /// view and opening the login, rights and equity popups all go through it.
    /// </summary>
    private MainWindow _mainWindow = System.Windows.Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;

	public VipView()
	{
		InitializeComponent();

		this.model = new Common.VipViewModel();

        this.isWxPay = 0;

        this.papuo = 0;

        this.dseconds = Tools.GetTimeStamp();
        this.Loaded += VipView_Loaded;
        // 关闭时停止倒计时，再次打开时由VipView_Loaded重新开始
        this.Unloaded += (s, e) => _timer?.Stop();
	}

    async void VipView_Loaded(object sender, RoutedEventArgs e)
    {

        //页面加载
      if(this.info == null)
      {
          // Falls back to the first plan when the caller has not set one. OrderFinish and
          // RefreshUI read info right after this, so it must be set here.
          this.info = this.model.VipInfoModels[0];
      }


      // Records lastFee from the plan that is current at load time and asks for fresh user info.
      OrderFinish();

      this.vip.Visibility = Visibility.Visible;

      this.coupon.Visibility = Visibility.Hidden;

      this.DataContext = this.model;

      this.RefreshUI();

        // The index is synced from info so that ClickVip later reopens the same plan.
        this.selectVipIndex = this.info.index;



      // Builds the order and shows its QR code. ClickPay calls RefreshUI again, so the coupon
      // state is current.
      ClickPay();


      // one second  countdown
         _timer = new DispatcherTimer();
        _timer.Interval = TimeSpan.FromSeconds(1);
        // The tick shows the time left until the next local midnight. For example, at 22:15:30 the
        // gap to 00:00 is 1:44:30, shown as "01", "44", "30". The same values go to both sets of
        // text blocks.
        _timer.Tick += (s, ee) => {
            DateTime d1 = DateTime.Now;
            DateTime d2 = d1.Date.AddDays(1);                             //d2为d1.Date+1day
            TimeSpan d3 = d2.Subtract(d1);
            string hour = d3.Hours.ToString("00");
            string minute=d3.Minutes.ToString("00");
            string second=d3.Seconds.ToString("00");
            this.hour.Text = hour;
            this.minute.Text = minute;
            this.second.Text = second;
            this.hour2.Text = hour;
            this.minute2.Text = minute;
            this.second2.Text = second;
        };
        _timer.Start();

        // Runs without being awaited, so the status and name fields fill in after the server
        // replies.
        this.RefreshVip();

    }

    public async void RefreshVip()
    {

      // When the server answers with status "0", the stored userid, end time and status are
      // replaced. The display below runs either way, using whatever is stored.
      var res  = await RequestApi.getPaymentInfo();

      if(res != null)
      {
      if(res["status"].ToString().Equals("0"))
      {
          UserInfo.UpdateSettingString("userid",res["userid"].ToString());
          UserInfo.UpdateSettingString("vipendtime",res["vipendtime"].ToString());
          UserInfo.UpdateSettingString("vipStatus",res["vipStatus"].ToString());
      }
      }

        // The display name falls back from user name to telephone to "用户" plus the id, and finally
        // to a not-logged-in text.
        if (UserInfo.GetSettingString("userName").Length > 0)
        {
            userName.Text = UserInfo.GetSettingString("userName");
        }
        else if (UserInfo.GetSettingString("telephone").Length > 0)
        {
            userName.Text = UserInfo.GetSettingString("telephone");
        }
        else if (UserInfo.GetSettingString("userid").Length > 0)
        {
            userName.Text = "用户" + UserInfo.GetSettingString("userid");
        }
        else
        {
            userName.Text = "您尚未登录";
        }

        if ( UserInfo.GetSettingString("vipStatus") == "1")
        {

            // The end time is read as a year-first date string. A year above 2100 counts as
            // lifetime membership, so "2199-12-31" gives 2199 and shows as lifetime.
            if (Convert.ToInt32(UserInfo.GetSettingString("vipendtime").Split('-')[0]) > 2100)
            {
                this.vipInfo.Text = "会员：终身会员";
            }
            else
            {
                string date = UserInfo.GetSettingString("vipendtime").ToString();
                this.vipInfo.Text = "会员：" + date;
            }

            this.noCoupon.Visibility = Visibility.Visible;
            this.showCoupon.Visibility = Visibility.Hidden;
        }
        else
        {
            this.vipInfo.Text = "您还不是会员哦！";

            // papuo here is whatever RefreshUI last set, so the banner shows only when a coupon is
            // active.
            if(this.papuo > 0)
            {
                this.chargeActivity.Text = "新人限时优惠" + this.papuo.ToString() + "元";
                this.noCoupon.Visibility = Visibility.Hidden;
                this.showCoupon.Visibility = Visibility.Visible;
            }
            else
            {
                this.noCoupon.Visibility = Visibility.Visible;
                this.showCoupon.Visibility = Visibility.Hidden;
            }

        }

        // With no user id there is nothing to pay with, so a placeholder QR image is shown.
        if (UserInfo.GetSettingString("userid").Trim().Length == 0)
        {
            this.erImage.Source = new BitmapImage(new Uri(@"../Assets/Images/Vip/ercode.png", UriKind.Relative));
        }

    }


    private void ClickWechatPay(object sender, RoutedEventArgs e)
    {
    }

    private void ClickAliPay(object sender, RoutedEventArgs e)
    {

    }


    /// <summary>
    /// Chooses the price and coupon display for info. The coupon path applies only to non-members
    /// after the ShowCoupon flag is set; the other two paths show the plan's full price.
    /// </summary>
    public void RefreshUI()
    {
       if(UserInfo.GetSettingString("vipStatus") != "1" || UserInfo.GetSettingString("userId") == "" || UserInfo.GetSettingString("userId") == null)
       {
        //未开会员
       var showCoupon = UserInfo.GetSettingString("ShowCoupon");

       // ShowCoupon becomes "1" when a non-member closes the view for the first time (ClickClose).
       if(showCoupon != null && showCoupon.Equals("1"))
       {

            this.papuo = Common.APP.Coupon;

            if(this.info.index == 0)
            {
                this.couponView.Visibility = Visibility.Visible;

                // The coupon is taken only from plan 0's price. For example, a realprice of "68"
                // with a coupon of 10 shows "58".
                this.price.Text = (double.Parse(this.model.VipInfoModels[0].realprice) - this.papuo).ToString();

                this.isValidCoupon = true;
            }
            else
            {
                this.couponView.Visibility = Visibility.Hidden;

                this.price.Text = double.Parse(this.info.realprice).ToString();

                this.isValidCoupon = false;
            }


            this.chargeActivity.Text = "新人限时优惠" + this.papuo.ToString() + "元";
            this.noCoupon.Visibility = Visibility.Hidden;

            this.showCoupon.Visibility = Visibility.Visible;

            this.CouponValue.Text = Common.APP.Coupon.ToString() ?? "" ;
           
            this.couponNum.Text =Common.APP.Coupon.ToString()  ?? "";
            // Returning here keeps the reset below from undoing the coupon state.
            return ;
       }


            // A non-member who has not reached the coupon yet sees the full price and the
            // no-coupon banner.
            this.papuo = 0;
            this.noCoupon.Visibility = Visibility.Visible;

            this.showCoupon.Visibility = Visibility.Hidden;

            this.couponView.Visibility = Visibility.Hidden;

            this.price.Text = this.info.realprice.ToString();

            this.isValidCoupon = false;

           return;
       }


            // Members get the same reset as the no-coupon case.
            this.papuo = 0;
            this.noCoupon.Visibility = Visibility.Visible;

            this.showCoupon.Visibility = Visibility.Hidden;

            this.couponView.Visibility = Visibility.Hidden;

            this.price.Text = this.info.realprice.ToString();

            this.isValidCoupon = false;

    }




    /// <summary>
    /// Shows the placeholder when logged out; otherwise it requests a fresh QR code for the current
    /// plan.
    /// </summary>
    public void LoadUserInfo()
    {
        if (UserInfo.GetSettingString("userid") == "" || UserInfo.GetSettingString("userid") == null)
        {
            this.erImage.Source = new BitmapImage(new Uri(@"../Assets/images/Vip/ercode.png", UriKind.Relative));
        }
        else
        {
            ClickPay();
        }
    }


    private void ClickVip(object sender, RoutedEventArgs e)
    {
            // Reopens the plan picked by the last radio button, which RadioButton_Checked stores
            // in selectVipIndex.
            this.info = this.model.VipInfoModels[this.selectVipIndex];

        ClickPay();
    }

    private  void RadioButton_Checked(object sender, RoutedEventArgs e)
    {

        // The chosen plan comes from the radio button's DataContext, which is expected to be a
        // bound VipInfoModel.
        Models.VipInfoModel selectItem = (sender as FrameworkElement).DataContext as Models.VipInfoModel;

        this.info = selectItem;

        this.selectVipIndex = this.info.index;

        ClickPay();
    }


    private void ClickFinish(Object sender, MouseButtonEventArgs e)
    {
        this.OrderFinish();
        _mainWindow.CloseVip();
    }


    /// <summary>
    /// Stores the current plan's realprice as lastFee and asks Login to reload user info. It runs
    /// on load, on finish and on every close click.
    /// </summary>
    public void OrderFinish()
    {
        UserInfo.UpdateSettingString("lastFee", this.info.realprice.ToString());

        Utils.Login.GetUserInfo();
    }

    private void ClickRefresh(object sender, MouseButtonEventArgs e)
    {
        // With no user id, this closes the view and opens login instead of refreshing the QR code.
        if(UserInfo.GetSettingString("userid").Trim().Length == 0)
        {
            _mainWindow.CloseVip();
            _mainWindow.ClickLogin(null, null);
            return;
        }

        ClickPay();
    }


    private  void ClickClose(object sender, MouseButtonEventArgs e)
    {

        // A vipendtime of "0" is treated as never having been a member. Such a user sees the
        // coupon overlay once, on the first close, and closes directly after that.
        if (UserInfo.GetSettingString("vipendtime") != "0")
        {
            //直接关闭
            _mainWindow.CloseVip();
        }
        else
        {
            var showCoupon = UserInfo.GetSettingString("ShowCoupon");
            //显示过优惠券
            if (showCoupon != null && showCoupon.Equals("1"))
            {
                //直接关闭
                _mainWindow.CloseVip();
            }
            else
            {
                //显示优惠券
                this.coupon.Visibility = Visibility.Visible;
                //修改标记
                UserInfo.UpdateSettingString("ShowCoupon", "1");
            }

        }

        // OrderFinish runs on every branch, including the one that keeps the view open with the
        // coupon shown.
        this.OrderFinish();
    }


    private void ClickWxCharge(object sender, RoutedEventArgs e)
    {
        this.isWxPay = 0;
        wechatChecked.Source = new BitmapImage(new Uri(@"../Assets/Images/Vip/selected.png", UriKind.Relative));
        alipayChecked.Source = new BitmapImage(new Uri(@"../Assets/Images/Vip/unSelect.png", UriKind.Relative));
        ClickPay();
    }

    private void ClickZhiCharge(object sender, RoutedEventArgs e)
    {
        this.isWxPay = 1;
        wechatChecked.Source = new BitmapImage(new Uri(@"../Assets/Images/Vip/unSelect.png", UriKind.Relative));
        alipayChecked.Source = new BitmapImage(new Uri(@"../Assets/Images/Vip/selected.png", UriKind.Relative));
        ClickPay();
    }


    private async void ClickPay()
    {
      
        // RefreshUI must run first so that isValidCoupon matches the selected plan before the
        // coupon id is added below.
        this.RefreshUI();

        Utils.Advertisement.AdClickVip();

        JObject data = new JObject();

       
        if(this.info.index == 0)
        {

        var fee =  Tools.GetInt(info.realprice);

        }
        else
        {
          var fee =  Tools.GetInt(info.realprice);
        }

    
        data.Add("productid", info.productid);
      
        if(this.isValidCoupon)
        {
            // The coupon id is sent only together with the discounted plan 0 price.
            data.Add("coupoid",  zenmevik.Common.APP.Couponid); 
        }

        // When logged out, the method stops before any order request, after the price display and
        // ad hook have already run.
        if (UserInfo.GetSettingString("userid").Length ==0) return ;


        if (this.isWxPay == 1)
        {
            // The plan list is disabled while the order request is pending and re-enabled after
            // the await, whatever the result.
            this.priceList.IsEnabled = false;
              data.Add("paycode","ALI_QR");  ;
            JObject response = await NewRequestApi.AliUnifiedOrder(data);

             this.priceList.IsEnabled = true;

            if (response != null)
            {
                // Alipay returns the QR content under paydata.qrCode, while WeChat uses
                // paydata.codeUrl below.
                string codeUrl = response["paydata"]["qrCode"].ToString();
                ToPay(codeUrl);
            }
            else
            {
                MessageBox.Show("获取支付二维码失败","");
            }


        }
        else
        {

           
            this.priceList.IsEnabled = false;

              data.Add("paycode","WX_NATIVE");  

              JObject  response = await NewRequestApi.WxUnifiedOrder(data);

              this.priceList.IsEnabled = true;

                if (response != null)
                {
                    string codeUrl = response["paydata"]["codeUrl"].ToString();
                    ToPay(codeUrl);
                }
                else
                {
                    MessageBox.Show("获取支付二维码失败","");
                }

        }

    }


    void ToPay(string code_url)
    {
        // The old code is cleared first, so the image stays blank if the user is logged out or
        // encoding throws. In that case the exception message only replaces the local string.
        this.erImage.Source = null;
        if (UserInfo.GetSettingString("userid").Length > 0)
        {
            try
            {
                this.erImage.Source = CreateEr.Create(code_url);
            }
            catch (Exception ex)
            {
                code_url = ex.Message;
            }
        }
    }

    private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        _mainWindow.ShowEquityPopup();

    }

    private void ShowVipRights(object sender, MouseButtonEventArgs e)
    {
        //会员说明
       _mainWindow.ShowVipRight();
    }

     private void Close(object sender, MouseButtonEventArgs e)
    {
        _mainWindow.CloseVip();
    }


    private void UserCoupon(object sender, MouseButtonEventArgs e)
    {
        // Hides the coupon overlay and goes back to the plan panel. By now ShowCoupon is "1", so
        // ClickPay's RefreshUI applies the discount.
        this.vip.Visibility = Visibility.Visible;
        this.coupon.Visibility = Visibility.Hidden;
        this.DataContext =  this.model;

        this.ClickPay();
    }



}
