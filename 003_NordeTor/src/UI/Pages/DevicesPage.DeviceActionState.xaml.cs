/*
 * Adds to DevicesPage a private sealed nested class with no members beyond an empty constructor.
 */
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.Pages;

public partial class DevicesPage : ContentPage, IBackButtonNavigationAwarePage
{
    private sealed class DeviceActionState
    {
        public DeviceActionState()
        {
        }
    }
}
