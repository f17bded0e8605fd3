/*
 * Page logic for generating text: it counts input characters, gates the generate button behind
 * login and either a coin balance or a daily limit before calling StartWyc, copies output to the
 * clipboard, and recolors the copy button when output appears. Login and VIP redirects go through
 * the MainWindow captured when the page is constructed.
 */
using System;
using System.Windows.Controls;
using System.Linq;
using System.Windows;
using HandyControl.Controls;
using zenmevik.Common;
using System.Windows.Media;
using zenmevik.Utils;
using zenmevik.ViewModels;
using zenmevik.Models;

namespace zenmevik.Views;
/// <summary>
/// AiWrite.xaml 的交互逻辑
/// </summary>
public partial class AiWrite : Page
{ 

    /// <summary>
    /// Found once, when the page is created, by scanning the application's open windows; it is null
    /// if no MainWindow is open at that moment.
    /// </summary>
    private MainWindow _mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
    
    public AiWrite()
    {
        InitializeComponent();
      

    }
  


    private void InputTextChanged(object sender, TextChangedEventArgs e)
    {
        if ("" == inputText.Text)
        {
            textCount.Text = "0";
        }
        else
        {
            // Length counts line breaks and spaces too, so "a b\r\n" shows 5.
            textCount.Text = inputText.Text.Length.ToString();
        }


    } 

    /// <summary>
    /// 點擊生成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ClickInput(object sender, RoutedEventArgs e)
    {
        
        // Checks run in order (empty input, login, membership); the first one that fails shows a
        // message or redirects and returns.
        if ("" == inputText.Text)
        {
            Growl.Info("请输入文本");
            return;
        }
        if (UserInfo.GetSettingString("userid").Trim().Length == 0)
        {
            _mainWindow.ClickLogin(null, null);
            return;
        }
        // Non-members need a positive coin balance, otherwise they are warned and sent to the VIP
        // page; members need the daily limit to exceed today's count, so a limit of "5" with a
        // count of "5" gives 5 > 5, which is false, and the run is refused.
        if (UserInfo.GetSettingString("vipstatus") != "1")
        {
            //非会员
            if (Convert.ToInt32(APP.Coins) > 0)
            {
                StartWyc();

            }
            else
            {
                Growl.Warning("试用机会已用完，请开通会员使用");
                _mainWindow.ClickVip(null, null);
            }
        }
        else
        {
            //会员一天次数
            if ((int.Parse(APP.Ailimit)) > (int.Parse(APP.Ainum)))
            {
                StartWyc();
            }
            else
            {
                Growl.Warning("当天免费次数已经用完");
            }

        }

    }
    /// <summary>
    /// 开始生成方法
    /// </summary>
    private async void StartWyc()
    {  

    }
    /// <summary>
    /// 点击复制
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ClickOutput(object sender, RoutedEventArgs e)
    {
        if (outputText.Text.Length > 0)
        {
            Clipboard.SetDataObject(outputText.Text);
            Growl.Info("转换结果已经复制");
        }


    }

    /// <summary>
    /// 点击保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ClickSave (object sender, RoutedEventArgs e)
    {
        if (outputText.Text.Length > 0)
        {
            Clipboard.SetDataObject(outputText.Text);
            Growl.Info("转换结果已经复制");
        }
    }

    /// <summary>
    /// 清空文本
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ClickClear(object sender, RoutedEventArgs e)
    {  
        MessageBoxResult result = HandyControl.Controls.MessageBox.Show("是否清空文本", APP.AppName, MessageBoxButton.YesNo);

        if (result != MessageBoxResult.Yes)
        {
            return;
        }
        ClearText(); 

    } 

    /// <summary>
    /// Only the input and its count are reset; the output keeps its text.
    /// </summary>
    private void ClearText() {
        textCount.Text = "0";
        inputText.Text = "";
    }
  
    /// <summary>
    /// 分析结果改变事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OutputTextChanged(object sender, TextChangedEventArgs e)
    {

        if (outputText.Text.Length > 0)
        {
            // The copy border gets one brush while there is output and another when the output is
            // empty.
            CopyBorder.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF1675FE"));
           
        }
        else
        {
            CopyBorder.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFB9D5FF"));
        }
    }
}
