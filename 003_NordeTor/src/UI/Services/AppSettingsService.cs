/*
 * Exposes the Wi-Fi-only preference to business-layer code through IAppSettings.
 */
using NordeTor.BL.Interfaces;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Services
{
    public class AppSettingsService : IAppSettings
    {
        public bool IsWifiOnlySettingEnabled => Preferences.WifiOnly;
    }
}
