using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// Settings: a changed preference is stored on disk and announced to the app.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void ChangedSettingIsStoredAndAnnounced()
        {
            string dataFolder = TestHost.Install();
            var changed = new List<string>();
            Action<ApplicationSettingsChangedMessage> handler = m => changed.Add(m.ChangedProperty);
            GalraLio.AppMessenger.Subscribe(handler);
            try
            {
                Preferences.UploadData = false;

                Assert.False(Preferences.UploadData);
                Assert.Contains(nameof(Preferences.UploadData), changed);
                Assert.Contains(Directory.GetFiles(dataFolder, "*", SearchOption.AllDirectories),
                    f => File.ReadAllText(f).Contains("\"UploadData\""));
            }
            finally
            {
                GalraLio.AppMessenger.Unsubscribe(handler);
                Preferences.UploadData = true;
            }
        }
    }
}
