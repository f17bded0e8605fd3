/*
 * Application startup wiring: OnStartup runs GetMachineId synchronously, starts GetControl and
 * GetCoupon as fire-and-forget async calls, blocks on GetIpAddress, and then fetches the ad code.
 * The helpers share no locals and pass results only through static fields on APP and through
 * UserInfo settings. GetMachineId runs first, so the branding fields and MachineId on APP are set
 * before the other helpers start. A global dispatcher handler logs UI-thread exceptions and marks
 * them handled instead of letting them end the process.
 */
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace zenmevik
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // GetControl and GetCoupon are async void, so each runs synchronously only up to its
            // first await and then returns here. Their remaining work resumes later on the
            // dispatcher, with no ordering between them and no way for this method to observe
            // their failures.
            GetMachineId();
            GetControl();
            GetIpAddress();
            GetCoupon();
         
            base.OnStartup(e);
            // The handler is attached only after base.OnStartup, so an exception thrown before
            // this line does not reach it.
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
            Advertisement.GetAdCode();
        }

        /// <summary>
        /// Setting Handled to true keeps the application running after any unhandled dispatcher
        /// exception. The exception is only logged, with a different message layout depending on
        /// whether an inner exception exists.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                e.Handled = true;
                if (e.Exception.InnerException == null)
                {
                    Log.log("（1）发生了一个错误！请联系客服！" + Environment.NewLine + "（2）错误源：" + e.Exception.Source + Environment.NewLine + "（3）详细信息：" + e.Exception.Message + Environment.NewLine + "（4）报错区域：" + e.Exception.StackTrace);
                }
                else
                {
                    Log.log("（1）发生了一个错误！请联系开发人员！" + Environment.NewLine + "（2）错误源：" + e.Exception.InnerException.Source + Environment.NewLine + "（3）错误信息：" + e.Exception.Message + Environment.NewLine + "（4）详细信息：" + e.Exception.InnerException.Message + Environment.NewLine + "（5）报错区域：" + e.Exception.InnerException.StackTrace);
                }
            }
            catch (Exception er)
            {
                // This runs only if building or writing the first log message throws. The
                // null-conditional operators let it log even when the failing exception has no
                // inner exception.
                Log.log("（1）发生了严重异常！请联系开发人员！" + Environment.NewLine + "（2）错误源：" + er.InnerException?.Source + Environment.NewLine + "（3）错误信息：" + er.Message + Environment.NewLine + "（4）详细信息：" + er.InnerException?.Message + Environment.NewLine + "（5）报错区域：" + er.InnerException?.StackTrace);
            }
        }


        /// <summary>
        /// Only the first element of the "coupo" array is used. A null response, a missing key or
        /// an empty array leaves APP.Coupon and APP.Couponid unchanged.
        /// </summary>
        async void GetCoupon()
        {
            var jobject = await RequestApi.GetCouponInfo();
            if (jobject != null)
            {
                JArray couponArr = (JArray)jobject["coupo"];
                if(couponArr!=null && couponArr.Count>0)
                {
                    APP.Coupon = Tools.GetInt(couponArr[0]["price"].ToString());
                    APP.Couponid =  couponArr[0]["id"].ToString();
                }
            }
        }

        /// <summary>
        /// This is a blocking download on the startup thread. Any failure is swallowed, leaving the
        /// stored "ExternalIp" setting as it was.
        /// </summary>
        void GetIpAddress()
        {
            try
            {
              
                string ip = new System.Net.WebClient().DownloadString("http://api.ipify.org");
                UserInfo.UpdateSettingString("ExternalIp", ip);
            }
            catch (Exception ex)
            {
              
            }
        }
         
        /// <summary>
        /// Everything before the await runs synchronously during startup, including deleting the
        /// leftover ".old" file in the current directory. Update handling happens only when the
        /// response is non-null and its "status" is "0".
        /// </summary>
        async void GetControl()
        {
            string backup = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "AI写作神器.old");
            if (System.IO.File.Exists(backup))
            {
                System.IO.File.Delete(backup);
            }
            var jObject = await RequestApi.GrayControl();
            if (jObject!= null &&jObject["status"].ToString().Equals("0"))
            {
                if (jObject["TxRecordKey"] != null)
                {
                    APP.TxRecordKey = jObject["TxRecordKey"].ToString();
                }
                if (jObject["TxRecordID"] != null)
                {
                    APP.TxRecordID = jObject["TxRecordID"].ToString();
                }

                MainWindow mainWindow = Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;


                if (jObject["newversioncode"] != null)
                {
                    string newversioncode = jObject["newversioncode"].ToString();
                    // The value is expected as "version|flag". The version is compared by
                    // stripping dots and parsing the remaining digits. For example, "2.0.1|1"
                    // gives 201 against the built-in 155, so 155 < 201 and the flag "1" selects
                    // mandatoryUpdate, while any other flag selects upgrade.
                    string version = newversioncode.Split("|")[0];
                    string control = newversioncode.Split("|")[1];
                    int newVer = int.Parse(version.Replace(".", ""));
                    int curVer = int.Parse("1.5.5".Replace(".", ""));
                    if (curVer < newVer)
                    {
                        if ("1" == control)
                        {
                            mainWindow.mandatoryUpdate();
                        }
                        else
                        {
                            mainWindow.upgrade();
                        }
                    }

                    // The raw string is saved whether or not it is newer than the current version.
                    UserInfo.UpdateSettingString("newversioncode", newversioncode);

                }
            }
        }
        /// <summary>
        /// Branding fields are chosen by APP.AppId. An unrecognised id leaves them untouched, and
        /// some branches set only the name and URLs.
        /// </summary>
        void GetMachineId()
        {
             
            if (APP.AppId == "winxzy")
            {
                APP.AppName = "AI写作鱼";
                APP.WebAIWrite = "http://www.writer-fish.example/";
                APP.WXLoginUrl = "www.writer-fish.example";
                APP.WXAppId = "YOUR_WX_APP_ID";
                APP.WXAppKey = "YOUR_WX_APP_KEY";
                APP.KefuImage = "https://assets.example/qrCode/win_xiezuoyu_small.jpg";
                APP.SmallImage = "/Assets/Images/applets2.jpg";
                APP.LogoImage = "/Assets/Images/logo2.jpg";
                APP.BaseUrl_advertisement = "https://ads.example/bizad/ad/xzyBd/adEvent";
                APP.BaseUrl_advertisement2 = "https://ads.example/bizad/ad/xzyBd2/adEvent";
                APP.CompanyName = "cymetec";
                APP.Sha1 = "YOUR_SHA1_KEY";
            }
            else if (APP.AppId == "winxze")
            {
                APP.AppName = "AI写作鹅";
                APP.WebAIWrite = "https://www.writer-goose.example/";
                APP.WXLoginUrl = "www.writer-goose.example";
                APP.WXAppId = "YOUR_WX_APP_ID";
                APP.WXAppKey = "YOUR_WX_APP_KEY";
                APP.KefuImage = "https://assets.example/qrCode/win_xiezuo_small.jpg";
                APP.SmallImage = "/Assets/Images/applets4.jpg";
                APP.LogoImage = "/Assets/Images/logo4.jpg";
                APP.BaseUrl_advertisement = "https://ads.example/bizad/ad/aixzeBd/adEvent";
                APP.BaseUrl_advertisement2 = "https://ads.example/bizad/ad/xzeBd2/adEvent";
                APP.CompanyName = "priverex";
                APP.Sha1 = "YOUR_SHA1_KEY";
            }
            else if (APP.AppId == "winwyc")
            {
                APP.AppName = "伪原创";
                APP.WebAIWrite = "https://www.rewriter.example/";
                APP.WXLoginUrl = "www.rewriter.example";
                APP.CompanyName = "brarelio";
            }
            else if (APP.AppId == "winxzyu")
            {
                APP.AppName = "AI写作猿";
                APP.WebAIWrite = "https://www.writer-ape.example/";
                APP.WXLoginUrl = "writer-ape.example";
                APP.WXAppId = "YOUR_WX_APP_ID";
                APP.WXAppKey = "YOUR_WX_APP_KEY";
                APP.KefuImage = "https://assets.example/qrCode/win_xiezuoyuan_small.jpg";
                APP.SmallImage = "/Assets/Images/applets3.png";
                APP.LogoImage = "/Assets/Images/logo3.png";
                APP.CompanyName = "brarelio";
                APP.Sha1 = "YOUR_SHA1_KEY";
            }
            else if (APP.AppId == "winlte")
            {
                APP.AppName = "聊天鹅";
                APP.WebAIWrite = "http://chat-goose.example/";
                APP.WXLoginUrl = "www.chat-goose.example";

            }
            else if (APP.AppId == "winway")
            {
                APP.AppName = "AI文案鱼";
                APP.WebAIWrite = "http://copy-fish.example/";
                APP.WXLoginUrl = "copy-fish.example";
                APP.WXAppId = "YOUR_WX_APP_ID";
                APP.WXAppKey = "YOUR_WX_APP_KEY";

                APP.KefuImage = "https://assets.example/qrCode/wx_way.jpg";
                APP.SmallImage = "/Assets/Images/applets5.png";
                APP.LogoImage = "/Assets/Images/logo5.png";

                APP.CompanyName = "valmedex";
                APP.Sha1 = "YOUR_SHA1_KEY";
            }

            try
            {
                // The machine number plus a fixed salt is hashed with MD5 and written as 32
                // lowercase hex characters, because the "x2" format gives two digits per byte
                // across 16 bytes.
                string s_Key = MachineIdUtil.getMNum();
                //加盐，特殊处理
                byte[] mnums = Encoding.UTF8.GetBytes(s_Key + "wzzyy");
                byte[] mnum = System.Security.Cryptography.MD5.Create().ComputeHash(mnums);
                StringBuilder sBuilder = new StringBuilder();
                for (int i = 0; i < mnum.Length; i++)
                {
                    sBuilder.Append(mnum[i].ToString("x2"));
                }
                string s_key = sBuilder.ToString();
                APP.MachineId = s_key;
                UserInfo.UpdateSettingString("machineId", s_key);
            }
            catch
            {
                ///失败
                string s_Key = Guid.NewGuid().ToString("N");

                APP.MachineId = s_Key;
                UserInfo.UpdateSettingString("machineId", s_Key);

            }
        }
    }
}
