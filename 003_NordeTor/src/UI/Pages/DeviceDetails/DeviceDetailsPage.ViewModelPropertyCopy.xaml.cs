/*
 * Adds to the partial device details page a private view model property that the page's own
 * members can read.
 */
using NordeTor.BL.Interfaces;
using NordeTor.BL.Services;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;

namespace NordeTor.UI.Pages.DeviceDetails;

public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
{
    /// <summary>
    /// Being get-only, it can be assigned only in a constructor and then stays fixed for the page's
    /// lifetime.
    /// </summary>
    private DeviceDetailsViewModel DeviceDetailsViewModel { get; }
}
