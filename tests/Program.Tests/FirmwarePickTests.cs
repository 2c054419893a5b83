using NordeTor.UI.Resources;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The forced firmware update from a picked file (the developer tools' entry of a logger's
    /// details) ends when the pick is cancelled. A class of its own, so that it starts the app
    /// afresh.
    /// </summary>
    public class FirmwarePickTests
    {
        [Fact]
        public async Task CancelledFirmwarePickEndsTheForcedUpdate()
        {
            var device = await AppStart.MockDeviceAsync();
            var details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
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

                // The firmware file's pick, cancelled.
                await AnswerFilePickAsync();
                await AppStart.WaitUntil(() => !details.IsFirmwareUpdating, 20, "Forced update ended");
            }
            finally
            {
                await details.CloseConnection();
            }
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
