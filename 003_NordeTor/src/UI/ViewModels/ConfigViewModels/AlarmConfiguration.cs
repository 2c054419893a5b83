/*
 * Keeps one sensor channel's low and high alarm settings in step between a configuration screen
 * and the connected device's channel property. GetAlarmConfigurationFor reads the device channel
 * and its sensor spec, converts the bounds and saved alarms to the user's unit preference and
 * formats them. UpdateValues copies that result into the bindable properties. Edits arrive through
 * the two commands and the property setters, and SaveTapped writes them back by replacing the
 * channel property with a modified clone. A ConfigurationScreenLoaded message sets a flag that
 * gates both commands and the delayed auto-save in IsValueSaved, and Takedown clears that flag.
 */
namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    using LightInject;

    using NordeTor.BL.Extensions;
    using NordeTor.BL.Helpers;
    using NordeTor.BL.Interfaces;
    using NordeTor.BL.Messages;
    using NordeTor.UI.Models.Options;
    using NordeTor.UI.Resources;
    using NordeTor.UI.Utilities;
    using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;

    using LorraVex;
    using LorraVex.Devices;
    using LorraVex.Devices.Configuration;
    using LorraVex.Devices.Properties;
    using LorraVex.Logs;
    using LorraVex.Sensors;
    using LorraVex.Utilities;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// Class represent alarm configuration of the sensor.
    /// </summary>
    public class AlarmConfiguration : NordeTor.UI.Models.ObservableObject, IAlarmConfiguration, ISensorConfiguration
    {
        /// <summary>
        /// Last low value seen by AlarmValueUpdated, paired with _highAlarmVal. When a command call
        /// carries the same pair, it returns early. The constructor, UpdateAlarmRange, UpdateValues
        /// and ToString also reset it, so the next call is compared against the loaded values.
        /// </summary>
        private double _lowAlarmVal;

        /// <summary>
        /// High half of the snapshot pair compared in AlarmValueUpdated, set at the same points as
        /// _lowAlarmVal apart from ToString.
        /// </summary>
        private double _highAlarmVal;

        /// <summary>
        /// Last low-enabled flag seen by AlarmLoggingOptionUpdated, paired with _isHighEnabled.
        /// When a call repeats the stored pair, nothing changes and no callback is raised.
        /// </summary>
        private bool _isLowEnabled;

        /// <summary>
        /// High half of the enabled-flag snapshot used by AlarmLoggingOptionUpdated, refreshed by
        /// UpdateAlarmRange and UpdateValues.
        /// </summary>
        private bool _isHighEnabled;

        /// <summary>
        /// The parent ViewModel.
        /// </summary>
        private readonly WeakReference<SensorConfigViewCellViewModel> _parent;

        /// <summary>
        /// The configuration screen load.
        /// </summary>
        private bool _isConfigurationScreenLoaded;

        /// <summary>
        /// The configuration message.
        /// </summary>
        private string _configMessage;

        /// <summary>
        /// The error message.
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// Flag to identify is alarm is enabled through high and low setting.
        /// </summary>
        private bool _isAlarmEnabled;

        /// <summary>
        /// Low alarm enabled flag.
        /// </summary>
        private bool _isLowAlarmEnabled;

        /// <summary>
        /// High alarm enabled flag.
        /// </summary>
        private bool _isHighAlarmEnabled;

        /// <summary>
        /// The is low alarm editable.
        /// </summary>
        private bool _isLowAlarmEditable;

        /// <summary>
        /// The is high alarm editable.
        /// </summary>
        private bool _isHighAlarmEditable;

        /// <summary>
        /// The is alarm configuration visible.
        /// </summary>
        private bool _isAlarmConfigurationVisible;

        /// <summary>
        /// Alarm range minimum value.
        /// </summary>
        private double _min;

        /// <summary>
        /// Alarm range maximum value.
        /// </summary>
        private double _max;

        /// <summary>
        /// The step by.
        /// </summary>
        private double _stepBy;

        /// <summary>
        /// The low alarm value.
        /// </summary>
        private double _lowAlarmValue;

        /// <summary>
        /// The high alarm value.
        /// </summary>
        private double _highAlarmValue;

        /// <summary>
        /// The minimum description.
        /// </summary>
        private string _minDesc;

        /// <summary>
        /// The maximum description.
        /// </summary>
        private string _maxDesc;

        /// <summary>
        /// Pressure text derived from the low alarm value, not from Min. It is filled by
        /// UpdateDiffPressureDescription on the SID 42 path and cleared by AlarmValueUpdated on
        /// every other path.
        /// </summary>
        private string _secondaryMinDesc;

        /// <summary>
        /// Pressure text derived from the high alarm value, set and cleared together with
        /// _secondaryMinDesc.
        /// </summary>
        private string _secondaryMaxDesc;

        /// <summary>
        /// The sensor name.
        /// </summary>
        private string _sensorName;

        /// <summary>
        /// The sensor channel.
        /// </summary>
        private string _sensorChannel;

        /// <summary>
        /// The units.
        /// </summary>
        private string _units;

        /// <summary>
        /// The options.
        /// </summary>
        private ObservableCollection<IOptionItem> _options;

        /// <summary>
        /// The selected time.
        /// </summary>
        private TimeSpan _selectedTime;

        /// <summary>
        /// The updated low alarm value.
        /// </summary>
        private double _updatedLowAlarmValue;

        /// <summary>
        /// The channel identifier.
        /// </summary>
        private int _channelId;

        /// <summary>
        /// The Min time.
        /// </summary>
        private TimeSpan _minTime;

        /// <summary>
        /// Is enable flag.
        /// </summary>
        private bool _isEnabled = true;

        /// <summary>
        /// Channel Ordinal
        /// </summary>
        private readonly int _ordinal;
        /// <summary>
        /// Resolved in both constructors; used only for debug traces in the save, command and
        /// auto-save paths.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// True while AlarmValueUpdated runs. If the delayed check in IsValueSaved fires while it
        /// is set, that check skips its save.
        /// </summary>
        private bool isUpdatedEventProcessing;

        /// <summary>
        /// The message was appended to the description for user configuration.
        /// </summary>
        public string ConfigMessage
        {
            // Text that ToString returns in place of the alarm summary while IsEnabled is false.
            get => _configMessage;
            set => SetProperty(ref _configMessage, value);
        }

        /// <summary>
        /// Is the current configuration enabled
        /// </summary>
        public bool IsEnabled
        {
            // When false, SaveTapped stops before writing to the device and ToString returns
            // ConfigMessage.
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        /// <summary>
        /// The error message.
        /// </summary>
        public string ErrorMessage
        {
            // Set by Validate; it holds the message for the high alarm if that fails, otherwise
            // for the low alarm.
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        /// <summary>
        /// Gets or sets the flag to identify is alarm is enabled through high and low setting.
        /// </summary>
        public bool IsAlarmEnabled
        {
            // Derived state kept equal to IsLowAlarmEnabled || IsHighAlarmEnabled by
            // UpdateAlarmEnabled; it is not read back anywhere in this class.
            get => _isAlarmEnabled;
            set => SetProperty(ref _isAlarmEnabled, value);
        }

        /// <summary>
        /// Gets or sets the low alarm enabled.
        /// </summary>
        public bool IsLowAlarmEnabled
        {
            get => _isLowAlarmEnabled;
            set
            {
                // Both calls after SetProperty run on every assignment, whether or not the value
                // changed. Any write here therefore refreshes IsAlarmEnabled and schedules a
                // delayed comparison that may save to the device.
                SetProperty(ref _isLowAlarmEnabled, value);
                UpdateAlarmEnabled();
                IsValueSaved();
            }
        }

        /// <summary>
        /// Gets or sets the high alarm enabled.
        /// </summary>
        public bool IsHighAlarmEnabled
        {
            get => _isHighAlarmEnabled;
            set
            {
                // Same side effects as the low setter: IsAlarmEnabled is recomputed and a delayed
                // save check is queued.
                SetProperty(ref _isHighAlarmEnabled, value);
                UpdateAlarmEnabled();
                IsValueSaved();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Low Alarm Preference is editable.
        /// </summary>
        public bool IsLowAlarmEditable
        {
            // Taken from Config["IsLowEnabled"] in the constructor. ToString shows the low value
            // only when this is true and the device channel has the low alarm enabled.
            get => _isLowAlarmEditable;
            set => SetProperty(ref _isLowAlarmEditable, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the High Alarm Preference is editable.
        /// </summary>
        public bool IsHighAlarmEditable
        {
            // Taken from Config["IsHighEnabled"], and used by ToString and by the visibility rule
            // in the constructor.
            get => _isHighAlarmEditable;
            set => SetProperty(ref _isHighAlarmEditable, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the alarm configuration is visible on screen.
        /// </summary>
        public bool IsAlarmConfigurationVisible
        {
            // Computed once in the constructor from the dynamic-channel check, the ordinal and the
            // two editable flags.
            get => _isAlarmConfigurationVisible;
            set => SetProperty(ref _isAlarmConfigurationVisible, value);
        }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        public double Min
        {
            get => _min;
            set
            {
                // After storing the bound, the range labels are rebuilt. Outside the SID 42 path
                // that rebuild needs Config and returns early when Config is null.
                SetProperty(ref _min, value);
                UpdateAlarmRangeDesc();
            }
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        public double Max
        {
            get => _max;
            set
            {
                // Rebuilds MinDesc and MaxDesc just as the Min setter does.
                SetProperty(ref _max, value);
                UpdateAlarmRangeDesc();
            }
        }

        /// <summary>
        /// Gets or sets the step by.
        /// </summary>
        /// <value>The step by.</value>
        public double StepBy
        {
            // Increment for the value pickers. UpdateAlarmRange and UpdateValues set it to 0.05
            // when the range span is at most 1, and to 1 otherwise.
            get => _stepBy;
            set => SetProperty(ref _stepBy, value);
        }

        /// <summary>
        /// Gets or sets the low alarm value.
        /// </summary>
        public double LowAlarmValue
        {
            get => _lowAlarmValue;
            set
            {
                // Every change of the low value schedules IsValueSaved. Once the screen is loaded,
                // a value that differs from the device channel is written about 15 ms later.
                SetProperty(ref _lowAlarmValue, value);
                IsValueSaved();
            }
        }

        /// <summary>
        /// Gets or sets the high alarm value.
        /// </summary>
        public double HighAlarmValue
        {
            get => _highAlarmValue;
            set
            {
                // Schedules the same delayed comparison and possible save as the low value setter.
                SetProperty(ref _highAlarmValue, value);
                IsValueSaved();
            }
        }

        /// <summary>
        /// Gets or sets the minimum description.
        /// </summary>
        public string MinDesc
        {
            // Built by UpdateAlarmRangeDesc as the formatted Min followed by a unit label.
            get => _minDesc;
            set => SetProperty(ref _minDesc, value);
        }

        /// <summary>
        /// Gets or sets the maximum description.
        /// </summary>
        public string MaxDesc
        {
            // Built by UpdateAlarmRangeDesc as the formatted Max followed by a unit label.
            get => _maxDesc;
            set => SetProperty(ref _maxDesc, value);
        }

        /// <summary>
        /// Bound text for the pressure equivalent of the low alarm value on the SID 42 path.
        /// </summary>
        public string SecondaryMinDesc
        {
            get => _secondaryMinDesc;
            set
            {
                SetProperty(ref _secondaryMinDesc, value);
            }
        }

        /// <summary>
        /// Bound text for the pressure equivalent of the high alarm value on the SID 42 path.
        /// </summary>
        public string SecondaryMaxDesc
        {
            get => _secondaryMaxDesc;
            set
            {
                SetProperty(ref _secondaryMaxDesc, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the sensor.
        /// </summary>
        public string SensorName
        {
            get => _sensorName;
            set => SetProperty(ref _sensorName, value);
        }

        /// <summary>
        /// Gets or sets the channel number of the sensor.
        /// </summary>
        public string SensorChannel
        {
            // Filled in the constructor from the first item of Config["PropertyName"] through the
            // backing field, so no change notification is raised there.
            get => _sensorChannel;
            set => SetProperty(ref _sensorChannel, value);
        }

        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        public string Units
        {
            // Unit label appended to the range descriptions. Custom scaling can make it the
            // channel's custom unit or an empty string.
            get => _units;
            set
            {
                // A unit change rebuilds the range labels, because MaxDesc and MinDesc embed Units
                // outside the SID 42 path.
                SetProperty(ref _units, value);
                UpdateAlarmRangeDesc();
            }
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        public ObservableCollection<IOptionItem> Options
        {
            // Trigger choices built in the constructor. The checked item decides AlarmTrigger in
            // SaveTapped and UpdateSensor.
            get => _options;
            set => SetProperty(ref _options, value);
        }

        /// <summary>
        /// Gets or sets the selected time.
        /// </summary>
        public TimeSpan SelectedTime
        {
            // Alarm delay. Only its hours and minutes are saved; ToString uses it to word the
            // raise-after text.
            get => _selectedTime;
            // The constructor seeds this with the current time of day, and UpdateValues replaces
            // it with the channel's AlarmRaiseAfterTime.
            set => SetProperty(ref _selectedTime, value);
        }

        /// <summary>
        /// Gets or sets the updated low alarm value.
        /// </summary>
        public double UpdatedLowAlarmValue
        {
            get => _updatedLowAlarmValue;
            set => SetProperty(ref _updatedLowAlarmValue, value);
        }

        /// <summary>
        /// Gets or sets the channel identifier.
        /// </summary>
        /// <value>The channel identifier.</value>
        public int ChannelId
        {
            get => _channelId;
            set => SetProperty(ref _channelId, value);
        }

        /// <summary>
        /// Gets or sets the minimum time.
        /// </summary>
        public TimeSpan MinimumTime
        {
            // Set to zero in the Config constructor; nothing else in this class reads it.
            get => _minTime;
            set => SetProperty(ref _minTime, value);
        }

        /// <summary>
        /// Gets the device service.
        /// </summary>
        public IDeviceService DeviceService => Bootstrapper.Container.GetInstance<IDeviceService>();

        /// <summary>
        /// Gets the selected sensor identifier.
        /// </summary>
        public short SID { get; set; }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        public Dictionary<string, object> Config { get; private set; }

        /// <summary>
        /// Gets the device properties.
        /// </summary>
        public List<IDeviceProperty> DeviceProperties { get; private set; }

        /// <summary>
        /// Gets the alarm value updated command.
        /// </summary>
        public ICommand AlarmValueUpdatedCommand { get; private set; }

        /// <summary>
        /// Gets the alarm logging updated command.
        /// </summary>
        public ICommand AlarmLoggingOptionUpdatedCommand { get; private set; }

        /// <summary>
        /// Occurs when [sensor configuration changed].
        /// </summary>
        public event EventHandler<ISensorConfiguration> SensorConfigurationChanged;

        /// <summary>
        /// Gets or sets the alarm configuration changed.
        /// </summary>
        /// <value>
        /// The alarm configuration changed.
        /// </value>
        public Action<IAlarmConfiguration> AlarmConfigurationChanged { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmConfiguration"/> class.
        /// </summary>
        /// <param name="parentVM">The parent.</param>
        /// <param name="config">The configuration.</param>
        /// <param name="deviceProperties">The device properties.</param>
        public AlarmConfiguration(SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config, List<IDeviceProperty> deviceProperties)
        {
            // Resolves the logger before anything else, so the early-return paths of SaveTapped
            // can trace.
            this._logger = NorsaFen.Current.GetInstance<ILogger>("");
            MinimumTime = TimeSpan.FromSeconds(0);
            // Each command is built with a predicate that returns the screen-loaded flag. That
            // flag stays false until OnConfigurationScreenLoaded runs.
            AlarmValueUpdatedCommand = new Command(AlarmValueUpdated, true, (obj) => _isConfigurationScreenLoaded);
            AlarmLoggingOptionUpdatedCommand = new Command(AlarmLoggingOptionUpdated, true, (obj) => _isConfigurationScreenLoaded);

            // The parent view model is held weakly, so this object does not keep it alive.
            _parent = new WeakReference<SensorConfigViewCellViewModel>(parentVM);
            Config = config;
            DeviceProperties = deviceProperties;
            // Config must hold "Ordinal", "PropertyName" (a List<object>), "IsHighEnabled",
            // "IsLowEnabled" and "Default". A missing key throws KeyNotFoundException, and ordinal
            // text that is not an integer throws FormatException.
            _ordinal = int.Parse(Config["Ordinal"].ToString());
            (IChannel channel, ISensorPort port) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
            // Only the channel half of the lookup is used here. Its configured sensor id becomes
            // SID, which selects the special paths keyed on 42.
            SID = channel.ConfiguredSensorId;
            _sensorChannel = ((List<object>)Config["PropertyName"]).First().ToString();
            // Placeholder delay until UpdateValues loads the channel's own AlarmRaiseAfterTime.
            SelectedTime = DateTime.Now.TimeOfDay;
            IsHighAlarmEditable = Config["IsHighEnabled"].BoolValue();
            IsLowAlarmEditable = Config["IsLowEnabled"].BoolValue();
            // The alarm section is visible when the device has dynamic channels or the ordinal is
            // at most 4, and at least one side is editable. For example, ordinal 6 on a device
            // without dynamic channels stays hidden even if both sides are editable.
            IsAlarmConfigurationVisible = ((UtilityMethods.HasDynamicChannels(NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device)) || _ordinal <= 4) && (IsHighAlarmEditable || IsLowAlarmEditable);

            // Both alarm values start at Config["Default"]. Under the US preference it is parsed
            // as a double and converted through the channel unit. Otherwise it is parsed with
            // int.Parse, so the text must be a whole number.
            if (Preferences.Units == (int)LorraVex.Utilities.Units.US)
            {
                LowAlarmValue = HighAlarmValue = channel.Unit.ToUS(double.Parse(Config["Default"].ToString()), true);
            }
            else
            {
                LowAlarmValue = HighAlarmValue = int.Parse(Config["Default"].ToString());
            }

            // Seeds the command snapshot, so a first AlarmValueUpdated call carrying the default
            // pair returns without raising AlarmConfigurationChanged.
            _lowAlarmVal = LowAlarmValue;
            _highAlarmVal = HighAlarmValue;

            // Option values 0 and 1 are cast straight to AlarmTriggerType in SaveTapped and
            // UpdateSensor, and UpdateValues matches them against (int)channel.AlarmTrigger, so
            // they must keep matching the enum's integers. ToString also reads Options[0] to pick
            // the cumulative label. The first option starts checked.
            Options = new ObservableCollection<IOptionItem>
            {
                new OptionItem
                {
                    Option = AppResources.MessageCumulativeSamples,
                    OptionKey = "MessageCumulativeSamples",
                    IsCheckVisible = true,
                    OptionDescription = AppResources.MessageTRaiseAlarmWhenSensorOutOfRange,
                    Value = 0
                },
                new OptionItem
                {
                    Option = AppResources.MessageConsecutiveSamples,
                    OptionKey = "MessageConsecutiveSamples",
                    OptionDescription = AppResources.MessageTRaiseAlarmWhenSensorOutOfRange,
                    Value = 1
                }
            };
            // Subscribes for the screen-loaded message. Takedown is the matching unsubscribe.
            NordeTor.BL.Helpers.GalraLio.AppMessenger.Subscribe<ConfigurationScreenLoaded>(OnConfigurationScreenLoaded);
        }

        /// <summary>
        /// This lighter constructor leaves Config, Options and DeviceProperties null.
        /// UpdateAlarmRangeDesc returns early without Config outside the SID 42 path, and
        /// SaveTapped falls back to a consecutive trigger when Options is null. UpdateValues,
        /// ToString and UpdateSensor read Config, so they need the other constructor.
        /// </summary>
        public AlarmConfiguration(int ordinal)
        {
            _ordinal = ordinal;
            this._logger = LorraVex.NorsaFen.Current.GetInstance<ILogger>("");

            AlarmValueUpdatedCommand = new Command(AlarmValueUpdated, true, (obj) => _isConfigurationScreenLoaded);
            AlarmLoggingOptionUpdatedCommand = new Command(AlarmLoggingOptionUpdated, true, (obj) => _isConfigurationScreenLoaded);
            // Same subscription as the other constructor, so Takedown applies to either.
            NordeTor.BL.Helpers.GalraLio.AppMessenger.Subscribe<ConfigurationScreenLoaded>(OnConfigurationScreenLoaded);
        }

        /// <summary>
        /// Updates the alarm range.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="units">The units.</param>
        public void UpdateAlarmRange(double min, double max, string units)
        {
            // Acts only when the range or the unit label differs, so repeating the same call
            // changes nothing. On a change, both alarm values reset to the new bounds and both
            // alarms are switched off. The result is then saved and announced.
            if (Min != min || Max != max || Units != units)
            {
                Min = min;
                Max = max;

                // For example, min 0 and max 1 give a span of 1, so StepBy is 0.05. Min -40 and
                // max 70 give a span of 110, so StepBy is 1.
                StepBy = (max - min) <= 1 ? 0.05 : 1;
                Units = units;
                // These setters, and the enabled setters below, each schedule an IsValueSaved
                // check. The direct SaveTapped call further down writes without waiting for those
                // checks.
                LowAlarmValue = Min;
                HighAlarmValue = Max;
                _lowAlarmVal = LowAlarmValue;
                _highAlarmVal = HighAlarmValue;

                IsLowAlarmEnabled = false;
                IsHighAlarmEnabled = false;

                // Aligns the enabled snapshot with the reset, so an AlarmLoggingOptionUpdated call
                // reporting both sides off is treated as no change.
                _isLowEnabled = IsLowAlarmEnabled;
                _isHighEnabled = IsHighAlarmEnabled;

                // Validation passes here because both alarms are off, so the cleared state reaches
                // the device unless a connection or IsEnabled check stops it.
                SaveTapped();

                // Announces the change under the ".Sensor.Selected" key, with this channel's
                // ordinal as text.
                NordeTor.BL.Helpers.GalraLio.AppMessenger.Publish(
                    new DeviceConfigurationValuesUpdatedMessage(".Sensor.Selected", _ordinal.ToString()));
            }
        }

        /// <summary>
        /// Updates the alarm enabled.
        /// </summary>
        private void UpdateAlarmEnabled()
        {
            IsAlarmEnabled = IsLowAlarmEnabled || IsHighAlarmEnabled;
        }

        /// <summary>
        /// Updates the alarm range desc.
        /// </summary>
        public void UpdateAlarmRangeDesc()
        {
            // On the SID 42 path with the model check, labels use the water depth unit for the
            // preference. Otherwise they use the channel's unit for formatting and Units for the
            // label. For example, if FormatReading returns 10 for Max and Units is "°C", MaxDesc
            // becomes "10 °C".
            if (SID == 42 && UtilityMethods.IsMX2001(NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value))
            {
                var preference = Preferences.Units == (int)LorraVex.Utilities.Units.SI;
                var unit = LorraVex.Utilities.Units.WaterDepth;
                var des = preference ? unit.SIUnit : unit.USUnit;

                Double defaultMin = unit.FormatReading(Min);
                MinDesc = defaultMin.ToString() + " " + des;
                Double defaultMax = unit.FormatReading(Max);
                MaxDesc = defaultMax.ToString() + " " + des;
            }
            else
            {
                // Config is null only after the ordinal-only constructor; the existing
                // descriptions are left unchanged.
                if (Config == null)
                {
                    return;
                }

                // The channel is looked up again on each rebuild, so its current unit is used for
                // rounding the bounds.
                var chIndex = int.Parse(Config["Ordinal"].ToString());
                var sensor = AppUtilities.GetChannelAndSensorPortByOrdinal(chIndex);
                IUnit unit = sensor.Item1.Unit;

                Double defaultMin = unit.FormatReading(Min);
                MinDesc = defaultMin.ToString() + " " + Units;
                Double defaultMax = unit.FormatReading(Max);
                MaxDesc = defaultMax.ToString() + " " + Units;
            }
        }

        /// <summary>
        /// Updates the state.
        /// </summary>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        /// <param name="message">The message.</param>
        public void UpdateState(bool isEnabled, string message)
        {
            // IsEnabled false stops SaveTapped before any write, and makes ToString show only this
            // message.
            IsEnabled = isEnabled;
            ConfigMessage = message;
        }

        /// <summary>
        /// Updates the state.
        /// </summary>
        /// <param name="state">The state.</param>
        public void UpdateState(Tuple<bool, string> state)
        {
            // Same as the two-argument overload, with the flag and message taken from the tuple's
            // items.
            IsEnabled = state.Item1;
            ConfigMessage = state.Item2;
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>Validation states flag</returns>
        public Tuple<bool, string> Validate()
        {
            // Only enabled sides are checked, and the bounds are inclusive. With Min 0 and Max
            // 100, an enabled high alarm of 120 fails and sets the high message. The low side is
            // skipped once the high side fails. The returned text is always empty; the reason is
            // left only in ErrorMessage.
            var valid = true;
            ErrorMessage = "";

            if (IsHighAlarmEnabled)
            {
                if (HighAlarmValue > Max || HighAlarmValue < Min)
                {
                    valid = false;
                    ErrorMessage = string.Format(AppResources.HighAlarmValidationErrorMessage, Min, Max);
                }
            }

            if (valid && IsLowAlarmEnabled)
            {
                if (LowAlarmValue > Max || LowAlarmValue < Min)
                {
                    valid = false;
                    ErrorMessage = string.Format(AppResources.LowAlarmValidationErrorMessage, Min, Max);
                }
            }

            return new Tuple<bool, string>(valid, "");
        }

        /// <summary>
        /// This will validate the UI but not set any error messages.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if valid; otherwise, <c>false</c>.
        /// </returns>
        public bool ValidateUI() => this.Validate().Item1;

        /// <summary>
        /// Invoked when [configuration screen loaded].
        /// </summary>
        /// <param name="loaded">The loaded.</param>
        private void OnConfigurationScreenLoaded(ConfigurationScreenLoaded loaded)
        {
            // Stays true until Takedown. While it is set, the commands, UpdatedSensorInformation
            // and the delayed save check all act.
            _isConfigurationScreenLoaded = true;
        }

        /// <summary>
        /// Options the selected.
        /// </summary>
        /// <param name="selectedOption">The selected option.</param>
        /// <param name="options">The options.</param>
        public void OptionSelected(IOptionItem selectedOption, IList<IOptionItem> options)
        {
            // Checks each option whose Value equals the selected one's and unchecks all the
            // others. This keeps a single checked item as long as values are distinct.
            foreach (var opt in options)
            {
                if (selectedOption.Value.Equals(opt.Value))
                {
                    opt.IsCheckVisible = true;
                }
                else
                {
                    opt.IsCheckVisible = false;
                }
            }
        }

        /// <summary>
        /// Returns the alarm bounds, the enabled flags, the current alarm values and a unit label,
        /// all in the user's preferred unit and rounded by the channel unit. Analog loggers always
        /// take the spec by SID. Other devices use the channel's spec and fall back to the spec by
        /// SID when it is null. Either spec is then passed through GetSensorSpec.
        /// </summary>
        private (double minAlarmVal, double maxAlarmVal, bool lowAlarmEnabled, bool highAlarmEnabled, double alarmLowValue, double alarmHighValue, string units) GetAlarmConfigurationFor(IChannel channel)
        {
            IDevice device = NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device;
            ISensorSpec spec = UtilityMethods.IsAnalogLogger(device.Properties.ModelNumber.Value) == false ? channel.SensorSpec ?? NorsaFen.Current.GetSensorSpecBySID(SID, false) : NorsaFen.Current.GetSensorSpecBySID(SID, false);
            spec = UtilityMethods.GetSensorSpec(device, spec);

            // Without ranges, zeros, both flags false and an empty unit are returned, whatever the
            // channel holds.
            if (spec.SensorRanges == null)
            {
                return (0, 0, false, false, 0, 0, "");
            }

            // Bounds come from the range at the channel's ScalingRange. An empty list gives 0, and
            // an index past the list throws ArgumentOutOfRangeException.
            double minAlarmVal = spec.SensorRanges.Any() ? spec.SensorRanges[channel.ScalingRange].AlarmLow : 0;
            double maxAlarmVal = spec.SensorRanges.Any() ? spec.SensorRanges[channel.ScalingRange].AlarmHigh : 0;

            // A saved alarm is used only when its side is enabled; a missing value falls back to
            // the bound. For example, with low disabled and AlarmLow 5, alarmLowValue is 5.
            double alarmLowValue = channel.LowAlarmEnabled ? channel.LowAlarm.GetValueOrDefault(minAlarmVal) : minAlarmVal;
            double alarmHighValue = channel.HighAlarmEnabled ? channel.HighAlarm.GetValueOrDefault(maxAlarmVal) : maxAlarmVal;

            string units;

            // On this path the values stay in water depth SI units. The pressure descriptions are
            // built from them before any conversion, and under the US preference all four numbers
            // are then converted to US and cast to float.
            if (spec.SID == 42 && UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
            {
                units = LorraVex.Utilities.Units.WaterDepth.SIUnit;
                UpdateDiffPressureDescription(alarmLowValue, alarmHighValue, device);

                if (Preferences.Units == (int)LorraVex.Utilities.Units.US)
                {
                    minAlarmVal = (float)LorraVex.Utilities.Units.WaterDepth.ToUS(minAlarmVal, true);
                    maxAlarmVal = (float)LorraVex.Utilities.Units.WaterDepth.ToUS(maxAlarmVal, true);
                    alarmLowValue = (float)LorraVex.Utilities.Units.WaterDepth.ToUS(alarmLowValue, true);
                    alarmHighValue = (float)LorraVex.Utilities.Units.WaterDepth.ToUS(alarmHighValue, true);
                    units = LorraVex.Utilities.Units.WaterDepth.USUnit;
                }
            }
            else
            {
                // For other sensors the label is the spec unit for the preference, unless custom
                // scaling replaces it below.
                units = Preferences.Units == (int)LorraVex.Utilities.Units.US ? spec.Unit.USUnit : spec.Unit.SIUnit;

                if ((spec.SensorRanges != null) && spec.SensorRanges.Any())
                {
                    ISensorRangeSpec range = spec.SensorRanges[channel.ScalingRange];
                    // When the effective SID is 85 on a soil moisture model whose soil type is
                    // Temperature, range index 1 is used instead of the channel's ScalingRange.
                    if ((channel.SensorSpec?.SID ?? SID) == 85 && UtilityMethods.IsSoilMoisture(device.Properties.ModelNumber.Value) && device.Properties.SoilType.Value == SoilType.Temperature)
                    {
                        range = spec.SensorRanges[1];
                    }

                    // Bounds from the chosen range are converted to the preference unit, replacing
                    // the raw values read above.
                    minAlarmVal = AppUtilities.ConvertSensorValueToPreferenceUnit(channel, spec, range.AlarmLow, channel.ScalingRange);
                    maxAlarmVal = AppUtilities.ConvertSensorValueToPreferenceUnit(channel, spec, range.AlarmHigh, channel.ScalingRange);
                }

                // Custom scaling overrides the bounds with the user-scaled low and high (0 when
                // null) and the label with the custom unit (empty when null).
                if (spec.AllowsCustomScaling && channel.IsCustomScaling)
                {
                    minAlarmVal = channel.UserScaledLow.GetValueOrDefault();
                    maxAlarmVal = channel.UserScaledHigh.GetValueOrDefault();

                    units = channel.CustomUnit ?? string.Empty;
                }

                // For VWC soil moisture, saved alarms are clamped into the bounds and written back
                // to the device. For example, with bounds 0 to 0.5, a saved high of 0.6 becomes
                // 0.5 and a saved low of -0.1 becomes 0.
                if (UtilityMethods.IsSoilMoisture(device.Properties.ModelNumber.Value)
                    && device.Properties.SoilType.Value == SoilType.Vwc)
                {
                    // The clone is created only when a side is enabled. Each use below sits under
                    // the same enabled test, so the null case is never dereferenced.
                    Channel resetChannel = (channel.LowAlarmEnabled || channel.HighAlarmEnabled) ? (Channel)channel.Clone() : null;

                    if (channel.LowAlarmEnabled)
                    {
                        alarmLowValue = alarmLowValue > minAlarmVal ? alarmLowValue : minAlarmVal;
                        resetChannel.LowAlarm = alarmLowValue;
                    }

                    if (channel.HighAlarmEnabled)
                    {
                        alarmHighValue = alarmHighValue > maxAlarmVal ? maxAlarmVal : alarmHighValue;
                        resetChannel.HighAlarm = alarmHighValue;
                    }

                    if (channel.LowAlarmEnabled || channel.HighAlarmEnabled)
                    {
                        device.Properties.ChannelBy(resetChannel.ChannelId).Value = resetChannel;
                    }
                }

                // Both alarm values are converted to the preference unit and narrowed to float
                // precision before the final rounding.
                alarmLowValue = (float)AppUtilities.ConvertSensorValueToPreferenceUnit(channel, spec, alarmLowValue, channel.ScalingRange);
                alarmHighValue = (float)AppUtilities.ConvertSensorValueToPreferenceUnit(channel, spec, alarmHighValue, channel.ScalingRange);
            }

            // The channel's unit rounds all four numbers the same way. The returned enabled flags
            // come straight from the channel.
            IUnit unit = channel.Unit;

            minAlarmVal = unit.FormatReading(minAlarmVal);
            maxAlarmVal = unit.FormatReading(maxAlarmVal);
            alarmLowValue = unit.FormatReading(alarmLowValue);
            alarmHighValue = unit.FormatReading(alarmHighValue);

            return (minAlarmVal, maxAlarmVal, channel.LowAlarmEnabled, channel.HighAlarmEnabled, alarmLowValue, alarmHighValue, units);
        }

        /// <summary>
        /// Updates the values.
        /// </summary>
        public void UpdateValues()
        {
            // Reloads everything from the device channel. The enabled flags are set before the
            // bounds and values, and each of those setters queues an IsValueSaved check and may
            // rebuild the labels. The snapshots are taken last, so later command calls compare
            // against what was loaded.
            IChannel channel = AppUtilities.GetChannelAndSensorPortByOrdinal(int.Parse(Config["Ordinal"].ToString())).Item1;
            SID = channel.ConfiguredSensorId;
            (double minAlarmVal, double maxAlarmVal, bool lowAlarmEnabled, bool highAlarmEnabled, double alarmLowValue, double alarmHighValue, string units) = GetAlarmConfigurationFor(channel);

            SelectedTime = channel.AlarmRaiseAfterTime;
            // When no option matches the channel's trigger, the current checks are left as they
            // are.
            var option = Options.FirstOrDefault(s => (int)s.Value == (int)channel.AlarmTrigger);

            if (option != null)
            {
                OptionSelected(option, Options);
            }

            IsHighAlarmEnabled = highAlarmEnabled;
            IsLowAlarmEnabled = lowAlarmEnabled;
            Min = minAlarmVal;
            Max = maxAlarmVal;
            // Same step rule as UpdateAlarmRange: a span of at most 1 gives 0.05, otherwise 1.
            StepBy = (maxAlarmVal - minAlarmVal) <= 1 ? 0.05 : 1;
            LowAlarmValue = alarmLowValue;
            HighAlarmValue = alarmHighValue;
            Units = units;
            _lowAlarmVal = LowAlarmValue;
            _highAlarmVal = HighAlarmValue;

            this._isLowEnabled = lowAlarmEnabled;
            this._isHighEnabled = highAlarmEnabled;
        }

        public void UpdatedSensorInformation()
        {
            // The callback is raised only once the screen has loaded, so updates made while
            // building the screen stay silent.
            if (_isConfigurationScreenLoaded)
            {
                this.AlarmConfigurationChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// When the save is tapped, this will be called.
        /// </summary>
        public void SaveTapped()
        {
            // Each guard returns without writing: invalid values, no connected device, no device,
            // an unknown ordinal, or IsEnabled false.
            if (!ValidateUI())
            {
                return;
            }

            if (NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice == null)
            {
                _logger.Debug("SaveTapped: ConnectedDevice is null");
                return;
            }

            var device = NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device;

            if (device == null)
            {
                _logger.Debug("SaveTapped: Device is null");
                return;
            }

            var channel = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal).Item1;

            if (channel == null)
            {
                _logger.Debug($"SaveTapped: Channel not found for ordinal {_ordinal}");
                return;
            }
            // Edits go into a clone, which then replaces the channel property as a whole.
            var savedValues = (Channel)channel.Clone();

            if (!IsEnabled)
            {
                return;
            }

            Double highAlarm = 0;
            Double lowAlarm = 0;

            // Under the US preference, values are converted back to SI: through the water depth
            // unit on the SID 42 path, otherwise through the channel spec's unit. Under SI they
            // are stored as entered.
            if (Preferences.Units == (int)LorraVex.Utilities.Units.US)
            {
                if (SID == 42 && UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
                {
                    highAlarm = LorraVex.Utilities.Units.WaterDepth.ToSI(HighAlarmValue, true);
                    lowAlarm = LorraVex.Utilities.Units.WaterDepth.ToSI(LowAlarmValue, true);
                }
                else
                {
                    highAlarm = channel.SensorSpec.Unit.ToSI(HighAlarmValue, true);
                    lowAlarm = channel.SensorSpec.Unit.ToSI(LowAlarmValue, true);
                }
            }
            else
            {
                highAlarm = HighAlarmValue;
                lowAlarm = LowAlarmValue;
            }

            savedValues.HighAlarmEnabled = IsHighAlarmEnabled;
            savedValues.LowAlarmEnabled = IsLowAlarmEnabled;
            savedValues.HighAlarm = highAlarm;
            savedValues.LowAlarm = lowAlarm;
            // Seconds are dropped, so a delay of 1:30:45 is stored as 1:30:00.
            savedValues.AlarmRaiseAfterTime = new TimeSpan(SelectedTime.Hours, SelectedTime.Minutes, 0);
            // With Options null the trigger falls back to Consecutive. Otherwise the first checked
            // option's Value is parsed, and First throws InvalidOperationException when none is
            // checked.
            savedValues.AlarmTrigger = (Options == null) ? AlarmTriggerType.Consecutive : (AlarmTriggerType)int.Parse(Options.First(s => s.IsCheckVisible).Value.ToString());

            // Check if device is MX2001 and set the alarm deltas
            if (SID == 42 && UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
            {
                // Deltas are computed from the SI alarm values against the device's reference
                // water level, and are stored alongside the alarms.
                var deltaHighValue = LoggerUtilities.WaterLevelAlarmDeltaValue(highAlarm, device.Properties.ReferenceWaterLevel.Value);
                var deltaLowValue = LoggerUtilities.WaterLevelAlarmDeltaValue(lowAlarm, device.Properties.ReferenceWaterLevel.Value);

                savedValues.HighAlarmDelta = deltaHighValue;
                savedValues.LowAlarmDelta = deltaLowValue;
            }

            // Assigning the property value is what applies the clone to the device model.
            device.Properties.ChannelBy(channel.ChannelId).Value = savedValues;

            if (device.Properties.LoggingModeAlarmMode != null)
            {
                device.Properties.LoggingModeAlarmMode.Value = true;     // all Alarm manager loggers will have logging in Alarm Mode selected by default
            }
        }

        /// <summary>
        /// Triggered when alarm options is changed in UI
        /// </summary>
        private void AlarmLoggingOptionUpdated(object obj)
        {
            // A null argument is ignored. Any non-null argument must be a Tuple<bool, bool> of
            // (low, high), or the cast throws InvalidCastException.
            if (obj == null)
            {
                return;
            }

            (bool isLowAlarmEnabled, bool isHighAlarmEnabled) = (Tuple<bool, bool>)obj;
            // A repeat of the stored pair returns before any setter runs, so no save check is
            // queued and no callback is raised.
            if (isLowAlarmEnabled == _isLowEnabled && isHighAlarmEnabled == _isHighEnabled)
            {
                return;
            }
            // The snapshot is updated before the properties. Each property setter then queues a
            // delayed save check, and the callback is raised last.
            this._isLowEnabled = isLowAlarmEnabled;
            this._isHighEnabled = isHighAlarmEnabled;
            this.IsHighAlarmEnabled = _isHighEnabled;
            this.IsLowAlarmEnabled = _isLowEnabled;
            this.AlarmConfigurationChanged?.Invoke(this);
        }

        /// <summary>
        /// Alarm setting updated. triggered with a delay property set
        /// </summary>
        private void AlarmValueUpdated(object obj)
        {
            // The processing flag is held for the whole handler, so a delayed check in
            // IsValueSaved that fires meanwhile does not save. It is reset on every return path.
            this._logger.Debug("+++++++++Alarm Updated Called---------");
            isUpdatedEventProcessing = true;
            if (obj == null)
            {
                this._logger.Debug("+++++++++Alarm Updated Call finished---------");
                isUpdatedEventProcessing = false;
                return;
            }

            (double lowVal, double highVal) = (Tuple<double, double>)obj;
            if (lowVal == _lowAlarmVal && highVal == _highAlarmVal)
            {
                this._logger.Debug("+++++++++Alarm Updated Call finished due to same high and low value---------");
                isUpdatedEventProcessing = false;
                return;
            }

            _lowAlarmVal = lowVal;
            _highAlarmVal = highVal;

            var device = NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device;
            if (SID == 42 && UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
            {
                // The argument is already known to be a non-null tuple here, so these read lowVal
                // and highVal again.
                double alarmLowValue = (obj as Tuple<double, double>)?.Item1 ?? LowAlarmValue;
                double alarmHighValue = (obj as Tuple<double, double>)?.Item2 ?? HighAlarmValue;
                UpdateDiffPressureDescription(alarmLowValue, alarmHighValue, device);
            }
            else
            {
                // Non-SID 42 sensors have no pressure equivalent, so both secondary texts are
                // cleared.
                this.SecondaryMaxDesc = "";
                this.SecondaryMinDesc = "";
            }

            this.AlarmConfigurationChanged?.Invoke(this);

            this._logger.Debug("+++++++++Alarm Updated Call finished.---------");
            isUpdatedEventProcessing = false;
        }

        /// <summary>
        /// Under the US preference, low and high are first converted from water depth US units to
        /// SI. Each is turned into a delta against the reference water level, then into a pressure
        /// using water density and the calculated reference level. Under SI the pressure passes
        /// through Pressure.ToSI. The label is the pressure unit for the preference, and the number
        /// is rounded by the water depth unit.
        /// </summary>
        public void UpdateDiffPressureDescription(double low, double high, IDevice device)
        {
            IUnit unit = LorraVex.Utilities.Units.WaterDepth;
            bool pref = Preferences.Units == (int)LorraVex.Utilities.Units.SI;
            low = pref ? low : unit.ToSI(low, true);
            high = pref ? high : unit.ToSI(high, true);
            string des = pref ? LorraVex.Utilities.Units.Pressure.SIUnit : LorraVex.Utilities.Units.Pressure.USUnit;
            var minValue = LoggerUtilities.PressureAlarmValue(LoggerUtilities.WaterLevelAlarmDeltaValue(low, device.Properties.ReferenceWaterLevel.Value), device.Properties.WaterDensity.Value, device.Properties.CalculatedReferenceWaterLevel.Value);
            minValue = !pref ? minValue : LorraVex.Utilities.Units.Pressure.ToSI(minValue, true);

            this.SecondaryMinDesc = $"{unit.FormatReading(minValue)} {des}";

            var maxValue = LoggerUtilities.PressureAlarmValue(LoggerUtilities.WaterLevelAlarmDeltaValue(high, device.Properties.ReferenceWaterLevel.Value), device.Properties.WaterDensity.Value, device.Properties.CalculatedReferenceWaterLevel.Value);
            maxValue = !pref ? maxValue : LorraVex.Utilities.Units.Pressure.ToSI(maxValue, true);
            this.SecondaryMaxDesc = $"{unit.FormatReading(maxValue)} {des}";
        }

        /// <summary>
        /// Builds the summary from the values saved on the device channel, not from the edit
        /// properties. For any side without a saved enabled value, it resets the edit value to the
        /// matching bound. Those setters queue delayed save checks.
        /// </summary>
        public override string ToString()
        {
            if (!IsEnabled)
            {
                return ConfigMessage;
            }

            string str = "";
            double high = 0.0;
            double low = 0.0;
            string units = Units;

            (IChannel channel, ISensorPort port) = AppUtilities.GetChannelAndSensorPortByOrdinal(int.Parse(Config["Ordinal"].ToString()));
            // Set when either side has a saved enabled value, which decides whether the
            // raise-after line is added.
            bool isSavedAlarmValueIsPresent = false;
            if (channel.LowAlarmEnabled && channel.LowAlarm.HasValue)
            {
                low = channel.LowAlarm.Value;
                isSavedAlarmValueIsPresent = true;
            }
            else
            {
                LowAlarmValue = Min;
                _lowAlarmVal = LowAlarmValue;
            }
            if (channel.HighAlarmEnabled && channel.HighAlarm.HasValue)
            {
                high = channel.HighAlarm.Value;
                isSavedAlarmValueIsPresent = true;
            }
            else
            {
                HighAlarmValue = Max;
            }

            // Saved values are SI. On the SID 42 path they convert through water depth for the
            // preference; otherwise, under US, through the channel unit with a float cast.
            if (SID == 42 && UtilityMethods.IsMX2001(NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value))
            {
                bool preference = Preferences.Units == (int)LorraVex.Utilities.Units.SI;
                units = preference ? LorraVex.Utilities.Units.WaterDepth.SIUnit : LorraVex.Utilities.Units.WaterDepth.USUnit;
                low = preference ? low : LorraVex.Utilities.Units.WaterDepth.ToUS(low, true);
                high = preference ? high : LorraVex.Utilities.Units.WaterDepth.ToUS(high, true);
            }
            else if (Preferences.Units == (int)LorraVex.Utilities.Units.US)
            {
                low = (float)channel.Unit.ToUS(low, true);
                high = (float)channel.Unit.ToUS(high, true);
            }

            // A side is listed with its value only when it is enabled on the device and editable
            // on screen; otherwise it reads as off. A value of 0 uses plain ToString, and any
            // other value uses the unit's DisplayPattern.
            if (channel.HighAlarmEnabled && IsHighAlarmEditable)
            {
                str += AppResources.LabelHigh + (high != 0 ? high.ToString(channel.Unit.DisplayPattern) : high.ToString()) + " " + units + "\n";
            }
            else
            {
                str += AppResources.LabelHigh + " " + AppResources.LabelOff + "\n";
            }

            if (channel.LowAlarmEnabled && IsLowAlarmEditable)
            {
                str += AppResources.LabelLow + (low != 0 ? low.ToString(channel.Unit.DisplayPattern) : low.ToString()) + " " + units + "\n";
            }
            else
            {
                str += AppResources.LabelLow + " " + AppResources.LabelOff + "\n";
            }
            // Hours appear only when non-zero. Minutes appear when hours are 0 or minutes are
            // non-zero, and plural labels are used only above 1. For example, 2:00 shows only
            // hours, 1:05 shows both, and 0:00 shows 0 with the singular minute label. Without
            // saved alarms, the trailing newline is trimmed instead.
            if (isSavedAlarmValueIsPresent)
            {
                var hoursDisplay = SelectedTime.Hours.ToString() + " " + (SelectedTime.Hours > 1 ? AppResources.LabelHours : AppResources.LabelHour) + " ";

                var minuteDisplay = SelectedTime.Minutes.ToString() + " " + (SelectedTime.Minutes > 1 ? AppResources.LabelMinutes : AppResources.LabelMinute) + " ";

                var finalizeTime = "";

                finalizeTime = SelectedTime.Hours == 0 ? "" : hoursDisplay;
                finalizeTime += (SelectedTime.Hours == 0 || SelectedTime.Minutes != 0) ? minuteDisplay : "";
                str += AppResources.LabelRaiseAlarmAfter + ": " + finalizeTime + (Options[0].IsCheckVisible ? AppResources.LabelCumSamples : AppResources.LabelConsSamples);
            }
            else
            {
                str = str.TrimEnd('\n');
            }

            return str;
        }

        /// <summary>
        /// Updates the sensor.
        /// </summary>
        /// <param name="sid">The sid.</param>
        public void UpdateSensor(short sid)
        {
            // Sensors flagged by CheckIfDumbSensor leave everything unchanged.
            if (AppUtilities.CheckIfDumbSensor(sid))
            {
                return;
            }

            IChannel channel = AppUtilities.GetChannelAndSensorPortByOrdinal(int.Parse(Config["Ordinal"].ToString())).Item1;

            // When the current spec allows custom scaling and the external specs for the new sid
            // include the current SID, the channel is left as is.
            if (UtilityMethods.GetSensorSpec(NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device, channel.SensorSpec).AllowsCustomScaling && NorsaFen.Current.GetExternalSensorSpecsBySID(sid).Any(s => s.SID == SID))
            {
                return;
            }

            SID = sid;
            // The clone carries the screen's current settings. The alarm values are copied only
            // when the channel spec has ranges, and they are written as shown without unit
            // conversion.
            Channel modifiedChannel = (Channel)channel.Clone();
            modifiedChannel.HighAlarmEnabled = IsHighAlarmEnabled;
            modifiedChannel.LowAlarmEnabled = IsLowAlarmEnabled;

            if (channel.SensorSpec.SensorRanges.Any())
            {
                modifiedChannel.HighAlarm = HighAlarmValue;
                modifiedChannel.LowAlarm = LowAlarmValue;
            }

            modifiedChannel.AlarmRaiseAfterTime = new TimeSpan(SelectedTime.Hours, SelectedTime.Minutes, 0);
            // Takes the first checked option, so Options must be set and must contain a checked
            // item.
            modifiedChannel.AlarmTrigger = (AlarmTriggerType)int.Parse(Options.First(s => s.IsCheckVisible).Value.ToString());

            NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(channel.ChannelId).Value = modifiedChannel;

            // Reloads from the device, so the screen reflects the new sensor's spec, bounds and
            // units.
            this.UpdateValues();
        }

        /// <summary>
        /// Takedowns this instance.
        /// </summary>
        public void Takedown()
        {
            // The flag is cleared before unsubscribing. Commands and any pending delayed save
            // check stop acting from this point.
            _isConfigurationScreenLoaded = false;
            NordeTor.BL.Helpers.GalraLio.AppMessenger.Unsubscribe<ConfigurationScreenLoaded>(new Action<ConfigurationScreenLoaded>(OnConfigurationScreenLoaded));
        }

        /// <summary>
        /// Invoked when cancel is tapped.
        /// </summary>
        public void CancelTapped()
        {
        }

        /// <summary>
        /// Sets the default values.
        /// </summary>
        public void SetDefaultValues() 
        {
        }

        /// <summary>
        /// Waits about 15 ms, then compares the device channel with the screen and calls SaveTapped
        /// on any difference. Enabled flags are compared first, then the value of each side the
        /// device has enabled. For example, device high 30 against screen high 32 saves. Each
        /// setter call queues its own check, so UpdateValues can queue several.
        /// </summary>
        private void IsValueSaved()
        {
            Task.Delay(15).ContinueWith((t) =>
            {
                // Checks are dropped before the screen loads, after Takedown, and while
                // AlarmValueUpdated is running.
                if (!this._isConfigurationScreenLoaded || isUpdatedEventProcessing)
                {
                    return;
                }

                var isMisMatchedInValue = false;
                IChannel channel = AppUtilities.GetChannelAndSensorPortByOrdinal(this._ordinal).Item1;

                if (channel.HighAlarmEnabled != this.IsHighAlarmEnabled || channel.LowAlarmEnabled != this.IsLowAlarmEnabled)
                {
                    this._logger.Debug("+++++++++Alarm Enabled Value Mismatched---------");
                    isMisMatchedInValue = true;
                }
                else
                {
                    if (channel.HighAlarmEnabled)
                    {
                        // A missing saved value on an enabled side also counts as a difference.
                        if (!channel.HighAlarm.HasValue || channel.HighAlarm.Value != this.HighAlarmValue)
                        {
                            this._logger.Debug("+++++++++High Alarm Value Mismatched---------");
                            isMisMatchedInValue = true;
                        }
                    }

                    // Once a difference is found, the low side is not checked, since one save
                    // writes both sides.
                    if (!isMisMatchedInValue && channel.LowAlarmEnabled)
                    {
                        if (!channel.LowAlarm.HasValue || channel.LowAlarm.Value != this.LowAlarmValue)
                        {
                            this._logger.Debug("+++++++++Low Alarm Value Mismatched----------");
                            isMisMatchedInValue = true;
                        }
                    }
                }

                if (isMisMatchedInValue)
                {
                    this._logger.Debug("+++++++++Calling Save Because Value Mismatched---------");
                    this.SaveTapped();
                }
            });
        }
    }
}
