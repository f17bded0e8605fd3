using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class GrayControlAndAdviceTests
    {
        private readonly ServerFixture server;

        public GrayControlAndAdviceTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task GrayControl_AnswersCurrentVersion()
        {
            JObject control = await RequestApi.GrayControl();

            Assert.Equal("0", control["status"].ToString());
            Assert.Equal("1.5.5|0", control["newversioncode"].ToString());
        }

        [Fact]
        public async Task Advice_IsRecorded()
        {
            await server.SignIn();
            JObject advice = new JObject { { "advice", "页面有错字" }, { "contact", "a@b.example" }, { "title", "意见反馈" }, { "type", "举报" }, { "url", "" } };

            Assert.NotNull(await RequestApi.SendAdvice(advice));
            Assert.Contains(server.State.Advice, a => a["advice"].ToString() == "页面有错字");
        }
    }
}
