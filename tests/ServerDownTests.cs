/*
 * Points the server setting at a port with no listener and checks that calls fail softly.
 * getPaymentInfo and bdStreamNew answer null, yet the stream still raises a last chunk ending in
 * "|". Finally restores the fixture URL and detaches the handler, because later tests share both.
 */
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class ServerDownTests
    {
        private readonly ServerFixture server;

        public ServerDownTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task ServerDown_AnswersNull_StreamStillEndsInBar()
        {
            // Binding port 0 and stopping at once gives a port that was free a moment ago, so
            // connections to it should find no listener.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            UserInfo.UpdateSettingString("server", "http://127.0.0.1:" + port);
            string last = null;
            NewRequest.ChunkHandler handler = chunk => last = chunk;
            NewRequest.BdStreamNewChunkReceived += handler;
            try
            {
                Assert.Null(await RequestApi.getPaymentInfo());
                Assert.Null(await NewRequestApi.bdStreamNew(new JObject { { "content", "[]" } }));
                Assert.EndsWith("|", last);
            }
            finally
            {
                NewRequest.BdStreamNewChunkReceived -= handler;
                UserInfo.UpdateSettingString("server", server.Url);
            }
        }
    }
}
