using CommunityToolkit.Maui.Core.Extensions;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Themes;
using NordeTor.UI.ViewModels.Settings;

using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Inputs;

using OrientationMode = NordeTor.UI.Controls.Components.OrientationMode;

namespace NordeTor.UI.Pages;

public partial class SettingsPage : IBackButtonNavigationAwarePage
{
    private void Control_OnToggle_AppTiltDisplay(object? sender, ToggledEventArgs e)
    {
        // Nothing happens when the page has no SettingsViewModel bound or the sender is not an
        // OnsetSwitch.
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            // Each simple switch writes its value to the view model before calling the matching
            // Change method, so that method sees the new value.
            viewModel.AppTiltDisplay = e.Value;
            viewModel.ChangeAppTiltDisplay();
        }
    }

    private void Control_OnToggle_OrientationUnlocked(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            // This mode is unlocked on a device level this simply unlocks it for the app
            viewModel.ChangeOrientationMode(e.Value
                ? (int)OrientationMode.All
                : (int)OrientationMode.PortraitDown);
        }
    }

    private void Control_OnToggle_OrientationLocked(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control)
        {
            // Only turning this switch off takes effect. An attempt to turn it on is undone at
            // once by setting the switch back to off.
            if (e.Value)
            {
                control.IsToggled = false;

                return;
            }

            if (BindingContext is SettingsViewModel viewModel)
            {
                // Turning the lock off is the only path that requests the Locked orientation mode.
                viewModel.ChangeOrientationMode((int)OrientationMode.Locked);
            }
        }
    }

    private void Control_OnToggle_OrientationPortrait(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control)
        {
            // Only turning this switch off takes effect. Turning it off requests portrait page
            // orientation, and an attempt to turn it on is undone.
            if (e.Value)
            {
                control.IsToggled = false;

                return;
            }

            if (BindingContext is SettingsViewModel viewModel)
            {
                viewModel.ChangePageOrientation((int)PageOrientationType.Portrait);
            }
        }
    }

    private void Control_OnToggle_OrientationLandscape(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control)
        {
            // Only turning this switch off takes effect. Turning it off requests landscape page
            // orientation, and an attempt to turn it on is undone.
            if (e.Value)
            {
                control.IsToggled = false;

                return;
            }

            if (BindingContext is SettingsViewModel viewModel)
            {
                viewModel.ChangePageOrientation((int)PageOrientationType.Landscape);
            }
        }
    }

    private void Control_OnToggle_ShareLogsWith(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.ShareLogsWith = e.Value;
            viewModel.ChangeShareLogsWith();
        }
    }

    private void Control_OnToggle_ShareLogsWithModem(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.ShareLogsWithModem = e.Value;
            viewModel.ChangeShareLogsWithModem();
        }
    }

    private void Control_OnToggle_ShareLogsWithReferrer(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.ShareLogsWithReferrer = e.Value;
            viewModel.ChangeShareLogsWithReferrer();
        }
    }

    private void Control_OnToggle_DisableVisualWarnings(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.DisableVisualWarnings = e.Value;
            viewModel.ChangeDisableVisualWarnings();
        }
    }

    private void Control_OnToggle_SoundWarnings(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.SoundWarnings = e.Value;
            viewModel.ChangeSoundWarnings();
        }
    }

    private void Control_OnToggle_EnableAnalytics(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.EnableAnalytics = e.Value;
            viewModel.ChangeEnableAnalytics();
        }
    }

    private void Control_OnToggle_EnableLogging(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            // The switch stays disabled while the permission check and the logging change run, so
            // another tap cannot start a second request before the first one answers. Each
            // callback below enables it again.
            control.IsEnabled = false;

            if (e.Value)
            {
                // Logging is only turned on after location access is granted. A denial or refusal
                // leaves the switch off and never calls the view model.
                AppPermissions.CheckLocationPermission(hasLocationPermissionGranted =>
                {
                    control.IsEnabled = true;

                    if (hasLocationPermissionGranted)
                    {
                        // The view model flag is set before the change is requested. If the change
                        // fails, only the switch is turned back off here.
                        viewModel.EnableLogging = true;

                        // The first callback receives the result of the change and the second a
                        // further result. A false first result turns the switch back off, and a
                        // false second result puts it back on.
                        viewModel.ChangeEnableLogging(e.Value,
                            result =>
                            {
                                control.IsEnabled = true;

                                if (result)
                                {
                                    // Android centres the log sharing options in view, while other
                                    // platforms scroll only as far as needed to show them. The
                                    // scroll is not awaited, so the handler does not wait for the
                                    // animation.
                                    if (DeviceInfo.Current.Platform.Equals(DevicePlatform.Android))
                                    {
                                        RootContainerScrollViewer.ScrollToAsync(ShareLogsWithContainer, ScrollToPosition.Center, true);
                                    }
                                    else
                                    {
                                        RootContainerScrollViewer.ScrollToAsync(ShareLogsWithContainer, ScrollToPosition.MakeVisible, true);
                                    }
                                }
                                else
                                {
                                    control.IsToggled = false;
                                }
                            },
                            result =>
                            {
                                control.IsEnabled = true;

                                if (!result)
                                {
                                    control.IsToggled = true;
                                }
                            });
                    }
                    else
                    {
                        control.IsToggled = false;
                    }
                },
                async () =>
                {
                    control.IsEnabled = true;

                    await Dialogs.ShowAlertAsync($"We need to be able to access your location so OnSeT can verify your position and properly relay your location to the service desk who can better diagnose your issue. If you don't want to send your location during log requests, please disable location permissions for OnSeT in your system settings.",
                        UserDialogsResource.DialogTitle_AllowLocationPermissionDenied);

                    control.IsToggled = false;
                }
                );
            }
            else
            {
                // Turning logging off needs no permission and passes no first callback. The switch
                // is enabled again and the view model flag cleared only when the result is true.
                viewModel.ChangeEnableLogging(e.Value,
                    null,
                    result =>
                    {
                        if (result)
                        {
                            control.IsEnabled = true;

                            viewModel.EnableLogging = false;
                        }
                    });
            }
        }
    }

    private void Control_OnToggle_AllowEmailLogs(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.AllowEmailLogs = e.Value;
            viewModel.ChangeAllowEmailLogs();
        }
    }

    private void Control_OnToggle_AutoDeleteOldLogs(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.AutoDeleteOldLogs = e.Value;
            viewModel.ChangeAutoDeleteOldLogs();
        }
    }
}
