using CommunityToolkit.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using NordeTor.ApplicationServices.Services;
using NordeTor.DataServices.Services;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Controls.UIElements;
using NordeTor.UI.Configuration.Helpers;
using NordeTor.UI.Controls.Base;
using NordeTor.UI.ViewModels.MainRoot;
using NordeTor.BusinessServices.Services;
using NordeTor.BusinessServices.Devices.State;

namespace NordeTor.UI.Views.Devices
{
    public partial class DeviceInfoView : IxroLia
    {
        /// <summary>
        /// Shown as the title when choosing a scheduled action; as a const, changing this wording
        /// requires a rebuild.
        /// </summary>
        const string DefaultSchedulingActionTitle = "Select an action";
    }
}
