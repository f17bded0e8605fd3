/*
 * A WPF page that turns content into text in three ways. A short-video link is sent to a
 * watermark-removal API and the returned play address to a transcription API. A local audio or
 * video file is uploaded to Aliyun OSS and its URL is transcribed. A text document is read
 * straight into the output box. Both transcription paths get a task id and hand it to
 * DescribeTaskStatus, which polls once a second until the result arrives. Remaining daily uses are
 * kept in the "extractCount" setting as "date|count|userid", checked before a link or media
 * extraction starts and raised only after a successful poll.
 */
using Aliyun.OSS;
using HandyControl.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.SS.Formula.Functions;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TencentCloud.Asr.V20190614;
using ClientProfile = TencentCloud.Common.Profile.ClientProfile;
using Environment = System.Environment;
using File = System.IO.File;
using HttpProfile = TencentCloud.Common.Profile.HttpProfile;
using ListBox = System.Windows.Controls.ListBox;
using MessageBox = System.Windows.MessageBox;
using TabItem = System.Windows.Controls.TabItem;
using Window = System.Windows.Window;

namespace zenmevik.Views
{
    public partial class Extract : Page
    {


        /// <summary>
        /// Looked up once when the page is created, as the first open window that is a MainWindow;
        /// it is null if none is open. The handlers use it to open the login and VIP flows.
        /// </summary>
        MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().
    FirstOrDefault(window=>window is MainWindow) as MainWindow;

        /// <summary>
        /// Daily cap on successful extractions. Remaining uses are shown as maxTimes minus the
        /// stored count, so a stored count of 12 shows 28.
        /// </summary>
        private int maxTimes = 40;

        /// <summary>
        /// Header of the selected tab, set by TabControl_SelectionChanged. ClickInput branches on
        /// it, so it must match the tab header text exactly.
        /// </summary>
        private string tabTitle = "短视频链接";
        public Extract()
        {
            InitializeComponent();
            // The quota label is filled on Loaded rather than in the constructor, so the settings
            // are read each time the page is shown.
            Loaded += Extract_Loaded;
        }

        private void Extract_Loaded(object sender, RoutedEventArgs e)
        {
            string userid = Utils.UserInfo.GetSettingString("userid");

            // Users who are not logged in or not VIP see only PaintNumText3, and no count is read.
            if (userid == "" || userid == null || Utils.UserInfo.GetSettingString("vipStatus") != "1")
            {
                PaintNumText.Visibility = Visibility.Collapsed;
                PaintNumText2.Visibility = Visibility.Collapsed;
                PaintNumText3.Visibility = Visibility.Visible;
            }
            else
            {
                // The "d" format gives the short date in the current culture. Stored dates are
                // compared as strings, so they match only when written the same way under the same
                // culture.
                string todayDate = DateTime.Now.ToString("d");
                string object3 = Utils.UserInfo.GetSettingString("extractCount");
                if (object3 == null || object3 == "")
                {
                    return;
                }
                else
                {
                    var list = object3.Split("|");
                    // The remaining count is shown only when the record is for today and for this
                    // user. Otherwise the label keeps its XAML text.
                    if (list[0] == todayDate && list[2] == Utils.UserInfo.GetSettingString("userid").ToString())
                    {

                        PaintNumText.Text = "今天剩余提取次数：" + (maxTimes - Convert.ToInt32(list[1])).ToString() + "次";

                    }
                }
            }
        }
        /// <summary>
        /// Starts extraction for the short-video-link tab. Input and tab are checked first, then
        /// login, VIP and quota. The link's play address is then passed to videoTransV2, and
        /// polling takes over from there.
        /// </summary>
        private async void ClickInput(object sender, RoutedEventArgs e)
        {
            // 首先判断要使用的输入框
            if (tabTitle == "短视频链接")
            {
                // Only the link tab goes on past this block. The other two tabs show a prompt and
                // return, because their work starts in ChooseImprotCopywritingOfMedio and
                // ChooseImprotCopywritingOfText.
                if ("" == inputText.Text.Trim())
                {
                    Growl.Info("请输入视频链接");
                    return;
                }
            }
            else if (tabTitle == "本地音视频")
            {
                Growl.Info("选择音视频文件");
                return;
            }
            else
            {
                Growl.Info("请选择文本文档");
                return;
            }


            //判断登录状态
            if (Utils.UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }
            //判断会员状态
            if (Utils.UserInfo.GetSettingString("vipstatus") != "1")
            {
                _mainWindow.ClickVip(null, null);
                return;
            }

            string todayDate = DateTime.Now.ToString("d");
            string object3 = Utils.UserInfo.GetSettingString("extractCount");
            if (object3 != null && object3 != "")
            {
                var list = object3.Split("|");
                // Blocks only when the record is for today, belongs to this user and has reached
                // maxTimes. For example, "today|40|user" blocks, while a record from another day
                // or another user lets the request through.
                if (list[0] == todayDate && Convert.ToInt32(list[1]) >= maxTimes && list[2] == Utils.UserInfo.GetSettingString("userid"))
                {
                    Growl.Info("今日次数已用完！");
                    return;
                }
            }
            // Line breaks are removed before trimming, so a link pasted over several lines is
            // joined into one string.
            string hrefUrl = inputText.Text.Replace("\r\n", "").Trim();
            // 视频去水印

            JObject resObject = new JObject();
            resObject.Add("link", hrefUrl);
            Growl.Info("视频链接检索中...");
            // The loader is shown and the button disabled until a result or failure arrives. Every
            // exit path below, and every end state in DescribeTaskStatus, undoes both.
            loading_improtCopywritingForLink.Visibility = Visibility.Visible;
            ExtractButton.IsEnabled = false;
            // A null result hides the loader and returns with no message.
            JObject obj = await Api.NewRequestApi.removeWatermarkV2(resObject);
            if (obj != null)
            {


                // A response type of "2" is rejected with a message, and no transcription task is
                // created.
                if (obj["type"].ToString().Equals("2"))
                {
                    loading_improtCopywritingForLink.Visibility = Visibility.Hidden;
                    ExtractButton.IsEnabled = true;
                    MessageBox.Show("不支持图文视频！");
                    return;
                }

                JObject objectUpload = await Api.NewRequestApi.videoTransV2(new JObject() { { "videoPath", obj["playAddr"].ToString() } });
                if (objectUpload != null)
                {
                    string taskId = objectUpload["taskId"].ToString();
                    // Polling runs on a timer after this returns, so the loader stays visible
                    // while the handler finishes. Type "1" tells the poller to hide the link
                    // loader.
                    DescribeTaskStatus(taskId, "1");
                }
                else
                {
                    MessageBox.Show("解析失败");
                    loading_improtCopywritingForLink.Visibility = Visibility.Hidden;
                    ExtractButton.IsEnabled = true;
                    return;
                }
            }
            else
            {
                loading_improtCopywritingForLink.Visibility = Visibility.Hidden;
                ExtractButton.IsEnabled = true;
            }



        }

        /// <summary>
        /// Tints the copy button dark blue when there is output to copy and light blue when the box
        /// is empty.
        /// </summary>
        private void OutTextChanged(object sender, TextChangedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                CopyBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1675FE"));
            }
            else
            {
                CopyBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFB9D5FF"));
            }
        }
        /// <summary>
        /// Copies only when there is text, so clicking with an empty box does nothing.
        /// </summary>
        private void ClickOutput(object sender, RoutedEventArgs e)
        {
            if (outputText.Text.Length > 0)
            {
                Clipboard.SetDataObject(outputText.Text);
                Growl.Info("转换结果已经复制");
            }
        }

        /// <summary>
        /// Handles the local audio/video picker with the same login, VIP and quota gates as
        /// ClickInput. It then checks the file, uploads it to OSS, and starts a transcription task
        /// that is polled with type "2".
        /// </summary>
        private async void ChooseImprotCopywritingOfMedio(object sender, MouseButtonEventArgs e)
        {
            //判断登录状态
            if (Utils.UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }
            //判断会员状态
            if (Utils.UserInfo.GetSettingString("vipstatus") != "1")
            {
                _mainWindow.ClickVip(null, null);
                return;
            }

            string todayDate = DateTime.Now.ToString("d");
            string object3 = Utils.UserInfo.GetSettingString("extractCount");
            if (object3 != null && object3 != "")
            {
                var list = object3.Split("|");
                if (list[0] == todayDate && Convert.ToInt32(list[1]) >= maxTimes && list[2] == Utils.UserInfo.GetSettingString("userid"))
                {
                    Growl.Info("今日次数已用完！");
                    return;
                }
            }
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = $"{Common.APP.AppName}-选择音视频文件";
            fileDialog.RestoreDirectory = true;
            // Several files can be selected, but only FileName, the first one, is used.
            fileDialog.Multiselect = true;
            fileDialog.Filter = "音视频文件|*.mp3;*.mp4;*.wav;*.aac;*.opus";
            if ((bool)fileDialog.ShowDialog())
            {
                // The file is checked for size and length before anything is uploaded.
                string filePath = fileDialog.FileName;
                // 限制音频大小
                int mediaSize = Utils.MediaInfo.GetMediaSize(filePath);
                int minutes = Utils.MediaInfo.GetVideoTime(filePath);
                //获取音频时间
                if (mediaSize > 100)
                {
                    Growl.Warning("请选择大小不超过100M的音视频文件！");
                    return;
                }
                // The value from GetVideoTime is rejected above 900, and the warning presents that
                // limit as 15 minutes.
                if (minutes > 900)
                {
                    Growl.Warning("请选择时长不超过15分钟的音视频文件！");
                    return;
                }
                Growl.Info("音视频文件上传中");
                //显示加载效果
                loading_improtCopywritingForMedio.Visibility = Visibility.Visible;

                // Takes the text after the last backslash, then keeps the part before the first
                // dot. This value is not used in the upload key below.
                string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);

                var arrlist = fileName.Split(".");
                fileName = arrlist[0];

                DateTime dt = DateTime.Now;
                Uri uri = null;
                // The upload runs on a worker thread so the UI stays responsive. The key is built
                // from the unpadded year/month/day, then the user id joined directly to the
                // current Unix seconds, always ending in ".mp3" whatever the source extension.
                await Task.Run(() =>
                {
                    // This assigns the captured uri, which is read only after the await.
                    uri = Utils.AliyunOssUtil.upload("web2/music/" + dt.Year.ToString() + "/" + dt.Month.ToString() + "/" + dt.Day.ToString() + "/" + Common.APP.UserId + DateTimeOffset.Now.ToUnixTimeSeconds().ToString() + ".mp3", filePath);
                });
                Growl.Success("音视频文件上传成功");
                Growl.Info("音视频文件解析中...");
                //对路径进行去参会，并转换格式
                string fileUrl = uri.ToString();
                // Everything from the first '?' on is dropped, so only the bare object path is
                // sent as videoPath.
                int idx = fileUrl.IndexOf('?');
                if (idx != -1)
                {
                    fileUrl = fileUrl.Substring(0, idx);
                }



                JObject resObject = new JObject();
                resObject.Add("videoPath", fileUrl);
                // The extract button is disabled while the media task runs, and DescribeTaskStatus
                // enables it again.
                ExtractButton.IsEnabled = false;
                JObject obj = await Api.NewRequestApi.videoTransV2(resObject);
                if (obj != null)
                {
                    string taskId = obj["taskId"].ToString();
                    DescribeTaskStatus(taskId, "2");
                }
                else
                {
                    MessageBox.Show("解析失败");
                    loading_improtCopywritingForMedio.Visibility = Visibility.Hidden;
                    ExtractButton.IsEnabled = true;
                    return;
                }
            }
        }


        /// <summary>
        /// Creates a Tencent Cloud ASR recording-recognition task for an audio URL and returns its
        /// task id. A null or empty URL returns "" without a request. The call is synchronous and
        /// blocks the calling thread until the service answers.
        /// </summary>
        public String getTaskId(String url)
        {




            if (url == "" || url == null)
            {
                return "";
            }

            // 必要步骤：
            // 实例化一个认证对象，入参需要传入腾讯云账户 SecretId 和 SecretKey，此处还需注意密钥对的保密
            // 密钥可前往官网控制台 https://console.cloud.tencent.com/cam/capi 进行获取
            TencentCloud.Common.Credential cred = new TencentCloud.Common.Credential
            {
                SecretId = Common.APP.TxRecordID,
                SecretKey = Common.APP.TxRecordKey
            };

            // 实例化一个http选项，可选的，没有特殊需求可以跳过
            ClientProfile clientProfile = new();
            HttpProfile httpProfile = new();
            // The endpoint is set through the HTTP profile.
            httpProfile.Endpoint = "asr.tencentcloudapi.com";
            clientProfile.HttpProfile = httpProfile;

            // 实例化要请求产品的client对象,clientProfile是可选的
            AsrClient client = new(cred, "", clientProfile);

            // 实例化一个请求对象,每个接口都会对应一个request对象
            TencentCloud.Asr.V20190614.Models.CreateRecTaskRequest req = new();
            // 腾讯提供的集齐片段配置
            req.EngineModelType = "16k_zh";
            // One channel, with speaker separation off and the speaker count at zero.
            req.ChannelNum = 1;
            req.SpeakerDiarization = 0;
            req.SpeakerNumber = 0;
            req.ResTextFormat = 0;
            // SourceType 0 is used together with Url, so the service fetches the audio from that
            // address.
            req.SourceType = 0;
            // The same URL passed in is used as the audio source.
            req.Url = url;

            // 发起请求
            JObject objs = (JObject)JsonConvert.DeserializeObject(TencentCloud.Common.AbstractModel.ToJsonString(client.CreateRecTaskSync(req)));
            //获取data区中的taskid
            return objs["Data"]["TaskId"].ToString();


        }


        /// <summary>
        /// 查询任务状态
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="type"></param>
        public void DescribeTaskStatus(string taskId, string type)
        {

            // 实例化一个认证对象，入参需要传入腾讯云账户 SecretId 和 SecretKey，此处还需注意密钥对的保密
            // 密钥可前往官网控制台 https://console.cloud.tencent.com/cam/capi 进行获取
            TencentCloud.Common.Credential cred = new TencentCloud.Common.Credential
            {
                SecretId = Common.APP.TxRecordID,
                SecretKey = Common.APP.TxRecordKey
            };

            // 实例化一个定时器
            DispatcherTimer timer = new DispatcherTimer();
            // The interval is one second. Each call creates its own timer, and the closure below
            // keeps taskId, type and the timer together.
            timer.Interval = TimeSpan.FromMilliseconds(1000); // 设置定时器间隔时间为1000毫秒
            // 上一次查询未返回时跳过本次，避免同一结果处理两次
            bool querying = false;
            // Each tick asks GetTransResult for the task. The timer stops only on a non-200 code,
            // status "2" (success), status "3" (failure) or an exception in the status handling.
            // Any other status lets the next tick poll again.
            timer.Tick += async (s, e) =>
            {
                // The tick handler is async, so a slow request could overlap the next tick. The
                // flag makes later ticks return until the request in flight has come back.
                if (querying)
                {
                    return;
                }
                querying = true;
                JObject transResultObject = await Api.RequestApi.GetTransResult(new JObject() { { "taskId", taskId } });
                querying = false;
                // Any code other than "200" ends polling. The loader for this type is hidden, the
                // button enabled again, and the server message shown.
                if (transResultObject["code"].ToString() != "200")
                {

                    if ("1" == type)
                    {
                        loading_improtCopywritingForLink.Visibility = Visibility.Hidden;
                    }
                    if ("2" == type)
                    {
                        loading_improtCopywritingForMedio.Visibility = Visibility.Hidden;
                    }
                    if ("3" == type)
                    {
                        loading_improtCopywritingForText.Visibility = Visibility.Hidden;
                    }
                    ExtractButton.IsEnabled = true;
                    MessageBox.Show(transResultObject["message"].ToString());
                    timer.Stop();
                    return;
                }

                // The data field is decrypted and parsed into a JSON object that carries "status"
                // and "result".
                var resultJson = Utils.DesUtil.Decrypt(transResultObject["data"].ToString(), "YOUR_KEY");

                JObject resultObject = (JObject)JsonConvert.DeserializeObject(resultJson);
                try
                {

                    if (resultObject["status"].ToString() == "2")
                    {//成功
                        string resultText = resultObject["result"].ToString();

                        // Removes every bracketed segment, such as timestamps, leaving any
                        // surrounding spaces. For example, "[a] hi [b] there" becomes " hi
                        // there".
                        resultText = Regex.Replace(resultText, @"\[[^\]]+\]", "");



                        Growl.Success("解析成功");
                        ExtractButton.IsEnabled = true;
                        // The quota is updated only here, after a success. A failed or rejected
                        // task does not use up a daily extraction.
                        string res = DateTime.Now.ToString("d");
                        string object2 = Utils.UserInfo.GetSettingString("extractCount");

                        // With no record yet, a new one starts at 1 for today and this user, and
                        // the label shows 39, which is maxTimes minus 1, written as a literal.
                        if (object2 == null || object2 == "")
                        {
                            Utils.UserInfo.UpdateSettingString("extractCount", DateTime.Now.ToString("d") + "|" + "1" + "|" + Utils.UserInfo.GetSettingString("userid").ToString());


                            PaintNumText.Text = "今天剩余提取次数：39次";

                        }
                        else
                        {

                            var list = object2.Split("|");
                            // A record from an earlier day is reset to 1 instead of being
                            // incremented.
                            if (list[0] != res)
                            {
                                Utils.UserInfo.UpdateSettingString("extractCount", DateTime.Now.ToString("d") + "|" + "1" + "|" + Utils.UserInfo.GetSettingString("userid").ToString());
                                PaintNumText.Text = "今天剩余提取次数：" + (maxTimes - 1).ToString() + "次";

                            }
                            else if (list[0] == res)
                            {
                                // On the same day, a different user id also resets the count to 1,
                                // so each login starts fresh.
                                if (Utils.UserInfo.GetSettingString("userid").ToString() != (list[2]))
                                {
                                    Utils.UserInfo.UpdateSettingString("extractCount", DateTime.Now.ToString("d") + "|" + "1" + "|" + Utils.UserInfo.GetSettingString("userid").ToString());
                                    PaintNumText.Text = "今天剩余提取次数：39次";

                                }
                                else
                                {
                                    // Same day and same user, so the stored count goes up by one.
                                    // For example, "today|5|user" becomes "today|6|user", and the
                                    // label shows 40 - 6 = 34.
                                    string number = ((Convert.ToInt32(Utils.UserInfo.GetSettingString("extractCount").Split("|")[1])) + 1).ToString();
                                    Utils.UserInfo.UpdateSettingString("extractCount", DateTime.Now.ToString("d") + "|" + number + "|" + Utils.UserInfo.GetSettingString("userid").ToString());
                                    PaintNumText.Text = "今天剩余提取次数：" + (maxTimes - Convert.ToInt32(number)).ToString() + "次";
                                }
                            }
                        }


                        if ("1" == type)
                        {
                            loading_improtCopywritingForLink.Visibility = Visibility.Hidden;
                        }
                        if ("2" == type)
                        {
                            loading_improtCopywritingForMedio.Visibility = Visibility.Hidden;
                        }
                        if ("3" == type)
                        {
                            loading_improtCopywritingForText.Visibility = Visibility.Hidden;
                        }


                        // The cleaned text is written last, and OutTextChanged then updates the
                        // copy button.
                        outputText.Text = resultText;
                        timer.Stop(); // 终止定时器
                        return;
                    }
                    else if (resultObject["status"].ToString() == "3")
                    {//失败
                        ExtractButton.IsEnabled = true;
                        Growl.Warning("解析失败");
                        if ("1" == type)
                        {
                            loading_improtCopywritingForLink.Visibility = Visibility.Hidden;
                        }
                        if ("2" == type)
                        {
                            loading_improtCopywritingForMedio.Visibility = Visibility.Hidden;
                        }
                        if ("3" == type)
                        {
                            loading_improtCopywritingForText.Visibility = Visibility.Hidden;
                        }


                        timer.Stop(); // 终止定时器
                    }
                }
                catch
                {
                    // 结果缺少字段时按解析失败处理
                    ExtractButton.IsEnabled = true;
                    Growl.Warning("解析失败");
                    if ("1" == type)
                    {
                        loading_improtCopywritingForLink.Visibility = Visibility.Hidden;
                    }
                    if ("2" == type)
                    {
                        loading_improtCopywritingForMedio.Visibility = Visibility.Hidden;
                    }
                    if ("3" == type)
                    {
                        loading_improtCopywritingForText.Visibility = Visibility.Hidden;
                    }
                    timer.Stop(); // 终止定时器
                }






            };
            // 开始定时器
            timer.Start();

        }

        /// <summary>
        /// Loads a text document into the output box. Access requires login and one of two VIP
        /// flags. This path has no daily quota check and no count update.
        /// </summary>
        private void ChooseImprotCopywritingOfText(object sender, MouseButtonEventArgs e)
        {
            //判断登录状态
            if (Utils.UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }
            //判断会员状态
            if (Utils.UserInfo.GetSettingString("vipStatus") != "1" && Utils.UserInfo.GetSettingString("isinsvip") != "1")
            {
                _mainWindow.ClickVip(null, null);
                return;
            }
            //显示加载效果
            loading_improtCopywritingForText.Visibility = Visibility.Visible;
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = $"{Common.APP.AppName}-选择文本文件";
            fileDialog.RestoreDirectory = true;
            fileDialog.Multiselect = true;
            fileDialog.Filter = "文本文件|*.txt;*.doc;*.docx;*.ass;*.srt";
            if ((bool)fileDialog.ShowDialog())
            {
                Growl.Info("文本文件解析中...", "文本文件解析中...");

                //显示加载效果
                loading_improtCopywritingForText.Visibility = Visibility.Visible;

                string filePath = fileDialog.FileName;
                string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                var arrlist = fileName.Split(".");
                // Uses the text after the last dot as the extension. For example, "notes.v2.docx"
                // gives "docx", and the comparison is case-sensitive.
                fileName = arrlist[arrlist.Length - 1];

                string str = "";
                try
                {
                    if (fileName == "docx" || fileName == "doc")
                    {
                        // .doc and .docx are read through ReadDocxUtil, with "<br>" and "&nbsp"
                        // stripped from the text it returns.
                        str = Utils.ReadDocxUtil.ReadFileContentDoc(filePath).Replace("<br>", "").Replace("&nbsp", "");
                    }
                    else
                    {
                        using (StreamReader streamReader = new StreamReader(filePath, Encoding.UTF8))
                        {
                            // All other chosen types are read as UTF-8 text.
                            str = streamReader.ReadToEnd();
                        }
                    }
                }
                catch (Exception exception)
                {
                    loading_improtCopywritingForText.Visibility = Visibility.Hidden;
                    MessageBox.Show(exception.Message);
                    return;
                }

                outputText.Text = String.Join(Environment.NewLine, str);
                loading_improtCopywritingForText.Visibility = Visibility.Hidden;
                Growl.Success("解析成功");
            }
            else
            {
                loading_improtCopywritingForText.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Fills the link box with the text of the first sample.
        /// </summary>
        private void Sample_1(object sender, MouseButtonEventArgs e)
        {
            inputText.Text = Sample_1_text.Text;
        }

        private void Sample_2(object sender, MouseButtonEventArgs e)
        {
            inputText.Text = Sample_2_text.Text;
        }

        /// <summary>
        /// Hides the link tip and the sample block.
        /// </summary>
        private void Choose_3(object sender, MouseButtonEventArgs e)
        {
            tip1.Visibility = Visibility.Collapsed;
            sample.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Records the selected tab's header in tabTitle for ClickInput, and sets which tips and
        /// quota labels are visible for that tab.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string userid = Utils.UserInfo.GetSettingString("userid");
            TabItem item = control.SelectedItem as TabItem;
            // The header is turned into a string and compared with the fixed titles, so a tab
            // whose header is not plain text falls into the last branch.
            tabTitle = item.Header.ToString();
            if (tabTitle == "短视频链接")
            {
                tip1.Visibility = Visibility.Visible;
                tip2.Visibility = Visibility.Collapsed;
                sample.Visibility = Visibility.Visible;

                // The link and media tabs show the counter labels only for logged-in VIP users.
                // Everyone else sees PaintNumText3 instead.
                if (userid == "" || userid == null || Utils.UserInfo.GetSettingString("vipStatus") != "1")
                {
                    PaintNumText.Visibility = Visibility.Collapsed;
                    PaintNumText2.Visibility = Visibility.Collapsed;
                    PaintNumText3.Visibility = Visibility.Visible;
                }
                else
                {
                    PaintNumText.Visibility = Visibility.Visible;
                    PaintNumText2.Visibility = Visibility.Visible;
                    PaintNumText3.Visibility = Visibility.Collapsed;

                }
            }
            else if (tabTitle == "本地音视频")
            {
                tip1.Visibility = Visibility.Collapsed;
                tip2.Visibility = Visibility.Visible;
                sample.Visibility = Visibility.Collapsed;
                if (userid == "" || userid == null || Utils.UserInfo.GetSettingString("vipStatus") != "1")
                {
                    PaintNumText.Visibility = Visibility.Collapsed;
                    PaintNumText2.Visibility = Visibility.Collapsed;
                    PaintNumText3.Visibility = Visibility.Visible;
                }
                else
                {
                    PaintNumText.Visibility = Visibility.Visible;
                    PaintNumText2.Visibility = Visibility.Visible;
                    PaintNumText3.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // Any other tab, such as the text tab, hides all tips, the samples and every quota
                // label.
                tip1.Visibility = Visibility.Collapsed;
                tip2.Visibility = Visibility.Collapsed;
                sample.Visibility = Visibility.Collapsed;
                PaintNumText.Visibility = Visibility.Collapsed;
                PaintNumText2.Visibility = Visibility.Collapsed;
                PaintNumText3.Visibility = Visibility.Collapsed;
            }


        }
    }


}
