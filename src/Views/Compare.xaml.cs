/*
 * Page that compares two texts: each box keeps its own character count and clear button, and the
 * compare button writes FileComparer.SimilarityCos of the two texts into the output as a
 * percentage, which can then be copied.
 */
using System.Windows;
using System.Windows.Controls;
using Legalsoft.Truffer;
using zenmevik.Utils;
using zenmevik.Common;
using HandyControl.Controls;

namespace zenmevik.Views;
/// <summary>
/// Compare.xaml 的交互逻辑
/// </summary>
public partial class Compare : Page
{
    public Compare()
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
            string text = "";
            // The first count drops every \r\n and trims the ends, so "ab\r\ncd " counts 4, while
            // the second box counts its raw length.
            text = inputText.Text.Replace("\r\n", "");
            textCount.Text = text.Trim().Length.ToString();
        }
    }
    private void InputTextChanged2(object sender, TextChangedEventArgs e)
    {
        if ("" == inputText2.Text)
        {
            textCount2.Text = "0";
        }
        else
        {
            textCount2.Text = inputText2.Text.Length.ToString();
        }
    }
    private void ClickInput(object sender, RoutedEventArgs e)
    {
        // Both inputs must be non-empty; the first empty one is reported and nothing is computed.
        if ("" == inputText.Text)
        {
            Growl.Info("请输入第一个文本");
            return;
        }
        if ("" == inputText2.Text)
        {
            Growl.Info("请输入第二个文本");
            return;
        }
        // The score is scaled by 100 and formatted to two decimals, so 0.8734 shows as 87.34%.
        outputText.Text = "相似度：" + (FileComparer.SimilarityCos(inputText.Text, inputText2.Text) * 100).ToString("0.00") + "%";

    }
    private void ClickOutput(object sender, RoutedEventArgs e)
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
        MessageBoxResult result = HandyControl.Controls.MessageBox.Show("是否清空第一个文本", APP.AppName, MessageBoxButton.YesNo);

        if (result != MessageBoxResult.Yes)
        {
            return;
        }
        ClearText();
    }

    /// <summary>
    /// Only the first input and its count are reset; the second text and the output stay.
    /// </summary>
    private void ClearText()
    {
        textCount.Text = "0";
        inputText.Text = "";
    }

    /// <summary>
    /// 清空文本
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ClickClear2(object sender, RoutedEventArgs e)
    {
        MessageBoxResult result = HandyControl.Controls.MessageBox.Show("是否清空第二个文本", APP.AppName, MessageBoxButton.YesNo);

        if (result != MessageBoxResult.Yes)
        {
            return;
        }
        ClearText2();
    }

    /// <summary>
    /// Mirrors ClearText for the second box.
    /// </summary>
    private void ClearText2()
    {
        textCount2.Text = "0";
        inputText2.Text = "";
    }
}
