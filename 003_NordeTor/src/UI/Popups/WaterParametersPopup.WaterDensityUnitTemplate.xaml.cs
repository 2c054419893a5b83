/*
 * Builds the item template for the water density unit list: each item shows the bound option text,
 * a drawn radio button and a thin separator, with theme values applied as dynamic resources so
 * they follow resource changes.
 */
using NordeTor.UI.Controls.Components;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WaterParametersPopup : ContentPage
{
    private DataTemplate CreateWaterDensityUnitTemplate()
    {
        // The factory runs once per created item, so every item gets its own controls and tap
        // recognizer.
        return new DataTemplate(() =>
        {
            var tapGesture = new TapGestureRecognizer();
            // Attached to the whole item layout below, so a tap on the label or padding counts,
            // not only one on the radio button.
            tapGesture.Tapped += OnWaterDensityUnitsTapped;

            var optionLabel = new Label();
            optionLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeLarge");
            optionLabel.SetBinding(Label.TextProperty, "Option");
            optionLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");

            var radioButton = new DrawnRadioButton
            {
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                WidthRequest = 26
            };
            radioButton.SetBinding(Element.AutomationIdProperty, "Option");
            radioButton.SetDynamicResource(DrawnRadioButton.CheckedColorProperty, "SwitchCheckedColor");
            // TwoWay, so toggling the radio button writes back to the item's IsCheckVisible.
            radioButton.SetBinding(DrawnRadioButton.IsCheckedProperty, "IsCheckVisible", BindingMode.TwoWay);
            radioButton.SetDynamicResource(DrawnRadioButton.UnCheckedColorProperty, "SwitchUnCheckedColor");

            var optionRow = new StackLayout
            {
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            optionRow.Children.Add(optionLabel);
            optionRow.Children.Add(radioButton);

            var separator = new BoxView
            {
                HeightRequest = 0.5
            };
            // Page resources are checked before application resources; if neither has the key, the
            // separator keeps its default style.
            if (Resources.TryGetValue("SeperatorStyle", out var separatorStyle)
                || Application.Current?.Resources.TryGetValue("SeperatorStyle", out separatorStyle) == true)
            {
                separator.Style = separatorStyle as Style;
            }

            // Zero spacing keeps the separator directly under the row.
            var itemLayout = new StackLayout
            {
                Spacing = 0
            };
            itemLayout.GestureRecognizers.Add(tapGesture);
            itemLayout.Children.Add(optionRow);
            itemLayout.Children.Add(separator);

            return itemLayout;
        });
    }
}
