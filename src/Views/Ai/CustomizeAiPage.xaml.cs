/*
 * Runs one AI writing page. ChooseOneOfMenuList picks a template by its title, shows that
 * template's input panel, and refills the panel's fields when writingModel already holds saved
 * inputs. ClickInput checks login and trial coins, then StartMake validates the fields, builds a
 * JSON request and sends it through NewRequestApi.magicChatStream. Streamed text arrives through
 * the static NewRequest.MagicChatStreamChunkReceived event in OnChunkReceived, which appends it to
 * result and starts a 15 ms DispatcherTimer; the timer types the text into outputText one
 * character per tick until a trailing '|' marks the end. The fields result, currentIndex, isResult
 * and timer are shared by these steps, and template switching and Back are refused while isResult
 * is true. Copy, save and export act on the finished outputText, and save stores the text with the
 * '|'-joined inputs through SqliteHelperUtil.
 */
using System;
using System.CodeDom;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.UserComponent;
using zenmevik.Utils;
using zenmevik.ViewModels;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Growl = HandyControl.Controls.Growl;

namespace zenmevik.Views.Ai
{
    /// <summary>
    /// CustomizeAiPage.xaml 的交互逻辑
    /// </summary>
    public partial class CustomizeAiPage : UserControl
    {
        /// <summary>
        /// True from the first streamed chunk until Timer_Tick has handled the closing '|' marker.
        /// It is false again after each Loaded and at the start of each StartMake, so it stays
        /// false while the page waits for the first chunk. While it is true, ChooseOneOfMenuList
        /// and Back refuse to act and OnChunkReceived does not start a second timer.
        /// </summary>
        private bool isResult = false;

        /// <summary>
        /// Public, so a record can be placed here before ChooseOneOfMenuList runs; when it is
        /// non-null there, its text and conditions are shown again. It is created only in
        /// ChooseOneOfMenuList, and StartMake and ClickSave write into it, so those two expect that
        /// call to have happened first.
        /// </summary>
        public WritingModel writingModel;

        /// <summary>
        /// Looked up once, when the page is built, as the first open window of type MainWindow. The
        /// page uses it for the loading overlay, the login and VIP prompts, and navigation back.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.Windows
        .Cast<Window>()
        .FirstOrDefault(window => window is MainWindow) as MainWindow;

        /// <summary>
        /// Holds the RadioButtonModel lists that the panels' option groups bind to; the init
        /// methods at the end of the class change isChecked on its items when a record is restored.
        /// </summary>
        private CustomizeAiPageViewModel viewModel;

        /// <summary>
        /// Set by ChooseOneOfMenuList and compared by exact string in StartMake.
        /// </summary>
        private string title="";
        /// <summary>
        /// Each of these option fields holds the Content string of the last clicked RadioButton and
        /// is sent as-is in requests and joined into writingModel.conditions. The initial strings
        /// are the values used until a click or a restore changes them.
        /// </summary>
        private string zdyStyle = "有说服力";
        private string zdyLanguage = "中文";
        /// <summary>
        /// jihua, zhongcao, xmtContent, cuisines and poesy are never reset by ChooseOneOfMenuList,
        /// so they keep their value across template opens on the same page.
        /// </summary>
        private string jihua = "日报";
        private string zhongcao = "通用";
        private string xmtContent = "公众号文章的灵感";
        private string cuisines = "鲁菜";
        private string poesy = "讽刺诗";
        /// <summary>
        /// Collects every streamed chunk in arrival order, including the closing '|' marker, and
        /// Timer_Tick reads it while it is still growing. It is emptied when the page loads and
        /// when StartMake begins a request.
        /// </summary>
        private string result = "";

        /// <summary>
        /// How many characters of result are already shown in outputText. It returns to 0 when the
        /// end marker is handled and when the page loads; StartMake leaves it unchanged.
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// Created afresh by StartAnimation for each generation and null until the first chunk of
        /// the page's first run, which is why the Loaded handler stops it with a null-conditional
        /// call.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timer = null;

        /// <summary>
        /// Builds the XAML tree first, then creates the view model and makes it the DataContext, so
        /// the option lists bound in XAML resolve against it.
        /// </summary>
        public CustomizeAiPage()
        {
            InitializeComponent();
            viewModel = new CustomizeAiPageViewModel();
            this.DataContext = viewModel;
            // Every streamed chunk of a request reaches OnChunkReceived through this static event,
            // joined while the page is on screen so that pages left behind stop listening.
            this.Loaded += CustomizeAiPage_Loaded;
            this.Unloaded += (s, e) => NewRequest.MagicChatStreamChunkReceived -= OnChunkReceived;
        }

        /// <summary>
        /// Runs each time the page enters the visual tree, so coming back to the page starts from
        /// an idle state. It joins the chunk event, stops a typing timer that may still be running,
        /// clears the buffered output state and re-enables the buttons. outputText itself is not
        /// cleared here.
        /// </summary>
        private void CustomizeAiPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Paired with the removal in the Unloaded handler set up in the constructor.
            NewRequest.MagicChatStreamChunkReceived += OnChunkReceived;
            timer?.Stop();
            APP.BreakOutput = "0";
            result = "";
            isResult = false;
            currentIndex = 0;
            // A run that was still typing when the page unloaded leaves the buttons disabled,
            // because only the end of typing re-enables them, so they are turned back on here.
            ButtonEnabled(true);
        }

        /// <summary>
        /// The selected value is the clicked RadioButton's Content, which the template binds to the
        /// item's type. Setting isChecked in the view model without a click does not change
        /// zdyStyle; initToneTypes sets both. The other option handlers below follow the same rule
        /// for their own fields.
        /// </summary>
        private void Style_click(object sender, RoutedEventArgs e)
        {
            // The cast assumes the handler is wired only to RadioButtons. A Content that is not a
            // string throws InvalidCastException from the string cast.
            RadioButton rBtn = (RadioButton)sender;
            zdyStyle = (string)rBtn.Content;
        }

        /// <summary>
        /// Stores the clicked option in zhongcao, by the same rule as Style_click.
        /// </summary>
        private void RedBooks_click(object sender, RoutedEventArgs e)
        {
            RadioButton rBtn = (RadioButton)sender;
            zhongcao = (string)rBtn.Content;
        }
        
        /// <summary>
        /// The chosen report type goes into jihua, which the 日报/周报/月报 branch of StartMake sends as
        /// its first condition.
        /// </summary>
        private void Zhoubao_click(object sender, RoutedEventArgs e)
        {
            RadioButton rBtn = (RadioButton)sender;
            jihua = (string)rBtn.Content;
        }

        /// <summary>
        /// zdyLanguage is read by the 全文写作(步骤式）, 发言稿 and 新媒体全文写作 branches of StartMake.
        /// </summary>
        private void Lau_click(object sender, RoutedEventArgs e)
        {
            RadioButton rBtn = (RadioButton)sender;
            zdyLanguage = (string)rBtn.Content;
        }

        /// <summary>
        /// cuisines is the first condition of the 大厨私房菜 request and the first saved piece for that
        /// template.
        /// </summary>
        private void Cuisines_click(object sender, RoutedEventArgs e)
        {
            RadioButton rBtn = (RadioButton)sender;
            cuisines = (string)rBtn.Content;
        }

        /// <summary>
        /// xmtContent is sent as the "content" entry of the conditionsMap for 新媒体全文写作.
        /// </summary>
        private void Xmt_content_click(object sender, RoutedEventArgs e)
        {
            RadioButton rBtn = (RadioButton)sender;
            xmtContent = (string)rBtn.Content;
        }

        /// <summary>
        /// poesy is the first condition of the 现代诗 request and is restored by initPoesy.
        /// </summary>
        private void Poesy_click(object sender, RoutedEventArgs e)
        {
            RadioButton rBtn = (RadioButton)sender;
            poesy = (string)rBtn.Content;
        }

        /// <summary>
        /// Prepares the page for one template. It records the title for StartMake, makes sure
        /// writingModel exists, shows the panel whose title matches and, when writingModel already
        /// holds conditions, puts them back into that panel's fields and option groups. A title
        /// with no panel here opens a Creation dialog instead. Example: conditions "有说服力|写一篇游记" for
        /// 智能写作 split into ["有说服力", "写一篇游记"], so the tone group checks 有说服力 and Zidingyi shows
        /// 写一篇游记.
        /// </summary>
        public void ChooseOneOfMenuList(CreationContentModel templateModel)
        {
            // This check comes first, so a refused switch leaves the title, model and output of
            // the running generation in place.
            if (isResult)
            {
                Growl.Warning("创作进行中，请稍后再试");
                return;
            }
            // title is stored before the match below, including for titles that end in the
            // Creation dialog; StartMake compares against this value.
            title = templateModel.title;
            // arr stays null unless a non-empty saved string is split below. Every branch reads it
            // only after the same non-empty check on conditions.
            string[] arr = null;

            if (writingModel == null)
            {
                // A fresh model takes only the template's promptId. On this path outputText and
                // the panel fields are left as they are.
                writingModel = new WritingModel();
                writingModel.promptId = templateModel.promptId;
            }
            else
            {
                // Shows the stored result text of the record being reopened before any field is
                // refilled.
                outputText.Text = writingModel.text;
                if(writingModel.conditions.Length > 0)
                {
                     // The pieces are read back by position, in the order StartMake writes
                     // writingModel.conditions for the same template. That order is not always the
                     // order sent in the request. A '|' inside any saved field text adds an extra
                     // piece and shifts every later position.
                     arr = writingModel.conditions.Split('|');
                }
            }

            // Tone and language return to their defaults on every template open. jihua, cuisines,
            // xmtContent and poesy keep whatever was last clicked. A restored record's choices
            // replace these below, through the init methods.
            zdyStyle = "有说服力";
            zdyLanguage = "中文";

            // Titles are matched by exact string. Each one must equal the menu's title and the
            // matching branch in StartMake. This method only ever shows panels; it never collapses
            // one.
            if (templateModel.title == "智能写作")
            {
                零_零.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Zidingyi.Text = arr[1];
                }
            }
            else if (templateModel.title == "AI绘画描述词")
            {
                零_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    // For a one-field template the whole saved string is the text, unless it
                    // contains '|'. In that case only the part before the first '|' comes back.
                    Huihua.Text = arr[0];
                }
            }
            else if (templateModel.title == "全文写作(步骤式）")
            {
                // Six pieces in saved order: tone, language, then Quanwen1 to Quanwen4. This order
                // differs from the order of the request.
                零_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    initLanguageTypes(arr[1]);
                    Quanwen1.Text = arr[2];
                    Quanwen2.Text = arr[3];
                    Quanwen3.Text = arr[4];
                    Quanwen4.Text = arr[5];
                }
            }
            else if(templateModel.title == "日报/周报/月报")
            {
                // Piece 0 is the report type, restored through initJiHuaTypes so that both the
                // checked item and jihua follow the record.
                零_六.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initJiHuaTypes(arr[0]);
                    ZhouBao.Text = arr[1];
                }
            }
            else if (templateModel.title == "文章开头段")
            {
                零_九.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Wenzhang1.Text = arr[0];
                }
            }
            else if (templateModel.title == "带货视频口播稿")
            {
                零_十.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Daihuo3.Text = arr[0];
                    Daihuo4.Text = arr[1];
                }
            }
            else if (templateModel.title == "营销文案-戳痛点")
            {
                // Restores tone, target group and product in the order StartMake saves them, which
                // here is also the order it sends them.
                零_十一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    YinXiaoWen1.Text = arr[1];
                    YinXiaoWen2.Text = arr[2];
                }
            }
            else if (templateModel.title == "餐馆探店文案")
            {
                零_十二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Canguan1.Text = arr[0];
                    Canguan2.Text = arr[1];
                    Canguan3.Text = arr[2];
                }
            }
            else if (templateModel.title == "景点打卡文案")
            {
                零_十三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Jingdian1.Text = arr[0];
                }
            }
            else if(templateModel.title == "概括总结")
            {
                零_十四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Gaikuo1.Text = arr[1];
                }
            }
            else if (templateModel.title == "发言稿")
            {
                // Piece 0 here is a language, not a tone, so initLanguageTypes is used and the
                // tone group is left untouched.
                零_十五.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initLanguageTypes(arr[0]);
                    Fayan1.Text = arr[1];
                    Fayan2.Text = arr[2];
                }
            }
            else if (templateModel.title == "日程计划")
            {
                零_十六.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Richeng1.Text = arr[0];
                    Richeng2.Text = arr[1];
                }
            }
            else if (templateModel.title == "社交app个性签名")
            {
                // Saved as Shejiao1 then Shejiao2, although the request sends them in the reverse
                // order.
                零_十七.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Shejiao1.Text = arr[0];
                    Shejiao2.Text = arr[1];
                }
            }
            else if (templateModel.title == "大厨私房菜")
            {
                // Piece 0 goes through initCuisines; Caixi1 and Caixi2 follow in saved order, not
                // in request order.
                零_十八.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initCuisines(arr[0]);
                    Caixi1.Text = arr[1];
                    Caixi2.Text = arr[2];
                }
            }
            else if (templateModel.title == "梦境分析")
            {
                // Piece 1 is empty when the optional second field was left blank, because the
                // saved string then ends in '|'.
                零_十九.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Mengjing1.Text = arr[0];
                    Mengjing2.Text = arr[1];
                }
            }
            else if (templateModel.title == "文章续写")
            {
                零_二十.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Xuxie1.Text = arr[0];
                    Xuxie2.Text = arr[1];
                }
            }
            else if (templateModel.title == "标题生成")
            {
                零_二十一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Wenzhang3.Text = arr[0];
                }
            }
            else if (templateModel.title == "新媒体全文写作")
            {
                // Five pieces: content type, tone, language, keywords and word count. Setting
                // count.Text runs count_TextChanged, which clears a restored value that is not all
                // digits and caps one above 3000.
                一_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initWriterContentTypes(arr[0]);
                    initToneTypes(arr[1]);
                    initLanguageTypes(arr[2]);
                    Xinmeiti.Text = arr[3];
                    count.Text = arr[4];
                }
            }
            else if (templateModel.title == "短视频带货文案")
            {
                一_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Duanshipin.Text = arr[0];
                }
            }
            else if (templateModel.title == "新媒体文章标题")
            {
                一_三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Xinmeiti1.Text = arr[0];
                }
            }
            else if (templateModel.title == "文章SEO优化")
            {
                // Tone plus four fields, in the same order StartMake both sends and saves them.
                一_四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Seo1.Text = arr[1];
                    Seo2.Text = arr[2];
                    Seo3.Text = arr[3];
                    Seo4.Text = arr[4];
                }
            }
            else if (templateModel.title == "文章章节内容")
            {
                一_五.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Zhangjie1.Text = arr[0];
                    Zhangjie2.Text = arr[1];
                }
            }
            else if (templateModel.title == "短视频带货标题")
            {
                二_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Daihuo1.Text = arr[0];
                    Daihuo2.Text = arr[1];
                }
            }
            else if (templateModel.title == "视频灵感")
            {
                二_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Shipin1.Text = arr[1];
                    Shipin2.Text = arr[2];
                }
            }
            else if (templateModel.title == "视频吸睛开头")
            {
                二_三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Xijing.Text = arr[1];
                }
            }
            else if (templateModel.title == "视频标题")
            {
                二_四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Shipinb1.Text = arr[1];
                    Shipinb2.Text = arr[2];
                }
            }
            else if (templateModel.title == "短视频脚本大纲")
            {
                二_五.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Shipinj1.Text = arr[0];
                    Shipinj2.Text = arr[1];
                }
            }
            else if (templateModel.title == "视频介绍")
            {
                二_六.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Shipind1.Text = arr[1];
                    Shipind2.Text = arr[2];
                }
            }
            else if (templateModel.title == "短视频分镜灵感")
            {
                二_七.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Shipinf1.Text = arr[0];
                }
            }
            else if(templateModel.title == "文章主题及大纲")
            {
                三_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Wenzhang.Text = arr[1];
                }
            }
            else if (templateModel.title == "论文大纲")
            {
                三_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Lunwen1.Text = arr[0];
                    Lunwen2.Text = arr[1];
                }
            }
            else if (templateModel.title == "论文摘要")
            {
                三_三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Lunwen3.Text = arr[0];
                    Lunwen4.Text = arr[1];
                }
            }
            else if (templateModel.title == "论文标题")
            {
                三_四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Lunwen5.Text = arr[0];
                }
            }
            else if (templateModel.title == "雅思大作文")
            {
                三_五.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Yasi.Text = arr[0];
                }
            }
            else if (templateModel.title == "学生会活动策划")
            {
                三_六.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Xuesheng1.Text = arr[0];
                    Xuesheng2.Text = arr[1];
                    Xuesheng3.Text = arr[2];
                    Xuesheng4.Text = arr[3];
                }
            }
            else if (templateModel.title == "产品特性描述")
            {
                四_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Chanping1.Text = arr[1];
                    Chanping2.Text = arr[2];
                }
            }
            else if (templateModel.title == "产品简介")
            {
                四_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Cpdesc1.Text = arr[1];
                    Cpdesc2.Text = arr[2];
                }
            }
            else if (templateModel.title == "产品卖点罗列")
            {
                // The last piece can be empty, because Chanpin3 has no blank check in StartMake.
                四_三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Chanpin1.Text = arr[1];
                    Chanpin2.Text = arr[2];
                    Chanpin3.Text = arr[3];
                }
            }
            else if (templateModel.title == "商品优质好评")
            {
                四_四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Chanpin4.Text = arr[1];
                    Chanpin5.Text = arr[2];
                }
            }
            else if (templateModel.title == "营销文案-引导下单")
            {
                五_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Yinxiao1.Text = arr[0];
                    Yinxiao2.Text = arr[1];
                }
            }
            else if (templateModel.title == "“离婚式”广告")
            {
                五_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Linhun1.Text = arr[0];
                    Linhun2.Text = arr[1];
                }
            }
            else if (templateModel.title == "Slogan广告语")
            {
                五_三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Slogan.Text = arr[0];
                }
            }
            else if (templateModel.title == "广告描述")
            {
                五_四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Guang1.Text = arr[1];
                    Guang2.Text = arr[2];
                }
            }
            else if (templateModel.title == "广告标语")
            {
                五_五.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Guang3.Text = arr[1];
                    Guang4.Text = arr[2];
                }
            }
            else if (templateModel.title == "facebook广告标题")
            {
                五_六.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Guang5.Text = arr[1];
                    Guang6.Text = arr[2];
                }
            }
            else if (templateModel.title == "facebook广告描述")
            {
                五_七.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Guang7.Text = arr[1];
                    Guang8.Text = arr[2];
                }

            }
            else if (templateModel.title == "网站首页SEO优化")
            {
                六_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    wangzhan1.Text = arr[1];
                    wangzhan2.Text = arr[2];
                    wangzhan3.Text = arr[3];
                }
            }
            else if (templateModel.title == "网页大标题")
            {
                六_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Wangye1.Text = arr[1];
                    Wangye2.Text = arr[2];
                    Wangye3.Text = arr[3];
                }
            }
            else if (templateModel.title == "公司背景")
            {
                六_三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Gongsi1.Text = arr[1];
                    Gongsi2.Text = arr[2];
                }
            }
            else if (templateModel.title == "产品核心价值")
            {
                六_四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Gongsi3.Text = arr[1];
                }
            }
            else if (templateModel.title == "产品核心要点")
            {
                六_五.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Gongsi4.Text = arr[1];
                    Gongsi5.Text = arr[2];
                }
            }
            else if (templateModel.title == "公司或产品起名")
            {
                六_六.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    tbnaming1.Text = arr[1];
                    tbnaming2.Text = arr[2];
                }
            }
            else if (templateModel.title == "人物塑造")
            {
                七_一.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initToneTypes(arr[0]);
                    Renwu1.Text = arr[1];
                    Renwu2.Text = arr[2];
                }
            }
            else if (templateModel.title == "赛博朋克鬼故事")
            {
                七_二.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Saibo.Text = arr[0];
                }
            }
            else if (templateModel.title == "疯狂星期四")
            {
                七_三.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Fengkuang.Text = arr[0];
                }
            }
            else if (templateModel.title == "对联")
            {
                七_四.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Duilian.Text = arr[0];
                }
            }
            else if (templateModel.title == "散文")
            {
                七_五.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Sanwen1.Text = arr[0];
                    Sanwen2.Text = arr[1];
                }
            }
            else if (templateModel.title == "现代诗")
            {
                // Piece 0 is the poem form, restored through initPoesy into the Poesy list and the
                // poesy field.
                七_六.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    initPoesy(arr[0]);
                    Shi1.Text = arr[1];
                    Shi2.Text = arr[2];
                }
            }
            else if (templateModel.title == "废话文学生成器")
            {
                七_七.Visibility = Visibility.Visible;

                if (writingModel.conditions != null && writingModel.conditions.Length > 0)
                {
                    Feihua.Text = arr[0];
                }
            }
            else
            {
                
                // The template's url is passed to a modal Creation window; ShowDialog blocks here
                // until that window closes.
                Creation creationDialog = new Creation(templateModel.url);
                creationDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Keeps the word-count box to digits and at most 3000. Any non-digit content clears the
        /// whole box, not just the typed character, so typing "12a" leaves "". A value above 3000,
        /// such as "4500", becomes "3000". Setting Text inside the handler raises TextChanged
        /// again, and that second pass finds an accepted value and changes nothing.
        /// </summary>
        private void count_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;


            // An empty box fails this check too; setting "" again leaves Text unchanged, so no
            // further event follows.
            if (!IsNumericInput(textBox.Text))
            {
                // 如果不是数字，则删除输入的字符
                textBox.Text = ""; // 清空输入框
                return;
            }

            // 判断是否超过最大值
            if (IsExceedsMaxValue(textBox.Text))
            {
                // 将输入框的值设置为最大值
                textBox.Text = "3000";
            }

        }

        /// <summary>
        /// Starts a generation after the account checks. A blank userid opens the login flow. A VIP
        /// user, or a non-VIP user with APP.Coins above zero, goes on to StartMake. A non-VIP user
        /// with no coins gets a warning and the VIP page. No coin is deducted in this method.
        /// </summary>
        private void ClickInput(object sender, RoutedEventArgs e)
        {

            // A userid that is empty or only whitespace counts as not logged in.
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }

            if (UserInfo.GetSettingString("vipstatus") != "1")
            {
                //判断试用次数
                Int32 newValue = Convert.ToInt32(APP.Coins);
                // Only a positive coin count lets a non-VIP user through; zero or a negative count
                // goes to the VIP page.
                if (newValue > 0)
                {
                    StartMake();
                }
                else
                {
                    Growl.Warning("试用机会已用完，请开通会员使用");
                    _mainWindow.ClickVip(null, null);
                    return;
                }
            }
            else
            {
                StartMake();
            }
        }

        /// <summary>
        /// Builds one request from the current panel. It finds the branch whose string equals title
        /// and stops with a hint if a required field is blank after trimming. Otherwise it puts the
        /// values into a JSON "conditions" array, a top-level "content" or a "conditionsMap",
        /// together with that template's promptId, and writes the same inputs to
        /// writingModel.conditions joined by '|'. Being async void, it cannot be awaited by its
        /// caller, and an exception in it goes to the dispatcher.
        /// </summary>
        private async void StartMake()
        {
            // jObject is the request body, array becomes its "conditions" value, and conditionsMap
            // is used only by 新媒体全文写作. A branch that fails its checks returns before anything is
            // sent or saved.
            JObject jObject = new JObject();
            JArray array = new JArray();
            JObject conditionsMap = new JObject();
            if (title == "智能写作")
            {
                // Blank checks use Trim, but the values sent and saved keep their untrimmed text;
                // only 文章开头段 sends a trimmed value.
                if ("" == Zidingyi.Text.Trim())
                {
                    Growl.Info("请输入文本");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Zidingyi.Text);
                jObject.Add("conditions", array);
                // promptId is sent as a string fixed per branch; writingModel.promptId is not read
                // here.
                jObject.Add("promptId", "56");

                // Request order and saved order agree here: tone, then the text.
                writingModel.conditions = zdyStyle + "|" + Zidingyi.Text;
            }
            else if(title == "AI绘画描述词")
            {

                if ("" == Huihua.Text.Trim())
                {
                    Growl.Info("请输入文本");
                    return;
                }
                array.Add(Huihua.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "57");

                writingModel.conditions = Huihua.Text;
            }
            else if (title == "全文写作(步骤式）")
            {

                if (string.IsNullOrEmpty(Quanwen1.Text.Trim()))
                {
                    Growl.Info("请输入标题");
                    return;
                }
                if (string.IsNullOrEmpty(Quanwen2.Text.Trim()))
                {
                    Growl.Info("请输入大纲");
                    return;
                }
                if (string.IsNullOrEmpty(Quanwen3.Text.Trim()))
                {
                    Growl.Info("请输入关键词");
                    return;
                }
                if (string.IsNullOrEmpty(Quanwen4.Text.Trim()))
                {
                    Growl.Info("请输入内容");
                    return;
                }

                // The request order is language, tone, keywords (Quanwen3), title (Quanwen1),
                // outline (Quanwen2), content (Quanwen4). The saved string below instead uses
                // tone, language, then Quanwen1 to Quanwen4, which is the order
                // ChooseOneOfMenuList reads back.
                array.Add(zdyLanguage);
                array.Add(zdyStyle);
                array.Add(Quanwen3.Text);
                array.Add(Quanwen1.Text);
                array.Add(Quanwen2.Text);
                array.Add(Quanwen4.Text);

                jObject.Add("conditions", array);
                jObject.Add("promptId", "71");

                // Example: tone 有说服力, language 中文 and fields A, B, C, D give "有说服力|中文|A|B|C|D",
                // six pieces for arr[0] to arr[5].
                writingModel.conditions = zdyStyle + "|" + zdyLanguage + "|" + Quanwen1.Text + "|" + Quanwen2.Text + "|" + Quanwen3.Text + "|" + Quanwen4.Text;

            }
            else if (title == "日报/周报/月报")
            {
                if (string.IsNullOrEmpty(ZhouBao.Text.Trim()))
                {
                    Growl.Info("请输入工作内容");
                    return;
                }

                // jihua comes from Zhoubao_click or from initJiHuaTypes on a restore.
                array.Add(jihua);
                array.Add(ZhouBao.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "38");

                writingModel.conditions = jihua + "|" + ZhouBao.Text;
            }
            else if (title == "文章开头段")
            {
                if (string.IsNullOrEmpty(Wenzhang1.Text.Trim()))
                {
                    Growl.Info("请输入文章标题");
                    return;
                }

                array.Add(Wenzhang1.Text.Trim());
                jObject.Add("conditions", array);
                jObject.Add("promptId", "47");

                writingModel.conditions = Wenzhang1.Text;
            }
            else if (title == "带货视频口播稿")
            {
                if (string.IsNullOrEmpty(Daihuo3.Text.Trim()))
                {
                    Growl.Info("请输入公司/产品名称");
                    return;
                }
                if (string.IsNullOrEmpty(Daihuo4.Text.Trim()))
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                array.Add(Daihuo3.Text);
                array.Add(Daihuo4.Text);

                jObject.Add("conditions", array);
                jObject.Add("promptId", "61");

                writingModel.conditions = Daihuo3.Text + "|" + Daihuo4.Text;
            }
            else if (title == "营销文案-戳痛点")
            {

                if ("" == YinXiaoWen1.Text.Trim())
                {
                    Growl.Info("请输入目标人群");
                    return;
                }

                if ("" == YinXiaoWen2.Text.Trim())
                {
                    Growl.Info("请输入产品");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(YinXiaoWen1.Text);
                array.Add(YinXiaoWen2.Text);

                jObject.Add("conditions", array);
                jObject.Add("promptId", "76");

                writingModel.conditions = zdyStyle + "|" + YinXiaoWen1.Text + "|" + YinXiaoWen2.Text;
            }
            else if (title == "餐馆探店文案")
            {
                if (string.IsNullOrEmpty(Canguan1.Text.Trim()))
                {
                    Growl.Info("请输入餐馆名称");
                    return;
                }
                if (string.IsNullOrEmpty(Canguan2.Text.Trim()))
                {
                    Growl.Info("请输入餐馆位置");
                    return;
                }
                if (string.IsNullOrEmpty(Canguan3.Text.Trim()))
                {
                    Growl.Info("请输入招牌菜");
                    return;
                }

                array.Add(Canguan1.Text);
                array.Add(Canguan2.Text);
                array.Add(Canguan3.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "89");

                writingModel.conditions = Canguan1.Text + "|" + Canguan2.Text + "|" + Canguan3.Text;
            }
            else if (title == "景点打卡文案")
            {
                if (string.IsNullOrEmpty(Jingdian1.Text.Trim()))
                {
                    Growl.Info("请输入景点名称");
                    return;
                }

                array.Add(Jingdian1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "90");

                writingModel.conditions = Jingdian1.Text;
            }
            else if (title == "标题生成")
            {
                if (string.IsNullOrEmpty(Wenzhang3.Text.Trim()))
                {
                    Growl.Info("请输入内容");
                    return;
                }

                // This template sends its text as a top-level "content" value and adds no
                // "conditions" key.
                jObject.Add("content", Wenzhang3.Text);
                jObject.Add("promptId", "26");

                writingModel.conditions = Wenzhang3.Text;
            }
            else if (title == "概括总结")
            {
                if (string.IsNullOrEmpty(Gaikuo1.Text.Trim()))
                {
                    Growl.Info("请输入描述");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Gaikuo1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "101");

                writingModel.conditions = zdyStyle + "|" + Gaikuo1.Text;
            }
            else if (title == "发言稿")
            {
                if (string.IsNullOrEmpty(Fayan1.Text.Trim()))
                {
                    Growl.Info("请输入发言场合");
                    return;
                }

                if (string.IsNullOrEmpty(Fayan2.Text.Trim()))
                {
                    Growl.Info("请输入内容");
                    return;
                }

                // The request order is language, content (Fayan2), occasion (Fayan1), while the
                // saved order keeps Fayan1 before Fayan2.
                array.Add(zdyLanguage);
                array.Add(Fayan2.Text);
                array.Add(Fayan1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "97");

                writingModel.conditions = zdyLanguage + "|" + Fayan1.Text + "|" + Fayan2.Text;
            }
            else if (title == "日程计划")
            {
                if (string.IsNullOrEmpty(Richeng1.Text.Trim()))
                {
                    Growl.Info("请输入主题/关键词");
                    return;
                }

                if (string.IsNullOrEmpty(Richeng2.Text.Trim()))
                {
                    Growl.Info("请输入日程时间");
                    return;
                }

                array.Add(Richeng1.Text);
                array.Add(Richeng2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "94");

                writingModel.conditions = Richeng1.Text + "|" + Richeng2.Text;
            }
            else if (title == "社交app个性签名")
            {
                if (string.IsNullOrEmpty(Shejiao1.Text.Trim()))
                {
                    Growl.Info("请输入社交平台");
                    return;
                }

                if (string.IsNullOrEmpty(Shejiao2.Text.Trim()))
                {
                    Growl.Info("请输入个签");
                    return;
                }

                // Sent as signature (Shejiao2) then platform (Shejiao1); saved as
                // Shejiao1|Shejiao2.
                array.Add(Shejiao2.Text);
                array.Add(Shejiao1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "96");

                writingModel.conditions = Shejiao1.Text + "|" + Shejiao2.Text;
            }
            else if (title == "大厨私房菜")
            {
                if (string.IsNullOrEmpty(Caixi1.Text.Trim()))
                {
                    Growl.Info("请输入受众人群");
                    return;
                }

                if (string.IsNullOrEmpty(Caixi2.Text.Trim()))
                {
                    Growl.Info("请输入内容");
                    return;
                }

                // Sent as cuisine, content (Caixi2), audience (Caixi1); saved as
                // cuisine|Caixi1|Caixi2.
                array.Add(cuisines);
                array.Add(Caixi2.Text);
                array.Add(Caixi1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "75");

                writingModel.conditions = cuisines + "|" + Caixi1.Text + "|" + Caixi2.Text;
            }
            else if (title == "梦境分析")
            {
                if (string.IsNullOrEmpty(Mengjing1.Text.Trim()))
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                // Only Mengjing1 is required. It goes into the top-level "content", while
                // Mengjing2, even when empty, is the single condition.
                array.Add(Mengjing2.Text);
                jObject.Add("conditions", array);
                jObject.Add("content", Mengjing1.Text);
                jObject.Add("promptId", "64");

                // With Mengjing2 empty the saved string ends in '|', for example "飞|", which
                // splits into ["飞", ""], so a restore still finds two pieces.
                writingModel.conditions = Mengjing1.Text + "|" + Mengjing2.Text;
            }
            else if (title == "文章续写")
            {
                if (string.IsNullOrEmpty(Xuxie1.Text.Trim()))
                {
                    Growl.Info("请输入文章内容");
                    return;
                }

                // Same shape as 梦境分析: the required Xuxie1 goes into "content", and the optional
                // Xuxie2 is the only condition.
                array.Add(Xuxie2.Text);
                jObject.Add("conditions", array);
                jObject.Add("content", Xuxie1.Text);
                jObject.Add("promptId", "29");

                writingModel.conditions = Xuxie1.Text + "|" + Xuxie2.Text;
            }
            else if (title == "新媒体全文写作")
            {
                if ("" == Xinmeiti.Text.Trim())
                {
                    Growl.Info("请输入文本");
                    return;
                }

                // This template uses named keys under "conditionsMap" instead of a positional
                // array. "num" is the raw word-count box text and can be empty. The tone and
                // language come from zdyStyle and zdyLanguage.
                conditionsMap.Add("content", xmtContent);
                conditionsMap.Add("tone", zdyStyle);
                conditionsMap.Add("language", zdyLanguage);
                conditionsMap.Add("keywords", Xinmeiti.Text);
                conditionsMap.Add("num", count.Text);

                jObject.Add("conditionsMap", conditionsMap);
                jObject.Add("promptId", "11302");

                // Saved in the same order as the map entries, so a restore reads content type,
                // tone, language, keywords and count from arr[0] to arr[4].
                writingModel.conditions = xmtContent + "|" + zdyStyle + "|" + zdyLanguage + "|" + Xinmeiti.Text + "|" + count.Text;
            }
            else if (title == "新媒体文章标题")
            {
                if (string.IsNullOrEmpty(Xinmeiti1.Text.Trim()))
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                array.Add(Xinmeiti1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "79");

                writingModel.conditions = Xinmeiti1.Text;
            }
            else if (title == "短视频带货文案")
            {

                if ("" == Duanshipin.Text.Trim())
                {
                    Growl.Info("请输入文本");
                    return;
                }
                array.Add(Duanshipin.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "95");

                writingModel.conditions = Duanshipin.Text;
            }
            else if (title == "文章SEO优化")
            {
                if ("" == Seo1.Text.Trim())
                {
                    Growl.Info("请输入标题");
                    return;
                }

                if ("" == Seo2.Text.Trim())
                {
                    Growl.Info("请输入名称");
                    return;
                }
                if ("" == Seo3.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }
                if ("" == Seo4.Text.Trim())
                {
                    Growl.Info("请输入描述");
                    return;
                }

                // Sent and saved in the same order: tone, then Seo1 to Seo4.
                array.Add(zdyStyle);
                array.Add(Seo1.Text);
                array.Add(Seo2.Text);
                array.Add(Seo3.Text);
                array.Add(Seo4.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "46");

                writingModel.conditions = zdyStyle + "|" + Seo1.Text + "|" + Seo2.Text + "|" + Seo3.Text + "|" + Seo4.Text;
            }
            else if (title == "文章章节内容")
            {
                if (string.IsNullOrEmpty(Zhangjie1.Text.Trim()))
                {
                    Growl.Info("请输入关键词");
                    return;
                }
                if (string.IsNullOrEmpty(Zhangjie2.Text.Trim()))
                {
                    Growl.Info("请输入主题句");
                    return;
                }

                // Sent as topic sentence (Zhangjie2) before keywords (Zhangjie1), and saved the
                // other way round.
                array.Add(Zhangjie2.Text);
                array.Add(Zhangjie1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "44");

                writingModel.conditions = Zhangjie1.Text + "|" + Zhangjie2.Text;
            }
            else if (title == "短视频带货标题")
            {
                if ("" == Daihuo1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }
                if ("" == Daihuo2.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                array.Add(Daihuo1.Text);
                array.Add(Daihuo2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "63");

                writingModel.conditions = Daihuo1.Text + "|" + Daihuo2.Text;
            }
            else if (title == "视频灵感")
            {
                if ("" == Shipin1.Text.Trim())
                {
                    Growl.Info("请输入话题");
                    return;
                }

                if ("" == Shipin2.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Shipin1.Text);
                array.Add(Shipin2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "59");

                writingModel.conditions = zdyStyle + "|" + Shipin1.Text + "|" + Shipin2.Text;
            }
            else if (title == "视频吸睛开头")
            {
                if ("" == Xijing.Text.Trim())
                {
                    Growl.Info("请输入标题");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Xijing.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "58");

                writingModel.conditions = zdyStyle + "|" + Xijing.Text;
            }
            else if (title == "视频标题")
            {
                if ("" == Shipinb1.Text.Trim())
                {
                    Growl.Info("请输入话题");
                    return;
                }

                if ("" == Shipinb2.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                // Sent as tone, keywords (Shipinb2), topic (Shipinb1); saved as
                // tone|Shipinb1|Shipinb2.
                array.Add(zdyStyle);
                array.Add(Shipinb2.Text);
                array.Add(Shipinb1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "66");

                writingModel.conditions = zdyStyle + "|" + Shipinb1.Text + "|" + Shipinb2.Text;
            }
            else if (title == "短视频脚本大纲")
            {
                if ("" == Shipinj1.Text.Trim())
                {
                    Growl.Info("请输入主题");
                    return;
                }

                if ("" == Shipinj2.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                array.Add(Shipinj1.Text);
                array.Add(Shipinj2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "62");

                writingModel.conditions = Shipinj1.Text + "|" + Shipinj2.Text;
            }
            else if (title == "视频介绍")
            {
                if ("" == Shipind1.Text.Trim())
                {
                    Growl.Info("请输入视频标题");
                    return;
                }

                if ("" == Shipind2.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                // Sent as tone, keywords (Shipind2), title (Shipind1); saved with Shipind1 first.
                array.Add(zdyStyle);
                array.Add(Shipind2.Text);
                array.Add(Shipind1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "60");

                writingModel.conditions = zdyStyle + "|" + Shipind1.Text + "|" + Shipind2.Text;

            }
            else if (title == "短视频分镜灵感")
            {
                if ("" == Shipinf1.Text.Trim())
                {
                    Growl.Info("请输入视频标题");
                    return;
                }

                array.Add(Shipinf1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "65");

                writingModel.conditions = Shipinf1.Text;
            }
            else if (title == "文章主题及大纲")
            {
                if ("" == Wenzhang.Text.Trim())
                {
                    Growl.Info("请输入推文关键词");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Wenzhang.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "45");

                writingModel.conditions = zdyStyle + "|" + Wenzhang.Text;

            }
            else if (title == "论文大纲")
            {
                if ("" == Lunwen1.Text.Trim())
                {
                    Growl.Info("请输入论文题目");
                    return;
                }
                if ("" == Lunwen2.Text.Trim())
                {
                    Growl.Info("请输入论文关键词");
                    return;
                }

                array.Add(Lunwen1.Text);
                array.Add(Lunwen2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "83");

                writingModel.conditions = Lunwen1.Text + "|" + Lunwen2.Text;
            }
            else if (title == "论文摘要")
            {
                if ("" == Lunwen3.Text.Trim())
                {
                    Growl.Info("请输入论文题目");
                    return;
                }
                if ("" == Lunwen4.Text.Trim())
                {
                    Growl.Info("请输入论文关键词");
                    return;
                }

                array.Add(Lunwen3.Text);
                array.Add(Lunwen4.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "81");

                writingModel.conditions = Lunwen3.Text + "|" + Lunwen4.Text;
            }
            else if (title == "论文标题")
            {
                if ("" == Lunwen5.Text.Trim())
                {
                    Growl.Info("请输入论文关键词");
                    return;
                }

                array.Add(Lunwen5.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "82");

                writingModel.conditions = Lunwen5.Text;
            }
            else if (title == "雅思大作文")
            {
                if ("" == Yasi.Text.Trim())
                {
                    Growl.Info("请输入作文主题");
                    return;
                }

                array.Add(Yasi.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "73");

                writingModel.conditions = Yasi.Text;
            }
            else if (title == "学生会活动策划")
            {
                if ("" == Xuesheng1.Text.Trim())
                {
                    Growl.Info("请输入活动主题");
                    return;
                }

                if ("" == Xuesheng2.Text.Trim())
                {
                    Growl.Info("请输入活动地点");
                    return;
                }

                if ("" == Xuesheng3.Text.Trim())
                {
                    Growl.Info("请输入活动时间");
                    return;
                }

                if ("" == Xuesheng4.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                // Sent as theme, keywords (Xuesheng4), place, time; saved in field order Xuesheng1
                // to Xuesheng4, which is what a restore expects.
                array.Add(Xuesheng1.Text);
                array.Add(Xuesheng4.Text);
                array.Add(Xuesheng2.Text);
                array.Add(Xuesheng3.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "100");

                writingModel.conditions = Xuesheng1.Text + "|" + Xuesheng2.Text + "|" + Xuesheng3.Text + "|" + Xuesheng4.Text;

            }
            else if (title == "产品特性描述")
            {

                if ("" == Chanping1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Chanping2.Text.Trim())
                {
                    Growl.Info("请输入产品特点");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Chanping1.Text);
                array.Add(Chanping2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "84");

                writingModel.conditions = zdyStyle + "|" + Chanping1.Text + "|" + Chanping2.Text;
            }
            else if (title == "产品简介")
            {

                if ("" == Cpdesc1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Cpdesc2.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Cpdesc1.Text);
                array.Add(Cpdesc2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "74");

                writingModel.conditions = zdyStyle + "|" + Cpdesc1.Text + "|" + Cpdesc2.Text;
            }
            else if (title == "产品卖点罗列")
            {
                if ("" == Chanpin1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Chanpin2.Text.Trim())
                {
                    Growl.Info("请输入产品信息");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Chanpin1.Text);
                array.Add(Chanpin2.Text);
                // Chanpin3 has no blank check, so an empty value is sent and saved as an empty
                // last piece, for example "有说服力|A|B|".
                array.Add(Chanpin3.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "86");

                writingModel.conditions = zdyStyle + "|" + Chanpin1.Text + "|" + Chanpin2.Text + "|" + Chanpin3.Text;
            }
            else if (title == "商品优质好评")
            {

                if ("" == Chanpin4.Text.Trim())
                {
                    Growl.Info("请输入商品名称");
                    return;
                }

                if ("" == Chanpin5.Text.Trim())
                {
                    Growl.Info("请输入商品特点");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Chanpin4.Text);
                array.Add(Chanpin5.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "85");

                writingModel.conditions = zdyStyle + "|" + Chanpin4.Text + "|" + Chanpin5.Text;
            }
            else if (title == "营销文案-引导下单")
            {

                if ("" == Yinxiao1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Yinxiao2.Text.Trim())
                {
                    Growl.Info("请输入目标人群");
                    return;
                }

                array.Add(Yinxiao1.Text);
                array.Add(Yinxiao2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "107");

                writingModel.conditions = Yinxiao1.Text + "|" + Yinxiao2.Text;
            }
            else if (title == "“离婚式”广告")
            {
                if ("" == Linhun1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Linhun2.Text.Trim())
                {
                    Growl.Info("请输入产品特色");
                    return;
                }


                array.Add(Linhun1.Text);
                array.Add(Linhun2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "41");

                writingModel.conditions = Linhun1.Text + "|" + Linhun2.Text;
            }
            else if (title == "Slogan广告语")
            {

                if ("" == Slogan.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }


                array.Add(Slogan.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "42");

                writingModel.conditions = Slogan.Text;
            }
            else if (title == "广告描述")
            {
                if ("" == Guang1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Guang2.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                // For 广告描述, 广告标语 and both facebook templates the request puts the description
                // field before the product name, while the saved string keeps the name first.
                array.Add(zdyStyle);
                array.Add(Guang2.Text);
                array.Add(Guang1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "40");

                writingModel.conditions = zdyStyle + "|" + Guang1.Text + "|" + Guang2.Text;
            }
            else if (title == "广告标语")
            {
                if ("" == Guang3.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Guang4.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Guang4.Text);
                array.Add(Guang3.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "43");

                writingModel.conditions = zdyStyle + "|" + Guang3.Text + "|" + Guang4.Text;
            }
            else if (title == "facebook广告标题")
            {

                if ("" == Guang5.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Guang6.Text.Trim())
                {
                    Growl.Info("请输入产品描述");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Guang6.Text);
                array.Add(Guang5.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "69");

                writingModel.conditions = zdyStyle + "|" + Guang5.Text + "|" + Guang6.Text;
            }
            else if (title == "facebook广告描述")
            {
                if ("" == Guang7.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Guang8.Text.Trim())
                {
                    Growl.Info("请输入产品描述");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Guang8.Text);
                array.Add(Guang7.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "68");

                writingModel.conditions = zdyStyle + "|" + Guang7.Text + "|" + Guang8.Text;
            }
            else if (title == "网站首页SEO优化")
            {
                if ("" == wangzhan1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == wangzhan2.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                if ("" == wangzhan3.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                // Sent as tone, introduction (wangzhan2), name (wangzhan1), keywords (wangzhan3);
                // saved in field order wangzhan1 to wangzhan3.
                array.Add(zdyStyle);
                array.Add(wangzhan2.Text);
                array.Add(wangzhan1.Text);
                array.Add(wangzhan3.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "103");

                writingModel.conditions = zdyStyle + "|" + wangzhan1.Text + "|" + wangzhan2.Text + "|" + wangzhan3.Text;
            }
            else if (title == "网页大标题")
            {
                if ("" == Wangye1.Text.Trim())
                {
                    Growl.Info("请输入产品名称");
                    return;
                }

                if ("" == Wangye2.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                if ("" == Wangye3.Text.Trim())
                {
                    Growl.Info("请输入客户人群");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Wangye1.Text);
                array.Add(Wangye2.Text);
                array.Add(Wangye3.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "104");

                writingModel.conditions = zdyStyle + "|" + Wangye1.Text + "|" + Wangye2.Text + "|" + Wangye3.Text;
            }
            else if (title == "公司背景")
            {
                if ("" == Gongsi1.Text.Trim())
                {
                    Growl.Info("请输入公司名称");
                    return;
                }

                if ("" == Gongsi2.Text.Trim())
                {
                    Growl.Info("请输入公司介绍");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Gongsi2.Text);
                array.Add(Gongsi1.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "50");

                writingModel.conditions = zdyStyle + "|" + Gongsi1.Text + "|" + Gongsi2.Text;

            }
            else if (title == "产品核心价值")
            {
                if ("" == Gongsi3.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Gongsi3.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "52");

                writingModel.conditions = zdyStyle + "|" + Gongsi3.Text;
            }
            else if (title == "产品核心要点")
            {
                if ("" == Gongsi4.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }
                if ("" == Gongsi5.Text.Trim())
                {
                    Growl.Info("请输入产品介绍");
                    return;
                }

                // Sent with Gongsi5 before Gongsi4; saved as tone|Gongsi4|Gongsi5.
                array.Add(zdyStyle);
                array.Add(Gongsi5.Text);
                array.Add(Gongsi4.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "51");

                writingModel.conditions = zdyStyle + "|" + Gongsi4.Text + "|" + Gongsi5.Text;
            }
            else if (title == "公司或产品起名")
            {
                if ("" == tbnaming1.Text.Trim())
                {
                    Growl.Info("请输入业务或产品介绍");
                    return;
                }

                if ("" == tbnaming2.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(tbnaming1.Text);
                array.Add(tbnaming2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "102");

                writingModel.conditions = zdyStyle + "|" + tbnaming1.Text + "|" + tbnaming2.Text;
            }
            else if (title == "人物塑造")
            {

                if ("" == Renwu1.Text.Trim())
                {
                    Growl.Info("请输入叙述人称");
                    return;
                }

                if ("" == Renwu2.Text.Trim())
                {
                    Growl.Info("请输入个人信息");
                    return;
                }

                array.Add(zdyStyle);
                array.Add(Renwu1.Text);
                array.Add(Renwu2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "49");

                writingModel.conditions = zdyStyle + "|" + Renwu1.Text + "|" + Renwu2.Text;
            }
            else if (title == "赛博朋克鬼故事")
            {
                if ("" == Saibo.Text.Trim())
                {
                    Growl.Info("请输入灵感");
                    return;
                }

                array.Add(Saibo.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "72");

                writingModel.conditions = Saibo.Text;
            }

            else if (title == "疯狂星期四")
            {
                if ("" == Fengkuang.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                array.Add(Fengkuang.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "55");

                writingModel.conditions = Fengkuang.Text;
            }
            else if (title == "对联")
            {
                if ("" == Duilian.Text.Trim())
                {
                    Growl.Info("请输入主题");
                    return;
                }

                array.Add(Duilian.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "54");

                writingModel.conditions = Duilian.Text;
            }
            else if (title == "散文")
            {
                if ("" == Sanwen1.Text.Trim())
                {
                    Growl.Info("请输入主题");
                    return;
                }
                if ("" == Sanwen2.Text.Trim())
                {
                    Growl.Info("请输入关键词");
                    return;
                }

                array.Add(Sanwen1.Text);
                array.Add(Sanwen2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "87");

                writingModel.conditions = Sanwen1.Text + "|" + Sanwen2.Text;

            }
            else if (title == "现代诗")
            {
                if ("" == Shi1.Text.Trim())
                {
                    Growl.Info("请输入诗文类型");
                    return;
                }
                if ("" == Shi2.Text.Trim())
                {
                    Growl.Info("请输入诗文关键词");
                    return;
                }

                // poesy comes from Poesy_click or initPoesy; Shi1 and Shi2 are sent and saved in
                // field order.
                array.Add(poesy);
                array.Add(Shi1.Text);
                array.Add(Shi2.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "77");

                writingModel.conditions = poesy + "|" + Shi1.Text + "|" + Shi2.Text;

            }
            else if (title == "废话文学生成器")
            {
                if ("" == Feihua.Text.Trim())
                {
                    Growl.Info("内容为空");
                    return;
                }
                array.Add(Feihua.Text);
                jObject.Add("conditions", array);
                jObject.Add("promptId", "80");

                writingModel.conditions = Feihua.Text;
            }

            // The overlay stays up until OnChunkReceived hides it when the first chunk arrives.
            _mainWindow._loading.Visibility = Visibility.Visible;
            _mainWindow._loading.TextBox.Text = "正在创作";


            // The buttons stay disabled until Timer_Tick handles the closing '|', so the output
            // cannot be copied, saved or exported, and no second request can start, while it is
            // still typing.
            ButtonEnabled(false);
            // Clears the previous output and buffer before the request. isResult stays false until
            // the first chunk starts the typing timer.
            outputText.Text = "";
            result = "";
            isResult = false;


            // Any return value is discarded. The page shows only what arrives through
            // OnChunkReceived.
            await NewRequestApi.magicChatStream(jObject);
        }

        /// <summary>
        /// Handles each streamed piece of text. It hides the loading overlay, opens the VIP page
        /// for a non-VIP user when the piece contains 次数已用, appends the piece to result and, on the
        /// first piece of a run only, starts the typing timer. A piece containing 次数已用 is still
        /// appended and typed out like any other.
        /// </summary>
        private void OnChunkReceived(string message)
        {
            // Hides the loading overlay that StartMake showed. This runs on every chunk, but only
            // the first one changes anything on screen.
            _mainWindow._loading.Visibility = Visibility.Collapsed;
            if (message.Contains("次数已用"))
            {
                if (UserInfo.GetSettingString("vipstatus") != "1")
                {
                    _mainWindow.ClickVip(null, null);
                }
            }

            // Chunks are joined in arrival order, and result may grow while the timer is partway
            // through it.
            result += message;

            // Later chunks of the same run only append, and the running timer picks them up on its
            // next ticks.
            if (!isResult)
            {
                StartAnimation();
                isResult = true;
            }
        }

        /// <summary>
        /// Creates a new timer on each call, ticking every 15 ms on the UI dispatcher, so
        /// Timer_Tick can set outputText directly. At one character per tick, 1,000 characters take
        /// at least about 15 seconds to appear, however fast the stream arrives.
        /// </summary>
        private void StartAnimation()
        {
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(15); // 设置时间间隔
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Ticks that come before any text has arrived do nothing.
            if (result.Length == 0)
                return;
            // result can keep growing from OnChunkReceived while the timer runs, so each tick
            // reveals one more character of whatever has arrived so far. Example: with result
            // "你好|", the ticks show "你", then "你好", then "你好|". The next tick strips the marker
            // and leaves "你好".
            if (currentIndex < result.Length)
            {
                outputText.Text = result.Substring(0, currentIndex + 1);
                // Keeps the newest typed character in view.
                outputText.ScrollToEnd();
                currentIndex++;
            }
            else
            {
                // Once every arrived character is shown, the timer keeps ticking and waiting for
                // more text unless the text so far ends in '|', the end marker of a finished
                // stream.
                if (result[result.Length - 1] == '|')
                {
                    // Replace removes every '|', not only the final marker, so a '|' inside the
                    // generated text also disappears from the final output; result itself keeps
                    // them.
                    outputText.Text = result.Replace("|", "");
                    // Ends the run: the timer stops, isResult and currentIndex return to their
                    // idle values so the next run's first chunk starts a fresh animation from
                    // character 0, and the buttons come back.
                    timer.Stop();
                    isResult = false;
                    currentIndex = 0;
                    ButtonEnabled(true);
                }

            }
        }

        /// <summary>
        /// True only for one or more ASCII digits, so an empty string, a sign, spaces or full-width
        /// digits all fail.
        /// </summary>
        private bool IsNumericInput(string text)
        {
            return Regex.IsMatch(text, @"^[0-9]+$");
        }

        private bool IsExceedsMaxValue(string text)
        {
            // True only when the text parses as an int greater than 3000. "3000" gives false and
            // "3001" gives true. Digits beyond int range do not parse and give false.
            int maxValue = 3000;
            if (int.TryParse(text, out int value))
            {
                return value > maxValue;
            }
            return false;
        }

        /// <summary>
        /// Switches the copy, save, export and create buttons together. StartMake turns them off,
        /// and the end of typing or a page load turns them back on.
        /// </summary>
        private void ButtonEnabled(bool isEnabled)
        {
            CopyButton.IsEnabled = isEnabled;
            SaveButton.IsEnabled = isEnabled;
            ExportButton.IsEnabled = isEnabled;
            CreateButton.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Copies the shown text as it is, untrimmed, and only when the box is not empty.
        /// </summary>
        private void ClickOutput(object sender, RoutedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                Clipboard.SetDataObject(outputText.Text);
                Growl.Info("内容已经复制");
            }
        }

        /// <summary>
        /// Saves into the page's own writingModel, whose conditions StartMake filled. A saved
        /// record therefore carries the inputs that ChooseOneOfMenuList restores. question holds
        /// the template title, and createTime is local time as "yyyy-MM-dd HH:mm:ss". When
        /// isSaveModel reports the model as already stored, nothing is inserted.
        /// </summary>
        private void ClickSave(object sender, RoutedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                // The trimmed output replaces writingModel.text, so the saved text can differ from
                // the box by leading or trailing whitespace.
                string resultString = outputText.Text.Trim();
                writingModel.text = resultString;
                writingModel.question = title;
                // type is written as 0 for every save from this page.
                writingModel.type = 0;
                writingModel.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (!SqliteHelperUtil.Instance.isSaveModel(writingModel))
                {
                    SqliteHelperUtil.Instance.insertModel(writingModel);
                    Growl.Info("已保存");
                }
                else
                {
                    Growl.Warning("重复保存");
                }
            }

        }


        /// <summary>
        /// Offers the trimmed output as a .txt file named after its first five characters; text of
        /// five characters or fewer is used whole. Example: "春天来了，万物复苏" gives the suggested name
        /// "春天来了，.txt".
        /// </summary>
        private void ClickExport(object sender, RoutedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                string resultString = outputText.Text.Trim();
                string headString = "";
                // The length is counted in UTF-16 chars, so a character outside the Basic
                // Multilingual Plane counts as two.
                if (resultString.Length > 5)
                {
                    headString = resultString.Substring(0, 5);
                }
                else
                {
                    headString = resultString;
                }
                string filename = headString + ".txt";

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = filename;
                saveFileDialog.DefaultExt = ".txt";
                // The filter shows all files, and DefaultExt adds .txt only when the chosen name
                // has no extension.
                saveFileDialog.Filter = "所有文件|*.*";
                if (saveFileDialog.ShowDialog() == true)
                {
                    // 将文本内容保存到文件
                    System.IO.File.WriteAllText(saveFileDialog.FileName, resultString);

                    Growl.Info("导出成功");


                }
            }
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Returns to a menu chosen by APP.MenuMark: "2" calls ShowMenu, "8" calls checkedMenu9,
        /// and any other value calls checkedMenu1. It is refused while isResult is true, that is,
        /// while a stream is being typed out.
        /// </summary>
        private void Back(object sender, MouseButtonEventArgs e)
        {
            if (!isResult)
            {
                if (APP.MenuMark == "2")
                {
                    _mainWindow.ShowMenu(null, null);
                }
                else if (APP.MenuMark == "8")
                {
                    _mainWindow.checkedMenu9(null, null);
                }
                else
                {
                    _mainWindow.checkedMenu1(null, null);
                }
            }
            else
            {
                Growl.Warning("创作进行中，请稍后再试");
            }
        }
        /// <summary>
        /// Each Sample handler copies the text of its matching Sample_N_text element into the 智能写作
        /// input Zidingyi, replacing what was there.
        /// </summary>
        private void Sample_1(object sender, MouseButtonEventArgs e)
        {
            Zidingyi.Text = Sample_1_text.Text;
        }

        private void Sample_2(object sender, MouseButtonEventArgs e)
        {
            Zidingyi.Text = Sample_2_text.Text;
        }
        private void Sample_3(object sender, MouseButtonEventArgs e)
        {
            Zidingyi.Text = Sample_3_text.Text;
        }
        private void Sample_4(object sender, MouseButtonEventArgs e)
        {
            Zidingyi.Text = Sample_4_text.Text;
        }

        private void Sample_5(object sender, MouseButtonEventArgs e)
        {
            Zidingyi.Text = Sample_5_text.Text;
        }

        private void Sample_6(object sender, MouseButtonEventArgs e)
        {
            Zidingyi.Text = Sample_6_text.Text;
        }

        /// <summary>
        /// Same matching rule as initToneTypes, applied to LanguageTypes. The matched value also
        /// becomes zdyLanguage, as a click through Lau_click would.
        /// </summary>
        private void initLanguageTypes(string value)
        {

            for (var i = 0; i < viewModel.LanguageTypes.Count; i++)
            {
                RadioButtonModel model = viewModel.LanguageTypes[i];
                // string.Equals here is an ordinal, case-sensitive comparison, so a restored piece
                // must match the option text exactly, including spaces.
                if (model.type.Equals(value))
                {
                    // If the value matches nothing, zdyLanguage keeps its earlier value while no
                    // item shows as checked.
                    model.isChecked = true;
                    zdyLanguage = value;
                }
                else
                {
                    model.isChecked = false;
                }
            }
        }
        /// <summary>
        /// Marks exactly the item whose type equals value and unchecks the rest. A value that
        /// matches no item leaves none checked. ToneTypes backs the tone group of every panel, so
        /// this changes the checked tone in all of them. The matched value also becomes zdyStyle,
        /// so a restored record sends the tone it shows.
        /// </summary>
        private void initToneTypes(string value)
        {

            for (var i = 0; i < viewModel.ToneTypes.Count; i++)
            {
                RadioButtonModel model = viewModel.ToneTypes[i];
                // Every item is visited, so a type that appears twice in the list leaves both
                // items checked.
                if (model.type.Equals(value))
                {
                    model.isChecked = true;
                    // On no match, zdyStyle keeps whatever value it had before, the default set by
                    // ChooseOneOfMenuList or a later click.
                    zdyStyle = value;
                }
                else
                {
                    model.isChecked = false;
                }
            }
        }

        /// <summary>
        /// Same matching rule for the report-type list. The matched value also becomes jihua.
        /// </summary>
        private void initJiHuaTypes(string value)
        {

            for (var i = 0; i < viewModel.JihuaTypes.Count; i++)
            {
                RadioButtonModel model = viewModel.JihuaTypes[i];
                // Report types come from the piece that ChooseOneOfMenuList reads first for
                // 日报/周报/月报.
                if (model.type.Equals(value))
                {
                    model.isChecked = true;
                    jihua = value;
                }
                else
                {
                    model.isChecked = false;
                }
            }
        }
        /// <summary>
        /// Same matching rule for the cuisine list. The matched value also becomes cuisines.
        /// </summary>
        private void initCuisines(string value)
        {

            for (var i = 0; i < viewModel.Cuisines.Count; i++)
            {
                RadioButtonModel model = viewModel.Cuisines[i];
                if (model.type.Equals(value))
                {
                    model.isChecked = true;
                    cuisines = value;
                }
                else
                {
                    model.isChecked = false;
                }
            }
        }

        /// <summary>
        /// Same matching rule for the content-type list. The matched value also becomes xmtContent.
        /// </summary>
        private void initWriterContentTypes(string value)
        {

            for (var i = 0; i < viewModel.WriterContentTypes.Count; i++)
            {
                RadioButtonModel model = viewModel.WriterContentTypes[i];
                // Content types come from piece 0 of a 新媒体全文写作 record, the xmtContent value that
                // StartMake saved first.
                if (model.type.Equals(value))
                {
                    model.isChecked = true;
                    xmtContent = value;
                }
                else
                {
                    model.isChecked = false;
                }
            }
        }

        /// <summary>
        /// Same matching rule for the poem-form list. The matched value also becomes poesy.
        /// </summary>
        private void initPoesy(string value)
        {

            for (var i = 0; i < viewModel.Poesy.Count; i++)
            {
                RadioButtonModel model = viewModel.Poesy[i];
                if (model.type.Equals(value))
                {
                    model.isChecked = true;
                    poesy = value;
                }
                else
                {
                    model.isChecked = false;
                }
            }
        }
    }
}
