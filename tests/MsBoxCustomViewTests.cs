/*
 * Headless Avalonia UI tests that assemble a MsBoxCustomView, its view model and a window the way
 * the example does, then drive them with simulated mouse, keyboard and text input. TestApp renders
 * through Skia rather than the headless drawing stub, and the tests assert on layout bounds,
 * focus, clipboard text and view model values.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.Themes.Fluent;
using Avalonia.Threading;
using Avalonia.VisualTree;
using CommunityToolkit.Mvvm.Input;
using MsBox.Avalonia.Controls;
using MsBox.Avalonia.ViewModels;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(MsBox.Avalonia.Tests.TestApp))]

namespace MsBox.Avalonia.Tests;

public class TestApp : Application
{
    public override void Initialize() => Styles.Add(new FluentTheme());

    /// <summary>
    /// Named BuildAvaloniaApp so the headless test framework uses it to start the application.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<TestApp>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
}

public class MsBoxCustomViewTests
{
    /// <summary>
    /// Counts close-action calls; xUnit builds a new instance for each test, so each test starts at
    /// zero.
    /// </summary>
    private int _closed;

    // 如调用方那样组装：视图、视图模型与承载窗口
    private (Window, MsBoxCustomView) Show(MsBoxCustomViewModel vm)
    {
        // ??= keeps a message a test set and fills a default otherwise, while the buttons are
        // always replaced with Yes as default and No as cancel.
        vm.ContentMessage ??= "Hello world";
        vm.ButtonDefinitions = [new() { Name = "Yes", IsDefault = true }, new() { Name = "No", IsCancel = true }];
        var view = new MsBoxCustomView { DataContext = vm };
        vm.SetFullApi(view);
        var window = new Window { Content = view, Width = 400, Height = 300 };
        // The close action only counts calls, so the window stays open and later asserts can still
        // inspect it.
        view.SetCloseAction(() => _closed++);
        window.Show();
        // Runs pending dispatcher work such as layout before the tree is inspected.
        Dispatcher.UIThread.RunJobs();
        return (window, view);
    }

    /// <summary>
    /// Returns the first visible descendant passing the optional filter; First throws when none
    /// matches, which fails the test.
    /// </summary>
    private static T Find<T>(Control root, Func<T, bool>? match = null) where T : Control =>
        root.GetVisualDescendants().OfType<T>().First(c => c.IsVisible && (match?.Invoke(c) ?? true));

    private static void Click(Window window, Control control)
    {
        // Points five pixels in from the left edge at mid-height, translated to window coordinates
        // because the mouse events are raised on the window.
        var point = control.TranslatePoint(new Point(5, control.Bounds.Height / 2), window)!.Value;
        window.MouseDown(point, MouseButton.Left);
        window.MouseUp(point, MouseButton.Left);
    }

    [AvaloniaFact]
    public void Buttons_are_made_from_definitions_and_a_press_records_the_result_and_closes()
    {
        var (window, view) = Show(new MsBoxCustomViewModel());
        var buttons = window.GetVisualDescendants().OfType<Button>().ToList();
        // Buttons come in definition order, so index 1 below is No.
        Assert.Equal(["Yes", "No"], buttons.Select(b => (string)b.Content!));
        Click(window, buttons[1]);
        Assert.Equal("No", view.GetButtonResult());
        Assert.Equal(1, _closed);
    }

    [AvaloniaFact]
    public void The_default_button_has_focus_and_Enter_presses_it()
    {
        var (window, view) = Show(new MsBoxCustomViewModel());
        // Checking focus first shows the Enter key goes to the default Yes button.
        Assert.Equal("Yes", (window.FocusManager!.GetFocusedElement() as Button)?.Content);
        window.KeyPress(Key.Enter, RawInputModifiers.None, PhysicalKey.Enter, null);
        Assert.Equal("Yes", view.GetButtonResult());
    }

    [AvaloniaFact]
    public async Task Ctrl_C_copies_the_selection_or_else_the_whole_message()
    {
        var (window, view) = Show(new MsBoxCustomViewModel { ContentMessage = "one two" });
        // Each Ctrl+C runs pending jobs before the clipboard is read.
        async Task<string?> CtrlC()
        {
            window.KeyPress(Key.C, RawInputModifiers.Control, PhysicalKey.C, "c");
            Dispatcher.UIThread.RunJobs();
            return await window.Clipboard!.TryGetTextAsync();
        }
        // With nothing selected the whole message is copied.
        Assert.Equal("one two", await CtrlC());
        var message = view.FindControl<TextBox>("ContentTextBox")!;
        // Selection 4 to 7 of "one two" covers "two".
        message.SelectionStart = 4;
        message.SelectionEnd = 7;
        Assert.Equal("two", await CtrlC());
    }

    [AvaloniaFact]
    public void Markdown_shows_the_MarkdownView_in_place_of_the_plain_message()
    {
        var (_, view) = Show(new MsBoxCustomViewModel { ContentMessage = "**bold**", Markdown = true });
        // With Markdown set, the plain message box is hidden and the MarkdownView receives the raw
        // text.
        Assert.False(view.FindControl<TextBox>("ContentTextBox")!.IsVisible);
        Assert.Equal("**bold**", Find<MarkdownView>(view).Markdown);
    }

    [AvaloniaFact]
    public void A_click_on_the_hyperlink_runs_its_command()
    {
        var runs = 0;
        var (window, view) = Show(new MsBoxCustomViewModel { HyperLinkText = "More", HyperLinkCommand = new RelayCommand(() => runs++) });
        // The hyperlink is located by its name HyperLink and clicked like any control.
        Click(window, Find<TextBlock>(view, t => t.Name == "HyperLink"));
        Assert.Equal(1, runs);
    }

    [AvaloniaTheory]
    [InlineData(false)]
    [InlineData(true)]
    public void Typed_input_reaches_InputValue_and_the_input_box_gets_its_row(bool multiline)
    {
        var vm = new MsBoxCustomViewModel { ContentHeader = "Title", InputLabel = "Name", InputValue = "", IsInputVisible = true, IsInputMultiline = multiline };
        var (window, view) = Show(vm);
        // The input box is taken as the first visible TextBox without the styled class.
        var input = Find<TextBox>(view, t => !t.Classes.Contains("styled"));
        var message = view.FindControl<TextBox>("ContentTextBox")!;
        Assert.True(Find<TextBlock>(view, t => t.Text == "Name").Bounds.Height > 0);
        // The input's top must not be above the message's bottom edge, placing it in a row below
        // the message.
        Assert.True(input.TranslatePoint(default, view)!.Value.Y >= message.TranslatePoint(new Point(0, message.Bounds.Height), view)!.Value.Y);
        // A multiline box must be at least 100 high; a single-line one at least its desired
        // height.
        Assert.True(input.Bounds.Height >= (multiline ? 100 : input.DesiredSize.Height));
        input.Focus();
        // Typed text reaches InputValue only through the view's binding.
        window.KeyTextInput("Ann");
        Assert.Equal("Ann", vm.InputValue);
    }

    [AvaloniaFact]
    public void CloseWindow_runs_the_close_action_and_no_press_leaves_the_result_null()
    {
        var (_, view) = Show(new MsBoxCustomViewModel());
        // Called directly with a sender and empty args, as an event would call it.
        view.CloseWindow(view, EventArgs.Empty);
        Assert.Equal(1, _closed);
        // No button was pressed, so the result stays null.
        Assert.Null(view.GetButtonResult());
    }
}
