/*
 * Signs in and calls bdStreamNew with a one-message context, collecting every chunk the static
 * BdStreamNewChunkReceived event raises.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;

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
            NewRequest.ChunkHandler handler = chunks.Add;
            NewRequest.BdStreamNewChunkReceived += handler;
            try
            {
                // The content field carries the context array as JSON text, not as a nested array.
                JArray context = new JArray { new JObject { { "content", "写一首诗" }, { "role", "user" } } };
                string text = await NewRequestApi.bdStreamNew(new JObject { { "content", context.ToString() } });

                Assert.True(chunks.Count > 1);
                // The returned text must equal the chunks joined in arrival order.
                Assert.Equal(text, string.Concat(chunks));
                Assert.EndsWith("|", text);
            }
            finally
            {
                // The event is static, so the handler must be removed or it would keep collecting
                // in later tests.
                NewRequest.BdStreamNewChunkReceived -= handler;
            }
        }
    }
}
