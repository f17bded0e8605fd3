/*
 * Fills TemplateDatas once with ten fixed template cards for the workspace page. Every card passes
 * "1" first, then a numeric template id as a string, a title, an icon path, a description, an
 * empty string and false.
 */
using zenmevik.Models;
using System.Collections.ObjectModel;

namespace zenmevik.ViewModels
{
    class WorkSpaceViewModel
    {
        public ObservableCollection<CreationContentModel> TemplateDatas { get; set; } = new ObservableCollection<CreationContentModel>();
        public WorkSpaceViewModel()
        {
            initTemplateDatas();
        }

        /// <summary>
        /// The collection keeps insertion order, so the cards bind in exactly this order. Template
        /// ids such as "56" or "11302" are plain strings and are not checked here.
        /// </summary>
        private void initTemplateDatas()
        {
            TemplateDatas.Add(new CreationContentModel("1", "56", "智能写作", "../Assets/Images/workSpace/1.png", "当你不知道选哪个模板,试试这个","",false));
            TemplateDatas.Add(new CreationContentModel("1", "101", "概括总结", "../Assets/Images/workSpace/2.png", "为你生成各个场景下的总结", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "11302", "新媒体全文写作", "../Assets/Images/workSpace/3.png", "一键生成新媒体文章（大约30秒）", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "79", "新媒体文章标题", "../Assets/Images/workSpace/4.png", "根据输入的关键词生成引人入胜的文章标题", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "57", "AI绘画描述词", "../Assets/Images/workSpace/5.png", "生成适用于AI绘画的描述词（prompt)", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "29", "文章续写", "../Assets/Images/workSpace/6.png", "续写你的精彩文章", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "62", "短视频脚本大纲", "../Assets/Images/workSpace/7.png", "生成vlog、口播稿等短视频的拍摄大纲", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "58", "视频吸睛开头", "../Assets/Images/workSpace/8.png", "用视频的开头黄金5秒，锁定观众的注意力", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "63", "短视频带货标题", "../Assets/Images/workSpace/9.png", "一键生成带货标题，省时省力", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "72", "赛博朋克鬼故事", "../Assets/Images/workSpace/10.png", "夏天听个鬼故事冷静冷静", "", false));
        }
    }
}
