using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Sensors;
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
            // The details keep the connection alive, which reads the logger's calibration
            // (EEPROM) that the header it is launched with carries.
            await AppStart.WaitUntil(() => connected.Properties.EEPROMData?.Value != null, 10, "Calibration read");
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
                // As the details page takes a U-series readout: the header as long as its start of data.
                file = ((Device)connected).DeviceMemory.GetHeaderAndDeviceData(connected.Properties.StartOfData.Value);
            }
            finally
            {
                await connected.Disconnect();
            }

            // A reading a second since the launch, the dissolved oxygen near the mock's 9 mg/L.
            var parsed = await HOBOParserFactory.CreateParser(file, serial + ".hobo").ParseData(file, fileName: serial + ".hobo");
            Assert.Equal(serial, parsed.Device.Properties.SerialNumber.Value);
            var dissolvedOxygen = parsed.Channels.Single(c => c.SensorType == SensorType.DOFreshwater);
            Assert.InRange(dissolvedOxygen.Readings.Count, 4, 7);
            Assert.All(dissolvedOxygen.Readings, r => Assert.InRange(r.Value, 8.5, 9.5));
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