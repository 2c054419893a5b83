using System.IO.Compression;
using System.Security.Cryptography;
using Google.Protobuf;
using LorraVex;
using LorraVex.Firmware;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The mock loggers' own side of the app's jobs: a secure radio update reports the version
    /// that its init packet carries, and an image that fails its check leaves the old one.
    /// </summary>
    public class MockLoggerJobTests
    {
        [Fact]
        public async Task SecureUpdateReportsTheImagesVersionAndAFailedImageLeavesTheOld()
        {
            // A logger of its own, as it restarts; away from the Devices list, which would open
            // details for the update's connections.
            var first = await AppStart.MockDeviceAsync();
            var device = await AppStart.MockDeviceAsync(d => d != first && d.Properties.ModelNumber.Value == 8708);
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
