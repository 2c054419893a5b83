using LorraVex.Common;
using LorraVex.Devices.Connection;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Start and stop logging: configuring starts a logger, stopping it ends logging.
    /// </summary>
    public class LoggingTests
    {
        [Fact]
        public async Task ConfiguredLoggerLogsUntilStopped()
        {
            var device = await AppStart.MockDeviceAsync();
            var connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, (await ((LorraVex.Devices.Device)connected).ConfigureDevice(null)).ProgressState);

            // Configuring ends by disconnecting; on the next connection the keep-alive reports the
            // logger's state, which the details page shows and offers Stop on.
            connected = await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            try
            {
                await AppStart.WaitUntil(() => ((LorraVex.Devices.Device)connected).LoggerLogginState == LoggerLoggingState.Logging, 20, "Keep-alive reports logging");
                Assert.True(connected.Properties.IsLogging.Value);

                Assert.True(await connected.StopLogging());
                Assert.False(connected.Properties.IsLogging.Value);
                Assert.Equal(LoggerLoggingState.Stopped, ((LorraVex.Devices.Device)connected).LoggerLogginState);

                // The logger itself stopped: the next keep-alive reads its status as not logging.
                int reports = 0;
                Action<RealtimeDataMessage> counted = m => reports++;
                Messenger.Current.Subscribe(counted);
                await AppStart.WaitUntil(() => reports > 0, 15, "Next keep-alive");
                Messenger.Current.Unsubscribe(counted);
                Assert.False(connected.Properties.IsLogging.Value);
            }
            finally
            {
                await connected.Disconnect();
            }
        }
    }
}
