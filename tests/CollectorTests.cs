using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Common;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class CollectorTests
    {
        private readonly ServerFixture server;

        public CollectorTests(ServerFixture server)
        {
            this.server = server;
        }

        private async Task<JsonObject> WaitFor(string channel, int before)
        {
            for (int i = 0; i < 200; i++)
            {
                lock (server.State)
                {
                    var found = server.State.Events.Skip(before).FirstOrDefault(e => e.Channel == channel);
                    if (found.Body != null)
                    {
                        return found.Body;
                    }
                }
                await Task.Delay(10);
            }
            return null;
        }

        [Theory]
        [InlineData("bd1", "7")]
        [InlineData("bd2", "7")]
        [InlineData("bd3", "7")]
        [InlineData("bd4", "7")]
        [InlineData("win360ad", "4")]
        public async Task VipClick_IsReportedOnItsChannel(string adDf, string eventType)
        {
            int before = server.State.Events.Count;
            APP.AdDf = adDf;
            try
            {
                Advertisement.AdClickVip();
                Assert.Equal(eventType, (await WaitFor(adDf, before))["eventType"].ToString());
            }
            finally
            {
                APP.AdDf = "";
            }
        }

        [Fact]
        public async Task PageView_ReachesCollector()
        {
            int before = server.State.Events.Count;

            SnowplowUtil.Instance.Event(APP.ChatUrl, "首页");

            Assert.Equal("首页", (await WaitFor("event", before))["page"].ToString());
        }
    }
}
