/*
 * Debounces an input view's TextChanged events through one shared CancellationTokenSource field.
 * Each event cancels the previous source, starts a new one and awaits a delay on it. Only the
 * handler whose delay finishes goes on to unfocus the view and run the command, using the text
 * from its own event. Detaching cancels any wait still pending.
 */
using System.Windows.Input;

namespace NordeTor.UI.Behaviors;

/// <summary>
/// Runs Command with an entry's text once the user has not typed for StoppedTypingTimeThreshold
/// milliseconds. Each keystroke restarts the wait; with ShouldDismissKeyboardAutomatically the
/// entry also loses focus at that moment.
/// </summary>
public class UserStoppedTypingBehavior : BehaviorBase<InputView>
{
    /// <summary>
    /// Bindable so a view model command can be bound from XAML; with the null default nothing runs
    /// when typing stops.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(
            propertyName: nameof(Command),
            returnType: typeof(ICommand),
            declaringType: typeof(UserStoppedTypingBehavior),
            defaultValue: null);

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public static readonly BindableProperty StoppedTypingTimeThresholdProperty =
        BindableProperty.Create(
            propertyName: nameof(StoppedTypingTimeThreshold),
            returnType: typeof(int),
            declaringType: typeof(UserStoppedTypingBehavior),
            defaultValue: 1000);

    /// <summary>
    /// Quiet time in milliseconds after the last keystroke before Command runs.
    /// </summary>
    public int StoppedTypingTimeThreshold
    {
        get => (int)GetValue(StoppedTypingTimeThresholdProperty);
        set => SetValue(StoppedTypingTimeThresholdProperty, value);
    }

    public static readonly BindableProperty ShouldDismissKeyboardAutomaticallyProperty =
        BindableProperty.Create(
            propertyName: nameof(ShouldDismissKeyboardAutomatically),
            returnType: typeof(bool),
            declaringType: typeof(UserStoppedTypingBehavior),
            defaultValue: false);

    public bool ShouldDismissKeyboardAutomatically
    {
        get => (bool)GetValue(ShouldDismissKeyboardAutomaticallyProperty);
        set => SetValue(ShouldDismissKeyboardAutomaticallyProperty, value);
    }

    /// <summary>
    /// The source of the wait in progress; it is replaced on each keystroke, so only the latest
    /// wait can complete.
    /// </summary>
    private CancellationTokenSource _tokenSource;

    protected override void OnAttachedTo(InputView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.TextChanged += OnTextChanged;
    }

    protected override void OnDetachingFrom(InputView bindable)
    {
        // Cancelling here keeps a pending wait from unfocusing the view or running the command
        // after detaching.
        _tokenSource?.Cancel();
        bindable.TextChanged -= OnTextChanged;
        base.OnDetachingFrom(bindable);
    }

    private async void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // A new keystroke cancels the wait started by the previous one.
        _tokenSource?.Cancel();
        var tokenSource = _tokenSource = new CancellationTokenSource();

        try
        {
            // With the default 1000, typing "a" then "b" 300 ms later cancels the wait for "a",
            // and the command gets "ab" 1000 ms after the second key.
            await Task.Delay(StoppedTypingTimeThreshold, tokenSource.Token);
        }
        catch (TaskCanceledException)
        {
            // A cancelled wait ends quietly, because the newer keystroke's handler takes over.
            return;
        }

        var view = AssociatedObject;
        if (view == null)
        {
            return;
        }

        if (ShouldDismissKeyboardAutomatically)
        {
            view.Unfocus();
        }

        // CanExecute is checked with the same text that Execute receives; a null Command or one
        // that refuses the text is skipped.
        if (Command?.CanExecute(e.NewTextValue) == true)
        {
            Command.Execute(e.NewTextValue);
        }
    }
}
