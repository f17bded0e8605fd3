/*
 * Checks that UserInfo settings are written to settings.json in UserInfo.Folder and read back
 * whatever the key's case.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using Xunit;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    public class SettingsStoreTests
    {
        [Fact]
        public void Update_IsWrittenToFile_AndReadWhateverTheCase()
        {
            UserInfo.UpdateSettingString("vipStatus", "1");

            var onDisk = JObject.Parse(File.ReadAllText(Path.Combine(UserInfo.Folder, "settings.json")));
            Assert.Equal("1", (string)onDisk["vipStatus"]);
            Assert.Equal("1", UserInfo.GetSettingString("vipstatus"));

            // An update under other casing is visible through the original key.
            UserInfo.UpdateSettingString("VIPSTATUS", "0");
            Assert.Equal("0", UserInfo.GetSettingString("vipStatus"));
        }

        [Fact]
        public void MissingKey_ReadsEmpty()
        {
            // A key never written reads as "", not null.
            Assert.Equal("", UserInfo.GetSettingString("neverWritten"));
        }
    }
}
