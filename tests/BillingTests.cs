using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;
using zenmevik.Common;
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

            Assert.True(server.State.Pay(codeUrl.Split('/')[^1]));
            JObject payment = await RequestApi.getPaymentInfo();
            Assert.Equal("1", payment["vipStatus"].ToString());

            await Login.GetUserInfo();
            Assert.Equal("1", UserInfo.GetSettingString("vipstatus"));
            Assert.Equal(DateTime.Now.Year + 1, int.Parse(UserInfo.GetSettingString("vipendtime").Split('-')[0]));
            Assert.Equal("10", APP.PaintingNum);
        }

        [Fact]
        public async Task CouponOrder_BillsAndInvoice()
        {
            await server.SignIn();
            JObject coupon = (JObject)(await RequestApi.GetCouponInfo())["coupo"][0];
            Assert.Empty((string)(await RequestApi.getBills())["history"]);

            JObject order = await NewRequestApi.AliUnifiedOrder(new JObject { { "productid", "1" }, { "coupoid", coupon["id"] }, { "paycode", "ALI_QR" } });
            server.State.Pay(order["paydata"]["qrCode"].ToString().Split('/')[^1]);

            JObject bill = (JObject)(await RequestApi.getBills())["history"][0];
            Assert.Equal((68 - Tools.GetInt(coupon["price"].ToString())).ToString(), bill["fee"].ToString());
            Assert.Empty((JArray)(await RequestApi.GetCouponInfo())["coupo"]);
            JObject invoice = new JObject
            {
                { "header_type", "2" }, { "header_title", "张三" }, { "id_card", "110101199001011234" }, { "email", "a@b.example" },
                { "out_trade_no", bill["tradeno"] }, { "bill_id", bill["bill_id"] }, { "fee", bill["fee"] },
            };
            Assert.Equal("success", (await RequestApi.ApplyInvoice(invoice))["descinfo"].ToString());
            Assert.Equal("该订单已开票", (await RequestApi.ApplyInvoice(invoice))["descinfo"].ToString());
        }
    }
}
