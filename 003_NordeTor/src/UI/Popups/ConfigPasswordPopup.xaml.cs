/*
 * Page that binds its controls to the device details view model passed in.
 */
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups;

public partial class ConfigPasswordPopup : ContentPage
{
    public ConfigPasswordPopup(DeviceDetailsViewModel deviceDetailsViewModel)
    {
        this.InitializeComponent();
        this.BindingContext = deviceDetailsViewModel;
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press, so it cannot dismiss this page.
        return true;
    }
}
