/*
 * Wraps a platform Switch with a label placed before it and keeps the two in step through the
 * IsToggled bindable property. The inner Switch is bound two-way to this control, so a tap writes
 * IsToggled. The change callback for IsToggled then refreshes the label, raises Toggled and runs
 * Command, in that order. Setting IsToggled from code takes the same path and also moves the inner
 * Switch. OnText and OffText only pick what the label shows.
 */
using System.Windows.Input;

namespace NordeTor.UI.Controls.Components;

/// <summary>
/// On/off switch with an optional text in front of it: OnText while toggled, OffText while not
/// (no text when the one that applies is empty). Each change of IsToggled raises Toggled and runs
/// Command with CommandParameter.
/// </summary>
public class OnsetSwitch : ContentView
{
    /// <summary>
    /// The change callback fires only when the value actually differs, so setting the current value
    /// again raises no Toggled and runs no Command.
    /// </summary>
    public static readonly BindableProperty IsToggledProperty =
        BindableProperty.Create(
            propertyName: nameof(IsToggled),
            returnType: typeof(bool),
            declaringType: typeof(OnsetSwitch),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsToggledChanged);

    /// <summary>
    /// Two-way by default, so a tap on the switch flows back to the bound view model.
    /// </summary>
    public bool IsToggled
    {
        get => (bool)GetValue(IsToggledProperty);
        set => SetValue(IsToggledProperty, value);
    }

    /// <summary>
    /// Shares OnTextChanged with OffTextProperty, so editing either text refreshes the label at
    /// once, even when that text is not the one showing.
    /// </summary>
    public static readonly BindableProperty OnTextProperty =
        BindableProperty.Create(
            propertyName: nameof(OnText),
            returnType: typeof(string),
            declaringType: typeof(OnsetSwitch),
            defaultValue: null,
            propertyChanged: OnTextChanged);

    public string OnText
    {
        get => (string)GetValue(OnTextProperty);
        set => SetValue(OnTextProperty, value);
    }

    public static readonly BindableProperty OffTextProperty =
        BindableProperty.Create(
            propertyName: nameof(OffText),
            returnType: typeof(string),
            declaringType: typeof(OnsetSwitch),
            defaultValue: null,
            propertyChanged: OnTextChanged);

    public string OffText
    {
        get => (string)GetValue(OffTextProperty);
        set => SetValue(OffTextProperty, value);
    }

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(
            propertyName: nameof(Command),
            returnType: typeof(ICommand),
            declaringType: typeof(OnsetSwitch),
            defaultValue: null);

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(
            propertyName: nameof(CommandParameter),
            returnType: typeof(object),
            declaringType: typeof(OnsetSwitch),
            defaultValue: null);

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Raised after IsToggled changed, whether by a tap or by code.
    /// </summary>
    public event EventHandler<ToggledEventArgs> Toggled;

    /// <summary>
    /// Starts hidden, and only UpdateStateText changes its text and visibility. The constructor
    /// never calls it, so nothing shows until IsToggled or one of the texts changes.
    /// </summary>
    private readonly Label _stateLabel;

    public OnsetSwitch()
    {
        var toggle = new Switch { VerticalOptions = LayoutOptions.Center };
        // The source is this control rather than the BindingContext, so the inner Switch follows
        // IsToggled whatever the page's BindingContext is.
        toggle.SetBinding(Switch.IsToggledProperty, new Binding(nameof(IsToggled), BindingMode.TwoWay, source: this));
        toggle.SetDynamicResource(Switch.OnColorProperty, "SwitchCheckedColor");

        _stateLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            IsVisible = false
        };

        // The label comes first, so the text sits left of the switch with 5 units between them.
        Content = new HorizontalStackLayout
        {
            Spacing = 5,
            Children = { _stateLabel, toggle }
        };
    }

    private static void OnIsToggledChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var control = (OnsetSwitch)bindable;
        control.UpdateStateText();

        // The label is updated before handlers run, so a Toggled handler already sees the new
        // text. The event is raised even when no Command is set.
        control.Toggled?.Invoke(control, new ToggledEventArgs((bool)newValue));

        // A null Command makes the comparison null == true, which is false, so nothing runs.
        // CanExecute gets the same CommandParameter that Execute receives.
        if (control.Command?.CanExecute(control.CommandParameter) == true)
        {
            control.Command.Execute(control.CommandParameter);
        }
    }

    private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((OnsetSwitch)bindable).UpdateStateText();
    }

    private void UpdateStateText()
    {
        // Example: with IsToggled true, OnText "On" and OffText null, the label shows "On".
        // Switching off picks null, so the label hides.
        var text = IsToggled ? OnText : OffText;
        _stateLabel.Text = text;
        _stateLabel.IsVisible = !string.IsNullOrEmpty(text);
    }
}
