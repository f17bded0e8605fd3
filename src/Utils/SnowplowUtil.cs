using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using zenmevik.Api;
using zenmevik.Common;

namespace zenmevik.Utils
{
    /// <summary>
    /// Page-view analytics, sent to the event collector under APP.BaseUrl.
    /// </summary>
    public class SnowplowUtil
    {
        public static SnowplowUtil Instance { get; } = new SnowplowUtil();

        /// <summary>Sends the page view in the background; it neither blocks nor throws.</summary>
        public void Event(string url, string page)
        {
            Task.Run(() => RequestApi.Post("/collector/event", new JObject
            {
                { "e", "pv" },
                { "url", url },
                { "page", page },
                { "aid", APP.AppId },
                { "uid", UserInfo.GetSettingString("userid") },
            }));
        }
    }
}
