/*
 * Checks that client actions reach the fixture's event collector on the channel named by APP.AdDf:
 * VIP clicks, a first sign-in, a payment and a page view. Each test counts the events before
 * acting and looks only at later ones, because the shared State keeps events from every earlier
 * test. Tests that set AdDf put "" back in finally.
 */
using System.Linq;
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

        /// <summary>Whether an event on channel with body[key] == value came after the first before.</summary>
        private bool Reported(int before, string channel, string key, string value)
        {
            lock (server.State)
            {
                // Skip(before) drops events recorded before the action, so matches left by earlier
                // tests don't count.
                return server.State.Events.Skip(before).Any(e => e.Channel == channel && e.Body[key]?.ToString() == value);
            }
        }

        private async Task<bool> WaitFor(int before, string channel, string key, string value)
        {
            // Reports arrive asynchronously, so this polls up to 200 times at 10 ms, about two
            // seconds. The last check after the loop decides the result.
            for (int i = 0; i < 200 && !Reported(before, channel, key, value); i++)
            {
                await Task.Delay(10);
            }
            return Reported(before, channel, key, value);
        }

        [Theory]
        [InlineData("bd1", "7")]
        [InlineData("win360ad", "4")]
        public async Task VipClick_IsReportedOnItsChannel(string adDf, string eventType)
        {
            int before = server.State.Events.Count;
            APP.AdDf = adDf;
            try
            {
                Advertisement.AdClickVip();
                Assert.True(await WaitFor(before, adDf, "eventType", eventType));
            }
            finally
            {
                APP.AdDf = "";
            }
        }

        [Fact]
        public async Task SignIn_IsReportedOnTheFirstOnly()
        {
            APP.AdDf = "bd1";
            try
            {
                int before = server.State.Events.Count;
                // Checked without waiting, so the sign-in report must already be in State when
                // SignIn returns.
                await server.SignIn();
                Assert.True(Reported(before, "bd1", "eventType", "25"));

                before = server.State.Events.Count;
                // Reuses the same MachineId, so this sign-in must add no event of type "25".
                await server.SignIn(newDevice: false);
                Assert.False(Reported(before, "bd1", "eventType", "25"));
            }
            finally
            {
                APP.AdDf = "";
            }
        }

        [Fact]
        public async Task Payment_IsReported()
        {
            APP.AdDf = "bd1";
            try
            {
                int before = server.State.Events.Count;
                await server.SignInMember();
                Assert.True(await WaitFor(before, "bd1", "eventType", "10"));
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

            // The page view goes to the "event" channel with the page name under "page", whatever
            // AdDf holds.
            SnowplowUtil.Instance.Event(APP.ChatUrl, "首页");

            Assert.True(await WaitFor(before, "event", "page", "首页"));
        }
    }
}
