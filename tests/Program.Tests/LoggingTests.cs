using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Start and stop logging: configuring starts a logger, stopping it ends logging.
    /// </summary>
    public class LoggingTests
    {
        [Fact(Skip = "Open: ConfigureDevice on a mock logger reports failure, so logging does not start.")]
        public async Task ConfiguredLoggerLogsUntilStopped()
        {
            var device = await AppStart.MockDeviceAsync();
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                Assert.True(await connected.ConfigureDevice());
                Assert.True(connected.Properties.IsLogging.Value);

                Assert.True(await connected.StopLogging());
                Assert.False(connected.Properties.IsLogging.Value);
            }
            finally
            {
                await connected.Disconnect();
            }
        }
    }
}
