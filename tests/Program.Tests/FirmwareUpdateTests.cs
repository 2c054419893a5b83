using LightInject;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Metadata;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Firmware update from a logger's details: the versions come from the cloud stand-in, a logger
    /// older than them is offered the update; the forced update from a picked file ends when the
    /// pick is cancelled.
    /// </summary>
    public class FirmwareUpdateTests
    {
        [Fact]
        public async Task LoggerOlderThanTheCloudsFirmwareIsOfferedTheUpdate()
        {
            var device = await AppStart.MockDeviceAsync();
            var catalogue = LoggerCatalogue.Loggers.First(l => l.LoggerPID == device.Properties.ModelNumber.Value);
            // The image carries its version in its first two bytes (big-endian, as the header's
            // version tags), from which the logger's bootloader takes it.
            const ushort version = 20;
            var image = new byte[] { 0, (byte)version }.Concat(Enumerable.Range(0, 4094).Select(i => (byte)i)).ToArray();
            await using var cloud = await CloudStandIn.StartAsync(firmware => firmware.Add(catalogue.LoggerName, "RADIO", version, image));
            try
            {
                await AppStart.WaitUntil(() => catalogue.LatestRadioFirmwareVersion?.Version == version, 20, "Versions fetched from the cloud");

                var details = await OpenDetailsAsync(device.Properties.SerialNumber.Value);
                try
                {
                    await AppStart.WaitUntil(() => details.Menus.Any(m => m.CommandParam == "FirmwareUpdate"), 10, "Firmware update offered");
                    await CloudStandIn.AnswerDialogAsync(AppResources.MessageNewFirmwareAvailable, accept: false);
                }
                finally
                {
                    await details.CloseConnection();
                }
            }
            finally
            {
                catalogue.LatestRadioFirmwareVersion = null;
            }
        }

        [Fact]
        public async Task CancelledFirmwarePickEndsTheForcedUpdate()
        {
            var device = await AppStart.MockDeviceAsync();
            var details = await OpenDetailsAsync(device.Properties.SerialNumber.Value);
            try
            {
                // The developer tools' "pick firmware file" entry.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ForceFWUpdateCommand.Execute(null));
                if ((details.ConnectedDevice as LorraVex.Devices.Device).LoggerLogginState != LorraVex.Devices.Connection.LoggerLoggingState.Sleep)
                {
                    await CloudStandIn.AnswerDialogAsync(AppResources.MessageFirmwareProcessInfo, accept: true);
                }

                await AppStart.WaitUntil(() => details.IsFirmwareUpdating, 10, "Forced update started");
                // The firmware type chosen in the update's option popup (its save calls back the
                // details' command with the option).
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                    details.SelectedFirmwareCommand.Execute(details.AvailableFirmware.First(o => o.OptionKey == "RadioV2")));

                // Headless, the file pick comes back cancelled.
                await AppStart.WaitUntil(() => !details.IsFirmwareUpdating, 20, "Forced update ended");
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// The logger's details, opened from the Devices tab as a user does; the view model is the
        /// one the details page shows. A tap on a list item made less than 500 ms before is
        /// dropped, and the list remakes its items as loggers advertise, so the tap is repeated
        /// until the details open.
        /// </summary>
        internal static async Task<DeviceDetailsViewModel> OpenDetailsAsync(string serial)
        {
            var main = await AppStart.MainPageAsync();
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().PopToRoot());
            await AppStart.ShowTabAsync(1);
            await AppStart.ShowTabAsync(0);
            var devices = (DevicesViewModel)((NavigationPage)main.Detail).RootPage.BindingContext;
            DeviceDetailsViewModel details = null;
            bool Shown() => (details = (main.Navigation.NavigationStack.LastOrDefault() as DeviceDetailsPage)?.BindingContext as DeviceDetailsViewModel) != null
                && details.ConnectedDevice?.IsConnected == true && details.ConnectedDevice.Properties.SerialNumber.Value == serial && details.Menus?.Count > 0;
            for (int tap = 0; tap < 5 && !Shown(); tap++)
            {
                DeviceInfoViewModel item = null;
                await AppStart.WaitUntil(() => (item = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.SerialNumber == serial)) != null, 30, "Logger listed");
                await Task.Delay(600);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => item.ItemTappedCommand.Execute(null));
                try
                {
                    await AppStart.WaitUntil(Shown, 10, "Details shown");
                }
                catch (TimeoutException) when (tap < 4 && !(main.Navigation.NavigationStack.LastOrDefault() is DeviceDetailsPage))
                {
                }
            }

            return details;
        }
    }
}
