/*
 * Nests a private sealed CallbackState class inside the device details page; its parameterless
 * constructor performs no setup.
 */
using Microsoft.Maui.Controls;
using NordeTor.UI.Services.NavigationService;
using ContentPage = Microsoft.Maui.Controls.ContentPage;

namespace NordeTor.UI.Pages.DeviceDetails;

public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
{
    private sealed partial class CallbackState
    {
        public CallbackState()
        {
        }
    }
}
