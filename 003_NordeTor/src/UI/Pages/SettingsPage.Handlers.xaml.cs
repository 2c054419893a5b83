/*
 * Connects the settings screen's controls to the settings view model, to stored preferences and to
 * app-wide messages, and records an analytics event for several of the changes. The view model is
 * resolved from the container on each access. `_isInitiating` stays true until the first
 * `OnAppearing` has refreshed the values and awaited the storage permission check. Until then,
 * most toggle and radio handlers ignore the change events that fire while the controls are being
 * filled. Turning upload data off, or turning Wi-Fi-only on, can first ask for confirmation
 * through a callback-based dialog that is awaited via a `TaskCompletionSource`.
 */
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Messages;
using NordeTor.BL.Helpers;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Themes;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Settings;
using NordeTor.UI.ViewModels.BulkUpload;
using System.Diagnostics.Contracts;
using LightInject;
using LorraVex;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Upload;
using LorraVex.Platform;
using LorraVex.Platform.Network;
using System.Diagnostics;

namespace NordeTor.UI.Pages;

[DisableCache]
public partial class SettingsPage : ContentPage, IBackButtonNavigationAwarePage
{
    private bool _enableLoggingSwitchCurretValue;

    /// <summary>
    /// Resolved from the container on every access rather than cached, so each use gets whatever
    /// instance the container hands out.
    /// </summary>
    private SettingsViewModel SettingsViewModel => Bootstrapper.Container.GetInstance<SettingsViewModel>();

    /// <summary>
    /// Set to false only once, at the end of the first `OnAppearing`. Later appearances that call
    /// `UpdateValues` again no longer suppress the handlers.
    /// </summary>
    private bool _isInitiating = true;

    public SettingsPage()
	{
        InitializeComponent();
        // The theme switch is on for every theme except Light.
        ThemeMode.IsToggled = !(Preferences.CurrentTheme == NordeTor.BL.Messages.Theme.Light);
        ConfigLock.IsToggled = Preferences.IsConfigLock;

        GalraLio.AppMessenger.Subscribe<LoadThemeMessage>(LoadThemeHandler);

        // On desktop platforms the page shows its own title and hides the navigation bar.
        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
        {
            desktopTitle.IsVisible = true;
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press, so an open popup blocks back navigation;
        // otherwise the base handling decides.
        return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        // Reports only whether a dialog popup is currently shown.
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }

    private void LoadThemeHandler(LoadThemeMessage obj)
    {
        // Keeps the switch in line when the theme is loaded from elsewhere and announced through
        // the messenger.
        ThemeMode.IsToggled = !(Preferences.CurrentTheme == NordeTor.BL.Messages.Theme.Light);
    }

    public async void SwitchEnableDelegate(object sender, ToggledEventArgs e)
    {
        if (_isInitiating) return;

        var control = sender as OnsetSwitch;
        var viewModel = BindingContext as SettingsViewModel;

        // The switch stays disabled while the change is processed; the callbacks passed to the
        // view model re-enable it and can set its toggled state.
        control.IsEnabled = false;

        // A toggle that already matches the view model is an echo of a binding update, not a user
        // action, so it only re-enables the control.
        if(control.IsToggled == viewModel.EnableLogging)
        {
            control.IsEnabled = true;
            return;
        }

        if (e.Value)
        {
            // Enabling logging first requires the storage permission; the permission check can
            // also re-enable the control through the callback.
            if (await viewModel.ManageStoragePermissionSatus((v) => control.IsEnabled = v))
            {
                viewModel.EnableLogging = true;
                viewModel.ChangeEnableLogging(e.Value, (v) => control.IsEnabled = v, (v) => control.IsToggled = v);

            }
        }
        else
        {
            viewModel.EnableLogging = false;
            viewModel.ChangeEnableLogging(e.Value, (v) => control.IsEnabled = v, (v) => control.IsToggled = v);
        }
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        SettingsViewModel.UpdateValues();

        // Handlers are unblocked only after this await, so toggles raised by `UpdateValues` and
        // the permission check are ignored.
        await SettingsViewModel.UploadDataStatusViewModel.ManageStoragePermission();

        _isInitiating = false;
    }

    private void Upload_SelectionChanged(object sender, Syncfusion.Maui.Buttons.SelectionChangedEventArgs e)
    {
        // The selected segment index is cast straight to `UploadType`, so segment order must match
        // the enum's numeric order, and a null `NewIndex` throws here.
        SettingsViewModel.UploadType = (UploadType) e.NewIndex.Value;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
    }

    public bool MyDevicesAvailable
    {
        get { return SettingsViewModel.MyDevicesAvailable; }
        set { SettingsViewModel.MyDevicesAvailable = value; }
    }

    private void ResetMyDevicesTapped(object sender, EventArgs e)
    {
        if (RestMyDevicesLabel.IsEnabled)
        {
            // The reset runs only while its label is enabled, but the analytics event below is
            // recorded on every tap.
            SettingsViewModel.ResetMyDevicesTapped(sender);
        }
        BaseViewModel.RecordMixpanelEvent("HC_Reset_My_Devices", "Settings", null);
    }

    private void CompileStatsTapped(object sender, EventArgs e)
    {
        SettingsViewModel.CompileStats(sender);
    }

    private async void OnUploadDataChanged(object sender, ToggledEventArgs e)
    {
        if (_isInitiating) return;

        var uploadDataSwitch = sender as OnsetSwitch;
        // Turning upload on is applied at once without any confirmation.
        if (e.Value)
        {
            SettingsViewModel.UploadData = true;
            return;
        }
        // Turning it off is applied only for a non-NGHL user with an account who confirms (or has
        // nothing queued). Because of `&&`, the dialog is not shown when the account is null.
        if (!NorsaFen.IsNghlUser && NorsaFen.Current.CloudManager.HOBOlink.Account != null && await ShouldTurnOffUploadData())
        {
            SettingsViewModel.UploadData = false;
        }
        else
        {
            if (!NorsaFen.IsNghlUser)
            {
                // For a non-NGHL user whose turn-off was refused, the switch is flipped back on.
                // That raises this handler again with true, which sets `UploadData` back to true.
                // For an NGHL user nothing changes: the switch stays off and the view model keeps
                // its value.
                uploadDataSwitch.IsToggled = true;
            }
        }
    }

    private async Task<bool> ShouldTurnOffUploadData()
    {
        // Bridges the dialog's result callback into an awaitable task.
        var tcs = new TaskCompletionSource<bool>();
        var viewModel = Bootstrapper.Container.GetInstance<BulkUploadDataFilesViewModel>();
        // With a null queue the null-conditional comparison is false, so the method returns true
        // without asking, the same as with an empty queue.
        if (viewModel.QueuedUploadReadoutFiles?.Count > 0)
        {
            await BaseViewModel.DialogService.ShowMessage(
                AppResources.TitleReadout,
                AppResources.WarningUploadDataTurnOffCancelQueue, "",
                AppResources.ButtonOK,
                AppResources.ButtonNameCancel,
                (result) =>
                {
                    if (result)
                    {
                        tcs.SetResult(true); // OK was tapped
                    }
                    else
                    {
                        tcs.SetResult(false); // Cancel was tapped or dialog dismissed
                    }
                });
            // Completes only when the dialog callback runs, so the caller waits for the user's
            // answer.
            return await tcs.Task;
        }
        else
        {
            return true;
        }
    }

    private async void OnWiFiOnlyChanged(object sender, ToggledEventArgs e)
    {
        if (_isInitiating) return;

        var wifiOnlySwitch = sender as OnsetSwitch;

        if (e.Value)
        {
            // Turning Wi-Fi-only on may need confirmation; turning it off is always applied at
            // once.
            if (await ShouldTurnOnWifiOnly())
            {
                SettingsViewModel.WifiOnly = true;
            }
            else
            {
                // Reverting the switch raises this handler again with false, which sets `WifiOnly`
                // to false, matching the refused change.
                wifiOnlySwitch.IsToggled = false;
            }
        }
        else
        {
            SettingsViewModel.WifiOnly = false;
        }
    }

    private async Task<bool> ShouldTurnOnWifiOnly()
    {
        var tcs = new TaskCompletionSource<bool>();
        var viewModel = Bootstrapper.Container.GetInstance<BulkUploadDataFilesViewModel>();
        var networkService = NorsaFen.Current.GetInstance<INetworkService>();
        // Asks only when an upload is running and the only connection is cellular, since
        // Wi-Fi-only would then stop that upload. In every other case the change goes ahead.
        if (viewModel.IsUploadInProgress && networkService.IsCellularOnly())
        {
            await BaseViewModel.DialogService.ShowMessage(
                AppResources.TitleReadout,
                AppResources.WarningWifiOnlyTurnedOnCancelQueue, "",
                AppResources.ButtonOK,
                AppResources.ButtonNameCancel,
                (result) =>
                {
                    if (result)
                    {
                        tcs.SetResult(true); // OK was tapped
                    }
                    else
                    {
                        tcs.SetResult(false); // Cancel was tapped or dialog dismissed
                    }
                });
            return await tcs.Task;
        }
        else
        {
            return true;
        }
    }

    private void buttonDevelopment_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        if (_isInitiating) return;

        // Unchecked events from the button losing selection are dropped; only the newly checked
        // button drives the update, so `isChecked` reaches `SetCheckedValue` as true.
        if (e?.Value == false) return;
		SetCheckedValue((sender as RadioButton)?.Content?.ToString(), e?.Value ?? false);
    }

    /// <summary>
    /// Matches the button's label against localized resource strings and sets that environment flag
    /// while clearing all others, so one flag stays set. Text that matches no label leaves every
    /// flag unchanged.
    /// </summary>
    private void SetCheckedValue(string sender, bool isChecked)
    {
        var viewModel = this.BindingContext as SettingsViewModel;
        if (viewModel == null) return;
        if (sender == AppResources.LabelDevelopment)
        {
            viewModel.IsCustomUrl = false;
            viewModel.IsDevelopment = isChecked;
            viewModel.IsDevelopmentReleaseCandidate = false;
            viewModel.IsProduction = false;
            viewModel.IsNGHL_Dev = false;
            viewModel.IsNGHL_Staging = false;
            viewModel.IsNGHL_Production = false;
        }
        else if (sender == AppResources.LabelDevelopmentReleaseCandidate)
        {
            viewModel.IsCustomUrl = false;
            viewModel.IsDevelopmentReleaseCandidate = isChecked;
            viewModel.IsDevelopment = false;
            viewModel.IsProduction = false;
            viewModel.IsNGHL_Dev = false;
            viewModel.IsNGHL_Staging = false;
            viewModel.IsNGHL_Production = false;
        }
        else if (sender == AppResources.LabelProduction)
        {
            viewModel.IsCustomUrl = false;
            viewModel.IsProduction = isChecked;
            viewModel.IsDevelopmentReleaseCandidate = false;
            viewModel.IsDevelopment = false;
            viewModel.IsNGHL_Dev = false;
            viewModel.IsNGHL_Staging = false;
            viewModel.IsNGHL_Production = false;
        }
        else if (sender == AppResources.LabelCustomUrl)
        {
            viewModel.IsProduction = false;
            viewModel.IsDevelopmentReleaseCandidate = false;
            viewModel.IsDevelopment = false;
            // Unlike the other branches, this one sets its flag to true regardless of `isChecked`,
            // and resets the endpoint to the default server path constant.
            viewModel.IsCustomUrl = true;
            viewModel.IsNGHL_Dev = false;
            viewModel.WebserviceEndpointURL = HOBOlinkConstants.SERVER_PATH;
            viewModel.IsNGHL_Staging = false;
            viewModel.IsNGHL_Production = false;
        }
        else if (sender == AppResources.LabelNGHLDev)
        {
            viewModel.IsCustomUrl = false;
            viewModel.IsDevelopment = false;
            viewModel.IsDevelopmentReleaseCandidate = false;
            viewModel.IsProduction = false;
            viewModel.IsNGHL_Dev = isChecked;
            viewModel.IsNGHL_Staging = false;
            viewModel.IsNGHL_Production = false;
        }
        else if (sender == AppResources.LabelNGHLStaging)
        {
            viewModel.IsCustomUrl = false;
            viewModel.IsDevelopment = false;
            viewModel.IsDevelopmentReleaseCandidate = false;
            viewModel.IsProduction = false;
            viewModel.IsNGHL_Dev = false;
            viewModel.IsNGHL_Staging = isChecked;
            viewModel.IsNGHL_Production = false;
        }
        else if (sender == AppResources.LabelNGHLProduction)
        {
            viewModel.IsCustomUrl = false;
            viewModel.IsDevelopment = false;
            viewModel.IsDevelopmentReleaseCandidate = false;
            viewModel.IsProduction = false;
            viewModel.IsNGHL_Dev = false;
            viewModel.IsNGHL_Staging = false;
            viewModel.IsNGHL_Production = isChecked;
        }
    }

    private void Toggled(object sender, ToggledEventArgs e)
    {
        try
        {
            if (e.Value)
            {
                // The preference is stored before the theme is applied, and the bar colors below
                // are read afterwards so they come from the newly loaded resources.
                Preferences.CurrentTheme = NordeTor.BL.Messages.Theme.Dark;
                ThemeManager.ChangeTheme(NordeTor.BL.Messages.Theme.Dark);
            }
            else
            {
                Preferences.CurrentTheme = NordeTor.BL.Messages.Theme.Light;
                ThemeManager.ChangeTheme(NordeTor.BL.Messages.Theme.Light);
            }
            // The same resource color is passed for both light and dark app themes, so the bar
            // follows the theme chosen here rather than the system theme.
            this.SetAppThemeColor(NavigationPage.BarBackgroundProperty, (Color)Microsoft.Maui.Controls.Application.Current.Resources["PrimaryBGColor"], (Color)Microsoft.Maui.Controls.Application.Current.Resources["PrimaryBGColor"]);
            this.SetAppThemeColor(NavigationPage.BarTextColorProperty, (Color)Microsoft.Maui.Controls.Application.Current.Resources["PrimaryTextColor"], (Color)Microsoft.Maui.Controls.Application.Current.Resources["PrimaryTextColor"]);

            // Other subscribers learn of the change through the messenger; the analytics parameter
            // is the stored theme's name.
            GalraLio.AppMessenger.Publish(new ThemeChangedMessage(e.Value ? NordeTor.BL.Messages.Theme.Dark : NordeTor.BL.Messages.Theme.Light));

            var dicParameter = new Dictionary<string, object>()
            {
                { "theme", Preferences.CurrentTheme.ToString() }
            };
            BaseViewModel.RecordMixpanelEvent("HC_Theme", "Settings", dicParameter);
        }
        catch (Exception)
        {

        }
    }

    private void us_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        if (_isInitiating) return;

        if ((sender as RadioButton).Content == "US")
        {
            (this.BindingContext as SettingsViewModel).IsUs = e.Value;
        }
    }

    private void ConfigLockToggled(object sender, ToggledEventArgs e)
    {
        // This handler has no `_isInitiating` guard, so the change is stored and recorded whenever
        // the switch's toggled state changes.
        Preferences.IsConfigLock = e.Value;

        var dicParameter = new Dictionary<string, object>()
        {
            { "protectConfiguration", e.Value }
        };
        BaseViewModel.RecordMixpanelEvent("HC_Pwd_Protect_Conf", "Settings", dicParameter);
    }

    private void usWindows_StateChanged(object sender, Syncfusion.Maui.Buttons.StateChangedEventArgs e)
    {
        if (_isInitiating) return;

        if ((sender as Syncfusion.Maui.Buttons.SfRadioButton)?.Text == "US")
        {
            (this.BindingContext as SettingsViewModel).IsUs = e.IsChecked.GetValueOrDefault();
        }
    }

    private void buttonDevelopmentWinUI_StateChanged(object sender, Syncfusion.Maui.Buttons.StateChangedEventArgs e)
    {
        if (_isInitiating) return;

        // As on other platforms, only the button becoming checked is handled; a null or unchecked
        // event is ignored.
        if (e == null || e.IsChecked == false) return;

        SetCheckedValue((sender as Syncfusion.Maui.Buttons.SfRadioButton).Text, e?.IsChecked ?? false);
    }

    private void TimeZone_SelectionChanged(object sender, EventArgs e)
    {
        try
        {
            if (sender is not FlyoutPicker control) return;

            if (control.SelectedItem is not NordeTor.UI.Models.Options.IOptionItem selectedItem) return;

            var selectedTimezone = selectedItem.Value.ToString();
            // The preference is written, and the event recorded, only when the zone really
            // changes, so reselecting the same zone records nothing.
            if (Preferences.TimeZoneIdForConfiguration != selectedTimezone)
            {
                Preferences.TimeZoneIdForConfiguration = selectedTimezone;
                var dicParameter = new Dictionary<string, object>()
                {
                    { "launchTimeZone", selectedTimezone }
                };
                BaseViewModel.RecordMixpanelEvent("HC_Default_Launch_TimeZone", "Settings", dicParameter);
            }

            // Clears the flag on every listed option, then marks only the chosen one, so one item
            // shows as selected.
            if (control.ItemsSource != null)
            {
                foreach (var item in control.ItemsSource)
                {
                    if (item is NordeTor.UI.Models.Options.IOptionItem tempitem)
                    {
                        tempitem.IsSelected = false;
                    }
                }
            }

            selectedItem.IsSelected = true;
        }
        catch (Exception ex)
        {
            // Failures are only logged at debug level; the selection itself stays as the picker
            // set it.
            NorsaFen.Current.Logger.Debug("[setting page: Timezone picker]" + ex.Message);
        }
    }

    private void OnComboBox_OnSelectionChanged(object? sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
    {
        // On iOS this handler does nothing, so neither the time zone preference nor the item flags
        // change here.
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            return;
        }

        try
        {
            if (sender is not Syncfusion.Maui.Inputs.SfComboBox control) return;

            if (control.SelectedItem is not NordeTor.UI.Models.Options.IOptionItem selectedItem) return;
            
            var selectedTimezone = selectedItem.Value.ToString();
            if (Preferences.TimeZoneIdForConfiguration != selectedTimezone)
            {
                Preferences.TimeZoneIdForConfiguration = selectedTimezone;
                var dicParameter = new Dictionary<string, object>()
                {
                    { "launchTimeZone", selectedTimezone }
                };
                BaseViewModel.RecordMixpanelEvent("HC_Default_Launch_TimeZone", "Settings", dicParameter);

            }

            // Unlike the picker handler, only the items in the event's removed and added lists
            // have their flags updated, rather than the whole list.
            if (e.RemovedItems != null)
            {
                foreach (var item in e.RemovedItems)
                {
                    if (item is NordeTor.UI.Models.Options.IOptionItem tempitem)
                    {
                        tempitem.IsSelected = false;
                    }
                }
            }
            if (e.AddedItems != null)
            {
                foreach (var item in e.AddedItems)
                {
                    if (item is NordeTor.UI.Models.Options.IOptionItem tempitem)
                    {
                        tempitem.IsSelected = true;
                    }
                }
            }
        }
        catch (Exception)
        {
       
        }
    }

    private async void OnComboboxOpened(object sender, EventArgs e)
    {
        if (sender is Syncfusion.Maui.Inputs.SfComboBox comboBox && comboBox.SelectedItem != null)
        {
            var selected = comboBox.SelectedItem;

            // After a 50 ms wait the current item is cleared and then set again. Clearing first
            // makes the second assignment a real change, so selection handling runs again. The
            // null step exits early in the selection handler, and the second step finds the
            // preference unchanged, so only the item flags are reapplied.
            await Task.Delay(50);
            comboBox.SelectedItem = null;

            comboBox.SelectedItem = selected;
        }
    }
}
