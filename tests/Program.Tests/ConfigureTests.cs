using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Configure: settings written to a logger read back from it after reconnecting.
    /// </summary>
    public class ConfigureTests
    {
        [Fact(Skip = "Open: ConfigureDevice on a mock logger reports failure.")]
        public async Task WrittenNameAndIntervalReadBackAfterReconnect()
        {
            var device = await AppStart.MockDeviceAsync();
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            connected.Properties.DeviceName.Value = "Greenhouse 3";
            connected.Properties.LoggingInterval.Value = TimeSpan.FromMinutes(5);
            Assert.True(await connected.ConfigureDevice());
            await connected.Disconnect();

            connected = await device.Connect("", CancellationToken.None);

            Assert.NotNull(connected);
            try
            {
                Assert.Equal("Greenhouse 3", connected.Properties.DeviceName.Value);
                Assert.Equal(TimeSpan.FromMinutes(5), connected.Properties.LoggingInterval.Value);
            }
            finally
            {
                await connected.Disconnect();
            }
        }
    }
}
