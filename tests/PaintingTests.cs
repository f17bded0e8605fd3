/*
 * Signs a paid member in, asks text2Image for a picture, and checks the reply message.
 */
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class PaintingTests
    {
        private readonly ServerFixture server;

        public PaintingTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task Member_GetsImage()
        {
            await server.SignInMember();

            JObject result = await NewRequestApi.text2Image(new JObject { { "styles", "401" }, { "resolution", "768:1024" }, { "prompt", "山" } });
            Assert.Equal("SUCCESS", result["msg"].ToString());
            // results holds a single URL string, and fetching it must return a non-empty body.
            Assert.NotEmpty(await new HttpClient().GetByteArrayAsync(result["data"]["results"].ToString()));
        }
    }
}
