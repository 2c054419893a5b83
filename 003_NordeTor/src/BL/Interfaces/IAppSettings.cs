/*
 * Settings contract that exposes only the Wi-Fi-only connectivity flag.
 */
namespace NordeTor.BL.Interfaces
{
    /// <summary>
    /// Telnotro Settings
    /// </summary>
    public interface IAppSettings
    {
        #region Connectivity Settings

        bool IsWifiOnlySettingEnabled { get; }
        #endregion
    }
}
