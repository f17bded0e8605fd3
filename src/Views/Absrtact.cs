/*
 * Code-behind for a painting page that sends a prompt to either a text-to-image or an
 * image-to-image API and shows the returned picture. The type field picks the mode; the radio
 * handlers and the upload handler fill the style, resolution and image URL fields that
 * StartPainting later copies into the request. ClickInput checks the input, login, membership and
 * remaining count before it starts a request. ClickWST and ClickTST switch modes and reset the
 * prompt and result, and ClickSave writes the shown result to a PNG file. Progress is shown
 * through the main window's loading overlay.
 */
using zenmevik.ViewModels;
using HandyControl.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.Utils;
using Aliyun.OSS;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace zenmevik.Views
{
    public partial class Absrtact : Page
    {
        /// <summary>
        /// 0 sends requests to text2Image and 1 to img2ImgCommon with the uploaded image. Only
        /// ClickWST and ClickTST change it.
        /// </summary>
        private int type = 0; //文生图
        /// <summary>
        /// Found once when the page is built by taking the first open window that is a MainWindow.
        /// It is null if none is open, and later calls through it rely on one existing.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.Windows.Cast<System.Windows.Window>()
            .FirstOrDefault(window => window is MainWindow) as MainWindow;
        /// <summary>
        /// Each mode keeps its own style code, so switching modes does not lose the other mode's
        /// choice.
        /// </summary>
        private string styles1 = "401";
        private string styles2 = "401";
        /// <summary>
        /// The same value is used by both modes. It is replaced with the chosen CreationTypeModel's
        /// title.
        /// </summary>
        private string resolution = "768:768";
        /// <summary>
        /// Empty means no image has been uploaded. ClickInput blocks mode 1 while it stays empty.
        /// </summary>
        private string imageUrl = "";
        public Absrtact()
        {
            InitializeComponent();
            this.DataContext = new PaintingViewModel();
        }

        private void ClickZhouyu(object sender, RoutedEventArgs e)
        {

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void GetTimeAfter()
        {

        }
        /// <summary>
        /// 点击示例填入输入框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickShili(object sender, MouseButtonEventArgs e)
        {
            // Assumes the sender is a Border whose child is a TextBlock, as the example items are
            // laid out.
            var text = ((sender as Border)!.Child as TextBlock)!.Text;
            inputText.Text = text;
        }
        /// <summary>
        /// 风格样式切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            var styleInfo = (sender as FrameworkElement)!.DataContext as PaintingModel;
            // The style is written into the slot of the mode that is currently active.
            if (type == 0)
            {
                styles1 = styleInfo.type;
            }
            else
            {
                styles2 = styleInfo.type;
            }
        }
        /// <summary>
        /// 分辨率切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Click2(object sender, RoutedEventArgs e)
        {

            var resolutionInfo = (sender as FrameworkElement)!.DataContext as CreationTypeModel;
            resolution = resolutionInfo.title;

        }

        private void ClickInput(object sender, RoutedEventArgs e)
        {
            // The checks run in this order, and each one stops at its first failure: empty prompt,
            // missing image in mode 1, no user id (opens login), membership status other than "1"
            // (opens the VIP page), then the daily count.
            if ("" == inputText.Text.Trim())
            {
                Growl.Info("请输入绘画需求");
                return;
            }
            if (imageUrl.Length == 0 && type == 1)
            {
                Growl.Info("请先上传图片");
                return;
            }
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                _mainWindow.ClickLogin(null, null);
                return;
            }
            if (UserInfo.GetSettingString("vipstatus") != "1")
            {
                _mainWindow.ClickVip(null, null);
                return;
            }
            // PaintingNum is held as a string and parsed here. Painting starts only if at least
            // one use remains.
            if (Int32.Parse(zenmevik.Common.APP.PaintingNum) >= 1)
            {
                StartPainting();
            }
            else
            {
                Growl.Info("当天使用次数已经用完");
            }

        }

        private async void StartPainting()
        {
            // "\r\n" becomes a comma before any lone "\n" or "\r" does. In the other order,
            // each Windows line break would turn into ",,". Example: "a\r\nb" and "a\nb" both
            // give "a,b".
            var prompt = inputText.Text.Replace("\r\n", ",")
                .Replace("\n", ",")
                .Replace("\r", ",");
            // The overlay and the disabled button stop a second request while this one is pending.
            // Both are restored after the result is handled.
            _mainWindow._loading.Visibility = Visibility.Visible;
            this._mainWindow._loading.TextBox.Text = "正在创作";
            CreateButton.IsEnabled = false;
            JObject param = new JObject();
            if (type == 0)
            {
                param.Add("styles", styles1);
            }
            else
            {
                param.Add("styles", styles2);
            }
            param.Add("resolution", resolution);
            if (type == 0)
            {
                ////文生图
                param.Add("prompt", prompt);
            }
            else
            {
                ////图生图
                param.Add("prompt", prompt);
                param.Add("inputUrl", imageUrl);
            }

            // A null result is reported as a server timeout below.
            JObject result = null;
            if (type == 0)
            {
                result = await NewRequestApi.text2Image(param);
            }
            else
            {
                result = await NewRequestApi.img2ImgCommon(param);
            }
            if (result != null)
            {
                // Success needs both code "0" and msg "SUCCESS"; code "0" with any other msg gets
                // the generic failure warning. Code "400" has its own message, and any other code
                // shows the server's msg when one is present.
                if (result["code"].ToString() == "0")
                {
                    if (result["msg"].ToString() == "SUCCESS")
                    {
                        JObject data = (JObject)result["data"];
                        // data.results is taken as an absolute image URI, which the Image loads
                        // directly.
                        this.resultImage.Source = new BitmapImage(new Uri(data["results"].ToString()));
                        this.DescText.Visibility = Visibility.Collapsed;
                        // The save button appears only after a successful result, so ClickSave
                        // normally sees a generated bitmap.
                        this.SaveBoder.Visibility = Visibility.Visible;
                        Login.GetTime();
                    }
                    else
                    {
                        Growl.Warning("生成失败,请检查是否有违规信息或联系客服");
                    }
                }
                else if (result["code"].ToString() == "400")
                {
                    Growl.Warning("图片检测不通过");
                }
                else if (result["msg"] != null)
                {
                    Growl.Warning(result["msg"].ToString());
                }
                else
                {
                    Growl.Warning("创作失败，请联系客服或稍后重试");
                }
            }
            else
            {
                Growl.Warning("服务器超时，请联系客服或稍后重试");
            }

            _mainWindow._loading.Visibility = Visibility.Collapsed;
            CreateButton.IsEnabled = true;
        }

        private void ClickSave(object sender, RoutedEventArgs e)
        {
            var sfd = new System.Windows.Forms.SaveFileDialog();

            DateTime jsTime = new DateTime(1970, 1, 1);
            // The default name is the current Unix time in whole seconds, so two saves within the
            // same second suggest the same name.
            var filename = ((long)(DateTime.UtcNow - jsTime).TotalSeconds).ToString();

            sfd.FileName = filename;  // 提供默认文件名
            sfd.DefaultExt = ".png";  // 提供默认文件类型
            sfd.Filter = "PNG Image (*.png)|*.png";

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // 保存图片到选择的文件路径
                using (Stream fileStream = sfd.OpenFile())
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    // The current Source is cast to BitmapSource and encoded as a single PNG
                    // frame.
                    encoder.Frames.Add(BitmapFrame.Create((BitmapSource)this.resultImage.Source));
                    encoder.Save(fileStream);
                }
                Growl.Info("图片保存成功");
            }
        }

        private void ClickWST(object sender, RoutedEventArgs e)
        {
            this.exmaple.Visibility = Visibility.Visible;
            this.TSTView.Visibility = Visibility.Collapsed;
            this.WSTScroll.Visibility = Visibility.Visible;
            this.TSTScroll.Visibility = Visibility.Collapsed;
            this.type = 0;
            inputText.Text = String.Empty;
            // The result area goes back to the placeholder image and the save button is hidden, so
            // an old result cannot be saved after switching.
            this.resultImage.Source = new BitmapImage(new Uri("/Assets/Images/create/kong.png", UriKind.Relative));
            this.DescText.Visibility = Visibility.Visible;
            this.SaveBoder.Visibility = Visibility.Collapsed;
        }

        private void ClickTST(object sender, RoutedEventArgs e)
        {
            this.exmaple.Visibility = Visibility.Collapsed;
            this.TSTView.Visibility = Visibility.Visible;
            this.TSTScroll.Visibility = Visibility.Visible;
            this.WSTScroll.Visibility = Visibility.Collapsed;
            this.type = 1;
            inputText.Text = String.Empty;
            this.resultImage.Source = new BitmapImage(new Uri("/Assets/Images/create/kong.png", UriKind.Relative));
            this.DescText.Visibility = Visibility.Visible;
            this.SaveBoder.Visibility = Visibility.Collapsed;

            // Entering image mode shows the upload prompt again and clears the stored URL, so an
            // image must be uploaded again.
            this.improtCopywritingOfImage_result.Visibility = Visibility.Visible;
            this.improtCopywritingOfImage_result2.Visibility = Visibility.Collapsed;
            this.imageUrl = String.Empty;

        }


        private void ChooseImprotCopywritingOfImage(object sender, MouseButtonEventArgs e)
        {
            // This local variable hides the field. The field is only set when the upload gives
            // back a non-empty URL, so a cancelled or failed pick keeps the earlier image.
            string imageUrl = UploadImage();
            if (!string.IsNullOrEmpty(imageUrl))
            {
                this.improtCopywritingOfImage_result.Visibility = Visibility.Collapsed;
                this.improtCopywritingOfImage_result2.Visibility = Visibility.Visible;
                this.imageUrl = imageUrl;
                this.ImageUpload.Source = new BitmapImage(new Uri(this.imageUrl));
            }
            
        }

        private void ClearText(object sender, MouseButtonEventArgs e)
        {
            this.inputText.Text = "";
        }

        private void inputText_TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = this.inputText.Text.Trim();
            // Counts characters after trimming, so "  ab " shows "2/200". This only displays the
            // count and does not limit input.
            var length = text.Count();
            count.Text = length.ToString() + "/200";
        }

        public static string UploadImage()
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = APP.AppName + "-选择图片";
            openFileDialog.RestoreDirectory = true;
            // Multiple files can be picked, but FileName gives only the first one, so only that
            // file is uploaded.
            openFileDialog.Multiselect = true;//允许多选
            openFileDialog.Filter = "图片|*.png;*.jpg;*.jpeg"; //限制类型   
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Growl.Info("图片上传中");
                string localFilePath = openFileDialog.FileName;
                // The limit is 8 × 1024 × 1024 = 8,388,608 bytes, and the check is strictly less
                // than. GetFileLength gives -1 for a missing file, which also passes.
                if (GetFileLength(localFilePath) < 1024 * 1024 * 8)
                {
                    string fileName = localFilePath.Substring(localFilePath.LastIndexOf("\\") + 1).Split(".")[0];//获取文件名称
                    DateTime currentTime = DateTime.Now;
                    // The object key is the date path, then the user id followed directly by the
                    // Unix seconds, then ".png" whatever the source format was. Month and day are
                    // not zero-padded, so March 5 gives ".../3/5/".
                    Uri resultImageUrl = AliyunOssUtil.upload("web2/winImage/" + currentTime.Year + "/" + currentTime.Month + "/" + currentTime.Day + "/" + APP.UserId + DateTimeOffset.Now.ToUnixTimeSeconds().ToString() + ".png", localFilePath);
                    Growl.Success("图片上传成功");
                    return resultImageUrl.ToString();
                }
                else
                {
                    System.Windows.MessageBox.Show("图片不能大于8M");
                    // An empty string means no upload, both here and when the dialog is cancelled.
                    // The caller checks for that.
                    return "";
                }

            }
            return "";
        }


        public static long GetFileLength(string filePath)
        {
            if (File.Exists(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                return fileInfo.Length;
            }
            // -1 marks a path that does not exist, since a real file length is never negative.
            return -1;
        }
    }
}
