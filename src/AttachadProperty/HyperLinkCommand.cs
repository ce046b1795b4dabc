/*
 * Adds an attached Command property to any InputElement; setting it subscribes the element's
 * Tapped event, and a tap runs the command when it can execute.
 */
using System.Windows.Input;
using Avalonia;
using Avalonia.Input;

namespace MsBox.Avalonia.AttachadProperty;

/// <summary>
/// 点击所附加的元素时执行的命令
/// </summary>
public class HyperLinkCommand
{
    /// <summary>
    /// 命令附加属性
    /// </summary>
    public static readonly AttachedProperty<ICommand?> CommandProperty =
        AvaloniaProperty.RegisterAttached<HyperLinkCommand, InputElement, ICommand?>("Command");

    static HyperLinkCommand()
    {
        CommandProperty.Changed.AddClassHandler<InputElement>((element, _) =>
        {
            // Removing before adding keeps one subscription however often the command is set, so a
            // tap runs it once; a null command leaves the handler attached but idle.
            element.Tapped -= OnTapped;
            element.Tapped += OnTapped;
        });
    }

    private static void OnTapped(object? sender, TappedEventArgs e)
    {
        var command = GetCommand((InputElement)sender!);
        // The command gets a null parameter.
        if (command?.CanExecute(null) == true) command.Execute(null);
    }

    /// <summary>
    /// 获取命令
    /// </summary>
    public static ICommand? GetCommand(InputElement element) => element.GetValue(CommandProperty);

    /// <summary>
    /// 设置命令
    /// </summary>
    public static void SetCommand(InputElement element, ICommand? value) => element.SetValue(CommandProperty, value);
}
