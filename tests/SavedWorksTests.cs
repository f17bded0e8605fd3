/*
 * Saves a work in the local SQLite store through SqliteHelperUtil, lists it through WorksViewModel
 * and deletes it again.
 */
using Xunit;
using zenmevik.Models;
using zenmevik.Utils;
using zenmevik.ViewModels;

namespace zenmevik.Tests
{
    public class SavedWorksTests
    {
        static WritingModel Work(string createTime)
        {
            // promptId stays null, as on the rewrite page.
            return new WritingModel { text = "正文", question = "伪原创", conditions = "abc|3|1", type = 1, createTime = createTime, promptId = null };
        }

        [Fact]
        public void Save_DuplicateRefused_List_Delete()
        {
            var db = SqliteHelperUtil.Instance;
            db.initDb();
            Assert.False(db.isSaveModel(Work("2024-01-01 10:00:00")));
            db.insertModel(Work("2024-01-01 10:00:00"));
            // isSaveModel reports whether a matching work is already stored. It says true here
            // though createTime differs, so the match ignores the time.
            Assert.True(db.isSaveModel(Work("2024-01-02 11:00:00")));

            var works = new WorksViewModel().workDatas;
            Assert.Single(works);
            Assert.Equal("abc|3|1", works[0].conditions);
            // A promptId saved as null comes back from the list as an empty string.
            Assert.Equal("", works[0].promptId);

            db.deleteModel(works[0]);
            Assert.Empty(new WorksViewModel().workDatas);
        }
    }
}
