/*
 * Backs a configuration cell that lets a signed-in user turn data upload on or off for the
 * connected device and shows that device's data plan against its current settings. On construction
 * it fetches the plan in the background and sets the toggle from the device's upload flag and the
 * plan end date. A tap on the toggle fetches the plan again and then opens an activation popup,
 * shows an expiry or offline dialog, or turns upload on. Every change to the toggle is written
 * back to the device's IsUploadDataEnabled property. Configuration-change messages rebuild the
 * plan rows on the main thread and rerun Validate, which checks the logging interval and
 * measurement count against the plan's limits. All these paths share the cached plan in _dataPlan,
 * and the limit checks only run when it is set.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.UIService;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Platform.Network;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System.Collections.ObjectModel;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    /// <summary>
    /// Members used here but not declared in this class, such as UniqueStr, IsError, Error,
    /// NotifyUIForUpdate and CompareErrorStateAndPublishMessage, come from the
    /// RadioButtonsViewModel base chain.
    /// </summary>
    public class UploadDataConfigViewCellViewModel : RadioButtonsViewModel
    {
        /// <summary>
        /// Resolved from the container in the constructor and used to fetch the device's data plan
        /// for the current organization.
        /// </summary>
        private readonly IUserOrganizationsService _userOrganizationsService;

        /// <summary>
        /// Used only in HandleToggle, to read the user's permissions before deciding whether the
        /// popup offers a new plan purchase.
        /// </summary>
        private readonly IUserOrganizationUIService _userOrganizationUIService;


        /// <summary>
        /// Data plan of device
        /// </summary>
        private DataPlanDetailModel _dataPlan = null;

        /// <summary>
        /// Used to enable or disable upload data
        /// </summary>
        private bool _isToggleEnabled;

        /// <summary>
        /// Used to show data plan info
        /// </summary>
        private bool _isDataPlanInfoVisible;

        /// <summary>
        /// List of data plan information
        /// </summary>              
        private ObservableCollection<DataPlanInfoModel> _dataPlanInfoList = new ObservableCollection<DataPlanInfoModel>();

        /// <summary>
        /// Stops HandleToggle from running twice at once when the toggle is tapped again while an
        /// earlier tap is still awaiting.
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// The constructor returns before the plan is known. Until SetToggleState assigns it,
        /// IsToggleEnabled keeps its default of false.
        /// </summary>
        public UploadDataConfigViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            _userOrganizationsService = Bootstrapper.Container.GetInstance<IUserOrganizationsService>();
            _userOrganizationUIService = Bootstrapper.Container.GetInstance<IUserOrganizationUIService>();
            HandleToggleCommand = new AsyncCommand(HandleToggle);
            // The plan fetch is started without awaiting it, so the cell can be bound at once and
            // its properties fill in when the fetch completes.
            CommandUtility.SafeFireAndForget(SetToggleState());


        }
        /// <summary>
        /// PopulateDataPlanList rebuilds this collection in place with Clear and Add, so anything
        /// bound to the same instance sees the new rows without a property change.
        /// </summary>
        public ObservableCollection<DataPlanInfoModel> DataPlanInfoList
        {
            get => _dataPlanInfoList;
            set => SetProperty(ref _dataPlanInfoList, value);
        }
        /// <summary>
        /// Used to enable or disable view
        /// </summary>
        public bool IsToggleEnabled
        {
            get
            {
                return _isToggleEnabled;
            }
            // SetUploadDataValue runs on every assignment, even when the value is unchanged. The
            // device property therefore always mirrors the last value assigned here.
            set
            {
                SetProperty(ref _isToggleEnabled, value);
                SetUploadDataValue();
            }
        }

        /// <summary>
        /// Used to show data plan info
        /// </summary>
        public bool IsDataPlanInfoVisible
        {
            get
            {
                return _isDataPlanInfoVisible;
            }
            set
            {
                SetProperty(ref _isDataPlanInfoVisible, value);
            }
        }

        /// <summary>
        /// Exposed so the view can reflect a pending toggle operation; HandleToggle sets it on
        /// entry and clears it in its finally block.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }


        /// <summary>
        /// Assigned once in the constructor as an AsyncCommand that runs HandleToggle.
        /// </summary>
        public ICommand HandleToggleCommand { get; set; }
        /// <summary>
        /// Messages for another device are ignored: UniqueStr must equal the connected device's
        /// model number and serial joined by a dash, for example model A with serial 42 gives
        /// "A-42". Only matching messages reach base.UpdateValues and the data plan branches below.
        /// </summary>
        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
                return;

            base.UpdateValues(message);

            // A gateway-logger change carries its own activation flag and a JSON plan in the
            // payload. When IsDeviceActivation is present, DataPlan is cast to string and
            // deserialized, so both entries must be there. This branch returns early and does not
            // call Validate.
            if (message != null && message.KeyChanged == "IsGatewayLogger")
            {
                var configuration = message.UpdatedConfiguration as Dictionary<string, object>;
                if (configuration != null && configuration.ContainsKey("IsDeviceActivation"))
                {
                    IsToggleEnabled = (bool)configuration["IsDeviceActivation"];
                    _dataPlan = Newtonsoft.Json.JsonConvert.DeserializeObject<DataPlanDetailModel>((string)configuration["DataPlan"]);
                    // The rows are rebuilt on the main thread, while IsToggleEnabled above has
                    // already been set on the thread that delivered the message.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        PopulateDataPlanList(_dataPlan);
                    });
                    return;
                }
            }
            // In case of HOBO U Support, MaxNumberOfSensors will be caluclated based on Logging Modes.
            // This needs to be re-calculated after logging mode change.
            if (message != null && message.KeyChanged == "LoggingMode" &&
                GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.Simple &&
                NorsaFen.IsNghlUser &&
                _dataPlan != null)
            {
                // Only a switch to Simple mode causes a rebuild here. A change to another mode
                // falls through to the next check, whose key list does not contain LoggingMode, so
                // nothing is rebuilt.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    PopulateDataPlanList(_dataPlan);
                    Validate();
                });
                return;
            }

            // In case of channels is modified, LoggingIntervals is modified, LoggingInterval is modified
            // For all these scenario , max number of sensors and fastest logging rate needs to be validated
            if (message != null && NorsaFen.IsNghlUser && _dataPlan != null &&
                UtilityMethods.IsEqualsToAny<string>(message.KeyChanged, ".Sensor.Enabled",
                                                                        "LoggingIntervals",
                                                                        "LoggingInterval",
                                                                        "PercentFieldCapacityEnabled"))
            {
                // The key must exactly equal one of the listed strings. Any other key, a null
                // message, a user for whom IsNghlUser is false, or a message that arrives before
                // the plan is fetched leaves the rows and the error state as they were.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    PopulateDataPlanList(_dataPlan);
                    Validate();
                });
            }
        }

        /// <summary>
        /// Clears the error state on every call and only sets it again for a user with IsNghlUser
        /// true, the toggle on and a plan loaded. The interval check comes first, so when both
        /// limits are exceeded only the interval message is shown. The UI notification and the
        /// error-state comparison run on every call, even when the checks are skipped. It returns
        /// true when no error is set.
        /// </summary>
        public override bool Validate()
        {
            IsError = false;
            Error = "";
            if (NorsaFen.IsNghlUser &&
                IsToggleEnabled &&
                _dataPlan != null)
            {
                // For example, a plan whose fastest interval is 15 minutes with a device logging
                // every 10 minutes gives the interval error, even if the channel count is also
                // over the limit.
                if (IsLoggingIntervalBeyondRange())
                {
                    IsError = true;
                    Error = AppResources.MessageLoggingIntervalLimitExceed;
                }
                else if (NumberofChannelsLogging() > _dataPlan.MaxNumberOfSensors)
                {
                    IsError = true;
                    Error = AppResources.MessageMaxChannelAllowedLimitExceed;
                }
            }
            NotifyUIForUpdate();
            CompareErrorStateAndPublishMessage();
            return !IsError;
        }

        /// <summary>
        /// Set toggle value based on data plan status and device connected with data plan type or not
        /// </summary>
        /// <returns></returns>
        private async Task SetToggleState()
        {
            // For users for whom IsNghlUser is false, the toggle is simply set off and no
            // visibility message is published. Otherwise the current user must have an
            // organization whose Name equals NghlCurrentOrg, because First throws when none
            // matches.
            if (NorsaFen.IsNghlUser)
            {
                var deviceDataPlan = await _userOrganizationsService.GetDeviceDataPlan(GalraLio.Session.ConnectedDevice.SerialNumber,
                                                                     GalraLio.Session.CurrentNghlUser.
                                                                     Organizations.
                                                                     First(x => x.Name
                                                                     == SecureStorageUtility.NghlCurrentOrg).ID);
                _dataPlan = deviceDataPlan;
                if (_dataPlan != null)
                {
                    // Upload shows as on only when the device flag is true, with a missing flag
                    // counting as false, and the plan end time is later than now. Because the
                    // IsToggleEnabled setter writes back to the device, an expired plan also
                    // clears the device's upload flag.
                    var toggleState = (GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled?.Value ?? false)
                                && _dataPlan.PlanEndDate.UnixTimeStampToDateTimeOffset() > DateTimeOffset.UtcNow;
                    IsToggleEnabled = toggleState;

                    PopulateDataPlanList(_dataPlan);
                }
                else
                {
                    IsToggleEnabled = false;
                }
                // The final toggle state is published for both the plan and no-plan cases, after
                // the rows have been built.
                GalraLio.AppMessenger.Publish(new UpdateUploadDataVisiblityStatus(IsToggleEnabled));
            }
            else
            {
                IsToggleEnabled = false;
            }
        }

        /// <summary>
        /// Activate data plan
        /// </summary>
        private async Task HandleToggle()
        {
            // A tap during a running operation is dropped rather than queued.
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
            // The plan is fetched again on each tap instead of reusing _dataPlan, so a plan
            // activated after the cell loaded is picked up.
            var deviceDataPlan = await _userOrganizationsService.GetDeviceDataPlan(GalraLio.Session.ConnectedDevice.SerialNumber,
                                                                     GalraLio.Session.CurrentNghlUser.
                                                                         Organizations.
                                                                         First(x => x.Name
                                                                         == SecureStorageUtility.NghlCurrentOrg).ID);
            _dataPlan = deviceDataPlan;
            // With no plan the toggle is turned off first. Connectivity needs at least one
            // connection profile and then a successful reachability probe with a 5000 timeout; if
            // there are no profiles, the probe is skipped.
            if (_dataPlan == null)
            {
                IsToggleEnabled = false;
                INetworkService networkService = NorsaFen.Current.GetInstance<INetworkService>();
                var isConnected = networkService.ConnectionProfiles.Any();
                if (isConnected)
                {
                    isConnected = await networkService.IsReachable("https://www.google.com", 5000);
                }

                if (isConnected)
                {
                    bool shouldShowNewPlanPurchaseView = false;
                    // The purchase option is shown only when the organization allows purchases and
                    // the permission list contains the exact purchase permission string. If the
                    // permission list is empty, the option stays off.
                    if (NorsaFen.AllowPurchaseFromHcForCurrentOrg)
                    {
                        ApplicationLogger._LogInfo(this, "Called GetUserPermissions from Toggle", "HandleToggle");
                        var permissions = await _userOrganizationUIService.GetUserPermissions();
                        if (permissions.Length > 0)
                        {
                            var active = Array.Exists(permissions, x => x == "hl-dataplans.subscriptions.PURCHASE_MX");
                            shouldShowNewPlanPurchaseView = NorsaFen.AllowPurchaseFromHcForCurrentOrg && active;
                        }
                    }
                    // The popup receives the connected device, a fixed false and the purchase
                    // decision made above.
                    var navInfo = new Tuple<IDevice, bool, bool>(GalraLio.Session.ConnectedDevice.Device, false, shouldShowNewPlanPurchaseView);

                    // WinUI and MacCatalyst use a separate popup route. Other platforms first
                    // publish DataPlanPopupOpenedMessage with a null payload and then open their
                    // popup.
                    if (DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                    {
                        await NavigationService.NavigateToAsync("ActivateDataPlanPopupWinUI", DisplayType.Popup, navInfo);
                    }
                    else
                    {
                        GalraLio.AppMessenger.Publish<DataPlanPopupOpenedMessage>(null);
                        await NavigationService.NavigateToAsync("ActivateDataPlanPopup", DisplayType.Popup, navInfo);
                    }
                }
                else
                {
                    // Shown instead of the popup when either connectivity check fails.
                    await DialogService.ShowMessage(AppResources.InternetNotConnectedTitle, AppResources.InternetNeededToActivateDataPlan, string.Empty, AppResources.ButtonNameOk, null, TextAlignment.Center, false);
                }
            }
            else if (_dataPlan.PlanEndDate.UnixTimeStampToDateTimeOffset() < DateTimeOffset.UtcNow)
            {
                // An expired plan turns the toggle off. The message fills the DataPlanRenewMessage
                // format with the end date as "MMM dd, yyyy", a login link built from
                // NGHL_LOGIN_API with "/hc" removed, and a renewal link that ends with the device
                // serial, in that order.
                IsToggleEnabled = false;
                var cloudLink = $"<a href=\"{HOBOlinkConstants.NGHL_LOGIN_API.Replace("/hc", "")}\">cloud.example</a>";
                var dataPlanLink = $"<a href=\"{HOBOlinkConstants.NGHL_DATAPLAN_RENEW_SERVER_PATH + GalraLio.Session.ConnectedDevice.SerialNumber}\">here</a>";
                string message = string.Format(AppResources.DataPlanRenewMessage, _dataPlan.PlanEndDate.UnixTimeStampToDateTimeOffset().DateTime.ToString("MMM dd, yyyy"), cloudLink, dataPlanLink);
                // The resource text holds literal backslash-n sequences, which are turned into
                // real line breaks before the dialog is shown.
                message = message.Replace("\\n", Environment.NewLine);
                await DialogService.ShowMessage(AppResources.DataPlanExpired, message, string.Empty, AppResources.ButtonNameOk, null, TextAlignment.Start, true);
            }
            else
            {
                // A current plan turns upload on and reveals the plan rows.
                IsToggleEnabled = true;
                IsDataPlanInfoVisible = true;
            }
            SetUploadDataValue();
            }
            finally
            {
                // IsBusy is reset even if an awaited call throws, so later taps are still handled.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Devices without an IsUploadDataEnabled property are left untouched; otherwise the
        /// property takes the current toggle value.
        /// </summary>
        private void SetUploadDataValue()
        {
            var isUploadDataEnabledProperty = GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled;
            if (isUploadDataEnabledProperty == null)
                return;

            isUploadDataEnabledProperty.Value = IsToggleEnabled;
        }

        /// <summary>
        /// The argument is only checked for null; the row values are read from the _dataPlan field,
        /// which every caller passes as the argument. Any exception is logged, and the list is then
        /// left with whatever rows were added before the failure.
        /// </summary>
        private void PopulateDataPlanList(DataPlanDetailModel dataPlan)
        {
            if (dataPlan != null)
            {
                try
                {
                    // The measurement count is computed once and used for both the displayed value
                    // and the limit flag of the second row.
                    var numberGraphOptions = NumberofChannelsLogging();
                    DataPlanInfoList.Clear();
                    DataPlanInfoList.Add(new DataPlanInfoModel()
                    {
                        Key = AppResources.PlanNameLabel,
                        Value = _dataPlan.ProductCode
                    });
                    // Shows used against allowed, for example "5 / 4", and flags the row because 5
                    // is greater than 4.
                    DataPlanInfoList.Add(new DataPlanInfoModel()
                    {
                        Key = AppResources.MaxMeasurmentsLabel,
                        Value = $"{numberGraphOptions} / {_dataPlan.MaxNumberOfSensors}",
                        IsPlanLimitExceeded = numberGraphOptions > _dataPlan.MaxNumberOfSensors,
                    });
                    // Pairs the device's current fastest interval with the plan's limit. The
                    // plural unit is used only when the limit is over 1, so 1 gives "1 Min" and 15
                    // gives "15 Mins".
                    DataPlanInfoList.Add(new DataPlanInfoModel()
                    {
                        Key = AppResources.FastestLoggingRateLabel,
                        Value = string.Format(AppResources.FastestLoggingRateValueLabel,
                                               GetCurrentLoggingInterval(),
                                               (_dataPlan.FastestLoggingIntervalInMinutes) > 1 ?
                                                    $"{_dataPlan.FastestLoggingIntervalInMinutes} {AppResources.Mins}" : $"{_dataPlan.FastestLoggingIntervalInMinutes} {AppResources.Min}"),
                        IsPlanLimitExceeded = IsLoggingIntervalBeyondRange(),
                    });
                    DataPlanInfoList.Add(new DataPlanInfoModel()
                    {
                        Key = AppResources.StartDateLabel,
                        Value = _dataPlan.PlanStartDate.UnixTimeStampToDateTimeOffset().DateTime.ToShortDateString()
                    });
                    DataPlanInfoList.Add(new DataPlanInfoModel()
                    {
                        Key = AppResources.EndDateLabel,
                        Value = _dataPlan.PlanEndDate.UnixTimeStampToDateTimeOffset().DateTime.ToShortDateString()
                    });
                    // A warning row is appended only when the helper returns a model with
                    // non-empty Value, so the list holds five or six rows.
                    var warningModel = AppUtilities.PrepareDataPlanWarningMessage(_dataPlan.PlanEndDate.UnixTimeStampToDateTimeOffset().DateTime);
                    if (!string.IsNullOrEmpty(warningModel?.Value))
                    {
                        DataPlanInfoList.Add(warningModel);
                    }
                    // Publish the list to eveyone...
                    GalraLio.AppMessenger.Publish(new UpdateDataPlanChipMessage(DataPlanInfoList.ToList()));
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, $"Error while creating DataPlanInfoList {ex.Message}", ex.StackTrace, nameof(PopulateDataPlanList));
                }
            }
        }

        /// <summary>
        /// Converts the plan's fastest interval from minutes to seconds and reports whether any
        /// interval in use is faster. For example, 15 minutes gives 900 seconds, so a 600-second
        /// interval is beyond the range. It reads _dataPlan directly, so callers check it for null
        /// first.
        /// </summary>
        private bool IsLoggingIntervalBeyondRange()
        {

            var allowedValueInSeconds = _dataPlan.FastestLoggingIntervalInMinutes * 60;
            var device = GalraLio.Session.ConnectedDevice.Device;
            //MX models doesn't have this BEHAVIOR_MULTI_RATE_ACTIVE bit so no need to check for it in IsMultipleLoggingIntervalsAvailable
            if (device.HasMultipleLoggingIntervals())
            {
                // MX2001 model doesnt have MBUS intervals it has normal logging intervals.
                if (device.Properties.ModelNumber.Value.IsMX2001())
                    return device.Properties.MultiRateLoggingIntervals.Value.Any(x => x.Interval.TotalSeconds < allowedValueInSeconds);

                // For other multi-rate devices each interval is cast to
                // MBUSMultiRateLoggingInterval, and only intervals of Logging type are compared.
                return device.Properties.MultiRateLoggingIntervals.Value.Any(x => ((MBUSMultiRateLoggingInterval)x).IntervalType == MBUSMultiRateLoggingType.Logging &&
                                                                                                                                         x.Interval.TotalSeconds < allowedValueInSeconds);
            }
            else
            {
                // Devices with a single interval compare just LoggingInterval.
                return device.Properties.LoggingInterval.Value.TotalSeconds < allowedValueInSeconds;
            }
        }

        /// <summary>
        /// Despite the variable name, the value held is in minutes, taken from TotalMinutes. With
        /// several intervals it is the smallest one, using the same model split as
        /// IsLoggingIntervalBeyondRange.
        /// </summary>
        private string GetCurrentLoggingInterval()
        {

            var device = GalraLio.Session.ConnectedDevice.Device;
            double allowedValueInSeconds = 0;
            //MX models doesn't have this BEHAVIOR_MULTI_RATE_ACTIVE bit so no need to check for it in IsMultipleLoggingIntervalsAvailable

            if (device.HasMultipleLoggingIntervals())
            {
                // MX2001 model doesnt have MBUS intervals it has normal logging intervals.
                if (device.Properties.ModelNumber.Value.IsMX2001())
                    allowedValueInSeconds = device.Properties.MultiRateLoggingIntervals.Value.Min(x => x.Interval.TotalMinutes);
                else
                    allowedValueInSeconds = device.Properties.MultiRateLoggingIntervals.Value.
                            Where(x => ((MBUSMultiRateLoggingInterval)x).IntervalType == MBUSMultiRateLoggingType.Logging).
                            Min(x => x.Interval.TotalMinutes);
            }
            else
            {
                allowedValueInSeconds = device.Properties.LoggingInterval.Value.TotalMinutes;
            }

            // The "0.##" format keeps up to two decimals, so 30 seconds shows as "0.5 Min", 90
            // seconds as "1.5 Mins" and exactly one minute as "1 Min".
            return allowedValueInSeconds > 1 ? allowedValueInSeconds.ToString("0.##") + " " + AppResources.Mins
                                             : allowedValueInSeconds.ToString("0.##") + " " + AppResources.Min;
        }

        /// <summary>
        /// Counts measurements as the plan counts them. Base channels are non-null, non-derived,
        /// logging-enabled channels whose sensor type is known. Each enabled statistic adds one
        /// more measurement per base channel, and derived channels are added last.
        /// </summary>
        private int NumberofChannelsLogging()
        {
            var channelsExtraDisplayed = 0;
            var properties = GalraLio.Session.ConnectedDevice.Device.Properties;
            var channelCount = properties.Channels.
                          Count(x => x != null
                                     && !x.Value.IsDerived
                                     && x.Value.IsLoggingEnabled
                                     && x.Value.SensorSpec.SensorType != SensorType.Unknown);

            // Each of min, max, average and standard deviation adds one to the multiplier, but
            // only while stats logging is on.
            if (properties.IsStatsLoggingEnabled.Value)
            {
                if (properties.LogStatsMin.Value)
                    channelsExtraDisplayed++;
                if (properties.LogStatsMax.Value)
                    channelsExtraDisplayed++;
                if (properties.LogStatsAvg.Value)
                    channelsExtraDisplayed++;
                if (properties.LogStatsStdDev.Value)
                    channelsExtraDisplayed++;
            }

            // For the listed model numbers, logging channels with the given configured sensor id
            // are taken out of the count before it is multiplied. For example, 3 base channels
            // with min and max on give 3 + 3×2 = 9; if one of those channels matches the sensor
            // id, the result is 3 + 2×2 = 7.
            if (channelsExtraDisplayed > 0)
            {
                var numberOfActiveDerivedChannels = channelCount;
                if (properties.ModelNumber.Value.IsEqualsToAny<short>(8970, 8972))
                {
                    // The MX CO2 & CO2/RH/Temp models always show 6 band derived overall-CO2 stats.  
                    // NOTE: The calculations for logging show this same behavior, so we are keeping it 
                    // consistent.  The 6 band sensor should not be shown in the HC either.
                    var SENSOR_ID_6BAND = 267;
                    var numberOf6bandLogging = properties.Channels.Count(x => x.Value.ConfiguredSensorId == SENSOR_ID_6BAND && x.Value.IsLoggingEnabled);
                    numberOfActiveDerivedChannels -= numberOf6bandLogging;
                }
                else if (properties.ModelNumber.Value.IsEqualsToAny<short>(8971, 8973))
                {
                    // The MX CO2/PPFD & CO2/PPFD/RH/Temp models always show 1 PARdif derived stat.  The 
                    // NOTE: calculations for logging show this same behavior, so we are keeping it 
                    // consistent.  The PARdif channel should not be shown in the HC either.
                    var SENSOR_ID_PARDIF = 271;
                    var numberOfPARDIFLogging = properties.Channels.Count(x => x.Value.ConfiguredSensorId == SENSOR_ID_PARDIF && x.Value.IsLoggingEnabled);
                    numberOfActiveDerivedChannels -= numberOfPARDIFLogging;
                }
                else if (properties.ModelNumber.Value == 2502)
                {
                    // The MX Dissolved Oxygen models always show 'Temperature Compensated DO' stats.  
                    // NOTE: The calculations for logging show this same behavior, so we are keeping it 
                    // consistent.  The 'Temperature Compensated DO' sensor should not be shown in the HC either.
                    var SENSOR_ID_TCDO = 274;
                    var numberOfTCDOLogging = properties.Channels.Count(x => x.Value.ConfiguredSensorId == SENSOR_ID_TCDO && x.Value.IsLoggingEnabled);
                    numberOfActiveDerivedChannels -= numberOfTCDOLogging;
                }

                channelCount += (numberOfActiveDerivedChannels * channelsExtraDisplayed);
            }
            // Add for derived.
            if (properties.Channels.Exists(c => c.Value.IsDerived))
            {
                var derivedChannels = properties.Channels.Where(x => x.Value.IsDerived).Select(x => x.Value);
                foreach (var ch in derivedChannels)
                {
                    if (ch.SensorSpec.SensorType == SensorType.DewPoint || UtilityMethods.IsLoggerHasDynamicOrdinals(properties.ModelNumber.Value))
                    {
                        // Dew point and loggers with dynamic ordinals count only when logging is enabled.
                        if (ch.IsLoggingEnabled)
                        {
                            channelCount += 1;
                        }
                    }
                    else
                    {
                        channelCount += 1;
                    }
                }
            }
            // The result feeds the second row of the list and the channel limit check in Validate.
            return channelCount;
        }
    }
}
