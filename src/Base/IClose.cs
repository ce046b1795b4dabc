namespace MsBox.Avalonia.Base;

/// <summary>
/// 可关闭的对象
/// </summary>
public interface IClose
{
    /// <summary>
    /// 关闭
    /// </summary>
    void Close();
}
