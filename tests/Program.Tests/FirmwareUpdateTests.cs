using System.IO.Compression;
using System.Security.Cryptography;
using Google.Protobuf;
using LightInject;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Metadata;
using Mopups.Services;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Firmware update from a logger's details: the versions and the image come from the cloud
    /// stand-in, a logger older than them is offered the update and runs the new version after it.
    /// </summary>
    public class FirmwareUpdateTests
    {
        [Fact]
        public async Task LoggerOlderThanTheCloudsFirmwareIsUpdatedFromItsDetails()
        {
            // A logger of its own, as it restarts into the new version: not the first one, which
            // the other jobs use, nor the model that the mock loggers' own update job takes.
            var first = await AppStart.MockDeviceAsync();
            var device = await AppStart.MockDeviceAsync(d => d != first && d.Properties.ModelNumber.Value != LorraVex.Common.Definitions.MX2204);
            var catalogue = LoggerCatalogue.Loggers.First(l => l.LoggerPID == device.Properties.ModelNumber.Value);
            const ushort version = 12;
            byte[] application = Enumerable.Range(0, 5000).Select(i => (byte)(i * 3)).ToArray();
            await using var cloud = await CloudStandIn.StartAsync(firmware => firmware.Add(catalogue.LoggerName, "RADIO", version, FirmwarePackage(version, application)));
            try
            {
                await AppStart.WaitUntil(() => catalogue.LatestRadioFirmwareVersion?.Version == version, 20, "Versions fetched from the cloud");

                var details = await OpenDetailsAsync(device.Properties.SerialNumber.Value);
                try
                {
                    Assert.True(details.ConnectedDevice.Properties.PICFirmwareVersion.Value < version);

                    // The update offered as the details open, and each question on the way
                    // answered yes, until the update has run (the radio restarts into the new
                    // version, so the logger is left disconnected).
                    await CloudStandIn.AnswerDialogAsync(AppResources.MessageNewFirmwareAvailable, accept: true);
                    var end = DateTime.UtcNow.AddMinutes(2);
                    for (bool started = false; !started || details.IsFirmwareUpdating; started |= details.IsFirmwareUpdating)
                    {
                        Assert.True(DateTime.UtcNow < end, "Firmware update not run to its end within 2 min");
                        await AnswerNextDialogAsync();
                    }
                }
                finally
                {
                    await details.CloseConnection();
                }

                details = await OpenDetailsAsync(device.Properties.SerialNumber.Value);
                try
                {
                    // The logger reports the new version, and the details show it (as "12.2", or
                    // "R2-P12" for a model whose version shows its radio and processor parts).
                    await AppStart.WaitUntil(() => details.ConnectedDevice.Properties.PICFirmwareVersion.Value == version
                        && details.Version?.Contains(version.ToString()) == true, 10, "New version shown");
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

        /// <summary>
        /// Taps yes on the question the app asks, if it asks one; an error it shows fails the
        /// test.
        /// </summary>
        internal static async Task AnswerNextDialogAsync()
        {
            await Task.Delay(500);
            var dialog = MopupService.Instance.PopupStack.ToArray().OfType<DialogPage>().LastOrDefault();
            var ok = dialog?.FindByName<Button>("buttonOk");
            if (ok != null && ok.IsVisible)
            {
                Assert.NotEqual(AppResources.TitleError, dialog.FindByName<NordeTor.UI.Controls.Components.PopupTitleBar>("labelTitleView")?.Text);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ok.SendClicked());
            }
        }

        /// <summary>
        /// A secure radio update package as the cloud keeps it: the init packet (a command whose
        /// init command gives the version, the application's size and its SHA-256, least
        /// significant byte first) and the application; the hash is of hashed when given.
        /// </summary>
        internal static byte[] FirmwarePackage(uint version, byte[] application, byte[] hashed = null)
        {
            byte[] hash = Message(o => { o.WriteTag(1, WireFormat.WireType.Varint); o.WriteUInt32(3); o.WriteTag(2, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(SHA256.HashData(hashed ?? application).Reverse().ToArray())); });
            byte[] init = Message(o => { o.WriteTag(1, WireFormat.WireType.Varint); o.WriteUInt32(version); o.WriteTag(7, WireFormat.WireType.Varint); o.WriteUInt32((uint)application.Length); o.WriteTag(8, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(hash)); });
            byte[] command = Message(o => { o.WriteTag(1, WireFormat.WireType.Varint); o.WriteUInt32(1); o.WriteTag(2, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(init)); });
            byte[] packet = Message(o => { o.WriteTag(1, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(command)); });

            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                using (var dat = archive.CreateEntry("application.dat").Open()) dat.Write(packet);
                using (var bin = archive.CreateEntry("application.bin").Open()) bin.Write(application);
            }
            return zip.ToArray();
        }

        private static byte[] Message(Action<CodedOutputStream> write)
        {
            var stream = new MemoryStream();
            var output = new CodedOutputStream(stream);
            write(output);
            output.Flush();
            return stream.ToArray();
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
                && details.ConnectedDevice?.IsConnected == true && details.ConnectedDevice.Properties.SerialNumber.Value == serial;
            for (int tap = 0; tap < 5 && !Shown(); tap++)
            {
                var item = await AppStart.ListedAsync(devices, serial);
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
