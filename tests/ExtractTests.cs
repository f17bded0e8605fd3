/*
 * Runs the share-link path against the backend. removeWatermarkV2 turns a share text into a play
 * address, videoTransV2 starts a transcription task for it, and GetTransResult is polled until the
 * decrypted status reads "2".
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Api;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    /// <summary>
    /// Joining the Server collection starts the fixture, which points the server setting at the
    /// backend, even though this class takes no fixture.
    /// </summary>
    [Collection("Server")]
    public class ExtractTests
    {
        [Fact]
        public async Task ShareLink_IsTranscribed_AndDecrypted()
        {
            JObject video = await NewRequestApi.removeWatermarkV2(new JObject { { "link", "看看这个 https://v.example/video/123 复制打开" } });

            JObject task = await NewRequestApi.videoTransV2(new JObject { { "videoPath", video["playAddr"].ToString() } });
            JObject result = null;
            // At most five polls with no delay between them. Each reply's data is DES-decrypted
            // with the same key string FileUtilsTests uses before its status is read.
            for (int i = 0; i < 5 && (result == null || result["status"].ToString() != "2"); i++)
            {
                JObject reply = await RequestApi.GetTransResult(new JObject { { "taskId", task["taskId"].ToString() } });
                Assert.Equal("200", reply["code"].ToString());
                result = JObject.Parse(DesUtil.Decrypt(reply["data"].ToString(), "YOUR_KEY"));
            }

            Assert.Equal("2", result["status"].ToString());
            Assert.NotEqual("", result["result"].ToString());
        }
    }
}
