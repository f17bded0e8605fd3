/*
 * Holds fixed option lists for an AI customization page: tone, language, and choices for several
 * content templates. Each list is an ObservableCollection of RadioButtonModel filled once by an
 * init method called from the constructor. Nothing in this class adds or removes items later. In
 * every list the first entry is the only one given true as the third argument.
 * SelectTemplateTypeCommand can always execute and is routed to SelectTemplateType.
 */
using zenmevik.Common;
using zenmevik.Models;
using System.Collections.ObjectModel;

namespace zenmevik.ViewModels
{
    public class CustomizeAiPageViewModel
    {
        //tone-语气，lang-语言

        public RelayCommandBase SelectTemplateTypeCommand { set; get; }
        /// <summary>
        /// Five tone labels. Like most lists here, every entry passes "0" as the first argument, so
        /// only the label and position tell the entries apart.
        /// </summary>
        public ObservableCollection<RadioButtonModel> ToneTypes { get; set; } = new ObservableCollection<RadioButtonModel>();
        /// <summary>
        /// Two language labels, with the first one marked true.
        /// </summary>
        public ObservableCollection<RadioButtonModel> LanguageTypes { get; set; } = new ObservableCollection<RadioButtonModel>();
        //个性写手
        public ObservableCollection<RadioButtonModel> WriterContentTypes { get; set; } = new ObservableCollection<RadioButtonModel>();
        //计划日报
        public ObservableCollection<RadioButtonModel> JihuaTypes { get; set; } = new ObservableCollection<RadioButtonModel>();
        //小红书文案
        public ObservableCollection<RadioButtonModel> RedBooksTypes { get; set; } = new ObservableCollection<RadioButtonModel>();

        //菜谱生成器   美食   新增参数
        public ObservableCollection<RadioButtonModel> Cuisines { get; set; } = new ObservableCollection<RadioButtonModel>();

        //诗歌生成器    诗歌类型     新增参数


        //公式生成    公式类型
        public ObservableCollection<RadioButtonModel> Poesy { get; set; } = new ObservableCollection<RadioButtonModel>();
        /// <summary>
        /// Gongshi holds the three formula-type labels from initGongshi. Poesy, declared just above
        /// it, holds the poem-type labels from initPoesy.
        /// </summary>
        public ObservableCollection<RadioButtonModel> Gongshi { get; set; } = new ObservableCollection<RadioButtonModel>();



        /// <summary>
        /// All lists are filled before the command is created, so a view that binds after
        /// construction sees complete collections.
        /// </summary>
        public CustomizeAiPageViewModel()
        {
            initToneTypes();
            initLanguageTypes();

            //个性写手
            initWriterContentTypes();
            //计划日报
            initJihuaTypes();
            // Fills the eight category labels. The first, the general category, is the one marked
            // true.
            initRedBooksTypes();

            //菜谱
            initCuisines();

            //诗歌
            initPoesy();

            //公式
            initGongshi();
            // The command is built in three steps: create it, make DoCanExecute always return
            // true, then attach the handler.
            SelectTemplateTypeCommand = new RelayCommandBase();
            SelectTemplateTypeCommand.DoCanExecute = o => { return true; };
            SelectTemplateTypeCommand.DoExecute = SelectTemplateType;
        }

        /// <summary>
        /// The first tone is passed true and the other four false.
        /// </summary>
        private void initToneTypes()
        {
            ToneTypes.Add(new RadioButtonModel("0", "有说服力", true));
            ToneTypes.Add(new RadioButtonModel("0", "正式得体", false));
            ToneTypes.Add(new RadioButtonModel("0", "专业", false));
            ToneTypes.Add(new RadioButtonModel("0", "幽默", false));
            ToneTypes.Add(new RadioButtonModel("0", "热情", false));
        }

        private void initLanguageTypes()
        {
            LanguageTypes.Add(new RadioButtonModel("0", "中文", true));
            LanguageTypes.Add(new RadioButtonModel("0", "英文", false));
        }

        /// <summary>
        /// Six content kinds, all passing "0" as the first argument.
        /// </summary>
        private void initWriterContentTypes()
        {
            WriterContentTypes.Add(new RadioButtonModel("0", "公众号文章的灵感", true));
            WriterContentTypes.Add(new RadioButtonModel("0", "公众号文章的标题", false));
            WriterContentTypes.Add(new RadioButtonModel("0", "公众号文章的大纲", false));
            WriterContentTypes.Add(new RadioButtonModel("0", "公众号文章的开头段", false));
            WriterContentTypes.Add(new RadioButtonModel("0", "公众号文章的全文", false));
            WriterContentTypes.Add(new RadioButtonModel("0", "微信朋友圈文案", false));
        }

        /// <summary>
        /// Unlike the other lists, these three entries carry distinct first arguments "0", "1" and
        /// "2". A consumer can therefore identify the chosen report period by that value instead of
        /// by its label.
        /// </summary>
        private void initJihuaTypes()
        {
            JihuaTypes.Add(new RadioButtonModel("0", "日报", true));
            JihuaTypes.Add(new RadioButtonModel("1", "周报", false));
            JihuaTypes.Add(new RadioButtonModel("2", "月报", false));
        }

        private void initRedBooksTypes()
        {
            RedBooksTypes.Add(new RadioButtonModel("0", "通用", true));
            RedBooksTypes.Add(new RadioButtonModel("0", "护肤个护", false));
            RedBooksTypes.Add(new RadioButtonModel("0", "鞋服包饰", false));
            RedBooksTypes.Add(new RadioButtonModel("0", "美妆彩妆", false));
            RedBooksTypes.Add(new RadioButtonModel("0", "宠物用品", false));
            RedBooksTypes.Add(new RadioButtonModel("0", "家居家装", false));
            RedBooksTypes.Add(new RadioButtonModel("0", "母婴育儿", false));
            RedBooksTypes.Add(new RadioButtonModel("0", "数码产品", false));
        }

        /// <summary>
        /// Thirteen cuisine labels. The first one is marked true.
        /// </summary>
        private void initCuisines()
        {
            Cuisines.Add(new RadioButtonModel("0", "鲁菜", true));
            Cuisines.Add(new RadioButtonModel("0", "川菜", false));
            Cuisines.Add(new RadioButtonModel("0", "粤菜", false));
            Cuisines.Add(new RadioButtonModel("0", "苏菜", false));
            Cuisines.Add(new RadioButtonModel("0", "闽菜", false));
            Cuisines.Add(new RadioButtonModel("0", "浙菜", false));
            Cuisines.Add(new RadioButtonModel("0", "湘菜", false));
            Cuisines.Add(new RadioButtonModel("0", "徽菜", false));
            Cuisines.Add(new RadioButtonModel("0", "东北菜", false));
            Cuisines.Add(new RadioButtonModel("0", "日料", false));
            Cuisines.Add(new RadioButtonModel("0", "东南亚菜", false));
            Cuisines.Add(new RadioButtonModel("0", "法式菜", false));
            Cuisines.Add(new RadioButtonModel("0", "印度菜", false));
        }

        /// <summary>
        /// Seven poem-type labels. The first one is marked true.
        /// </summary>
        private void initPoesy()
        {
            Poesy.Add(new RadioButtonModel("0", "讽刺诗", true));
            Poesy.Add(new RadioButtonModel("0", "怀古诗", false));
            Poesy.Add(new RadioButtonModel("0", "咏物诗", false));
            Poesy.Add(new RadioButtonModel("0", "哲理诗", false));
            Poesy.Add(new RadioButtonModel("0", "山水田园诗", false));

            Poesy.Add(new RadioButtonModel("0", "写景诗", false));

            Poesy.Add(new RadioButtonModel("0", "白话诗", false));
        }

        private void initGongshi()
        {
            Gongshi.Add(new RadioButtonModel("0", "平均值", true));
            Gongshi.Add(new RadioButtonModel("0", "中位数", false));
            Gongshi.Add(new RadioButtonModel("0", "求和", false));
        }
        /// <summary>
        /// Receives the command parameter and changes no state in this view model.
        /// </summary>
        private void SelectTemplateType(object o)
        {

        }
    }
}
