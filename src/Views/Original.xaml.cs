/*
 * Runs the pseudo-original rewrite page. The user enters text, picks a strength and a change type,
 * and one of two buttons sends the text for rewriting at one of two levels, after a login check
 * and then a membership-or-coins check. The reply arrives in chunks through a static event:
 * OnChunkReceived appends each chunk to a shared buffer, and a 15 ms DispatcherTimer types that
 * buffer into the output box one character at a time until a trailing '|' ends the run. isResult,
 * currentIndex and button enablement tie these steps together, and Back refuses to navigate while
 * a result is still being typed. Finished output can be copied, exported to a text file, or saved
 * to SQLite together with the inputs needed to restore the page later.
 */
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.Utils;
using zenmevik.ViewModels;
using HandyControl.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace zenmevik.Views
{
    /// <summary>
    /// Original.xaml 的交互逻辑
    /// </summary>
    public partial class Original : Page
    {

        /// <summary>
        /// Found once, when the page is constructed, by scanning the application's open windows;
        /// every login, membership and navigation call on this page goes through it, and it is null
        /// if no MainWindow is open at that moment.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;

        /// <summary>
        /// 创作结果的临时字样
        /// </summary>
        private string result = "";
        /// <summary>
        /// 降重值
        /// </summary>
        private string intensity = "2";
        /// <summary>
        /// 是否深度伪原创
        /// </summary>
        private bool isSenior;

        /// <summary>
        /// The work being shown or edited; ChooseOriginalModel replaces a null argument with a
        /// fresh WritingModel, and ClickSave fills this same object in place before inserting it.
        /// </summary>
        public WritingModel writingModel;


        /// <summary>
        /// ViewModel
        /// </summary>
        private OriginalSetViewModel viewModel;

        public Original()
        {
            InitializeComponent();
            viewModel = new OriginalSetViewModel();
            this.DataContext = viewModel;
            // Subscribes to a static event; every streamed chunk of a rewrite reply then reaches
            // OnChunkReceived.
            NewRequest.PseudoChunkReceived += OnChunkReceived;
            this.Loaded += Original_Loaded;
            this.Unloaded += Original_Unloaded;
        }

        private void Original_Loaded(object sender, RoutedEventArgs e)
        {
            // A generation interrupted by leaving the page can leave the buttons disabled, so they
            // are enabled again each time the page is shown.
            ButtonEnabled(true);
        }

        private void Original_Unloaded(object sender, RoutedEventArgs e)
        {
            // Leaving the page stops the typing animation and resets its position, so the next
            // reply starts typing from its first character; the text in result stays until
            // SeniorWyc clears it for the next request.
            if (timer != null)
            {
                timer.Stop();
            }
            isResult = false;
            currentIndex = 0;
            ButtonEnabled(true);
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        /// <param name="model"></param>
        public void ChooseOriginalModel(WritingModel model)
        {
            // A null model means a new work. Otherwise a saved work is restored from conditions,
            // stored as "input|strength|type" by ClickSave. For example, "abc|3|1" restores input
            // "abc", slider 3 and type id 1. The last two pieces are strength and type, so a '|'
            // inside the input stays in the input.
            writingModel = model;
            if (writingModel == null)  //新建
            {
                writingModel = new WritingModel();
                // A new work has nowhere to go back to; Hidden keeps the button's layout space,
                // unlike Collapsed.
                BackButton.Visibility = Visibility.Hidden;
                BackTitle.Text = "伪原创";
            }
            else
            {
                BackButton.Visibility = Visibility.Visible;
                BackTitle.Text = "伪原创";
                outputText.Text = writingModel.text;
                if (writingModel.conditions.Length > 0)
                {
                    string[] option = writingModel.conditions.Split('|');
                    inputText.Text = string.Join("|", option.Take(option.Length - 2));
                    // Convert.ToInt32 throws if the strength piece is not integer text.
                    StrengthSlider.Value = Convert.ToInt32(option[option.Length - 2]);
                    initTypeList(option[option.Length - 1]);
                }
            }
        }


        /// <summary>
        /// Checks each type whose Id equals value and unchecks the rest; e.g. value "1" over ids 0,
        /// 1, 2 leaves only id 1 checked and sets APP.ChangeType to "1". If no id matches, every
        /// item ends up unchecked and APP.ChangeType keeps its previous value; int.Parse throws on
        /// non-numeric text.
        /// </summary>
        private void initTypeList(string value)
        {
            for (int i = 0; i < viewModel.TypeList.Count; i++)
            {
                TypeModel item = viewModel.TypeList[i];
                if (item.Id == int.Parse(value))
                {
                    item.isChecked = true;
                    APP.ChangeType = value;
                }
                else
                {
                    item.isChecked = false;
                }
            }
        }

        /// <summary>
        /// Shows the input length against 5000, e.g. "abc" gives "3/5000"; this handler only
        /// updates the counter.
        /// </summary>
        private void InputTextChanged(object sender, TextChangedEventArgs e)
        {
            if ("" == inputText.Text)
            {
                textMaxLength.Text = "0/5000";
            }
            else
            {
                textMaxLength.Text = inputText.Text.Length.ToString() + "/5000";
            }
        }

        private void OutputTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// 文本伪原创按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickInput(object sender, RoutedEventArgs e)
        {
            outputText.Text = "";
            // CRLF pairs, lone LF and lone CR each become a comma. For example, "a\r\nb\nc" is
            // sent as "a,b,c". The empty check below still uses the unflattened input.
            string content = inputText.Text.Replace("\r\n", ",").Replace("\n", ",").Replace("\r", ",");

            // Checks run in order: empty or whitespace-only input, then login, then membership. A
            // member (vipstatus "1") goes straight through; anyone else needs a positive coin
            // count, or gets a warning and the membership page. Type "0" selects the L2 request in
            // SeniorWyc.
            if ("" == inputText.Text.Trim() )
            {
                Growl.Info("请输入文本");
            }
            else
            {
                if (UserInfo.GetSettingString("userid").Trim().Length == 0)
                {
                    _mainWindow.ClickLogin(null, null);
                }
                else
                    if (UserInfo.GetSettingString("vipstatus") == "1")
                {
                    SeniorWyc(content, "0");
                }
                else
                {
                    if (Convert.ToInt32(APP.Coins) > 0)
                    {
                        SeniorWyc(content, "0");
                    }
                    else
                    {
                        Growl.Warning("试用机会已用完，请开通会员使用");
                        _mainWindow.ClickVip(null, null);
                    }
                }
            }

        }

        /// <summary>
        /// 文本深度伪原创按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickInput2(object sender, RoutedEventArgs e)
        {
            // Same flow as ClickInput, except that it passes type "1", which selects the L3
            // request.
            outputText.Text = "";
            string content = inputText.Text.Replace("\r\n", ",").Replace("\n", ",").Replace("\r", ",");
            if ("" == inputText.Text.Trim())
            {
                Growl.Info("请输入文本");
            }
            else
            {
                if (UserInfo.GetSettingString("userid").Trim().Length == 0)
                {
                    _mainWindow.ClickLogin(null, null);
                }
                else
                    if (UserInfo.GetSettingString("vipstatus") == "1")
                {
                    SeniorWyc(content, "1");
                }
                else
                {
                    if (Convert.ToInt32(APP.Coins) > 0)
                    {
                        SeniorWyc(content, "1");
                    }
                    else
                    {
                        Growl.Warning("试用机会已用完，请开通会员使用");
                        _mainWindow.ClickVip(null, null);
                    }
                }
            }

        }

       
        /// <summary>
        /// 深度伪原创
        /// </summary>
        /// <param name="text">测试的内容</param>
        /// <param name="type">标记：0-高级 1-豪华</param>
        private async void SeniorWyc(string text, string type)
        {
            // The overlay shown here is hidden by the first chunk in OnChunkReceived; the buttons
            // disabled here come back only when Timer_Tick reaches the closing '|' or the page
            // unloads.
            _mainWindow._loading.Visibility = Visibility.Visible;
            _mainWindow._loading.TextBox.Text = "正在转换";
            ButtonEnabled(false);
            JObject json = new JObject();
            json.Add("content", text);
            json.Add("intensity", StrengthSlider.Value.ToString());
            // The type id is sent one higher than it is stored, e.g. APP.ChangeType "0" goes out
            // as changeType 1; int.Parse throws if it is not numeric.
            json.Add("changeType", int.Parse(APP.ChangeType) + 1);
            // The conditions key is added only when some writing conditions are set.
            if (APP.OriSetArray.Count > 0)
            {
                json.Add("conditions", APP.OriSetArray);
            }

            //合并
            outputText.Text = "";
            // Clearing result and isResult before the request means the first chunk of this reply
            // starts a fresh animation on an empty buffer.
            result = "";
            isResult = false;
            if (type == "0")
            {
                await NewRequestApi.pseudoBd(json);
                // The level label and isSenior are set once the request call returns; the reply
                // text itself reaches the page through OnChunkReceived, not through this call.
                Jibie.Text = "L2智能";
                // isSenior decides which question label ClickSave stores with the work.
                isSenior = false;
            }
            else
            {
                await NewRequestApi.pseudoMaxBd(json);
                Jibie.Text = "L3智能";
                isSenior = true;
            }
        }

        /// <summary>
        /// New请求返回
        /// </summary>
        /// <param name="message"></param>
        private void OnChunkReceived(string message)
        {
            this._mainWindow._loading.Visibility = Visibility.Hidden;
            // A chunk containing this marker text opens the membership page for non-members, but
            // the chunk is still appended and shown.
            if (message.Contains("次数已用") && UserInfo.GetSettingString("vipstatus") != "1")
            {
                _mainWindow.ClickVip(null, null);
            }
            result += message;

            // Only the first chunk of a reply starts the timer; later chunks just lengthen result,
            // which the running timer keeps reading.
            if (!isResult)
            {
                StartAnimation();
                isResult = true;
            }
        }
        /// <summary>
        /// 控制伪原创结果打印
        /// </summary>
        private bool isResult = false;
        /// <summary>
        /// 当前字体截取位置
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// 接口轮询
        /// </summary>
        DispatcherTimer timer;
        /// <summary>
        /// Each call creates a new timer and keeps it in the timer field, which both
        /// Original_Unloaded and Timer_Tick stop.
        /// </summary>
        private void StartAnimation()
        {
            timer = new DispatcherTimer();
            //TimeSpan代表每隔15毫秒回调一次tick，此timer为定时器控件 
            timer.Interval = TimeSpan.FromMilliseconds(15);
            //DinpatcherTimer的绑定方法中Timer支持的形式为（Object sender, EventArgs e），无返回值类型，签名的参数为：sender和e, 
            timer.Tick += Timer_Tick;
            //开始定时任务 
            timer.Start();
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Nothing is shown until the first chunk has arrived.
            if (result.Length == 0)
            {
                return;
            }

            // Each tick reveals one more character, so a 200-character reply takes about 3 seconds
            // at 15 ms per tick.
            if (currentIndex < result.Length)
            {
                outputText.Text = result.Substring(0, currentIndex + 1);
                // 让输入框内容滚动到底部
                outputText.ScrollToEnd();
                currentIndex++;
            }
            else
            {
                // Once every character is shown, the run ends only if the last character is the
                // '|' end marker, and then every '|' is removed from the display, e.g. "ab|" shows
                // as "ab". Otherwise the timer keeps ticking and waits for more chunks.
                if (result[result.Length - 1] == '|')
                {
                    outputText.Text = result.Replace("|", "");
                    timer.Stop(); // 停止定时器
                    isResult = false;
                    currentIndex = 0;
                    // Re-enables the buttons that SeniorWyc disabled.
                    ButtonEnabled(true);
                }


            }
        }

        /// <summary>
        /// 复制按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickOutput(object sender, RoutedEventArgs e)
        {
            var value = outputText.Text;
            // Empty output copies nothing and shows no message.
            if (value.Length > 0)
            {
                Clipboard.SetDataObject(value);
                Growl.Info("转换结果已经复制");
            }
        }
        /// <summary>
        /// 保存按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickSave(object sender, RoutedEventArgs e)
        {
            var text = outputText.Text;
            if (text.Length > 0)
            {
                string title = text.Trim();
                if (title.Length > 10)
                {
                    title.Substring(0, 10);
                }
                // The stored text is the whole trimmed output.
                writingModel.text = title;
                if (isSenior)
                {
                    writingModel.question = "高级伪原创";
                }
                else
                {
                    writingModel.question = "伪原创";
                }

                // Stored as input|strength|type; ChooseOriginalModel later splits this from the
                // end to restore the page.
                writingModel.conditions = inputText.Text + "|" + StrengthSlider.Value.ToString() + "|" + APP.ChangeType;
                writingModel.type = 1;
                writingModel.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // When isSaveModel reports the work as already saved, only a warning is shown and
                // nothing is inserted.
                if (SqliteHelperUtil.Instance.isSaveModel(writingModel) == false)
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
        /// 导出按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickExport(object sender, RoutedEventArgs e)
        {
            var text = outputText.Text;
            if (text.Length > 0)
            {
                string title = text.Trim();
                string name = "";
                // The default file name is the first five characters of the trimmed output, e.g.
                // "Hello world" gives "Hello.txt"; shorter output is used whole.
                if (title.Length > 5)
                {
                    name = title.Substring(0, 5);
                }
                else
                {
                    name = title;
                }
                string fileName = name + ".txt";
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = fileName;
                saveFileDialog.DefaultExt = ".txt";
                saveFileDialog.Filter = "所有文件|*.*";
                // The file is written only when the user confirms a path, and it holds the trimmed
                // output.
                if (saveFileDialog.ShowDialog().Value == true)
                {
                    System.IO.File.WriteAllText(saveFileDialog.FileName, title);
                    Growl.Info("导出成功");
                }
            }
        }

        /// <summary>
        /// 清空输入文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickClear(object sender, RoutedEventArgs e)
        {
            // Any answer but Yes leaves the input untouched.
            if (HandyControl.Controls.MessageBox.Show("是否清空文本", APP.AppName, MessageBoxButton.YesNo, MessageBoxImage.None) != MessageBoxResult.Yes)
            {
                return;
            }
            ClearText();
        }
        private void ClearText()
        {
            // Sets the counter directly to the same value InputTextChanged would show for empty
            // input.
            textMaxLength.Text = "0/5000";
            inputText.Text = "";
        }

        /// <summary>
        /// 设置页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickSet(object sender, RoutedEventArgs e)
        {
            _mainWindow.ClickSet();
        }
        /// <summary>
        /// 选择转换类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Article_Click(object sender, RoutedEventArgs e)
        {
            var model = (sender as FrameworkElement).DataContext as TypeModel;

            // SeniorWyc reads this value at request time and sends it one higher.
            APP.ChangeType = model.Id.ToString();
        }

        /// <summary>
        /// Refreshes the page after the writing conditions change. SetCell is visible only while
        /// APP.OriSetArray has entries, and a new view model replaces the DataContext so the
        /// bindings reread their data.
        /// </summary>
        public void ChangeDict()
        {
            if (APP.OriSetArray.Count > 0)
            {
                SetCell.Visibility = Visibility.Visible;
            }
            else
            {
                SetCell.Visibility = Visibility.Hidden;
            }

            viewModel = new OriginalSetViewModel();
            this.DataContext = viewModel;


        }
        /// <summary>
        /// 写作要求选项清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Removes every condition, so the next request omits the conditions key; ChangeDict
            // then hides SetCell.
            APP.OriSetArray.RemoveAll();
            ChangeDict();
        }

        private void Sample_1(object sender, MouseButtonEventArgs e)
        {
            // Each sample handler copies its sample into the input, which also updates the counter
            // through InputTextChanged.
            inputText.Text = Sample_1_text.Text;
        }

        private void Sample_2(object sender, MouseButtonEventArgs e)
        {
            inputText.Text = Sample_2_text.Text;
        }
        private void Sample_3(object sender, MouseButtonEventArgs e)
        {
            inputText.Text = Sample_3_text.Text;
        }


        /// <summary>
        /// 控制按钮是否可用
        /// </summary>
        /// <param name="isEnabled"></param>
        private void ButtonEnabled(bool isEnabled)
        {
            // Covers copy, save, export and both generate buttons, so none of them can act on a
            // half-typed result.
            CopyButton.IsEnabled = isEnabled;
            SaveButton.IsEnabled = isEnabled;
            ExportButton.IsEnabled = isEnabled;
            CreateButton.IsEnabled = isEnabled;
            CreateButton2.IsEnabled  = isEnabled;
        }


        private void Back(object sender, MouseButtonEventArgs e)
        {
            // isResult stays true from the first chunk until the end marker is typed out or the
            // page unloads, and navigation is refused during that time.
            if (!isResult)
            {
                _mainWindow.checkedMenu9(null, null);
            }
            else
            {
                Growl.Warning("创作进行中，请稍后再试");
            }
        }
    }
}
