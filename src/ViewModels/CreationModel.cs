/*
 * Builds the data behind a template picker: nine category entries (an "all" entry plus eight
 * numbered ones), 59 writing templates and 40 document templates, all created in memory when the
 * constructor runs. The full template list is serialized with Newtonsoft.Json and written through
 * UserInfo under the "templateDatas" key. That stored copy, not the visible collection, is what
 * each category filter reads. SelectTemplateTypeCommand either narrows TemplateDatas to one
 * category or rebuilds the full list. The two lookup methods find an entry by promptId among the
 * entries currently held. The constructor has to fill and store the templates before the command
 * is used, because filtering depends on the stored copy.
 */
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;

namespace zenmevik.ViewModels
{
    /// <summary>
    /// Constructing an instance always rebuilds all three lists and overwrites the "templateDatas"
    /// setting with the full template list. A second instance therefore resets that setting even if
    /// another instance is showing a filtered view.
    /// </summary>
    public class CreationModel
    {
        /// <summary>
        /// Category entries whose third argument uses the same "0" to "8" strings that templates
        /// carry as their type. No template has type "0"; SelectTemplateType treats that value as a
        /// request for the full list.
        /// </summary>
        public ObservableCollection<CreationTypeModel> TemplateTypes { get; set; } = new ObservableCollection<CreationTypeModel>();
        /// <summary>
        /// Templates currently in view. SelectTemplateType changes this collection in place through
        /// Clear and Add, so anything observing this instance receives collection-change
        /// notifications rather than a new object.
        /// </summary>
        public ObservableCollection<CreationContentModel> TemplateDatas { get; set; } = new ObservableCollection<CreationContentModel>();
        /// <summary>
        /// Filled once by the constructor and never filtered by the code here, so GetDocumentModel
        /// always searches all 40 documents.
        /// </summary>
        public ObservableCollection<DocumentsModel> DocumentDatas { get; set; } = new ObservableCollection<DocumentsModel>();

        /// <summary>
        /// Set up in the constructor only after the collections are filled, so it cannot run before
        /// the stored template list exists.
        /// </summary>
        public RelayCommandBase SelectTemplateTypeCommand { get; set; }
        public CreationModel()
        {
            // Order matters. initTemplateDatas writes the setting that SelectTemplateType later
            // deserializes, and the type list has no dependency on the other two.
            initTemplateTypes();
            initTemplateDatas();
            initDocumentDatas();

            SelectTemplateTypeCommand = new RelayCommandBase();
            // The predicate returns true for any parameter, including null, so nothing here stops
            // a null category from reaching SelectTemplateType.
            SelectTemplateTypeCommand.DoCanExecute = o => true;
            SelectTemplateTypeCommand.DoExecute = SelectTemplateType;
        }

        void SelectTemplateType(object o)
        {
            // Reads the full list from the setting rather than from TemplateDatas, because
            // TemplateDatas may already hold only one category. For example, going from category 3
            // to category 5 needs entries that the category 3 view no longer contains.
            // Deserialization runs before the "0" check, so a failure here also blocks the "all"
            // case. A null result makes the loop below throw.
            var templateDatas = JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"));
            // Clearing before both branches keeps CreateData from appending a second full copy and
            // keeps filtered results from mixing with the previous view.
            TemplateDatas.Clear();
            // Comparison goes through ToString, so an int 0 and the string "0" both select the
            // full list. A null parameter throws NullReferenceException here.
            if (o.ToString() == "0")
            {
                // Rebuilds all 59 entries from the hard-coded list and rewrites the setting with
                // them. The return skips the filter loop, which would find no template of type
                // "0".
                CreateData();
                return;
            }
            // Keeps the stored order, which is the order CreateData adds entries. For example, "4"
            // yields five entries with promptIds 83, 81, 82, 73 and 100, in that sequence.
            foreach (var data in templateDatas)
            {
                // Ordinal, case-sensitive string match. A parameter that matches no template type,
                // such as "9", leaves TemplateDatas empty without error.
                if (data.type.ToString() == o.ToString())
                {
                    // Creates a fresh instance for each match instead of adding the deserialized
                    // object, passing false as the last argument just as CreateData does. The
                    // ToString calls throw NullReferenceException if a stored field comes back
                    // null. promptId is passed as it was deserialized.
                    TemplateDatas.Add(new CreationContentModel(data.type.ToString(), data.promptId, data.title.ToString(), data.image.ToString(), data.content.ToString(), data.url.ToString(), false));
                }
            }
        }



        void initTemplateDatas()
        {
            // Runs on the still-empty collection during construction, which satisfies CreateData's
            // requirement that TemplateDatas hold nothing before it appends.
            CreateData();
        }

        /// <summary>
        /// Appends to TemplateDatas without clearing it, then saves whatever the collection holds.
        /// Every caller must clear it first or call it on an empty collection. Otherwise the
        /// setting would store duplicates or leftovers from a filtered view, and later filters
        /// would return them.
        /// </summary>
        void CreateData()
        {
            // Arguments are type, promptId, title, image path, description, page path and a flag.
            // The 59 promptIds are all distinct, so a lookup by promptId has at most one match.
            // The page path is not unique: "/pages/dyTitle/dyTitle" appears on two entries.
            TemplateDatas.Add(new CreationContentModel("1", "56", "智能写作", "../Assets/Images/makeWorks/create_000.png", "当你不知道选那个模板,试试这个", "/pages/customInput/customInput", false));
            TemplateDatas.Add(new CreationContentModel("1", "29", "文章续写", "../Assets/Images/makeWorks/create_004.png", "续写你的精彩文章", "", false));
            TemplateDatas.Add(new CreationContentModel("1", "57", "AI绘画描述词", "../Assets/Images/makeWorks/create_001.png", "生成适用于AI绘画的描述词（prompt)", "/pages/drawing/drawing", false));
            TemplateDatas.Add(new CreationContentModel("2", "11302", "新媒体全文写作", "../Assets/Images/makeWorks/create_005.png", "一键生成新媒体文章（大约30秒）", "/pages/newMedia/newMedia", false));
            TemplateDatas.Add(new CreationContentModel("1", "71", "全文写作(步骤式）", "../Assets/Images/makeWorks/create_000.png", "按照写作步骤一步步生成文章", "/pages/fullText/fullText", false));
            TemplateDatas.Add(new CreationContentModel("2", "95", "短视频带货文案", "../Assets/Images/makeWorks/create_040.png", "一键生成带货金句，让你的商品不愁买家", "/pages/shortVideo/shortVideo", false));
            TemplateDatas.Add(new CreationContentModel("5", "84", "产品特性描述", "../Assets/Images/makeWorks/create_020.png", "生成一条多角度描述产品特色的文案", "/pages/productDescribe/productDescribe", false));
            TemplateDatas.Add(new CreationContentModel("2", "45", "文章主题及大纲", "../Assets/Images/makeWorks/create_035.png", "为你提供文章主题的新灵感 并为其创建推文提纲", "/pages/articleOutline/articleOutline", false));
            TemplateDatas.Add(new CreationContentModel("7", "103", "网站首页SEO优化", "../Assets/Images/makeWorks/create_027.png", "为文章标题和简述进行SEO优化", "/pages/webSEO/webSEO", false));
            TemplateDatas.Add(new CreationContentModel("5", "74", "产品简介", "../Assets/Images/makeWorks/create_020.png", "生成让人想下单的产品介绍文案", "/pages/introduceProduct/introduceProduct", false));
            TemplateDatas.Add(new CreationContentModel("3", "63", "短视频带货标题", "../Assets/Images/makeWorks/create_035.png", "一键生成带货标题，省时省力", "/pages/dySell/dySell", false));
            TemplateDatas.Add(new CreationContentModel("2", "79", "新媒体文章标题", "../Assets/Images/makeWorks/create_005.png", "根据输入的关键词生成引人入胜的文章标题", "/pages/newMediaTitle/newMediaTitle", false));
            TemplateDatas.Add(new CreationContentModel("1", "38", "日报/周报/月报", "../Assets/Images/makeWorks/create_007.png", "根据工作内容生成日报，周报，月报", "/pages/reports/reports", false));
            TemplateDatas.Add(new CreationContentModel("1", "47", "文章开头段", "../Assets/Images/makeWorks/create_111.png", "一键生成新媒体文章的开头段", "/pages/ArticleStart/ArticleStart", false));
            TemplateDatas.Add(new CreationContentModel("4", "83", "论文大纲", "../Assets/Images/makeWorks/create_041.png", "根据论文题目和关键词生成论文大纲", "/pages/paperOutline/paperOutline", false));
            TemplateDatas.Add(new CreationContentModel("4", "81", "论文摘要", "../Assets/Images/makeWorks/create_041.png", "根据论文题目和关键词生成论文摘要", "/pages/paperAbstract/paperAbstract", false));
            TemplateDatas.Add(new CreationContentModel("4", "82", "论文标题", "../Assets/Images/makeWorks/create_041.png", "根据关键词生成论文标题", "/pages/paperArtical/paperArtical", false));
            TemplateDatas.Add(new CreationContentModel("2", "46", "文章SEO优化", "../Assets/Images/makeWorks/create_027.png", "对文章标题和简述进行SEO优化", "/pages/articleSEO/articleSEO", false));
            TemplateDatas.Add(new CreationContentModel("1", "61", "带货视频口播稿", "../Assets/Images/makeWorks/create_106.png", "带货视频口播稿", "/pages/dyOralDraft/dyOralDraft", false));
            TemplateDatas.Add(new CreationContentModel("2", "44", "文章章节内容", "../Assets/Images/makeWorks/create_103.png", "讲一个主题句扩写成媒体文章段落", "/pages/articleChapter/articleChapter", false));
            TemplateDatas.Add(new CreationContentModel("3", "59", "视频灵感", "../Assets/Images/makeWorks/create_102.png", "蹭点热点拍视频？让我们来提供灵感", "/pages/dyInspiration/dyInspiration", false));
            TemplateDatas.Add(new CreationContentModel("1", "76", "营销文案-戳痛点", "../Assets/Images/makeWorks/create_017.png", "戳中用户痛点，打造爆款产品", "/pages/marketing/marketing", false));
            TemplateDatas.Add(new CreationContentModel("3", "58", "视频吸睛开头", "../Assets/Images/makeWorks/create_044.png", "用视频的开头黄金5秒，锁定观众的注意力", "/pages/dyAction/dyAction", false));
            TemplateDatas.Add(new CreationContentModel("3", "66", "视频标题", "../Assets/Images/makeWorks/create_044.png", "快速帮你打造有吸引力的视频标题", "/pages/dyTitle/dyTitle", false));
            TemplateDatas.Add(new CreationContentModel("6", "107", "营销文案-引导下单", "../Assets/Images/makeWorks/create_017.png", "对文章标题和简述进行SEO优化", "/pages/marketingGuide/marketingGuide", false));
            TemplateDatas.Add(new CreationContentModel("3", "62", "短视频脚本大纲", "../Assets/Images/makeWorks/create_008.png", "生成vlog、口播稿等短视频的拍摄大纲", "/pages/dyScript/dyScript", false));
            TemplateDatas.Add(new CreationContentModel("3", "60", "视频介绍", "../Assets/Images/makeWorks/create_008.png", "对文章标题和简述进行SEO优化", "/pages/dyIntroduce/dyIntroduce", false));
            TemplateDatas.Add(new CreationContentModel("6", "41", "“离婚式”广告", "../Assets/Images/makeWorks/create_104.png", "离婚式广告,接头文案的神", "/pages/adDivorce/adDivorce", false));
            TemplateDatas.Add(new CreationContentModel("5", "86", "产品卖点罗列", "../Assets/Images/makeWorks/create_020.png", "提炼差异化的产品卖点，让你的产品在同行中脱颖而出", "/pages/productSelling/productSelling", false));
            TemplateDatas.Add(new CreationContentModel("3", "65", "短视频分镜灵感", "../Assets/Images/makeWorks/create_042.png", "对文章标题和简述进行SEO优化", "/pages/dyStoryboard/dyStoryboard", false));
            TemplateDatas.Add(new CreationContentModel("5", "85", "商品优质好评", "../Assets/Images/makeWorks/create_013.png", "根据产品特点为你生成超像真人写的好评", "/pages/Productreputation/Productreputation", false));
            TemplateDatas.Add(new CreationContentModel("6", "42", "Slogan广告语", "../Assets/Images/makeWorks/create_034.png", "为企业、产品、网站生成Slogan", "/pages/adSlogan/adSlogan", false));
            TemplateDatas.Add(new CreationContentModel("6", "40", "广告描述", "../Assets/Images/makeWorks/create_034.png", "生成一条拥有精准洞察的广告标语", "/pages/adDescribe/adDescribe", false));
            TemplateDatas.Add(new CreationContentModel("6", "43", "广告标语", "../Assets/Images/makeWorks/create_034.png", "为网站生成元描述，激发用户了解欲", "/pages/adSlogan2/adSlogan2", false));
            TemplateDatas.Add(new CreationContentModel("6", "69", "facebook广告标题", "../Assets/Images/makeWorks/create_034.png", "为您的Facebook广告创造“标题”", "/pages/facebookTitle/facebookTitle", false));
            TemplateDatas.Add(new CreationContentModel("6", "68", "facebook广告描述", "../Assets/Images/makeWorks/create_034.png", "为您的Facebook广告生成完美的主要内容", "/pages/facebookDescribe/facebookDescribe", false));
            TemplateDatas.Add(new CreationContentModel("7", "104", "网页大标题", "../Assets/Images/makeWorks/create_035.png", "为您的网站创建高点击率的大标题", "/pages/WebTitle/WebTitle", false));
            TemplateDatas.Add(new CreationContentModel("7", "50", "公司背景", "../Assets/Images/makeWorks/create_004.png", "创作一段能引起共鸣的公司背景介绍", "/pages/company/company", false));
            TemplateDatas.Add(new CreationContentModel("7", "52", "产品核心价值", "../Assets/Images/makeWorks/create_020.png", "一句话阐明产品的核心价值", "/pages/companyKernel/companyKernel", false));
            TemplateDatas.Add(new CreationContentModel("7", "51", "产品核心要点", "../Assets/Images/makeWorks/create_020.png", "耐克篮球鞋与新一代气垫", "/pages/companyCore/companyCore", false));
            TemplateDatas.Add(new CreationContentModel("8", "49", "人物塑造", "../Assets/Images/makeWorks/create_025.png", "帮你续写创意故事", "/pages/characterization/characterization", false));
            TemplateDatas.Add(new CreationContentModel("7", "102", "公司或产品起名", "../Assets/Images/makeWorks/create_004.png", "提供源源不断的起名灵感", "/pages/webNaming/webNaming", false));
            TemplateDatas.Add(new CreationContentModel("4", "73", "雅思大作文", "../Assets/Images/makeWorks/create_105.png", "根据题目生成雅思写作题答案", "/pages/IELTS/IELTS", false));
            TemplateDatas.Add(new CreationContentModel("4", "100", "学生会活动策划", "../Assets/Images/makeWorks/create_009.png", "根据主题生成学生会活动策划案", "/pages/studentPlanning/studentPlanning", false));
            TemplateDatas.Add(new CreationContentModel("8", "72", "赛博朋克鬼故事", "../Assets/Images/makeWorks/create_020.png", "夏天听个鬼故事冷静冷静", "/pages/ghostStories/ghostStories", false));
            TemplateDatas.Add(new CreationContentModel("1", "26", "标题生成", "../Assets/Images/makeWorks/create_042.png", "快速帮你生成专业的标题", "/pages/dyTitle/dyTitle", false));
            TemplateDatas.Add(new CreationContentModel("8", "55", "疯狂星期四", "../Assets/Images/makeWorks/create_043.png", "V-ME-50,瞧瞧实力？", "/pages/crazyThursday/crazyThursday", false));
            TemplateDatas.Add(new CreationContentModel("8", "54", "对联", "../Assets/Images/makeWorks/create_022.png", "替你写一幅对仗工整的对联", "/pages/couplet/couplet", false));
            TemplateDatas.Add(new CreationContentModel("8", "87", "散文", "../Assets/Images/makeWorks/create_037.png", "为你写一篇文辞优美的散文", "/pages/prose/prose", false));
            TemplateDatas.Add(new CreationContentModel("8", "77", "现代诗", "../Assets/Images/makeWorks/create_016.png", "根据关键词写一首现代诗", "/pages/modernVerse/modernVerse", false));
            TemplateDatas.Add(new CreationContentModel("8", "80", "废话文学生成器", "../Assets/Images/makeWorks/create_032.png", "人生有时候需要一些废话，有用的“废话”才不是护眼乱语", "/pages/nonsense/nonsense", false));
            TemplateDatas.Add(new CreationContentModel("1", "89", "餐馆探店文案", "../Assets/Images/makeWorks/create_024.png", "进行一场开心的探店吧", "/pages/redbookRestaurant/redbookRestaurant", false));
            TemplateDatas.Add(new CreationContentModel("1", "90", "景点打卡文案", "../Assets/Images/makeWorks/create_026.png", "输入城市或景点的名称，便可得到一篇打卡文案", "/pages/redbookScenic/redbookScenic", false));
            TemplateDatas.Add(new CreationContentModel("1", "101", "概括总结", "../Assets/Images/makeWorks/create_025.png", "为你生成各个场景下的总结", "/pages/summarize/summarize", false));
            TemplateDatas.Add(new CreationContentModel("1", "97", "发言稿", "../Assets/Images/makeWorks/create_106.png", "为你编撰演讲稿", "/pages/statement/statement", false));
            TemplateDatas.Add(new CreationContentModel("1", "94", "日程计划", "../Assets/Images/makeWorks/create_014.png", "为你制定完美计划", "/pages/schedulePlanning/schedulePlanning", false));
            TemplateDatas.Add(new CreationContentModel("1", "96", "社交app个性签名", "../Assets/Images/makeWorks/create_108.png", "'社交app个性签名", "/pages/social/social", false));
            TemplateDatas.Add(new CreationContentModel("1", "75", "大厨私房菜", "../Assets/Images/makeWorks/create_024.png", "一键生成各菜系菜单", "/pages/kitchen/kitchen", false));
            TemplateDatas.Add(new CreationContentModel("1", "64", "梦境分析", "../Assets/Images/makeWorks/create_045.png", "为你的梦境进行详细分解", "/pages/dream/dream", false));

            // Serializes the whole current collection on every call, so the setting always mirrors
            // TemplateDatas as it stands right after the adds above. That copy is the one
            // SelectTemplateType filters.
            UserInfo.UpdateSettingString("templateDatas", JsonConvert.SerializeObject(TemplateDatas));
        }

        void initTemplateTypes()
        {
            // Only this first entry passes true as its second argument; all eight numbered
            // categories pass false.
            TemplateTypes.Add(new CreationTypeModel(0, true, "0", "全部", ""));
            TemplateTypes.Add(new CreationTypeModel(1, false, "1", "热门", ""));
            TemplateTypes.Add(new CreationTypeModel(2, false, "2", "媒体写作", ""));
            TemplateTypes.Add(new CreationTypeModel(3, false, "3", "短视频", ""));
            TemplateTypes.Add(new CreationTypeModel(4, false, "4", "教育(论文)", ""));
            TemplateTypes.Add(new CreationTypeModel(5, false, "5", "电商", ""));
            TemplateTypes.Add(new CreationTypeModel(6, false, "6", "营销广告", ""));
            TemplateTypes.Add(new CreationTypeModel(7, false, "7", "网站", ""));
            TemplateTypes.Add(new CreationTypeModel(8, false, "8", "文学", ""));
        }


        void initDocumentDatas()
        {
            // All 40 entries use type "1", and their promptIds run consecutively from 151 to 190.
            // None of these collides with a template promptId, so the two lookups never compete
            // for the same id.
            DocumentDatas.Add(new DocumentsModel("1", "公文写作", "/Assets/Images/gongwen/work_ass_icon_sjzl.png", "用这个模版写出来的公文格式是非常完整的~", "151", "/pages/dream/dream", false));
            DocumentDatas.Add(new DocumentsModel("1", "行政通知", "/Assets/Images/gongwen/work_ass_icon_xztz.png", "输入大概内容，为你输出标准通知", "152", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "工作计划", "/Assets/Images/gongwen/work_ass_icon_gzjh.png", "老板对你刮目想看的时候到了！", "153", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "会议策划方案", "/Assets/Images/gongwen/work_ass_icon_hychfa.png", "精心设计议程，实现信息的有效传递", "154", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "Excel公式表", "/Assets/Images/gongwen/work_ass_icon_excelgzb.png", "根据要求给出公式", "155", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "工作汇报", "/Assets/Images/gongwen/work_ass_icon_gzhb.png", "什么日报周报月报复盘汇报！给你搞定！", "156", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "PPT大纲", "/Assets/Images/gongwen/work_ass_icon_pptdg.png", "您出内容，我给您列出大纲", "157", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "合同模版", "/Assets/Images/gongwen/work_ass_icon_htmb.png", "任何合同模版一键生成", "158", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "大会心得", "/Assets/Images/gongwen/work_ass_icon_dhxd.png", "要交的心得不用愁啦", "159", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "学习总结", "/Assets/Images/gongwen/work_ass_icon_xxzj.png", "是你想要的学习总结", "160", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "演讲稿", "/Assets/Images/gongwen/work_ass_icon_yjg.png", "拯救社恐新人！", "161", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "招标书", "/Assets/Images/gongwen/work_ass_icon_zbs.png", "又称招标通告、招标启事、招标广告", "162", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "简历制作", "/Assets/Images/gongwen/work_ass_icon_jlzz.png", "找工作不用愁写简历咯！", "163", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "整改方案", "/Assets/Images/gongwen/work_ass_icon_zgfa.png", "对存在的问题提出整顿和改善的方法", "164", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "考核总结", "/Assets/Images/gongwen/work_ass_icon_khzj.png", "给你一个标准的考核总结", "165", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "整改报告", "/Assets/Images/gongwen/work_ass_icon_zgbg.png", "对问题或违规行为的纠正措施", "166", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "转正总结", "/Assets/Images/gongwen/work_ass_icon_zzzj.png", "恭喜转正！", "167", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "自查报告", "/Assets/Images/gongwen/work_ass_icon_zcbg.png", "通过内部评估，改进和提升自己", "168", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "考察报告", "/Assets/Images/gongwen/work_ass_icon_kcbg.png", "基于实地观察和数据分析，提供全面反馈", "169", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "搜集资料", "/Assets/Images/gongwen/work_ass_icon_sjzl.png", "让AI成为你的真正朋友", "170", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "倡议书", "/Assets/Images/gongwen/work_ass_icon_cys.png", "AI帮你写份倡议书", "171", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "管理制度", "/Assets/Images/gongwen/work_ass_icon_glzd.png", "激发团队活力，实现组织利益最大化", "172", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "邮件撰写", "/Assets/Images/gongwen/work_ass_icon_yjgx.png", "咱就是说，自己写邮件头疼不？", "173", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "申请报告", "/Assets/Images/gongwen/work_ass_icon_sqbg.png", "向机关、单位领导反映情况的一种好形式", "174", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "感谢信", "/Assets/Images/gongwen/work_ass_icon_gxx.png", "适合任意场景的感谢信书写", "175", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "工作感想", "/Assets/Images/gongwen/work_ass_icon_gzgx.png", "每一次的挑战都塑造更坚韧的意志", "176", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "职称总结", "/Assets/Images/gongwen/work_ass_icon_zczj.png", "评职称工作总结报告", "177", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "润色会议纪要", "/Assets/Images/gongwen/work_ass_icon_rshyjy.png", "输入会议中记录的点，帮你结构化的润色输出", "178", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "应急预案", "/Assets/Images/gongwen/work_ass_icon_yjya.png", "降低事故损失，提前准备预案", "179", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "先进事迹", "/Assets/Images/gongwen/work_ass_icon_xjsj.png", "让英雄的事迹更多人知道！", "180", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "启事文书", "/Assets/Images/gongwen/work_ass_icon_qsws.png", "以简洁、准确的语言传达重要信息", "181", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "主要事迹", "/Assets/Images/gongwen/work_ass_icon_zysj.png", "每一步都精彩，重点在这里掌握！", "182", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "入职报告", "/Assets/Images/gongwen/work_ass_icon_rzbg.png", "新环境，新挑战", "183", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "岗位事迹", "/Assets/Images/gongwen/work_ass_icon_gwsj.png", "工作中的你，卓越表现让人惊艳！", "184", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "心得体会", "/Assets/Images/gongwen/work_ass_icon_xdth.png", "支持输出心得体会的任意主题范文", "185", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "工作总结", "/Assets/Images/gongwen/work_ass_icon_gzzj.png", "我知道你们今天就需要这个！", "186", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "分析报告", "/Assets/Images/gongwen/work_ass_icon_fxbg.png", "提供深入、专业的理解和见解", "187", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "活动方案", "/Assets/Images/gongwen/work_ass_icon_hdfa.png", "向机关、单位领导反映情况的一种好形式", "188", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "检讨书", "/Assets/Images/gongwen/work_ass_icon_jts.png", "对出现的过错进行反思", "189", "", false));
            DocumentDatas.Add(new DocumentsModel("1", "述职报告", "/Assets/Images/gongwen/work_ass_icon_szbg.png", "不会写述职报告，真正的神器就在这里！", "190", "", false));
        }

        /// <summary>
        /// Returns the first visible template whose promptId equals the argument, or null if none
        /// does. The search covers only the current category. An id from another category returns
        /// null until "0" (all) is selected again.
        /// </summary>
        public CreationContentModel GetCreationContentModel(string promptId)
        {
            // Linear scan in collection order with ordinal comparison. A null argument makes
            // Equals return false for every entry, so the method returns null. An entry with a
            // null promptId would throw here, though none of the entries built in this class has
            // one.
            for (int i = 0; i < TemplateDatas.Count; i++)
            {
                var content = TemplateDatas[i];
                if (content.promptId.Equals(promptId))
                {
                    return content;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first document whose promptId equals the argument, or null if none does.
        /// Because DocumentDatas is never filtered, the result does not depend on which template
        /// category is selected. For example, "151" returns the first document entry and "191"
        /// returns null.
        /// </summary>
        public DocumentsModel GetDocumentModel(string promptId)
        {
            for (int i = 0; i < DocumentDatas.Count; i++)
            {
                // Matches with the same ordinal string comparison as the template lookup, so
                // "0151" or " 151" will not find the entry with id "151".
                var content = DocumentDatas[i];
                if (content.promptId.Equals(promptId))
                {
                    return content;
                }
            }
            return null;
        }

    }

}
