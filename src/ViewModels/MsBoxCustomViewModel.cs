/*
 * Holds the data a custom message box view binds to: sizing, font, header, message, optional icon,
 * hyperlink, input box and button definitions, with the Has flags computed from the optional
 * parts. Actions that need the view go through the IFullApi passed to SetFullApi; until it is set,
 * Copy and button clicks do nothing.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using MsBox.Avalonia.Base;
using MsBox.Avalonia.Models;

namespace MsBox.Avalonia.ViewModels;

/// <summary>
/// <see cref="Controls.MsBoxCustomView"/>的视图模型
/// </summary>
public partial class MsBoxCustomViewModel : AbstractMsBoxViewModel
{
    /// <summary>
    /// Null until SetFullApi runs; every use below is null-conditional.
    /// </summary>
    private IFullApi<string?>? _fullApi;

    /// <summary>最小宽度</summary>
    public double MinWidth { get; set; }
    /// <summary>最大宽度（默认不限）</summary>
    public double MaxWidth { get; set; } = double.PositiveInfinity;
    /// <summary>宽度（默认随内容）</summary>
    public double Width { get; set; } = double.NaN;
    /// <summary>最小高度</summary>
    public double MinHeight { get; set; }
    /// <summary>最大高度（默认不限）</summary>
    public double MaxHeight { get; set; } = double.PositiveInfinity;
    /// <summary>高度（默认随内容）</summary>
    public double Height { get; set; } = double.NaN;
    /// <summary>字体</summary>
    public FontFamily FontFamily { get; set; } = FontFamily.Default;

    /// <summary>标题</summary>
    public string? ContentHeader { get; set; }
    /// <summary>有标题时显示标题</summary>
    public bool HasHeader => !string.IsNullOrEmpty(ContentHeader);

    /// <summary>消息按Markdown渲染</summary>
    public bool Markdown { get; set; }

    /// <summary>图标</summary>
    public Bitmap? ImageIcon { get; set; }
    /// <summary>有图标时显示图标</summary>
    public bool HasIcon => ImageIcon != null;

    /// <summary>超链接的文字</summary>
    public string? HyperLinkText { get; set; }
    /// <summary>有超链接文字时显示超链接</summary>
    public bool HasHyperLink => !string.IsNullOrEmpty(HyperLinkText);

    /// <summary>点击超链接时执行的命令</summary>
    public ICommand? HyperLinkCommand { get; set; }

    /// <summary>输入框的标签</summary>
    public string? InputLabel { get; set; }
    /// <summary>输入框的值</summary>
    public string? InputValue { get; set; }
    /// <summary>是否显示输入框</summary>
    public bool IsInputVisible { get; set; }
    /// <summary>输入框是否多行</summary>
    public bool IsInputMultiline { get; set; }

    /// <summary>按钮的定义</summary>
    public IEnumerable<ButtonDefinition> ButtonDefinitions { get; set; } = [];

    /// <summary>
    /// 设置视图，按钮结果、复制与关闭经由它完成
    /// </summary>
    public void SetFullApi(IFullApi<string?> fullApi)
    {
        _fullApi = fullApi;
    }

    /// <summary>
    /// 复制消息（Ctrl+C）
    /// </summary>
    public void Copy()
    {
        // The Task returned by the view's Copy is not awaited, so this returns before copying has
        // finished.
        _fullApi?.Copy();
    }

    /// <summary>
    /// 按钮点击：记录按钮名称并关闭
    /// </summary>
    [RelayCommand]
    private void ButtonClick(string name)
    {
        // RelayCommand generates ButtonClickCommand from this method; the result is recorded
        // before Close so code that runs when the window closes, like the example's Closed
        // handler, can already read it.
        _fullApi?.SetButtonResult(name);
        _fullApi?.Close();
    }
}
