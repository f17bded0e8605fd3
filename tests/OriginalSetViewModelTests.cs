/*
 * Checks the option lists OriginalSetViewModel fills from the server: the size of each list, and
 * that APP.ArticleString equals the first article name's title.
 */
using System.Threading.Tasks;
using Xunit;
using zenmevik.Common;
using zenmevik.ViewModels;

namespace zenmevik.Tests
{
    [Collection("Server")]
    public class OriginalSetViewModelTests
    {
        [Fact]
        public async Task Lists_ComeFromWirteSettingDictionary()
        {
            var model = new OriginalSetViewModel();
            // The lists fill after construction, so the test waits up to about two seconds for
            // ArticleType to get items.
            for (int i = 0; i < 200 && model.ArticleType.Count == 0; i++)
            {
                await Task.Delay(10);
            }

            Assert.Equal(4, model.StyleContent.Count);
            Assert.Equal(3, model.ReaderContent.Count);
            Assert.Equal(2, model.ArticleType.Count);
            Assert.Equal(2, model.ArticleName.Count);
            Assert.Equal(model.ArticleName[0].title, APP.ArticleString);
        }
    }
}
