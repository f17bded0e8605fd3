/*
 * Drives the application's main window: a frame named Page_Change switches between page objects
 * that the constructor creates once and keeps in fields, while other handlers build fresh pages
 * for a chosen template, work or document. Login, VIP and rights panels are OverlayAdorner
 * instances built in the Loaded handler and shown by adding them to the window's adorner layer.
 * State shared with the rest of the program flows through static APP values such as ShowType,
 * BreakOutput, MenuMark and DifferentMarket, and through UserInfo settings keyed by strings like
 * userid, vipStatus and templateDatas. Updates run from the update prompts through
 * downloadNewVersionAPP and its WebClient events to UpdateApp, which swaps the executable on disk.
 */
using zenmevik.Api;
using zenmevik.Common;
using zenmevik.Models;
using zenmevik.UserComponent;
using zenmevik.Utils;
using zenmevik.ViewModels;
using zenmevik.Views;
using HandyControl.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using zenmevik.Views.Ai;
using File = System.IO.File;
using DataGrid = System.Windows.Controls.DataGrid;
using TextBox = HandyControl.Controls.TextBox;
using Path = System.IO.Path;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using ScrollViewer = HandyControl.Controls.ScrollViewer;
using System.ComponentModel;
using System.Net;

namespace zenmevik
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        #region 创作中心

        //写作平台
        AiQuiz aiQuiz;
        /// <summary>
        /// Like aiQuiz above, each page field here is created once in the constructor and reused,
        /// so returning to a menu shows the same page object with whatever state it kept from the
        /// last visit.
        /// </summary>
        AiWrite aiWrite;
        Original original;
        Keyword keyword;
        Absrtact absrtact;
        Conversion conversion;
        Compare compare;
        Assistant assistant;
        MakeWorks makeWorks;    //创作模块
        WorkSpace workSpace;    //首页模块
        /// <summary>
        /// checkedMenu8 navigates to a new Extract it creates on each click rather than to this
        /// field, so that menu's page starts fresh every time.
        /// </summary>
        Extract extract;        //降重模块
        /// <summary>
        /// Shared with the login flow: changeLoginStatus and LoginOut both call RefreshData on this
        /// instance, so its contents follow the current login state.
        /// </summary>
        WorkList workList;      //最近作品
        /// <summary>
        /// A single settings view that ClickSet adds to stackPanel1 under the registered name
        /// "orgView" and closeSet removes again; the same object is reused on every open.
        /// </summary>
        OrgSetView orgView = new OrgSetView();
        /// <summary>
        /// Title of the template last picked through SelectOneOfAiWriter; the ShowMenuList handlers
        /// mark any template with this title as checked, and an empty string means nothing is
        /// marked.
        /// </summary>
        string title = "";
        /// <summary>
        /// Address returned by the report image upload; ShowReport resets it to empty and
        /// ClickReport sends it as the "url" field, empty when no image was chosen.
        /// </summary>
        string imageUrl = "";
        #endregion

        #region 用户相关

        //用户VIP模块
        private VipView vipView;

        //登录模块
        private LoginView loginView;
        /// <summary>
        /// Each overlay wraps one view and is shown by adding it to adornerLayer and hidden by
        /// removing it; all of them stay null until MainWindow_Loaded builds them.
        /// </summary>
        private OverlayAdorner adornerLogin;
        private OverlayAdorner adornerVip;
        private UserComponent.VipRightView vipRight;
        private OverlayAdorner adornerVipRight;
        private OverlayAdorner adornerEquity;
        /// <summary>
        /// The adorner layer found for the element named window; every Show and Close method for
        /// the overlays goes through this one layer.
        /// </summary>
        private AdornerLayer adornerLayer;

        #endregion



        public MainWindow()
        {
            // Must run first, because it creates the named elements (softName, Menu1, Page_Change
            // and the rest) that every following line touches.
            InitializeComponent();

            // The database is set up synchronously here, before any page is constructed, so pages
            // that read it in their constructors find it ready.
            SqliteHelperUtil.Instance.initDb();

            // All navigable pages are built up front; the menu handlers only navigate to these
            // existing instances.
            aiQuiz = new AiQuiz();
            aiWrite = new AiWrite();
            original = new Original();
            keyword = new Keyword();
            absrtact = new Absrtact();
            conversion = new Conversion();
            compare = new Compare();
            assistant = new Assistant();
            makeWorks = new MakeWorks();
            workSpace = new WorkSpace();
            extract = new Extract();
            workList =new WorkList();
            // Has to come after workList is created, since changeLoginStatus ends by calling
            // workList.RefreshData.
            changeLoginStatus();

            softName.Text = APP.AppName;

            // Called with null arguments to open the home page at start-up; the handler ignores
            // sender and event data, so this is the same as clicking the first menu item.
            this.checkedMenu1(null, null);
            // Caps the window height at the primary screen height, so the custom-chrome window
            // does not grow taller than that screen when maximized.
            MaxHeight = SystemParameters.PrimaryScreenHeight;

            //缩小
            windowMin.Click += (s, e) =>
            {
                WindowState = WindowState.Minimized;
            };
            //最大化
            windowMax.Click += (s, e) =>
            {
                // Toggles between Maximized and Normal; a minimized window is never in the
                // Maximized state here, so clicking this from any other state maximizes.
                if (this.WindowState == System.Windows.WindowState.Maximized)
                {
                    this.WindowState = System.Windows.WindowState.Normal;
                }
                else
                {
                    this.WindowState = System.Windows.WindowState.Maximized;
                }
            };
            //关闭
            windowClose.Click += (s, e) =>
            {
                this.Close();
            };            

            // The overlays need the window's adorner layer, so their creation is deferred to the
            // Loaded event instead of being done in the constructor.
            this.Loaded += MainWindow_Loaded;

            
        }
        /// <summary>
        /// Builds the login, VIP, VIP-rights and equity overlays around their views, all attached
        /// to the element named window, and then fires the start-up tracking call and user-info
        /// request.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            vipView = new VipView();
            loginView = new LoginView();
            // Looked up once the window has loaded; every later Add or Remove of an overlay relies
            // on this reference.
            adornerLayer = AdornerLayer.GetAdornerLayer(window);
            adornerLogin = new OverlayAdorner(window, loginView);
            adornerVip = new OverlayAdorner(window, vipView);
            vipRight = new UserComponent.VipRightView();
            adornerVipRight = new OverlayAdorner(window, vipRight);
            adornerEquity = new OverlayAdorner(window, new Equity());

            SnowplowUtil.Instance.Event(APP.ChatUrl, "首页");
            // Runs after every overlay exists, so anything it leads to that opens an overlay on
            // this window finds it built.
            Login.GetUserInfo();
            
        }

        /// <summary>
        /// Runs the same database setup as the constructor, but on a thread-pool thread through
        /// Task.Run so the caller's thread is not held while it works.
        /// </summary>
        private async void initDb()
        {
            await Task.Run(() =>
            {
                SqliteHelperUtil.Instance.initDb();
            });
        }

        //窗口移动位置
        public void windowMove(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove only works while the left mouse button is down, so this handler must stay
            // bound to a left-button-down event on the title area.
            DragMove();
        }
        public void CheckMinimized()
        {
            // Sets Normal whatever the current state, so a maximized window is also restored to
            // its normal size.
            WindowState = WindowState.Normal;
        }
        /// <summary>
        /// Refreshes the header from stored settings: the user is treated as logged in only when
        /// userid is neither null nor empty. The avatar comes from the stored image address or the
        /// bundled default, and the VIP badge shows only when vipStatus is exactly "1".
        /// </summary>
        public void changeLoginStatus()
        {
            if (UserInfo.GetSettingString("userid") != null && "" != UserInfo.GetSettingString("userid"))
            {
                userName.Text = UserInfo.GetSettingString("userid");
                // An empty stored image address falls back to the packaged default avatar; a
                // non-empty one is loaded as an absolute URI.
                if (UserInfo.GetSettingString("userImage").Length > 0)
                {
                    userImage.Source = new BitmapImage(new Uri(UserInfo.GetSettingString("userImage")));

                }
                else
                {
                    userImage.Source = new BitmapImage(new Uri("../Assets/images/avatar.png", UriKind.Relative));
                }

                // Only the string "1" counts as VIP; any other stored value, including empty,
                // hides the badge.
                if ("1" == UserInfo.GetSettingString("vipStatus"))
                { 
                    vipSignImage.Visibility = Visibility.Visible;
                }

                else {
                    vipSignImage.Visibility = Visibility.Hidden;
                }

                userImage.Visibility = Visibility.Visible;
            }
            else
            {
                // The logged-out branch only hides the badge and leaves userName and userImage as
                // they were; LoginOut resets those itself.
                vipSignImage.Visibility = Visibility.Hidden;
            }

            this.ShowStatus();
            // The recent-works list is reloaded on every status change so it matches the user now
            // logged in or out.
            this.workList.RefreshData();
        }
        public void GetTimeAfter()
        {
            // Forwards to the single absrtact page instance, the same object that checkedMenu5
            // navigates to.
            this.absrtact.GetTimeAfter();
        }
        private void ShowStatus()
        {
           

        }
        #region 导航栏
        /// <summary>
        /// Each menu handler sets APP.ShowType to a code one less than the menu number (menu 1
        /// gives "0", menu 9 gives "8"), resets APP.BreakOutput to "0", and navigates the frame to
        /// its page.
        /// </summary>
        public void checkedMenu1(object sender, RoutedEventArgs e)
        {

            // Set in code as well, so the highlighted menu matches even when this runs from the
            // constructor instead of a click.
            Menu1.IsChecked = true;
            // The logo is reloaded from APP.LogoImage as a relative resource only when the home
            // menu is chosen.
            LogoImage.Source = new BitmapImage(new Uri(APP.LogoImage, UriKind.Relative));

            APP.ShowType = "0";
            APP.BreakOutput = "0";
            this.ShowStatus();
            // Navigates to the shared workSpace instance, so the home page keeps its state between
            // visits.
            Page_Change.NavigationService.Navigate(workSpace);

        }

        public void checkedMenu2(object sender, RoutedEventArgs e)
        {
            // Checked explicitly because ShowMenu and other code call this handler directly to
            // return to this menu.
            Menu2.IsChecked = true;
            APP.ShowType = "1";
            APP.BreakOutput = "0";
            this.ShowStatus();
            Page_Change.NavigationService.Navigate(makeWorks);

        }

        public void checkedMenu3(object sender, RoutedEventArgs e)
        {
            // Unlike menus 1, 2 and 6, this handler does not set its menu item's IsChecked; the
            // highlight comes only from the click itself.
            APP.ShowType = "2";
            APP.BreakOutput = "0";
            this.ShowStatus();
            Page_Change.NavigationService.Navigate(conversion);
        }
        public void checkedMenu4(object sender, RoutedEventArgs e)
        {
            APP.ShowType = "3";
            APP.BreakOutput = "0";
            this.ShowStatus();
            Page_Change.NavigationService.Navigate(aiQuiz);
        }

        /// <summary>
        /// Private like checkedMenu7, so it is reached only as an event handler from this window's
        /// markup, not from other classes.
        /// </summary>
        private void checkedMenu5(object sender, RoutedEventArgs e)
        {
            APP.ShowType = "4";
            APP.BreakOutput = "0";
            this.ShowStatus();
            Page_Change.NavigationService.Navigate(absrtact);
        }

        public void checkedMenu6(object sender, RoutedEventArgs e)
        {
            // Besides the shared settings, menu 6 resets the original page to no selected work
            // before showing it.
            Menu6.IsChecked = true;
            APP.ShowType = "5";
            APP.BreakOutput = "0";
            this.ShowStatus();
            // Passing null clears any work loaded earlier through GoWorkDetailPage, so the page
            // opens empty from the menu.
            original.ChooseOriginalModel(null);
            Page_Change.NavigationService.Navigate(original);
        }
        /// <summary>
        /// Builds a new AiQuizCon for the given model on every call and copies the model's title
        /// into the page header before navigating.
        /// </summary>
        public void GoCreationPage(AssistantModel model)
        {
            var page=new AiQuizCon(model);
            page.TitleName.Text=model.title;
            Page_Change.NavigationService.Navigate(page);
        }
        /// <summary>
        /// Builds a new Document page; ChooseMenuList runs before navigation, so the page is set up
        /// by the time it is shown.
        /// </summary>
        public void GoDocumentPage(DocumentsModel model)
        {
            var page = new Document(model);
            page.TitleName.Text = model.title;
            page.ChooseMenuList();
            Page_Change.NavigationService.Navigate(page);
        }
        /// <summary>
        /// Opens a saved work by its type: 0 opens a new CustomizeAiPage for its prompt, 1 loads it
        /// into the shared original page, and 2 opens a new Document for its prompt. Any other type
        /// value does nothing.
        /// </summary>
        public void GoWorkDetailPage(WritingModel model)
        {
            if (model.type==0)
            {
                // MenuMark is set to "8" before the page is built; the check further down can only
                // see "2" if the page setup in between changes it.
                APP.MenuMark = "8";

                CreationModel creationModel = new CreationModel();
                // The content model is looked up by promptId before the login check, so the lookup
                // happens even when the user is then sent to log in.
                CreationContentModel contentModel =
                  creationModel.GetCreationContentModel(model.promptId);
                // An empty or whitespace-only userid means logged out: the login overlay opens and
                // no page is shown.
                if (UserInfo.GetSettingString("userid").Trim().Length == 0)
                {
                    this.ClickLogin(null, null);
                    return;
                }


                var page = new CustomizeAiPage();
                // The work is handed to the page before navigation, and ChooseOneOfMenuList runs
                // after navigation with the content model found for the prompt.
                page.writingModel = model;
                Page_Change.NavigationService.Navigate(page);
                page.ChooseOneOfMenuList(contentModel);

                // Highlights the creation menu only when the page setup has switched MenuMark to
                // "2".
                if (APP.MenuMark == "2")
                {
                    Menu2.IsChecked = true;
                }

            }
            else if(model.type == 1)
            {
                this.ShowStatus();
                // Unlike checkedMenu6, which passes null, the saved work is passed in so the
                // original page opens with it loaded.
                original.ChooseOriginalModel(model);
                Page_Change.NavigationService.Navigate(original);
            }
            else if (model.type == 2)
            {
                CreationModel creationModel = new CreationModel();
                // Type 2 works are reopened from the document model found by promptId, and the
                // page title comes from that model rather than from the work.
                var documentModel =
                  creationModel.GetDocumentModel(model.promptId);
                var page=new Document(documentModel);
                page.TitleName.Text = documentModel.title;
                // The work is attached before ChooseMenuList and navigation, so both see which
                // saved work the page belongs to.
                page.writingModel = model;
                page.ChooseMenuList();
                Page_Change.NavigationService.Navigate(page);
            }
        }

        private void checkedMenu7(object sender, RoutedEventArgs e)
        {
            // ShowType "6" for menu 7 follows the same number-minus-one rule as the other menu
            // handlers.
            APP.ShowType = "6";
            APP.BreakOutput = "0";
            this.ShowStatus();
            Page_Change.NavigationService.Navigate(compare);
        }



        public void checkedMenu8(object sender, RoutedEventArgs e)
        {
            APP.ShowType = "7";
            APP.BreakOutput = "0";
            this.ShowStatus();
            // A local Extract hides the field of the same name, so each click shows a newly built
            // page instead of the shared one.
            Extract extract = new Extract();
            Page_Change.NavigationService.Navigate(extract);
        }

        public void checkedMenu9(object sender, RoutedEventArgs e)
        {
            APP.ShowType = "8";
            APP.BreakOutput = "0";
            this.ShowStatus();
            // Navigates to the shared workList, the same instance that login and logout refresh.
            Page_Change.NavigationService.Navigate(workList);
        }
        #endregion

        #region 用户中心

        //开通VIP
        public void ClickVip(object sender, MouseButtonEventArgs e)
        {
            // The login overlay is null until the window has loaded; when present it is taken down
            // so the VIP overlay is not stacked over it.
            if (adornerLogin != null)
            {
                adornerLayer.Remove(adornerLogin);
            }
            // Removing before adding keeps the VIP overlay from being added a second time when it
            // is opened again while already showing.
            adornerLayer.Remove(adornerVip);
            adornerLayer.Add(adornerVip);
            // The VIP view reloads its data each time the overlay is opened.
            vipView.RefreshVip();
        }

        public void CloseVip() {
            // Only removes the overlay; the VIP view keeps its state for the next ClickVip.
            adornerLayer.Remove(adornerVip);
        }
        //点击系统设置
        public void ClickSet()
        {
            // The name is registered so closeSet can find the view later with FindName; a second
            // registration of the same name throws, so closeSet must unregister it.
            this.stackPanel1.RegisterName("orgView", orgView);
            this.stackPanel1.Children.Add(orgView);
            // closeSet is handed to the view as its close callback, which is how the panel is
            // removed again.
            orgView.closeSet = closeSet;
        }
        /// <summary>
        /// Close callback for the settings view: the argument is not used. It finds the view by its
        /// registered name, refreshes the original page's dictionary, then removes and unregisters
        /// the view.
        /// </summary>
        private void closeSet(string s)
        {
            OrgSetView orgView = this.stackPanel1.FindName("orgView") as OrgSetView;
            //刷新文档格式列表
            original.ChangeDict();

          
            
            // The view is removed and its name unregistered, so the next ClickSet can add it and
            // register the name again without an error.
            this.stackPanel1.Children.Remove(orgView);
            this.stackPanel1.UnregisterName("orgView");

        }

        //打开登录界面
        public void ClickLogin(object sender, MouseButtonEventArgs e)
        {
            // A non-empty userid opens the user pop-up menu; otherwise the login overlay is shown
            // and getInfo is wired as its close callback.
            if (UserInfo.GetSettingString("userid").Length > 0)
            {
                this.showChooseUserInfoPopop.IsOpen = true;
            }
            else
            {
                adornerLayer.Add(adornerLogin);
                // The callback is set every time login opens; LoginView calls it on close so the
                // overlay is removed and the header refreshed.
                loginView.closeLogin = getInfo;
            }
        }
        /// <summary>
        /// Close callback for the login view: the string argument is not used. It removes the login
        /// overlay and reloads the header and recent works from the stored settings.
        /// </summary>
        private void getInfo(string s)
        {
            adornerLayer.Remove(adornerLogin);
            this.changeLoginStatus();
        }

        //查看会员权益
        public void ShowVipRight()
        {
            // Adds the VIP-rights overlay built in MainWindow_Loaded; CloseVipRight removes the
            // same object.
            adornerLayer.Add(adornerVipRight);

        }
        public void CloseVipRight()
        {
            // Removing only hides the overlay; the same VipRightView is reused the next time.
            adornerLayer.Remove(adornerVipRight);
        }

        //会员权益
        public void ShowEquityPopup()
        {
            // Shows the equity overlay, whose Equity view was created once in MainWindow_Loaded
            // and is reused on every opening.
            adornerLayer.Add(adornerEquity);
        }
        public void CloseEquityPopup()
        {
            adornerLayer.Remove(adornerEquity);
        }
        #endregion
        #region 个人中心菜单
        private void userInfoMenu1MouseEnter(object sender, MouseEventArgs e)
        {
            // Each personal menu item carries its icon path in Tag: entering switches to the
            // variant whose name ends in 1, and leaving restores the plain icon.
            this.userInfoMenu_1.Tag = "/Assets/Images/myicon11.png";
        }

        private void userInfoMenu1MouseLeave(object sender, MouseEventArgs e)
        {
            this.userInfoMenu_1.Tag = "/Assets/Images/myicon1.png";
        }

        private void userInfoMenu2MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover swap for the second item, between myicon21 and myicon2.
            this.userInfoMenu_2.Tag = "/Assets/Images/myicon21.png";
        }

        private void userInfoMenu2MouseLeave(object sender, MouseEventArgs e)
        {
            this.userInfoMenu_2.Tag = "/Assets/Images/myicon2.png";
        }

        private void userInfoMenu3MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover swap for the third item, between myicon31 and myicon3.
            this.userInfoMenu_3.Tag = "/Assets/Images/myicon31.png";
        }

        private void userInfoMenu3MouseLeave(object sender, MouseEventArgs e)
        {
            this.userInfoMenu_3.Tag = "/Assets/Images/myicon3.png";
        }

        private void userInfoMenu4MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover swap for the fourth item, between myicon41 and myicon4.
            this.userInfoMenu_4.Tag = "/Assets/Images/myicon41.png";
        }

        private void userInfoMenu4MouseLeave(object sender, MouseEventArgs e)
        {
            this.userInfoMenu_4.Tag = "/Assets/Images/myicon4.png";
        }
        #endregion
        #region 用户个人中心
        /// <summary>
        /// 获取用户信息
        /// </summary>
        private void ShowUserInfo1(object sender, RoutedEventArgs e)
        {
            this.showChooseUserInfoPopop.IsOpen = false;//关闭个人弹框菜单
            // The cover and user panel are shown first, then the panel reloads its data and is
            // switched to its first tab.
            this.ShowUserInfo(null, null);
            this.userInfo.initUserInfo();
            this.userInfo.RadioButton1_Checked(null, null);

        }
        private void ShowUserInfo2(object sender, RoutedEventArgs e)
        {
            this.showChooseUserInfoPopop.IsOpen = false;//关闭个人弹框菜单
            this.ShowUserInfo(null, null);
            this.userInfo.initUserInfo();
            // Same sequence as ShowUserInfo1, ending on the second tab.
            this.userInfo.RadioButton2_Checked(null, null);

        }
        private void ShowUserInfo3(object sender, RoutedEventArgs e)
        {
            this.showChooseUserInfoPopop.IsOpen = false;//关闭个人弹框菜单
            this.ShowUserInfo(null, null);
            this.userInfo.initUserInfo();
            // Same sequence, but this entry opens the panel on RadioButton4 rather than a third
            // tab.
            this.userInfo.RadioButton4_Checked(null, null);
        }
        private void ShowUserInfo(object sender, MouseButtonEventArgs e)
        {

            // The cover and the user panel are shown together; CloseShowUserinfo and LoginOut hide
            // them together.
            this.showCover.Visibility = Visibility.Visible;
            this.showUserinfo.Visibility = Visibility.Visible;

        }
        public void CloseShowUserinfo()
        {
            // Uses Hidden, while LoginOut uses Collapsed for the same two elements; either way
            // both are no longer shown.
            this.showCover.Visibility = Visibility.Hidden;
            this.showUserinfo.Visibility = Visibility.Hidden;
        }
        //退出登录
        public void LoginOut(object sender, RoutedEventArgs e)
        {
            // The server is told about the logout before the local settings are cleared.
            RequestApi.UserLogout(null);
            // Every stored user field is set to an empty string, which the login checks elsewhere
            // (Length or comparison with "") read as logged out.
            UserInfo.UpdateSettingString("userid", string.Empty);
            UserInfo.UpdateSettingString("vipStatus", string.Empty);
            UserInfo.UpdateSettingString("vipendtime", string.Empty);
            UserInfo.UpdateSettingString("userName", string.Empty);
            UserInfo.UpdateSettingString("userImage", string.Empty);
            UserInfo.UpdateSettingString("telephone", string.Empty);
            UserInfo.UpdateSettingString("sid", string.Empty);
            // The pop-up menu is closed, and then the header is reset to the default avatar and
            // the login prompt text without calling changeLoginStatus.
            this.showChooseUserInfoPopop.IsOpen = false;

            this.userImage.Source = new BitmapImage(new Uri("../Assets/images/avatar.png", UriKind.Relative));
            this.userName.Text = "登录/注册";
            this.vipSignImage.Visibility = Visibility.Collapsed;


            // Any open user panel and its cover are collapsed, since they would show the details
            // of the user who just logged out.
            this.showCover.Visibility = Visibility.Collapsed;
            this.showUserinfo.Visibility = Visibility.Collapsed;

            // The recent-works list is reloaded so it no longer shows the previous user's works.
            workList.RefreshData();
        }

        #endregion

        #region 检查更新app
        //强制更新
        public void mandatoryUpdate()
        {
            // The forced-update prompt shows over the cover; no close handler for it is shown
            // here, unlike the optional prompt.
            this.showMandatoryUpdatePopup.Visibility = Visibility.Visible;
            this.showCover.Visibility = Visibility.Visible;
        }
        //提示更新
        public void upgrade()
        {
            // The optional prompt also uses the cover; CloseshowUpgradePopup hides both again.
            this.showUpgradePopup.Visibility = Visibility.Visible;
            this.showCover.Visibility = Visibility.Visible;
        }
        #region 下载并更新APP
        //下载失败时重新显示的更新弹框
        private UIElement updatePopup;
        /// <summary>
        /// Starts downloading the new version: it remembers which update prompt was open, swaps the
        /// prompts for the progress panel, picks the file name and download address from
        /// APP.DifferentMarket ("0" to "5"), and saves into the current working directory.
        /// </summary>
        private void downloadNewVersionAPP(object sender, MouseButtonEventArgs e)
        {
            // The forced prompt wins when visible; otherwise the optional one is remembered, so a
            // failed download reopens the same prompt the user came from.
            updatePopup = this.showMandatoryUpdatePopup.Visibility == Visibility.Visible ? this.showMandatoryUpdatePopup : this.showUpgradePopup;

            //显示下载进度弹框、关闭提示更新弹框
            this.showUpgradePopup.Visibility = Visibility.Collapsed;
            this.showMandatoryUpdatePopup.Visibility = Visibility.Collapsed;
            this.showDownloadPropress.Visibility = Visibility.Visible;

            // The client raises progress and completion events to the handlers attached below
            // while the window stays responsive.
            WebClient webclient = new WebClient();
            //这个地址取自线上
            string url = string.Empty;
            // Each market code selects its own update file; the same code must select the matching
            // name in the file-name and save-path tables below and in UpdateApp.
            if (APP.DifferentMarket == "0")
            {
                url = "https://updates.example/windows/app/aiwrite_update.new";
            }
            if (APP.DifferentMarket == "1")
            {
                url = "https://updates.example/windows/app/aiwrite360_update.new";
            }
            if (APP.DifferentMarket == "2")
            {
                url = "https://updates.example/windows/app/aiwriteHuaWei_update.new";
            }
            if (APP.DifferentMarket == "3")
            {
                url = "https://updates.example/windows/app/aiwriteLenovo_update.new";
            }
            if (APP.DifferentMarket == "4")
            {
                url = "https://updates.example/windows/app/aiwriteJinShan_update.new";
            }
            if (APP.DifferentMarket == "5")
            {
                url = "https://updates.example/windows/app/aiwriteOthers_update.new";
            }
            // When the "updates" setting is non-empty, it replaces the default host prefix of the
            // chosen address and keeps the file path; an empty setting leaves the address as
            // chosen.
            string updates = UserInfo.GetSettingString("updates");
            string newUrl = updates.Length > 0 ? url.Replace("https://updates.example", updates) : url;// 需要下载的URI

            // The working directory, not the executable's folder, holds the download; UpdateApp
            // looks for the file in the same directory, so the two must agree.
            string currentProjectDirectory = System.IO.Directory.GetCurrentDirectory();

            // 文件保存的路径
            string savePath = "";

            // 文件名
            string fileName = "";

            // The file name is passed to DownloadFileAsync as its user-state token, which comes
            // back on the progress and completion events.
            if (APP.DifferentMarket == "0")
            {
                fileName = "aiwrite_update.new";
            }
            if (APP.DifferentMarket == "1")
            {
                fileName = "aiwrite360_update.new";
            }
            if (APP.DifferentMarket == "2")
            {
                fileName = "aiwriteHuaWei_update.new";
            }
            if (APP.DifferentMarket == "3")
            {
                fileName = "aiwriteLenovo_update.new";
            }
            if (APP.DifferentMarket == "4")
            {
                fileName = "aiwriteJinShan_update.new";
            }
            if (APP.DifferentMarket == "5")
            {
                fileName = "aiwriteOthers_update.new";
            }

            // The save path joins the working directory with the same name as the downloaded file,
            // so UpdateApp can build it again without sharing state with this method.
            if (APP.DifferentMarket == "0")
            {
                savePath = Path.Combine(currentProjectDirectory, "aiwrite_update.new");
            }
            if (APP.DifferentMarket == "1")
            {
                savePath = Path.Combine(currentProjectDirectory, "aiwrite360_update.new");
            }
            if (APP.DifferentMarket == "2")
            {
                savePath = Path.Combine(currentProjectDirectory, "aiwriteHuaWei_update.new");
            }
            if (APP.DifferentMarket == "3")
            {
                savePath = Path.Combine(currentProjectDirectory, "aiwriteLenovo_update.new");
            }
            if (APP.DifferentMarket == "4")
            {
                savePath = Path.Combine(currentProjectDirectory, "aiwriteJinShan_update.new");
            }
            if (APP.DifferentMarket == "5")
            {
                savePath = Path.Combine(currentProjectDirectory, "aiwriteOthers_update.new");
            }
            // 当一个文件下载进度发生改变的时候发生
            webclient.DownloadProgressChanged += wc_DownloadProgressChanged;

            // Both handlers are attached before the download starts, so no progress or completion
            // event is raised before they are in place.
            webclient.DownloadFileCompleted += wc_DownloadFileCompleted;

            // 下载过程中不要锁死界面
            webclient.DownloadFileAsync(new Uri(newUrl), savePath, fileName);

            webclient.Dispose();

        }
        /// <summary>
        /// Progress callback: the bar's range is set to the total size and its value to the bytes
        /// received so far, and the percentage label is updated, each time an event arrives.
        /// </summary>
        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // 可以下载进度条更新
            this.proBarDownLoad.Minimum = 0;

            // The byte counts are 64-bit; they are cast to int for the bar.
            this.proBarDownLoad.Maximum = (int)e.TotalBytesToReceive;

            this.proBarDownLoad.Value = (int)e.BytesReceived;

            // Example: 3,000,000 of 6,000,000 bytes gives ProgressPercentage 50, so the label
            // reads "50%".
            lblPercent.Text = e.ProgressPercentage.ToString() + "%";//下载百分比

        }
        // 下载完毕做的事情
        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {

            // The progress panel is hidden in every outcome before success or failure is decided.
            this.showDownloadPropress.Visibility = Visibility.Collapsed;
            // 下载失败或取消时不提示安装，回到原来的更新弹框重新下载
            if (e.Error != null || e.Cancelled)
            {
                // On error or cancel a notice is shown and the remembered prompt reopens; the
                // cover was never hidden, so the prompt appears on it again.
                HandyControl.Controls.Growl.Info("下载失败，请稍后重试", "");
                updatePopup.Visibility = Visibility.Visible;
                return;
            }
            // Only a finished download reaches this point and shows the completion panel.
            this.showDownloadComplete.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Closes the optional prompt and its cover and also closes the settings pop-up, so
        /// dismissing the update leaves no pop-up open.
        /// </summary>
        private void CloseshowUpgradePopup(object sender,MouseButtonEventArgs e)
        {
            this.showSetPopup.IsOpen = false;
            this.showUpgradePopup.Visibility = Visibility.Collapsed;
            this.showCover.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Installs the downloaded file: after checking it exists it closes the window, renames the
        /// running AppName.exe to AppName.old, moves the download into the exe's place and starts
        /// it. Any exception shows its message and opens the web site instead.
        /// </summary>
        private void UpdateApp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The working directory must match the one downloadNewVersionAPP saved to, or the
                // check below finds no file.
                var currentProjectDirectory = System.IO.Directory.GetCurrentDirectory();
                // 构建目标文件夹路径
                var savePath="";
                // 构建目标文件夹路径
                if (APP.DifferentMarket == "0")
                {
                    savePath = Path.Combine(currentProjectDirectory, "aiwrite_update.new");
                }
                if (APP.DifferentMarket == "1")
                {
                    savePath = Path.Combine(currentProjectDirectory, "aiwrite360_update.new");
                }
                if (APP.DifferentMarket == "2")
                {
                    savePath = Path.Combine(currentProjectDirectory, "aiwriteHuaWei_update.new");
                }
                if (APP.DifferentMarket == "3")
                {
                    savePath = Path.Combine(currentProjectDirectory, "aiwriteLenovo_update.new");
                }
                if (APP.DifferentMarket == "4")
                {
                    savePath = Path.Combine(currentProjectDirectory, "aiwriteJinShan_update.new");
                }
                if (APP.DifferentMarket == "5")
                {
                    savePath = Path.Combine(currentProjectDirectory, "aiwriteOthers_update.new");
                }
                // Example: with AppName "Writer", oldAppPath is Writer.exe and backup is
                // Writer.old in the working directory.
                string oldAppPath = Path.Combine(currentProjectDirectory, APP.AppName + ".exe");
                string backup = Path.Combine(currentProjectDirectory, APP.AppName + ".old");
                // 没有下载好的新版本时不动原程序
                if (!File.Exists(savePath))
                {
                    throw new System.IO.FileNotFoundException("更新文件不存在，请重新下载", savePath);
                }
                this.Close();
                // File.Move fails when the target already exists, so an older backup is deleted
                // first.
                if (File.Exists(backup))
                {
                    File.Delete(backup);
                }
                // The old executable is moved aside first to free its name, and only then is the
                // download moved into that name and started.
                File.Move(oldAppPath, backup);
                File.Move(savePath, oldAppPath);
                Process.Start(oldAppPath);
            }
            catch (Exception exc)
            {
                // Every failure in the steps above, including the missing-file case, ends here
                // with its message and then opens the web site.
                System.Windows.MessageBox.Show(exc.Message);
                System.Diagnostics.Process.Start("explorer.exe", APP.WebAIWrite);
            }
        }
        #endregion
        #endregion

        #region 在线客服
        /// <summary>
        /// Loads the small image from a relative path, then closes and reopens the pop-up so a
        /// repeated hover starts from the closed state.
        /// </summary>
        private void ShowAppletPopup(object sender, MouseEventArgs e)
        {
            this.SamllImage.Source = new BitmapImage(new Uri(APP.SmallImage, UriKind.Relative));
            this.showAppletPopup.IsOpen = false;
            this.showAppletPopup.IsOpen = true;
        }
        private void CloseShowAppletPopup(object sender, MouseEventArgs e)
        {

            // The pop-up closes when the mouse leaves its trigger.
            this.showAppletPopup.IsOpen = false;


        }
        /// <summary>
        /// For the app id "winaiw" the customer-service page opens in the browser with the app id
        /// and userid as query parameters; any other app id shows the service image in a pop-up
        /// instead.
        /// </summary>
        private void ShowServeWechatPopup(object sender, MouseEventArgs e)
        {
            if ("winaiw" == APP.AppId)
            {
                // Example: app id "winaiw" and userid "u1" give APP.WebAIWrite followed by
                // sdkCrmSenior.html?name=winaiw&userid=u1; a logged-out user sends an empty
                // userid.
                var url = APP.WebAIWrite + "sdkCrmSenior.html"+"?name="+ APP.AppId +"&userid="+ UserInfo.GetSettingString("userid");
                Process.Start("explorer.exe", url);
            }
            else
            {
                // KefuImage is loaded as an absolute URI, while SmallImage above is relative, so
                // the two settings must hold addresses of those kinds.
                this.KefuImage.Source = new BitmapImage(new Uri(APP.KefuImage));
                this.showServeWechatPopup.IsOpen = false;
                this.showServeWechatPopup.IsOpen = true;
            }

        }
        private void CloseShowServeWechatPopup(object sender, MouseEventArgs e)
        {
            // Closing on mouse leave pairs with the reopen in ShowServeWechatPopup.
            this.showServeWechatPopup.IsOpen = false;

        }

        private void ClickWeb(object sender, MouseButtonEventArgs e)
        {
            // Passes the site address to explorer.exe, which opens it in the default browser.
            System.Diagnostics.Process.Start("explorer.exe", APP.WebAIWrite);
        }
        #endregion

        #region 智能创作
        public void ShowAiMenu()
        {
            // The template menu and the main menu replace each other; exactly one of the two is
            // left visible.
            this.aiMenu.Visibility = Visibility.Visible;
            this.menu.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns from the template menu to the main menu and selects the creation page through
        /// checkedMenu2.
        /// </summary>
        public void ShowMenu(object sender,MouseButtonEventArgs e)
        {
            this.aiMenu.Visibility = Visibility.Collapsed;
            this.menu.Visibility = Visibility.Visible;
            this.checkedMenu2(null, null);
        }

        /// <summary>
        /// Accordion group 0: when its expand button is showing, templates of type "1" are read
        /// from the templateDatas setting, the one whose title matches the remembered title is
        /// checked, and ChangeStatus("0") opens this group while closing the rest. Otherwise only
        /// this group is collapsed.
        /// </summary>
        private void ShowMenuList0(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList0.Visibility == Visibility.Visible)
            {
                // The JSON is deserialized on each expansion, so these are new objects and checked
                // flags set on an earlier expansion do not carry over.
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "1").ToList();
                // An empty remembered title skips the marking, so no entry is checked by this
                // code.
                if (title!="")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }


                }

                this.menuList0_.ItemsSource = templates;
                ChangeStatus("0");

            }
            else
            {
                // Collapsing touches only this group; the other groups keep their current state.
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Group 1 follows the same pattern with template type "2", bound to menuList1_ and opened
        /// by ChangeStatus("1"); list index n always pairs with type n+1.
        /// </summary>
        private void ShowMenuList1(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList1.Visibility == Visibility.Visible)
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "2").ToList();
                if (title != "")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }

                }
                this.menuList1_.ItemsSource = templates;
                ChangeStatus("1");

            }
            else
            {
                // Collapses group 1 alone, restoring its expand button.
                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Group 2 uses template type "3", menuList2_ and ChangeStatus("2").
        /// </summary>
        private void ShowMenuList2(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList2.Visibility == Visibility.Visible)
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "3").ToList();
                if (title != "")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }

                }
                this.menuList2_.ItemsSource = templates;
                ChangeStatus("2");

            }
            else
            {
                // Collapses group 2 alone.
                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Group 3 uses template type "4", menuList3_ and ChangeStatus("3").
        /// </summary>
        private void ShowMenuList3(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList3.Visibility == Visibility.Visible)
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "4").ToList();
                if (title != "")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }

                }
                this.menuList3_.ItemsSource = templates;
                ChangeStatus("3");

            }
            else
            {
                // Collapses group 3 alone.
                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Group 4 uses template type "5", menuList4_ and ChangeStatus("4").
        /// </summary>
        private void ShowMenuList4(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList4.Visibility == Visibility.Visible)
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "5").ToList();
                if (title != "")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }

                }
                this.menuList4_.ItemsSource = templates;
                ChangeStatus("4");

            }
            else
            {
                // Collapses group 4 alone.
                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Group 5 uses template type "6", menuList5_ and ChangeStatus("5").
        /// </summary>
        private void ShowMenuList5(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList5.Visibility == Visibility.Visible)
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "6").ToList();
                if (title != "")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }

                }
                this.menuList5_.ItemsSource = templates;
                ChangeStatus("5");

            }
            else
            {
                // Collapses group 5 alone.
                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Group 6 uses template type "7", menuList6_ and ChangeStatus("6").
        /// </summary>
        private void ShowMenuList6(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList6.Visibility == Visibility.Visible)
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "7").ToList();
                if (title != "")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }

                }
                this.menuList6_.ItemsSource = templates;
                ChangeStatus("6");

            }
            else
            {
                // Collapses group 6 alone.
                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Group 7, the last, uses template type "8", menuList7_ and ChangeStatus("7").
        /// </summary>
        private void ShowMenuList7(object sender, MouseButtonEventArgs e)
        {
            if (this.showMenuList7.Visibility == Visibility.Visible)
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "8").ToList();
                if (title != "")
                {
                    foreach (var model in templates)
                    {
                        if (model.title == title)
                        {
                            model.IsChecked = true;
                        }
                    }

                }
                this.menuList7_.ItemsSource = templates;
                ChangeStatus("7");

            }
            else
            {
                // Collapses group 7 alone.
                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Handler for a template item: the clicked element's DataContext is the template, a new
        /// CustomizeAiPage is shown and then told which template to load. The remembered title is
        /// not changed here.
        /// </summary>
        private void SelectAiWriter(object sender,RoutedEventArgs e)
        {
            APP.BreakOutput = "0";
            CreationContentModel creationModel = (sender as FrameworkElement).DataContext as CreationContentModel;

            CustomizeAiPage aiPage = new CustomizeAiPage();

            // Navigation happens before ChooseOneOfMenuList, so the page is already the frame's
            // content when it loads the template.
            Page_Change.NavigationService.Navigate(aiPage);

            aiPage.ChooseOneOfMenuList(creationModel);
        }
        /// <summary>
        /// Opens a template from elsewhere in the app: it switches to the template menu, shows a
        /// new page, remembers the title, fills and opens the matching group, and finally loads the
        /// template into the page.
        /// </summary>
        public void SelectOneOfAiWriter(CreationContentModel templateModel)
        {
            this.ShowAiMenu();
            CustomizeAiPage aiPage = new CustomizeAiPage();
            Page_Change.NavigationService.Navigate(aiPage);
            // Stored so that expanding this group again later marks the same template as checked.
            this.title=templateModel.title;
            // Template type n maps to list n-1; for example type "3" fills menuList2_ and calls
            // ChangeStatus("2"). A type outside "1" to "8" changes no group but the page still
            // loads the template.
            if (templateModel.type == "1")
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "1").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }
                this.menuList0_.ItemsSource = templates;
                ChangeStatus("0");

            }
            else if (templateModel.type == "2")
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "2").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }
                this.menuList1_.ItemsSource = templates;
                ChangeStatus("1");
            }
            else if(templateModel.type == "3")
            {
                List<CreationContentModel> templates =
             JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
          .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "3").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }
                this.menuList2_.ItemsSource = templates;
                ChangeStatus("2");
            } 
            else if(templateModel.type == "4")
            {
                List<CreationContentModel> templates =
            JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
         .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "4").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }
                this.menuList3_.ItemsSource = templates;
                ChangeStatus("3");
            }
            else if(templateModel.type == "5")
            {
                List<CreationContentModel> templates =
            JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
         .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "5").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }
                this.menuList4_.ItemsSource = templates;
                ChangeStatus("4");
            }
            else if(templateModel.type == "6")
            {
                List<CreationContentModel> templates =
            JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
         .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "6").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }
                this.menuList5_.ItemsSource = templates;
                ChangeStatus("5");
            }
            else if(templateModel.type == "7")
            {
                List<CreationContentModel> templates =
            JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
         .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "7").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }

                this.menuList6_.ItemsSource = templates;
                ChangeStatus("6");
            }
            else if(templateModel.type == "8")
            {
                List<CreationContentModel> templates =
            JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas"))
         .GroupBy(item => item.type).FirstOrDefault(g => g.Key == "8").ToList();
                foreach (var model in templates)
                {
                    if (model.title == title)
                    {
                        model.IsChecked = true;
                    }
                }

                this.menuList7_.ItemsSource = templates;
                ChangeStatus("7");

            }
            // Runs for every type, including ones that matched no group above.
            aiPage.ChooseOneOfMenuList(templateModel);
        }

        /// <summary>
        /// Variant that opens the template page without touching the menus or the remembered title;
        /// the creation menu is highlighted only when the page setup sets MenuMark to "2".
        /// </summary>
        public void SelectOneOfAiWriter_(CreationContentModel templateModel)
        {
            CustomizeAiPage aiPage = new CustomizeAiPage();
            Page_Change.NavigationService.Navigate(aiPage);
            aiPage.ChooseOneOfMenuList(templateModel);
            if (APP.MenuMark == "2")
            {
                Menu2.IsChecked = true;
            }
        }

        /// <summary>
        /// Sets the accordion so that only the group named by status ("0" to "7") is open: its list
        /// and collapse button show and its expand button hides, while every other group is closed.
        /// Any other status changes nothing.
        /// </summary>
        private void ChangeStatus(string status) 
        {
            // Example: status "0" opens group 0 and closes groups 1 to 7; each group is a show
            // button, a hide button and a list whose visibilities must always be set together.
            if (status=="0")
            {
                this.showMenuList0.Visibility = Visibility.Collapsed;
                this.hideMenuList0.Visibility = Visibility.Visible;
                this.menuList0.Visibility = Visibility.Visible;

                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;
            }

            // Status "1": only group 1 open.
            if (status == "1")
            {
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;

                this.showMenuList1.Visibility = Visibility.Collapsed;
                this.hideMenuList1.Visibility = Visibility.Visible;
                this.menuList1.Visibility = Visibility.Visible;

                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;
            }

            // Status "2": only group 2 open.
            if (status == "2")
            {
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;

                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

                this.showMenuList2.Visibility = Visibility.Collapsed;
                this.hideMenuList2.Visibility = Visibility.Visible;
                this.menuList2.Visibility = Visibility.Visible;

                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;
            }


            // Status "3": only group 3 open.
            if (status == "3")
            {
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;

                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

                this.showMenuList3.Visibility = Visibility.Collapsed;
                this.hideMenuList3.Visibility = Visibility.Visible;
                this.menuList3.Visibility = Visibility.Visible;

                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;
            }

            // Status "4": only group 4 open.
            if (status == "4")
            {
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;

                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

                this.showMenuList4.Visibility = Visibility.Collapsed;
                this.hideMenuList4.Visibility = Visibility.Visible;
                this.menuList4.Visibility = Visibility.Visible;

                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;
            }

            // Status "5": only group 5 open.
            if (status == "5")
            {
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;

                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

                this.showMenuList5.Visibility = Visibility.Collapsed;
                this.hideMenuList5.Visibility = Visibility.Visible;
                this.menuList5.Visibility = Visibility.Visible;

                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;
            }

            // Status "6": only group 6 open.
            if (status == "6")
            {
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;

                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

                this.showMenuList6.Visibility = Visibility.Collapsed;
                this.hideMenuList6.Visibility = Visibility.Visible;
                this.menuList6.Visibility = Visibility.Visible;

                this.showMenuList7.Visibility = Visibility.Visible;
                this.hideMenuList7.Visibility = Visibility.Collapsed;
                this.menuList7.Visibility = Visibility.Collapsed;
            }

            // Status "7": only group 7 open.
            if (status == "7")
            {
                this.showMenuList0.Visibility = Visibility.Visible;
                this.hideMenuList0.Visibility = Visibility.Collapsed;
                this.menuList0.Visibility = Visibility.Collapsed;

                this.showMenuList1.Visibility = Visibility.Visible;
                this.hideMenuList1.Visibility = Visibility.Collapsed;
                this.menuList1.Visibility = Visibility.Collapsed;

                this.showMenuList2.Visibility = Visibility.Visible;
                this.hideMenuList2.Visibility = Visibility.Collapsed;
                this.menuList2.Visibility = Visibility.Collapsed;

                this.showMenuList3.Visibility = Visibility.Visible;
                this.hideMenuList3.Visibility = Visibility.Collapsed;
                this.menuList3.Visibility = Visibility.Collapsed;

                this.showMenuList4.Visibility = Visibility.Visible;
                this.hideMenuList4.Visibility = Visibility.Collapsed;
                this.menuList4.Visibility = Visibility.Collapsed;

                this.showMenuList5.Visibility = Visibility.Visible;
                this.hideMenuList5.Visibility = Visibility.Collapsed;
                this.menuList5.Visibility = Visibility.Collapsed;

                this.showMenuList6.Visibility = Visibility.Visible;
                this.hideMenuList6.Visibility = Visibility.Collapsed;
                this.menuList6.Visibility = Visibility.Collapsed;

                this.showMenuList7.Visibility = Visibility.Collapsed;
                this.hideMenuList7.Visibility = Visibility.Visible;
                this.menuList7.Visibility = Visibility.Visible;
            }


        }

        /// <summary>
        /// Switches between the full grouped menu and a flat list of search results as the search
        /// box changes; text that is empty after trimming restores the grouped menu.
        /// </summary>
        private void filtMenuList_TextChanged(object sender, TextChangedEventArgs e)
        {
            //过滤搜索关键字
            if (this.filtMenuList.Text.Trim() == "")
            {
                this.menuList.Visibility = Visibility.Visible;
                this.filterMenuList.Visibility = Visibility.Collapsed;
            }
            else
            {
                //过滤出来的结果集
                var listresult = JsonConvert.DeserializeObject<ObservableCollection<CreationContentModel>>(UserInfo.GetSettingString("templateDatas")).Where(a => a.title.Contains(this.filtMenuList.Text.Trim())).Distinct().ToList();
                // The results match any template whose title contains the trimmed text, matched
                // case-sensitively, across all types; they are bound to menuList_ in place of the
                // groups.
                this.menuList_.ItemsSource = listresult;
                this.menuList.Visibility = Visibility.Collapsed;
                this.filterMenuList.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region 举报
        //显示举报页面
        private void ShowReport(object sender,MouseButtonEventArgs e)
        {
            // Each opening resets the form: the image area returns to its placeholder, the
            // uploaded address is cleared and both text boxes are emptied.
            this.reportPopup.Visibility = Visibility.Visible;
            this.improtCopywritingOfImage_result.Visibility = Visibility.Visible;
            this.improtCopywritingOfImage_result2.Visibility = Visibility.Collapsed;
            imageUrl=string.Empty;

            //初始化
            this.report1.Text = string.Empty;
            this.report2.Text = string.Empty;
        }
        

        //关闭举报页面
        private void HideReport(object sender,MouseButtonEventArgs e)
        {
            // Hiding keeps the entered text, but ShowReport clears it on the next opening.
            this.reportPopup.Visibility = Visibility.Collapsed;
        }

        //发起举报请求
        private async void ClickReport(object sender, RoutedEventArgs e)
        {
            // A logged-out user is sent to the login overlay and nothing is submitted.
            if (UserInfo.GetSettingString("userid").Trim().Length == 0)
            {
                this.ClickLogin(null, null);
                return;
            }
            JObject obj = new JObject();

            // Both boxes are required and whitespace-only text counts as empty, but the untrimmed
            // text is what gets sent.
            if (this.report1.Text.Trim().Length == 0||this.report2.Text.Trim().Length==0)
            {
                HandyControl.Controls.Growl.Info("内容必填", "");
                return;
            }

            obj.Add("advice", this.report1.Text);
            obj.Add("contact", this.report2.Text);


            // Every report is sent with the same fixed title and type; the image address is empty
            // when none was uploaded.
            obj.Add("title", "意见反馈");
            obj.Add("type", "举报");
            obj.Add("url", this.imageUrl);

            // The button stays disabled while the request runs, so a second click cannot send a
            // duplicate report.
            this.CreateButton.IsEnabled = false;
            var rs = await RequestApi.SendAdvice(obj);
            // A null result is treated as failure and anything else as success.
            if (rs != null)
            {
                HandyControl.Controls.Growl.Success("举报成功", "");
            }
            else
            {
                HandyControl.Controls.Growl.Info("举报失败，请稍后重试或联系客服", "");
            }
            // Whatever the result, the button is re-enabled and the report form closes.
            this.CreateButton.IsEnabled = true;
            this.reportPopup.Visibility = Visibility.Collapsed;
        }
        //选择举报第一张图片
        private void ChooseImprotCopywritingOfImage(object sender,MouseButtonEventArgs e)
        {
            // The upload is done by the static helper on Absrtact; a null or empty result leaves
            // the form and imageUrl unchanged.
            string imageURL = Absrtact.UploadImage();

            if (!string.IsNullOrEmpty(imageURL))
            {
                this.improtCopywritingOfImage_result.Visibility = Visibility.Collapsed;
                this.improtCopywritingOfImage_result2.Visibility = Visibility.Visible;
                this.imageUrl = imageURL;
                // The returned address is shown as an absolute URI preview and kept in imageUrl
                // for ClickReport.
                this.ImageUpload.Source = new BitmapImage(new Uri(this.imageUrl));
            }
        }
        #endregion

        #region 全局加载回调
        public void ShowLoading() {
            // Other parts of the program call this and CloseLoading as a pair around long work to
            // show and hide the shared loading overlay.
            this._loading.Visibility = Visibility.Visible;

        }
        public void CloseLoading()
        {
            // Collapsing removes the overlay from layout until ShowLoading is called again.
            this._loading.Visibility = Visibility.Collapsed;

        }
        #endregion
    }
}
