/*
 * Loads every saved writing record from the SQLite helper into workDatas, once at construction and
 * again whenever RefreshData is called.
 */
using zenmevik.Models;
using zenmevik.Utils;
using System.Collections.ObjectModel;

namespace zenmevik.ViewModels
{
    class WorksViewModel
    {
        public ObservableCollection<WritingModel> workDatas { get; set; } = new ObservableCollection<WritingModel>();

        public WorksViewModel()
        {
            RefreshData();
        }

        public void RefreshData()
        {

            // Clearing first makes each refresh replace the list instead of appending duplicates.
            // An empty query result leaves the list empty.
            workDatas.Clear();
            var writingList = SqliteHelperUtil.Instance.queryAllWritingModels();
            for (int index = 0; index < writingList.Count; index++)
            {
                workDatas.Add(writingList[index]);
            }
        }
    }
}
