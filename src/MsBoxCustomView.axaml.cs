/*
 * A user control that shows a message box's content, focuses its default button once loaded,
 * records which dynamic button was clicked, copies text to the clipboard and closes through an
 * action the host supplies. Close and CloseWindow do nothing until SetCloseAction has been called.
 * GetButtonResult returns whatever SetButtonResult stored last, or null if it was never called.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.LogicalTree;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using MsBox.Avalonia.Base;
using MsBox.Avalonia.ViewModels;
using Avalonia.Controls;
using MsBox.Avalonia.Models;

namespace MsBox.Avalonia.Controls;

/// <summary>
/// 提供自定义显示MsBox的User控件
/// </summary>
public partial class MsBoxCustomView : UserControl, IFullApi<string?>
{
    /// <summary>
    /// Holds only the latest value; each SetButtonResult call overwrites the previous one.
    /// </summary>
    private string? _buttonResult;
    private Action? _closeAction;
    
    /// <summary>
    /// 初始化MsBox自定义控件
    /// </summary>
    public MsBoxCustomView()
    {
        InitializeComponent(true);
        
        this.AttachedToVisualTree += (s, e) =>
        {
            // Posting at Loaded priority delays the search until the control has loaded, not while
            // it is being attached.
            Dispatcher.UIThread.Post(() =>
            {
                // 查找默认按钮
                var defaultButton = this.GetLogicalDescendants().OfType<Button>().FirstOrDefault(b => b.IsDefault && b.IsVisible);
                // If no visible default button exists, no control is focused.
                defaultButton?.Focus();
            }, DispatcherPriority.Loaded);
        };
    }

    /// <summary>
    /// 用于设置动态按钮的点击结果
    /// </summary>
    /// <remarks>
    /// 每当动态按钮被点击时触发，用于设置返回值
    /// </remarks>
    public void SetButtonResult(string bdName)
    {
        _buttonResult = bdName;
    }

    /// <summary>
    /// 获取动态按钮点击之后返回的结果
    /// </summary>
    /// <returns>内部储存的结果</returns>
    public string? GetButtonResult()
    {
        return _buttonResult;
    }

    #region 复制相关

    /// <summary>
    /// 实现复制的功能
    /// </summary>
    public Task? Copy()
    {
        var clipboard = TopLevel.GetTopLevel(this)!.Clipboard;
        var data = ContentTextBox.SelectedText;
        // With no selection, the whole message is copied instead; this stays null when DataContext
        // is not an AbstractMsBoxViewModel.
        if (string.IsNullOrEmpty(data)) data = (DataContext as AbstractMsBoxViewModel)?.ContentMessage;
        // Returns null when the top level has no clipboard.
        return clipboard?.SetTextAsync(data);
    }

    #endregion

    #region 关闭窗口相关

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void Close()
    {
        _closeAction?.Invoke();
    }

    /// <summary>
    /// 外部调用的关闭
    /// </summary>
    public void CloseWindow(object sender, EventArgs eventArgs)
    {
        // The event-handler signature lets this be wired to events; sender and arguments are
        // ignored.
        Close();
    }

    /// <summary>
    /// 设置关闭窗口的<see cref="Action"/>
    /// </summary>
    /// <param name="closeAction">关闭窗口的操作</param>
    public void SetCloseAction(Action closeAction)
    {
        _closeAction = closeAction;
    }

    #endregion
}
