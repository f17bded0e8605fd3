using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using zenmevik.Api;
using zenmevik.Common;

namespace zenmevik.Utils
{
    /// <summary>
    /// Sign-in and the user's data. The WPF half (Login.Wpf.cs) shows the user in the main window.
    /// </summary>
    public partial class Login
    {
        /// <summary>Shows the signed-in user in the main window (Login.Wpf.cs; left out of the tests).</summary>
        static partial void ShowLogin();

        /// <summary>
        /// Exchanges the WeChat sign-in code for the user and stores it, then reports a first login
        /// through Advertisement.AdFirstLogin, which ends by calling GetUserInfo.
        /// </summary>
        public static async Task GetOpenid(string code)
        {
            JObject res = await RequestApi.Post("/api/getOpenid", new JObject { { "code", code } });
            if (res == null || res["status"].ToString() != "0")
            {
                return;
            }
            StoreUser((JObject)res["data"]);
            UserInfo.UpdateSettingString("sid", res["data"]["sid"].ToString());
            ShowLogin();
            Advertisement.AdFirstLogin(res["isFirstLogin"].ToString());
        }

        /// <summary>
        /// Refreshes the user, shows it in the main window, sets the counters APP.Coins, Ailimit, Ainum
        /// and PaintingNum, and reports a changed membership through Advertisement.AdVipPay.
        /// </summary>
        public static async Task GetUserInfo()
        {
            string oldVipTime = UserInfo.GetSettingString("vipendtime");
            JObject res = await RequestApi.Post("/api/getUserInfo", null);
            if (res == null || res["status"].ToString() != "0")
            {
                return;
            }
            JObject data = (JObject)res["data"];
            StoreUser(data);
            ShowLogin();
            APP.Coins = data["coins"].ToString();
            APP.Ailimit = data["ailimit"].ToString();
            APP.Ainum = data["ainum"].ToString();
            APP.PaintingNum = data["paintingNum"].ToString();
            Advertisement.AdVipPay(oldVipTime);
        }

        /// <summary>Refreshes the painting count left today.</summary>
        public static async Task GetTime()
        {
            JObject res = await RequestApi.Post("/api/getTime", null);
            if (res != null && res["status"].ToString() == "0")
            {
                APP.PaintingNum = res["paintingNum"].ToString();
            }
        }

        private static void StoreUser(JObject data)
        {
            UserInfo.UpdateSettingString("userid", data["userid"].ToString());
            UserInfo.UpdateSettingString("userName", data["userName"].ToString());
            UserInfo.UpdateSettingString("userImage", data["userImage"].ToString());
            UserInfo.UpdateSettingString("telephone", data["telephone"].ToString());
            UserInfo.UpdateSettingString("vipStatus", data["vipStatus"].ToString());
            UserInfo.UpdateSettingString("vipendtime", data["vipendtime"].ToString());
            APP.UserId = data["userid"].ToString();
        }
    }
}
