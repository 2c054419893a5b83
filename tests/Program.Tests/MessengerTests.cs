using LorraVex.Common;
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
        public void PublishedMessageReachesSubscriberUntilItUnsubscribes()
        {
            var received = new List<FirmwareUpdateStatusMessage>();
            Action<FirmwareUpdateStatusMessage> handler = received.Add;
            var message = new FirmwareUpdateStatusMessage { FirmwareType = "Logger", Percentage = 42 };

            Messenger.Current.Subscribe(handler);
            Assert.True(Messenger.Current.Exists<FirmwareUpdateStatusMessage>());
            Messenger.Current.Publish(message);

            Messenger.Current.Unsubscribe(handler);
            Messenger.Current.Publish(new FirmwareUpdateStatusMessage());

            Assert.Same(message, Assert.Single(received));
        }
    }
}
