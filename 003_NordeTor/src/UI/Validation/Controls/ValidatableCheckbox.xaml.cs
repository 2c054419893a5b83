/*
 * Wraps a checkbox in a content view that reports its validation state to a bound IValidatable
 * Context. Bindable properties expose the checkbox text, automation ids and styles for binding.
 * The checked-changed handler writes back to Context: ticking the box marks it valid and drops its
 * errors, while unticking reruns the context's own validation. Context must be set before the box
 * changes for either path to have any effect.
 */
using NordeTor.UI.Converters;
using LorraVex.Abstractions.Utilities;

namespace NordeTor.UI.Validation.Controls;

public partial class ValidatableCheckbox : ContentView
{
    public static readonly BindableProperty CheckboxAutomationIdProperty = BindableProperty.Create(
        nameof(CheckboxAutomationId),
        typeof(string),
        typeof(ValidatableEntry),
        string.Empty,
        BindingMode.OneWay);

    public static readonly BindableProperty ErrorLabelAutomationIdProperty = BindableProperty.Create(
        nameof(ErrorLabelAutomationId),
        typeof(string),
        typeof(ValidatableEntry),
        string.Empty,
        BindingMode.OneWay);

    public static readonly BindableProperty CheckboxTextProperty = BindableProperty.Create(
            nameof(CheckboxText),
            typeof(string),
            typeof(ValidatableCheckbox),
            string.Empty,
            BindingMode.OneWay);

    public static readonly BindableProperty ContextProperty = BindableProperty.Create(
            nameof(Context),
            typeof(IValidatable),
            typeof(ValidatableCheckbox));

    /// <summary>
    /// The default style is looked up once, when the type's static fields initialize, so every
    /// instance shares that same Style as its default.
    /// </summary>
    public static readonly BindableProperty ErrorStyleProperty = BindableProperty.Create(
            nameof(ErrorStyle),
            typeof(Style),
            typeof(ValidatableCheckbox),
            MauiUtilities.GetResource("ErrorTextStyle"),
            BindingMode.OneWay);

    public static readonly BindableProperty CheckboxStyleProperty = BindableProperty.Create(
            nameof(CheckboxStyle),
            typeof(Style),
            typeof(ValidatableCheckbox),
            null,
            BindingMode.OneWay);

    public static readonly BindableProperty CheckboxTextStyleProperty = BindableProperty.Create(
            nameof(CheckboxTextStyle),
            typeof(Style),
            typeof(ValidatableCheckbox),
            null,
            BindingMode.OneWay);

    public string CheckboxAutomationId
    {
        get => (string)GetValue(CheckboxAutomationIdProperty);
        set => SetValue(CheckboxAutomationIdProperty, value);
    }

    public string ErrorLabelAutomationId
    {
        get => (string)GetValue(ErrorLabelAutomationIdProperty);
        set => SetValue(ErrorLabelAutomationIdProperty, value);
    }

    public string CheckboxText
    {
        get => (string)GetValue(CheckboxTextProperty);
        set => SetValue(CheckboxTextProperty, value);
    }

    /// <summary>
    /// Null by default, and while it is null the checked-changed handler does nothing.
    /// </summary>
    public IValidatable Context
    {
        get => (IValidatable)GetValue(ContextProperty);
        set => SetValue(ContextProperty, value);
    }

    public Style ErrorStyle
    {
        get => (Style)GetValue(ErrorStyleProperty);
        set => SetValue(ErrorStyleProperty, value);
    }

    public Style CheckboxStyle
    {
        get => (Style)GetValue(CheckboxStyleProperty);
        set => SetValue(CheckboxStyleProperty, value);
    }

    public Style CheckboxTextStyle
    {
        get => (Style)GetValue(CheckboxTextStyleProperty);
        set => SetValue(CheckboxTextStyleProperty, value);
    }

    public ValidatableCheckbox()
	{
		InitializeComponent();
	}

    /// <summary>
    /// A checked box counts as valid outright, so Validate is skipped and Context is forced valid
    /// with an empty error list. The early return keeps Validate from overwriting that state.
    /// Unchecking falls through to Context.Validate, which decides validity by the context's own
    /// rules.
    /// </summary>
    private void CheckBox_CheckedChanged(object? sender, CheckedChangedEventArgs e)
    {
        if (((CheckBox)sender!).IsChecked && Context != null)
        {
            Context.IsValid = true;
            Context.Errors.Clear();
            return;
        }

        // Also reached when Context is null, where the null-conditional call does nothing.
        Context?.Validate();
    }
}
