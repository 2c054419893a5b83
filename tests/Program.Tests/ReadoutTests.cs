using LorraVex.Commands;
using LorraVex.Common.HOBO;
using LorraVex.Sensors;
using LorraVex.Common;
using LorraVex.Logs;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Readout: reading a logger out gives a data file that the app's parser reads back; the
    /// logger's replies arrive in BLE packets and are put back together before a command reads them.
    /// </summary>
    public class ReadoutTests
    {
        [Fact]
        public void ReplySplitOverPacketsIsJoinedInOrderAndAFailedStatusIsKept()
        {
            var logger = NullLogger.Create<ILogger>();
            CommandResponse.CurrentCommand = new CommandPAGELOGGER(logger);
            byte[] payload = Enumerable.Range(1, 40).Select(i => (byte)i).ToArray();

            // first: [1, packet count, 0, command, status, data…], middle: [sequence, data…],
            // last: [count, length, data…]
            var response = new CommandResponse(payload.Length);
            var first = new byte[] { 1, 3, 0, 9, 0 }.Concat(payload.Take(15)).ToArray();
            var middle = new byte[] { 2 }.Concat(payload.Skip(15).Take(19)).ToArray();
            var last = new byte[] { 3, 6 }.Concat(payload.Skip(34)).ToArray();

            Assert.False(response.ProcessPacket(first, logger).IsResponseProcessingCompleted);
            Assert.False(response.ProcessPacket(middle, logger).IsResponseProcessingCompleted);
            var done = response.ProcessPacket(last, logger);

            Assert.True(done.IsResponseProcessingCompleted);
            Assert.Equal(STATUS_CODES.STATUS_OK, done.CommandStatus);
            Assert.Equal(payload, response.ResponseData.Take(response.ResponseLength));

            // A single packet: [1, 1, length, command, sub-command, status, data…]
            var refused = new CommandResponse(1);
            var single = refused.ProcessPacket(new byte[] { 1, 1, 1, 9, 2, (byte)STATUS_CODES.STATUS_AUTHENTICATION_FAILED, 0 }, logger);
            Assert.True(single.IsResponseProcessingCompleted);
            Assert.Equal(STATUS_CODES.STATUS_AUTHENTICATION_FAILED, single.CommandStatus);
        }

        [Fact]
        public async Task ReadoutGivesADataFileTheParserReadsBack()
        {
            var (serial, file, logged) = await AppStart.ReadoutAsync();

            var parsed = await HOBOParserFactory.CreateParser(file, serial + ".hobo").ParseData(file, fileName: serial + ".hobo");

            // The logger was launched at 1 s and read out some seconds later: every sensor it logs
            // has one reading a second, no more than it could have logged, and a temperature
            // reads near the mock's 22 ± 3 °C (an analog logger with no sensor logs its battery only).
            Assert.Equal(serial, parsed.Device.Properties.SerialNumber.Value);
            var series = parsed.Channels.Where(c => c.SensorType != SensorType.Event).ToList();
            Assert.NotEmpty(series);
            Assert.All(series, c =>
            {
                Assert.InRange(c.Readings.Count, (int)logged.TotalSeconds - 2, (int)logged.TotalSeconds + 1);
                Assert.All(c.Readings.Zip(c.Readings.Skip(1)), r => Assert.Equal(TimeSpan.FromSeconds(1), r.Second.Time - r.First.Time));
            });
            Assert.All(series.Where(c => c.SensorType == SensorType.Temperature).SelectMany(c => c.Readings), r => Assert.InRange(r.Value, 18.5, 25.5));
        }
    }
}
