using NordeTor.UI.Services.NavigationService;
using LorraVex.Utils;
using Syncfusion.Maui.Gauges;
using Syncfusion.Maui.Inputs;
using LightInject;
using Onset.Base.Core.UI;
using NordeTor.Core.Application;
using NordeTor.Core.Configuration;
using NordeTor.Core.Device;
using NordeTor.Localization;
using NordeTor.UI.Pages.Export;
using NordeTor.UI.Pages.MenuBarPages.DeviceFix;
using NordeTor.UI.Pages.MenuBarPages.DevicePage;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Pages.DeviceDetails;

public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
{
    private sealed partial class ScopeState
    {
        /// <summary>
        /// Sets nothing, so every ScopeState begins with default or declared field values and needs
        /// no arguments to create.
        /// </summary>
        public ScopeState()
        {
        }
    }
}
