using System;
using System.Threading.Tasks;
using Xunit;
using zenmevik.Common;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class SignInTests
    {
        private readonly ServerFixture server;

        public SignInTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task SignIn_StoresUserAndCounters()
        {
            string userid = await server.SignIn();

            Assert.NotEqual("", userid);
            Assert.Equal(userid, APP.UserId);
            Assert.NotEqual("", UserInfo.GetSettingString("sid"));
            Assert.StartsWith("微信用户", UserInfo.GetSettingString("userName"));
            Assert.True(Uri.IsWellFormedUriString(UserInfo.GetSettingString("userImage"), UriKind.Absolute));
            Assert.Equal("0", UserInfo.GetSettingString("vipstatus"));
            Assert.Equal("0", UserInfo.GetSettingString("vipendtime"));
            Assert.Equal("3", APP.Coins);
            Assert.Equal("50", APP.Ailimit);
            Assert.Equal("0", APP.Ainum);
            Assert.Equal("0", APP.PaintingNum);
        }

        [Fact]
        public async Task UnknownCode_ChangesNothing()
        {
            string userid = await server.SignIn();

            await Login.GetOpenid("not-a-code");

            Assert.Equal(userid, UserInfo.GetSettingString("userid"));
        }
    }
}
