/*
 * Full-page password prompt bound to a device view model, whose back-button presses are swallowed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels.Devices;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DevicePasswordPopup : ContentPage
{
    public DevicePasswordPopup(DeviceInfoViewModel deviceInfoViewModel)
    {
        InitializeComponent();
        BindingContext = deviceInfoViewModel;
    }

    /// <summary>
    /// Returning true marks the back press as handled, so the page stays open.
    /// </summary>
    protected override bool OnBackButtonPressed() => true;
}
