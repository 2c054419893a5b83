/*
 * Checks that a mock logger keeps its description and logging interval across a disconnect. The
 * test sets both properties on one connection, writes them with ConfigureDevice, disconnects,
 * connects to the same device again and reads the values back.
 */
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Configure: settings written to a logger read back from it after reconnecting.
    /// </summary>
    public class ConfigureTests
    {
        [Fact]
        public async Task WrittenNameAndIntervalReadBackAfterReconnect()
        {
            var device = await AppStart.MockDeviceAsync();
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            connected.Properties.Description.Value = "Greenhouse 3";
            connected.Properties.LoggingInterval.Value = TimeSpan.FromMinutes(5);
            // The property values are only assigned locally until ConfigureDevice runs with a null
            // argument, and its final progress state must be FINISHED before the disconnect.
            // Otherwise the read-back would check a write that never completed.
            Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, (await ((LorraVex.Devices.Device)connected).ConfigureDevice(null)).ProgressState);
            await connected.Disconnect();

            connected = await device.Connect("", CancellationToken.None);

            Assert.NotNull(connected);
            // The second connection is closed in finally, so a failed assertion does not leave it
            // open.
            try
            {
                Assert.Equal("Greenhouse 3", connected.Properties.Description.Value);
                Assert.Equal(TimeSpan.FromMinutes(5), connected.Properties.LoggingInterval.Value);
            }
            finally
            {
                await connected.Disconnect();
            }
        }
    }
}
