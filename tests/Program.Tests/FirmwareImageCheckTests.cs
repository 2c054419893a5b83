using LorraVex.Devices.Metadata;
using Mopups.Services;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// A firmware image from the cloud that fails the logger's check: the update offered from the
    /// details ends with the app's error, and the logger reports the version it ran before.
    /// </summary>
    public class FirmwareImageCheckTests
    {
        [Fact]
        public async Task ImageFailingItsCheckLeavesTheLoggerOnItsVersion()
        {
            var device = await AppStart.MockDeviceAsync();
            var catalogue = LoggerCatalogue.Loggers.First(l => l.LoggerPID == device.Properties.ModelNumber.Value);
            const ushort version = 12;
            byte[] application = Enumerable.Range(0, 5000).Select(i => (byte)(i * 3)).ToArray();
            // The init packet's hash is not the application's.
            byte[] package = FirmwareUpdateTests.FirmwarePackage(version, application, application.Reverse().ToArray());
            await using var cloud = await CloudStandIn.StartAsync(firmware => firmware.Add(catalogue.LoggerName, "RADIO", version, package));
            try
            {
                await AppStart.WaitUntil(() => catalogue.LatestRadioFirmwareVersion?.Version == version, 20, "Versions fetched from the cloud");

                var details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
                string before = null;
                await AppStart.WaitUntil(() => !string.IsNullOrEmpty(before = details.Version), 10, "Version shown");
                try
                {
                    await CloudStandIn.AnswerDialogAsync(AppResources.MessageNewFirmwareAvailable, accept: true);
                    var end = DateTime.UtcNow.AddMinutes(2);
                    while (!MopupService.Instance.PopupStack.ToArray().OfType<DialogPage>().Any(d => d.FindByName<Label>("labelMsg")?.Text == AppResources.ErrorFirmwareUpdateFailed))
                    {
                        Assert.True(DateTime.UtcNow < end, "Update failure not shown within 2 min");
                        await AnswerQuestionAsync();
                    }

                    await CloudStandIn.AnswerDialogAsync(AppResources.ErrorFirmwareUpdateFailed, accept: true);
                    await AppStart.WaitUntil(() => !details.IsFirmwareUpdating, 10, "Update ended");
                }
                finally
                {
                    await details.CloseConnection();
                }

                details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
                try
                {
                    await AppStart.WaitUntil(() => details.Version == before, 10, "Old version shown");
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

        /// <summary>
        /// Taps yes on a question the app asks on the way (its title is not the error's).
        /// </summary>
        private static async Task AnswerQuestionAsync()
        {
            await Task.Delay(500);
            var dialog = MopupService.Instance.PopupStack.ToArray().OfType<DialogPage>().LastOrDefault();
            var ok = dialog?.FindByName<Button>("buttonOk");
            if (ok != null && ok.IsVisible && dialog.FindByName<Label>("labelMsg")?.Text != AppResources.ErrorFirmwareUpdateFailed)
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ok.SendClicked());
            }
        }
    }
}
