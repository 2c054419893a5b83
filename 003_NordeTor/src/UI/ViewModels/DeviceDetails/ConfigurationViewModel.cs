/*
 * Runs the logger configuration screen. It holds the state the page binds to, reacts to app
 * messages about the data plan and upload visibility, and turns Start, Save and Cancel taps into
 * checks and device writes. OnAppearing passes the session's connected device to SetupDevice,
 * which chooses the exit button's text, icon and command. Start runs ValidateFields and
 * model-specific prompts, then ConfigureDevice, which hands the device to IDeviceService and
 * records an analytics event. Save writes RX cellular settings while the keep-alive task is
 * paused, and Cancel rolls changes back through the device service. Most steps read
 * GalraLio.Session.ConnectedDevice rather than the Device property, so both must refer to the same
 * logger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.Devices;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Devices.Configuration;
using LorraVex.HoboTalk;
using LorraVex.Sensors;
using SensorType = LorraVex.Sensors.SensorType;
using LorraVex.Services.USBLoggerService;
using LorraVex.Utilities;
using NordeTor;
using Syncfusion.Maui.Picker;
using CommunityToolkit.Mvvm.ComponentModel;

namespace NordeTor.UI.ViewModels.DeviceDetails
{
    using Command = NordeTor.UI.Utilities.Command;

    #region PUBLIC_MEMBERS
    /// <summary>
    /// Change notification for every bound property comes from BaseViewModel.SetProperty. Device is
    /// first set in SetupDevice, which OnAppearing calls, so the menu and cancel paths expect the
    /// page to have appeared before they run.
    /// </summary>
    public class ConfigurationViewModel : BaseViewModel
    {
        #region PRIVATE_MEMBERS

        /// <summary>
        /// Backing field for Device. IsViewMode and SetDefaultsBeforeConfiguration read it
        /// directly, and it is null until SetupDevice or the Device setter assigns it.
        /// </summary>
        IDevice _device;
        /// <summary>
        /// Resolved once when the view model is built. ConfigureDevice stops it before handing the
        /// device over, and RollbackDeviceProperties starts it again.
        /// </summary>
        private readonly IApplicationIdleObserverService _applicationIdleObserverService = Bootstrapper.Container.GetInstance<IApplicationIdleObserverService>();

        /// <summary>
        /// Used for viewing stored HOBO Files. 
        /// </summary>
        bool _isHoboFileViewMode;

        /// <summary>
        /// Contains the coordinates for the location.
        /// </summary>
        Microsoft.Maui.Devices.Sensors.Location coordinates;

        /// <summary>
        /// Starts true so the screen opens read-only. Later changes should go through IsViewMode so
        /// the change message and IsReadoutEnabled stay in step.
        /// </summary>
        bool _isViewMode = true;

        /// <summary>
        /// Set for the whole time MenuItemTappedHandler awaits the popup navigation. A second cell
        /// tap while a popup is open returns at once instead of stacking another popup.
        /// </summary>
        bool isPopupShown;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Typed command: the tapped ConfigViewCellViewModel arrives as the parameter of
        /// MenuItemTappedHandler.
        /// </summary>
        public ICommand MenuSelectCommand { get; set; }

        /// <summary>
        /// CanExecute is false while the command's task runs, so repeated taps during a long start
        /// sequence can't start a second run. The lambda reads StartCommand only when it is
        /// evaluated, which is after the assignment.
        /// </summary>
        public IAsyncRelayCommand StartCommand { get; set; }

        /// <summary>
        /// Used only as the target of ExitCommand for RX stations.
        /// </summary>
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// Plain auto-property with no change notification. SetupDevice points it at SaveCommand or
        /// StartCommand, and it is null before then.
        /// </summary>
        public ICommand ExitCommand { get; set; }

        /// <summary>
        /// The predicate blocks cancelling while IsModalOpened is set, which happens when the
        /// reference-water-level prompt opens the calibration screen.
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is loading.
        /// </summary>
        /// <value><c>true</c> if this instance is loading; otherwise, <c>false</c>.</value>
        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }


        /// <summary>
        /// Text, icon and visibility of the exit button are all written by SetupDevice from the
        /// device type.
        /// </summary>
        string _exitButtonText = "";
        public string ExitButtonText
        {
            get => _exitButtonText;
            set => SetProperty(ref _exitButtonText, value);
        }


        bool _exitButtonVisible;
        public bool ExitButtonVisible
        {
            get => _exitButtonVisible;
            set => SetProperty(ref _exitButtonVisible, value);
        }

        string _exitButtonIcon;

        public string ExitButtonIcon
        {
            get => _exitButtonIcon;
            set => SetProperty(ref _exitButtonIcon, value);
        }

        /// <summary>
        /// Configure connection when sensor is properly connected. Configure and start when sensor is not properly connected.
        /// </summary>
        public string ConfigureLabel { get; set; }

        /// <summary>
        /// Resolved from the container in the constructor. SetupDevice gives it the connected
        /// device, except in HOBO file view mode.
        /// </summary>
        DeveloperToolsViewModel _developerToolsViewModel;

        public DeveloperToolsViewModel DeveloperToolsViewModel
        {
            get => _developerToolsViewModel;
            set => SetProperty(ref _developerToolsViewModel, value);
        }

        /// <summary>
        /// When the value actually changes, a ConfigurationViewModeChangedMessage is published
        /// before the field is stored. Subscribers therefore get the new value while _isViewMode
        /// still holds the old one.
        /// </summary>
        public bool IsViewMode
        {
            get => _isViewMode;
            set
            {
                if (value != _isViewMode) GalraLio.AppMessenger.Publish(new ConfigurationViewModeChangedMessage(value));
                SetProperty(ref _isViewMode, value);
                // The ! lifts over the nullable result, so the comparison with true holds only
                // when a device is present and IsGateway is false. Example: view mode on and
                // gateway false gives true. A null device gives !null, which is null, and null ==
                // true is false.
                IsReadoutEnabled = _isViewMode && !_device?.Properties.IsGateway.Value == true;
            }

        }

        /// <summary>
        /// Starts true, but the constructor's IsViewMode assignment runs with no device yet and
        /// sets it to false until SetupDevice recomputes it.
        /// </summary>
        bool _isReadoutEnabled = true;
        public bool IsReadoutEnabled
        {
            get => _isReadoutEnabled;
            set => SetProperty(ref _isReadoutEnabled, value);
        }

        /// <summary>
        /// Copied from the device's IsUSBControlled property in SetupDevice.
        /// </summary>
        private bool _isUSBControlled;
        public bool IsUSBControlled
        {
            get => _isUSBControlled;
            set => SetProperty(ref _isUSBControlled, value);
        }

        /// <summary>
        /// Set true in ConfigureDevice once the progress popup is shown.
        /// </summary>
        private bool _isConfigurationIsInProcess;
        public bool IsConfigurationIsInProcess
        {
            get => _isConfigurationIsInProcess;
            set => SetProperty(ref _isConfigurationIsInProcess, value);
        }

        private bool _isUploadDataEnabled;

        /// <summary>
        /// Seeded from the device in SetupDevice, then replaced by each
        /// UpdateUploadDataVisiblityStatus message. A null message gives false.
        /// </summary>
        public bool IsUploadDataEnabled
        {
            get => _isUploadDataEnabled;
            set => SetProperty(ref _isUploadDataEnabled, value);
        }
        /// <summary>
        /// Filled from item 1 of an UpdateDataPlanChipMessage's Data list. MaxLoggingInterval takes
        /// item 2.
        /// </summary>
        DataPlanInfoModel _measurement;
        public DataPlanInfoModel Measurement
        {
            get => _measurement;
            set => SetProperty(ref _measurement, value);
        }


        DataPlanInfoModel _maxLoggingInterval;
        public DataPlanInfoModel MaxLoggingInterval
        {
            get => _maxLoggingInterval;
            set => SetProperty(ref _maxLoggingInterval, value);
        }

        /// <summary>
        /// Holds the id ShowInderminate returns for the progress popup that ConfigureDevice opens.
        /// </summary>
        public Guid ConfigurationPopupId { get; set; }


        /// <summary>
        /// Device properties named in the model's DeploymentInfo metadata.
        /// GetDeploymentInfoForCurrentDevice fills it, and only for MX2001 models.
        /// </summary>
        List<IDeviceProperty> _deviceProperties;

        /// <summary>
        /// Last entry of the DeploymentInfo metadata category. GetDeploymentInfoForCurrentDevice
        /// reads its "PropertyName" entry as a list of property names.
        /// </summary>
        Dictionary<string, object> _config;

        /// <summary>
        /// Set to true by the DataPlanPopupOpenedMessage handler.
        /// </summary>
        bool _isDataPlanPopupOpened;
        public bool IsDataPlanPopupOpened
        {
            get => _isDataPlanPopupOpened;
            set => SetProperty(ref _isDataPlanPopupOpened, value);
        }

        #region override PROPERTIES


        /// <summary>
        ///  Gets or sets a value indicating whether this instance is modal opened.
        /// </summary>
        /// <value><c>true</c> if this instance is modal opened; otherwise, <c>false</c>.</value>
        public bool IsModalOpened = false;


        /// <summary>
        /// Assigning null stores null but keeps whatever _config and _deviceProperties held from an
        /// earlier device. Only a non-null device reloads them.
        /// </summary>
        public IDevice Device
        {
            get => _device;
            set
            {
                SetProperty(ref _device, value);
                if (value != null)
                {
                    // Runs after SetProperty so that GetDeploymentInfoForCurrentDevice reads the
                    // new device through the Device getter.
                    GetDeploymentInfoForCurrentDevice();
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is hobo file view mode.
        /// </summary>
        /// <value><c>true</c> if this instance is hobo file view mode; otherwise, <c>false</c>.</value>
        public bool IsHoboFileViewMode
        {
            // Reads the static ConfigViewCellViewModel.IsHoboFileViewMode on every get, so that
            // static flag is the source of truth. The instance field only mirrors it for
            // SetProperty.
            get
            {
                _isHoboFileViewMode = ConfigViewCellViewModel.IsHoboFileViewMode;
                return _isHoboFileViewMode;
            }
            set
            {
                // The static flag is written first, so every config cell sees the mode change, not
                // only this view model.
                ConfigViewCellViewModel.IsHoboFileViewMode = value;
                SetProperty(ref _isHoboFileViewMode, value);
            }
        }

        #endregion
        private static string selectedTimeZone { get; set; }

        /// <summary>
        /// The getter reloads the value from Preferences.TimeZoneIdForConfiguration on every read.
        /// A value stored through the setter is therefore replaced by the preference on the next
        /// get.
        /// </summary>
        public static string SelectedTimeZone
        {
            get
            {
                selectedTimeZone = Utilities.Preferences.TimeZoneIdForConfiguration;
                return selectedTimeZone;
            }
            set
            {
                // FindSystemTimeZoneById throws for an ID the system doesn't know, so an unknown
                // ID never reaches the stored field.
                var tzi = TimeZoneInfo.FindSystemTimeZoneById(value);
                if (tzi != null)
                {
                    selectedTimeZone = value;
                }
            }
        }

        #region DataPlanProperties

        /// <summary>
        /// Set by the chip message handler when the data plan is reported as expired, and cleared
        /// to empty in OnDisAppearing.
        /// </summary>
        string _dataPlanExpiredMessage;
        public string DataPlanExpiredMessage
        {
            get => _dataPlanExpiredMessage;
            set => SetProperty(ref _dataPlanExpiredMessage, value);
        }

        #endregion
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationViewModel"/> class.
        /// </summary>
        public ConfigurationViewModel()
        {
            // Each tap goes through MenuItemTappedHandler, which applies its guards before any
            // popup opens.
            MenuSelectCommand = new AsyncCommand<ConfigViewCellViewModel>(MenuItemTappedHandler);

            StartCommand = new AsyncRelayCommand(StartTapped, () => !StartCommand.IsRunning);

            SaveCommand = new AsyncCommand(SaveTapped);

            CancelCommand = new Command(CancelTapped, false, arg => !IsModalOpened);


            // The field already starts true, so no change message is published here. The setter
            // still recomputes IsReadoutEnabled with no device, which leaves it false until
            // SetupDevice runs.
            IsViewMode = true;

            // Resolved here so SetupDevice can hand it the connected device.
            DeveloperToolsViewModel = Bootstrapper.Container.GetInstance<DeveloperToolsViewModel>();

            ApplicationLogger._LogInfo(this, "ConfigurationViewModel initialised", ".ctor");
        }
        #endregion


        #region PUBLIC_FUNCTIONS

        #region override FUNCTIONS

        /// <summary>
        /// Each appearance re-reads the session's connected device and subscribes to the data plan
        /// and upload messages.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            // SetupDevice reads the device's properties straight away, so the session must already
            // have a connected device when the page appears.
            SetupDevice(GalraLio.Session.ConnectedDevice.Device);
            GalraLio.AppMessenger.Subscribe<DataPlanPopupOpenedMessage>(UpdateDataPlanOpenStatusHandler);
            GalraLio.AppMessenger.Subscribe<UpdateDataPlanChipMessage>(UpdateDataPlanChipMessageHandler);
            GalraLio.AppMessenger.Subscribe<UpdateUploadDataVisiblityStatus>(UpdateUploadDataVisiblityStatusHandler);
            ApplicationLogger._LogInfo(this, "ConfigurationViewModel OnAppearing", nameof(OnAppearing));
        }

        /// <summary>
        /// As an async void override, this returns to its caller at the first await, so the MBus
        /// unlock finishes after the disappearing call has returned.
        /// </summary>
        public override async void OnDisAppearing()
        {
            base.OnDisAppearing();
            // Clears the expired-plan text so it doesn't show the next time the page appears,
            // before another chip message arrives.
            DataPlanExpiredMessage = string.Empty;
            GalraLio.AppMessenger.Unsubscribe<UpdateDataPlanChipMessage>(UpdateDataPlanChipMessageHandler);
            //Unlock all the mbus channels
            await UnLockMBUSChannels();
        }

        /// <summary>
        /// Reads the message's Data list by position: item 1 goes to Measurement and item 2 to
        /// MaxLoggingInterval. The expired text is shown only when a sixth item exists and its
        /// Value equals the DataPlanExpired resource string. With six items where item 5 reads
        /// expired, the message is set. With five items that check is skipped.
        /// </summary>
        private void UpdateDataPlanChipMessageHandler(UpdateDataPlanChipMessage message)
        {
            if (message != null)
            {
                if (message.Data?.Count > 0)
                {
                    Measurement = message.Data[1];
                    MaxLoggingInterval = message.Data[2];
                    if (message.Data.Count > 5 && message.Data[5].Value == AppResources.DataPlanExpired)
                    {
                        DataPlanExpiredMessage = AppResources.DataPlanExpiredMessage;
                    }
                }
            }
        }

        private void UpdateDataPlanOpenStatusHandler(DataPlanPopupOpenedMessage obj)
        {
            IsDataPlanPopupOpened = true;
        }

        private void UpdateUploadDataVisiblityStatusHandler(UpdateUploadDataVisiblityStatus message)
        {
            // A null message, or a message without the flag, hides the upload option.
            IsUploadDataEnabled = message?.IsUploadDataEnabled ?? false;
        }

        /// <summary>
        /// Acts only on MBus loggers that expose a SensorInfoOperation. The cast to the concrete
        /// Device type is needed because the IDevice interface doesn't expose that operation.
        /// </summary>
        private async Task UnLockMBUSChannels()
        {
            if (UtilityMethods.IsMBusLogger(Device) && ((Device)Device).SensorInfoOperation != null)
                await ((Device)Device).SensorInfoOperation.UnlockMBUSChannels();
        }

        /// <summary>
        /// Returns without changes for a null device, a non-MX2001 model, or a model with no
        /// metadata. Otherwise it takes the last DeploymentInfo entry, reads its PropertyName list
        /// in order and keeps only names the device actually has. Names the device lacks are
        /// skipped rather than causing a failure.
        /// </summary>
        void GetDeploymentInfoForCurrentDevice()
        {
            if (Device == null) return;

            if (!LorraVex.Utilities.UtilityMethods.IsMX2001(Device.Properties.ModelNumber.Value)) return;

            var metadata = Utilities.MetadataExtractor.GetCategories(Device.Properties.ModelNumber.Value.ToString());
            if (metadata == null) return;

            // The as-cast gives null when DeploymentInfo is not a List<object>. LastOrDefault then
            // picks the final entry of the list.
            var info = metadata["DeploymentInfo"] as List<object>;
            _config = (Dictionary<string, object>)(info?.LastOrDefault());
            _deviceProperties = new List<IDeviceProperty>();
            // Each name is turned into a string with ToString before the device lookup, so entries
            // need not be string-typed in the metadata.
            foreach (var properties in (List<object>)(_config["PropertyName"]))
            {
                if (Device.Properties.ContainsKey(properties.ToString()))
                {
                    _deviceProperties.Add(Device[properties.ToString()]);
                }
            }
            ApplicationLogger._LogInfo(this, $"Getting Deployment Info For Logger {Device.Properties.ModelNumber.Value}", nameof(GetDeploymentInfoForCurrentDevice));
        }

        /// <summary>
        /// Sets Device first, because the readout, button and upload settings below all read the
        /// device's properties.
        /// </summary>
        public void SetupDevice(IDevice device)
        {
            Device = device;

            //Update all the config Parameters and Developer Parameters for HOBO Files separetly
            if (!IsHoboFileViewMode) DeveloperToolsViewModel.ConnectedDevice = device;

            // Uses _device directly, which the Device assignment above has just set. If IsGateway
            // has no value, this throws.
            IsReadoutEnabled = IsViewMode && !(_device.Properties.IsGateway.Value);
            IsUSBControlled = device.Properties.IsUSBControlled.Value;
            // A null DeviceType falls through to the else branch and is treated like any non-RX
            // logger.
            if (device.Properties.DeviceType?.Value == LorraVex.Devices.Properties.DeviceType.RX)
            {
                ExitButtonText = AppResources.ButtonNameSave;
                ExitButtonIcon = "\uE00E";

                // RX stations get a Save button, shown only for cellular stations. All other
                // devices get Start.
                ExitButtonVisible = _device.Properties.RXStationType != null && _device.Properties.RXStationType.Value == RXStationType.Cell;
                ExitCommand = SaveCommand;
                ConfigureLabel = AppResources.ConfigureConnectionLabel;
            }
            else
            {
                ExitButtonText = AppResources.ButtonNameStart;
                ExitButtonIcon = "\uE029";
                ExitButtonVisible = true;
                ExitCommand = StartCommand;
                ConfigureLabel = AppResources.ConfigureAndStartLabel;
            }

            // A device without the IsUploadDataEnabled property shows the upload option as off.
            IsUploadDataEnabled = device.Properties.IsUploadDataEnabled?.Value ?? false;
        }

        #pragma warning disable CA1822 // Mark members as static
        /// <summary>
        /// Guards run in this order: a non-editable cell, a popup already open, a logging-mode cell
        /// while more than one multi-rate interval exists, and a water-parameter cell without a
        /// depth sensor. Only then is the control named in Config["DisplayControl"] opened as a
        /// popup, with the cell passed in. Example: two multi-rate intervals plus a tap on the
        /// LoggingMode cell shows the warning and opens nothing. With a single interval the popup
        /// opens.
        /// </summary>
        async Task MenuItemTappedHandler(ConfigViewCellViewModel configCellVm)
        {
            if (!configCellVm.IsPropertyEditable)
                return;
            if (isPopupShown)
                return;
            // Count must be above 1. A single multi-rate entry still allows the logging mode to be
            // changed.
            bool isMultiRateLoggingInterval = Device.Properties.MultiRateLoggingIntervals != null &&
                                              Device.Properties.MultiRateLoggingIntervals.Value.Count > 1;

            if (configCellVm.Config["Type"] as string == "LoggingMode" && isMultiRateLoggingInterval)
            {
                await DialogService.ShowMessage(
                    AppResources.TitleWarningCannotChangeLoggingMode,
                    AppResources.MessageCannotChangeLoggingMode,
                    "",
                    AppResources.ButtonNameOk,
                    null,
                    Microsoft.Maui.TextAlignment.Center);
                return;
            }
            // IsWaterDepthSensorConnected shows its own message before returning false, so this
            // path only needs to return.
            if (configCellVm is WaterParameterPopupViewModel viewModel && !IsWaterDepthSensorConnected())
                return;


            // The flag is cleared only after NavigateToAsync completes, which keeps the popup from
            // being opened twice in a row.
            isPopupShown = true;
            await NavigationService.NavigateToAsync(configCellVm.Config["DisplayControl"] as string, DisplayType.Popup, configCellVm);
            isPopupShown = false;
        }
        #pragma warning restore CA1822 // Mark members as static


        /// <summary>
        /// Checks the session's device, not the Device property. Only MX2001 models with at least
        /// one sensor port are examined, and only the first port. When that port reports
        /// IsPluggedIn false, a disconnected-sensor message is shown and the result is false. Every
        /// other case returns true.
        /// </summary>
        public bool IsWaterDepthSensorConnected()
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            if (LorraVex.Utilities.UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value) &&
                device.Properties.SensorPorts != null && device.Properties.SensorPorts.Any())
            {
                var sensorProperty = device.Properties.SensorPorts.FirstOrDefault();

                if (sensorProperty != null && sensorProperty.Value.IsPluggedIn == false)
                {
                    DialogService.ShowMessage(
                    AppResources.LabelSensorNotConnected,
                    AppResources.MessageWaterDepthSensorDisconnected,
                    "",
                    AppResources.ButtonNameOk,
                    null,
                    Microsoft.Maui.TextAlignment.Center);
                    return false;
                }
            }
            return true;
        }

        #pragma warning disable CA1822 // Mark members as static
        /// <summary>
        /// Order matters: the session device must exist, then both ValidateFields and the UI view
        /// validation must pass. Only then is SaveConfiguration run, between stopping and
        /// restarting the keep-alive task. Failing validation returns without touching the
        /// keep-alive task.
        /// </summary>
        private async Task SaveTapped()
        {
            ApplicationLogger._LogInfo(this, "save comamnd started", nameof(SaveTapped));

            if (GalraLio.Session.ConnectedDevice == null)
            {
                // The same resource string is used for both the title and the body of this
                // message.
                await DialogService.ShowMessage(AppResources.LabelSensorNotConnected, AppResources.LabelSensorNotConnected, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                return;
            }

            // ValidateFields runs first and shows its own message. The UI validation is evaluated
            // only if ValidateFields passed, because || stops at the first true operand.
            if (!await ValidateFields() || Bootstrapper.Container.GetInstance<UIUtilities>().IsViewValidationFailed().ValidationFailed)
                return;

            // The keep-alive task is stopped before the RX write and restarted after it, so the
            // write runs with the keep-alive task stopped.
            await ((Device)(GalraLio.Session.ConnectedDevice.Device)).KeepAliveOperation.StopTask();
            await SaveConfiguration();
            await ((Device)(GalraLio.Session.ConnectedDevice.Device)).KeepAliveOperation.StartTask();


        }
        #pragma warning restore CA1822 // Mark members as static

        /// <summary>
        /// Opens the saving progress dialog, sets the station type to Cell and writes the RX
        /// station settings. It then closes the dialog and every popup before reporting success or
        /// failure, so the result message isn't hidden behind the progress popup.
        /// </summary>
        private async Task SaveConfiguration()
        {
            RaiseSaveConfigMessage();
            // The Save button is shown only for cellular RX stations (see SetupDevice), so the
            // write always goes out with the Cell station type.
            Device.Properties.RXStationType.Value = RXStationType.Cell;
            bool success = await ((Device)Device).SetRXStationConfiguration();
            await NavigationService.HideDialog();
            await NavigationService.PopAllPopup();

            // On success the user is told to power-cycle for the new APN, and dismissing that
            // message navigates back.
            if (success)
            {
                await ShowSimPowerCycleMessage();
            }
            else
            {
                await ShowConfigFailedMessage();
            }
        }

        /// <summary>
        /// The OK callback navigates back, so the screen closes only after the user acknowledges
        /// the message.
        /// </summary>
        private async Task ShowSimPowerCycleMessage()
        {
            await DialogService.ShowMessage(AppResources.ConfigSuccessMessage, AppResources.ApnPowerCycleMessage, string.Empty, AppResources.ButtonNameOk,
                async () => await NavigationService.NavigateBack(), Microsoft.Maui.TextAlignment.Center);
        }

        private async Task ShowConfigFailedMessage()
        {
            await DialogService.ShowMessage(
            AppResources.TitleError,
            AppResources.ErrorErrorConfigureDevice,
            string.Empty,
            AppResources.ButtonNameOk,
            null,
            Microsoft.Maui.TextAlignment.Center);
        }

        /// <summary>
        /// The indeterminate dialog it opens stays up until SaveConfiguration calls HideDialog.
        /// </summary>
        private async Task RaiseSaveConfigMessage()
        {
            await DialogService.ShowInderminate(string.Empty, AppResources.SavingConfigurationMessage, string.Empty, null, Microsoft.Maui.TextAlignment.Center);
        }


        #pragma warning disable CA1822 // Mark members as static
        /// <summary>
        /// Sequence: view validation, then ValidateFields, then account-specific location and
        /// data-plan settings. Next come model-specific channel changes and prompts, and finally
        /// ConfigureDevice if nothing declined. Any exception is logged and the start is abandoned
        /// without a message to the user.
        /// </summary>
        private async Task StartTapped()
        {
            try
            {
                ApplicationLogger._LogInfo(this, "start comamnd started", nameof(StartTapped));
                if (GalraLio.Session.ConnectedDevice == null)
                    return;

                //Validate next views
                var result = Bootstrapper.Container.GetInstance<UIUtilities>().IsViewValidationFailed();
                // The section header of the first failing view goes into the message, so the user
                // knows which section to fix.
                if (result.ValidationFailed)
                {
                    await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, string.Format(AppResources.StartValidationMessage, result.SectionHeaderText), "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                    return;
                }

                if (!await ValidateFields())
                    return;

                var device = GalraLio.Session.ConnectedDevice.Device;

                var isProceedWithConfigure = true;
                // Only for this kind of signed-in user with an upload-capable model. The location
                // is captured or zeroed each time because it is not persisted, and the data plan
                // for the current organization is looked up.
                if (LorraVex.NorsaFen.IsNghlUser && UtilityMethods.IsNGHLUploadSupported(device.Properties.ModelNumber.Value))
                {
                    //Always overwrite as its not persisted
                    if (device.Properties.SendLocation.Value)
                        await GetLocationCoordinates(device);
                    else
                    {
                        // Without location sharing, latitude and longitude are written as 0.0,
                        // which replaces any coordinates left from an earlier start.
                        device.Properties.SetValue($"LoggerLocationLatitude", 0.0);
                        device.Properties.SetValue($"LoggerLocationLongitude", 0.0);

                    }

                    // Populate user name and current org.
                    var defdevice = await Bootstrapper.Container.GetInstance<IUserOrganizationsService>().GetDeviceDataPlan(GalraLio.Session.ConnectedDevice.SerialNumber, GalraLio.Session.CurrentNghlUser.Organizations.First(x => x.Name == SecureStorageUtility.NghlCurrentOrg).ID);
                    // The user and organization IDs are written to the device only when a data
                    // plan record came back for this serial number.
                    if (defdevice != null)
                    {
                        device.Properties.HlUserID.Value = SecureStorageUtility.NghlUuid;
                        device.Properties.HlOrganizationID.Value = SecureStorageUtility.NghlCurrentOrgUuid;

                    }
                }
                else
                {
                    // Other accounts or models never send location.
                    device.Properties.SetValue($"SendLocation", false);
                }

                // Battery channels on dynamic-channel devices are enabled and logged only for
                // model 8193 or when the UWPLogBatteryData preference is on. Example: model 8193
                // logs battery whatever the preference, while other models follow the preference.
                if (UtilityMethods.HasDynamicChannels(device))
                {
                    foreach (var c in device.Properties.Channels.Where(x => x.Value.SensorSpec.SensorType == SensorType.Battery).Select(x => x.Value))
                    {
                        ((Channel)c).ChannelEnabled = ((Channel)c).IsLoggingEnabled = (device.Properties.ModelNumber.Value == 8193 || Utilities.Preferences.UWPLogBatteryData);
                    }

                }

                if (UtilityMethods.IsSoilMoisture(device.Properties.ModelNumber.Value) || UtilityMethods.IsNewSoilMoistureLogger(device.Properties.ModelNumber.Value))
                {
                    // The channel with SID 87 is cloned so its edits are made on a copy, which is
                    // written back by channel id below.
                    var percentFieldCapacityChannel = (Channel)device.Properties.Channels.FirstOrDefault(c => c.Value.SensorSpec.SID == 87).Value.Clone();
                    percentFieldCapacityChannel.IsLoggingEnabled = device.Properties.IsPercentFieldCapacityEnabled.Value;

                    // On the newer soil loggers the percent field capacity channel depends on a
                    // source channel chosen by soil type. Mineral uses the conductivity channel
                    // and Soilless uses the VWC_EC_Temp channel. Other soil types leave the
                    // dependency id at 0.
                    if (UtilityMethods.IsNewSoilMoistureLogger(device.Properties.ModelNumber.Value))
                    {
                        //Enable percent field channel only if depedent channels are enabled
                        int dependentChannel = 0;
                        // First throws when no channel of that sensor type exists, and the outer
                        // catch then ends the start.
                        Channel conductivityChannel = (Channel)device.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.BulkElectricalConductivity).Value;
                        Channel vwc_ec_tempChannel = (Channel)device.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.VWC_EC_Temp).Value;

                        switch (device.Properties.SoilType.Value)
                        {
                            case SoilType.Mineral:
                                dependentChannel = conductivityChannel.ChannelId;
                                break;
                            case SoilType.Soilless:
                                dependentChannel = vwc_ec_tempChannel.ChannelId;
                                break;
                        }
                        // The enabled flag mirrors the logging flag, and DependentOn is set only
                        // when logging is on. Example: Mineral with a conductivity channel whose
                        // id is 3, and logging on, gives DependentOn = { 3 }.
                        percentFieldCapacityChannel.ChannelEnabled = percentFieldCapacityChannel.IsLoggingEnabled;
                        if (percentFieldCapacityChannel.IsLoggingEnabled)
                        {
                            percentFieldCapacityChannel.DependentOn = new int[] { dependentChannel };
                        }
                    }
                    // Replaces the device's channel that has the same id with the edited clone.
                    device.Properties.ChannelBy(percentFieldCapacityChannel.ChannelId).Value = percentFieldCapacityChannel;
                }
                else if (UtilityMethods.IsMBusLogger(device))
                {
                    // The cap check runs only if the user did not leave for reference level
                    // calibration. Choosing Update in that prompt returns false, which skips the
                    // cap check and the configuration.
                    isProceedWithConfigure = await CheckIfSensorRefWaterLevelSet();
                    if (isProceedWithConfigure)
                    {
                        isProceedWithConfigure = await CheckIfCapIsExpired();
                    }
                }
                else if (UtilityMethods.IsEqualsToAny(device.Properties.ModelNumber.Value, new short[] { 2345, 297 }))
                {
                    // For models 2345 and 297 the sensor cap service is asked about the cap. A
                    // missing cap takes precedence over an expired one when both are reported.
                    U26SensorCapService sensorCapService = LorraVex.NorsaFen.Current.GetInstance<U26SensorCapService>();
                    string alertMessage = string.Empty;
                    string configAlertMessage = string.Empty;

                    TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();

                    if (sensorCapService.IsCapMissing)
                    {
                        alertMessage = AppResources.DOSensorCapMissingMessage;
                        configAlertMessage = AppResources.DOSensorCapMissingConfigPopupMessage;
                    }
                    else if (sensorCapService.IsCapExpired)
                    {
                        alertMessage = AppResources.DOSensorCapExpiredMessage;
                        configAlertMessage = AppResources.DOSensorCapExpiredConfigPopupMessage;
                    }

                    // The dialog's only button completes the task with true, so the warning
                    // informs but does not stop the configuration once acknowledged.
                    if (!string.IsNullOrWhiteSpace(alertMessage))
                    {
                        await DialogService.ShowMessage(
                        alertMessage,
                        configAlertMessage,
                        string.Empty,
                        AppResources.ButtonNameOk,
                        () => task.SetResult(true), Microsoft.Maui.TextAlignment.Center);
                        isProceedWithConfigure = await task.Task;
                    }
                }

                // This branch ends the method on its own, so the isProceedWithConfigure check at
                // the end is not reached for this model. It configures either straight away or
                // from the confirmation callback.
                if (device.Properties.ModelNumber.Value == (ModelNumbers.WaterSense_9222))
                {
                    LorraVex.Sensors.SensorReading sensorReading;
                    // The differential pressure channel is found by ConfiguredSensorId 42, and its
                    // current reading by matching ordinal. First throws if either is absent.
                    var differentialPressureChannel = device.Properties.Channels.First(c => c.Value.ConfiguredSensorId == 42).Value;
                    double currentPsi = 0;
                    string alertMessage = "";

                    sensorReading = (LorraVex.Sensors.SensorReading)device.Properties.SensorReadings.Value.First(s => s.Ordinal == differentialPressureChannel.Ordinal);
                    currentPsi = sensorReading.USValue;

                    // With any alarm enabled, new alarm levels are worked out from the current
                    // reading, the reference water level and the water density. The user then
                    // confirms an old-to-new summary before anything is changed.
                    if (differentialPressureChannel.HighAlarmEnabled || differentialPressureChannel.LowAlarmEnabled)
                    {
                        var alarmResult = ((Device)device).UpdateWaterLevelAlarms(true, currentPsi, device.Properties.ReferenceWaterLevel.Value, device.Properties.WaterDensity.Value);
                        // Preferences.Units 0 selects US units for the message, and any other
                        // value selects SI. The alarm values below are converted to US only in the
                        // first case.
                        var currentUnit = NordeTor.UI.Utilities.Preferences.Units == 0 ? Units.WaterDepth.USUnit : Units.WaterDepth.SIUnit;

                        if (alarmResult.HighAlarm != null)
                        {
                            var oldHighAlarmValue = differentialPressureChannel.HighAlarm ?? 0.0;
                            oldHighAlarmValue = NordeTor.UI.Utilities.Preferences.Units == 0 ? LorraVex.Utilities.Units.WaterDepth.ToUS(oldHighAlarmValue) : oldHighAlarmValue;
                            var newHighAlarmValue = NordeTor.UI.Utilities.Preferences.Units == 0 ? LorraVex.Utilities.Units.WaterDepth.ToUS(alarmResult.HighAlarm.Value) : alarmResult.HighAlarm.Value;
                            // Adds a line such as "\n<High label><old><unit> -> <new><unit>", with
                            // both numbers formatted by the channel unit's DisplayPattern.
                            alertMessage += $"\n{AppResources.LabelHigh}{oldHighAlarmValue.ToString(differentialPressureChannel.Unit.DisplayPattern)}{currentUnit} -> {newHighAlarmValue.ToString(differentialPressureChannel.Unit.DisplayPattern)}{currentUnit}";
                        }

                        if (alarmResult.Lowlarm != null)
                        {
                            var oldlowAlarmValue = differentialPressureChannel.LowAlarm ?? 0.0;
                            oldlowAlarmValue = NordeTor.UI.Utilities.Preferences.Units == 0 ? LorraVex.Utilities.Units.WaterDepth.ToUS(oldlowAlarmValue) : oldlowAlarmValue;
                            var newlowAlarmValue = NordeTor.UI.Utilities.Preferences.Units == 0 ? LorraVex.Utilities.Units.WaterDepth.ToUS(alarmResult.Lowlarm.Value) : alarmResult.Lowlarm.Value;
                            alertMessage += $"\n{AppResources.LabelLow}{oldlowAlarmValue.ToString(differentialPressureChannel.Unit.DisplayPattern)}{currentUnit} -> {newlowAlarmValue.ToString(differentialPressureChannel.Unit.DisplayPattern)}{currentUnit}";
                        }

                        // Cancelling leaves the channel and device unchanged and skips
                        // configuration. Only OK recalculates the water level, stores the new
                        // alarms and configures.
                        await DialogService.ShowMessage(
                            AppResources.TitleConfirm,
                            AppResources.MessageWaterRefAlarmsChanged + alertMessage,
                            "",
                            AppResources.ButtonOK,
                            AppResources.ButtonNameCancel,
                            async (result) =>
                            {
                                if (result)
                                {
                                    ((Device)device).CalculateWaterLevel(currentPsi);

                                    //Update channel alarms with new values after sensor reference change
                                    if (alarmResult.HighAlarm != null)
                                    {
                                        // Each alarm writes its own clone of the channel, carrying
                                        // the new limit and a delta computed from that limit and
                                        // the reference water level.
                                        var _diffChannel = (Channel)differentialPressureChannel.Clone();
                                        _diffChannel.HighAlarm = alarmResult.HighAlarm;
                                        _diffChannel.HighAlarmDelta = LoggerUtilities.WaterLevelAlarmDeltaValue(alarmResult.HighAlarm.Value, device.Properties.ReferenceWaterLevel.Value);
                                        device.Properties.ChannelBy(_diffChannel.ChannelId).Value = _diffChannel;
                                    }

                                    if (alarmResult.Lowlarm != null)
                                    {
                                        var _diffChannel = (Channel)differentialPressureChannel.Clone();
                                        _diffChannel.LowAlarm = alarmResult.Lowlarm;
                                        _diffChannel.LowAlarmDelta = LoggerUtilities.WaterLevelAlarmDeltaValue(alarmResult.Lowlarm.Value, device.Properties.ReferenceWaterLevel.Value);
                                        device.Properties.ChannelBy(_diffChannel.ChannelId).Value = _diffChannel;
                                    }
                                    await ConfigureDevice();

                                }

                            },
                            Microsoft.Maui.TextAlignment.Center
                        );
                        // Returns right after the dialog is shown. Configuration, if any, happens
                        // later inside the dialog callback.
                        return;
                    }
                    ((Device)device).CalculateWaterLevel(currentPsi);
                    await ConfigureDevice();
                    return;
                }
                if (isProceedWithConfigure)
                {
                    await ConfigureDevice();
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "Exception while StartTapped to configure logger.", ex.StackTrace, nameof(StartTapped));
                return;
            }
        }

        /// <summary>
        /// Coordinates are cached in a field after the first successful lookup, so later starts
        /// from this view model reuse them. If the location service throws or gives no coordinates,
        /// the catch turns SendLocation off instead of sending zeros.
        /// </summary>
        internal async Task GetLocationCoordinates(LorraVex.Devices.IDevice device)
        {
            try
            {
                if (coordinates == null)
                {
                    // Fetched only while the cache is empty, so a failed lookup is retried on the
                    // next start.
                    coordinates = await NorsaFen.Current.GetInstance<LorraVex.Utilities.ILocationService>().GetCoordinates();
                }
                if (device == null)
                {
                    throw new InvalidOperationException("Device object is null");
                }
                if (device.Properties == null)
                {
                    throw new InvalidOperationException("Device.Properties is null");
                }
                if (coordinates == null)
                {
                    throw new InvalidOperationException("Coordinates is null");
                }

                device.Properties.SendLocation.Value = true;
                device.Properties.SetValue($"LoggerLocationLatitude", coordinates.Latitude);
                device.Properties.SetValue($"LoggerLocationLongitude", coordinates.Longitude);
            }
            catch (Exception)
            {
                device.Properties.SendLocation.Value = false;
            }
        }

        /// <summary>
        /// For each dissolved oxygen channel the cap status is refreshed from the device and its
        /// expiry compared with the current UTC time. The first channel whose cap is missing or
        /// expired prompts the user and ends the loop. Devices without DO channels pass, and any
        /// exception returns false.
        /// </summary>
        private async Task<bool> CheckIfCapIsExpired()
        {
            try
            {
                bool isCapGood = true;
                var dOChannels = GalraLio.Session.ConnectedDevice.Device.Properties.Channels.Where(x => x.Value.SensorSpec.SensorType == SensorType.DissolvedOxygen).Select(x => x.Value).ToList();
                if (dOChannels.Any())
                {
                    foreach (var channel in dOChannels)
                    {
                        /* Refresh DO cap status */
                        DOChannel doChannel = channel as DOChannel;
                        await ((Device)GalraLio.Session.ConnectedDevice.Device).SensorInfoOperation.GetDOExpiryStatus(doChannel);

                        DateTime capExpiryDateTime = DateTime.UnixEpoch;
                        // Expiry is stored as seconds since the Unix epoch. Example: a value of 0
                        // leaves the date at the epoch, which is in the past and so reaches the
                        // prompt below.
                        capExpiryDateTime = capExpiryDateTime.AddSeconds(doChannel.CapExpirationEpochDateTime);

                        if (DateTime.Compare(capExpiryDateTime, DateTime.UtcNow) <= 0) // cap missing OR cap is expired
                        {
                            TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();

                            // A zero expiry means no cap is installed. That dialog has only OK,
                            // which resolves false and blocks the configuration.
                            if (doChannel.CapExpirationEpochDateTime == 0)
                            {
                                await DialogService.ShowMessage(
                                    AppResources.TitleCapNotInstalled,
                                    AppResources.NoCapInstalledWarning,
                                    "",
                                    AppResources.ButtonOK,
                                    () => task.SetResult(false), Microsoft.Maui.TextAlignment.Center);
                            }
                            else
                            {
                                // An expired cap offers Proceed or No, and the user's choice
                                // becomes the result.
                                await DialogService.ShowMessage(
                                       AppResources.TitleCapExpired,
                                       AppResources.CapExpiredWarning,
                                       "",
                                       AppResources.ButtonNameProceed,
                                       AppResources.ButtonNameNo,
                                       (result) => task.SetResult(result), Microsoft.Maui.TextAlignment.Center);
                            }

                            isCapGood = await task.Task;
                            break;
                        }
                    }
                }
                return isCapGood;
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "Exception while checking if cap is expired. ", ex.StackTrace, nameof(CheckIfCapIsExpired));
                return false;
            }
        }

        /// <summary>
        /// Returns true straight away when every water depth channel has a reference level.
        /// Otherwise the user is prompted about the first channel missing one. Choosing Update
        /// opens reference level calibration and returns false, which stops this start. Choosing
        /// not to update returns true.
        /// </summary>
        private async Task<bool> CheckIfSensorRefWaterLevelSet()
        {
            var waterLevels = GalraLio.Session.ConnectedDevice.Device.Properties.Channels.Where(x => x.Value.SensorSpec.SensorType == SensorType.WaterDepth).Select(x => x.Value).ToList();
            if (waterLevels.Exists(x => ((WaterLevelChannel)x).IsRefWaterLevelSet == false))
            {
                //If one is not set show pop up and update it with the users selection
                TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();

                foreach (var channel in waterLevels)
                {
                    var waterLevelChannel = channel as WaterLevelChannel;
                    if (waterLevelChannel.IsRefWaterLevelSet)
                        continue;

                    string refWaterLevelForDisplay = null;
                    string waterDensityForDisplay = null;
                    // Preferences.Units 1 is SI. Any other value converts the reference level and
                    // density to US units for display.
                    bool isSIUnit = NordeTor.UI.Utilities.Preferences.Units == 1;
                    var referenceWaterLevel = isSIUnit ? waterLevelChannel.ReferenceWaterLevel
                                            : Units.WaterDepth.ToUS(waterLevelChannel.ReferenceWaterLevel);
                    var waterDensity = waterLevelChannel.WaterDensity;
                    refWaterLevelForDisplay = $"{referenceWaterLevel} {(isSIUnit ? Units.WaterDepth.SIUnit : Units.WaterDepth.USUnit)}";
                    var waterDensityForDisplayValue = isSIUnit ? waterDensity
                                                    : Units.WaterDensity.ToUS(waterDensity);
                    var unit = isSIUnit ? Units.WaterDensity.SIUnit : Units.WaterDensity.USUnit;

                    // Preset densities, each paired with its label. The entry with 0.000 shows its
                    // label without a number.
                    var waterDensityValues = new (string name, float value)[]
                    {
                    (AppResources.LabelFreshWaterAdjustedForTemp, 0.000f),
                    (AppResources.LabelFreshWater, 1000.000f),
                    (AppResources.LabelSaltWater, 1025.005f),
                    (AppResources.LabelBrackishWater, 1009.996f)
                    };

                    // Matching uses exact float equality against the stored SI density. Example:
                    // 1025.005 displays as the salt water label followed by the value in
                    // parentheses. A density such as 1003 matches no preset and shows as a bare
                    // number with its unit.
                    if (waterDensityValues.Any(x => x.value == waterDensity))
                    {
                        var waterType = waterDensityValues.First(x => x.value == waterDensity);
                        if (waterDensity == 0)
                        {
                            waterDensityForDisplay = waterType.name;
                        }
                        else
                        {
                            // Three decimal places are kept, so 1000 shows as "1000.000".
                            var formatValue = "{0:#.000} {1:S}";
                            waterDensityForDisplay = waterType.name + " (" + string.Format(formatValue, waterDensityForDisplayValue, unit) + ")";
                        }
                    }
                    else
                    {
                        waterDensityForDisplay = $"{waterDensityForDisplayValue} {unit}";
                    }

                    await DialogService.ShowMessage(
                    AppResources.TitleRefWaterLevelNotSet,
                    string.Format(AppResources.RefWaterLevelNotSetWarning, refWaterLevelForDisplay, waterDensityForDisplay),
                    "",
                    AppResources.ButtonUpdate,
                    AppResources.ButtonDontUpdate,
                    async (result) =>
                    {
                        if (result)
                        {
                            // Setting IsModalOpened disables CancelCommand while the calibration
                            // screen is open.
                            IsModalOpened = true;
                            await NavigateToCalibrationScreen(LorraVex.Devices.Calibration.CalibrationType.RefWaterLevelCalibration);
                            task.SetResult(false);
                        }
                        else
                        {
                            task.SetResult(true);
                        }
                    },
                    Microsoft.Maui.TextAlignment.Center);
                    // The flag can't have changed yet, so the loop always stops after the first
                    // prompt and waits for the user's answer.
                    if (!waterLevelChannel.IsRefWaterLevelSet)//if not set exit from loop and waite for user input
                        break;
                }
                return await task.Task;
            }
            return true;
        }

        /// <summary>
        /// Stores the preferred time zone on the configure operation and as the device's
        /// StartTZString. A failure writing the latter is only logged, so configuration still goes
        /// ahead. It then shows a progress popup, applies defaults, updates the default profile
        /// where the model supports it, hands the device to the device service and, for non-gateway
        /// models, records analytics.
        /// </summary>
        private async Task ConfigureDevice()
        {
            LorraVex.Devices.Configuration.ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID = Utilities.Preferences.TimeZoneIdForConfiguration;
            try
            {
                GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("StartTZString", Utilities.Preferences.TimeZoneIdForConfiguration);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "Exception while Setting Timezone to logger. " + ex.Message, ex.StackTrace, nameof(ConfigureDevice));
            }

            if (GalraLio.Session.ConnectedDevice.Device.Properties.IsGateway.Value)
                ConfigurationPopupId = await DialogService.ShowInderminate(string.Empty, AppResources.MessageConfiguring, AppResources.MessageConfiguringGateway, null, Microsoft.Maui.TextAlignment.Center);
            else
                ConfigurationPopupId = await DialogService.ShowInderminate(string.Empty, AppResources.MessagePreparingForConfiguration, string.Empty, null, Microsoft.Maui.TextAlignment.Center);

            // Set after the popup is shown, before the device is handed to the service.
            IsConfigurationIsInProcess = true;

            var device = GalraLio.Session.ConnectedDevice.Device;

            var _deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();

            var _appSqliteService = Bootstrapper.Container.GetInstance<IAppSqliteService>();

            // Stopped before the device is handed over. RollbackDeviceProperties is where it is
            // started again.
            _applicationIdleObserverService.Stop();

            // Defaults must be applied before ConfigureDevice receives the device, or the logger
            // would be written without them.
            SetDefaultsBeforeConfiguration();

            // Models without the default profile feature go straight to the device service. The
            // others first update the stored default profile when IsUpdateProfileTrue is set, and
            // store that flag for the model.
            if (!UtilityMethods.IsDefaultProfileFeatureAvailable(device.Properties.ModelNumber.Value))
            {
                _deviceService.ConfigureDevice(device);
            }
            else
            {
                if (LorraVex.NorsaFen.IsUpdateProfileTrue)
                {
                    await _appSqliteService.UpdateDefaultProfileData(device);
                }
                await _appSqliteService.SaveIsUpdateProfileTrue(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value, LorraVex.NorsaFen.IsUpdateProfileTrue);
                _deviceService.ConfigureDevice(device);
            }
            // Gateway models get no configuration analytics event.
            if (!UtilityMethods.IsGateway(device.Properties.ModelNumber.Value))
            {
                SetConfigurationDataForMixpanel(device);
            }
        }

        /// <summary>
        /// Builds name/value pairs describing the configuration just written and records them as
        /// one analytics event. Every exception is caught and logged, so a failure here doesn't
        /// affect the configuration that was already handed off.
        /// </summary>
        private void SetConfigurationDataForMixpanel(IDevice device)
        {
            try
            {
                var separator = ", ";

                // Normalize LoggingInterval (single or multi-rate)
                var intervalString = device.Properties.MultiRateLoggingIntervals?.Value
                    ?.Select(x =>
                    {
                        // Hours come from TotalHours, so intervals of a day or more aren't
                        // wrapped. Example: 1 day 2 hours 5 minutes gives "26h:5m:0s".
                        var ts = x.Interval;
                        return $"{(int)ts.TotalHours}h:{ts.Minutes}m:{ts.Seconds}s";
                    });

                // Example: intervals of 10 minutes and 1 hour join to "0h:10m:0s, 1h:0m:0s". A
                // missing list joins to an empty string.
                var intervals = string.Join(separator, intervalString ?? Enumerable.Empty<string>());
                // When no multi-rate text exists, the single LoggingInterval value is recorded as
                // an object instead.
                var loggingInterval = !string.IsNullOrWhiteSpace(intervals) ? intervals : (object)device.Properties.LoggingInterval?.Value;

                // Normalize Start/Stop Time/Memory Conditions
                string loggerStopTime = null;
                string loggerStartTime = null;
                var loggerStopConditions = new List<string>();
                var pauseOptionsSelected = new List<string>();

                // Stop Time Conditions
                var stopTimeType = device.Properties.StopOnTimeType?.Value;

                // Only the first matching stop rule is recorded: on a date, after a delay, or
                // Never combined with memory full or with memory never. The button-push stop below
                // is added on top of that.
                if (stopTimeType == TimeStopType.OnDate && device.Properties.StopOnTimeOnDate?.Value != null)
                {
                    loggerStopConditions.Add("On Date/Time");
                    loggerStopTime = device.Properties.StopOnTimeOnDate.Value.ToString("ddd, MMM dd, yyyy h:mm tt") ?? string.Empty;

                }
                else if (stopTimeType == TimeStopType.AfterDelay && device.Properties.StopOnTimeAfterDelay?.Value != null)
                {
                    loggerStopConditions.Add("After");
                    var delay = device.Properties.StopOnTimeAfterDelay?.Value;
                    if (delay != null)
                    {
                        // Example: a delay of 1 day 2 hours 0 minutes 30 seconds gives "1d 2h 0m
                        // 30s".
                        loggerStopTime = $"{delay.Value.Days}d {delay.Value.Hours}h {delay.Value.Minutes}m {delay.Value.Seconds}s";
                    }
                }
                else if (stopTimeType == TimeStopType.Never && device.Properties.StopOnMemoryType?.Value == MemoryStopType.WhenMemoryFull)
                {
                    loggerStopConditions.Add("Stop When Memory Fills");
                }
                else if (stopTimeType == TimeStopType.Never && device.Properties.StopOnMemoryType?.Value == MemoryStopType.Never)
                {
                    loggerStopConditions.Add("Never Stop (Overwrites Old Data)");
                }

                if ((bool?)device.Properties.StopOnButtonPush?.Value == true)
                {
                    loggerStopConditions.Add("Stop on Button Push");
                }

                // Example: an after-delay stop with button push enabled gives "After, Stop on
                // Button Push".
                var loggerStopCondition = string.Join(", ", loggerStopConditions);

                // Start Condition
                var startType = device.Properties.StartType?.Value;
                // Known start types get fixed labels. Any other value records its enum name, and a
                // missing start type records null.
                switch (startType)
                {
                    case StartType.Now:
                        loggerStartTime = "On Save";
                        break;
                    case StartType.NextLoggingInterval:
                        loggerStartTime = "On Next Interval";
                        break;
                    case StartType.OnButtonPush:
                        loggerStartTime = "On Button Push";
                        break;
                    case StartType.OnDate:
                        loggerStartTime = "On Date/Time";
                        break;
                    default:
                        loggerStartTime = startType?.ToString();
                        break;
                }

                var properties = new List<(string, object)>
                {
                    ("confLoggingInterval", loggingInterval),
                    ("confLoggerStartType",loggerStartTime),
                    ("confLoggerStopType", loggerStopCondition)
                };


                // Only the on-date and after-delay rules set a stop value, so the extra pair is
                // added only for those two.
                if (loggerStopTime != null)
                    properties.Add(("confLoggerStopTypeValue", loggerStopTime));
                if (!string.IsNullOrEmpty(device.Properties.GroupName.Value))
                {
                    properties.Add(("confGroupName", device.Properties.GroupName?.Value));
                }
                // Pause options are reported only for pause-capable or UX120 models, with "None
                // selected" when neither option is on.
                if (UtilityMethods.IsPauseOptionVisible(device.Properties.ModelNumber.Value) ||
                    UtilityMethods.IsUX120Logger(device.Properties.ModelNumber.Value))
                {
                    if (device.Properties.StopOnButtonPush?.Value == true)
                    {
                        pauseOptionsSelected.Add("Pause On Button Push");
                    }

                    if ((device["StopType.ButtonOption.AllowRestart"] as IDeviceProperty<bool>)?.Value == true)
                    {
                        pauseOptionsSelected.Add("Allow Button Resume");
                    }

                    properties.Add(("confPauseOptions", pauseOptionsSelected.Count > 0 ? string.Join(", ", pauseOptionsSelected) : "None selected"));
                }

                // The upload, location, alarm, logging mode, statistics, burst and Bluetooth
                // fields are recorded only for loggers that are not USB loggers.
                if (!UtilityMethods.IsUSBLogger(device.Properties.ModelNumber.Value))
                {
                    if (device.Properties.IsUploadDataEnabled.Value)
                    {
                        // With upload enabled, "Gateway" is recorded when IsGatewayLogger is true,
                        // otherwise "HoboConnect".
                        var uploadOptionSelected = device.Properties.IsUploadDataEnabled.Value
                            ? ((device.Properties.IsGatewayLogger?.Value ?? false) ? "Gateway" : "HoboConnect")
                            : string.Empty;

                        properties.Add(("confUploadOptionSelected", uploadOptionSelected));
                    }
                    properties.Add(("confUploadEnabled", device.Properties.IsUploadDataEnabled?.Value));
                    properties.Add(("confCaptureLocation", device.Properties.SendLocation?.Value));


                    // Audible alarms are recorded only when the property exists, the device
                    // reports support for it, and the model is not 9222.
                    if (device.Property<bool>(PropertyKeys.AudibleAlarm) != null)
                    {
                        if ((device.Properties.IsAudibleAlarmSupported?.Value ?? false) && device.Properties.ModelNumber.Value != 9222)
                            properties.Add(("confAudibleAlarms", device.Property<bool>(PropertyKeys.AudibleAlarm).Value));
                    }

                    // Extract the string value of the alarm setting
                    var stringValue = device[PropertyKeys.MaintainVisualAlarm].ToString();

                    // Convert the string value to the corresponding string representation
                    var maintainVisualAlarmString = stringValue switch
                    {
                        "0" => "Sensors In Limits",
                        "1" => "Alarm Button Pressed",
                        "2" => "Logger Reconfigured",
                        _ => string.Empty,
                    };

                    // Only "0", "1" and "2" from the property's string form map to labels. Any
                    // other text gives an empty label, and nothing is recorded.
                    if (!string.IsNullOrEmpty(maintainVisualAlarmString))
                    {
                        properties.Add(("confMaintainVisualAlarm", maintainVisualAlarmString));
                    }
                    //alarm settings  ends


                    //Logging loggingmode
                    properties.Add(("confLoggingMode", device.Properties.LoggingMode.ToString()));

                    //if stats enable need to send the below 
                    if (device.Properties.IsStatsLoggingEnabled.Value)
                    {
                        properties.Add(("confFixedStatsSampleInterval", device.Properties.FixedStatsSampleInterval.Value));
                        properties.Add(("confStatsAvg", device.Properties.LogStatsAvg.Value ? "On" : "Off"));
                        properties.Add(("confStatsMax", device.Properties.LogStatsMax.Value ? "On" : "Off"));
                        properties.Add(("confStatsMin", device.Properties.LogStatsMin.Value ? "On" : "Off"));
                        properties.Add(("confStatsStdDev", device.Properties.LogStatsStdDev.Value ? "On" : "Off"));
                    }

                    // Compared as strings, so the burst interval is added whenever the logging
                    // mode's text equals the Burst name.
                    if (device.Properties.LoggingMode.ToString() == LoggingMode.Burst.ToString())
                    {
                        properties.Add(("confBurstLoggingInterval", device.Properties.BurstLoggingInterval.Value));
                    }

                    //if BLE connection options on to gateway
                    if (device.Properties.ModelNumber.Value != 9222)                                             
                        properties.Add(("confBluetoothAlwaysOn", !device.Properties.PowerSaveBLEMode.Value));

                }

                // A missing stealth mode property counts as off, which records the LED or LCD as
                // shown. Models with both options report only the LED.
                var isStealthMode = (device["StealthMode"] as IDeviceProperty<bool>)?.Value ?? false;

                if (UtilityMethods.HasLEDOption(device.Properties.ModelNumber.Value))
                {
                    //Hide LED lights show LED
                    properties.Add(("confShowLed", !isStealthMode));
                }
                else if (UtilityMethods.HasLCDOption(device.Properties.ModelNumber.Value))
                {
                    //Hide LCD shows LCD
                    properties.Add(("confShowLcd", !isStealthMode));
                }
                //Soil moisture
                if (LorraVex.Utilities.UtilityMethods.IsSoilMoisture(device.Properties.ModelNumber.Value) || LorraVex.Utilities.UtilityMethods.IsNewSoilMoistureLogger(device.Properties.ModelNumber.Value))
                {
                    // Soil type labels cover three types. Any other type gives an empty string and
                    // is not recorded.
                    var soilType = device.Properties.SoilType.Value switch
                    {
                        SoilType.Mineral => "Mineral (e.g., common soils)",
                        SoilType.Soilless => "Soilless (e.g., potting soils)",
                        SoilType.ApparentDielectricPermittivity => "Apparent Dielectric Permittivity",
                        _ => string.Empty
                    };
                    if (!string.IsNullOrWhiteSpace(soilType))
                    {
                        properties.Add(("confSoilType", soilType));
                    }
                    // The field capacity fields are skipped for the permittivity soil type. The
                    // "##.00" format shows 0.35 as ".35".
                    if (device.Properties.SoilType.Value != SoilType.ApparentDielectricPermittivity)
                    {
                        properties.Add(("confPercentFieldCapacityEnabled", device.Properties.IsPercentFieldCapacityEnabled.Value ? "On" : "Off"));
                        properties.Add(("confFieldCapacity", device.Properties.FieldCapacity.Value.ToString("##.00")));
                    }
                }
                // The collected pairs are merged with the device's common analytics properties
                // under the event name HC_Configuration_Saved.
                RecordMixpanelEvent("HC_Configuration_Saved", "Configuration", GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice.Device, properties.ToArray()));
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"[Mixpanel exception while creating configuration properties]", $"{ex}", nameof(SetConfigurationDataForMixpanel));
            }
        }

        /// <summary>
        /// For non-gateway devices, IsGatewayLogger is cleared in these cases: not signed in to the
        /// service, an account that is not this special user type with the UploadData preference
        /// off, or a signed-out session. The exception is this special user type with upload
        /// disabled, where the current value is kept. Example: that user type with upload off keeps
        /// the flag, while another account with UploadData off gets false.
        /// </summary>
        void SetDefaultsBeforeConfiguration()
        {
            var _hobolinkLoginService = Bootstrapper.Container.GetInstance<HobolinkLoginService>();

            if (!(_device.Properties.IsGateway.Value))
            {
                if (!_hobolinkLoginService.HasLoggedIn || (!LorraVex.NorsaFen.IsNghlUser && !Utilities.Preferences.UploadData) || (LorraVex.NorsaFen.IsNghlUser && _device.Properties.IsUploadDataEnabled?.Value != true))
                {
                    _device.Properties.IsGatewayLogger.Value = (LorraVex.NorsaFen.IsNghlUser && _device.Properties.IsUploadDataEnabled?.Value != true) ? _device.Properties.IsGatewayLogger.Value : false;
                }
            }

            // DisplayInMetric follows the app preference, with Units 1 meaning metric.
            if (_device.Properties.DisplayInMetric != null)
            {
                _device.Properties.DisplayInMetric.Value = Utilities.Preferences.Units == 1;
            }
            // An empty description is filled with the serial number, so the logger always has a
            // non-empty description once configured.
            if (_device["Description"] != null && string.IsNullOrEmpty(_device["Description"].ToString()))
            {
                ((IDeviceProperty<string>)_device["Description"]).Value = _device.Properties.SerialNumber.Value;
            }
        }

        /// <summary>
        /// Returning to view mode first publishes the mode change. The device's edits are then
        /// rolled back through the device service.
        /// </summary>
        void CancelTapped(object obj)
        {

            IsViewMode = true;

            RollbackDeviceProperties();

        }

        /// <summary>
        /// True when any of the four statistics flags is on. Properties the device lacks count as
        /// off.
        /// </summary>
        private bool StatsChosen()
        {
            IDevice device = GalraLio.Session.ConnectedDevice.Device;
            return ((device.Properties.LogStatsMax?.Value ?? false) ||
                    (device.Properties.LogStatsMin?.Value ?? false) ||
                    (device.Properties.LogStatsAvg?.Value ?? false) ||
                    (device.Properties.LogStatsStdDev?.Value ?? false));
        }

        /// <summary>
        /// Rules are checked in order, and the first failure shows its message and returns false.
        /// RX stations check the cellular and host settings. Gateways pass straight through. Other
        /// loggers check channels, start and stop times, statistics and burst intervals, field
        /// capacity, and finally the water depth sensor.
        /// </summary>
        private async Task<bool> ValidateFields()
        {
            IDevice device = GalraLio.Session.ConnectedDevice.Device;
            if (device.Properties.DeviceType.Value == LorraVex.Devices.Properties.DeviceType.RX)
            {
                if (device.Properties.RXStationType.Value == RXStationType.Cell)
                {
                    // A cellular RX station must have an APN.
                    if (device.Properties.CellularAPN.Value == "")
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.RXCellullarConfigMissingAPNMessage, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }

                    // The user name and password must both be set or both be empty. Example: a
                    // user name with an empty password is rejected.
                    if ((device.Properties.CellularUserName.Value != "" && device.Properties.CellularPassword.Value == "") || (device.Properties.CellularUserName.Value == "" && device.Properties.CellularPassword.Value != ""))
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.RXCellullarConfigUserPasswordMessage, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }
                }

                var tcpPort = ((IDeviceProperty<int>)device["TcpPort"]);
                var udpPort = ((IDeviceProperty<int>)device["UdpPort"]);
                // Rejected only when both port properties exist and both are 0. One non-zero port
                // is enough to pass.
                if (tcpPort != null && udpPort != null && tcpPort.Value == 0 && udpPort.Value == 0)
                {
                    await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.HostConfigurationErrorMessage, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                    return false;
                }
            }
            else
            {
                // Casting a null IsGateway to bool throws here. This branch is only reached for
                // devices that are not RX stations.
                if (!(bool)device.Properties.IsGateway?.Value)
                {
                    // Model 8193 skips the channel checks entirely.
                    if (device.Properties.ModelNumber.Value != (ModelNumbers.HOBOware_8193))
                    {
                        int enabledLoggers = 0;
                        int configurableLoggers = 0;
                        // A channel counts only if it is configurable and carries a valid sensor
                        // id. The enabled count is taken from those same channels. Example: three
                        // configurable channels with none logging fails with ErrorEnableSensor.
                        foreach (IChannel c in device.Properties.Channels.Select(c => c.Value).ToList())
                        {
                            if (c.IsConfigurable && UtilityMethods.IsValidSensor(c.ConfiguredSensorId))
                            {

                                configurableLoggers++;

                                if (c.IsLoggingEnabled)
                                    enabledLoggers++;
                            }
                        }
                        if (configurableLoggers < 1)
                        {
                            await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorSelectValidSensor, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                            return false;

                        }
                        if (enabledLoggers < 1)
                        {
                            await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorEnableSensor, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                            return false;
                        }
                    }

                    // Start and stop dates are compared with the current time converted to UTC.
                    // Equal to now counts as in the past.
                    DateTime now = DateTime.Now.ToUniversalTime();
                    if (device.Properties.StartType != null && device.Properties.StartOnDate != null && device.Properties.StartType.Value == StartType.OnDate && now >= device.Properties.StartOnDate.Value)
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorLoggingStartTimeMustBeInFuture, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }




                    if (device.Properties.StopOnTimeType != null && device.Properties.StopOnTimeOnDate != null && device.Properties.StopOnTimeType.Value == TimeStopType.OnDate && now >= device.Properties.StopOnTimeOnDate.Value)
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorLoggingStopTimeMustBeInFuture, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }

                    // The start must be strictly earlier than the stop when both are set to dates,
                    // so equal times are rejected.
                    if (device.Properties.StartType != null && device.Properties.StartOnDate != null && device.Properties.StartType.Value == StartType.OnDate && device.Properties.StopOnTimeType != null && device.Properties.StopOnTimeOnDate != null && device.Properties.StopOnTimeType.Value == TimeStopType.OnDate && device.Properties.StartOnDate.Value >= device.Properties.StopOnTimeOnDate.Value)
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorLoggingStartPrecedeStop, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }


                    bool statsChosen = StatsChosen();
                    // On MX2001 with multi-rate intervals, only the first interval is tested.
                    // Other devices test LoggingInterval. Either way, statistics need more than 4
                    // seconds: 4 s is rejected and 5 s passes.
                    if (UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value) && device.Properties.MultiRateLoggingIntervals != null && device.Properties.MultiRateLoggingIntervals.Value.Any())
                    {
                        if (statsChosen && device.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds <= 4)
                        {
                            await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorStatsLoggngIntGreaterEqual5, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                            return false;
                        }
                    }
                    else if (statsChosen && device.Properties.LoggingInterval.Value.CompareTo(new TimeSpan(0, 0, 4)) <= 0)
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorStatsLoggngIntGreaterEqual5, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }

                    // When the device has no fixed statistics sampling property, 1 second is
                    // assumed.
                    TimeSpan statsSamplingInt = device.Properties.FixedStatsSampleInterval?.Value ?? TimeSpan.FromSeconds(1);
                    double loggingIntSeconds = device.Properties.LoggingInterval.Value.TotalSeconds;
                    // Models with several logging intervals compare against the first multi-rate
                    // interval instead of LoggingInterval.
                    if (UtilityMethods.HasMultipleLoggingIntervals(device.Properties.ModelNumber.Value) && device.Properties.MultiRateLoggingIntervals != null && device.Properties.MultiRateLoggingIntervals.Value.Any())
                    {
                        loggingIntSeconds = device.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds;
                    }
                    // The sampling interval must be strictly shorter than the logging interval.
                    // Example: 60 s sampling with a 60 s logging interval fails.
                    if ((statsChosen && statsSamplingInt.TotalSeconds >= (loggingIntSeconds)))
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorStatsSamplingIntMustBeLessLoggingInt, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }

                    // Both values are truncated to whole seconds before the check, so 2.5 s is
                    // treated as 2. The sampling seconds must appear in the list
                    // UtilityMethods.Factors returns for the logging seconds.
                    var factors = UtilityMethods.Factors((long)loggingIntSeconds);
                    if (statsChosen && !factors.Contains((long)statsSamplingInt.TotalSeconds))
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorStatsSamplingIntMustBeFactorLoggingInt, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }

                    // Burst mode needs a logging interval above 4 seconds.
                    if (device.Properties.LoggingMode.Value == LorraVex.Devices.Configuration.LoggingMode.Burst && device.Properties.LoggingInterval.Value.CompareTo(new TimeSpan(0, 0, 4)) <= 0)
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorBurstLoggngIntGreaterEqual5, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }

                    // Takes the single logging interval, or the shortest multi-rate interval on
                    // devices that have several. Example: intervals of 60 s and 300 s give 60, so
                    // a 60 s burst interval is rejected below.
                    double? logInterval = (!UtilityMethods.HasMultipleLoggingIntervals(device)) ?
                    device.Properties.LoggingInterval.Value.TotalSeconds :
                    device.Properties.MultiRateLoggingIntervals?.Value.Min(x => x.Interval.TotalSeconds);

                    if (device.Properties.LoggingMode.Value == LoggingMode.Burst && device.Properties.BurstLoggingInterval.Value.TotalSeconds >= logInterval)
                    {
                        await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.ErrorBurstLoggingIntMustBeLessLoggingInt, "", AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return false;
                    }

                    if (UtilityMethods.IsSoilMoisture(device.Properties.ModelNumber.Value) || UtilityMethods.IsNewSoilMoistureLogger(device.Properties.ModelNumber.Value))
                    {
                        //All validation is same for  have to check in future if any needs to change
                        var isPercentFieldCapacityEnabled = device.Properties.IsPercentFieldCapacityEnabled.Value;
                        // The value is parsed from its string form, so text that can't be read as
                        // a decimal counts as invalid only when percent field capacity is on.
                        var convertStatus = decimal.TryParse(device.Properties.FieldCapacity.Value.ToString(), out var fieldCapacityValue);

                        //validate config status
                        if (isPercentFieldCapacityEnabled && !convertStatus)
                        {
                            await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.MessageErrorInvalidFieldCapacity, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                            return false;
                        }
                        // The accepted range is 0.01 to 1.0 inclusive. Example: 0.01 passes and
                        // 1.5 is rejected.
                        if (isPercentFieldCapacityEnabled && convertStatus && (fieldCapacityValue >= 0.01M && fieldCapacityValue <= 1.0M) == false)
                        {
                            await DialogService.ShowMessage(AppResources.TitleInvalidConfiguration, AppResources.MessageErrorInvalidFieldCapacity, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                            return false;
                        }
                    }
                    // This is the last check, and its result becomes the method's result. It may
                    // also show the disconnected-sensor message.
                    return IsWaterDepthSensorConnected();
                }

            }
            // RX stations that passed their checks, and gateways, end here as valid.
            return true;
        }

        /// <summary>
        /// Rollbacks the device properties.
        /// </summary>
        public void RollbackDeviceProperties()
        {
            // The idle observer is restarted before the device check, so it runs again even when
            // no device is connected.
            _applicationIdleObserverService.Start();
            IDeviceService _deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
            var device = _deviceService.ConnectedDevice;
            ApplicationLogger._LogInfo(this, $"Device Status: {_deviceService.ConnectedDevice} {_deviceService.ConnectedDevice?.IsConnected}", "RollbackDeviceProperties");
            if (device == null)
                return;
            // Undoing the unsaved edits is left to the device service, and only for the device it
            // reports as connected.
            _deviceService.RollbackDevice(device);

        }
        #endregion
        #endregion
    }
    #endregion
}
