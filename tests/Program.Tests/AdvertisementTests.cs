using LorraVex.Advertisements;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Scanning: a logger's advertisement gives its serial number, model and state; the packet
    /// revision picks where the state bits are.
    /// </summary>
    public class AdvertisementTests
    {
        [Fact]
        public async Task PacketRevisionPicksTheLayoutOfTheStateBits()
        {
            await AppStart.MainPageAsync();
            // revision, serial 21000123 (little-endian), model 0x2402, flags (locked), alarms, then
            // status bits (logging) at offset 9 in the MX layout and at 12 in the CX500 layout.
            byte[] mx = { 0x0C, 0xBB, 0x6F, 0x40, 0x01, 0x02, 0x24, 0x01, 0x00, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            byte[] cx = (byte[])mx.Clone();
            cx[0] = 0x09;

            var mxAdvertisement = new Advertisement(mx, -60);
            var cxAdvertisement = new Advertisement(cx, -60);

            Assert.Equal("21000123", mxAdvertisement.SerialNumber);
            Assert.Equal(0x2402, mxAdvertisement.ModelNumber);
            Assert.True(mxAdvertisement.IsPasswordLocked);
            Assert.False(mxAdvertisement.IsAlarmed);
            Assert.True(mxAdvertisement.IsLogging);
            Assert.False(cxAdvertisement.IsLogging);
        }

        [Fact]
        public async Task OnlyALoggerThatNeitherLogsNorAwaitsAStartIsStopped()
        {
            await AppStart.MainPageAsync();
            // The MX layout as above; status bits at offset 9: logging (0x02), awaiting a delayed
            // start (0x04), awaiting a push-button start (0x08), or none of them.
            byte[] packet = { 0x0C, 0xBB, 0x6F, 0x40, 0x01, 0x02, 0x24, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            foreach (byte status in new byte[] { 0x02, 0x04, 0x08, 0x00 })
            {
                var bytes = (byte[])packet.Clone();
                bytes[9] = status;

                Assert.Equal(status == 0x00, new Advertisement(bytes, -60).IsStoppedWithNoRestart);
            }
        }
    }
}
