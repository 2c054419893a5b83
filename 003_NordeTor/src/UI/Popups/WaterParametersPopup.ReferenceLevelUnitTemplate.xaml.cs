/*
 * Builds the item template for a list of reference level units. Each row shows the item's Option
 * text beside a drawn radio button whose checked state follows the item's IsCheckVisible, with a
 * thin separator below. Tapping a row calls OnReferenceLevelUnitsTapped.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using NordeTor.UI.Controls.Components;
using TapGestureRecognizer = Microsoft.Maui.Controls.TapGestureRecognizer;

namespace NordeTor.UI.Popups;

public partial class WaterParametersPopup : ContentPage
{
    /// <summary>
    /// The getter builds a new DataTemplate on each access, and its factory creates fresh views for
    /// every item.
    /// </summary>
    private DataTemplate ReferenceLevelUnitTemplate => new DataTemplate(() =>
    {
        var unitLabel = new Label();
        unitLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeLarge");
        unitLabel.SetBinding(Label.TextProperty, "Option");
        unitLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");

        var radioButton = new DrawnRadioButton
        {
            HeightRequest = 25,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            WidthRequest = 26
        };
        radioButton.SetBinding(Element.AutomationIdProperty, "Option");
        radioButton.SetDynamicResource(DrawnRadioButton.CheckedColorProperty, "SwitchCheckedColor");
        // OneWay means the button only shows IsCheckVisible and never writes a toggle back to the
        // item.
        radioButton.SetBinding(DrawnRadioButton.IsCheckedProperty, new Binding("IsCheckVisible", mode: BindingMode.OneWay));
        radioButton.SetDynamicResource(DrawnRadioButton.UnCheckedColorProperty, "SwitchUnCheckedColor");

        var unitStackLayout = new StackLayout
        {
            Padding = new Thickness(5),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                unitLabel,
                radioButton
            }
        };

        var separator = new BoxView { HeightRequest = 0.5 };
        object separatorStyle = null;
        // The page's resources are searched first, then the application's. If neither has the key,
        // separatorStyle stays null and the separator gets no style.
        if (!Resources.TryGetValue("SeperatorStyle", out separatorStyle))
            Application.Current?.Resources.TryGetValue("SeperatorStyle", out separatorStyle);
        separator.Style = separatorStyle as Style;

        var content = new StackLayout
        {
            Spacing = 0,
            Children =
            {
                unitStackLayout,
                separator
            }
        };

        // The gesture sits on the outer layout, so a tap anywhere in the row fires the handler.
        var tapGesture = new TapGestureRecognizer();
        tapGesture.Tapped += OnReferenceLevelUnitsTapped;
        content.GestureRecognizers.Add(tapGesture);

        return content;
    });
}
