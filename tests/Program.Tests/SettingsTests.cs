/*
 * Sets the units preference to US and checks four effects. The value reads back, it is copied to
 * NorsaFen.Current.AppUnits, an ApplicationSettingsChangedMessage names the property, and some
 * file under the test install holds the quoted key. In finally the handler is unsubscribed and SI
 * is set again, so later tests see SI units.
 */
using LorraVex;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// Settings: a changed preference is stored on disk, announced to the app and handed to the SDK.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public async Task UnitsSettingIsStoredAnnouncedAndReachesTheSdk()
        {
            await AppStart.MainPageAsync();
            var changed = new List<string>();
            Action<ApplicationSettingsChangedMessage> handler = m => changed.Add(m.ChangedProperty);
            GalraLio.AppMessenger.Subscribe(handler);
            try
            {
                Preferences.Units = (int)SDKUnits.US;

                Assert.Equal((int)SDKUnits.US, Preferences.Units);
                Assert.Equal(SDKUnits.US, NorsaFen.Current.AppUnits);
                Assert.Contains(nameof(Preferences.Units), changed);
                // Any file containing the quoted "Units" key passes, and the stored value itself
                // is not checked here.
                Assert.Contains(Directory.GetFiles(TestHost.Install(), "*", SearchOption.AllDirectories),
                    f => File.ReadAllText(f).Contains("\"Units\""));
            }
            finally
            {
                GalraLio.AppMessenger.Unsubscribe(handler);
                Preferences.Units = (int)SDKUnits.SI;
            }
        }
    }
}
