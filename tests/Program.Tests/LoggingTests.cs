using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Start and stop logging: configuring starts a logger, stopping it ends logging.
    /// </summary>
    public class LoggingTests
    {
        [Fact(Skip = "Open: after configuring, a mock logger does not report that it is logging.")]
        public async Task ConfiguredLoggerLogsUntilStopped()
        {
            var device = await AppStart.MockDeviceAsync();
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, (await ((LorraVex.Devices.Device)connected).ConfigureDevice(null)).ProgressState);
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
