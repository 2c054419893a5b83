/*
 * Adds one private text constant to the device info view, visible to its other partial class
 * files.
 */
using CommunityToolkit.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Controls.Base;

namespace NordeTor.UI.Views.Devices
{
    public partial class DeviceInfoView : AnimatedBorder
    {
        /// <summary>
        /// As a const, the text is fixed at compile time and cannot change at runtime.
        /// </summary>
        const string DefaultSchedulingActionTitle = "Select an action";
    }
}
