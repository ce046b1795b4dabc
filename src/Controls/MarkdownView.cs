using Markdown.Avalonia;

namespace MsBox.Avalonia.Controls;

/// <summary>
/// 显示渲染后的Markdown消息
/// </summary>
public class MarkdownView : MarkdownScrollViewer;
