using LorraVex;
using LorraVex.Firmware;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The SDK's messenger carries the app messages (device changes, progress, status) from the
    /// SDK to the pages.
    /// </summary>
    public class MessengerTests
    {
        [Fact]
        public async Task PublishedMessageReachesSubscriberUntilItUnsubscribes()
        {
            await AppStart.MainPageAsync();
            var received = new List<FirmwareUpdateStatusMessage>();
            Action<FirmwareUpdateStatusMessage> handler = received.Add;
            var message = new FirmwareUpdateStatusMessage { FirmwareType = "Logger", Percentage = 42 };

            NorsaFen.Current.Subscribe(handler);
            Assert.True(NorsaFen.Current.Exists<FirmwareUpdateStatusMessage>());
            NorsaFen.Current.Publish(message);

            NorsaFen.Current.Unsubscribe(handler);
            NorsaFen.Current.Publish(new FirmwareUpdateStatusMessage());

            Assert.Same(message, Assert.Single(received));
        }
    }
}
