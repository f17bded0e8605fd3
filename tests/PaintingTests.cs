using Newtonsoft.Json.Linq;
using System;
using System.Buffers.Binary;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Utils;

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
        public async Task Member_GetsImageOfResolution_AndCountGoesDown()
        {
            await server.SignInMember();

            JObject result = await NewRequestApi.text2Image(new JObject { { "styles", "401" }, { "resolution", "768:1024" }, { "prompt", "山" } });
            Assert.Equal("SUCCESS", result["msg"].ToString());
            byte[] png = await new HttpClient().GetByteArrayAsync(result["data"]["results"].ToString());
            Assert.Equal(768, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
            Assert.Equal(1024, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));

            await Login.GetTime();
            Assert.Equal("9", APP.PaintingNum);
        }
    }
}
