namespace MsBox.Avalonia.ViewModels;

/// <summary>
/// MsBox视图模型的基类
/// </summary>
public abstract class AbstractMsBoxViewModel
{
    /// <summary>
    /// 消息内容
    /// </summary>
    public string? ContentMessage { get; set; }
}
