/*
 * Draws a pill-shaped tag: a Border with no stroke and 10-unit corners, whose background tracks
 * TagColor and which holds a white label bound to Text.
 */
namespace NordeTor.UI.Controls.Components;

/// <summary>
/// Small rounded tag: Text on a background of TagColor, e.g. one entry of a chart legend.
/// </summary>
public class TelnotroTags : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(
            propertyName: nameof(Text),
            returnType: typeof(string),
            declaringType: typeof(TelnotroTags),
            defaultValue: null);

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Gray until a caller sets a colour.
    /// </summary>
    public static readonly BindableProperty TagColorProperty =
        BindableProperty.Create(
            propertyName: nameof(TagColor),
            returnType: typeof(Color),
            declaringType: typeof(TelnotroTags),
            defaultValue: Colors.Gray);

    public Color TagColor
    {
        get => (Color)GetValue(TagColorProperty);
        set => SetValue(TagColorProperty, value);
    }

    public TelnotroTags()
    {
        // The text colour is fixed to white and not exposed, so only the background changes from
        // tag to tag.
        var textLabel = new Label
        {
            TextColor = Colors.White,
            VerticalTextAlignment = TextAlignment.Center
        };
        textLabel.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
        // A dynamic resource, so a runtime change to FontSizeSmall resizes existing tags.
        textLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeSmall");

        var tag = new Border
        {
            Padding = new Thickness(8, 2),
            StrokeThickness = 0,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 10 },
            Content = textLabel
        };
        // Bound to this control rather than set once, so later TagColor changes repaint the tag.
        tag.SetBinding(VisualElement.BackgroundColorProperty, new Binding(nameof(TagColor), source: this));

        Content = tag;
    }
}
