/*
 * Base view model for one configuration cell. It takes a config dictionary and a list of device
 * properties, works out a display name and a display value, and keeps the error, warning and
 * editability flags the UI binds to. SetDefaultValues chooses where the value comes from: a named
 * formatting method if the config has FormatValueMethod, otherwise the first device property,
 * otherwise a Default resource key. The Format*Value methods build that text from the connected
 * device's calibration, EEPROM or water settings. The constructor subscribes to value-update and
 * view-mode messages, and Takedown removes those subscriptions; subclasses supply saving, updating
 * and validation.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using LightInject;
using Microsoft.Maui.Devices;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using LorraVex;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Common;
using LorraVex.Constants;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Platform;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels
{
    public abstract class ConfigViewCellViewModel : ObservableObject
    {
        /// <summary>
        /// Holds the connected device's model number and serial number joined by a hyphen, so model
        /// X and serial 123 give "X-123". It stays empty when config is null or no device is
        /// connected.
        /// </summary>
        public readonly string UniqueStr = "";
        /// <summary>
        /// Holds IsError as it was at the last CompareErrorStateAndPublishMessage call, so that
        /// method only acts when the flag has changed.
        /// </summary>
        protected bool previousErrorState;

        private string error = "";
        private bool isError;

        private string warning = "";
        private bool isWarning;

        /// <summary>
        /// Static, so one value is shared by every cell. While it is true, the IsWarning setter
        /// ignores writes, and the water level and water density formatters make the cell always
        /// editable.
        /// </summary>
        public static bool IsHoboFileViewMode
        {
            get;
            set;
        }
        /// <summary>
        /// Raised by NotifyUIForUpdate with null event args.
        /// </summary>
        public event EventHandler? HandleUpdateUI;

        protected ConfigViewCellViewModel(Dictionary<string, object> config,
            List<IDeviceProperty> deviceProperties)
        {
            // Resolved from the container during construction, so the container must be set up
            // before any cell is created.
            DeviceService = Bootstrapper.Container.GetInstance<IDeviceService>();

            DeviceProperties = deviceProperties;
            if (config != null)
            {
                if (GalraLio.Session.ConnectedDevice != null)
                {
                    UniqueStr = $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}";
                }
            }
            Config = config;

            // These subscriptions tie the instance to the messenger until Takedown runs.
            // UpdateValues is abstract, so the subclass override receives the update message.
            GalraLio.AppMessenger.Subscribe<DeviceConfigurationValuesUpdatedMessage>(UpdateValues);
            GalraLio.AppMessenger.Subscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);

            // Runs with the field defaults (view mode on, not always-editable), so
            // IsPropertyEditable starts out false.
            SetIsPropertyEditable();
        }

        public IDeviceService DeviceService { get; private set; }
        /// <summary>
        /// Resolved from the container on every access instead of being cached.
        /// </summary>
        public static IDialogService DialogService { get { return Bootstrapper.Container.GetInstance<IDialogService>(); } }
        public static INavigationService NavigationService { get { return Bootstrapper.Container.GetInstance<INavigationService>(); } }
        public List<IDeviceProperty>? DeviceProperties { get; private set; }
        public Dictionary<string, object> Config { get; private set; } = null!;

        public string ParentSectionName { get; set; } = null!;
        public IDeviceConfigurationSection? ParentSection {get; set;}

        public string Error
        {
            get => error;
            set => SetProperty(ref error, value);
        }

        public bool IsError
        {
            get => isError;
            set => SetProperty(ref isError, value);
        }

        public string Warning
        {
            get => warning;
            set => SetProperty(ref warning, value);
        }

        public bool IsWarning
        {
            get
            {
                return isWarning;
            }
            set
            {
                // When Hobo file is open, some of the properties reset IsWarning from Device Object.
                // Fix For : Intermittently background color of configuration item changes when opening hobo file.
                if (IsHoboFileViewMode)
                    return;

                SetProperty(ref isWarning, value);
            }
        }

        bool isViewMode = true;
        public bool IsViewMode
        {
            get
            {
                return isViewMode;
            }
            set
            {
                // Changing the mode recomputes IsPropertyEditable and raises change notices for
                // IsExpanderEnabled and IsSwitchEnabled, so bindings to those names are read
                // again.
                SetProperty(ref isViewMode, value);
                SetIsPropertyEditable();
                OnPropertyChanged("IsExpanderEnabled");
                OnPropertyChanged("IsSwitchEnabled");
            }
        }

        bool _isControlEnableForEditing = true;
        public bool IsControlEnableForEditing
        {
            get
            {
                return _isControlEnableForEditing;
            }
            set
            {
                // Also notifies IsExpanderEnabled, because that binding depends on this flag as
                // well.
                SetProperty(ref _isControlEnableForEditing, value);
                OnPropertyChanged("IsExpanderEnabled");
            }
        }

        bool _isAlwaysEditable = false;
        /// <summary>
        /// The cell is editable when the sticky always-editable flag is set, or when view mode is
        /// off and the cell is enabled. Passing a value replaces the sticky flag; passing nothing
        /// keeps it, so later IsViewMode or IsEnabled changes cannot undo an earlier true. Example:
        /// flag false, view mode off and enabled gives true; switching back to view mode gives
        /// false.
        /// </summary>
        private void SetIsPropertyEditable(bool? isAlwaysEditable = null)
        {
            if (isAlwaysEditable != null)
            {
                _isAlwaysEditable = isAlwaysEditable.Value;
            }

            IsPropertyEditable = _isAlwaysEditable || (IsViewMode == false && IsEnabled);
        }

        bool isPropertyEditable = true;
        public bool IsPropertyEditable
        {
            get
            {
                return isPropertyEditable;
            }
            set
            {
                // Notifies IsSwitchEnabled so a switch bound to it refreshes whenever editability
                // is recomputed.
                SetProperty(ref isPropertyEditable, value);
                OnPropertyChanged("IsSwitchEnabled");
            }
        }

        string configurationName;
        public string ConfigurationName
        {
            get => configurationName;
            set
            {
                SetProperty(ref configurationName, value);
            }
        }

        string configurationNameKey;
        public string ConfigurationNameKey
        {
            get => configurationNameKey;
            set
            {
                SetProperty(ref configurationNameKey, value);
            }
        }

        string configurationValue;
        public string ConfigurationValue
        {
            get => configurationValue;
            set
            {
                SetProperty(ref configurationValue, value);
            }
        }

        bool isEnabled = true;
        public bool IsEnabled 
        { 
            get
            {
                return isEnabled;
            }
            set
            {
                SetProperty(ref isEnabled, value);
                // Enabling or disabling the cell recomputes editability.
                SetIsPropertyEditable();
            }
        }

        /// <summary>
        /// Subclasses define how an edited value is written back, how a
        /// DeviceConfigurationValuesUpdatedMessage refreshes the cell, and what counts as valid.
        /// </summary>
        public abstract void SaveProperty();
        public abstract void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null);
        public abstract bool Validate();

        /// <summary>
        /// Config must contain DisplayName; a missing key, or any other failure, is caught and
        /// logged, and properties set before the failure keep their values. Only the first matching
        /// value source is used.
        /// </summary>
        public virtual void SetDefaultValues()
        {
            try
            {
                var configNameKey = (string)Config["DisplayName"];
                ConfigurationNameKey = configNameKey;
                // DisplayName is a resource key: the key is kept as is, and the name shown is its
                // localized text.
                ConfigurationName = ResourceLoader.GetResource(configNameKey);

                if (Config.ContainsKey("FormatValueMethod"))
                {
                    // The method is looked up by name on this base class, so it must be public and
                    // take no parameters, like FormatPARCalibrationValue.
                    FormatWithMethod(Config["FormatValueMethod"].ToString());
                }                
                else if (DeviceProperties != null && DeviceProperties.Any())
                {
                    // Reads the live value from the connected device, using the first property's
                    // name as an indexer key.
                    ConfigurationValue = GalraLio.Session.ConnectedDevice.Device[DeviceProperties.First().PropertyName].ToString();
                }
                else if (Config.ContainsKey("Default"))
                {
                    // Default holds a resource key, and the cell shows that key's localized text.
                    var defValResourceKey = ResourceLoader.GetResource((string)Config["Default"]);
                    var defVal = defValResourceKey;
                    ConfigurationValue = defVal;
                }                
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "Caught Exception in SetDefaultValues " + e.ToString());                
            }
        }

        /// <summary>
        /// Handler for the view-mode message; it goes through the IsViewMode setter, so editability
        /// and the dependent notices update too.
        /// </summary>
        protected virtual void ViewModeChanged(ConfigurationViewModeChangedMessage obj)
        {
            IsViewMode = obj.IsViewMode;
        }

        /// <summary>
        /// Removes both messenger subscriptions made by the constructor, so a discarded cell stops
        /// receiving messages.
        /// </summary>
        public virtual void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<DeviceConfigurationValuesUpdatedMessage>(UpdateValues);
            GalraLio.AppMessenger.Unsubscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }

        protected void NotifyUIForUpdate()
        {
            HandleUpdateUI?.Invoke(this, null!);
        }

        /// <summary>
        /// Passes error changes up to the parent section, but only when IsError differs from its
        /// last seen value. A new error marks the section at once. A cleared error recomputes the
        /// section from all its cells via UIFactory, so one remaining error keeps the section
        /// flagged. Without a ParentSection, only the stored state changes.
        /// </summary>
        protected void CompareErrorStateAndPublishMessage()
        {
            if (previousErrorState != IsError)
            {
                if(ParentSection != null)
                {
                    if (IsError == true)
                    {
                        this.ParentSection.IsError = true;
                    }
                    else
                    {
                        this.ParentSection.IsError = UIFactory.GetSectionViewModels(this.ParentSectionName).Any(x => x.IsError);
                    }
                }
            }
            //Set previous state to current state
            previousErrorState = IsError;
        }

        /// <summary>
        /// Finds a public parameterless method by name on customizationType (this base class by
        /// default) and invokes it on this instance. An unknown name throws, which SetDefaultValues
        /// catches and logs.
        /// </summary>
        private void FormatWithMethod(string methodName, Type customizationType = null)
        {
            if (customizationType == null)
            {
                customizationType = typeof(ConfigViewCellViewModel);
            }

            MethodInfo? method = customizationType.GetRuntimeMethod(methodName, new Type[] { });

            if (method == null)
                throw new Exception("No method named => " + methodName + " found on type " + customizationType.ToString());

            var params_ = new object[] { };

            //Based on Config value , get the method and call to set text
            method.Invoke(this, params_);
        }
        /// <summary>
        /// Builds a rich-text block showing the user calibration, followed by the Velravik constant
        /// when one is present. Line-break and bold tags are left out on WinUI and MacCatalyst,
        /// where plain newlines are used instead.
        /// </summary>
        public void FormatPARCalibrationValue()
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            StringBuilder sb = new StringBuilder();
            // new line for Labels for PAR/SR Sensors viewCell
            var newLineBreak = (DeviceInfo.Current.Platform == DevicePlatform.WinUI ||
                DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst) ? string.Empty : "<br>";

            // Bold tags are dropped only on MacCatalyst, so WinUI keeps <b> but loses <br>.
            var newParaBreak = (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst) ? string.Empty : "<b>";
            var newParaBreakClose = (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst) ? string.Empty : "</b>";

            string propName;
            // Picks the user calibration property for each model; any other model gets an empty
            // property name.
            switch (device.Properties.ModelNumber.Value)
            {
                case ModelNumbers.PARDefender:
                case ModelNumbers.PhotoLinkPAR:
                    propName = "UserPARCalibrationFactor";
                    break;
                case ModelNumbers.SRDefender:
                case ModelNumbers.PhotoLinkSolar:
                    propName = "UserSRCalibrationFactor";
                    break;
                case ModelNumbers.UwPARTempU26_P501:
                    propName = "UserPARCalibrationFactor";
                    break;
                default:
                    propName = "";
                    break;
            }

            // If the property is found but is not a PARCalibration property, no user section is
            // written at all, unlike the not-found branch, which writes placeholder lines.
            if (device.Properties.TryGetValue(propName, out IDeviceProperty? prop))
            {
                if (prop != null && prop is IDeviceProperty<PARCalibration>)
                {
                    var val = ((IDeviceProperty<PARCalibration>)prop).Value;
                    // CalibrationDate is in seconds since the Unix epoch. Here it is shown in the
                    // device's start time zone, while the Velravik date below is formatted
                    // straight from the UTC value with no zone.
                    var date = DateTimeOffset.FromUnixTimeSeconds(val.CalibrationDate);
                    sb.AppendLine($"{newParaBreak}{AppResources.UserCalibrationFactor}{newParaBreakClose}{newLineBreak}");
                    // On MacCatalyst, an extra empty line stands in for the missing line-break
                    // tag.
                    if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                        sb.AppendLine("");
                    sb.AppendLine($"{AppResources.CalibrationFactor} : {val.CalibrationValue.ToString("0.00")}{newLineBreak}");
                    sb.AppendLine($"{AppResources.CalibrationDate} : {GetLocalDate(date.DateTime, device.Properties.StartTimezoneId.Value)}{newLineBreak}");
                    sb.AppendLine($"{newLineBreak}");
                }
            }
            else
            {
                //User Calibration value is not present                
                sb.AppendLine($"{newParaBreak}{AppResources.UserCalibrationFactor}{newParaBreakClose}{newLineBreak}");
                if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                    sb.AppendLine("");
                sb.AppendLine($"{AppResources.CalibrationFactor} : {AppResources.LabelNone}{newLineBreak}");
                sb.AppendLine($"{AppResources.CalibrationDate} : NA{newLineBreak}");
                sb.AppendLine($"{newLineBreak}");
            }

            //// Fetch Velravik Calibration value
            if (device.Properties.TryGetValue("VelravikCalibrationConstant", out IDeviceProperty? velravikCalibConstantProp))
            {
                if (velravikCalibConstantProp != null && velravikCalibConstantProp is IDeviceProperty<PARCalibration>)
                {
                    var val = ((IDeviceProperty<PARCalibration>)velravikCalibConstantProp).Value;
                    string x = val.SerialNumber.ToString();
                    // Left-pads the serial to seven digits, so 4521 becomes 0004521, which is then
                    // appended to the model's prefix constant.
                    x = x.PadLeft(7, '0');

                    string? snPredecessor;
                    switch (device.Properties.ModelNumber.Value)
                    {
                        case ModelNumbers.PARDefender:
                        case ModelNumbers.PhotoLinkPAR:
                            snPredecessor = GlobalConstants.PARVelravikCalibConstantSerialNumberPredecessor + x;
                            break;
                        case ModelNumbers.SRDefender:
                        case ModelNumbers.PhotoLinkSolar:
                            snPredecessor = GlobalConstants.SRVelravikCalibConstantSerialNumberPredecessor + x;
                            break;
                        case ModelNumbers.UwPARTempU26_P501:
                            snPredecessor = GlobalConstants.UWPARVelravikCalibConstantSerialNumberPredecessor + x;
                            break;
                        default:
                            snPredecessor = "";
                            break;
                    }

                    var date = DateTimeOffset.FromUnixTimeSeconds(val.CalibrationDate);

                    // Uses the factory-calibration label when the value has only a factory
                    // calibration, otherwise the general constant label.
                    var calibrationLabel = val.HasOnlyFactoryCalibratedValue ? AppResources.VelravikCalibrationConstantFactoryCalib : AppResources.CalibrationConstantLabel;

                    sb.AppendLine($"{newParaBreak}{AppResources.VelravikCalibrationconstant}{newParaBreakClose}{newLineBreak}");
                    if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                        sb.AppendLine("");
                    sb.AppendLine($"{calibrationLabel}: {val.CalibrationValue.ToString("0.00")}{newLineBreak}");
                    sb.AppendLine($"{AppResources.SNFromCertificate}:{snPredecessor}{newLineBreak}");
                    sb.AppendLine($"{AppResources.CalibrationDate} : {date.DateTime.ToString("MM/dd/yyyy")} {newLineBreak}");
                }
            }
            // Trim removes leading and trailing whitespace, including the newline left by the last
            // AppendLine.
            this.ConfigurationValue = sb.ToString().Trim();
        }

        /// <summary>
        /// Shows the calibration date plus gain and offset, taken as the first two floats converted
        /// from channel 0's calibration data. This needs EEPROM data, a non-default calibration
        /// date, at least one channel and exactly 8 calibration entries; anything else shows the
        /// not-calibrated message.
        /// </summary>
        public void FormatDOCalibrationValue()
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            var eepromData = device.Properties.EEPROMData.Value;
            if (eepromData != null)
            {
                if (eepromData.CalibrationDate != default && eepromData.Channels.Any() && eepromData.Channels[0].ChannelCalib.Count() == 8)
                {
                    StringBuilder sb = new StringBuilder();
                    var date = GetLocalDate(eepromData.CalibrationDate, device.Properties.StartTimezoneId.Value);
                    //get calibraionvalue from data by using bitconvertor
                    float[] dt = eepromData.Channels[0].ChannelCalib.ToFloatArray();
                    //Format CalibrationValue to 3 decimals
                    sb.AppendLine($"{AppResources.DOCalDateTitle}: {date}");
                    // Gain and offset are shown with three decimals, so 1.23456 becomes 1.235.
                    sb.AppendLine($"{AppResources.GainAdjustmentLabel} {dt[0].ToString("0.000")}");
                    sb.AppendLine($"{AppResources.OffsetAdjustmentLabel} {dt[1].ToString("0.000")}");
                    this.ConfigurationValue = sb.ToString().Trim();
                    return;
                }
            }
            this.ConfigurationValue = AppResources.MessageLoggerNotCalibrated;
        }

        [ExcludeFromCodeCoverage]
        private string GetLocalDate(DateTime utcDate, string tzId, bool isDateOnlyFormat = false)
        {
            var timeZoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
            var timezoneInfo = timeZoneService.GetTimeZoneInfoById(tzId);
            (var daylightSaving, var standardSaving) = UtilityMethods.GetAbbrevationForTimeZone(tzId);
            var logDate = TimeZoneInfo.ConvertTime(utcDate, TimeZoneInfo.Utc, timezoneInfo);
            var timezone = isDateOnlyFormat ? string.Empty : timezoneInfo.IsDaylightSavingTime(logDate) ? daylightSaving : standardSaving;

            return logDate.ToString(isDateOnlyFormat ? "MM/dd/yyyy" : "MM/dd/yyyy HH:mm:ss") + " " + timezone;
        }

        /// <summary>
        /// An uncalibrated device shows a fixed label. Otherwise each stored pH calibration adds a
        /// block with a "#n :" header (only when there are several), slope times 100 and offset,
        /// each buffer with nonzero pH, and the calibration time. Example: a slope of 0.98 fills
        /// the label with 98.
        /// </summary>
        public void FormatPHCalibrationValue()
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            if (!GalraLio.Session.ConnectedDevice.Device.Properties.IsCalibrated.Value)
            {
                ConfigurationValue = AppResources.LabelPHUncalibrated;
                return;
            }

            // When DeviceProperties is null or empty, ConfigurationValue is left as it was.
            if (DeviceProperties != null && DeviceProperties.Any())
            {
                var pHCalibrationArray = GalraLio.Session.ConnectedDevice.Device.Properties.PHCalibrations.Value;
                // Channel id 1 supplies temperature formatting and id 2 supplies the formatting
                // for buffer millivolt readings.
                var tempChannel = device.Properties.Channels.FirstOrDefault(c => c.Value.ChannelId == 1);
                var pHChannel = device.Properties.Channels.FirstOrDefault(c => c.Value.ChannelId == 2);
                var str = new StringBuilder();
                bool hasMultipleCalibration = pHCalibrationArray.Count() > 1;
                for (int index = 0; index < pHCalibrationArray.OrderBy(c => c.Date).Count(); index++)
                {
                    var calibration = pHCalibrationArray[index];
                    if (hasMultipleCalibration)
                    {
                        var item = "#" + (index + 1) + " : " + "\n";
                        str.Append(item);
                    }
                    double mV = (calibration.Slope) * 100;
                    double temp = (calibration.Offset);

                    var calibValue = string.Format(AppResources.LabelPHCalibrationValue, mV, temp);
                    str.Append(calibValue);

                    foreach (var buffer in calibration.Buffers)
                    {
                        if (buffer.pH != 0)
                        {
                            var phValue = GetDisplayValue(pHChannel.Value, buffer.MV);
                            var tempValue = GetDisplayValue(tempChannel.Value, buffer.Temp);
                            var item = "\n" + string.Format(AppResources.LabelPHCalibrationPoint, $"{phValue} {tempValue} pH @{buffer.pH}");
                            str.Append(item);

                        }
                    }
                    // The stored date is cast to uint and converted with the utility that measures
                    // intervals from the iOS reference date.
                    var date = UtilityMethods.DateForIntervalSinceIOSReference((uint)calibration.Date);

                    var cPlatform = NorsaFen.Current.GetInstance<IPlatformInfo>();

                    var tzId = device.Properties.StartTimezoneId.Value;
                    var tzInfo = NorsaFen.Current.GetInstance<ITimeZoneService>();
                    var timezone = tzInfo.GetTimeZoneInfoById(tzId);

                    //Note: In windows if timezone is Indian Standard Time we will receive tzid as Kolkata Standard Time , if we pass this value to ConvertFromUTCDateToPreferredTimezone function it will fail
                    // call ConvertFromUTCDateToPreferredTimezone using timezone.Id (when its in M_US and Android) or tzId (when platform is in Windows and IOS)
                    var tzStr = cPlatform.CurrentPlatform == Platform.UWP ? tzId : timezone.Id;
                    var ph = str.Append("\n" + string.Format(AppResources.LabelPHUncalibrationTime, $"{UtilityMethods.ConvertFromUTCDateToPreferredTimeZone(date, tzStr)} {timezone.StandardName}"));

                    //Add extra line to display multiple calibrations in new line
                    if (hasMultipleCalibration == true)
                    {
                        ph.Append("\n\n");
                    }
                }

                // TrimEnd removes the blank lines added after the last calibration block.
                ConfigurationValue = str.ToString().TrimEnd('\n');
            }
            // A Preferences.Units value of 0 selects US units: the value is converted and the US
            // unit name and US display pattern are used. Any other value keeps SI units.
            string GetDisplayValue(IChannel channel, double value)
            {
                value = Preferences.Units == 0 ? channel.Unit.ToUS(value, true) : value;
                var unit = Preferences.Units == 0 ? channel.Unit.USUnit : channel.Unit.SIUnit;
                return UtilityMethods.FormatReading(value, channel.DisplayPattern(Preferences.Units == 0 ? MeasurementSystem.US : MeasurementSystem.SI)) + " " + unit;
            }
        }

        /// <summary>
        /// A units value of 0 means meters, shown with four decimals; anything else is converted to
        /// feet and shown with three. The # pattern drops the leading zero, so 0.5 meters shows as
        /// .5000. The sticky editable flag then follows IsHoboFileViewMode, and that flag governs
        /// every later editability recompute.
        /// </summary>
        public void FormatReferenceWaterLevelValue()
        {
            if (DeviceProperties != null && DeviceProperties.Any())
            {
                // A null first property leaves the value and editability unchanged.
                if (DeviceProperties.First() == null) return;
                IDevice device = GalraLio.Session.ConnectedDevice.Device;
                var headerLevelUnits = device.Properties.ReferenceWaterLevelUnits.Value;
                var isUnitInMeters = headerLevelUnits == 0;
                WaterDepth2ESensor waterDepth2ESensor = new();

                float value = isUnitInMeters
                    ? device.Properties.ReferenceWaterLevel.Value
                    : waterDepth2ESensor.GetReferenceWaterLevelInFeets(device.Properties.ReferenceWaterLevel.Value);

                if (isUnitInMeters)
                {
                    ConfigurationValue = string.Format("{0:#.0000} {1:S}", value, waterDepth2ESensor.GetReferenceWaterLevelSuffix(isUnitInMeters));
                }
                else
                {
                    ConfigurationValue = string.Format("{0:#.000} {1:S}", value, waterDepth2ESensor.GetReferenceWaterLevelSuffix(isUnitInMeters));
                }
                if (IsHoboFileViewMode)
                {
                    SetIsPropertyEditable(true);
                }
                else
                {
                    SetIsPropertyEditable(false);
                }
            }
        }

        /// <summary>
        /// A units value of 0 shows the stored density as kilograms per cubic meter; anything else
        /// is converted to pounds per cubic foot. Both use three decimals and the # pattern.
        /// </summary>
        public void FormatWaterDensityValue()
        {
            if (DeviceProperties != null && DeviceProperties.Any())
            {
                if (DeviceProperties.First() == null) return;
                IDevice device = GalraLio.Session.ConnectedDevice.Device;
                var waterDensityUnits = device.Properties.WaterDensityUnits.Value;
                var isUnitInKilogramsPerMeterCubed = waterDensityUnits == 0;
                WaterDepth2ESensor waterDepth2ESensor = new();

                float value = isUnitInKilogramsPerMeterCubed
                    ? device.Properties.WaterDensity.Value
                    : waterDepth2ESensor.GetWaterDensityInLbft3(device.Properties.WaterDensity.Value);
                // A zero density, after any conversion, shows the fresh-water label instead of a
                // number.
                if (value == 0)
                {
                    ConfigurationValue = AppResources.LabelFreshWaterAdjustedForTemp;
                }
                else
                {
                    ConfigurationValue = string.Format("{0:#.000} {1:S}", value, waterDepth2ESensor.GetWaterDensitySuffix(isUnitInKilogramsPerMeterCubed));
                }
                if (IsHoboFileViewMode)
                {
                    SetIsPropertyEditable(true);
                }
                else
                {
                    SetIsPropertyEditable(false);
                }
            }
        }
    }
}
