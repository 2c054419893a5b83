using System.Numerics;
using LorraVex.Utilities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Connecting to a logger that needs encryption: the app and the logger exchange keys and the
    /// passkey travels encrypted with the key both sides derive.
    /// </summary>
    public class ConnectTests
    {
        [Fact]
        public void KeyExchangeGivesBothSidesTheSameKeyAndThePasskeyDecryptsOnTheLogger()
        {
            var app = new KeyProvider(null);
            ushort loggerSeed = 40503;

            uint sentToLogger = app.GenerateKeyToSendWithRandomSeed(app.GetEncryptionSeedValue());
            uint sentToApp = KeyProvider.Dh2(17, loggerSeed, 113);

            uint appKey = app.GeneratePrivateKeyWithKeyReceived(sentToApp, app.GetEncryptionSeedValue());
            uint loggerKey = KeyProvider.Dh2(sentToLogger, loggerSeed, 113);
            Assert.Equal(loggerKey, appKey);
            // The logger computes g^seed mod 113 exactly, so the app must too.
            Assert.Equal((uint)BigInteger.ModPow(17, loggerSeed, 113), sentToApp);

            byte[] encrypted = app.EncryptPasskey("1234", appKey);
            byte[] decrypted = app.DecryptData(encrypted, (int)loggerKey);

            // The passkey field is always 10 bytes, padded with encrypted zeros.
            Assert.Equal(new byte[] { (byte)'1', (byte)'2', (byte)'3', (byte)'4', 0, 0, 0, 0, 0, 0 }, decrypted);
        }

        [Fact]
        public async Task MockLoggerConnectsAndReportsItsDetails()
        {
            var device = await AppStart.MockDeviceAsync();

            var connected = await device.Connect("", CancellationToken.None);
            try
            {
                Assert.NotNull(connected);
                Assert.True(connected.IsConnected);
                Assert.Equal(device.Properties.SerialNumber.Value, connected.Properties.SerialNumber.Value);
                Assert.False(string.IsNullOrEmpty(connected.Properties.DeviceName.Value));
            }
            finally
            {
                await device.Disconnect();
            }
        }

        [Fact]
        public async Task ConnectCancelledAsTheLinkOpensClosesTheLink()
        {
            var device = await AppStart.MockDeviceAsync();
            string serial = device.Properties.SerialNumber.Value;

            // Cancelled (as the connecting dialog's tap does) as soon as the link to the logger is
            // open, before the transport hands it over.
            using var cancel = new CancellationTokenSource();
            var connecting = device.Connect("", cancel.Token);
            var end = DateTime.UtcNow.AddSeconds(30);
            while (MockBle.MockLoggerStore.Current.Find(serial)?.IsConnected != true && DateTime.UtcNow < end)
            {
                await Task.Delay(5);
            }
            cancel.Cancel();

            Assert.Null(await connecting);
            Assert.False(MockBle.MockLoggerStore.Current.Find(serial).IsConnected);
        }
    }
}
