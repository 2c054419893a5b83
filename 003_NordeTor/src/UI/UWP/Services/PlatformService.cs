/*
 * Gives the app Windows access to Bluetooth radio state, settings pages, the browser, location
 * access and storage folders. The constructor reads the root folder name from the app service and
 * starts Init, which finds the Bluetooth radio and publishes a BluetoothStateChangedMessage
 * whenever its state changes. The folder and Bluetooth queries run async Windows APIs on a pool
 * thread and block until they finish, so callers get plain values. Settings pages are opened by
 * launching ms-settings URIs.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using NordeTor.UI.Interfaces;
using NordeTor.BL.Interfaces;
using Microsoft.Maui.ApplicationModel;
using Windows.Devices.Radios;
using Windows.System;
using Windows.Foundation;
using NordeTor.BL.Helpers;
using Windows.Storage;
using Windows.Devices.Geolocation;
using NordeTor.BL.Messages;
using LorraVex;
using LorraVex.Common;

namespace NordeTor.UI.UWP.Services
{
    public class PlatformService : IPlatformService
    {
        private readonly IBLEService _bleService;
        /// <summary>
        /// Name of the folder opened or created under the Documents library; set once from the app
        /// service.
        /// </summary>
        public readonly string RootFolderName;
        /// <summary>
        /// Filled by GetRootOnsetDirectory and empty until it has run.
        /// </summary>
        private string _rootFolderPath = "";
        public bool KeepScreenOn { get; set; } = true;

        public PlatformService(IBLEService bleService)
        {
            var appService = NorsaFen.Current.GetInstance<INordeTorService>("");
            this._bleService = bleService;
            RootFolderName = appService.RootFolderName;
            // Init is started but not waited on, so the constructor returns before the radio
            // handler is attached. State changes before then are not published.
            Init();
        }
        private async Task Init()
        {
            Radio bluetoothRadio;
            var radios = await Radio.GetRadiosAsync();
            // With no Bluetooth radio no handler is attached, and no state message is ever
            // published.
            bluetoothRadio = radios.FirstOrDefault(r => r.Kind == RadioKind.Bluetooth);
            if (bluetoothRadio != null)
                bluetoothRadio.StateChanged += (sender, args) =>
                {
                    // State is read from the captured radio when the event fires. Only On counts
                    // as enabled, so Off, Disabled or Unknown publish false.
                    var isEnabled = bluetoothRadio.State == RadioState.On;
                    GalraLio.AppMessenger.Publish(new BluetoothStateChangedMessage(isEnabled));
                };
        }
        public async Task EnableBluetooth()
        {
            Windows.System.Launcher.LaunchUriAsync(new Uri("ms-settings:bluetooth"));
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
        /// Opens the folder if it exists and otherwise creates it, then returns its full path. The
        /// work runs on a pool thread and blocks the caller until it is done.
        /// </summary>
        public string GetRootOnsetDirectory()
        {
            Task.Run(async () =>
            {
                if (await KnownFolders.DocumentsLibrary.TryGetItemAsync(RootFolderName) != null)
                {
                    _rootFolderPath = (await KnownFolders.DocumentsLibrary.GetFolderAsync(RootFolderName)).Path;
                }
                else
                {
                    _rootFolderPath = (await KnownFolders.DocumentsLibrary.CreateFolderAsync(RootFolderName)).Path;
                }
            }).Wait();
            return _rootFolderPath;
        }

        /// <summary>
        /// Checking Bluetooth Radio on or not
        /// </summary>
        /// <returns></returns>
        public bool IsBluetoothEnabled()
        {
            // Runs on a pool thread and blocks on Result. Returns false when there is no Bluetooth
            // radio or it is not On.
            var radioTask = Task.Run(async () =>
            {
                var radios = await Radio.GetRadiosAsync();
                var bluetoothRadio = radios.FirstOrDefault(r => r.Kind == RadioKind.Bluetooth);
                bool isEnabled = false;
                if (bluetoothRadio != null)
                {
                    isEnabled = (bluetoothRadio.State == RadioState.On);
                }
                return isEnabled;
            });

            return radioTask.Result;
        }

        public async Task<bool> IsLocationServiceEnabled()
        {
            // Awaits the access request, which may prompt the user on the UI thread; any status
            // except Allowed gives false.
            return await Geolocator.RequestAccessAsync() == GeolocationAccessStatus.Allowed;
        }

        public void OpenLocationSettings()
        {
            Windows.System.Launcher.LaunchUriAsync(new System.Uri("ms-settings:privacy-location"));
        }

        public async Task OpenPermissionsSettings()
        {

        }
        public async Task OpenUriAsync(string uri)
        {
            // Opens the address in the browser the system prefers.
            await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }

        public async Task OpenFileSystemSettings()
        {
            await Windows.System.Launcher.LaunchUriAsync(new Uri("ms-settings:privacy-broadfilesystemaccess"));
        }

        /// <summary>
        /// Builds a fixed package LocalState path under local app data. CreateDirectory also makes
        /// missing parent folders, so the path exists on return.
        /// </summary>
        public string GetPathForStoringDatabase()
        {
            var root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var path = Path.Combine(root, "Packages", "com.veltetec.HOBOconnect_9zz4h110yvjzm", "LocalState");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public bool IsDeviceLocationServiceEnabled()
        {
            throw new NotImplementedException();
        }
    }
}
