/*
 * Drives the dashboard page: it loads the dashboard's widgets, lets the user create, open and
 * delete them, and feeds them device data. Device updates arrive as DeviceDataChangeMessage and
 * are queued in _advertisements. A repeating timer drains that queue and hands the batch to the
 * widgets' OnUpdate through ColorConverter.ForEach, so one timer thread serves all widgets.
 * Appearing loads widgets and subscribes to device messages, and disappearing unsubscribes.
 * Messenger subscriptions made in the constructor react to widget deletion, theme changes and
 * requests to resume or pause device message delivery.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Enums;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Platform;
using NordeTor.UI.Resources;
using NordeTor.BL.Helpers;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Converters;
using NordeTor.BL.Messages;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui;
using System.Collections.Concurrent;
using System.Timers;
using System.Collections.Generic;
using LightInject;
using Microsoft.Maui.Devices;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class DashboardViewModel : BaseViewModel
    {
        ObservableCollection<WidgetViewModel> _widgets;
        private readonly SensorSelectorViewModel _sensorSelectorViewModel;
        private readonly WidgetRepository _repository;
        private readonly IPlatformInfo _platformInfo;
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// CreateWidgetAsync refuses to add a widget once the repository already holds this many
        /// for the dashboard.
        /// </summary>
        private const int _maximumNumberOfWidgets = 8;
        private System.Timers.Timer _widgetUpdateTimer;
        private bool _isCreatingWidget;
        private bool _hasAnyWidgets = true;
        private bool _showLoader = true;

        // Currently only one dashboard is supported
        public int DashboardId { get; } = 1;

        //We are temporarily storing advertisements in a queue, so that the widgets can access them.
        //This helps us have common updating thread for all the widgets.
        private readonly ConcurrentQueue<IDevice> _advertisements = new ConcurrentQueue<IDevice>();
        /// <summary>
        /// Tick period of the shared update timer. The constructor raises it to 2000 ms on WinUI
        /// before the timer is created, so Windows ticks half as often as other platforms.
        /// </summary>
        private readonly int _updateIntervalInMS= 1000;

        public DashboardViewModel(SensorSelectorViewModel sensorSelectorViewModel)
        {
            CreateWidgetCommand = new AsyncCommand(CreateWidgetAsync);

            _sensorSelectorViewModel = sensorSelectorViewModel;
            _repository = new WidgetRepository();
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
            _permissionService = Bootstrapper.Container.GetInstance<IPermissionService>();

            DeleteWidgetCommand = new Command(DeleteWidget);
            Widgets = new ObservableCollection<WidgetViewModel>();

            //Sets the update interval for the widgets as per platform
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                _updateIntervalInMS = 2000;
            }

            // This call must come after the interval is settled, because the timer reads
            // _updateIntervalInMS only when it is created. The timer starts running here, before
            // any device subscription exists.
            SetWidgetUpdateTimer();

            // Handles removals requested elsewhere through WidgetDeletedMessage. HasAnyWidgets is
            // recomputed afterwards so that it matches the collection.
            GalraLio.AppMessenger.Subscribe<WidgetDeletedMessage>(WidgetDeletedMessage =>
            {
                Widgets.Remove(WidgetDeletedMessage.Widget);
                HasAnyWidgets = Widgets?.Count > 0;
            });

            // Lets other view models, such as the edit dialogs below, resume (true) or pause
            // (false) device message delivery to the dashboard.
            GalraLio.AppMessenger.Subscribe<DashboardAdvertismentUpdate>((message) =>
            {
                if (message.ShouldSendAdvertisment)
                {
                    RegisterForDeviceUpdates();
                }
                else
                {
                    UnRegisterForDeviceUpdates();
                }
            });

            GalraLio.AppMessenger.Subscribe<ThemeChangedMessage>((ChangedTheme) =>
            {
                // Runs off the calling thread, and passes Preferences.CurrentTheme rather than
                // anything carried by the message.
                Task.Run(() =>
                {
                    if (Widgets.Count > 0)
                    {
                        // Update Widegts of their new theme
                        ColorConverter.ForEach(Widgets, (widget) =>
                        {
                            widget.OnThemeChanged(Preferences.CurrentTheme);
                        });
                    }
                });
            });
        }

        private async Task InitializeDashboards()
        {
            // Once widgets exist they are kept instead of reloaded. The constructor leaves an
            // empty collection, so the first appearance loads from the factory.
            if (Widgets != null && Widgets.Count > 0)
            {
                //No need to initilize the dashboards if widgets are already initilized.
                return;
            }

            ApplicationLogger._LogInfo(this, "Initializing Dashboard", nameof(InitializeDashboards));

            // Loading runs on the thread pool. The result replaces the whole collection instance,
            // so bindings see a new Widgets through SetProperty rather than one add per item.
            var widgetViewModelsList = await Task.Run(async () => { return await WidgetFactory.GetWidgetsByDashboardAsync(DashboardId); });
            Widgets = new ObservableCollection<WidgetViewModel>(widgetViewModelsList);
        }

        #region Polling and Advertisements

        private void SetWidgetUpdateTimer()
        {
            // AutoReset makes Elapsed fire every interval. System.Timers.Timer raises that event
            // on a thread-pool thread, so OnUpdateWidget runs off the UI thread.
            _widgetUpdateTimer = new System.Timers.Timer(_updateIntervalInMS);
            _widgetUpdateTimer.Elapsed += OnUpdateWidget;
            _widgetUpdateTimer.AutoReset = true;
            _widgetUpdateTimer.Enabled = true;
        }

        //Called from elapsed event handler for widget update
        private void OnUpdateWidget(object source, ElapsedEventArgs e)
        {
            // Takes a snapshot of the queued devices first, then dequeues once for each enumerated
            // entry, so widgets receive the devices queued since the previous tick. An empty queue
            // gives an empty list, and widgets still get OnUpdate.
            var advertisments = new List<IDevice>(_advertisements.ToList());
            //Flush the queue
            foreach (var device in _advertisements)
            {
                _advertisements.TryDequeue(out _);
            }

            ColorConverter.ForEach(Widgets, (widget) =>
            {
                widget.OnUpdate(advertisments);
            });
        }

        private void DeviceServiceDevicesUpdated(DeviceDataChangeMessage obj)
        {
            Task.Run(() =>
            {
                // Devices are queued only while at least one widget exists, so the queue does not
                // grow on an empty dashboard. Enqueuing runs on a pool thread.
                if (Widgets.Count > 0)
                {
                    foreach (var device in obj.DiscoveredDevices)
                    {
                        _advertisements.Enqueue(device);
                    }
                }
            });
        }
        #endregion

        #region widget methods
        public async Task OnWidgetSelected(WidgetViewModel widget)
        {
            //If Edit widget is selected, Jump to edit channels directly
            if (widget.WidgetType == WidgetType.Edit)
            {
                widget.EditChannelsCommand.Execute(null);
                return;
            }

            ApplicationLogger._LogInfo(this, "Opening widget to FullScreen " + widget?.WidgetName, nameof(OnWidgetSelected));
            await NavigationService.NavigateToAsync("FullScreenWidgetPage", NordeTor.UI.Services.NavigationService.DisplayType.Page, widget);
        }

        /// <summary>
        /// Nothing changes until the user confirms. On OK the widget is removed from the on-screen
        /// collection first, then from the repository, and then HasAnyWidgets is recomputed. Cancel
        /// leaves everything as it was.
        /// </summary>
        private void DeleteWidget(object obj)
        {
            WidgetViewModel widgetToDelete = obj as WidgetViewModel;
            DialogService.ShowMessage(AppResources.TitleDeleteWidget,
                                        string.Format(AppResources.MessageDeleteWidget, widgetToDelete.WidgetName),
                                        string.Empty,
                                        AppResources.ButtonOK,
                                        AppResources.ButtonNameCancel,
                                        (result) =>
                                        {
                                            if (result)
                                            {
                                                ApplicationLogger._LogInfo(this, "Deleting Widget " + widgetToDelete?.WidgetName, nameof(DeleteWidget));
                                                Widgets.Remove(widgetToDelete);
                                                _repository.DeleteWidget(widgetToDelete);
                                                HasAnyWidgets = Widgets.Count > 0;
                                            }
                                        },
                                        TextAlignment.Center);
        }

        #endregion

        async Task<AppPermissionStatus> GetLocationPermissionCurrentStatusAsync()
        {
            // On the droid platform, location permission counts as granted without asking the
            // permission service. On other platforms the service's current status is returned
            // unchanged; Unknown is only the starting value.
            AppPermissionStatus result = AppPermissionStatus.Unknown;

            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.droid)
            {
                result = AppPermissionStatus.Granted;
            }
            else
            {
                result = await _permissionService.CurrentPermissionStatus(AppPermission.Location);
            }

            return result;
        }

        /// <summary>
        /// Full stop: unsubscribes from device messages, ends logger discovery and stops the timer.
        /// UnRegisterForDeviceUpdates on its own leaves the timer running.
        /// </summary>
        public void StopDiscovery()
        {
            ApplicationLogger._LogInfo(this, "Logger Discovery Stopped", nameof(StopDiscovery));
            UnRegisterForDeviceUpdates();
            NorsaFen.Current.StopLoggerDiscovery();

            _widgetUpdateTimer?.Stop();
        }

        /// <summary>
        /// Subscribes DeviceServiceDevicesUpdated and starts the timer. LoadDashboardWidgets,
        /// StartDiscovery and a true DashboardAdvertismentUpdate all come through here.
        /// </summary>
        public void RegisterForDeviceUpdates()
        {
            ApplicationLogger._LogInfo(this, "Regestering for DeviceDataChangeMessage", nameof(RegisterForDeviceUpdates));
            GalraLio.AppMessenger.Subscribe<DeviceDataChangeMessage>(DeviceServiceDevicesUpdated);
            _widgetUpdateTimer.Start();
        }

        /// <summary>
        /// Only unsubscribes. The timer keeps ticking, so widgets still receive OnUpdate, with an
        /// empty batch once the queue has been drained.
        /// </summary>
        public void UnRegisterForDeviceUpdates()
        {
            ApplicationLogger._LogInfo(this, "Unregestering DeviceDataChangeMessage", nameof(UnRegisterForDeviceUpdates));
            GalraLio.AppMessenger.Unsubscribe<DeviceDataChangeMessage>(DeviceServiceDevicesUpdated);
        }

        /// <summary>
        /// Discovery starts only when the location permission reads Granted. Any other status
        /// returns without subscribing or starting discovery.
        /// </summary>
        public async Task StartDiscovery()
        {
            var permissionStatus = await GetLocationPermissionCurrentStatusAsync();
            if (permissionStatus == AppPermissionStatus.Granted)
            {
                RegisterForDeviceUpdates();
                ApplicationLogger._LogInfo(this, "Logger Discovery Started", nameof(StartDiscovery));
                NorsaFen.Current.StartLoggerDiscovery();
            }
        }

        public override void OnAppearing()
        {
            ApplicationLogger._LogInfo(this, "Navigated to Dashboard", nameof(OnAppearing));
            
            // Ensure platform specific dashboad post to ios
            if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                // Android and WinUI start the load without awaiting it. Other platforms run it on
                // the main thread.
                CommandUtility.SafeFireAndForget(LoadDashboardWidgets(), null, true);
                return;
            }

            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await LoadDashboardWidgets();
            });
        }

        /// <summary>
        /// Order matters. The loader is shown first, then comes a platform delay (100 ms on WinUI,
        /// 1000 ms on iOS, none elsewhere), then widgets load and device updates are subscribed.
        /// Only after that are HasAnyWidgets and ShowLoader updated.
        /// </summary>
        public async Task LoadDashboardWidgets()
        {
            //Delay a bit so that data loading is done while showing loader
            ShowLoader = true;

            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                await Task.Delay(100);
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                await Task.Delay(1000);
            }

            await InitializeDashboards();
            RegisterForDeviceUpdates();

            // A null collection compares as false here, so HasAnyWidgets becomes false rather than
            // throwing.
            HasAnyWidgets = Widgets?.Count > 0;

            ShowLoader = false;
        }

        public override void OnDisAppearing()
        {
            ApplicationLogger._LogInfo(this, "Navigated away from Dashboard", nameof(OnDisAppearing));

            // Device messages stop while the page is hidden. Discovery and the timer keep running
            // until StopDiscovery.
            UnRegisterForDeviceUpdates();

            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.iOS)
            {
                NavigationService.HideDialog();
            }
        }

        public ICommand CreateWidgetCommand { get; private set; }

        /// <summary>
        /// IsCreatingWidget blocks a second tap while the first is still awaiting. Both exit paths
        /// below clear it.
        /// </summary>
        async Task CreateWidgetAsync()
        {
            if (IsCreatingWidget)
                return;

            IsCreatingWidget = true;
            var widgets = await _repository.GetWidgetsAsync(DashboardId);
            // A null list from the repository counts as zero. Example: with 8 stored widgets, 8 >=
            // 8 shows the limit message and nothing is created; with 7, a new widget is built,
            // shown and then saved.
            var widgetCount = widgets?.Count ?? 0;

            if (widgetCount >= _maximumNumberOfWidgets)
            {
                await DialogService.ShowMessage(
                                                AppResources.TitleAddWidget,
                                                string.Format(AppResources.MessageDeleteWidgetToCreateNew, _maximumNumberOfWidgets),
                                                string.Empty,
                                                AppResources.ButtonNameOk,
                                                null,
                                                textAlignment: TextAlignment.Center,
                                                false);
                IsCreatingWidget = false;
                return;
            }

            ApplicationLogger._LogInfo(this, $"Creating new Widget, current widget count {widgetCount}", nameof(CreateWidgetAsync));
            var newWidget = await WidgetFactory.CreateNewWidgetViewModel(DashboardId);
            // The widget appears on screen before it is saved. HasAnyWidgets is set to true
            // directly because the collection now holds at least this widget.
            Widgets.Add(newWidget);
            await _repository.AddOrUpdateWidget(newWidget);

            HasAnyWidgets = true;
            IsCreatingWidget = false;
        }

        #region properties
        public ICommand DeleteWidgetCommand { get; private set; }
        public ObservableCollection<WidgetViewModel> Widgets { get => _widgets; set => SetProperty(ref _widgets, value); }

        public bool HasAnyWidgets { get => _hasAnyWidgets; set => SetProperty(ref _hasAnyWidgets, value); }

        public bool IsCreatingWidget { get => _isCreatingWidget; set => SetProperty(ref _isCreatingWidget, value); }

        public bool ShowLoader { get => _showLoader; set => SetProperty(ref _showLoader, value); }
        
        #endregion
    }
}
