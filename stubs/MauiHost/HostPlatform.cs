// Stands in for the Windows platform under a MAUI app on a machine without the MAUI workload or a
// renderer: it sets up the UI thread, installs the Essentials implementations in one place (the
// file picker's open pick is answered through FilePick), and gives the views it can show (a
// WebView) their handlers.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Storage;

namespace MauiHost
{
    /// <summary>
    /// Installs this host once per process: the UI-thread dispatcher, the Essentials
    /// implementations and the platform's named font sizes. Essentials offers only internal install points, so they are set here by
    /// reflection and nowhere else.
    /// </summary>
    public static class HostPlatform
    {
        /// <summary>
        /// Points the data folder elsewhere (tests, a second profile).
        /// </summary>
        public const string DataFolderVariable = "MAUIHOST_DATA_FOLDER";

        static readonly object _lock = new();

        static readonly HostFilePicker _filePicker = new();

        /// <summary>
        /// The UI thread; null until <see cref="Install"/>.
        /// </summary>
        public static HostDispatcher Dispatcher { get; private set; }

        /// <summary>
        /// The folder that holds preferences, secure storage, app data and cache.
        /// </summary>
        public static string DataFolder { get; private set; }

        /// <summary>
        /// The file pick that the app has open, waiting for the user's answer (Choose or Cancel);
        /// null while none is open.
        /// </summary>
        public static HostFilePick FilePick => _filePicker.Open;

        /// <summary>
        /// Sets up the host; later calls do nothing. The data folder is the one the environment
        /// variable names, else the entry assembly's name under the local application data folder.
        /// </summary>
        public static void Install()
        {
            lock (_lock)
            {
                if (Dispatcher is not null)
                {
                    return;
                }

                var appName = (Assembly.GetEntryAssembly() ?? typeof(HostPlatform).Assembly).GetName().Name;
                var dataFolder = Environment.GetEnvironmentVariable(DataFolderVariable);

                if (string.IsNullOrEmpty(dataFolder))
                {
                    dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), appName);
                }

                DataFolder = Directory.CreateDirectory(dataFolder).FullName;

                var dispatcher = new HostDispatcher("UI");
                DispatcherProvider.SetCurrent(new HostDispatcherProvider(dispatcher));

                var preferences = new HostPreferences(DataFolder);
                var appInfo = new HostAppInfo();

                SetInternal(typeof(DeviceInfo), "SetCurrent", new HostDeviceInfo());
                SetInternal(typeof(AppInfo), "SetCurrent", appInfo);
                SetInternal(typeof(Preferences), "SetDefault", preferences);
                SetInternal(typeof(SecureStorage), "SetDefault", new HostSecureStorage(DataFolder));
                SetInternal(typeof(FileSystem), "SetCurrent", new HostFileSystem(DataFolder));
                SetInternal(typeof(VersionTracking), "SetDefault", new HostVersionTracking(preferences, appInfo));
                SetInternal(typeof(Connectivity), "SetCurrent", new HostConnectivity());
                SetInternal(typeof(DeviceDisplay), "SetCurrent", new HostDeviceDisplay());
                SetInternal(typeof(Battery), "SetDefault", new HostBattery());
                SetInternal(typeof(FilePicker), "SetDefault", _filePicker);

                // Named font sizes come from MAUI's dependency service, which takes them publicly.
                DependencyService.RegisterSingleton<IFontNamedSizeService>(new HostFontNamedSizeService());

                typeof(MainThread)
                    .GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                    .Invoke(null, new object[]
                    {
                        new Func<bool>(() => !dispatcher.IsDispatchRequired),
                        new Action<Action>(action => dispatcher.Dispatch(action))
                    });

                Dispatcher = dispatcher;
            }
        }

        /// <summary>
        /// Shows the app's window on this host. There is no renderer, so views get no handlers
        /// but those of this host that the app registered (the WebView's): each view of such a
        /// type gets its handler when it comes into the window (a page or popup shown) and lets it
        /// go when it leaves, as a platform does for the views it shows. The application gets
        /// this host's handler, with the context, whose animation manager's ticker fires on the
        /// UI thread, as the Windows one does.
        /// </summary>
        public static void Show(Window window, IMauiContext mauiContext)
        {
            var application = new HostApplicationHandler();
            application.SetMauiContext(mauiContext);
            ((Element)window.Parent).Handler = application;
            var ticker = mauiContext.Services.GetRequiredService<IAnimationManager>().Ticker;
            var fire = ticker.Fire;
            ticker.Fire = () => Dispatcher.Dispatch(fire);

            window.DescendantAdded += (sender, e) =>
            {
                if (e.Element is WebView webView && webView.Handler == null)
                {
                    webView.ToHandler(mauiContext);
                }
            };
            window.DescendantRemoved += (sender, e) =>
            {
                if (e.Element is WebView webView)
                {
                    webView.DisconnectHandlers();
                }
            };
        }

        /// <summary>
        /// Calls an Essentials class's internal static install method with the implementation.
        /// </summary>
        static void SetInternal(Type essentials, string method, object implementation)
        {
            var setter = essentials.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                ?? throw new MissingMethodException(essentials.FullName, method);

            setter.Invoke(null, new[] { implementation });
        }
    }
}
