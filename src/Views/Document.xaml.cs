/*
 * A page that writes an official document from a template. StartMake sends the typed conditions to
 * the streaming chat request, and the chunks arrive through the static
 * NewRequest.MagicChatStreamChunkReceived event. OnChunkReceived buffers them in result, and a 15
 * ms timer types them out one character per tick until the buffer ends with '|'. ChooseMenuList
 * must run before creating, because StartMake and ClickSave write into writingModel. The output
 * can be copied, saved as type 2 through SqliteHelperUtil, or exported as text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.Utils;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Growl = HandyControl.Controls.Growl;

namespace zenmevik.Views
{
    /// <summary>
    /// Document.xaml 的交互逻辑
    /// </summary>
    public partial class Document : UserControl
    {
        /// <summary>
        /// Set by the caller before ChooseMenuList to reopen a saved work; left null for a new one.
        /// </summary>
        public WritingModel writingModel;

        private DocumentsModel documentsModel;

        /// <summary>
        /// The first open MainWindow, looked up once when the control is built. The login,
        /// membership, loading and back calls all go through it.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;

        //从作品列表打开时为true，返回作品列表
        private bool fromWorks = false;

        //是否正在输出结果
        private bool isResult = false;
        /// <summary>
        /// All streamed text received so far, which may still end in the '|' end mark. currentIndex
        /// counts how many of its characters are already shown.
        /// </summary>
        private string result = "";
        private int currentIndex = 0;
        private DispatcherTimer timer = null;

        public Document(DocumentsModel model)
        {
            InitializeComponent();
            documentsModel = model;
            this.DataContext = model;
            //只在页面显示时接收流式输出
            this.Loaded += Document_Loaded;
            // The event is static, so removing the handler on Unloaded stops a hidden page from
            // taking chunks of another page's request.
            this.Unloaded += (s, e) => NewRequest.MagicChatStreamChunkReceived -= OnChunkReceived;
        }

        private void Document_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing here rather than in the constructor pairs with the Unloaded removal, so
            // a page that is reloaded holds one subscription.
            NewRequest.MagicChatStreamChunkReceived += OnChunkReceived;
            // A typing run left unfinished when the page was unloaded is stopped and reset here,
            // and the buttons are enabled again.
            timer?.Stop();
            result = "";
            isResult = false;
            currentIndex = 0;
            ButtonEnabled(true);
        }

        /// <summary>
        /// 打开公文模板，已保存的作品恢复输入和输出
        /// </summary>
        public void ChooseMenuList()
        {
            if (writingModel == null)
            {
                writingModel = new WritingModel();
                writingModel.promptId = documentsModel.promptId;
            }
            else
            {
                fromWorks = true;
                outputText.Text = writingModel.text;
                inputText.Text = writingModel.conditions;
            }
        }

        /// <summary>
        /// 开始创作，先判断登录，再判断会员或试用次数
        /// </summary>
        private void ClickInput(object sender, RoutedEventArgs e)
        {
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }
            // Setting keys ignore letter case, so "vipstatus" reads the "vipStatus" stored at
            // login. A non-member needs Coins above 0.
            if (UserInfo.GetSettingString("vipstatus") != "1" && Convert.ToInt32(APP.Coins) <= 0)
            {
                Growl.Warning("试用机会已用完，请开通会员使用");
                _mainWindow.ClickVip(null, null);
                return;
            }
            StartMake();
        }

        private async void StartMake()
        {
            if ("" == inputText.Text.Trim())
            {
                Growl.Info("请输入文本");
                return;
            }
            JObject jObject = new JObject();
            JArray array = new JArray();
            // The whole input goes as a one-element conditions array.
            array.Add(inputText.Text);
            jObject.Add("conditions", array);
            jObject.Add("promptId", documentsModel.promptId);
            // The input is stored now, so a later save records the conditions that produced the
            // output.
            writingModel.conditions = inputText.Text;

            // The first chunk hides this overlay in OnChunkReceived.
            _mainWindow._loading.Visibility = Visibility.Visible;
            _mainWindow._loading.TextBox.Text = "正在创作";
            ButtonEnabled(false);
            outputText.Text = "";
            result = "";
            isResult = false;
            // Nothing is shown from this await; the text arrives through OnChunkReceived.
            await NewRequestApi.magicChatStream(jObject);
        }

        private void OnChunkReceived(string message)
        {
            _mainWindow._loading.Visibility = Visibility.Collapsed;
            // This text still goes into the output after the membership page opens.
            if (message.Contains("次数已用") && UserInfo.GetSettingString("vipstatus") != "1")
            {
                _mainWindow.ClickVip(null, null);
            }
            result += message;
            // Only the first chunk of a run starts a timer. Later chunks just lengthen result, and
            // the running timer picks them up.
            if (!isResult)
            {
                timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(15);
                timer.Tick += Timer_Tick;
                timer.Start();
                isResult = true;
            }
        }

        /// <summary>
        /// 逐字显示结果，以'|'结尾时结束
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (result.Length == 0)
                return;
            // One more character per tick. For result "ab|" the ticks show "a", "ab" and "ab|".
            // The fourth tick finds currentIndex 3 equal to the length and the last character '|',
            // so it shows "ab" and stops. Without a final '|', the timer keeps waiting for more
            // chunks.
            if (currentIndex < result.Length)
            {
                outputText.Text = result.Substring(0, currentIndex + 1);
                outputText.ScrollToEnd();
                currentIndex++;
            }
            else if (result[result.Length - 1] == '|')
            {
                // Replace removes every '|', including any inside the text.
                outputText.Text = result.Replace("|", "");
                timer.Stop();
                isResult = false;
                currentIndex = 0;
                // The buttons come back only here, so copy, save, export and create never act on
                // text that is half typed out.
                ButtonEnabled(true);
            }
        }

        private void ButtonEnabled(bool isEnabled)
        {
            CopyButton.IsEnabled = isEnabled;
            SaveButton.IsEnabled = isEnabled;
            ExportButton.IsEnabled = isEnabled;
            CreateButton.IsEnabled = isEnabled;
        }

        //复制结果
        private void ClickOutput(object sender, RoutedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                Clipboard.SetDataObject(outputText.Text);
                Growl.Info("内容已经复制");
            }
        }

        /// <summary>
        /// 保存作品，类型为2（公文）
        /// </summary>
        private void ClickSave(object sender, RoutedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                // The saved text is trimmed, and question takes the template title.
                writingModel.text = outputText.Text.Trim();
                writingModel.question = documentsModel.title;
                writingModel.type = 2;
                writingModel.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // createTime is not part of the duplicate check, so saving the same output again
                // only warns.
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
        /// 导出为txt，文件名取结果的前五个字
        /// </summary>
        private void ClickExport(object sender, RoutedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                string resultString = outputText.Text.Trim();
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // The first five characters of the trimmed result: "关于开展工作的通知" gives "关于开展工.txt".
                // A shorter result is used whole.
                saveFileDialog.FileName = (resultString.Length > 5 ? resultString.Substring(0, 5) : resultString) + ".txt";
                saveFileDialog.DefaultExt = ".txt";
                saveFileDialog.Filter = "所有文件|*.*";
                if (saveFileDialog.ShowDialog() == true)
                {
                    System.IO.File.WriteAllText(saveFileDialog.FileName, resultString);
                    Growl.Info("导出成功");
                }
            }
        }

        /// <summary>
        /// 返回来源列表，创作中不能返回
        /// </summary>
        private void Back(object sender, MouseButtonEventArgs e)
        {
            // isResult stays true until the '|' ends the run, so Back is refused during typing.
            if (isResult)
            {
                Growl.Warning("创作进行中，请稍后再试");
            }
            else if (fromWorks)
            {
                // fromWorks is set in ChooseMenuList when a saved work was opened.
                _mainWindow.checkedMenu9(null, null);
            }
            else
            {
                _mainWindow.checkedMenu3(null, null);
            }
        }
    }
}
