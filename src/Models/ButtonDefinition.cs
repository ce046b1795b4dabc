namespace MsBox.Avalonia.Models;

/// <summary>
/// 自定义按钮的定义
/// </summary>
public class ButtonDefinition
{
    /// <summary>
    /// 按钮的文字，点击后作为结果返回
    /// </summary>
    public string Name { get; set; } = "OK";

    /// <summary>
    /// 是否为默认按钮（Enter）
    /// </summary>
    public bool IsDefault { get; set; }

    /// <summary>
    /// 是否为取消按钮（Escape）
    /// </summary>
    public bool IsCancel { get; set; }
}
