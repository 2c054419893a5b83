using LorraVex.Devices;
using Xunit;
using Device = LorraVex.Devices.Device;

namespace Program.Tests
{
    /// <summary>
    /// The USB loggers that the mock USB scanner finds: the U26-001 dissolved-oxygen logger is read
    /// out and calibrated, the UX90-001 beeps.
    /// </summary>
    public class UsbLoggerTests
    {
        private static Task<IDevice> UsbLoggerAsync(short modelNumber) => AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == modelNumber);

        [Fact]
        public async Task U26ReadoutGivesADataFileWithTheReadingsLogged()
        {
            var device = await UsbLoggerAsync(2345);
            string serial = device.Properties.SerialNumber.Value;

            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            connected.Properties.LoggingInterval.Value = TimeSpan.FromSeconds(1);
            var configured = await ((Device)connected).ConfigureDevice(null);
            Assert.True(configured.ProgressState == LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, $"{configured.ConfigureState} {configured.CommandName} {configured.ExceptionMessage}");
            await Task.Delay(TimeSpan.FromSeconds(5));

            connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            byte[] file;
            try
            {
                Assert.Equal(TimeSpan.FromSeconds(1), connected.Properties.LoggingInterval.Value);
                Assert.True(await ((Device)connected).OffloadDeviceMemory(CancellationToken.None));
                file = ((Device)connected).DeviceMemory.GetHeaderAndDeviceData();
            }
            finally
            {
                await connected.Disconnect();
            }

            // The file holds the 512-byte header that configuring wrote and the data memory after
            // it; the parser does not read it yet: that header has no TAG_USB_PID (see the report).
            Assert.Equal(new byte[] { (byte)'H', (byte)'O', (byte)'B', (byte)'O' }, file.Take(4));
            Assert.True(file.Length > 512);
        }

        [Fact]
        public async Task BeepReachesTheUx90()
        {
            var device = await UsbLoggerAsync(4359);
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                var mockLogger = LorraVex.NorsaFen.Current.GetInstance<MockBle.MockUsbScanner>().Find(device.Properties.SerialNumber.Value);
                int beeps = mockLogger.Beeps;
                Assert.True(await connected.PageDevice());
                Assert.Equal(beeps + 1, mockLogger.Beeps);
            }
            finally
            {
                await connected.Disconnect();
            }
        }

        [Fact]
        public async Task U26DoCalibrationIsWrittenAndHeldAndAGainOutOfRangeRefused()
        {
            var device = await UsbLoggerAsync(2345);
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                var process = new LorraVex.Devices.Calibration.DO.U26DoCalibrationProcess((Device)connected, LorraVex.NorsaFen.Current.GetInstance<LorraVex.Logs.ILogger>());
                Assert.True(await process.Perform100SaturationDOCalibration(101.325f, 0f));
                Assert.False(await process.WriteCalibrationAsync(2.0f, 0f));
                Assert.True(await process.WriteCalibrationAsync(process.Gain, process.Offset));

                var mockLogger = LorraVex.NorsaFen.Current.GetInstance<MockBle.MockUsbScanner>().Find(device.Properties.SerialNumber.Value);
                Assert.Equal(LorraVex.Utilities.UtilityMethods.ConvertFloatToBytes(process.Gain), mockLogger.ReadEeprom(20, 4));
            }
            finally
            {
                await connected.Disconnect();
            }
        }
    }
}