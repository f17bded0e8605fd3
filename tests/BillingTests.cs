/*
 * Follows a VIP order through the shared server fixture. The status reads "0" after ordering and
 * "1" once the fixture's State marks the trade paid, and the stored setting follows after
 * Login.GetUserInfo.
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class BillingTests
    {
        private readonly ServerFixture server;

        public BillingTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task VipOrder_StaysUnpaidUntilPaid()
        {
            await server.SignIn();

            JObject order = await NewRequestApi.WxUnifiedOrder(new JObject { { "productid", "2" }, { "paycode", "WX_NATIVE" } });
            string codeUrl = order["paydata"]["codeUrl"].ToString();
            Assert.Equal("0", (await RequestApi.getPaymentInfo())["vipStatus"].ToString());

            // The trade number is the last '/'-separated segment of codeUrl, and Pay must accept
            // it.
            Assert.True(server.State.Pay(codeUrl.Split('/')[^1]));
            JObject payment = await RequestApi.getPaymentInfo();
            Assert.Equal("1", payment["vipStatus"].ToString());

            // Setting keys are read regardless of case, so "vipstatus" finds the value stored
            // under another casing.
            await Login.GetUserInfo();
            Assert.Equal("1", UserInfo.GetSettingString("vipstatus"));
        }
    }
}
