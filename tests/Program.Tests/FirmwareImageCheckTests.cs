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
            // Each byte is i times 3 truncated to a byte, so i = 86 gives 258, which wraps to 2.
            byte[] application = Enumerable.Range(0, 5000).Select(i => (byte)(i * 3)).ToArray();
            // The init packet's hash is not the application's.
            byte[] package = FirmwareUpdateTests.FirmwarePackage(version, application, application.Reverse().ToArray());
            await using var cloud = await CloudStandIn.StartAsync(firmware => firmware.Add(catalogue.LoggerName, "RADIO", version, package));
            try
            {
                await AppStart.WaitUntil(() => catalogue.LatestRadioFirmwareVersion?.Version == version, 20, "Versions fetched from the cloud");

                var details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
                string before = null;
                // The version shown before the attempt is kept in before for the comparison after
                // reconnecting.
                await AppStart.WaitUntil(() => !string.IsNullOrEmpty(before = details.Version), 10, "Version shown");
                try
                {
                    await CloudStandIn.AnswerDialogAsync(AppResources.MessageNewFirmwareAvailable, accept: true);
                    var end = DateTime.UtcNow.AddMinutes(2);
                    // The popup stack is copied with ToArray before searching, because dialogs can
                    // be pushed or popped while the loop runs.
                    while (!MopupService.Instance.PopupStack.ToArray().OfType<DialogPage>().Any(d => d.FindByName<Label>("labelMsg")?.Text == AppResources.ErrorFirmwareUpdateFailed))
                    {
                        Assert.True(DateTime.UtcNow < end, "Update failure not shown within 2 min");
                        await AnswerQuestionAsync();
                    }

                    // The error dialog is answered here, after the loop, since AnswerQuestionAsync
                    // never taps it.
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
                    // Beyond the displayed text, the firmware version number must stay below the
                    // published 12.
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
        /// Taps yes on a question the app asks on the way (its title is not the error's).
        /// </summary>
        private static async Task AnswerQuestionAsync()
        {
            // The pause gives a dialog time to appear. When none is open or its OK button is
            // hidden, nothing is tapped and the caller's loop tries again.
            await Task.Delay(500);
            var dialog = MopupService.Instance.PopupStack.ToArray().OfType<DialogPage>().LastOrDefault();
            var ok = dialog?.FindByName<Button>("buttonOk");
            // The error dialog is left alone so the caller's loop condition can still find it.
            if (ok != null && ok.IsVisible && dialog.FindByName<Label>("labelMsg")?.Text != AppResources.ErrorFirmwareUpdateFailed)
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ok.SendClicked());
            }
        }
    }
}
