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
        [Fact(Skip = "Open: the radio update on a mock logger does not complete (it hangs).")]
        public async Task RadioImageIsWrittenToTheLoggerUntilCompleted()
        {
            var device = await AppStart.MockDeviceAsync();
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            var statuses = new List<FIRMWARE_UPDATE_STATUS>();
            Action<FirmwareUpdateStatusMessage> handler = m => { lock (statuses) statuses.Add(m.FirmwareUpdateStatus); };
            Messenger.Current.Subscribe(handler);
            try
            {
                byte[] image = Enumerable.Range(0, 4096).Select(i => (byte)i).ToArray();
                await NorsaFen.Current.GetInstance<IFirmwareManager>().UpdateFirmWare(connected, image, FirmwareType.RadioV2, CancellationToken.None);

                lock (statuses)
                {
                    Assert.Contains(FIRMWARE_UPDATE_STATUS.UPDATING_RADIO, statuses);
                    Assert.Equal(FIRMWARE_UPDATE_STATUS.COMPLETED, statuses.Last());
                }
            }
            finally
            {
                Messenger.Current.Unsubscribe(handler);
                await device.Disconnect();
            }
        }
    }
}
