/*
 * Starts a desktop app whose one window hosts a MsBoxCustomView with a header, message, input box,
 * hyperlink and three buttons, and prints the pressed button and the input text once the window
 * closes. The view and its view model are wired both ways: DataContext for binding, SetFullApi so
 * the view model's button command can reach the view, and SetCloseAction hands the view the
 * window's Close.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Themes.Fluent;
using CommunityToolkit.Mvvm.Input;
using MsBox.Avalonia.Controls;
using MsBox.Avalonia.ViewModels;

AppBuilder.Configure<ExampleApp>().UsePlatformDetect().WithInterFont().StartWithClassicDesktopLifetime(args);

/// <summary>
/// 示例宿主：在窗口中显示MsBox，关闭后打印结果
/// </summary>
class ExampleApp : Application
{
    public override void Initialize() => Styles.Add(new FluentTheme());

    public override void OnFrameworkInitializationCompleted()
    {
        var vm = new MsBoxCustomViewModel
        {
            ContentHeader = "Save changes?",
            ContentMessage = "The document has unsaved changes.",
            InputLabel = "File name",
            InputValue = "notes.txt",
            IsInputVisible = true,
            HyperLinkText = "What is this?",
            HyperLinkCommand = new RelayCommand(() => Console.WriteLine("Hyperlink clicked")),
            ButtonDefinitions = [new() { Name = "Save", IsDefault = true }, new() { Name = "Discard" }, new() { Name = "Cancel", IsCancel = true }],
        };
        var view = new MsBoxCustomView { DataContext = vm };
        // SetFullApi must come before any button press, because ButtonClick's null-conditional
        // calls skip recording and closing while no view is set.
        vm.SetFullApi(view);
        var window = new Window { Title = "MsBox", Content = view, SizeToContent = SizeToContent.WidthAndHeight };
        view.SetCloseAction(window.Close);
        // A null button result, such as after closing without a press, prints as (none).
        window.Closed += (_, _) => Console.WriteLine($"Button: {view.GetButtonResult() ?? "(none)"}; input: {vm.InputValue}");
        ((IClassicDesktopStyleApplicationLifetime)ApplicationLifetime!).MainWindow = window;
        base.OnFrameworkInitializationCompleted();
    }
}
