/*
 * Shows one label whose text follows Text and whose font size, alignment and colour follow the two
 * look properties. A change to either look property runs OnLookChanged, which calls ApplyLook to
 * set all three again from theme resources. The constructor calls ApplyLook once itself, so the
 * default look is in place before any property is set. The values are dynamic resources, so they
 * follow later changes to the app's resource dictionaries.
 */
namespace NordeTor.UI.Controls.Base;

/// <summary>
/// Size of a <see cref="TelnotroTextNote"/>: Mini uses the small font.
/// </summary>
public enum TelnotroTextNoteType
{
    Normal,
    Mini
}

/// <summary>
/// Look of a <see cref="TelnotroTextNote"/>: Notification shows it as a muted, centred notice.
/// </summary>
public enum TelnotroTextNoteStyling
{
    Default,
    Notification
}

/// <summary>
/// A short text note, e.g. the message of an empty list.
/// </summary>
public class TelnotroTextNote : ContentView
{
    /// <summary>
    /// Defaults to null, so the label stays blank until Text is set.
    /// </summary>
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(
            propertyName: nameof(Text),
            returnType: typeof(string),
            declaringType: typeof(TelnotroTextNote),
            defaultValue: null);

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Changing this or the styling property runs OnLookChanged; setting the value it already holds
    /// raises no change.
    /// </summary>
    public static readonly BindableProperty TelnotroTextNoteTypeProperty =
        BindableProperty.Create(
            propertyName: nameof(TelnotroTextNoteType),
            returnType: typeof(TelnotroTextNoteType),
            declaringType: typeof(TelnotroTextNote),
            defaultValue: TelnotroTextNoteType.Normal,
            propertyChanged: OnLookChanged);

    public TelnotroTextNoteType TelnotroTextNoteType
    {
        get => (TelnotroTextNoteType)GetValue(TelnotroTextNoteTypeProperty);
        set => SetValue(TelnotroTextNoteTypeProperty, value);
    }

    public static readonly BindableProperty TelnotroTextNoteStylingProperty =
        BindableProperty.Create(
            propertyName: nameof(TelnotroTextNoteStyling),
            returnType: typeof(TelnotroTextNoteStyling),
            declaringType: typeof(TelnotroTextNote),
            defaultValue: TelnotroTextNoteStyling.Default,
            propertyChanged: OnLookChanged);

    public TelnotroTextNoteStyling TelnotroTextNoteStyling
    {
        get => (TelnotroTextNoteStyling)GetValue(TelnotroTextNoteStylingProperty);
        set => SetValue(TelnotroTextNoteStylingProperty, value);
    }

    private readonly Label _noteLabel;

    public TelnotroTextNote()
    {
        _noteLabel = new Label { VerticalOptions = LayoutOptions.Center };
        // The binding's source is the control itself, so the text follows Text whatever
        // BindingContext the page gives the note.
        _noteLabel.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
        Content = _noteLabel;
        // The property-changed callbacks do not run for default values, so without this call a
        // fresh note would have no font size or colour resource set.
        ApplyLook();
    }

    private static void OnLookChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((TelnotroTextNote)bindable).ApplyLook();
    }

    private void ApplyLook()
    {
        // Mini picks FontSizeSmall; Normal, and any other value, picks FontSizeMedium.
        _noteLabel.SetDynamicResource(Label.FontSizeProperty,
            TelnotroTextNoteType == TelnotroTextNoteType.Mini ? "FontSizeSmall" : "FontSizeMedium");

        // Both branches set alignment, layout option and colour, so switching from Notification
        // back to Default undoes the centring and the muted colour.
        if (TelnotroTextNoteStyling == TelnotroTextNoteStyling.Notification)
        {
            _noteLabel.HorizontalTextAlignment = TextAlignment.Center;
            _noteLabel.HorizontalOptions = LayoutOptions.Center;
            _noteLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryTextColor");
        }
        else
        {
            _noteLabel.HorizontalTextAlignment = TextAlignment.Start;
            _noteLabel.HorizontalOptions = LayoutOptions.Fill;
            _noteLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        }
    }
}
