/*
 * Signs in through the fixture and checks the stored user: userid, APP.UserId and sid are set, and
 * an unknown code leaves the stored userid unchanged.
 */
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
        public async Task SignIn_StoresUser()
        {
            string userid = await server.SignIn();

            Assert.NotEqual("", userid);
            Assert.Equal(userid, APP.UserId);
            Assert.NotEqual("", UserInfo.GetSettingString("sid"));
        }

        [Fact]
        public async Task UnknownCode_ChangesNothing()
        {
            string userid = await server.SignIn();

            // A code the server never issued must not overwrite the signed-in user.
            await Login.GetOpenid("not-a-code");

            Assert.Equal(userid, UserInfo.GetSettingString("userid"));
        }
    }
}
