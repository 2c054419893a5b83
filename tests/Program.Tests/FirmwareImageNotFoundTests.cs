using LorraVex.Devices.Metadata;
using Mopups.Services;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// A firmware version that the cloud lists but whose image it no longer has: the update
    /// offered from the details ends with the app's "not found", and no image goes to the logger.
    /// In a process of its own, as the image check's job takes the first logger found.
    /// </summary>
    public class FirmwareImageNotFoundTests
    {
        [Fact]
        public async Task ImageGoneFromTheCloudIsReportedNotFound()
        {
            // A logger of its own, as a logger sent into its bootloader would stay there.
            var first = await AppStart.MockDeviceAsync();
            var device = await AppStart.MockDeviceAsync(d => d != first);
            var catalogue = LoggerCatalogue.Loggers.First(l => l.LoggerPID == device.Properties.ModelNumber.Value);
            const ushort version = 12;
            byte[] application = Enumerable.Range(0, 5000).Select(i => (byte)(i * 3)).ToArray();
            string image = null;
            await using var cloud = await CloudStandIn.StartAsync(firmware => image = firmware.Add(catalogue.LoggerName, "RADIO", version, FirmwareUpdateTests.FirmwarePackage(version, application)).Path);
            try
            {
                await AppStart.WaitUntil(() => catalogue.LatestRadioFirmwareVersion?.Version == version, 20, "Versions fetched from the cloud");
                // The cloud still lists the version, but its image is gone: it answers the
                // download not found.
                File.Delete(image);

                var details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
                try
                {
                    await CloudStandIn.AnswerDialogAsync(AppResources.MessageNewFirmwareAvailable, accept: true);
                    string error = null;
                    var end = DateTime.UtcNow.AddMinutes(2);
                    while ((error = ErrorShown()) == null)
                    {
                        Assert.True(DateTime.UtcNow < end, "Update end not shown within 2 min");
                        // A question on the way is answered yes; an error is left to be read.
                        await Task.Delay(500);
                        var dialog = MopupService.Instance.PopupStack.ToArray().OfType<DialogPage>().LastOrDefault();
                        var ok = dialog?.FindByName<Button>("buttonOk");
                        if (ok != null && ok.IsVisible && ErrorShown() == null)
                        {
                            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ok.SendClicked());
                        }
                    }

                    // The download's failure is shown; no image goes to the logger.
                    Assert.Equal(AppResources.ErrorFirmwareNotFound, error);
                    await CloudStandIn.AnswerDialogAsync(AppResources.ErrorFirmwareNotFound, accept: true);
                    await AppStart.WaitUntil(() => !details.IsFirmwareUpdating, 10, "Update ended");
                    Assert.True(details.ConnectedDevice.IsConnected);
                    Assert.True(details.ConnectedDevice.Properties.PICFirmwareVersion.Value < version);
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
        /// The message of the error the app shows, if it shows one.
        /// </summary>
        private static string ErrorShown()
        {
            return MopupService.Instance.PopupStack.ToArray().OfType<DialogPage>()
                .LastOrDefault(d => d.FindByName<NordeTor.UI.Controls.Components.PopupTitleBar>("labelTitleView")?.Text == AppResources.TitleError)
                ?.FindByName<Label>("labelMsg")?.Text;
        }
    }
}
