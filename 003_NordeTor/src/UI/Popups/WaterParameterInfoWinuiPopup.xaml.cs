/*
 * Shows a modal page where a rotator steps through three water-level images, each paired with a
 * localized caption, and closes the page when OK is pressed.
 */
using LightInject;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups;

public partial class WaterParameterInfoWinuiPopup : ContentPage
{
    public WaterParameterInfoWinuiPopup()
    {
        // This must run first, because it creates the XAML-named `rotator` that the constructor
        // fills below.
        InitializeComponent();

        var options = new List<OptionItem>
        {
            new()
            {
                // Option holds the image file name and OptionKey holds its caption; the list order
                // is the order the rotator shows them in.
                Option = "waterlevel1.jpg",
                OptionKey = AppResources.MessageWaterLevelBelowReferencePoint
            },
            new()
            {
                Option = "waterlevel2.jpg",
                OptionKey = AppResources.MessageWaterLevelAboveReferencePoint
            },
            new()
            {
                Option = "waterlevel3.jpg",
                OptionKey = AppResources.MessageHeightOfWaterAboveSensor
            }
        };

        rotator.ItemsSource = options;
    }

    void OnOkButtonClicked(object sender, EventArgs e)
    {
        // Gets the navigation service from the shared container when the button is clicked, and
        // asks it to remove the modal page.
        Bootstrapper.Container.GetInstance<INavigationService>().RemoveModalPageAsync();
    }
}
