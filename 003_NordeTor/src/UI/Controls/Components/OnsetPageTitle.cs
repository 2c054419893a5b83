/*
 * Shows Title in one label, with the control as the binding source, so the text does not depend on
 * BindingContext. Font size and colour come from the FontSizeLarge and HeaderTextColor resources.
 * Because they are dynamic, they follow changes to the app's resources.
 */
namespace NordeTor.UI.Controls.Components;

/// <summary>
/// A page's title for a navigation bar's title view: Title in the page-title style of the theme.
/// </summary>
public class OnsetPageTitle : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(
            propertyName: nameof(Title),
            returnType: typeof(string),
            declaringType: typeof(OnsetPageTitle),
            defaultValue: null);

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public OnsetPageTitle()
    {
        // Tail truncation cuts off the end of a title that is too long, rather than wrapping it.
        var titleLabel = new Label
        {
            LineBreakMode = LineBreakMode.TailTruncation,
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        titleLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeLarge");
        titleLabel.SetDynamicResource(Label.TextColorProperty, "HeaderTextColor");

        Content = titleLabel;
    }
}
