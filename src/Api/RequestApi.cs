using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using zenmevik.Common;
using zenmevik.Utils;

namespace zenmevik.Api
{
    /// <summary>
    /// Calls to the backend at APP.BaseUrl. Each answers the reply as a JObject, or null when the
    /// request fails. Every request names the user (settings userid, sid) and the device
    /// (APP.MachineId) in its headers, so the calls without a body identify the user too.
    /// </summary>
    public static class RequestApi
    {
        internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        internal static HttpRequestMessage Request(string route, JObject body)
        {
            string url = route.StartsWith("http") ? route : APP.BaseUrl + route;
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Content = new StringContent((body ?? new JObject()).ToString(Formatting.None), Encoding.UTF8, "application/json");
            request.Headers.TryAddWithoutValidation("userid", UserInfo.GetSettingString("userid"));
            request.Headers.TryAddWithoutValidation("sid", UserInfo.GetSettingString("sid"));
            request.Headers.TryAddWithoutValidation("machineId", APP.MachineId);
            return request;
        }

        /// <summary>Posts the body to the route (or a full address) and answers the reply, null on failure.</summary>
        internal static async Task<JObject> Post(string route, JObject body)
        {
            try
            {
                using (var request = Request(route, body))
                using (var response = await Client.SendAsync(request))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        return null;
                    }
                    return JObject.Parse(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Task<JObject> GetCouponInfo()
        {
            return Post("/api/GetCouponInfo", null);
        }

        public static Task<JObject> GrayControl()
        {
            return Post("/api/GrayControl", null);
        }

        public static Task<JObject> UserLogout(JObject data)
        {
            return Post("/api/UserLogout", data);
        }

        public static Task<JObject> SendAdvice(JObject data)
        {
            return Post("/api/SendAdvice", data);
        }

        public static Task<JObject> GetDictInfo(JObject data)
        {
            return Post("/api/GetDictInfo", data);
        }

        public static Task<JObject> getBills()
        {
            return Post("/api/getBills", null);
        }

        public static Task<JObject> ApplyInvoice(JObject data)
        {
            return Post("/api/ApplyInvoice", data);
        }

        public static Task<JObject> getPaymentInfo()
        {
            return Post("/api/getPaymentInfo", null);
        }

        public static Task<JObject> GetTransResult(JObject data)
        {
            return Post("/api/GetTransResult", data);
        }

        // Ad events go to the brand's ad address when it has one, else to the collector under BaseUrl.
        public static Task<JObject> Advertisement(JObject data)
        {
            return Post(APP.BaseUrl_advertisement.Length > 0 ? APP.BaseUrl_advertisement : "/collector/ad/bd1", data);
        }

        public static Task<JObject> Advertisement2(JObject data)
        {
            return Post(APP.BaseUrl_advertisement2.Length > 0 ? APP.BaseUrl_advertisement2 : "/collector/ad/bd2", data);
        }

        public static Task<JObject> Advertisement3(JObject data)
        {
            return Post("/collector/ad/bd3", data);
        }

        public static Task<JObject> Advertisement4(JObject data)
        {
            return Post("/collector/ad/bd4", data);
        }

        public static Task<JObject> Xzgjweb(JObject data)
        {
            return Post("/collector/ad/win360ad", data);
        }
    }
}
