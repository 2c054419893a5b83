/*
 * Wraps a text entry as a reusable view whose bindable properties pass automation IDs,
 * placeholder, styles, keyboard, password mode and a completion command through to the markup.
 * Text changes are debounced by a one-shot timer. Once typing pauses for the throttle interval,
 * the bound IValidatable is validated, and when it is valid its OnSet callback receives it.
 * Pressing completion runs CompletedCommand separately from validation.
 */
using System.Windows.Input;

namespace NordeTor.UI.Validation.Controls;

public partial class ValidatableEntry : ContentView
{
    /// <summary>
    /// Holds the pending debounce timer. Null means no countdown is scheduled, and the next edit
    /// creates a fresh timer.
    /// </summary>
    private Timer timer;
    /// <summary>
    /// Milliseconds of quiet after the last edit before validation runs.
    /// </summary>
    private const int ValidationThrottle = 1000;

    public string EntryAutomationId
    {
        get => (string)GetValue(EntryAutomationIdProperty);
        set => SetValue(EntryAutomationIdProperty, value);
    }

    public static readonly BindableProperty EntryAutomationIdProperty =
        BindableProperty.Create(nameof(EntryAutomationId), typeof(string), typeof(ValidatableEntry),
            String.Empty);

    public string ErrorLabelAutomationId
    {
        get => (string)GetValue(ErrorLabelAutomationIdProperty);
        set => SetValue(ErrorLabelAutomationIdProperty, value);
    }

    public static readonly BindableProperty ErrorLabelAutomationIdProperty =
            BindableProperty.Create(nameof(ErrorLabelAutomationId), typeof(string), typeof(ValidatableEntry),
                String.Empty);

    public string PlaceholderValue
    {
        get => (string)GetValue(PlaceholderValueProperty);
        set => SetValue(PlaceholderValueProperty, value);
    }

    public static readonly BindableProperty PlaceholderValueProperty =
            BindableProperty.Create(nameof(PlaceholderValue), typeof(string), typeof(ValidatableEntry), String.Empty);

    public IValidatable Context
    {
        get => (IValidatable)GetValue(ContextProperty);
        set => SetValue(ContextProperty, value);
    }

    public static readonly BindableProperty ContextProperty =
        BindableProperty.Create(nameof(Context), typeof(IValidatable), typeof(ValidatableEntry));

    public Style ErrorStyle
    {
        get => (Style)GetValue(ErrorStyleProperty);
        set => SetValue(ErrorStyleProperty, value);
    }

    /// <summary>
    /// The default is looked up in the application resources when the type's static fields are
    /// initialized, so the "ErrorTextStyle" resource must already be loaded at that point.
    /// </summary>
    public static readonly BindableProperty ErrorStyleProperty =
                BindableProperty.Create(nameof(ErrorStyle), typeof(Style), typeof(ValidatableEntry), Application.Current.Resources["ErrorTextStyle"]);

    public Style EntryStyle
    {
        get => (Style)GetValue(EntryStyleProperty);
        set => SetValue(EntryStyleProperty, value);
    }

    public static readonly BindableProperty EntryStyleProperty =
            BindableProperty.Create(nameof(EntryStyle), typeof(Style), typeof(ValidatableEntry), null);

    public Keyboard KeyboardType
    {
        get => (Keyboard)GetValue(KeyboardTypeProperty);
        set => SetValue(KeyboardTypeProperty, value);
    }

    public static readonly BindableProperty KeyboardTypeProperty =
            BindableProperty.Create(nameof(KeyboardType), typeof(Keyboard), typeof(ValidatableEntry), Keyboard.Default);

    public bool IsPassword
    {
        get => (bool)GetValue(IsPasswordProperty);
        set => SetValue(IsPasswordProperty, value);
    }

    public static readonly BindableProperty IsPasswordProperty =
        BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(ValidatableEntry), false);

    public ICommand CompletedCommand
    {
        get => (ICommand)GetValue(CompletedCommandProperty);
        set => SetValue(CompletedCommandProperty, value);
    }

    public static readonly BindableProperty CompletedCommandProperty =
        BindableProperty.Create(nameof(CompletedCommand), typeof(ICommand), typeof(ValidatableEntry));

    public ValidatableEntry()
    {
        InitializeComponent();
    }

    private void OnsetEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (e.NewTextValue == null)
        {
            return;
        }

        // The timer is created with an infinite due time, so it stays idle until Change arms it.
        var current = timer ??= new Timer(HandleTimer, null, Timeout.Infinite, Timeout.Infinite);
        // Each edit restarts the countdown with a period of 0, so the timer fires only once. For
        // example, edits at 0, 400 and 900 ms produce a single validation at 1900 ms.
        current.Change(ValidationThrottle, 0);
    }

    private void HandleTimer(object state)
    {
        // Clearing the field makes the next edit start a new timer. This callback runs on a timer
        // thread, not the UI thread.
        timer = null;
        // OnSet is invoked only after a successful validation, and a null Context skips both
        // steps.
        if (Context != null && Context.Validate())
        {
            Context.OnSet?.Invoke(Context);
        }
    }

    private void OnsetEntry_Completed(object sender, EventArgs e)
    {
        // The command receives a null parameter.
        CompletedCommand?.Execute(null);
    }
}
