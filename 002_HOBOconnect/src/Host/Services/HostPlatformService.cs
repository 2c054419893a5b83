using System;
using System.IO;
using System.Threading.Tasks;
using NordeTor.UI.Interfaces;
using NordeTor.BL.Helpers;
using LorraVex;
using LorraVex.Common;
using Microsoft.Maui.Storage;

namespace HOBOconnect.Host.Services
{
    /// <summary>
    /// Platform features of this host. The app's folders live under the host's app data folder;
    /// Bluetooth and location are always on (the device stand-in supplies the radio), and there is
    /// no settings screen or browser to open.
    /// </summary>
    public class HostPlatformService : IPlatformService
    {
        public readonly string RootFolderName;
        public bool KeepScreenOn { get; set; } = true;

        public HostPlatformService()
        {
            var appService = NorsaFen.Current.GetInstance<INordeTorService>("");
            RootFolderName = appService.RootFolderName;
        }

        public Task EnableBluetooth()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets the application directory
        /// </summary>
        /// <returns></returns>
        public string GetRootDirectory()
        {
            return GetRootOnsetDirectory();
        }

        /// <summary>
        /// The folder under RootFolderName is created on first use and reused afterwards.
        /// </summary>
        public string GetRootOnsetDirectory()
        {
            return Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, RootFolderName)).FullName;
        }

        public string GetRootTelnotroDirectory()
        {
            return GetRootOnsetDirectory();
        }

        public bool IsBluetoothEnabled()
        {
            return true;
        }

        public Task<bool> IsLocationServiceEnabled()
        {
            return Task.FromResult(true);
        }

        public void OpenLocationSettings()
        {
        }

        public Task OpenPermissionsSettings()
        {
            return Task.CompletedTask;
        }

        public Task OpenUriAsync(string uri)
        {
            ApplicationLogger._LogInfo(this, $"No browser on this host to open {uri}", "OpenUriAsync");
            return Task.CompletedTask;
        }

        public Task OpenFileSystemSettings()
        {
            return Task.CompletedTask;
        }

        public string GetPathForStoringDatabase()
        {
            return FileSystem.AppDataDirectory;
        }

        public bool IsDeviceLocationServiceEnabled()
        {
            return IsLocationServiceEnabled().Result;
        }
    }
}
