using LightInject;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The forced firmware update from a picked file (the details' entry that developer mode,
    /// switched on in Settings, adds): its firmware type popup opens, and the update ends when the
    /// file pick or the popup is cancelled, and a picked package updates the logger. A class of its
    /// own, so that it starts the app afresh.
    /// </summary>
    public class FirmwarePickTests
    {
        [Fact]
        public async Task PickedFirmwarePackageUpdatesTheLogger()
        {
            var (details, popup) = await ForcedFirmwareTypePopupAsync();
            string serial = details.ConnectedDevice.Properties.SerialNumber.Value;
            ushort version = (ushort)(details.ConnectedDevice.Properties.PICFirmwareVersion.Value + 1);
            string package = Path.Combine(Path.GetTempPath(), $"firmware-{serial}-{version}.zip");
            File.WriteAllBytes(package, FirmwareUpdateTests.FirmwarePackage(version, Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray()));
            try
            {
                // The mock loggers take a secure radio update.
                var options = (OptionSelectionPopupViewModel)popup.BindingContext;
                await DevicesPageTests.Tap(options.ItemSelectedCommand, options.Options.First(o => o.OptionKey == "RadioSecure"));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(popup, "OkButton")).SendClicked());
                await AnswerFilePickAsync(package);

                // The logger is stopped, and each question on the way (a readout first) answered
                // yes, until the update has run (the radio restarts into the new version).
                var end = DateTime.UtcNow.AddMinutes(2);
                while (details.IsFirmwareUpdating)
                {
                    Assert.True(DateTime.UtcNow < end, "Forced update not run to its end within 2 min");
                    await FirmwareUpdateTests.AnswerNextDialogAsync();
                }
            }
            finally
            {
                await details.CloseConnection();
                File.Delete(package);
            }

            // The logger reports the package's version, and its details show it.
            details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
            try
            {
                await AppStart.WaitUntil(() => details.ConnectedDevice.Properties.PICFirmwareVersion.Value == version
                    && details.Version?.Contains(version.ToString()) == true, 10, "New version shown");
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task CancelledFirmwarePickEndsTheForcedUpdate()
        {
            var (details, popup) = await ForcedFirmwareTypePopupAsync();
            try
            {
                // The firmware type tapped in the popup, then its Save.
                var options = (OptionSelectionPopupViewModel)popup.BindingContext;
                await DevicesPageTests.Tap(options.ItemSelectedCommand, options.Options.First(o => o.OptionKey == "RadioV2"));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(popup, "OkButton")).SendClicked());

                // The firmware file's pick, cancelled.
                await AnswerFilePickAsync();
                await AppStart.WaitUntil(() => !details.IsFirmwareUpdating, 20, "Forced update ended");
                await AppStart.WaitUntil(() => MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => !MopupService.Instance.PopupStack.Contains(popup)).Result, 10, "Firmware type popup closed");
                Assert.IsType<DeviceDetailsPage>(Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.NavigationStack.Last());
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task CancelledFirmwareTypePopupEndsTheForcedUpdate()
        {
            var (details, popup) = await ForcedFirmwareTypePopupAsync();
            try
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(popup, "CancelButton")).SendClicked());

                await AppStart.WaitUntil(() => !details.IsFirmwareUpdating, 20, "Forced update ended");
                await AppStart.WaitUntil(() => MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => !MopupService.Instance.PopupStack.Contains(popup)).Result, 10, "Firmware type popup closed");
                Assert.IsType<DeviceDetailsPage>(Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.NavigationStack.Last());
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Developer mode on from Settings, a logger's details opened, and their "pick firmware
        /// file" entry tapped, until the firmware type popup is shown.
        /// </summary>
        private static async Task<(NordeTor.UI.ViewModels.DeviceDetailsViewModel, OptionSelectionPopup)> ForcedFirmwareTypePopupAsync()
        {
            await SettingsPageTests.DeveloperModeOnAsync();
            var device = await AppStart.MockDeviceAsync();
            var details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
            await AppStart.WaitUntil(() => details.Menus?.ToArray().FirstOrDefault(m => m.CommandParam == "ForcedFirmware")?.IsEnabled == true, 20, "Pick firmware file offered");
            await DevicesPageTests.TapMenuAsync(details, "ForcedFirmware");
            if ((details.ConnectedDevice as LorraVex.Devices.Device).LoggerLogginState != LorraVex.Devices.Connection.LoggerLoggingState.Sleep)
            {
                await CloudStandIn.AnswerDialogAsync(AppResources.MessageFirmwareProcessInfo, accept: true);
            }

            await AppStart.WaitUntil(() => details.IsFirmwareUpdating, 10, "Forced update started");
            var popup = await DevicesPageTests.PopupAsync<OptionSelectionPopup>();
            await AppStart.WaitUntil(() => !popup.IsLoading, 10, "Firmware types listed");
            return (details, popup);
        }

        /// <summary>
        /// Waits for the app's file pick and answers it with the files, or cancels it when none
        /// are given.
        /// </summary>
        internal static async Task<MauiHost.HostFilePick> AnswerFilePickAsync(params string[] paths)
        {
            MauiHost.HostFilePick pick = null;
            await AppStart.WaitUntil(() => (pick = MauiHost.HostPlatform.FilePick) != null, 30, "File pick shown");
            if (paths.Length > 0)
            {
                pick.Choose(paths);
            }
            else
            {
                pick.Cancel();
            }
            return pick;
        }
    }
}
