using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class StreamTests
    {
        private readonly ServerFixture server;

        public StreamTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task BdStreamNew_RaisesChunks_EndingInBar()
        {
            await server.SignIn();
            var chunks = new List<string>();
            NewRequest.MyDelegate handler = chunks.Add;
            NewRequest.MyEvent14013 += handler;
            try
            {
                JArray context = new JArray { new JObject { { "content", "写一首诗" }, { "role", "user" } } };
                string text = await NewRequestApi.bdStreamNew(new JObject { { "content", context.ToString() } });

                Assert.True(chunks.Count > 1);
                Assert.Equal(text, string.Concat(chunks));
                Assert.EndsWith("|", text);
                Assert.Contains("写一首诗", text);
            }
            finally
            {
                NewRequest.MyEvent14013 -= handler;
            }
            await Login.GetUserInfo();
            Assert.Equal("2", APP.Coins);
        }

        [Fact]
        public async Task NonMemberWithoutCoins_GetsUsedUp()
        {
            await server.SignIn();
            string last = "";
            NewRequest.MyDelegate handler = chunk => last += chunk;
            NewRequest.MyEvent += handler;
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    last = "";
                    await NewRequestApi.pseudoBd(new JObject { { "content", "我们非常高兴" }, { "intensity", "5" }, { "changeType", 2 } });
                }
            }
            finally
            {
                NewRequest.MyEvent -= handler;
            }
            Assert.Contains("次数已用完", last);
            Assert.EndsWith("|", last);
        }
    }
}
