/*
 * Runs a single-turn AI chat page. A question can be typed, entered, or picked from five preset
 * texts; it is checked against login and VIP or coin state, added to the list with an empty
 * answer, and sent through NewRequestApi.bdStream. Streamed chunks arrive through
 * NewRequest.BdStreamChunkReceived and build up in result, while a 15 ms DispatcherTimer copies
 * them one character at a time into the last message. The isWriting flag covers the whole
 * exchange, from sending until the timer sees the closing '|', and blocks new questions, clearing,
 * copying and deleting in the meantime. The message list is saved as JSON in the
 * 'aiDialoageRecord' setting when an answer completes, after a delete and after a reset, and it is
 * read back on load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Security.Cryptography;
using zenmevik.ViewModels;
using zenmevik.Utils;
using zenmevik.Common;
using HandyControl.Controls;
using zenmevik.Api;
namespace zenmevik.Views
{
    /// <summary>
    /// AiQuiz.xaml 的交互逻辑
    /// </summary>
    public partial class AiQuiz : Page
    {
        private bool isWriting = false;//是否正在打印中
        public ObservableCollection<ChatMessage> Messages { get; set; } = new ObservableCollection<ChatMessage>();
        private bool isResult = false;//是否正在对话返回中
        /// <summary>
        /// Raw text of the current answer, built from every chunk and cleared before each request;
        /// it may hold characters the timer has not shown yet.
        /// </summary>
        private string result = "";
        /// <summary>
        /// Number of characters of result already shown in the last message; reset to 0 when an
        /// answer finishes or the page reloads.
        /// </summary>
        private int currentIndex = 0;
        private DispatcherTimer timer;

        /// <summary>
        /// Found once, when the page is constructed, among the application's open windows; the
        /// login and VIP prompts go through it.
        /// </summary>
        private MainWindow _mainWindow = System.Windows.Application.Current.Windows.Cast<System.Windows.Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;


        public AiQuiz()
        {
            InitializeComponent();
            // Attached in the constructor rather than on Loaded, so chunks keep building up in
            // result while the page is navigated away.
            NewRequest.BdStreamChunkReceived += OnChunkReceived;//对话
            Loaded += AiQuiz_Loaded;
        }
        /// <summary>
        /// Runs on every navigation back to the page. History is reloaded from settings, unless an
        /// answer is still being written: then the shown list and its typing carry on, and the
        /// last tick saves them.
        /// </summary>
        private void AiQuiz_Loaded(object sender, RoutedEventArgs e)
        {
            if (isWriting)
            {
                return;
            }
            string aiDialoageRecord = UserInfo.GetSettingString("aiDialoageRecord");
            if (aiDialoageRecord != "" && aiDialoageRecord != null)
            {
                // Replaces the collection object itself, which is why the list is rebound on the
                // next line.
                Messages = JsonConvert.DeserializeObject<ObservableCollection<ChatMessage>>(aiDialoageRecord);
                textList.ItemsSource = Messages;
                // An offset far past the content scrolls to the bottom.
                scrollViewer.ScrollToVerticalOffset(1000000);
            }
            // Stops any timer left from an earlier answer; with the resets below, this leaves the
            // page ready for a new question.
            if (timer != null)
            {
                timer.Stop();
            }
            currentIndex = 0;
            isResult = false;
            isWriting = false;
        }

        private void text_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
        private void Reset(object sender, RoutedEventArgs e)
        {
            if (!isWriting)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("是否清除所有对话记录?", "提示", MessageBoxButton.OKCancel);
                // 检查用户的选择
                if (result == MessageBoxResult.OK)
                {
                    // 用户点击了Ok
                    for (int i = Messages.Count - 1; i >= 0; i = i - 2)
                    {
                        // Walks backwards two items at a time, removing each answer at i and its
                        // question at i - 1; with four messages it removes indexes 3 and 2, then 1
                        // and 0, so the list is expected to hold whole pairs.
                        ChatMessage answer = Messages[i];
                        Messages.RemoveAt(i - 1);
                        Messages.Remove(answer);
                        ChangeMessage();
                    }
                    // Saves the now-empty list, so the next load shows no history.
                    UserInfo.UpdateSettingString("aiDialoageRecord", JsonConvert.SerializeObject(Messages));
                    Growl.Success("删除成功");
                }
            }
            else
            {
                Growl.Info("创作中，请稍后");
            }
        }

        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each preset handler sends the text of its own question block through the same checks
            // as a typed question.
            Question(question1.Text);
        }
        private void DockPanel_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            Question(question2.Text);
        }
        private void DockPanel_MouseLeftButtonDown3(object sender, MouseButtonEventArgs e)
        {
            Question(question3.Text);
        }
        private void DockPanel_MouseLeftButtonDown4(object sender, MouseButtonEventArgs e)
        {
            Question(question4.Text);
        }
        private void DockPanel_MouseLeftButtonDown5(object sender, MouseButtonEventArgs e)
        {
            Question(question5.Text);
        }
        private void ClickSend(object sender, MouseButtonEventArgs e)
        {

            // Whitespace-only input is rejected, while other input is sent untrimmed.
            if ("" == questionText.Text.Trim())
            {
                Growl.Info("请输入文本");
                return;
            }
            Question(questionText.Text);
        }
        private void MyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return sends the same way as the send button, with the same empty check.
            if (e.Key == Key.Return)
            {
                //process key reurn
                if ("" == questionText.Text.Trim())
                {
                    Growl.Info("请输入文本");
                    return;
                }
                Question(questionText.Text);
            }
        }
        private void Question(string text)
        {
            // Ignored while an answer is being written, so only one exchange runs at a time.
            if (isWriting)
            {
                return;
            }
            // With no stored user id, the login flow opens instead and the question is dropped.
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
            }
            else
            {
                // When the 'vipstatus' setting is not '1', asking needs APP.Coins to convert to a
                // positive number; otherwise the VIP flow opens.
                if (UserInfo.GetSettingString("vipstatus") != "1")
                {
                    int coins = Convert.ToInt32(APP.Coins);
                    if (coins > 0)
                    {
                        GoCreation(text);
                    }
                    else
                    {
                        Growl.Warning("试用机会已用完，请开通会员使用");
                        _mainWindow.ClickVip(null, null);
                    }
                }
                else
                {
                    GoCreation(text);
                }
            }
        }
        private async void GoCreation(string text)
        {
            JObject obj = new JObject();
            // The question and an empty answer placeholder are added together; the timer fills the
            // placeholder because it always writes to the last message.
            Messages.Add(new ChatMessage("/Assets/Images/1_icon3.png", "Transparent", text, "1"));//我的
            Messages.Add(new ChatMessage("/Assets/Images/1_icon2.png", "#F5F5F5", "", "0"));//机器人
            ChangeMessage();
            Loading.Visibility = Visibility.Visible;
            SendBtn.Visibility = Visibility.Hidden;
            SendLoading.Visibility = Visibility.Visible;
            obj.Add("content", text);
            // Clearing result and isResult before the request makes the first chunk of this answer
            // start a fresh timer.
            result = "";
            isResult = false;
            // Set before awaiting, so every other action is blocked from the first chunk on.
            isWriting = true;

            // Once the request completes, only the busy indicators are restored; isWriting stays
            // true until the timer finishes typing.
            await NewRequestApi.bdStream(obj);
            Loading.Visibility = Visibility.Hidden;
            SendBtn.Visibility = Visibility.Visible;
            SendLoading.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Removes the clicked message, together with the other half of its question-and-answer
        /// pair (role "1" is the question, the answer follows it), and saves the list afterwards.
        /// </summary>
        private void delete(ChatMessage message)
        {
            // 要删除的消息
            for (int i = 0; i < Messages.Count; i++)
            {
                if (Messages[i] == message)
                {
                    //先删除自己的消息
                    int question = Messages[i].role == "1" ? i : i - 1;
                    // question is the index of the pair's question: the clicked index for role
                    // '1', otherwise the one before it. The answer at question + 1 is removed
                    // first so that question still points at the right item.
                    Messages.RemoveAt(question + 1);
                    Messages.RemoveAt(question);
                    ChangeMessage();
                    UserInfo.UpdateSettingString("aiDialoageRecord", JsonConvert.SerializeObject(Messages));
                    return;
                }
            }
        }

        private void OnChunkReceived(string message)
        {
            // Chunks are appended in arrival order; the timer reads result on its own schedule.
            result += message;
            // A chunk containing '次数已用' sent while the user is not VIP also calls the main
            // window's ClickVip.
            if (message.Contains("次数已用") && UserInfo.GetSettingString("vipstatus") != "1")
            {
                _mainWindow.ClickVip(null, null);
            }
            // Only the first chunk of an answer starts a timer; isResult stays true until
            // Timer_Tick sees the end marker.
            if (isResult != true)//结尾请忽视吧，是为了控制AI的回答流式输出。
            {
                StartAnimation();
                isResult = true;
            }
        }
        private void StartAnimation()
        {
            // A new 15 ms timer is created for each answer; at one character per tick, text
            // appears at up to about 66 characters per second.
            timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(15)
            };
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private async void Timer_Tick(object sender, EventArgs e)
        {
            if (result.Length != 0)
            { // 在计时器的每次触发时更新文本块的内容
                // Example: with result 'ab|', ticks show 'a', 'ab' and 'ab|'. The next tick finds
                // currentIndex equal to the length and the last character '|', so it shows 'ab',
                // saves and stops. If the shown text catches up before the '|' arrives, ticks do
                // nothing until more chunks come.
                if (currentIndex < result.Length)
                {
                    Messages.LastOrDefault().Content = result.Substring(0, currentIndex + 1);
                    currentIndex++;
                    ChangeMessage();
                }
                else  if(result[result.Length-1]=='|')
                {
                    Trace.WriteLine("55555555");
                    // Every '|' is removed from the final text, not only the last one.
                    Messages.LastOrDefault().Content = result.Replace("|","");
                    // Saving here persists a completed answer, including one that finished while
                    // the page was not shown.
                    UserInfo.UpdateSettingString("aiDialoageRecord", JsonConvert.SerializeObject(Messages));
                    timer.Stop();
                    currentIndex = 0;
                    isResult = false;
                    // Clearing isWriting ends the exchange and re-enables questions, reset, copy
                    // and delete.
                    isWriting = false;
                } 
            }
        }
        private void ChangeMessage()
        {
            // Empties the input box on every call, including each timer tick.
            questionText.Text = "";
            textList.ItemsSource = Messages;
            // Scrolls down by one viewport height from the current offset.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.ActualHeight + scrollViewer.VerticalOffset);

        }
        private void CopyText(object sender, MouseButtonEventArgs e)
        {
            if (!isWriting)
            {
                // The clicked element's DataContext is the ChatMessage it displays.
                string data = ((sender as FrameworkElement).DataContext as ChatMessage).Content;
                System.Windows.Clipboard.SetDataObject(data);
                Growl.Success("复制成功");
            }
            else
            {
                Growl.Info("创作中，请稍后");
            }
        }
        private void DeleteText(object sender, MouseButtonEventArgs e)
        {
            if (!isWriting)
            {
                ChatMessage data = (sender as FrameworkElement).DataContext as ChatMessage;

                delete(data);
                Growl.Success("删除成功");
            }
            else
            {
                Growl.Info("创作中，请稍后");
            }
        }



    }

}
