/*
 * Runs a multi-turn chat for one AssistantModel. The constructor shows the model's firstAsk as a
 * user message and, after a fixed two-second pause, a canned assistant reply, recording both in
 * the JArray history. Each later question is appended to that history, which is sent whole as a
 * JSON string through NewRequestApi.bdStreamNew. Chunks arrive through
 * NewRequest.BdStreamNewChunkReceived only while the page is loaded and build up in result, and a
 * 15 ms timer types them into the last message until a closing '|' appears. The first sentence of
 * the answer is then added to the history.
 */
using zenmevik.Models;
using zenmevik.ViewModels;
using System;
using System.Collections.ObjectModel;

using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using HandyControl.Controls;
using Newtonsoft.Json.Linq;
using zenmevik.Api;
using zenmevik.Utils;
using zenmevik.Common;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Windows.Threading;

namespace zenmevik.Views
{
    /// <summary>
    /// AiQuizCon.xaml 的交互逻辑
    /// </summary>
    public partial class AiQuizCon : Page
    {
        public ObservableCollection<ChatMessage> Messages { get; set; } = new ObservableCollection<ChatMessage>();
        private AssistantModel assistantModel;
        private MainWindow _mainWindow = System.Windows.Application.Current.Windows.Cast<System.Windows.Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
        /// <summary>
        /// Conversation history sent with each request, as objects with 'content' and 'role'
        /// ('user' or 'assistant').
        /// </summary>
        JArray array = new JArray();

        /// <summary>
        /// Text of the current answer, built from chunks and cleared before each request.
        /// </summary>
        private string result = "";
        private bool isResult = false;//是否正在对话返回中
        private int currentIndex = 0;
        private DispatcherTimer timer;

        public AiQuizCon(AssistantModel model)
        {
            InitializeComponent();
            assistantModel = model;
            //对话：只在页面显示时接收流式输出
            this.Loaded += (s, e) => NewRequest.BdStreamNewChunkReceived += OnChunkReceived;
            // Chunks are appended to result only between Loaded and Unloaded.
            this.Unloaded += (s, e) => NewRequest.BdStreamNewChunkReceived -= OnChunkReceived;
            // Send is not awaited, so the constructor returns before the canned reply appears.
            Send();
        }
        private async void Send()
        {
            JObject objone = new JObject();
            objone.Add("content", assistantModel.firstAsk);
            objone.Add("role", "user");
            array.Add(objone);
            Messages.Add(new ChatMessage("/Assets/Images/1_icon3.png", "Transparent", assistantModel.firstAsk, "1"));//我的
            ChangeMessage();
            Loading.Visibility = Visibility.Visible;
            SendBtn.Visibility = Visibility.Hidden;
            SendLoading.Visibility = Visibility.Visible;
            JObject objtwo = new JObject();
            objtwo.Add("content", "好的，请开始您的提问");
            objtwo.Add("role", "assistant");
            array.Add(objtwo);
            // The canned reply appears only after this pause, which the busy indicators cover; it
            // reaches the server only as part of the history sent with later questions.
            await Task.Delay(2000);
            Loading.Visibility = Visibility.Hidden;
            SendBtn.Visibility = Visibility.Visible;
            SendLoading.Visibility = Visibility.Hidden;
            Messages.Add(new ChatMessage("/Assets/Images/1_icon2.png", "#F5F5F5", "好的，请开始您的提问", "0"));//机器人
            ChangeMessage();
        }

        private void MyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return goes through ClickSend, so the same busy, empty and coin checks apply.
            if (e.Key == Key.Return)
            {
                //process key reurn
                ClickSend(null,null);
            }
        }
        private void ClickSend(object sender, MouseButtonEventArgs e)
        {
            // A new question waits until the previous answer is fully typed, as the back link does.
            if (isResult)
            {
                Growl.Warning("对话进行中，请稍后再试");
                return;
            }
            // The text is not trimmed here, so whitespace-only input is sent as a question.
            if ("" == questionText.Text)
            {
                Growl.Info("请输入提问");
            }

            else
            {
                // When 'vipstatus' is not '1', a positive APP.Coins count is required; otherwise
                // the VIP flow opens.
                if (UserInfo.GetSettingString("vipstatus") != "1")//不是vip
                {
                    int coins = Convert.ToInt32(APP.Coins);
                    if (coins > 0)
                    {
                        StartQuestion();
                    }
                    else
                    {
                        Growl.Warning("试用机会已用完，请开通会员使用");
                        _mainWindow.ClickVip(null, null);
                    }
                }
                else
                {
                    StartQuestion();
                }
            }
        }
        private async void StartQuestion()
        {
            JObject objone = new JObject();
            // questionText.Text is read for both the history entry and the message before
            // ChangeMessage clears the box.
            objone.Add("content", questionText.Text);
            objone.Add("role", "user");
            array.Add(objone);
            JObject obj = new JObject();

            Messages.Add(new ChatMessage("/Assets/Images/1_icon3.png", "Transparent", questionText.Text, "1"));//我的
            Messages.Add(new ChatMessage("/Assets/Images/1_icon2.png", "#F5F5F5", "", "0"));//机器人
            ChangeMessage();
            Loading.Visibility = Visibility.Visible;
            SendBtn.Visibility = Visibility.Hidden;
            SendLoading.Visibility = Visibility.Visible;
            result = "";
            // The whole history, including this question, goes out as one JSON string in
            // 'content'.
            obj.Add("content", array.ToString());
            // Cleared so that the first chunk of this answer starts the timer.
            isResult = false;

            // The answer text itself arrives only through the chunk handler; a null response just
            // shows the timeout warning.
            string response = await NewRequestApi.bdStreamNew(obj);
            Loading.Visibility = Visibility.Hidden;
            SendBtn.Visibility = Visibility.Visible;
            SendLoading.Visibility = Visibility.Hidden;

            if (response != null)
            {
                // Only the text before the first '。' is kept for the history, and an answer with
                // no '。' is kept whole. It is read from result as it stands when the request
                // returns.
                string[] sentences = result.Split("。");
                JObject objthree = new JObject();
                objthree.Add("content", sentences[0]);
                objthree.Add("role", "assistant");
                // When the serialized history is longer than 2000 characters, only its single
                // oldest entry is dropped before the new one is added, so the history can stay
                // above that length.
                if (array.ToString().Length>2000)
                {
                    array.RemoveAt(0);
                }
                array.Add(objthree);
            }
            else
            {
                Growl.Warning("服务器超时，请联系客服或稍后重试");
            }
        }



        private void OnChunkReceived(string message)
        {
            // A chunk containing '次数已用' sent while the user is not VIP also calls the main
            // window's ClickVip.
            if (message.Contains("次数已用") && UserInfo.GetSettingString("vipstatus") != "1")
            {
                _mainWindow.ClickVip(null, null);
            }
            result += message;
            // Only the first chunk of an answer starts a timer; later chunks just extend result.
            if (isResult!=true)//结尾请忽视吧，是为了控制AI的回答流式输出。
            {
                StartAnimation();
                isResult = true;

            }
        }
        #region 控制AI打印字数的Timer
        private void StartAnimation()
        {
            // A new timer is created for each answer, typing one character every 15 ms.
            timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(15)
            };
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private async void Timer_Tick(object sender, EventArgs e)
        {
            if (result.Length!=0)
            {
                // 在计时器的每次触发时更新文本块的内容
                if (currentIndex < result.Length)
                {
                    // Reveals one more character of result per tick; when the shown text catches
                    // up before '|' arrives, ticks do nothing until more chunks come.
                    Messages.LastOrDefault().Content = result.Substring(0, currentIndex + 1);
                    currentIndex++;
                    ChangeMessage();
                }
                else if(result[result.Length-1]=='|') 
                {
                    Trace.WriteLine("55555555");
                    // Every '|' is removed from the final text, and this page does not save the
                    // answer to settings.
                    Messages.LastOrDefault().Content = result.Replace("|","");
                    timer.Stop();
                    currentIndex = 0;
                    // Clearing isResult allows the next question and the checkedMenu4 link.
                    isResult = false;
                }
            }
           
        }

        #endregion
        private void ChangeMessage()
        {
            questionText.Text = "";
            textList.ItemsSource = Messages;
            // ChangeMessage is called only after a message has been added, so lastIndex is at
            // least 0.
            int lastIndex = textList.Items.Count - 1;//textList最后一项的下标
            // Selecting and scrolling to the last item keeps the newest text in view while it is
            // typed.
            textList.SelectedIndex = lastIndex;
            object item = textList.Items.GetItemAt(lastIndex);
            textList.ScrollIntoView(item);
        }
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // checkedMenu4 is reached only when no answer is streaming.
            if (!isResult)
            {
                _mainWindow.checkedMenu4(null, null);
            }
            else
            {
                Growl.Warning("对话进行中，请稍后再试");
            }
       }
    }
}
