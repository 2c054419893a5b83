// Stands in for the Windows platform's AppInfo of an unpackaged app: name and version come from
// the entry assembly.
using System.Globalization;
using System.Reflection;
using Microsoft.Maui.ApplicationModel;

namespace MauiHost
{
    /// <summary>
    /// The running app, read from its entry assembly.
    /// </summary>
    sealed class HostAppInfo : IAppInfo
    {
        readonly AssemblyName _entry = (Assembly.GetEntryAssembly() ?? typeof(HostAppInfo).Assembly).GetName();

        public string PackageName => _entry.Name;

        public string Name => _entry.Name;

        public string VersionString => Version.ToString();

        public Version Version => _entry.Version ?? new Version(1, 0);

        public string BuildString => Version.Build.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// There is no settings screen to show on this host.
        /// </summary>
        public void ShowSettingsUI()
        {
        }

        public AppTheme RequestedTheme => AppTheme.Light;

        public AppPackagingModel PackagingModel => AppPackagingModel.Unpackaged;

        public LayoutDirection RequestedLayoutDirection =>
            CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? LayoutDirection.RightToLeft : LayoutDirection.LeftToRight;
    }
}
