using Newtonsoft.Json.Linq;
using ServerStandIn;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// The backend stand-in, started in-process on 127.0.0.1 with a free port; the "server" setting
    /// points at it. Test classes join with [Collection("Server")] and take it in their constructor.
    /// </summary>
    public class ServerFixture
    {
        public State State { get; } = new State();

        public string Url { get; }

        public ServerFixture()
        {
            Url = Backend.Start(State);
            UserInfo.UpdateSettingString("server", Url);
        }

        /// <summary>Signs a new device (or this one again) in through the sign-in page and Login.GetOpenid; waits for its GetUserInfo.</summary>
        public async Task<string> SignIn(bool newDevice = true)
        {
            if (newDevice)
            {
                APP.MachineId = Guid.NewGuid().ToString("N");
            }
            APP.PaintingNum = "";
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var page = await client.GetAsync(Url + "/connect/qrconnect?appid=a&redirect_uri=http%3a%2f%2fwww.aiwrite.example&state=s1");
                await Login.GetOpenid(Tools.GetQueryString("code", page.Headers.Location.ToString()));
            }
            for (int i = 0; i < 200 && APP.PaintingNum == ""; i++)
            {
                await Task.Delay(10);
            }
            return UserInfo.GetSettingString("userid");
        }

        /// <summary>Signs in, orders plan "2" and pays it as the test's own call.</summary>
        public async Task<string> SignInMember()
        {
            await SignIn();
            JObject order = await NewRequestApi.WxUnifiedOrder(new JObject { { "productid", "2" }, { "paycode", "WX_NATIVE" } });
            string tradeNo = order["paydata"]["codeUrl"].ToString().Split('/')[^1];
            State.Pay(tradeNo);
            await Login.GetUserInfo();
            return tradeNo;
        }
    }
}
