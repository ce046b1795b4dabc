using System;
using System.Threading.Tasks;

namespace MsBox.Avalonia.Base;

/// <summary>
/// 视图提供给视图模型的完整接口
/// </summary>
/// <typeparam name="T">按钮结果的类型</typeparam>
public interface IFullApi<T> : IClose
{
    /// <summary>
    /// 设置按钮的点击结果
    /// </summary>
    void SetButtonResult(string bdName);

    /// <summary>
    /// 获取按钮的点击结果
    /// </summary>
    T GetButtonResult();

    /// <summary>
    /// 复制消息
    /// </summary>
    Task? Copy();

    /// <summary>
    /// 设置关闭窗口的<see cref="Action"/>
    /// </summary>
    void SetCloseAction(Action closeAction);
}
