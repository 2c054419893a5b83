// Stand-in for Syncfusion.Licensing (not served by any registry here), written from its caller:
// App registers a license key at start. The key is only kept; no key is made and nothing is
// unlocked or checked here.
namespace Syncfusion.Licensing
{
    /// <summary>
    /// Takes the license key that the app registers.
    /// </summary>
    public static class SyncfusionLicenseProvider
    {
        /// <summary>
        /// The key last registered, as given.
        /// </summary>
        internal static string LicenseKey { get; private set; }

        /// <summary>
        /// Keeps the given license key.
        /// </summary>
        public static void RegisterLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
        }
    }
}
