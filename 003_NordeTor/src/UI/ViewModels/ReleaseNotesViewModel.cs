/*
 * Builds the release notes list once, in the constructor, from a JSON file embedded in the app.
 * Each release entry becomes a titled, expandable item with a localized, formatted description.
 * The month and description values in the file are resource keys, resolved through the resource
 * service. If a new release was flagged, the flag is cleared and a badge message for the More tab
 * is published so the badge can update.
 */
using System.Reflection;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Utilities;
using LorraVex.Common;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels
{
    public class ReleaseNotesViewModel : BaseViewModel
    {
        public List<ReleaseNotes> ReleaseNotes { get; set; }

        private bool _isNewRelease;
        public bool IsNewRelease
        {
            get => _isNewRelease;
            private set => SetProperty(ref _isNewRelease, value);
        }

        public ReleaseNotesViewModel()
        {
            // Captured before the flag is cleared below, so this view still reports the release as
            // new.
            IsNewRelease = Preferences.IsNewReleaseAvailable;
            IResourceService resourceService = LorraVex.NorsaFen.Current.GetInstance<IResourceService>("");

            // The JSON must be embedded in the "NordeTor" assembly under this name.
            Assembly assembly = Assembly.Load(new AssemblyName("NordeTor"));
            var json = ResourceLoader.GetEmbeddedResourceString(assembly, "appReleases.json");

            Dictionary<string, object> xmlValue = UtilityMethods.ParseDictionary(json);
            ReleaseNotes = new List<ReleaseNotes>();

            // The parsed root must hold a "releases" list whose items are dictionaries with the
            // keys read below.
            var releases = xmlValue["releases"] as List<object>;
            foreach (Dictionary<string, object> dictionaryItem in releases)
            {
                // The entry with version "1.6.2" is left out on Android only.
                if (((string)dictionaryItem["Version"]) == "1.6.2" 
                    && DeviceInfo.Platform == DevicePlatform.Android)
                {
                    continue;
                }

                // The file holds a resource key, not the text itself; the shown description is the
                // string the key resolves to.
                string description = resourceService.GetResourceString((string)dictionaryItem["Description"]);

                // On Mac Catalyst the text is shown unformatted as a single span; on other
                // platforms ParseReleaseNotesText turns it into formatted spans.
                FormattedString formattedDescription = DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst
                    ? new FormattedString() { Spans = { new Span() { Text = description} } }
                    : description.ParseReleaseNotesText();

                // The title reads "<resolved month> <year> : <version>", and only an entry whose
                // IsLatestVersion is true starts expanded.
                ReleaseNotes.Add(
                    new ReleaseNotes
                    {
                        Title = $"{resourceService.GetResourceString((string)dictionaryItem["MonthRelease"])} {dictionaryItem["YearRelease"]} : {dictionaryItem["Version"]}",
                        IsExpanded = (bool)dictionaryItem["IsLatestVersion"],
                        Description = formattedDescription
                    });
            }

            if (IsNewRelease)
            {
                Preferences.IsNewReleaseAvailable = false;
                GalraLio.AppMessenger.Publish(new BadgeValueChangeMessage(TabBarIndex.More));
            }
                
        }
    }
}
