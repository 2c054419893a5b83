using Syncfusion.Maui.Picker;
using NordeTor.UI.Services.NavigationService;
using CommunityToolkit.Maui.Views;
using NordeTor.UI.Popups.DataAssistants;

namespace NordeTor.UI.Pages.DeviceDetails
{
    /// <summary>
    /// Page for displaying and managing details of a connected device.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
    {
        private sealed partial class CapturedState
        {
            /// <summary>
            /// Sets no fields, so every member of a new captured state starts at its type's default
            /// value until assigned.
            /// </summary>
            public CapturedState()
            {
            }
        }
    }
}
