/*
 * Connects to a mock logger, subscribes to real-time data messages, turns on keep-alive and waits
 * for a message carrying at least one sensor reading, then stops the keep-alive task.
 */
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Live readings: a connected logger's current readings arrive as real-time messages.
    /// </summary>
    public class LiveReadingsTests
    {
        [Fact]
        public async Task ConnectedLoggerSendsItsCurrentReadings()
        {
            var device = await AppStart.MockDeviceAsync();
            var connected = (LorraVex.Devices.Device)await device.Connect("", CancellationToken.None);
            Assert.NotNull(connected);
            var messages = new List<RealtimeDataMessage>();
            // The list is locked because messages can arrive on another thread while the wait
            // reads it.
            Action<RealtimeDataMessage> handler = m => { lock (messages) messages.Add(m); };
            Messenger.Current.Subscribe(handler);
            try
            {
                var live = await connected.KeepConnectionAlive(true);
                await AppStart.WaitUntil(() => { lock (messages) return messages.Any(m => m.SensorReadings?.Count > 0); }, 30);
                await live.StopTask();
            }
            finally
            {
                // Unsubscribing and disconnecting in finally leave no handler or connection behind
                // when the wait fails.
                Messenger.Current.Unsubscribe(handler);
                await connected.Disconnect();
            }
        }
    }
}
