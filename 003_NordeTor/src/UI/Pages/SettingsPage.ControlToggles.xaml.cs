/*
 * Handles the Toggled events of the settings page's switches by passing each new switch value to
 * the page's SettingsViewModel. Most handlers copy the value into a matching view-model property
 * and then call that property's Change method. The orientation handlers instead pass an
 * OrientationMode or PageOrientationType value, cast to int, to ChangeOrientationMode or
 * ChangePageOrientation. A handler does nothing unless the sender is an OnsetSwitch, and it
 * reaches the view model only when BindingContext is a SettingsViewModel.
 */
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
    /// <summary>
    /// AppTiltDisplay is assigned before ChangeAppTiltDisplay is called, so the property already
    /// holds the new value when the Change method runs; every property-setting handler below uses
    /// the same order.
    /// </summary>
    private void Control_OnToggle_AppTiltDisplay(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.AppTiltDisplay = e.Value;
            viewModel.ChangeAppTiltDisplay();
        }
    }

    /// <summary>
    /// Switching on sends OrientationMode.All. Switching off sends OrientationMode.PortraitDown,
    /// not Locked, so turning this switch off falls back to that mode.
    /// </summary>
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
            // Only the off transition reaches the view model here. A switch turned on is forced
            // straight back to off, and the handler returns without calling ChangeOrientationMode.
            if (e.Value)
            {
                control.IsToggled = false;

                return;
            }

            // The BindingContext check comes after the on case has been rejected, so the switch is
            // reset to off even when no SettingsViewModel is bound.
            if (BindingContext is SettingsViewModel viewModel)
            {
                viewModel.ChangeOrientationMode((int)OrientationMode.Locked);
            }
        }
    }

    private void Control_OnToggle_OrientationPortrait(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control)
        {
            // Same pattern as the locked switch: an on toggle is reverted and ignored, while an
            // off toggle asks for portrait through ChangePageOrientation.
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
            // An on toggle is reverted and ignored. An off toggle requests landscape as a
            // PageOrientationType, not an OrientationMode.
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

    /// <summary>
    /// The three share-logs handlers each set their own property and call their own Change method,
    /// so toggling one switch leaves the other two settings unchanged.
    /// </summary>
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

    /// <summary>
    /// The switch value is stored unchanged, so switching on sets DisableVisualWarnings to true,
    /// which turns the warnings off.
    /// </summary>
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

    private void Control_OnToggle_AllowEmailLogs(object? sender, ToggledEventArgs e)
    {
        if (sender is OnsetSwitch control &&
            BindingContext is SettingsViewModel viewModel)
        {
            viewModel.AllowEmailLogs = e.Value;
            viewModel.ChangeAllowEmailLogs();
        }
    }

    /// <summary>
    /// AutoDeleteOldLogs follows the same assign-then-Change order as the other simple toggles.
    /// </summary>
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
