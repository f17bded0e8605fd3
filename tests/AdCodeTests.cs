/*
 * Checks how Advertisement.GetAdCode splits the text of code.txt into APP.AdDf and
 * APP.AdvertiseCode. Each test writes the file in the working directory and deletes it in finally,
 * so the next test starts without it.
 */
using System.IO;
using Xunit;
using zenmevik.Common;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    public class AdCodeTests
    {
        // The path the program reads, relative to the working directory.
        const string CodeFile = ".\\code.txt";

        [Fact]
        public void CodeWithUnderscore_SetsChannelAndCode()
        {
            File.WriteAllText(CodeFile, "bd2_abc");
            try
            {
                // With "bd2_abc", the part before the underscore goes to AdDf and the rest goes to
                // AdvertiseCode.
                Advertisement.GetAdCode();
                Assert.Equal("bd2", APP.AdDf);
                Assert.Equal("abc", APP.AdvertiseCode);
            }
            finally
            {
                File.Delete(CodeFile);
            }
        }

        [Fact]
        public void CodeWithoutUnderscore_SetsOnlyTheCode()
        {
            // Set beforehand so the test can show that a code without an underscore leaves AdDf as
            // it was.
            APP.AdDf = "bd1";
            File.WriteAllText(CodeFile, "xyz");
            try
            {
                Advertisement.GetAdCode();
                Assert.Equal("bd1", APP.AdDf);
                Assert.Equal("xyz", APP.AdvertiseCode);
            }
            finally
            {
                File.Delete(CodeFile);
            }
        }
    }
}
