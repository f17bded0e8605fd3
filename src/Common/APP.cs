/*
 * Process-wide static state shared by the API calls and the views: brand fields, the user's
 * counters and selections, and the backend address. The fields are plain mutable statics and
 * nothing here locks them. BaseUrl is worked out from the settings on every read, and RequestApi
 * reads it for each request, so a changed "server" setting takes effect on the next call.
 */
using Newtonsoft.Json.Linq;
using zenmevik.Utils;

namespace zenmevik.Common
{
    /// <summary>
    /// App-wide state. The initializers are the default brand (AppId "winaiw"); App.GetMachineId
    /// overwrites the brand fields for the other ids, and the user's data sets the counters.
    /// </summary>
    public static class APP
    {
        public static string AppId = "winaiw";
        public static string AppName = "AI写作神器";
        public static string LogoImage = "/Assets/Images/logo1.png";
        public static string SmallImage = "/Assets/Images/applets1.png";
        public static string KefuImage = "https://assets.example/qrCode/win_aiwrite_small.jpg";
        public static string WebAIWrite = "https://www.aiwrite.example/";
        public static string WXAppId = "YOUR_WX_APP_ID";
        public static string WXLoginUrl = "www.aiwrite.example";
        public static string WXAppKey = "YOUR_WX_APP_KEY";
        public static string Sha1 = "";
        public static string CompanyName = "";
        public static string BaseUrl_advertisement = "";
        public static string BaseUrl_advertisement2 = "";
        public static string MachineId = "";
        public static string TxRecordID = "";
        public static string TxRecordKey = "";
        public static int Coupon = 0;
        public static string Couponid = "";
        public static string AdDf = "";
        public static string AdvertiseCode = "";
        public static string Coins = "0";
        public static string Ailimit = "0";
        public static string Ainum = "0";
        public static string PaintingNum = "0";
        public static string UserId = "";
        public static string ChatUrl = "";
        public static string DifferentMarket = "0";
        public static string MenuMark = "";
        public static string ShowType = "";
        public static string BreakOutput = "";
        public static string ChangeType = "0";
        public static string ArticleString = "";
        /// <summary>
        /// OrgSetView.ClickConfirm empties and refills this with the chosen style and reader titles
        /// plus APP.ArticleString. SelectSaved matches its items by ToString against the chip
        /// titles.
        /// </summary>
        public static JArray OriSetArray = new JArray();

        /// <summary>The backend address: setting "server" when set, else the placeholder (no trailing slash).</summary>
        public static string BaseUrl
        {
            get
            {
                // Trim makes a setting of only spaces count as unset. TrimEnd('/') drops trailing
                // slashes so routes that start with '/' join with one slash: "srv//" plus "/api/x"
                // gives "srv/api/x".
                string server = UserInfo.GetSettingString("server").Trim();
                return server.Length > 0 ? server.TrimEnd('/') : "https://api.example";
            }
        }
    }
}
