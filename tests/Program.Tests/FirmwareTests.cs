using LorraVex;
using LorraVex.Common;
using LorraVex.Firmware;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Firmware update: an image goes to the logger through the radio's update steps, with progress
    /// messages to the end (the image is made here; nothing is downloaded).
    /// </summary>
    public class FirmwareTests
    {
        [Fact]
        public async Task RadioImageIsWrittenToTheLoggerUntilCompleted()
        {
            // A logger of its own, as it restarts at the end; and the start's discovery, which
            // restarts the scan the update's reboot needs, has run by then.
            var first = await AppStart.MockDeviceAsync();
            var device = await AppStart.MockDeviceAsync(d => d != first);
            await Task.Delay(TimeSpan.FromSeconds(5));
            // Away from the Devices list, which would open details for the update's connections
            // as for its own taps.
            await AppStart.ShowTabAsync(1);
            var statuses = new List<FIRMWARE_UPDATE_STATUS>();
            Action<FirmwareUpdateStatusMessage> handler = m => { lock (statuses) statuses.Add(m.FirmwareUpdateStatus); };
            Messenger.Current.Subscribe(handler);
            try
            {
                var connected = await device.Connect("", CancellationToken.None);
                Assert.NotNull(connected);
                byte[] image = Enumerable.Range(0, 4096).Select(i => (byte)i).ToArray();
                await NorsaFen.Current.GetInstance<IFirmwareManager>().UpdateFirmWare(connected, image, FirmwareType.RadioV2, CancellationToken.None)
                    .WaitAsync(TimeSpan.FromMinutes(2));

                // The radio restarts into the new image, so a radio update ends disconnected.
                lock (statuses)
                {
                    Assert.Contains(FIRMWARE_UPDATE_STATUS.UPDATING_RADIO, statuses);
                    Assert.Equal(FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED, statuses.Last());
                }
            }
            finally
            {
                Messenger.Current.Unsubscribe(handler);
                await AppStart.ShowTabAsync(0);
            }
        }
    }
}
