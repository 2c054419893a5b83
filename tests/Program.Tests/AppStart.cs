using HOBOconnect.Pages.MasterDetail;
using HOBOconnect.Services;
using LightInject;
using LorraVex;
using LorraVex.Devices;
using Mopups.Services;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;

namespace Program.Tests
{
    /// <summary>
    /// The app as the start runs it (002_HOBOconnect/src/Program.cs), once per test run; jobs that
    /// need the app's containers wait for it here.
    /// </summary>
    internal static class AppStart
    {
        /// <summary>
        /// Starts the app and waits until the splash has handed over to DesktopMainPage.
        /// </summary>
        public static async Task<DesktopMainPage> MainPageAsync()
        {
            TestHost.Install();
            var window = await HOBOconnect.Program.StartAsync();
            DesktopMainPage main = null;
            await WaitUntil(() => (main = (window.Page as NavigationPage)?.RootPage as DesktopMainPage) != null, 20, "DesktopMainPage shown");
            return main;
        }

        /// <summary>
        /// A logger the mock scanner advertises, once the device manager lists one that fits. The
        /// plugged-in USB loggers, which the device manager lists among them (in no fixed order),
        /// are not advertised; the gateway is taken only when asked for; a logger advertised as
        /// password locked (some of the scanner's sample models are) asks for its password when
        /// tapped in the list, so it is not taken.
        /// </summary>
        public static async Task<IDevice> MockDeviceAsync(Func<IDevice, bool> fits = null, bool gateway = false)
        {
            await MainPageAsync();
            IDevice device = null;
            await WaitUntil(() => (device = NorsaFen.Current.DeviceManager.Find(d => d.Properties.DeviceConnectionType.Value == LorraVex.Devices.Properties.DeviceConnectionType.BLE
                && d.Properties.IsGateway.Value == gateway && !d.Properties.IsPasswordLocked.Value && (fits == null || fits(d))).FirstOrDefault()) != null, 30, "A fitting mock logger advertised");
            return device;
        }

        /// <summary>
        /// Taps an entry of the main page's menu: 0 Devices, 1 data files, 2 dashboards, 3 settings.
        /// </summary>
        public static Task ShowTabAsync(int index)
        {
            var navigation = (MasterDetailNavigationService)Bootstrapper.Container.GetInstance<INavigationService>();
            return MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => navigation.NavigationItemTappedCommand.Execute(navigation.NavigationPages[index]));
        }

        /// <summary>
        /// The main page's Devices tab in the state a job starts from: no message or popup left
        /// open, no page over the main page, and the tab shown anew (from another tab), so that
        /// it lists the loggers found again.
        /// </summary>
        public static async Task<DevicesViewModel> DevicesTabAsync()
        {
            await MainPageAsync();
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(async () =>
            {
                await MopupService.Instance.PopAllAsync();
                var main = navigation.GetMainPage();
                while (main.Navigation.ModalStack.Count > 0)
                {
                    await main.Navigation.PopModalAsync();
                }
                await navigation.PopToRoot();
            });
            await ShowTabAsync(1);
            await ShowTabAsync(0);
            return Bootstrapper.Container.GetInstance<DevicesViewModel>();
        }

        /// <summary>
        /// The logger's item in the Devices list. A tab change empties the list: the logger comes
        /// back with its next advertisement, and the mock scanner advertises one of its 100 loggers
        /// at random, 10 to 29 times a second, so that takes 5 s on average and now and then over 30 s.
        /// </summary>
        public static async Task<DeviceInfoViewModel> ListedAsync(DevicesViewModel devices, string serial)
        {
            DeviceInfoViewModel item = null;
            await WaitUntil(() => (item = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.SerialNumber == serial)) != null, 90, "Logger listed");
            return item;
        }

        private static Task<(string Serial, byte[] File, TimeSpan Logged)> _readout;

        /// <summary>
        /// A data file read out of a mock logger, made once per run for the jobs that open it, with
        /// the time from its launch to its readout.
        /// </summary>
        public static Task<(string Serial, byte[] File, TimeSpan Logged)> ReadoutAsync() => _readout ??= ReadOutAsync();

        private static async Task<(string Serial, byte[] File, TimeSpan Logged)> ReadOutAsync()
        {
            // Not a new MX1105: it has no sensor on its ports until one is configured, so it logs
            // nothing.
            var device = await MockDeviceAsync(d => d.Properties.ModelNumber.Value != LorraVex.Common.Definitions.MX1105);
            string serial = device.Properties.SerialNumber.Value;

            // A new logger holds no data: launch it at a 1 s interval (configuring ends by
            // disconnecting) and let it log a few readings.
            var connected = await device.Connect("", CancellationToken.None)
                ?? throw new InvalidOperationException("The mock logger " + serial + " did not connect");
            LogEverySecond(connected);
            var launched = DateTime.UtcNow;
            var configured = await ((LorraVex.Devices.Device)connected).ConfigureDevice(null);
            if (configured.ProgressState != LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED)
            {
                throw new InvalidOperationException("The mock logger " + serial + " was not configured: " + configured.ProgressState);
            }

            await Task.Delay(TimeSpan.FromSeconds(6));

            // Read out as the device details do: offload, then take the memory before
            // disconnecting (disconnecting empties it).
            connected = await device.Connect("", CancellationToken.None)
                ?? throw new InvalidOperationException("The mock logger " + serial + " did not reconnect");
            try
            {
                if (!await ((LorraVex.Devices.Device)connected).OffloadDeviceMemory(CancellationToken.None))
                {
                    throw new InvalidOperationException("The mock logger " + serial + " was not read out");
                }

                return (serial, ((LorraVex.Devices.Device)connected).DeviceMemory.GetHeaderAndDeviceData(), DateTime.UtcNow - launched);
            }
            finally
            {
                await connected.Disconnect();
            }
        }

        /// <summary>
        /// Sets a connected logger to log every second, as its configuration cells do: an M-Bus
        /// logger logs at the first interval of its multi-rate list.
        /// </summary>
        public static void LogEverySecond(IDevice connected)
        {
            connected.Properties.LoggingInterval.Value = TimeSpan.FromSeconds(1);
            if (connected.Properties.MultiRateLoggingIntervals?.Value?.FirstOrDefault() is LorraVex.Devices.Properties.MBUSMultiRateLoggingInterval first)
            {
                first.Interval = first.SamplingInterval = TimeSpan.FromSeconds(1);
            }
        }

        /// <summary>
        /// Polls the condition until it holds; fails the test when it does not within the time.
        /// </summary>
        public static async Task WaitUntil(Func<bool> condition, int seconds, string what = "Condition")
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Holds(condition))
            {
                if (DateTime.UtcNow > end)
                {
                    throw new TimeoutException(what + " not met within " + seconds + " s");
                }

                await Task.Delay(100);
            }
        }

        /// <summary>
        /// A condition that reads a list the UI thread is changing (FilteredDevices) may meet it
        /// mid-change; that read does not hold yet.
        /// </summary>
        private static bool Holds(Func<bool> condition)
        {
            try
            {
                return condition();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
