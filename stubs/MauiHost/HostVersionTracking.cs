// Stands in for the platform's VersionTracking: the versions and builds this app has run as are
// kept in the host's preferences.
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace MauiHost
{
    /// <summary>
    /// Records the current version and build on the first track of each run, and answers from the
    /// history recorded before it.
    /// </summary>
    sealed class HostVersionTracking : IVersionTracking
    {
        const string SharedName = "versiontracking";
        const string VersionsKey = "VersionTracking.Versions";
        const string BuildsKey = "VersionTracking.Builds";

        readonly IPreferences _preferences;
        readonly object _lock = new();
        List<string> _versions;
        List<string> _builds;

        public HostVersionTracking(IPreferences preferences, IAppInfo appInfo)
        {
            _preferences = preferences;
            CurrentVersion = appInfo.VersionString;
            CurrentBuild = appInfo.BuildString;
        }

        /// <summary>
        /// The first call of a run reads the history and adds the current version and build to it.
        /// </summary>
        public void Track()
        {
            lock (_lock)
            {
                if (_versions is not null)
                {
                    return;
                }

                _versions = Read(VersionsKey);
                _builds = Read(BuildsKey);

                IsFirstLaunchEver = _versions.Count == 0 && _builds.Count == 0;
                IsFirstLaunchForCurrentVersion = !_versions.Contains(CurrentVersion);
                IsFirstLaunchForCurrentBuild = !_builds.Contains(CurrentBuild);

                PreviousVersion = _versions.LastOrDefault(v => v != CurrentVersion);
                PreviousBuild = _builds.LastOrDefault(b => b != CurrentBuild);

                if (IsFirstLaunchForCurrentVersion)
                {
                    _versions.Add(CurrentVersion);
                    _preferences.Set(VersionsKey, string.Join('|', _versions), SharedName);
                }

                if (IsFirstLaunchForCurrentBuild)
                {
                    _builds.Add(CurrentBuild);
                    _preferences.Set(BuildsKey, string.Join('|', _builds), SharedName);
                }
            }
        }

        public bool IsFirstLaunchEver { get; private set; }

        public bool IsFirstLaunchForCurrentVersion { get; private set; }

        public bool IsFirstLaunchForCurrentBuild { get; private set; }

        public string CurrentVersion { get; }

        public string CurrentBuild { get; }

        public string PreviousVersion { get; private set; }

        public string PreviousBuild { get; private set; }

        public string FirstInstalledVersion => Tracked(ref _versions).FirstOrDefault();

        public string FirstInstalledBuild => Tracked(ref _builds).FirstOrDefault();

        public IReadOnlyList<string> VersionHistory => Tracked(ref _versions).ToList();

        public IReadOnlyList<string> BuildHistory => Tracked(ref _builds).ToList();

        public bool IsFirstLaunchForVersion(string version) => CurrentVersion == version && IsFirstLaunchForCurrentVersion;

        public bool IsFirstLaunchForBuild(string build) => CurrentBuild == build && IsFirstLaunchForCurrentBuild;

        List<string> Tracked(ref List<string> history)
        {
            Track();
            return history;
        }

        List<string> Read(string key) =>
            (_preferences.Get<string>(key, null, SharedName) ?? string.Empty)
                .Split('|', StringSplitOptions.RemoveEmptyEntries)
                .ToList();
    }
}
