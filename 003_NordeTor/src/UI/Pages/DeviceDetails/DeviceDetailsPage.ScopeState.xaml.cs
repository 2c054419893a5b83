/*
 * Declares a private, sealed, partial state type nested in the device details page; this part adds
 * only an empty parameterless constructor.
 */
using NordeTor.UI.Services.NavigationService;
using Syncfusion.Maui.Gauges;
using Syncfusion.Maui.Inputs;
using LightInject;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Pages.DeviceDetails;

public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
{
    private sealed partial class ScopeState
    {
        public ScopeState()
        {
        }
    }
}
