using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.Logging;
using NordeTor.UI.Constants;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.Devices;
using LorraVex.Devices;
using LorraVex.Devices.States;
using WeakReferenceMessenger = CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger;

namespace NordeTor.UI.Views.Devices;

/// <summary>
/// Displays a device's information in grid view.
/// </summary>
public partial class DeviceInfoView : AnimatedBorder
{
    /// <summary>
    /// A boolean indicating whether the containing view is in bulk configuration mode.
    /// </summary>
    public bool IsInBulkConfigurationMode { get; set; }

    /// <summary>
    /// A command to notify when the spread view detects a long press on the containing view.
    /// </summary>
    public ICommand OnLongPressCommand { get; set; }

    /// <summary>
    /// The bindable property for <see cref="IsInBulkConfigurationMode"/>.
    /// </summary>
    public static readonly BindableProperty IsInBulkConfigurationModeProperty =
        BindableProperty.Create(
            nameof(IsInBulkConfigurationMode),
            typeof(bool),
            typeof(DeviceInfoView),
            false,
            BindingMode.OneWay,
            propertyChanged: OnIsInBulkConfigurationModeChanged);

    /// <summary>
    /// The bindable property for <see cref="OnLongPressCommand"/>.
    /// </summary>
    public static readonly BindableProperty OnLongPressCommandProperty =
        BindableProperty.Create(nameof(OnLongPressCommand), typeof(ICommand), typeof(DeviceInfoView), default(ICommand), mode: BindingMode.OneWay);
}
