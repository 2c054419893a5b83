/*
 * Lays out an icon label and a text label side by side, five units apart. Their colours are bound
 * to Foreground and TextColor with the control as the binding source. The icon label takes its
 * font family from the "Onset" resource. Neither label's text is set here, and CommandParameter is
 * only stored; nothing in this class reads it.
 */
namespace NordeTor.UI.Controls.Components;

/// <summary>
/// Tappable icon-and-text area: the icon glyph is drawn in Foreground, the text in TextColor.
/// Taps are handled through its GestureRecognizers; CommandParameter carries what the tap works
/// on.
/// </summary>
public class OnsetIconTextButton : ContentView
{
    /// <summary>
    /// Defaults to null; nothing in this class reads it, so it only carries a value for whatever
    /// handles the tap.
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(
            propertyName: nameof(CommandParameter),
            returnType: typeof(object),
            declaringType: typeof(OnsetIconTextButton),
            defaultValue: null);

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public static readonly BindableProperty ForegroundProperty =
        BindableProperty.Create(
            propertyName: nameof(Foreground),
            returnType: typeof(Color),
            declaringType: typeof(OnsetIconTextButton),
            defaultValue: null);

    /// <summary>
    /// Colour of the icon glyph.
    /// </summary>
    public Color Foreground
    {
        get => (Color)GetValue(ForegroundProperty);
        set => SetValue(ForegroundProperty, value);
    }

    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(
            propertyName: nameof(TextColor),
            returnType: typeof(Color),
            declaringType: typeof(OnsetIconTextButton),
            defaultValue: null);

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    /// <summary>
    /// Both colour bindings use the control as their source, so they follow its properties even
    /// when BindingContext is a list item.
    /// </summary>
    public OnsetIconTextButton()
    {
        var iconLabel = new Label { VerticalOptions = LayoutOptions.Center };
        iconLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(Foreground), source: this));
        // This is a dynamic resource, so the glyph font is looked up by key and follows the app's
        // resources.
        iconLabel.SetDynamicResource(Label.FontFamilyProperty, "Onset");

        var textLabel = new Label { VerticalOptions = LayoutOptions.Center };
        textLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));

        Content = new HorizontalStackLayout
        {
            Spacing = 5,
            Children = { iconLabel, textLabel }
        };
    }
}
