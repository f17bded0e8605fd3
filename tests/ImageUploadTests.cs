/*
 * Uploads random bytes through AliyunOssUtil.upload, then checks that the returned URI lies under
 * the fixture's /oss/ path and serves the same bytes back.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class ImageUploadTests
    {
        private readonly ServerFixture server;

        public ImageUploadTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task Upload_StoresFile_AndItsUrlServesTheSameBytes()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(path, bytes);

            // The Unix-seconds suffix keeps the object key different from one run to the next.
            Uri uri = AliyunOssUtil.upload("web2/winImage/2026/1/2/u1" + DateTimeOffset.Now.ToUnixTimeSeconds() + ".png", path);

            Assert.StartsWith(server.Url + "/oss/", uri.ToString());
            Assert.Equal(bytes, await new HttpClient().GetByteArrayAsync(uri));
        }
    }
}
