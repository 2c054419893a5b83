/*
 * Shows a popup whose carousel pages through three water-level entries, each pairing an image file
 * name with a localized message, and closes when OK is clicked.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using Syncfusion.Maui.Rotator;

namespace NordeTor.UI.Popups;

public partial class WaterParameterInfoPopup : BasePopupPage
{
    public WaterParameterInfoPopup()
    {
        // Must run before the carousel is used, since it creates carouselView from the XAML.
        InitializeComponent();

        List<OptionItem> waterParameterOptions = new()
        {
            new OptionItem
            {
                Option = "waterlevel1.jpg",
                OptionKey = AppResources.MessageWaterLevelBelowReferencePoint
            },
            new OptionItem
            {
                Option = "waterlevel2.jpg",
                OptionKey = AppResources.MessageWaterLevelAboveReferencePoint
            },
            new OptionItem
            {
                Option = "waterlevel3.jpg",
                OptionKey = AppResources.MessageHeightOfWaterAboveSensor
            }
        };

        // The carousel shows the entries in list order.
        carouselView.ItemsSource = waterParameterOptions;
    }

    private void OnOkButtonClicked(object sender, EventArgs e)
    {
        // Starts hiding the popup from this void event handler without awaiting it.
        CommandUtility.SafeFireAndForget(HideCurrentDialog(), null, true);
    }
}
