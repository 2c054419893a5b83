using System.IO.Compression;
using System.Security.Cryptography;
using Google.Protobuf;
using LorraVex;
using LightInject;
using LorraVex.Firmware;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Utilities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The mock loggers' own side of the app's jobs: a secure radio update reports the version
    /// that its init packet carries, and an image that fails its check leaves the old one; a
    /// water-level logger keeps the water parameters that configuration sends, and its data
    /// file gives the pressure that it logged; a logger found logging, read out as found, gives a
    /// file that opens.
    /// </summary>
    public class MockLoggerJobTests
    {
        [Fact]
        public async Task SecureUpdateReportsTheImagesVersionAndAFailedImageLeavesTheOld()
        {
            // A logger of its own, as it restarts; away from the Devices list, which would open
            // details for the update's connections.
            var first = await AppStart.MockDeviceAsync();
            var device = await AppStart.MockDeviceAsync(d => d != first && d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX2204);
            await Task.Delay(TimeSpan.FromSeconds(5));
            await AppStart.ShowTabAsync(1);
            try
            {
                byte[] application = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
                Assert.Equal("10.2", await UpdateAndReconnectAsync(device, FirmwareImage(11, application, corrupted: true)));
                Assert.Equal("11.2", await UpdateAndReconnectAsync(device, FirmwareImage(11, application, corrupted: false)));
            }
            finally
            {
                await AppStart.ShowTabAsync(0);
            }
        }

        [Fact]
        public async Task WaterLevelLoggerKeepsItsWaterParametersAndItsReadoutGivesThePressureLogged()
        {
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX2001_01);
            string serial = device.Properties.SerialNumber.Value;
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            connected.Properties.LoggingInterval.Value = TimeSpan.FromSeconds(1);
            connected.Properties.ReferenceWaterLevel.Value = 2.5f;
            connected.Properties.WaterDensity.Value = 997f;
            var configured = await ((LorraVex.Devices.Device)connected).ConfigureDevice(null);
            Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, configured.ProgressState);
            await Task.Delay(TimeSpan.FromSeconds(5));

            connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                Assert.Equal(2.5f, connected.Properties.ReferenceWaterLevel.Value);
                Assert.Equal(997f, connected.Properties.WaterDensity.Value);
                Assert.True(await ((LorraVex.Devices.Device)connected).OffloadDeviceMemory(CancellationToken.None));
                var file = ((LorraVex.Devices.Device)connected).DeviceMemory.GetHeaderAndDeviceData();
                var parsed = await LorraVex.Common.HOBO.HOBOParserFactory.CreateParser(file, serial + ".hobo").ParseData(file, fileName: serial + ".hobo");

                // About a metre of water over the sensor, in kPa, and the water's temperature
                Assert.NotNull(parsed);
                var pressure = parsed.Channels.Single(c => c.SensorType == LorraVex.Sensors.SensorType.AbsolutePressure);
                Assert.InRange(pressure.Readings.Count, 3, 7);
                Assert.All(pressure.Readings, r => Assert.InRange(r.Value, 110.5, 111.8));
                Assert.All(parsed.Channels.Single(c => c.SensorType == LorraVex.Sensors.SensorType.Temperature).Readings, r => Assert.InRange(r.Value, 18.5, 25.5));

                // The reference water level calibration sets the parameters and rewrites the header
                connected.Properties.ReferenceWaterLevel.Value = 1.75f;
                var calibrated = await new LorraVex.Devices.Calibration.WaterDepth.ReferenceWaterLevelOperation(NorsaFen.Current.Logger).SetReferenceWaterLevel((LorraVex.Devices.Device)connected);
                Assert.Equal(LorraVex.Devices.Calibration.WaterDepth.WaterLevelCalibrationStatus.COMPLETED, calibrated.CalibrationStatus);
            }
            finally
            {
                await connected.Disconnect();
            }

            // The logger holds the new reference level
            await Task.Delay(TimeSpan.FromSeconds(1));
            connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                Assert.Equal(1.75f, connected.Properties.ReferenceWaterLevel.Value);
            }
            finally
            {
                await connected.Disconnect();
            }
        }

        [Fact]
        public async Task LoggingLoggerReadOutAsFoundGivesAFileThatOpensWithItsReadings()
        {
            // A logger advertised as logging, not configured here: not a new MX1105 (no sensor on
            // its ports) nor the water-level logger that the test above launches.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.IsLogging.Value
                && d.Properties.ModelNumber.Value != LorraVex.Common.Definitions.MX1105 && d.Properties.ModelNumber.Value != LorraVex.Common.Definitions.MX2001_01);
            string serial = device.Properties.SerialNumber.Value;
            var details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
            string stored = null;
            try
            {
                string folder = Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath();
                var before = Directory.GetFiles(folder, "*.hobo");
                await DevicesPageTests.TapMenuAsync(details, "Readout");
                // Asked whether to stop the logging logger: read out without stopping.
                var question = await AssistantJobTests.DialogAsync(d => d.MultipleOptions?.Count > 0 || d.FindByName<Button>("buttonCancel")?.IsVisible == true);
                if (question.MultipleOptions?.Count > 0)
                {
                    await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => question.GetVisualTreeDescendants().OfType<Button>().First(b => b.Text == question.MultipleOptions[0]).SendClicked());
                }
                await AppStart.WaitUntil(() => (stored = Directory.GetFiles(folder, "*.hobo").Except(before).FirstOrDefault()) != null && UsbLoggerTests.IsClosed(stored), 60, "Readout stored");
                // Readout completed: Done.
                var completed = await AssistantJobTests.DialogAsync(d => d.FindByName<Button>("buttonCancel")?.IsVisible == true);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => completed.FindByName<Button>("buttonCancel").SendClicked());
            }
            finally
            {
                await details.CloseConnection();
            }

            // The file opens in the viewer with the readings logged since the logger was found.
            var viewer = await AssistantJobTests.OpenAsync(stored);
            var parsed = viewer.HOBODataViewModel.ParsedFile;
            Assert.Equal(serial, parsed.Device.Properties.SerialNumber.Value);
            var series = parsed.Channels.Where(c => c.SensorType != LorraVex.Sensors.SensorType.Event).ToList();
            Assert.NotEmpty(series);
            Assert.All(series, c => Assert.NotEmpty(c.Readings));
            Assert.All(series.Where(c => c.SensorType == LorraVex.Sensors.SensorType.Temperature).SelectMany(c => c.Readings), r => Assert.InRange(r.Value, 18.5, 25.5));
        }

        /// <summary>
        /// Updates the logger's radio with the image and gives the version it reports once
        /// connected again.
        /// </summary>
        private static async Task<string> UpdateAndReconnectAsync(LorraVex.Devices.IDevice device, byte[] image)
        {
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            await NorsaFen.Current.GetInstance<IFirmwareManager>().UpdateFirmWare(connected, image, FirmwareType.RadioSecure, CancellationToken.None)
                .WaitAsync(TimeSpan.FromMinutes(2));
            await Task.Delay(TimeSpan.FromSeconds(2));
            connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                return connected.FormattedRevision();
            }
            finally
            {
                await connected.Disconnect();
                await Task.Delay(TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// A secure update package: the init packet (a command whose init command gives the
        /// version, the application's size and its SHA-256, least significant byte first) and
        /// the application, optionally with one byte spoiled after the hash was taken.
        /// </summary>
        private static byte[] FirmwareImage(uint version, byte[] application, bool corrupted)
        {
            byte[] hash = Message(o => { o.WriteTag(1, WireFormat.WireType.Varint); o.WriteUInt32(3); o.WriteTag(2, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(SHA256.HashData(application).Reverse().ToArray())); });
            byte[] init = Message(o => { o.WriteTag(1, WireFormat.WireType.Varint); o.WriteUInt32(version); o.WriteTag(7, WireFormat.WireType.Varint); o.WriteUInt32((uint)application.Length); o.WriteTag(8, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(hash)); });
            byte[] command = Message(o => { o.WriteTag(1, WireFormat.WireType.Varint); o.WriteUInt32(1); o.WriteTag(2, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(init)); });
            byte[] packet = Message(o => { o.WriteTag(1, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(command)); });
            if (corrupted)
            {
                application = application.ToArray();
                application[10] ^= 0xFF;
            }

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
    }
}
