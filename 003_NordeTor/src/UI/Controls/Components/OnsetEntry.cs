/*
 * An Entry subclass that declares four bindable appearance properties (border color, border width,
 * corner radius and a curved-corner switch), each with a default, and sets its placeholder to an
 * empty string when constructed. The class itself never reads these four values.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;
using static Microsoft.Maui.Controls.BindableProperty;

namespace NordeTor.UI.Controls.Components;

public class OnsetEntry : Entry
{
    /// <summary>
    /// Each wrapper reads and writes the bindable property store, so a value set by a binding or a
    /// style is the same one this getter returns.
    /// </summary>
    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public int BorderWidth
    {
        get => (int)GetValue(BorderWidthProperty);
        set => SetValue(BorderWidthProperty, value);
    }

    public double CornerRadius
    {
        get => (double)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public bool IsCurvedCornersEnabled
    {
        get => (bool)GetValue(IsCurvedCornersEnabledProperty);
        set => SetValue(IsCurvedCornersEnabledProperty, value);
    }

    public OnsetEntry()
        : base()
    {
        // Runs once per instance, before any caller or binding can change Placeholder.
        Placeholder = string.Empty;
    }

    /// <summary>
    /// The defaults are a gray border, width 2, radius 7 and curved corners turned on.
    /// </summary>
    public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), typeof(Color), typeof(OnsetEntry), Colors.Gray);

    public static readonly BindableProperty BorderWidthProperty = Create(nameof(BorderWidth), typeof(int), typeof(OnsetEntry), 2);

    public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), typeof(double), typeof(OnsetEntry), 7);

    public static readonly BindableProperty IsCurvedCornersEnabledProperty = Create(nameof(IsCurvedCornersEnabled), typeof(bool), typeof(OnsetEntry), true);
}
