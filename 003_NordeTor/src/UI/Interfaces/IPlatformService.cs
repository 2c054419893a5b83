using System.Threading.Tasks;
namespace NordeTor.UI.Interfaces
{
    /// <summary>
    /// Platform features and storage paths.
    /// </summary>
    public interface IPlatformService
    {
        /// <summary>
        /// This checks for the location service being enabled on a phone setting - do not confuse with App Setting Configuration 
        /// </summary>
        /// <returns></returns>
        Task<bool> IsLocationServiceEnabled();
        void OpenLocationSettings();
        Task OpenPermissionsSettings();
        bool IsBluetoothEnabled();
        Task EnableBluetooth();
        string GetRootDirectory();
        string GetRootOnsetDirectory();
        /// <summary>
        /// Keeps the screen awake while set.
        /// </summary>
        bool KeepScreenOn { get; set; }
        Task OpenUriAsync(string uri);
        Task OpenFileSystemSettings();
        /// <summary>
        /// Directory for the database file.
        /// </summary>
        string GetPathForStoringDatabase();
        bool IsDeviceLocationServiceEnabled();
    }
}
