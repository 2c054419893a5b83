using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CommunityToolkit.Maui.Core.Extensions;
using NordeTor.UI.Controls.Components;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Utilities;
using NordeTor.UI.Converters;
using NordeTor.UI.Models;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels;
using LorraVex;
using LorraVex.Abstractions.Sensors;
using LorraVex.Common;
using LorraVex.Common.Devices.Properties;
using LorraVex.Common.Sensors;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration
{
    /// <summary>
    /// Each instance serves one section, identified by _propertyName and Ordinal from its config.
    /// It coordinates with the other section through the UpdateLoggingMode, UpdateLcdPercentTime
    /// and UpdateLcdSensorUnits messages, and checks the model number of the connected device to
    /// decide which of them to send.
    /// </summary>
    public class InternalExternalLoggingTypeViewModel : ConfigViewCellViewModel, IInternalExternalConfiguration
    {
        /// <summary>
        /// Sensor id chosen for the channel. OnInternalExternalLoggingOptionSelected and
        /// SetLCDSensorUnits set it, UpdateValues reads it for the bit size, and Validate reads it
        /// for Pulse channels, so it must reflect the current sensor type before saving.
        /// </summary>
        short configuredSensorId;
        /// <summary>
        /// Either "InternalLoggingType" or "ExternalLoggingType", taken from the config's
        /// PropertyName list. It picks the config section and the branch in
        /// LoadInternalExternalLoggingOptions, and it tags UpdateLoggingMode messages so that
        /// OnLoggingModeReceived can ignore the section's own broadcasts.
        /// </summary>
        private readonly string _propertyName;
        private readonly ILogger _logger;
        /// <summary>
        /// Last logging-mode option passed to OnInternalExternalLoggingOptionSelected. It stays
        /// null until a mode has been chosen, and several setters cast its Value to
        /// InternalLoggingType to test whether Pulse mode is active.
        /// </summary>
        private IOptionItem selectedLoggingModeOption;

        public string SensorName { get; set; }

        public string SensorChannel { get; set; }

        /// <summary>
        /// Set by OnOffTypeSelected when the custom on/off option is picked. Opening the raw pulse
        /// advanced panel clears it.
        /// </summary>
        private bool _isCustomSelected;

        /// <summary>
        /// Gets or sets a value indicating whether [is custom selected].
        /// </summary>
        /// <value><c>true</c> if [is custom selected]; otherwise, <c>false</c>.</value>
        public bool IsCustomSelected
        {
            get => _isCustomSelected;
            set => SetProperty(ref _isCustomSelected, value);
        }

        /// <summary>
        /// The constructor sets this to 15 minutes and MinimumTime to 1 second, and nothing in this
        /// class changes them afterwards.
        /// </summary>
        private TimeSpan _maxTime;

        /// <summary>
        /// Gets or sets the maximum time.
        /// </summary>
        /// <value>The maximum time.</value>
        public TimeSpan MaximumTime
        {
            get => _maxTime;
            set => SetProperty(ref _maxTime, value);
        }

        private TimeSpan _minTime;

        /// <summary>
        /// Gets or sets the minimum time.
        /// </summary>
        /// <value>The minimum time.</value>
        public TimeSpan MinimumTime
        {
            get => _minTime;
            set => SetProperty(ref _minTime, value);
        }

        /// <summary>
        /// Becomes true only in ConfigureLcdDisplay's raw-pulse branch with more than one combined
        /// series, where the LCD lets the user pick which derived series to show; the other
        /// branches and SetLCDSensorUnits reset it to false.
        /// </summary>
        private bool _isCombinedDerivedSeriesListVisible;

        public bool IsCombinedDerivedSeriesListVisible
        {
            get => _isCombinedDerivedSeriesListVisible;
            set => SetProperty(ref _isCombinedDerivedSeriesListVisible, value);
        }

        private string _lCDStateRuntimeOptionsSelected;

        /// <summary>
        /// Gets or sets the selected LCD state runtime option.
        /// </summary>
        /// <value>The selected LCD state runtime option.</value>
        public string LCDStateRuntimeOptionsSelected
        {
            get => _lCDStateRuntimeOptionsSelected;
            set
            {
                // The percent/time choice is broadcast only for the two model numbers checked here
                // and only while publishing is not suppressed. OnLcdPercentTimeReceived assigns
                // this property with publishing suppressed, so an incoming value is stored without
                // being sent back.
                if (_suppressPublish is false &&
                    UtilityMethods.IsEqualsToAny(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value, (short)ExternalLoggersTypes.MX2102, (short)ExternalLoggersTypes.MX2104))
                {
                    Messenger.Current.Publish(new Models.UpdateLcdPercentTime(value));
                }

                SetProperty(ref _lCDStateRuntimeOptionsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the combined derived series selected.
        /// </summary>
        /// <value>The combined derived series selected.</value>
        public DerivedSeriesItem CombinedDerivedSeriesSelected
        {
            // The backing field is declared further down. ConfigureLcdDisplay and
            // UpdateSeriesNamesBasedOnLcdScaleAndRawPulseUnits reassign it, resolving it by Id or
            // by LcdScale against the current CombinedDerivedSeriesList.
            get => _combinedDerivedSeriesSelected;
            set => SetProperty(ref _combinedDerivedSeriesSelected, value);
        }

        private ObservableCollection<IOptionItem> _onOffTypeOptions;

        /// <summary>
        /// LoadInternalExternalLoggingOptions builds this list with the custom option last, and
        /// SelectOnOffTypeOption relies on that order for its fallback.
        /// </summary>
        public ObservableCollection<IOptionItem> OnOffTypeOptions
        {
            get => _onOffTypeOptions;
            set => SetProperty(ref _onOffTypeOptions, value);
        }

        private ObservableCollection<IOptionItem> _calibrationMethodOptions;

        /// <summary>
        /// Validate reads this list only while the light panel is visible; the checked item's int
        /// Value becomes the channel's CalibrationOption.
        /// </summary>
        public ObservableCollection<IOptionItem> CalibrationMethodOptions
        {
            get => _calibrationMethodOptions;
            set => SetProperty(ref _calibrationMethodOptions, value);
        }

        private ObservableCollection<IOptionItem> _timeoutValueOptions;

        /// <summary>
        /// Filled only for the occupancy display name, by GetAdvanceSensorTimeoutIntervalOptions;
        /// OptionSelected turns the picked entry into TimeInterval.
        /// </summary>
        public ObservableCollection<IOptionItem> TimeoutValueOptions
        {
            get => _timeoutValueOptions;
            set => SetProperty(ref _timeoutValueOptions, value);
        }

        private ObservableCollection<string> _lCDStateRuntimeOptions;

        /// <summary>
        /// Holds Time at index 0 and "%" at index 1. The index is what the channel stores as
        /// LCDTouMode, both when loading and in Validate, so the order must not change.
        /// </summary>
        public ObservableCollection<string> LCDStateRuntimeOptions
        {
            get => _lCDStateRuntimeOptions;
            set => SetProperty(ref _lCDStateRuntimeOptions, value);
        }

        private string _unitsValue;

        public string UnitsValue
        {
            get => _unitsValue;
            set
            {
                // SetProperty returns true only on a real change, so assigning the same units
                // again does not republish, and a null value stores without deriving anything. The
                // LCD shows at most three characters: "Gallons" becomes "Gal", and "kW" stays
                // "kW".
                if (SetProperty(ref _unitsValue, value) && value != null && _suppressPublish is false)
                {
                    LCDSensorUnits = value.Length <= 3 ? value : value.Substring(0, 3);
                    // OnUpdateLcdSensorUnits handles this message type and writes LCDSensorUnits
                    // from the message.
                    Messenger.Current.Publish(new UpdateLcdSensorUnits(LCDSensorUnits));
                }
            }
        }
        /// <summary>
        /// True from the start of the constructor until the end of the deferred load, during
        /// Validate, and while applying a change received from another section. Setters check it
        /// before broadcasting so that these writes are not sent out as user changes.
        /// </summary>
        private bool _suppressPublish;
        /// <summary>
        /// False until the deferred load has mapped the channel; SetLCDSensorUnits and
        /// ConfigureLcdDisplay do nothing before then.
        /// </summary>
        private bool _isPageRendered;
        bool _isLoggingEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is logging enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is logging enabled; otherwise, <c>false</c>.</value>
        public bool IsLoggingEnabled
        {
            get => _isLoggingEnabled;
            set
            {
                _logger.Information($"LOGGING ENABLED : {value.ToString()} - {_propertyName}");
                // An unchanged value only raises PropertyChanged, so bindings re-read the stored
                // value; the channel writes, messages and LCD refresh below are skipped.
                if (_isLoggingEnabled == value)
                {
                    OnPropertyChanged(nameof(IsLoggingEnabled));
                    return;
                }
                // For these four model numbers, the flag is written straight into ux90Channel and
                // the device's channel property. The state-event status is then recomputed from
                // all channels: it is true when any enabled channel that is not a rain gauge is a
                // UX90Channel of type OpenClosed or LowHigh.
                if (UtilityMethods.IsEqualsToAny(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value, (short)ExternalLoggersTypes.MX2107, (short)ExternalLoggersTypes.MX2109, (short)ExternalLoggersTypes.MX2111, (short)ExternalLoggersTypes.MX2113))
                {
                    ux90Channel.IsLoggingEnabled = value;
                    device.Properties.ChannelBy(ux90Channel.ChannelId).Value = ux90Channel;
                    bool isAnyChannelAutomatic = GalraLio.Session.ConnectedDevice.Device.Properties.Channels.Where(s => s.Value.SensorSpec.SensorType != SensorType.RainGauge && s.Value.IsLoggingEnabled).Any(ch => ch.Value is UX90Channel uX90Channel && UtilityMethods.IsEqualsToAny(uX90Channel.UX90ChannelType, UX90ChannelType.OpenClosed, UX90ChannelType.LowHigh));
                    // This status is published even while _suppressPublish is set; only the
                    // UpdateLoggingMode broadcast below is gated by it.
                    Messenger.Current.Publish(new UpdateStateEventStatus(isAnyChannelAutomatic));

                    if (!_suppressPublish)
                    {
                        _logger.Information($"Publishing UpdateLoggingMode : {value.ToString()} - {_propertyName}");
                        // OnLoggingModeReceived in the other section takes the opposite value, so
                        // on these models enabling one section switches the other off.
                        Messenger.Current.Publish(new UpdateLoggingMode(value, _propertyName));
                    }
                }
                // For the other two model numbers, the write happens only while publishing is not
                // suppressed. The status is true when every enabled channel that is not a rain
                // gauge is OpenClosed; All returns true on an empty sequence, so the status is
                // also true when no channel qualifies.
                if (!_suppressPublish && UtilityMethods.IsEqualsToAny(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value, (short)ExternalLoggersTypes.MX2102, (short)ExternalLoggersTypes.MX2104))
                {
                    ux90Channel.IsLoggingEnabled = value;
                    device.Properties.ChannelBy(ux90Channel.ChannelId).Value = ux90Channel;
                    if (GalraLio.Session.ConnectedDevice.Device.Properties.Channels.Where(s => s.Value.SensorSpec.SensorType != SensorType.RainGauge && s.Value.IsLoggingEnabled)
                    .All(ch => ((UX90Channel)ch.Value).UX90ChannelType == UX90ChannelType.OpenClosed))
                    {
                        Messenger.Current.Publish(new UpdateStateEventStatus(true));
                    }
                    else
                    {
                        Messenger.Current.Publish(new UpdateStateEventStatus(false));
                    }
                }
                // Stored before ConfigureLcdDisplay, because that method publishes its LCD
                // snapshot only while IsLoggingEnabled is true.
                SetProperty(ref _isLoggingEnabled, value);
                if (value)
                {
                    ConfigureLcdDisplay();
                }
            }
        }

        bool _isInternalLoggingEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is internal logging enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is internal logging enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsInternalLoggingEnabled
        {
            get => _isInternalLoggingEnabled;
            set
            {
                // LoadInternalExternalLoggingOptions sets this to true for both the internal and
                // the external section.
                if (_isInternalLoggingEnabled != value)
                {
                    SetProperty(ref _isInternalLoggingEnabled, value);
                }
            }
        }


        bool _isExternalLoggingEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is external logging enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is external logging enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsExternalLoggingEnabled
        {
            get => _isExternalLoggingEnabled;
            set
            {
                // LoadInternalExternalLoggingOptions sets this to false for the external section
                // and leaves it untouched for the internal one.
                if (_isExternalLoggingEnabled != value)
                {
                    SetProperty(ref _isExternalLoggingEnabled, value);
                }
            }
        }

        private string _labelValue;

        /// <summary>
        /// Gets or sets the label value.
        /// </summary>
        /// <value>The label value.</value>
        public string LabelValue
        {
            get => _labelValue;
            set => SetProperty(ref _labelValue, value);
        }

        private bool _isSensorTypeNotSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sensor type not selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is sensor type not selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSensorTypeNotSelected
        {
            get => _isSensorTypeNotSelected;
            set
            {
                SetProperty(ref _isSensorTypeNotSelected, value);
                // Flagging a missing sensor type opens the sensor type expander, which in turn
                // collapses the other panels. Validate sets this flag for Pulse mode with index 0,
                // and OnInternalExternalLoggingOptionSelected and SetLCDSensorUnits clear it.
                if (value is true)
                {
                    IsSensorTypeExpanded = true;
                }
            }
        }

        private int _indexForSensorType;

        public int IndexForSensorType
        {
            get => _indexForSensorType;
            // Scaling choice loaded from the channel's ScalingSelector. The constructor uses it to
            // index the amp-hour and energy scaling arrays, so it must stay within their length;
            // Validate writes it back as ScalingSelector for sensor types 1, 3 and 4.
            set => SetProperty(ref _indexForSensorType, value);
        }

        private int _sensorTypeIndex;

        /// <summary>
        /// Index callback from view should use this property to set the Sensor Type
        /// </summary>
        /// <value>The index of the sensor type.</value>
        public int SensorTypeIndex
        {
            get => _sensorTypeIndex;
            set
            {
                // Index map as loaded in the constructor: 0 none, 1 amp hours, 2 raw pulse, 3
                // reactive energy, 4 real energy, 5 aTMINOL130. Only raw pulse shows the kWh and
                // pulse series expanders and the raw pulse advanced panel.
                var isPulseType = value is 2;
                IskWhExpanderVisible = isPulseType;
                IsPulseExpanderVisible = isPulseType;
                IsRawPulseAdvancedSensorPropertiesEnabled = isPulseType;
                // The field is stored before the calls below, because SetLCDSensorUnits,
                // ConfigureLcdDisplay and OnInternalExternalLoggingOptionSelected read
                // SensorTypeIndex rather than the value argument.
                SetProperty(ref _sensorTypeIndex, value);
                // In Pulse mode, the LCD event entry is editable once any type is chosen and
                // locked while none is chosen (index 0).
                if (string.IsNullOrEmpty(StateLoggingTypeValue) is false && selectedLoggingModeOption is not null && (InternalLoggingType)selectedLoggingModeOption.Value is InternalLoggingType.Pulse)
                {
                    IsLCDEventEntryEnabled = value != 0;
                }
                // The state-event LCD line is shown only while no sensor type is chosen; the mode
                // branches in OnInternalExternalLoggingOptionSelected and ConfigureLcdDisplay may
                // set it again afterwards.
                IsStateEventLCDVisible = value == 0;
                SetLCDSensorUnits(value);
                // Validate raises an error for Pulse mode with index 0, so choosing any type
                // clears that error and CompareErrorStateAndPublishMessage reports the new state.
                if (IsError && value != 0)
                {
                    IsError = false;
                    CompareErrorStateAndPublishMessage();
                }

                // Re-applies the current mode, so that configuredSensorId, the cloned device
                // channel and the visible panels follow the new sensor type. With no mode chosen
                // yet, only the panel switch on InternalLoggingSelected runs.
                OnInternalExternalLoggingOptionSelected(selectedLoggingModeOption);
            }
        }

        private float _lcdScaleForAhVarhWh;

        /// <summary>
        /// Gets or sets the LCD scale for ah, Varh and Wh.
        /// </summary>
        /// <value>The LCD scale for ah, Varh and Wh.</value>
        public float LcdScaleForAhVarhWh
        {
            // Loaded from the channel's LCDScale. Validate writes it back as LCDScale only for
            // sensor types 1, 3 and 4 in Pulse mode; the other types save LCDScale instead.
            get => _lcdScaleForAhVarhWh;
            set => SetProperty(ref _lcdScaleForAhVarhWh, value);
        }

        bool _isRawPulseLCDVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is raw pulse LCD visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is raw pulse LCD visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRawPulseLCDVisible
        {
            get => _isRawPulseLCDVisible;
            set => SetProperty(ref _isRawPulseLCDVisible, value);
        }

        bool _isLCDEventEntryEnabled;

        public bool IsLCDEventEntryEnabled
        {
            get => _isLCDEventEntryEnabled;
            set => SetProperty(ref _isLCDEventEntryEnabled, value);
        }

        private string _sensorTypeValue;

        /// <summary>
        /// Gets or sets the sensor type value.
        /// </summary>
        /// <value>The sensor type value.</value>
        public string SensorTypeValue
        {
            // Display text only. The constructor first sets it to the not-selected resource, and
            // the sensor-type switch during loading replaces it; for amp-hour and energy types the
            // chosen scaling factor is formatted into it.
            get => _sensorTypeValue;
            set => SetProperty(ref _sensorTypeValue, value);
        }

        double _rawPulseStepperValue;

        /// <summary>
		/// Gets or sets the raw pulse stepper value.
		/// </summary>
		/// <value>The raw pulse stepper value.</value>
		public double RawPulseStepperValue
        {
            get => _rawPulseStepperValue;
            set
            {
                // A value outside Min..Max (1..10 by default) falls back to Min rather than being
                // clamped, and the stored value is then truncated: 3.7 becomes 3, and 12 becomes
                // 1.
                var validatedValue = value < Min || value > Max ? Min : value;
                if (SetProperty(ref _rawPulseStepperValue, validatedValue))
                {
                    // SetProperty stored the untruncated value, so the field is overwritten with
                    // the whole number and the change is raised again for bindings.
                    _rawPulseStepperValue = Math.Truncate(validatedValue);
                    OnPropertyChanged(nameof(RawPulseStepperValue));
                    if (IsRawPulseLockOutTimeEnabled)
                    {
                        // With lockout on, the highest allowed pulse rate is MaxLockOutTimeValue
                        // divided by the lockout steps, rounded to two places: 10 / 3 gives 3.33
                        // pulses per second.
                        MaxPulsePerSecValue = Math.Round(MaxLockOutTimeValue / _rawPulseStepperValue, 2);
                    }
                    // Shows the range error when the entered frequency lies outside
                    // MinPulsePerSecValue..MaxPulsePerSecValue. With the limit of 3.33 above, an
                    // entry of 4 is out of range and 3 is in range.
                    IsErrorMessageVisible = MaximumPulseFrequency > MaxPulsePerSecValue || MaximumPulseFrequency < MinPulsePerSecValue;
                }
            }
        }


        double _oldRawPulseStepperValue;

        /// <summary>
        /// Gets or sets the old raw pulse stepper value.
        /// </summary>
        /// <value>The old raw pulse stepper value.</value>
        public double OldRawPulseStepperValue
        {
            // Holds the raw pulse lockout steps while lockout is switched off, so that turning it
            // back on in IsRawPulseLockOutTimeEnabled restores them; 0 means nothing was saved.
            get => _oldRawPulseStepperValue;
            set
            {
                _oldRawPulseStepperValue = value;
                OnPropertyChanged(nameof(OldRawPulseStepperValue));
            }
        }

        bool _isWithUnitsVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is with units visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is with units visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsWithUnitsVisible
        {
            get => _isWithUnitsVisible;
            set => SetProperty(ref _isWithUnitsVisible, value);
        }

        /// <summary>
        /// Event increment, saved to the channel's EventValue in Validate.
        /// </summary>
        double _incrementStepperValue;


        public double IncrementStepperMin
        {
            // Both bounds default to negative and positive infinity, so the range check in
            // IncrementStepperValue lets every finite value through unless a caller narrows them.
            get => _incrementStepperMin;
            set => SetProperty(ref _incrementStepperMin, value);
        }

        public double IncrementStepperMax
        {
            get => _incrementStepperMax;
            set => SetProperty(ref _incrementStepperMax, value);
        }

        /// <summary>
        /// Gets or sets the increment type value.
        /// </summary>
        /// <value>The increment type value.</value>
        public double IncrementStepperValue
        {
            get => _incrementStepperValue;
            set
            {
                // An out-of-range value falls back to IncrementStepperMin, the same way the raw
                // pulse stepper falls back to Min.
                var validatedValue = value < IncrementStepperMin || value > IncrementStepperMax ? IncrementStepperMin : value;
                double roundencImal;
                // The value is kept to seven decimals, and the eighth decimal digit decides
                // between rounding away from zero and truncating. For 0.123456789 that digit is 8,
                // so the value rounds to 0.1234568; for 0.123456712 it is 1, so the value
                // truncates to 0.1234567. For negative values the remainder is negative, so they
                // are always truncated toward zero.
                if ((int)(validatedValue * Math.Pow(10, 7) * 10) % 10 >= 5)
                {
                    roundencImal = Math.Round(validatedValue, 7, MidpointRounding.AwayFromZero);
                }
                else
                {
                    roundencImal = Math.Truncate(validatedValue * Math.Pow(10, 7)) / Math.Pow(10, 7);
                }
                SetProperty(ref _incrementStepperValue, roundencImal);
            }
        }

        bool _isPulseExpanderExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pulse expander expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pulse expander expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsPulseExpanderExpanded
        {
            get => _isPulseExpanderExpanded;
            set
            {
                // & binds tighter than &&, so the branch runs when SetProperty reports a change,
                // the new value is true and the page is not in view mode. Outside view mode,
                // opening this expander closes the panels listed. In view mode several expanders
                // can stay open at once, and the constructor uses that to show both series lists.
                if (SetProperty(ref _isPulseExpanderExpanded, value) & value && !IsViewMode)
                {
                    IskWhExpanderExpanded = IsLabelExpanded = IsRawPulseAdvancedSensorPropertiesExpanded = IsSensorTypeExpanded = IsLoggingModeExpanded = IsLcdExpanded = false;
                }
            }
        }

        bool _iskWhExpanderExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is k wh expander expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is k wh expander expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IskWhExpanderExpanded
        {
            get => _iskWhExpanderExpanded;
            set
            {
                // Same exclusive-open rule as IsPulseExpanderExpanded: opening the kWh series
                // expander outside view mode collapses the pulse, label, raw pulse advanced,
                // sensor type, logging mode and LCD panels.
                if (SetProperty(ref _iskWhExpanderExpanded, value) & value && !IsViewMode)
                {
                    IsPulseExpanderExpanded = IsLabelExpanded = IsRawPulseAdvancedSensorPropertiesExpanded = IsSensorTypeExpanded = IsLoggingModeExpanded = IsLcdExpanded = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the LCD scale.
        /// </summary>
        /// <value>The LCD scale.</value>
        public float LCDScale { get; set; }

        bool _isRawPulseAdvancedSensorPropertiesExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is raw pulse advanced sensor properties expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is raw pulse advanced sensor properties expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsRawPulseAdvancedSensorPropertiesExpanded
        {
            get => _isRawPulseAdvancedSensorPropertiesExpanded;
            set
            {
                // Opening the raw pulse advanced panel outside view mode collapses the kWh, label,
                // pulse, sensor type, logging mode and LCD panels.
                if (SetProperty(ref _isRawPulseAdvancedSensorPropertiesExpanded, value) & value && !IsViewMode)
                {
                    IskWhExpanderExpanded = IsLabelExpanded = IsPulseExpanderExpanded = IsSensorTypeExpanded = IsLoggingModeExpanded = IsLcdExpanded = false;
                }
            }
        }

        private string _dataAssistantName;

        /// <summary>
        /// Gets or sets the name of the data assistant.
        /// </summary>
        /// <value>The name of the data assistant.</value>
        public string DataAssistantName
        {
            get => _dataAssistantName;
            set => SetProperty(ref _dataAssistantName, value);
        }

        bool _isLCDEventEntryVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is LCD event entry visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is LCD event entry visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsLCDEventEntryVisible
        {
            get => _isLCDEventEntryVisible;
            set => SetProperty(ref _isLCDEventEntryVisible, value);
        }


        bool _showMeasurementError;
        public bool ShowMeasurementError
        {
            get => _showMeasurementError;
            set
            {
                SetProperty(ref _showMeasurementError, value);
                // Once the measurement is filled in, a pending error is cleared and
                // CompareErrorStateAndPublishMessage reports the cleared state.
                if (IsError && !ShowMeasurementError)
                {
                    IsError = ShowMeasurementError;
                    CompareErrorStateAndPublishMessage();
                }
            }
        }

        private string _measurementValue;

        public string MeasurementValue
        {
            get => _measurementValue;
            set
            {
                // An empty or null measurement name sets ShowMeasurementError before the value is
                // stored; Validate fails on it while logging is enabled.
                ShowMeasurementError = string.IsNullOrEmpty(value);
                SetProperty(ref _measurementValue, value);
            }
        }

        private string _stateLoggingTypeValue;

        /// <summary>
        /// Gets or sets the state logging type value.
        /// </summary>
        /// <value>The state logging type value.</value>
        public string StateLoggingTypeValue
        {
            get => _stateLoggingTypeValue;
            set
            {
                // When no on/off description has been picked yet, or the current one is Off/On,
                // the first option (Off/On) is applied again through OnOffTypeSelected. That
                // resets CustomOffDescription and CustomOnDescription to the two halves of its
                // text.
                if ((StateDescriptionLoggingTypeValue is null && OnOffTypeOptions is not null) || StateDescriptionLoggingTypeValue == AppResources.ConfigOptionOffOn)
                {
                    var optionItem = OnOffTypeOptions.FirstOrDefault();
                    OnOffTypeSelected(optionItem);
                }

                SetProperty(ref _stateLoggingTypeValue, value);

                // Pulse mode without a sensor type still needs its LCD units refreshed;
                // SetLCDSensorUnits does nothing until the page has rendered.
                if (SensorTypeIndex == 0 && value == AppResources.ConfigNamePulse)
                {
                    SetLCDSensorUnits(SensorTypeIndex);
                }
            }
        }

        private string _stateLoggingType;

        /// <summary>
        /// Gets or sets the state logging type.
        /// </summary>
        /// <value>The state logging type.</value>
        public string StateLoggingType
        {
            get => _stateLoggingType;
            set => SetProperty(ref _stateLoggingType, value);
        }

        private string _stateDescriptionLoggingTypeValue;

        /// <summary>
        /// Gets or sets the state description logging type value.
        /// </summary>
        /// <value>The state description logging type value.</value>
        public string StateDescriptionLoggingTypeValue
        {
            get => _stateDescriptionLoggingTypeValue;
            set => SetProperty(ref _stateDescriptionLoggingTypeValue, value);
        }

        private string _stateDescription;

        /// <summary>
        /// Gets or sets the state description.
        /// </summary>
        /// <value>The state description.</value>
        public string StateDescription
        {
            get => _stateDescription;
            set => SetProperty(ref _stateDescription, value);
        }

        bool _isExternalSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is external selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is external selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsExternalSelected
        {
            get => _isExternalSelected;
            set => SetProperty(ref _isExternalSelected, value);
        }

        private string _lCDSensorUnits;

        /// <summary>
        /// Gets or sets the LCD sensor units.
        /// </summary>
        /// <value>The LCD sensor units.</value>
        public string LCDSensorUnits
        {
            // Holds up to three characters for the LCD. Validate saves it in upper case as LCDUnit
            // for LowHigh channels, and falls back to EventSensorUnits when it is empty.
            get => _lCDSensorUnits;
            set => SetProperty(ref _lCDSensorUnits, value);
        }

        bool _isLoggingModeExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is logging mode expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is logging mode expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoggingModeExpanded
        {
            get => _isLoggingModeExpanded;
            set
            {
                // Opening the logging-mode panel outside view mode collapses every other panel of
                // the section; this is the widest set of any expander here.
                if (SetProperty(ref _isLoggingModeExpanded, value) & value && !IsViewMode)
                {
                    IsStateDescriptionExpanded = IsMeasurementExpanded = IsLabelExpanded = IsEventAdvancedSensorPropertiesExpanded = IsUnitsExpanded = IsIncrementExpanded = IsSensorTypeExpanded = IsPulseExpanderExpanded =
                    IsRawPulseAdvancedSensorPropertiesExpanded = IskWhExpanderExpanded = IsLcdExpanded = IsLightAdvancedSensorPropertiesExpanded = false;
                }
            }
        }

        bool _isEventAdvancedSensorPropertiesExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is event advanced sensor properties expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is event advanced sensor properties expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsEventAdvancedSensorPropertiesExpanded
        {
            get => _isEventAdvancedSensorPropertiesExpanded;
            set
            {
                // Unlike the pulse, kWh, raw pulse and logging-mode expanders, this expander and
                // the following ones collapse the others whether or not the page is in view mode.
                if (SetProperty(ref _isEventAdvancedSensorPropertiesExpanded, value) & value)
                {
                    IsStateDescriptionExpanded = IsMeasurementExpanded = IsLabelExpanded = IsLoggingModeExpanded = IsUnitsExpanded = IsIncrementExpanded = IsLcdExpanded = false;
                }
            }
        }

        bool _isUnitsExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is units expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is units expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsUnitsExpanded
        {
            get => _isUnitsExpanded;
            set
            {
                if (SetProperty(ref _isUnitsExpanded, value) & value)
                {
                    IsLabelExpanded = IsMeasurementExpanded = IsEventAdvancedSensorPropertiesExpanded = IsIncrementExpanded = IsLoggingModeExpanded = IsLcdExpanded = false;
                }
            }
        }

        bool _isMeasurementExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is measurement expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is measurement expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsMeasurementExpanded
        {
            get => _isMeasurementExpanded;
            set
            {
                if (SetProperty(ref _isMeasurementExpanded, value) & value)
                {
                    IsLabelExpanded = IsStateDescriptionExpanded = IsSensorTypeExpanded = IsLoggingModeExpanded =
                    IsEventAdvancedSensorPropertiesExpanded = IsUnitsExpanded = IsIncrementExpanded = IsLcdExpanded = IsLightAdvancedSensorPropertiesExpanded = false;
                }
            }
        }
        bool _isSensorTypeExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sensor type expanded.
        /// </summary>
        public bool IsSensorTypeExpanded
        {
            get => _isSensorTypeExpanded;
            set
            {
                // Opening the sensor type panel collapses label, measurement, state description
                // and logging mode, as well as the raw pulse, series and LCD panels.
                if (SetProperty(ref _isSensorTypeExpanded, value) & value)
                {
                    IsLabelExpanded = IsMeasurementExpanded = IsStateDescriptionExpanded = IsLoggingModeExpanded = IsRawPulseAdvancedSensorPropertiesExpanded = IsPulseExpanderExpanded = IskWhExpanderExpanded = IsLcdExpanded = false;
                }
            }
        }

        bool _isSensorTypeExpanderEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sensor type expander enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is sensor type expander enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsSensorTypeExpanderEnabled
        {
            get => _isSensorTypeExpanderEnabled;
            set => SetProperty(ref _isSensorTypeExpanderEnabled, value);
        }

        bool _isLabelExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is label expanded.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is label expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsLabelExpanded
        {
            get => _isLabelExpanded;
            set
            {
                // Opening the label panel collapses every other panel of the section, including
                // the series, LCD and light panels.
                if (SetProperty(ref _isLabelExpanded, value) & value)
                {
                    IsStateDescriptionExpanded = IsSensorTypeExpanded = IsMeasurementExpanded = IsLoggingModeExpanded = IsEventAdvancedSensorPropertiesExpanded = IsUnitsExpanded = IsIncrementExpanded = IsPulseExpanderExpanded =
                       IskWhExpanderExpanded = IsRawPulseAdvancedSensorPropertiesExpanded = IsLcdExpanded = IsLightAdvancedSensorPropertiesExpanded = false;
                }
            }
        }

        bool _isLcdExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is LCD expanded.
        /// </summary>
        public bool IsLcdExpanded
        {
            get => _isLcdExpanded;
            set
            {
                // Opening the LCD panel collapses the other expanders except the label panel.
                if (SetProperty(ref _isLcdExpanded, value) & value)
                {
                    IsStateDescriptionExpanded = IsSensorTypeExpanded = IsMeasurementExpanded = IsLoggingModeExpanded = IsEventAdvancedSensorPropertiesExpanded = IsUnitsExpanded = IsIncrementExpanded =
                       IsPulseExpanderExpanded = IskWhExpanderExpanded = IsRawPulseAdvancedSensorPropertiesExpanded = IsLightAdvancedSensorPropertiesExpanded = false;
                }
            }
        }

        bool _isIncrementExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is increment expanded.
        /// </summary>
        public bool IsIncrementExpanded
        {
            get => _isIncrementExpanded;
            set
            {
                if (SetProperty(ref _isIncrementExpanded, value) & value)
                {
                    IsLabelExpanded = IsMeasurementExpanded = IsEventAdvancedSensorPropertiesExpanded = IsStateDescriptionExpanded = IsLoggingModeExpanded = IsSensorTypeExpanded = IsUnitsExpanded = IsLcdExpanded = false;
                }
            }
        }

        bool _isStateDescriptionExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is state description expanded.
        /// </summary>
        public bool IsStateDescriptionExpanded
        {
            get => _isStateDescriptionExpanded;
            set
            {
                if (SetProperty(ref _isStateDescriptionExpanded, value) & value)
                {
                    IsLabelExpanded = IsSensorTypeExpanded = IsMeasurementExpanded = IsLoggingModeExpanded = IsLcdExpanded = IsLightAdvancedSensorPropertiesExpanded = false;
                }
            }
        }

        string _loggingDuration;

        /// <summary>
        /// Gets or sets the logging duration.
        /// </summary>
        /// <value>The logging duration.</value>
        public string LoggingDuration
        {
            get => _loggingDuration;
            set => SetProperty(ref _loggingDuration, value);
        }
        bool _isLabelVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is label visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is label visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsLabelVisible
        {
            get => _isLabelVisible;
            set => SetProperty(ref _isLabelVisible, value);
        }

        bool _isMeasurementVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is measurement visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is measurement visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsMeasurementVisible
        {
            get => _isMeasurementVisible;
            set => SetProperty(ref _isMeasurementVisible, value);
        }

        bool _isStateDescriptionVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is state description visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is state description visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsStateDescriptionVisible
        {
            get => _isStateDescriptionVisible;
            set => SetProperty(ref _isStateDescriptionVisible, value);
        }

        bool _isIncrementVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is increment visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is increment visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsIncrementVisible
        {
            get => _isIncrementVisible;
            set => SetProperty(ref _isIncrementVisible, value);
        }

        bool _isUnitsVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is units visible.
        /// </summary>
        public bool IsUnitsVisible
        {
            get => _isUnitsVisible;
            set => SetProperty(ref _isUnitsVisible, value);
        }

        bool _isIncrementEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is increment enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is increment enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsIncrementEnabled
        {
            get => _isIncrementEnabled;
            set => SetProperty(ref _isIncrementEnabled, value);
        }

        bool _isLockOutTimeEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is lock out time enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is lock out time enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsLockOutTimeEnabled
        {
            get => _isLockOutTimeEnabled;
            set
            {
                // The flag is stored first, because the EventAdvancedStepperValue setter keeps a
                // value only while IsLockOutTimeEnabled is true and stores Min otherwise.
                SetProperty(ref _isLockOutTimeEnabled, value);
                if (value is false)
                {
                    // Turning lockout off saves a step count other than Min in
                    // OldEventAdvancedStepperValue before forcing Min, so that a later re-enable
                    // can restore it: with 4 steps, 4 is saved and the stepper shows 1.
                    if (!Min.Equals(EventAdvancedStepperValue))
                    {
                        OldEventAdvancedStepperValue = EventAdvancedStepperValue;
                    }
                    EventAdvancedStepperValue = Min;
                    return;
                }
                // 0 means nothing was saved, so the stepper keeps its current value.
                if (!OldEventAdvancedStepperValue.Equals(0))
                {
                    EventAdvancedStepperValue = OldEventAdvancedStepperValue;
                }
            }
        }

        bool _isRawPulseLockOutTimeEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is raw pulse lock out time enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is raw pulse lock out time enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsRawPulseLockOutTimeEnabled
        {
            get => _isRawPulseLockOutTimeEnabled;
            set
            {
                // Same save-and-restore as IsLockOutTimeEnabled, for the raw pulse stepper. It
                // also recomputes the allowed pulse rate, since the lockout limits how fast pulses
                // can be counted.
                SetProperty(ref _isRawPulseLockOutTimeEnabled, value);
                if (value is false)
                {
                    if (!Min.Equals(RawPulseStepperValue))
                    {
                        OldRawPulseStepperValue = RawPulseStepperValue;
                    }
                    RawPulseStepperValue = Min;
                    // With lockout off, the upper limit returns to 50 pulses per second, the same
                    // value LoadInternalExternalLoggingOptions sets.
                    MaxPulsePerSecValue = 50;
                    // The range error only counts for raw pulse (index 2); for other types it is
                    // cleared here.
                    IsErrorMessageVisible = (SensorTypeIndex == 2 && (MaximumPulseFrequency > MaxPulsePerSecValue || MaximumPulseFrequency < MinPulsePerSecValue));
                    return;
                }
                if (!OldRawPulseStepperValue.Equals(0))
                {
                    RawPulseStepperValue = OldRawPulseStepperValue;
                }
                // Example: restored steps of 2 give 10 / 2 = 5 pulses per second as the new upper
                // limit, and an entered frequency of 6 then shows the error.
                MaxPulsePerSecValue = Math.Round(MaxLockOutTimeValue / RawPulseStepperValue, 2);
                IsErrorMessageVisible = (SensorTypeIndex == 2 && (MaximumPulseFrequency > MaxPulsePerSecValue || MaximumPulseFrequency < MinPulsePerSecValue));
            }
        }

        bool _isRawPulseAdvancedSensorPropertiesEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is Raw Pulse advanced sensor properties enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is Raw Pulse advanced sensor properties enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsRawPulseAdvancedSensorPropertiesEnabled
        {
            get => _isRawPulseAdvancedSensorPropertiesEnabled;
            set
            {
                if (SetProperty(ref _isRawPulseAdvancedSensorPropertiesEnabled, value))
                {
                    _logger.Information($"Raw Pulse Advanced Sensor Properties visibility changed to: {value.ToString()}");
                }

                // Runs on every true assignment outside view mode, not only on a change. It
                // collapses the series, sensor type, label and logging-mode expanders, clears the
                // custom on/off state, hides the event, light and occupancy advanced panels, and
                // refreshes LoggingDuration from the current device configuration.
                if (value && !IsViewMode)
                {
                    IskWhExpanderExpanded = IsPulseExpanderExpanded = IsSensorTypeExpanded = IsLabelExpanded = IsLoggingModeExpanded =
                    IsCustomSelected = IsOccupancyAdvancedSensorPropertiesVisible = IsLightAdvancedSensorPropertiesVisible = IsEventAdvancedSensorPropertiesVisible = false;
                    LoggingDuration = AppUtilities.CalculateLoggingDuration(GalraLio.Session.ConnectedDevice.Device);
                }
            }
        }


        bool _isEventAdvancedSensorPropertiesVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is advanced sensor properties visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is advanced sensor properties visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsEventAdvancedSensorPropertiesVisible
        {
            get => _isEventAdvancedSensorPropertiesVisible;
            set
            {
                if (SetProperty(ref _isEventAdvancedSensorPropertiesVisible, value))
                {
                    _logger.Information($"Event Advanced Sensor Properties visibility changed to: {value.ToString()}");
                }
            }
        }

        bool _isLightAdvancedSensorPropertiesVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is advanced sensor light properties visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is advanced sensor light properties visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsLightAdvancedSensorPropertiesVisible
        {
            get => _isLightAdvancedSensorPropertiesVisible;
            set
            {
                if (SetProperty(ref _isLightAdvancedSensorPropertiesVisible, value))
                {
                    _logger.Information($"Light Advanced Sensor Properties visibility changed to: {value.ToString()}");
                }
            }
        }
        bool _isOccupancyAdvancedSensorPropertiesVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is advanced sensor occupancy properties visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is advanced sensor occupancy properties visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsOccupancyAdvancedSensorPropertiesVisible
        {
            get => _isOccupancyAdvancedSensorPropertiesVisible;
            set
            {
                if (SetProperty(ref _isOccupancyAdvancedSensorPropertiesVisible, value))
                {
                    _logger.Information($"Occupancy Advanced Sensor Properties visibility changed to: {value.ToString()}");
                }
            }
        }

        bool _isLightAdvancedSensorPropertiesExpanded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is light advanced sensor properties expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is light advanced sensor properties expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsLightAdvancedSensorPropertiesExpanded
        {
            get => _isLightAdvancedSensorPropertiesExpanded;
            set
            {
                if (SetProperty(ref _isLightAdvancedSensorPropertiesExpanded, value) & value)
                {
                    IsLabelExpanded = IsMeasurementExpanded = IsStateDescriptionExpanded = IsLcdExpanded = IsLoggingModeExpanded = false;
                }
            }
        }

        bool _iskWhExpanderVisible;

        /// <summary>
        /// Shown together with the pulse series expander only for raw pulse (index 2), from the
        /// SensorTypeIndex setter and the raw pulse branch of
        /// OnInternalExternalLoggingOptionSelected.
        /// </summary>
        public bool IskWhExpanderVisible
        {
            get => _iskWhExpanderVisible;
            set => SetProperty(ref _iskWhExpanderVisible, value);
        }

        bool _isPulseExpanderVisible;

        public bool IsPulseExpanderVisible
        {
            get => _isPulseExpanderVisible;
            set => SetProperty(ref _isPulseExpanderVisible, value);
        }

        bool _isLCDDescriptionForStateRuntimeVisible;

        public bool IsLCDDescriptionForStateRuntimeVisible
        {
            get => _isLCDDescriptionForStateRuntimeVisible;
            set => SetProperty(ref _isLCDDescriptionForStateRuntimeVisible, value);
        }

        bool _isPulseCreateEnabled;

        public bool IsPulseCreateEnabled
        {
            // Both create flags start true in LoadInternalExternalLoggingOptions and are
            // recomputed from the series count whenever a series is added or deleted; for kWh the
            // limit is fewer than 10.
            get => _isPulseCreateEnabled;
            set => SetProperty(ref _isPulseCreateEnabled, value);
        }

        bool _iskWhCreateEnabled;

        public bool IskWhCreateEnabled
        {
            get => _iskWhCreateEnabled;
            set => SetProperty(ref _iskWhCreateEnabled, value);
        }

        int _channelId;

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
        /// Gets the lockout time range.
        /// </summary>
        /// <value>The lockout time range.</value>
        public string LockoutTimeRange => string.Format(AppResources.LockoutTimeRange, MultiplyerPerMiliSecValue, MinLockOutTimeValue, MaxLockOutTimeValue);

        int _maxLengthOfLCDSensorUnits;

        /// <summary>
        /// Gets or sets the maximum length of LCD sensor units.
        /// </summary>
        /// <value>The maximum length of the LCD sensor units.</value>
        public int MaxLengthOfLCDSensorUnits
        {
            // Three characters, set in LoadInternalExternalLoggingOptions; this matches the width
            // to which units are cut for the LCD throughout the class.
            get => _maxLengthOfLCDSensorUnits;
            set => SetProperty(ref _maxLengthOfLCDSensorUnits, value);
        }

        int _maxLengthOfUnits;

        /// <summary>
        /// Gets or sets the maximum length of units.
        /// </summary>
        /// <value>The maximum length of the units.</value>
        public int MaxLengthOfUnits
        {
            get => _maxLengthOfUnits;
            set => SetProperty(ref _maxLengthOfUnits, value);
        }

        double _minLockOutTimeValue;

        /// <summary>
        /// Gets or sets the minimum lock out time value.
        /// </summary>
        /// <value>The minimum lock out time value.</value>
        public double MinLockOutTimeValue
        {
            // LoadInternalExternalLoggingOptions fixes the lockout minimum, maximum and multiplier
            // at 1, 10 and 100, and they are formatted into LockoutTimeRange. MaxLockOutTimeValue
            // also divides the raw pulse steps to give the highest pulse rate.
            get => _minLockOutTimeValue;
            set => SetProperty(ref _minLockOutTimeValue, value);
        }

        double _maxLockOutTimeValue;

        /// <summary>
        /// Gets or sets the maximum lock out time value.
        /// </summary>
        /// <value>The maximum lock out time value.</value>
        public double MaxLockOutTimeValue
        {
            get => _maxLockOutTimeValue;
            set => SetProperty(ref _maxLockOutTimeValue, value);
        }

        double _multiplyerPerMiliSecValue;

        /// <summary>
        /// Gets or sets the multiplyer per mili sec value.
        /// </summary>
        /// <value>The multiplyer per mili sec value.</value>
        public double MultiplyerPerMiliSecValue
        {
            get => _multiplyerPerMiliSecValue;
            set => SetProperty(ref _multiplyerPerMiliSecValue, value);
        }

        /// <summary>
        /// Minimum value for Pulse
        /// </summary>
        double _minPulsePerSecValue;

        /// <summary>
        /// Gets or sets the minimum pulse per sec value.
        /// </summary>
        /// <value>The minimum pulse per sec value.</value>
        public double MinPulsePerSecValue
        {
            get => _minPulsePerSecValue;
            set
            {
                // PulseRange is reformatted only when a bound actually changes.
                if (SetProperty(ref _minPulsePerSecValue, value))
                {
                    UpdatePulseRange();
                }
            }
        }

        /// <summary>
        /// Maximum value for Pulse
        /// </summary>
        double _maxPulsePerSecValue;

        /// <summary>
        /// Gets or sets the maximum pulse per sec value.
        /// </summary>
        /// <value>The maximum pulse per sec value.</value>
        public double MaxPulsePerSecValue
        {
            get => _maxPulsePerSecValue;
            set
            {
                if (SetProperty(ref _maxPulsePerSecValue, value))
                {
                    UpdatePulseRange();
                }
            }
        }

        string _pulseRange;

        /// <summary>
        /// Gets or sets the pulse range.
        /// </summary>
        /// <value>The pulse range.</value>
        public string PulseRange
        {
            // Formatted by UpdatePulseRange from the current minimum and maximum pulse rate.
            get => _pulseRange;
            set => SetProperty(ref _pulseRange, value);
        }

        TimeSpan _timeInterval;

        /// <summary>
        /// Gets or sets the time interval.
        /// </summary>
        /// <value>The time interval.</value>
        public TimeSpan TimeInterval
        {
            get => _timeInterval;
            // Occupancy timeout. It is loaded from LockoutTime32 milliseconds, set from a preset
            // in OptionSelected, and saved back as milliseconds in Validate.
            set => SetProperty(ref _timeInterval, value);
        }

        bool _isMaximumPulseFrequencyEmpty;

        public bool IsMaximumPulseFrequencyEmpty
        {
            get => _isMaximumPulseFrequencyEmpty;
            // Validate fails raw pulse while the frequency box is empty.
            set => SetProperty(ref _isMaximumPulseFrequencyEmpty, value);
        }

        double _maximumPulseFrequency;

        /// <summary>
        /// Read-only. Its only writer is MaximumPulseFrequencyText, which keeps the parsed number
        /// unrounded even when the text is shortened: "2.346" is stored as 2.346 while the box
        /// shows "2.35".
        /// </summary>
        public double MaximumPulseFrequency => _maximumPulseFrequency;

        string _maximumPulseFrequencyText;

        /// <summary>
        /// Gets or sets the maximum pulse frequency as entered, limited to two decimals.
        /// </summary>
        public string MaximumPulseFrequencyText
        {
            get => _maximumPulseFrequencyText;
            set
            {
                // The empty flag is updated before parsing, so clearing the box marks it empty for
                // Validate while MaximumPulseFrequency keeps its last parsed number.
                IsMaximumPulseFrequencyEmpty = string.IsNullOrEmpty(value);
                // Text that does not parse under the invariant culture leaves the stored text and
                // the frequency unchanged; only the empty flag above reflects it.
                if (_maximumPulseFrequencyText != value && double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double frequency))
                {
                    _maximumPulseFrequency = frequency;
                    OnPropertyChanged(nameof(MaximumPulseFrequency));
                    IsErrorMessageVisible = frequency > MaxPulsePerSecValue || frequency < MinPulsePerSecValue;
                    const int decimals = 2;
                    // The pattern looks for a third decimal after the point: group 1 holds two
                    // decimals and group 2 the next digit.
                    var match = new Regex($@"\.(\d{{{decimals}}})(\d)").Match(value);
                    if (match.Success)
                    {
                        // A third digit of 5 or more rounds with Math.Round; otherwise the value
                        // is truncated as a decimal. So "2.346" becomes "2.35", "1.234" becomes
                        // "1.23", "1.230" becomes "1.23", and "1.2345" also becomes "1.23".
                        string roundedText = int.Parse(match.Groups[2].Value) >= 5
                            ? Math.Round(frequency, decimals).ToString($"F{decimals}", CultureInfo.InvariantCulture)
                            : (Math.Truncate((decimal)frequency * (decimal)Math.Pow(10, decimals)) / (decimal)Math.Pow(10, decimals)).ToString($"F{decimals}", CultureInfo.InvariantCulture);
                        if (value != roundedText)
                        {
                            SetProperty(ref _maximumPulseFrequencyText, roundedText);
                        }
                    }
                    else
                    {
                        // Input with at most two decimals is stored exactly as typed.
                        SetProperty(ref _maximumPulseFrequencyText, value);
                    }
                    // The mode is re-applied because the channel's bit size depends on
                    // MaximumPulseFrequency, and LoggingDuration is then recalculated from the
                    // updated device.
                    OnInternalExternalLoggingOptionSelected(selectedLoggingModeOption);
                    LoggingDuration = AppUtilities.CalculateLoggingDuration(GalraLio.Session.ConnectedDevice.Device);
                    // A pending error is cleared once the frequency is back in range.
                    if (IsError && !IsErrorMessageVisible)
                    {
                        IsError = false;
                        CompareErrorStateAndPublishMessage();
                    }
                }
            }
        }

        double _eventAdvancedStepperValue;

        public double EventAdvancedStepperValue
        {
            get
            {
                // The getter truncates and falls back to Min when the value lies outside Min..Max,
                // so 12.6 reads as 1 and 4.8 reads as 4. Validate multiplies this read value by
                // 100.
                var truncatedValue = Math.Truncate(_eventAdvancedStepperValue);
                return truncatedValue < Min || truncatedValue > Max ? Min : truncatedValue;
            }
            // While lockout is off, every assignment stores Min. That is why the constructor sets
            // IsLockOutTimeEnabled before it loads the step count.
            set => SetProperty(ref _eventAdvancedStepperValue, IsLockOutTimeEnabled ? value : Min);
        }

        double _oldEventAdvancedStepperValue;

        public double OldEventAdvancedStepperValue
        {
            get => _oldEventAdvancedStepperValue;
            // The step count saved when event lockout was switched off; 0 means none.
            set => SetProperty(ref _oldEventAdvancedStepperValue, value);
        }

        bool _isEventAdvancedErrorMessageVisible;

        public bool IsEventAdvancedErrorMessageVisible
        {
            get => _isEventAdvancedErrorMessageVisible;
            set => SetProperty(ref _isEventAdvancedErrorMessageVisible, value);
        }

        bool _isErrorMessageVisible;

        public bool IsErrorMessageVisible
        {
            get => _isErrorMessageVisible;
            // Range error for the pulse frequency, set by the frequency text, the raw pulse
            // stepper and the raw pulse lockout switch. Validate fails raw pulse while it is true.
            set => SetProperty(ref _isErrorMessageVisible, value);
        }

        bool _isStateEventLCDVisible;

        public bool IsStateEventLCDVisible
        {
            get => _isStateEventLCDVisible;
            set => SetProperty(ref _isStateEventLCDVisible, value);
        }

        int _maxLengthOfMeasurement;

        public int MaxLengthOfMeasurement
        {
            get => _maxLengthOfMeasurement;
            set => SetProperty(ref _maxLengthOfMeasurement, value);
        }

        int _maxLengthOfLabel;

        public int MaxLengthOfLabel
        {
            get => _maxLengthOfLabel;
            set => SetProperty(ref _maxLengthOfLabel, value);
        }

        int _maxLengthOfCustom;

        public int MaxLengthOfCustom
        {
            get => _maxLengthOfCustom;
            set => SetProperty(ref _maxLengthOfCustom, value);
        }

        string _customOffDescription;

        public string CustomOffDescription
        {
            get => _customOffDescription;
            set => SetProperty(ref _customOffDescription, value);
        }

        string _lCDDescription;

        public string LCDDescription
        {
            get => _lCDDescription;
            set => SetProperty(ref _lCDDescription, value);
        }

        string _lCDRawPulseSensorUnits;

        public string LCDRawPulseSensorUnits
        {
            get => _lCDRawPulseSensorUnits;
            set => SetProperty(ref _lCDRawPulseSensorUnits, value);
        }

        string _customOnDescription;

        public string CustomOnDescription
        {
            get => _customOnDescription;
            set => SetProperty(ref _customOnDescription, value);
        }

        string _customLabelOffOrOpen;

        public string CustomLabelOffOrOpen
        {
            get => _customLabelOffOrOpen;
            set => SetProperty(ref _customLabelOffOrOpen, value);
        }

        string _customLabelOnOrClosed;

        public string CustomLabelOnOrClosed
        {
            get => _customLabelOnOrClosed;
            set => SetProperty(ref _customLabelOnOrClosed, value);
        }

        bool isCustomizeSelected;

        public bool IsCustomizeSelected
        {
            // Marks the custom timeout entry. It is set when the preset list finds no match before
            // the custom entry or when the user picks it, and cleared by picking any preset.
            get => isCustomizeSelected;
            set => SetProperty(ref isCustomizeSelected, value);
        }

        public ObservableCollection<DerivedSeriesItem> KwhDerivedSeriesList { get; set; }

        public ObservableCollection<DerivedSeriesItem> PulseDerivedSeriesList { get; set; }

        /// <summary>
        /// Derived series that can be shown on the LCD: the energy series of each kWh model that
        /// has energy enabled, and every pulse series. ConfigureLcdDisplay chooses its layout by
        /// the count of this list.
        /// </summary>
        public List<DerivedSeriesItem> CombinedDerivedSeriesList { get; set; }

        private ObservableCollection<KwhScalingAssistantModel> _kwhScalingAssistantModelList;

        public ObservableCollection<KwhScalingAssistantModel> KwhScalingAssistantModelList
        {
            get => _kwhScalingAssistantModelList;
            set => SetProperty(ref _kwhScalingAssistantModelList, value);
        }

        private ObservableCollection<PulseScalingAssistantModel> _pulseScalingAssistantModelList;

        public ObservableCollection<PulseScalingAssistantModel> PulseScalingAssistantModelList
        {
            get => _pulseScalingAssistantModelList;
            set => SetProperty(ref _pulseScalingAssistantModelList, value);
        }

        private List<KwhScalingAssistantModel> _kwhScalingAssistantModelListForDATag;

        /// <summary>
        /// Models that Validate saves to the device's KwhScalingAssistantModelList. The receive and
        /// delete handlers keep this list in step with the series lists.
        /// </summary>
        public List<KwhScalingAssistantModel> KwhScalingAssistantModelListForDATag
        {
            get => _kwhScalingAssistantModelListForDATag;
            set => SetProperty(ref _kwhScalingAssistantModelListForDATag, value);
        }

        private List<PulseScalingAssistantModel> _pulseScalingAssistantModelListForDATag;

        public List<PulseScalingAssistantModel> PulseScalingAssistantModelListForDATag
        {
            get => _pulseScalingAssistantModelListForDATag;
            set => SetProperty(ref _pulseScalingAssistantModelListForDATag, value);
        }

        private List<KwhScalingAssistantModel> _extractedKwhScalingAssistantModelListForDATag;

        /// <summary>
        /// Models read from the device during loading, before they are merged into the working
        /// lists.
        /// </summary>
        public List<KwhScalingAssistantModel> ExtractedKwhScalingAssistantModelListForDATag
        {
            get => _extractedKwhScalingAssistantModelListForDATag;
            set => SetProperty(ref _extractedKwhScalingAssistantModelListForDATag, value);
        }

        private List<PulseScalingAssistantModel> _extractedPulseScalingAssistantModelListForDATag;

        public List<PulseScalingAssistantModel> ExtractedPulseScalingAssistantModelListForDATag
        {
            get => _extractedPulseScalingAssistantModelListForDATag;
            set => SetProperty(ref _extractedPulseScalingAssistantModelListForDATag, value);
        }

        private bool _loggingAlwaysEnabled;

        public bool LoggingAlwaysEnabled
        {
            get => _loggingAlwaysEnabled;
            set => SetProperty(ref _loggingAlwaysEnabled, value);
        }

        public ICommand InternalExternalLoggingOptionCommand { get; set; }
        public ICommand OnOffTypeSelectedCommand { get; set; }
        public ICommand InternalExternalValueUpdatedCommand { get; private set; }
        public ICommand SelectTimeoutValueMethodCommand { get; set; }
        public ICommand KwhSeriesEditCommand { get; set; }
        public ICommand KwhSeriesDeleteCommand { get; set; }
        public ICommand KwhSeriesCreateCommand { get; set; }
        public ICommand PulseSeriesEditCommand { get; set; }
        public ICommand PulseSeriesDeleteCommand { get; set; }
        public ICommand PulseSeriesCreateCommand { get; set; }
        public Action<IInternalExternalConfiguration> InternalExternalConfigurationChanged { get; set; }
        public IDevice device { get; private set; }
        private DerivedSeriesItem _combinedDerivedSeriesSelected;

        /// <summary>
        /// Shared bounds of both lockout steppers, 1 to 10 steps. The steppers hold steps, and
        /// Validate writes steps × 100 as LockOutTime.
        /// </summary>
        public double StepBy { get; set; } = 1;
        public double Min { get; set; } = 1;
        public double Max { get; set; } = 10;
        /// <summary>
        /// Integer value of the chosen logging mode, compared against InternalLoggingType members
        /// to choose the panels and sensor ids.
        /// </summary>
        public int InternalLoggingSelected;
        public Dictionary<string, object> Config { get; private set; }
        private readonly int _ordinal;

        /// <summary>
        /// Gets the ordinal.
        /// </summary>
        public int Ordinal => _ordinal;

        private double _incrementStepperMin = double.NegativeInfinity;
        private double _incrementStepperMax = double.PositiveInfinity;

        private bool _isEnabled = true;
        /// <summary>
        /// Validate returns true without writing anything while this is false.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }
        /// <summary>
        /// The config must provide PropertyName, Ordinal, DisplayName and LoggingAlwaysEnabled,
        /// plus the section named by PropertyName; the occupancy display name also needs
        /// SingleIntervalOptions.
        /// </summary>
        public InternalExternalLoggingTypeViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            // Loading starts with publishing suppressed and rendering off; both are released at
            // the end of the deferred block below.
            _isPageRendered = false;
            _suppressPublish = true;
            MaximumTime = new TimeSpan(0, 15, 0);
            MinimumTime = new TimeSpan(0, 0, 1);
            // Scaling-assistant results arrive as model messages and are merged by Id into the
            // series lists.
            LorraVex.NorsaFen.Current.Subscribe<KwhScalingAssistantModel>(OnKwhScalingAssistantModelReceived);
            LorraVex.NorsaFen.Current.Subscribe<PulseScalingAssistantModel>(OnPulseScalingAssistantModelReceived);
            // UpdateLoggingMode and UpdateLcdPercentTime come from other sections and are applied
            // with publishing suppressed.
            LorraVex.NorsaFen.Current.Subscribe<UpdateLoggingMode>(OnLoggingModeReceived);
            LorraVex.NorsaFen.Current.Subscribe<UpdateLcdPercentTime>(OnLcdPercentTimeReceived);
            // A device configuration change runs UpdateValues, which refreshes the bit size and
            // logging duration.
            GalraLio.AppMessenger.Subscribe<DeviceConfigurationValuesUpdatedMessage>(UpdateValues);
            // PropertyName must be a List<object>; its first element names this section and is
            // also used as a key into config.
            _propertyName = ((List<object>)config["PropertyName"]).First().ToString();
            Config = config;
            // Ordinal identifies the channel: it selects the channel and sensor port, becomes
            // GroupIndex Ordinal - 1, and is compared with the device's LockoutMap.
            _ordinal = Convert.ToInt32(config["Ordinal"]);
            KwhSeriesEditCommand = new Command<DerivedSeriesItem>(OnKwhSeriesEdit);
            KwhSeriesDeleteCommand = new Command<DerivedSeriesItem>(OnKwhSeriesDelete);
            KwhSeriesCreateCommand = new Command(OnKwhSeriesCreate);
            // The connected device and this section's channel are captured once here. Later writes
            // replace channel objects inside device.Properties, looked up by channel.ChannelId.
            device = GalraLio.Session.ConnectedDevice.Device;
            (IChannel, ISensorPort) AMX = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal);
            channel = AMX.Item1;
            PulseSeriesEditCommand = new Command<DerivedSeriesItem>(OnPulseSeriesEdit);
            PulseSeriesDeleteCommand = new Command<DerivedSeriesItem>(OnPulseSeriesDelete);
            PulseSeriesCreateCommand = new Command(OnPulseSeriesCreate);
            SelectTimeoutValueMethodCommand = new Command<IOptionItem>(OptionSelected);
            _logger = LorraVex.NorsaFen.Current.GetInstance<ILogger>(string.Empty);
            KwhDerivedSeriesList = new ObservableCollection<DerivedSeriesItem>();
            PulseDerivedSeriesList = new ObservableCollection<DerivedSeriesItem>();
            CombinedDerivedSeriesList = new List<DerivedSeriesItem>();
            KwhScalingAssistantModelList = new ObservableCollection<KwhScalingAssistantModel>();
            PulseScalingAssistantModelList = new ObservableCollection<PulseScalingAssistantModel>();
            KwhScalingAssistantModelListForDATag = new List<KwhScalingAssistantModel>();
            PulseScalingAssistantModelListForDATag = new List<PulseScalingAssistantModel>();
            ExtractedKwhScalingAssistantModelListForDATag = new List<KwhScalingAssistantModel>();
            ExtractedPulseScalingAssistantModelListForDATag = new List<PulseScalingAssistantModel>();
            _ordinal = int.Parse(Config["Ordinal"].ToString());
            // The cast requires the channel for this ordinal to be a UX90Channel. ux90Channel is
            // later replaced by clones whenever the mode changes.
            ux90Channel = (UX90Channel)channel;
            InternalExternalLoggingOptionCommand = new Command<IOptionItem>(OnInternalExternalLoggingOptionSelected);
            OnOffTypeSelectedCommand = new Command<IOptionItem>(OnOffTypeSelected);
            SensorTypeValue = AppResources.SensorTypeNotSelected;
            IsIncrementEnabled = true;
            StateDescription = AppResources.ConfigNameStateDescPercenTime;
            // The rest of the load runs after a 200 ms delay and is marshalled onto the main
            // thread, so it happens after the constructor returns. Until it finishes, properties
            // hold the defaults set above, and the three subscriptions at the end of the
            // constructor are already registered.
            Task.Run(async () =>
            {
                await Task.Delay(200).ContinueWith((_) =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        _logger.Information($"Initial LoggingEnabled: {ux90Channel.IsLoggingEnabled} for property : {_propertyName}");
                        // Applied while _suppressPublish is still set, so no UpdateLoggingMode is
                        // sent. For the four model numbers checked in the setter, the channel
                        // write and state-event status still happen; ConfigureLcdDisplay stays
                        // idle because _isPageRendered is false.
                        IsLoggingEnabled = ux90Channel.IsLoggingEnabled;
                        IsMeasurementExpanded = IsLabelExpanded = IsStateDescriptionExpanded = IsLoggingModeExpanded = false;

                        if (channel is UX90Channel ch)
                        {
                            LoadInternalExternalLoggingOptions(config);

                            // Scaling-assistant models stored on the device first get their option
                            // lists, then are merged through the same handlers used for popup
                            // results, which rebuilds their derived series and combined LCD
                            // entries.
                            if (GalraLio.Session.ConnectedDevice.Device.Properties.KwhScalingAssistantModelList is not null && GalraLio.Session.ConnectedDevice.Device.Properties.KwhScalingAssistantModelList.Value is not null)
                            {
                                ExtractedKwhScalingAssistantModelListForDATag = GalraLio.Session.ConnectedDevice.Device.Properties.KwhScalingAssistantModelList.Value;
                                if (ExtractedKwhScalingAssistantModelListForDATag is not null)
                                {
                                    foreach (var model in ExtractedKwhScalingAssistantModelListForDATag)
                                    {
                                        ExtractingKwhDataAssistantData(model);
                                        OnKwhScalingAssistantModelReceived(model);
                                    }

                                    // KwhDerivedSeriesList is a plain auto-property, so the change
                                    // is raised by hand.
                                    OnPropertyChanged(nameof(KwhDerivedSeriesList));
                                }
                            }

                            if (GalraLio.Session.ConnectedDevice.Device.Properties.PulseScalingAssistantModelList is not null && GalraLio.Session.ConnectedDevice.Device.Properties.PulseScalingAssistantModelList.Value is not null)
                            {
                                ExtractedPulseScalingAssistantModelListForDATag = GalraLio.Session.ConnectedDevice.Device.Properties.PulseScalingAssistantModelList.Value;
                                if (ExtractedPulseScalingAssistantModelListForDATag != null)
                                {
                                    foreach (var model in ExtractedPulseScalingAssistantModelListForDATag)
                                    {
                                        ExtractingPulseDataAssistantData(model);
                                        OnPulseScalingAssistantModelReceived(model);
                                    }

                                    OnPropertyChanged(nameof(PulseDerivedSeriesList));
                                }
                            }

                            // Must be set before the sensor-type switch below, which indexes the
                            // scaling arrays with it.
                            IndexForSensorType = ux90Channel.ScalingSelector;
                            LcdScaleForAhVarhWh = ux90Channel.LCDScale;
                            // Only sensor id 168 keeps the stored pulse frequency, shown as "0.01"
                            // when it is 0; every other sensor id starts from "4". Going through
                            // the text setter also sets MaximumPulseFrequency and the range error.
                            MaximumPulseFrequencyText = ux90Channel.ConfiguredSensorId == 168 ? ux90Channel.MaxPulseFrequency == 0 ? "0.01" : ux90Channel.MaxPulseFrequency.ToString(CultureInfo.InvariantCulture) : "4";
                            IncrementStepperValue = ux90Channel.EventValue;
                            // With publishing suppressed, the units setter stores the text but
                            // does not derive or broadcast LCDSensorUnits.
                            UnitsValue = ux90Channel.ChannelUnit ?? string.Empty;

                            // Order matters here. For LowHigh, the lockout flag is set before the
                            // step count, because the setter stores Min while lockout is off. For
                            // Pulse, the count is set first, so that switching lockout on computes
                            // the rate limit from it and switching it off saves it in
                            // OldRawPulseStepperValue. LockOutTime holds steps × 100, so 300 loads
                            // as 3.
                            if (ux90Channel.UX90ChannelType == UX90ChannelType.LowHigh)
                            {
                                // Lockout is on for this section only when the device's LockoutMap
                                // names this ordinal.
                                IsLockOutTimeEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.LockoutMap.Value == _ordinal;
                                EventAdvancedStepperValue = ux90Channel.LockOutTime / 100;
                            }
                            else if (ux90Channel.UX90ChannelType == UX90ChannelType.Pulse)
                            {
                                RawPulseStepperValue = ux90Channel.LockOutTime / 100;
                                IsRawPulseLockOutTimeEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.LockoutMap.Value == _ordinal;
                            }

                            #region Sensor Type

                            // The configured sensor id decides the sensor-type label and index;
                            // aPULSE and unknown ids leave the label as not selected and the index
                            // at 0.
                            var selectedReportUnit = ux90Channel.ConfiguredSensorId;
                            float[] amp = OnsetFlyoutMenu.AmpHours;
                            float[] kwh = OnsetFlyoutMenu.RealReactiveEnergy;
                            switch (selectedReportUnit)
                            {
                                case SensorSpec.aRAW_PULSE:
                                    SensorTypeValue = AppResources.RawPulse;
                                    SensorTypeIndex = 2;
                                    break;
                                case SensorSpec.aPULSE:
                                    break;
                                case SensorSpec.aTMINOL130:
                                    SensorTypeValue = AppResources.TMinol130;
                                    SensorTypeIndex = 5;
                                    break;
                                case SensorSpec.aREAL_ENERGY:
                                    // The scaling factor shown in the label is the entry of the
                                    // energy or amp-hour array at IndexForSensorType.
                                    var selectedRealEnergy = kwh.ElementAt(IndexForSensorType);
                                    SensorTypeValue = string.Format(AppResources.SensorTypeWithScaling, AppResources.SensorTypeSubItemWithoutUnits, AppResources.RealEnergyUnit, selectedRealEnergy, AppResources.RealEnergyUnit);
                                    SensorTypeIndex = 4;
                                    break;
                                case SensorSpec.aREACTIVE_ENERGY:
                                    var selectedReactiveEnergy = kwh.ElementAt(IndexForSensorType);
                                    SensorTypeValue = string.Format(AppResources.SensorTypeWithScaling, AppResources.SensorTypeSubItemWithoutUnits, AppResources.ReactiveEnergyUnit, selectedReactiveEnergy, AppResources.ReactiveEnergyUnit);
                                    SensorTypeIndex = 3;
                                    break;
                                case SensorSpec.aAMP_HOURS:
                                    var selectedAmpHours = amp.ElementAt(IndexForSensorType);
                                    SensorTypeValue = string.Format(AppResources.SensorTypeWithScaling, AppResources.SensorTypeSubItemWithoutUnits, AppResources.AmpHoursUnit, selectedAmpHours, AppResources.AmpHoursUnit);
                                    SensorTypeIndex = 1;
                                    break;
                            }

                            // In view mode the exclusive-open rule is skipped, so both series
                            // expanders open when they have entries.
                            if (IsViewMode && SensorTypeIndex == 2)
                            {
                                IskWhExpanderExpanded = KwhDerivedSeriesList.Count > 0;
                                IsPulseExpanderExpanded = PulseDerivedSeriesList.Count > 0;
                            }

                            #endregion Sensor Type

                            MeasurementValue = ux90Channel.ChannelEventName ?? string.Empty;
                            LabelValue = ux90Channel.ChannelLabel ?? string.Empty;
                            // A channel without a UX90ChannelType has its mode parsed from its
                            // Type string, which must name a UX90ChannelType member. The selection
                            // also checks the matching option and runs
                            // OnInternalExternalLoggingOptionSelected.
                            if (ux90Channel.UX90ChannelType == default(UX90ChannelType))
                            {
                                SelectInternalExternalLoggingOption((UX90ChannelType)Enum.Parse(typeof(UX90ChannelType), ux90Channel.Type));
                            }
                            else
                            {
                                SelectInternalExternalLoggingOption(ux90Channel.UX90ChannelType);

                            }
                            SelectOnOffTypeOption(ux90Channel);
                            // The advanced light and occupancy panels are shown according to the
                            // DisplayName key in the config.
                            IsLightAdvancedSensorPropertiesVisible = Config["DisplayName"].ToString() == "ConfigNameInternalLight" || Config["DisplayName"].ToString() == "ConfigNameInternalMotorSensorLogging";
                            IsOccupancyAdvancedSensorPropertiesVisible = Config["DisplayName"].ToString() == "ConfigNameOccupancyLogging";
                            // Restores the channel's saved percent/time choice; publishing is
                            // still suppressed, so nothing is broadcast.
                            SelectLCDStateRuntimeOption(ux90Channel);
                            // When the channel has a type, this replaces the enum name set by
                            // SelectInternalExternalLoggingOption with the option's display text.
                            StateLoggingTypeValue = ux90Channel.UX90ChannelType != default(UX90ChannelType) ? InternalExternalLoggingOptions.FirstOrDefault(x => (int)x.Value == (int)ux90Channel.UX90ChannelType).Option : ux90Channel.Type;
                        }

                        // From here on, SetLCDSensorUnits and ConfigureLcdDisplay take effect.
                        _isPageRendered = true;

                        SetLCDSensorUnits(SensorTypeIndex);
                        // For modes other than Pulse, the channel's stored LCD unit overrides
                        // whatever SetLCDSensorUnits derived.
                        if (StateLoggingTypeValue != AppResources.ConfigNamePulse)
                        {
                            LCDSensorUnits = ux90Channel.LCDUnit;
                        }
                        ConfigureLcdDisplay();
                        
                        // For Pulse, the stored unit and scale pick which combined series the LCD
                        // shows.
                        if(StateLoggingTypeValue == AppResources.ConfigNamePulse)
                        {
                            LCDRawPulseSensorUnits = ux90Channel.LCDUnit;
                            LCDScale = ux90Channel.LCDScale;
                            UpdateSeriesNamesBasedOnLcdScaleAndRawPulseUnits();
                        }
                        OnPropertyChanged(nameof(LockoutTimeRange));
                        OnPropertyChanged(nameof(IsViewMode));
                        // Publishing resumes only after the load, so none of the writes above
                        // reach other sections as user changes.
                        _suppressPublish = false;
                    });
                });
            });
            // LCD unit and scale messages write LCDSensorUnits, LCDRawPulseSensorUnits and
            // LCDScale directly, without republishing.
            LorraVex.NorsaFen.Current.Subscribe<UpdateLcdSensorUnits>(OnUpdateLcdSensorUnits);
            LorraVex.NorsaFen.Current.Subscribe<UpdateLcdRawPulseSensorUnits>(OnUpdateLcdRawPulseSensorUnits);
            LorraVex.NorsaFen.Current.Subscribe<UpdateLcdScaleForSeries>(OnUpdateLcdScaleForSeries);
        }

        void OptionSelected(IOptionItem selectedItem)
        {
            // A Value of 0 is the custom interval: it only marks custom as selected and leaves
            // TimeInterval as it was. The (double) unbox matches the double values built in
            // GetAdvanceSensorTimeoutIntervalOptions.
            if ((double)selectedItem.Value == 0)
            {
                IsCustomizeSelected = true;
                return;
            }
            
            if (IsCustomizeSelected)
            {
                IsCustomizeSelected = false;
            }
            
            // Preset values are seconds, so 300 gives a five-minute TimeInterval, which Validate
            // saves as 300000 milliseconds in LockoutTime32.
            TimeInterval = TimeSpan.FromSeconds((double)selectedItem.Value);
        }
        
        /// <summary>
        /// Each option's Value is the mode's int. Its IsCheckVisible flag marks the selected mode,
        /// and the channel type is read from that checked option.
        /// </summary>
        public ObservableCollection<IOptionItem> InternalExternalLoggingOptions
        {
            get => _internalExternalLoggingOptions;
            set => SetProperty(ref _internalExternalLoggingOptions, value);
        }
        private ObservableCollection<IOptionItem> _internalExternalLoggingOptions;

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>The channel.</value>
        public IChannel channel { get; private set; }

        /// <summary>
        /// Gets or sets the ux90 channel.
        /// </summary>
        /// <value>The ux90 channel.</value>
        public UX90Channel ux90Channel { get; private set; }

        /// <summary>
        /// Called once, from the deferred load, while publishing is suppressed and before
        /// _isPageRendered is set.
        /// </summary>
        void LoadInternalExternalLoggingOptions(Dictionary<string, object> config)
        {
            // Existing positive step values are kept; others become 1.
            RawPulseStepperValue = RawPulseStepperValue > 0 ? RawPulseStepperValue : 1;
            IncrementStepperValue = IncrementStepperValue > 0 ? IncrementStepperValue : 1;
            // The lockout range is 1 to 10 steps with multiplier 100, formatted by
            // LockoutTimeRange, and the pulse rate range is 0.01 to 50 per second, formatted by
            // PulseRange through the two setters.
            MultiplyerPerMiliSecValue = 100;
            MinLockOutTimeValue = 1;
            MaxLockOutTimeValue = 10;
            MinPulsePerSecValue = 0.01;
            MaxPulsePerSecValue = 50;
            IsPulseCreateEnabled = IskWhCreateEnabled = true;
            // The internal section shows the state/runtime LCD text with label, measurement and
            // state description, and keeps the sensor type and series panels hidden.
            if (_propertyName == "InternalLoggingType")
            {
                IsLCDEventEntryVisible = false;
                LCDDescription = string.Format(AppResources.LCDDescriptionForStateRuntime, AppResources.ConfigNameState, AppResources.ConfigNameRuntime);
                IsStateEventLCDVisible = IsInternalLoggingEnabled = true;
                IsLCDDescriptionForStateRuntimeVisible = IsLabelVisible = IsMeasurementVisible = IsStateDescriptionVisible = true;
                IsSensorTypeExpanderEnabled = IsPulseExpanderVisible = IsRawPulseLCDVisible = IskWhExpanderVisible = false;
                CustomLabelOffOrOpen = AppResources.ButtonNameOpen;
                CustomLabelOnOrClosed = AppResources.ButtonClose;
            }
            else if (_propertyName == "ExternalLoggingType")
            {
                // The external section starts with the pulse LCD text and raw pulse units when
                // none are set, and enables the sensor type expander; the measurement and state
                // description panels stay hidden.
                LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNamePulse);
                LCDSensorUnits = LCDRawPulseSensorUnits = string.IsNullOrEmpty(LCDRawPulseSensorUnits) ? AppResources.RawPulseSensorUnits : LCDRawPulseSensorUnits;
                IsLabelVisible = IsSensorTypeExpanderEnabled = IsInternalLoggingEnabled = IsLCDEventEntryVisible = IsStateEventLCDVisible = true;
                IsLCDEventEntryEnabled = IsLCDDescriptionForStateRuntimeVisible = IsExternalLoggingEnabled = false;
                IsRawPulseLCDVisible = IsStateDescriptionVisible = IsLCDEventEntryEnabled = IsMeasurementVisible = false;
            }
            var configSection = _propertyName == "ExternalLoggingType" ? Config["ExternalLoggingType"] : Config["InternalLoggingType"];
            // The display text of every named mode is joined with "/" for StateLoggingType, so
            // modes whose resources read A and B give "A/B"; entries without a Name are skipped.
            if (config[_propertyName] is IEnumerable<object> configItems)
            {
                List<string> loggingModeStringList = [];
                foreach (var configItem in configItems)
                {
                    if (configItem is Dictionary<string, object> loggingMode && loggingMode.TryGetValue("Name", out object? nameValueObj))
                    {
                        string? nameValue = nameValueObj?.ToString();
                        if (!string.IsNullOrEmpty(nameValue))
                        {
                            string resourceName = ResourceLoader.GetResource(nameValue);
                            loggingModeStringList.Add(resourceName);
                        }
                    }
                }
                StateLoggingType = string.Join("/", loggingModeStringList);
            }
            // Each mode entry needs a string Name and a Value that parses as an int. That Value is
            // what InternalLoggingSelected and the channel's UX90ChannelType are cast from.
            var internalExternalLoggingOptions = from loggingMode in
                                                     (configSection as List<object>)!
                                                 let name = ((Dictionary<string, object>)loggingMode)["Name"] as string
                                                 let resource = ResourceLoader.GetResource(name)
                                                 let value = int.Parse(((Dictionary<string, object>)loggingMode)["Value"].ToString())
                                                 select new OptionItem
                                                 {
                                                     Option = resource,
                                                     OptionKey = name,
                                                     Value = value
                                                 };

            InternalExternalLoggingOptions = new(internalExternalLoggingOptions);
            // With a Default key, the option whose text equals the current StateLoggingTypeValue
            // is pre-checked.
            if (Config.ContainsKey("Default"))
            {
                var selectedOption = InternalExternalLoggingOptions.FirstOrDefault(option => option.Option == StateLoggingTypeValue);
                if (selectedOption is not null)
                {
                    selectedOption.IsCheckVisible = true;
                }
            }

            #region Advance Sensor properties 

            // Every non-custom text must contain '/', since OnOffTypeSelected splits it into off
            // and on halves. The custom entry must stay last, because SelectOnOffTypeOption falls
            // back to the last entry.
            OnOffTypeOptions = new ObservableCollection<IOptionItem>(){
                new OptionItem{ Option=AppResources.ConfigOptionOffOn,Value = (int)OnOffType.OffOn },
                new OptionItem{ Option=AppResources.ConfigOptionUnOccupiedOccupied,Value= (int)OnOffType.UnOccupiedOccupied },
                new OptionItem{ Option=AppResources.ConfigOptionOpenClosed,Value = (int)OnOffType.OpenClosed},
                new OptionItem{ Option=AppResources.ConfigOptionLowHigh,Value = (int)OnOffType.LowHigh},
                new OptionItem{ Option=AppResources.ConfigOptioncustom,Value = (int)OnOffType.CustomerSupplied}
            };

            CalibrationMethodOptions = new ObservableCollection<IOptionItem>(){
                new OptionItem{ Option=AppResources.Calibratefromlogger, Value = (int)CalibrationMethod.CalibrationFromLogger },
                new OptionItem{ Option=AppResources.MaxSensitivity, Value = (int)CalibrationMethod.MaxSensitivity},
                new OptionItem{ Option=AppResources.MinSensitivity, Value = (int)CalibrationMethod.MinSensitivity}
            };

            #endregion

            // Time is index 0 and "%" is index 1, matching the LCDTouMode values.
            LCDStateRuntimeOptions = new ObservableCollection<string>() { AppResources.Time, "%" };
            
            if (Config["DisplayName"].ToString() == "ConfigNameOccupancyLogging")
            {
                GetAdvanceSensorTimeoutIntervalOptions(config);
            }

            // Defaults to Time; publishing is suppressed, so this does not broadcast.
            LCDStateRuntimeOptionsSelected = LCDStateRuntimeOptions.FirstOrDefault();
            MaxLengthOfMeasurement = 24;
            MaxLengthOfLabel = 30;
            MaxLengthOfCustom = 24;
            MaxLengthOfUnits = 10;
            LoggingDuration = AppUtilities.CalculateLoggingDuration(GalraLio.Session.ConnectedDevice.Device);
            MaxLengthOfLCDSensorUnits = 3;
            // LoggingAlwaysEnabled is required in config and must parse as a bool.
            LoggingAlwaysEnabled = bool.Parse(Config["LoggingAlwaysEnabled"].ToString());
        }

        /// <summary>
        /// Called only for the occupancy display name.
        /// </summary>
        private void GetAdvanceSensorTimeoutIntervalOptions(Dictionary<string, object> config)
        {
            // LockoutTime32 is in milliseconds; without it, TimeInterval keeps its current value.
            if (GalraLio.Session.ConnectedDevice.Device.Properties.TryGetValue("LockoutTime32", out IDeviceProperty property))
            {
                TimeInterval = TimeSpan.FromMilliseconds((int)((IDeviceProperty<int>)property).Value);
            }

            ObservableCollection<IOptionItem> timeoutValueOptions = [];
            dynamic configSection = config["SingleIntervalOptions"];
            bool foundSha;
            foundSha = false;
            foreach (var singleIntervalOption in (List<object>)configSection)
            {
                var name = (string)((Dictionary<string, object>)singleIntervalOption)["Name"];
                var resource = ResourceLoader.GetResource(name);
                var isChecked = false;
                double value = double.Parse(((Dictionary<string, object>)singleIntervalOption)["Value"].ToString());
                // A preset is checked when its seconds equal TimeInterval: 300000 ms gives 300 s
                // and checks the option whose Value is 300.
                if (value == TimeInterval.TotalSeconds)
                {
                    isChecked = true;
                    foundSha = true;
                }
                // The custom entry (Value 0) is checked when no entry before it matched, so its
                // place in the config list decides whether it acts as the fallback.
                if (value == 0d && !foundSha)
                {
                    isChecked = true;
                    IsCustomizeSelected = true;
                }
                timeoutValueOptions.Add(new OptionItem
                {
                    IsCheckVisible = isChecked,
                    Option = resource,
                    OptionKey = name,
                    Value = value,
                    OptionEnabled = true
                });
            }
            TimeoutValueOptions = timeoutValueOptions;
        }
        #region Private Methods

        /// <summary>
        /// Updates the sensor units on the LCD.
        /// </summary>
        /// <param name="units">The LCD sensor units message.</param>
        void OnUpdateLcdSensorUnits(UpdateLcdSensorUnits units)
        {
            LCDSensorUnits = units.LCDSensorUnits;
        }

        private void UpdateSeriesNamesBasedOnLcdScaleAndRawPulseUnits()
        {
            // Series that share the current LCDScale are the candidates. Among them, the one whose
            // upper-cased Units equal LCDRawPulseSensorUnits wins, since Validate stores LCDUnit
            // in upper case. Example: at scale 0.1, with series "gal" and "kwh" and stored unit
            // "GAL", the "gal" series is selected; with no unit match, the first candidate is
            // taken.
            List<DerivedSeriesItem> matchingItems = CombinedDerivedSeriesList.Where(x => x.LcdScale == LCDScale).ToList();
            if (matchingItems.Count > 0)
            {
                var item = matchingItems.Where(x => x.Units.ToUpper().Equals(LCDRawPulseSensorUnits)).ToList();
                CombinedDerivedSeriesSelected = item.FirstOrDefault() ?? matchingItems.FirstOrDefault() ?? CombinedDerivedSeriesSelected;
            }
            else
            {
                // With no candidate, FirstOrDefault on the empty list is null, so the current
                // selection is kept.
                CombinedDerivedSeriesSelected = matchingItems.FirstOrDefault() ?? CombinedDerivedSeriesSelected;
            }
            if (IsLoggingEnabled is true)
            {
                // The snapshot carries a new ObservableCollection built from
                // CombinedDerivedSeriesList, so receivers get their own collection holding the
                // same items.
                var updateLcdScale = new UpdateLcdScale
                {
                    IsStateEventLCDVisible = IsStateEventLCDVisible,
                    LCDDescription = LCDDescription,
                    LCDSensorUnits = LCDSensorUnits,
                    IsLCDDescriptionForStateRuntimeVisible = IsLCDDescriptionForStateRuntimeVisible,
                    LCDStateRuntimeOptionsSelected = LCDStateRuntimeOptionsSelected,
                    LCDStateRuntimeOptions = LCDStateRuntimeOptions,
                    IsLCDEventEntryEnabled = IsLCDEventEntryEnabled,
                    IsLCDEventEntryVisible = IsLCDEventEntryVisible,
                    IsRawPulseLCDVisible = IsRawPulseLCDVisible,
                    IsCombinedDerivedSeriesListVisible = IsCombinedDerivedSeriesListVisible,
                    CombinedDerivedSeriesList = new ObservableCollection<DerivedSeriesItem>(CombinedDerivedSeriesList),
                    CombinedDerivedSeriesSelected = CombinedDerivedSeriesSelected,
                    IsWithUnitsVisible = IsWithUnitsVisible,
                    LCDRawPulseSensorUnits = LCDRawPulseSensorUnits,
                };
                Messenger.Current.Publish(updateLcdScale);
            }
        }

        void OnUpdateLcdRawPulseSensorUnits(UpdateLcdRawPulseSensorUnits units)
        {
            LCDRawPulseSensorUnits = units.LcdRawPulseSensorUnits;
        }

        void OnUpdateLcdScaleForSeries(UpdateLcdScaleForSeries scale)
        {
            LCDScale = scale.LcdScale;
        }

        void ExtractingPulseDataAssistantData(PulseScalingAssistantModel pulseModel)
        {
            try
            {
                // Only models with parameters get Counts as their single raw series option.
                if (pulseModel is not null && string.IsNullOrEmpty(pulseModel.Params) is false)
                {
                    pulseModel.RawSeriesOptions = [AppResources.Counts];
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Error extracting Pulse Data Assistant data {ex}");
            }
        }

        void ExtractingKwhDataAssistantData(KwhScalingAssistantModel kwhModel)
        {
            try
            {
                // The pulse series is fixed to Counts, and the part and factor choices come from
                // ScalingAssistantModel's lists. A null model throws inside the try and is only
                // logged.
                kwhModel.PulseSeriesOptions = [AppResources.Counts];
                kwhModel.SelectedPulseSeries = kwhModel.PulseSeriesOptions.FirstOrDefault();

                kwhModel.WattNodeOptions = new ObservableCollection<string>(ScalingAssistantModel.WATTNODE_PARTS);
                kwhModel.VerisOptions = new ObservableCollection<string>(ScalingAssistantModel.VERIS_PARTS);
                kwhModel.KWhPulseOptions = new ObservableCollection<double>(ScalingAssistantModel.VERIS_FACTORS);
                kwhModel.OtherOptions = new ObservableCollection<string>(ScalingAssistantModel.OTHER_PARTS);
            }
            catch (Exception ex)
            {
                _logger.Error($"Error extracting Kwh Data Assistant data {ex}");
            }
        }

        private void UpdatePulseRange()
        {
           // For example, 0.01 and 3.33 are formatted into the PulseRange resource text.
           PulseRange = string.Format(AppResources.PulseRange, MinPulsePerSecValue, MaxPulsePerSecValue);
        }

        private void SelectLCDStateRuntimeOption(UX90Channel ux90Channel)
        {
            // LCDTouMode is an index into LCDStateRuntimeOptions, the inverse of the FindIndex in
            // Validate: 0 selects Time and 1 selects "%". A null mode keeps the default.
            if (ux90Channel.LCDTouMode.HasValue)
            {
                LCDStateRuntimeOptionsSelected = LCDStateRuntimeOptions[ux90Channel.LCDTouMode.Value];
            }
        }
        void OnLcdPercentTimeReceived(UpdateLcdPercentTime updateLcdPercentTime)
        {
            // Publishing is suppressed so the setter does not send the value back; text that is
            // not in the list selects null.
            _suppressPublish = true;
            LCDStateRuntimeOptionsSelected = LCDStateRuntimeOptions.FirstOrDefault(s => s == updateLcdPercentTime.LCDStateRuntime);
            _suppressPublish = false;
        }

        void OnLoggingModeReceived(UpdateLoggingMode updateLoggingMode)
        {
            _logger.Information($"OnLoggingModeReceived called with Property: {updateLoggingMode._propertyName} for property : {_propertyName}");

            // Messages from this section are ignored. A message from another section applies the
            // opposite value with publishing suppressed, so the change does not come back as a new
            // UpdateLoggingMode.
            if (updateLoggingMode._propertyName != _propertyName)
            {
                _suppressPublish = true;
                _logger.Information($"Received logging mode update: {updateLoggingMode.LoggingOptionEnabled}Property : {updateLoggingMode._propertyName}");
                IsLoggingEnabled = !updateLoggingMode.LoggingOptionEnabled;
                _suppressPublish = false;
            }
        }
        /// <summary>
        /// Used during loading to select the mode the channel already has.
        /// </summary>
        void SelectInternalExternalLoggingOption(UX90ChannelType ux90ChannelType)
        {
           
            // Only the option whose Value equals the channel type is checked.
            // OnInternalExternalLoggingOptionSelected and Validate read the channel type from the
            // checked option, so the check mark decides it. With no match, nothing is checked and
            // the call below gets null.
            InternalLoggingSelected = (int)ux90ChannelType;
            InternalExternalLoggingOptions.ForEach(x => x.IsCheckVisible = false);
            var selectionOption = InternalExternalLoggingOptions.FirstOrDefault(x => (int)x.Value == InternalLoggingSelected);
            if (selectionOption is not null)
            {
                selectionOption.IsCheckVisible = true;
            }
            // The enum name stays only when no option matched; otherwise
            // OnInternalExternalLoggingOptionSelected replaces it with the option's display text.
            StateLoggingTypeValue = ux90ChannelType.ToString();
            OnInternalExternalLoggingOptionSelected(selectionOption);
        }
        void SelectOnOffTypeOption(UX90Channel ux90Channel)
        {
            if (OnOffTypeOptions is not null && OnOffTypeOptions.Count > 0)
            {
                IOptionItem? optionItem = null;
                // A channel with a closed name is matched, ignoring case, against "open/closed"
                // option text, and falls back to the last (custom) option. Without a closed name,
                // nothing is selected and OnOffTypeSelected does nothing.
                if (ux90Channel.ChannelClosedName is not null)
                {
                    optionItem = OnOffTypeOptions.FirstOrDefault(o => o.Option.Equals(ux90Channel.ChannelOpenName + "/" + ux90Channel.ChannelClosedName, StringComparison.OrdinalIgnoreCase)) ?? OnOffTypeOptions.Last();
                }
                OnOffTypeOptions.ForEach(o => o.IsCheckVisible = false);
                if (optionItem is not null)
                {
                    optionItem.IsCheckVisible = true;
                }
                OnOffTypeSelected(optionItem);
                // The channel's own names then overwrite the halves that OnOffTypeSelected
                // derived, so custom texts survive loading.
                CustomOnDescription = ux90Channel.ChannelClosedName ?? string.Empty;
                CustomOffDescription = ux90Channel.ChannelOpenName ?? string.Empty;
                CalibrationMethodOptions.ForEach(o => o.IsCheckVisible = false);
                // CalibrationOption must equal one of the three calibration option values, since
                // the item found is dereferenced directly.
                CalibrationMethodOptions.FirstOrDefault(o => (int)o.Value == ux90Channel.CalibrationOption)!.IsCheckVisible = true;
            }
        }

        async void OnKwhSeriesEdit(DerivedSeriesItem item)
        {
            // The popup edits a Clone() of the model; the stored entry is replaced only when a
            // model with the same Id arrives in OnKwhScalingAssistantModelReceived.
            var model = KwhScalingAssistantModelList.FirstOrDefault(model => model.Id == item.Id);
            if (model is not null)
            {
                try
                {
                    KwhScalingAssistantPopUp kwhAssistantPopUp = new(model.Clone())!;
                    await NavigationService.PushPopupAsync(kwhAssistantPopUp);
                }
                catch (Exception)
                {
                }
            }
        }

        async void OnKwhSeriesCreate()
        {
            try
            {
                // Creation is blocked in view mode; a null model opens an empty popup.
                if (!IsViewMode)
                {
                    KwhScalingAssistantPopUp kwhAssistantPopUp = new(null)!;
                    await NavigationService.PushPopupAsync(kwhAssistantPopUp);
                }
            }
            catch (Exception)
            {
            }
        }
       
        void OnKwhSeriesDelete(DerivedSeriesItem item)
        {
            // The item is removed from the kWh series list, from the combined LCD list and from
            // the list saved to the device. IskWhCreateEnabled allows new series again while fewer
            // than 10 remain.
            if (item != null && KwhDerivedSeriesList.Contains(item))
            {
                KwhDerivedSeriesList.Remove(item);
                IskWhCreateEnabled = KwhDerivedSeriesList.Count() < 10;
                DerivedSeriesItem? combinedItem = CombinedDerivedSeriesList.FirstOrDefault(x => x.Id == item.Id);
                if (combinedItem is not null)
                {
                    CombinedDerivedSeriesList.Remove(combinedItem);
                }

                var omodel = KwhScalingAssistantModelListForDATag.FirstOrDefault(x => x.Id == item.Id);
                if (omodel is not null)
                {
                    KwhScalingAssistantModelListForDATag.Remove(omodel);
                }

                // The LCD layout is recomputed because the combined series count may have dropped
                // to one or zero.
                ConfigureLcdDisplay();
            }
        }

        async void OnPulseSeriesEdit(DerivedSeriesItem item)
        {
            // Same clone-and-wait flow as OnKwhSeriesEdit, answered by
            // OnPulseScalingAssistantModelReceived.
            var model = PulseScalingAssistantModelList.FirstOrDefault(model => model.Id == item.Id);
            if (model is not null)
            {
                try
                {
                    
                    PulseScalingAssistantPopUp pulseAssistantPopUp = new(model.Clone())!;
                    await NavigationService.PushPopupAsync(pulseAssistantPopUp);
                }
                catch (Exception)
                {
                }
            }
        }

        async void OnPulseSeriesCreate()
        {
            try
            {
                if (!IsViewMode)
                {
                    PulseScalingAssistantPopUp pulseAssistantPopUp = new(null)!;
                    await NavigationService.PushPopupAsync(pulseAssistantPopUp);
                }
            }
            catch (Exception)
            {
            }
        }

        void OnPulseSeriesDelete(DerivedSeriesItem item)
        {
            // Mirrors OnKwhSeriesDelete for the pulse lists and recomputes IsPulseCreateEnabled
            // from the remaining count.
            if (item != null && PulseDerivedSeriesList.Contains(item))
            {
                PulseDerivedSeriesList.Remove(item);
                IsPulseCreateEnabled = PulseDerivedSeriesList.Count() <= 10;
                DerivedSeriesItem? combinedItem = CombinedDerivedSeriesList.FirstOrDefault(x => x.Id == item.Id);
                if (combinedItem is not null)
                {
                    CombinedDerivedSeriesList.Remove(combinedItem);
                }

                var omodel = PulseScalingAssistantModelListForDATag.FirstOrDefault(x => x.Id == item.Id);
                if (omodel is not null)
                {
                    PulseScalingAssistantModelListForDATag.Remove(omodel);
                }
                ConfigureLcdDisplay();
            }
        }

        private async void OnKwhScalingAssistantModelReceived(KwhScalingAssistantModel model)
        {
            if (model is null)
            {
                return;
            }
            // Models are matched by Id: a known Id updates every list in place, and a new Id is
            // appended to each list.
            var existingModel = KwhScalingAssistantModelList.FirstOrDefault(m => m.Id == model.Id);
            if (existingModel is not null)
            {
                int indexOfModel = KwhScalingAssistantModelList.IndexOf(existingModel);
                // The title joins the enabled series names with "-": with energy "E" and cost "C"
                // enabled and average power off, the title is "E-C".
                var titleParts = new List<string>();

                if (model.IsEnergyInkWhEnabled)
                {
                    titleParts.Add(model.EnergyInkWhSeriesName);
                }

                if (model.IsAveragePowerEnabled)
                {
                    titleParts.Add(model.AveragePowerSeriesName);
                }

                if (model.IsUsageCostEnabled)
                {
                    titleParts.Add(model.UsageCostSeriesName);
                }
                model.Title = string.Join("-", titleParts);
                // Entries are replaced with new objects at the same index, so the
                // ObservableCollection raises a replace and the bound rows refresh.
                KwhScalingAssistantModelList[indexOfModel] = model;


                var existingKwhItem = KwhDerivedSeriesList.FirstOrDefault(d => d.Id == model.Id);
                var existingModelItem = KwhScalingAssistantModelListForDATag.FirstOrDefault(d => d.Id == model.Id);
                if (existingModelItem is not null)
                {
                    KwhScalingAssistantModelListForDATag[KwhScalingAssistantModelListForDATag.IndexOf(existingModelItem)] = model;
                }

                if (existingKwhItem is not null)
                {
                    int index = KwhDerivedSeriesList.IndexOf(existingKwhItem);
                    KwhDerivedSeriesList[index] = new DerivedSeriesItem { Id = model.Id, Title = model.Title };
                }
                // Only the kWh energy series can be shown on the LCD. It is added or refreshed in
                // the combined list with kWh units and the model's LcdScale, and removed when
                // energy is switched off.
                var existingCombinedItem = CombinedDerivedSeriesList.FirstOrDefault(d => d.Id == model.Id);
                if (existingCombinedItem is not null)
                {
                    if (model.IsEnergyInkWhEnabled)
                    {
                        CombinedDerivedSeriesList[CombinedDerivedSeriesList.IndexOf(existingCombinedItem)] = new DerivedSeriesItem { Id = model.Id, Title = model.EnergyInkWhSeriesName, Units = AppResources.kWh, LcdScale = model.LcdScale };
                    }
                    else
                    {
                        CombinedDerivedSeriesList.Remove(existingCombinedItem);
                    }
                }
                else if (model.IsEnergyInkWhEnabled)
                {
                    CombinedDerivedSeriesList.Add(new DerivedSeriesItem { Id = model.Id, Title = model.EnergyInkWhSeriesName, Units = AppResources.kWh, LcdScale = model.LcdScale });
                }
            }
            else
            {
                var titleParts = new List<string>();

                if (model.IsEnergyInkWhEnabled)
                {
                    titleParts.Add(model.EnergyInkWhSeriesName);
                }

                if (model.IsAveragePowerEnabled)
                {
                    titleParts.Add(model.AveragePowerSeriesName);
                }

                if (model.IsUsageCostEnabled)
                {
                    titleParts.Add(model.UsageCostSeriesName);
                }

                model.Title = string.Join("-", titleParts);
                KwhScalingAssistantModelList.Add(model);
                KwhDerivedSeriesList.Add(new DerivedSeriesItem { Id = model.Id, Title = model.Title });
                KwhScalingAssistantModelListForDATag.Add(model);
                if (model.IsEnergyInkWhEnabled)
                {
                    CombinedDerivedSeriesList.Add(new DerivedSeriesItem { Id = model.Id, Title = model.EnergyInkWhSeriesName, Units = AppResources.kWh, LcdScale = model.LcdScale });
                }

            }
            // ConfigureLcdDisplay re-evaluates the combined-series count; creation stays enabled
            // while fewer than 10 kWh series exist.
            ConfigureLcdDisplay();
            IskWhCreateEnabled = KwhDerivedSeriesList.Count() < 10;
            if (NavigationService.GetMainPage().Navigation.NavigationStack.LastOrDefault().GetType() == typeof(UI.Pages.DeviceDetails.ConfigurationPage))
            {
                // Close the popup page only when it is open
                 await NavigationService.PopPopupAsync();
            }
        }

        private async void OnPulseScalingAssistantModelReceived(PulseScalingAssistantModel model)
        {
            if (model is null)
            {
                return;
            }
            // Pulse models follow the same Id rule. Every pulse series also appears in the
            // combined LCD list, with units cut to three characters: "Gallons" becomes "Gal".
            var existingModel = PulseScalingAssistantModelList.FirstOrDefault(m => m.Id == model.Id);
            if (existingModel is not null)
            {
                int indexOfModel = PulseScalingAssistantModelList.IndexOf(existingModel);
                PulseScalingAssistantModelList[indexOfModel] = model;
                var existingModelItem = PulseScalingAssistantModelListForDATag.FirstOrDefault(d => d.Id == model.Id);
                if (existingModelItem is not null)
                {
                    PulseScalingAssistantModelListForDATag[PulseScalingAssistantModelListForDATag.IndexOf(existingModelItem)] = model;
                }
                var existingItem = PulseDerivedSeriesList.FirstOrDefault(d => d.Id == model.Id);
                if (existingItem is not null)
                {
                    int index = PulseDerivedSeriesList.IndexOf(existingItem);
                    PulseDerivedSeriesList[index] = new DerivedSeriesItem { Id = model.Id, Title = model.ResultantSeries };
                }
                // In the update path, a combined entry is refreshed only if one already exists.
                DerivedSeriesItem existingCombinedItem = CombinedDerivedSeriesList.FirstOrDefault(d => d.Id == model.Id);

                if (existingCombinedItem is not null)
                {
                    CombinedDerivedSeriesList[CombinedDerivedSeriesList.IndexOf(existingCombinedItem)] = new DerivedSeriesItem { Id = model.Id, Title = model.ResultantSeries, Units = model.ScaledUnits.Length > 3 ? model.ScaledUnits.Substring(0, 3) : model.ScaledUnits, LcdScale = model.LcdScale };
                }
            }
            else
            {
                PulseScalingAssistantModelList.Add(model);
                PulseScalingAssistantModelListForDATag.Add(model);
                PulseDerivedSeriesList.Add(new DerivedSeriesItem { Id = model.Id, Title = model.ResultantSeries });
                CombinedDerivedSeriesList.Add(new DerivedSeriesItem { Id = model.Id, Title = model.ResultantSeries, Units = model.ScaledUnits.Length > 3 ? model.ScaledUnits.Substring(0, 3) : model.ScaledUnits, LcdScale = model.LcdScale });
            }
            ConfigureLcdDisplay();
            // Creation stays enabled while fewer than 10 pulse series exist.
            IsPulseCreateEnabled = PulseDerivedSeriesList.Count() < 10;
            if (NavigationService.GetMainPage().Navigation.NavigationStack.LastOrDefault().GetType() == typeof(UI.Pages.DeviceDetails.ConfigurationPage))
            {
                // Close the popup page only when it is open
                 await NavigationService.PopPopupAsync();
            }
        }

        /// <summary>
        /// Central reaction to a logging-mode choice, used by the mode command,
        /// SelectInternalExternalLoggingOption, the SensorTypeIndex setter and
        /// MaximumPulseFrequencyText.
        /// </summary>
        void OnInternalExternalLoggingOptionSelected(IOptionItem? optionItem)
        {
            // Only a non-null option changes the channel; with null, just the panel switch below
            // runs, on the last InternalLoggingSelected.
            if (optionItem is not null)
            {
                selectedLoggingModeOption = optionItem;
                StateLoggingTypeValue = optionItem.Option;
                InternalLoggingSelected = (int)optionItem.Value;
                // The channel is cloned, changed, and then swapped into both ux90Channel and the
                // device's channel property. Its type comes from the checked option, not from the
                // option passed in.
                var uX90Channel = (UX90Channel)((UX90Channel)ux90Channel).Clone();
                uX90Channel.UX90ChannelType = (UX90ChannelType)InternalExternalLoggingOptions.FirstOrDefault(x => x.IsCheckVisible).Value;
                switch (uX90Channel.UX90ChannelType)
                {
                    case UX90ChannelType.Pulse:
                        // Pulse channels take their sensor id from SensorTypeIndex, using raw
                        // pulse for 0 and for any unknown index.
                        configuredSensorId = SensorTypeIndex switch
                        {
                            1 => SensorSpec.aAMP_HOURS,
                            2 => SensorSpec.aRAW_PULSE,
                            3 => SensorSpec.aREACTIVE_ENERGY,
                            4 => SensorSpec.aREAL_ENERGY,
                            5 => SensorSpec.aTMINOL130,
                            _ => SensorSpec.aRAW_PULSE,
                        };
                        uX90Channel.ConfiguredSensorId = configuredSensorId;
                        break;
                    default:
                        // Other modes map type to id: OffOn to aPULSE, OpenClosed to 174, LowHigh
                        // to 175, and any other type keeps the channel's id.
                        uX90Channel.ConfiguredSensorId = configuredSensorId = uX90Channel.UX90ChannelType switch
                        {
                            UX90ChannelType.OffOn => SensorSpec.aPULSE,
                            UX90ChannelType.OpenClosed => (short)174,
                            UX90ChannelType.LowHigh => (short)175,
                            _ => uX90Channel.ConfiguredSensorId
                        };
                        break;
                }
                // The bit size depends on the logging interval in seconds, the sensor id and the
                // entered pulse frequency, so it is recomputed here, in UpdateValues and in
                // Validate.
                uX90Channel.ChannelBitSize = UtilityMethods.CalculateBitSize(device.Properties.LoggingInterval.Value.TotalSeconds, uX90Channel.ConfiguredSensorId, MaximumPulseFrequency);
                ux90Channel = uX90Channel;
                device.Properties.ChannelBy(channel.ChannelId).Value = uX90Channel;
            }
            IsSensorTypeNotSelected = false;
            // Panel layout by mode. The guarded raw-pulse case is listed first, because the plain
            // Pulse case would otherwise take every Pulse value.
            switch (InternalLoggingSelected)
            {
                case (int)InternalLoggingType.Pulse when SensorTypeIndex == 2:
                    {
                        LCDDescription = AppResources.LCDDescriptionForRawPulseSensor;
                        // Pulse never reports a state-event LCD, so false is published.
                        Messenger.Current.Publish(new UpdateStateEventStatus(false));
                        LCDRawPulseSensorUnits = string.IsNullOrEmpty(LCDRawPulseSensorUnits) ? AppResources.RawPulseSensorUnits : LCDRawPulseSensorUnits;
                        IsLCDEventEntryEnabled = true;
                        // Raw pulse shows the raw pulse LCD line, both series expanders and the
                        // raw pulse advanced panel, and hides the event and state panels.
                        IsRawPulseLCDVisible = IskWhExpanderVisible = IsPulseExpanderVisible = IsRawPulseAdvancedSensorPropertiesEnabled = IsSensorTypeExpanderEnabled = true;
                        IsStateEventLCDVisible = IsLCDDescriptionForStateRuntimeVisible = IsMeasurementVisible = IsStateDescriptionVisible = IsIncrementVisible = IsUnitsVisible = IsEventAdvancedSensorPropertiesVisible = false;
                        break;
                    }
                case (int)InternalLoggingType.Pulse:
                    {
                        Messenger.Current.Publish(new UpdateStateEventStatus(false));
                        LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNamePulse);
                        LCDRawPulseSensorUnits = string.IsNullOrEmpty(LCDRawPulseSensorUnits) ? AppResources.RawPulseSensorUnits : LCDRawPulseSensorUnits;
                        // Plain Pulse shows the event entry and the raw pulse LCD line, which
                        // become editable only once a sensor type is chosen.
                        IsLCDEventEntryEnabled = SensorTypeIndex != 0;
                        IsSensorTypeExpanderEnabled = IsLCDEventEntryVisible = IsRawPulseLCDVisible = true;
                        IsPulseExpanderVisible = IsEventAdvancedSensorPropertiesVisible = IskWhExpanderVisible = IsIncrementVisible = IsUnitsVisible = IsMeasurementVisible = IsStateDescriptionVisible = IsRawPulseAdvancedSensorPropertiesEnabled = IsLCDDescriptionForStateRuntimeVisible = IsStateEventLCDVisible = false;
                        break;
                    }
                case (int)InternalLoggingType.Event:
                    {
                        // Event mode forces sensor id 175 and reports a state-event LCD while
                        // logging is enabled.
                        configuredSensorId = 175;
                        if (IsLoggingEnabled is true)
                        {
                            Messenger.Current.Publish(new UpdateStateEventStatus(true));
                        }
                        // Empty units default to the Units placeholder. The placeholder shows as
                        // EventSensorUnits on the LCD, and real units are cut to three characters,
                        // as in the UnitsValue setter.
                        UnitsValue = string.IsNullOrEmpty(UnitsValue) ? AppResources.Units : UnitsValue;
                        LCDSensorUnits = string.Equals(UnitsValue, AppResources.Units, StringComparison.OrdinalIgnoreCase) ? AppResources.EventSensorUnits :
                            (UnitsValue.Length <= 3 ? UnitsValue : UnitsValue.Substring(0, 3));
                        LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNameEvent);
                        IsIncrementVisible = IsEventAdvancedSensorPropertiesVisible = IsMeasurementVisible = IsUnitsVisible = IsLCDEventEntryVisible = IsStateEventLCDVisible = IsLCDEventEntryEnabled = true;
                        IskWhExpanderVisible = IsStateDescriptionVisible = IsSensorTypeExpanderEnabled = IsPulseExpanderVisible = IsRawPulseAdvancedSensorPropertiesEnabled = IsLCDDescriptionForStateRuntimeVisible = IsRawPulseLCDVisible = false;
                        break;
                    }
                case (int)InternalLoggingType.OccupancyState:
                case (int)InternalLoggingType.OccupancyEvent:
                    {
                        // Occupancy state uses aPULSE and occupancy event uses 174.
                        configuredSensorId = InternalLoggingSelected == (int)InternalLoggingType.OccupancyState ? SensorSpec.aPULSE : (short)174;
                        LCDDescription = string.Format(AppResources.LCDDescriptionForStateRuntime, AppResources.ConfigNameState, AppResources.ConfigNameRuntime);
                        // For the two model numbers here, the status follows the all-OpenClosed
                        // rule, which is also true when no channel qualifies, and the panel flags
                        // below are left unchanged.
                        if (UtilityMethods.IsEqualsToAny(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value, (short)ExternalLoggersTypes.MX2102, (short)ExternalLoggersTypes.MX2104))
                        {
                            //change the state event screen status to door sensor
                            var isAnyChannelAutomatic = GalraLio.Session.ConnectedDevice.Device.Properties.Channels.Where(s => s.Value.SensorSpec.SensorType != SensorType.RainGauge && s.Value.IsLoggingEnabled).All(ch => ((UX90Channel)ch.Value).UX90ChannelType == UX90ChannelType.OpenClosed);
                            if (isAnyChannelAutomatic)
                            {
                                Messenger.Current.Publish(new UpdateStateEventStatus(true));
                            }
                            else
                            {
                                Messenger.Current.Publish(new UpdateStateEventStatus(false));
                            }
                        }
                        else
                        {
                            
                            // Otherwise State reports a state-event LCD and Runtime does not;
                            // nothing is published while logging is off.
                            if (StateLoggingTypeValue == AppResources.ConfigNameState && IsLoggingEnabled)
                            {
                                Messenger.Current.Publish(new UpdateStateEventStatus(true));
                            }
                            else if (StateLoggingTypeValue == AppResources.ConfigNameRuntime && IsLoggingEnabled)
                            {
                                Messenger.Current.Publish(new UpdateStateEventStatus(false));
                            }
                            IsLabelVisible = IsStateDescriptionVisible = IsMeasurementVisible = IsLCDDescriptionForStateRuntimeVisible = IsStateEventLCDVisible = true;
                            IsEventAdvancedSensorPropertiesVisible = IsIncrementVisible = IskWhExpanderVisible = IsUnitsVisible = IsSensorTypeExpanderEnabled = IsPulseExpanderVisible = IsRawPulseAdvancedSensorPropertiesEnabled = IsLCDEventEntryVisible = IsRawPulseLCDVisible = false;
                        }
                        break;
                    }
            }
            // Runtime mode describes the LCD as percent time with Off/On labels; every other mode
            // uses Open/Close labels.
            if (StateLoggingTypeValue == AppResources.ConfigNameRuntime)
            {
                StateDescription = AppResources.ConfigNamePercenTime;
                CustomLabelOffOrOpen = AppResources.Off;
                CustomLabelOnOrClosed = AppResources.On;
            }
            else
            {
                CustomLabelOffOrOpen = AppResources.ButtonNameOpen;
                CustomLabelOnOrClosed = AppResources.ButtonClose;
                StateDescription = AppResources.ConfigNameStateDescPercenTime;
            }
            // Runs last, so the LCD snapshot includes the flags set above.
            ConfigureLcdDisplay();
        }

        /// <summary>
        /// Used by the on/off command, by the StateLoggingTypeValue setter and by
        /// SelectOnOffTypeOption.
        /// </summary>
        void OnOffTypeSelected(IOptionItem? optionItem)
        {
            if (optionItem is not null)
            {
                // Custom is detected by comparing the option text with the custom resource text.
                IsCustomSelected = optionItem.Option == AppResources.ConfigOptioncustom ? true : false;
                optionItem.IsCheckVisible = true;
                StateDescriptionLoggingTypeValue = optionItem.Option;
                if (IsCustomSelected is false)
                {
                    // Example: "Off/On" gives CustomOffDescription "Off" and CustomOnDescription
                    // "On".
                    var data = optionItem.Option.Split('/');
                    CustomOffDescription = data[0];
                    CustomOnDescription = data[1];
                }
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Called from the SensorTypeIndex setter, the StateLoggingTypeValue setter and the end of
        /// the deferred load.
        /// </summary>
        private void SetLCDSensorUnits(int sensorTypeIndex)
        {
            try
            {
                if (_isPageRendered)
                {
                    // In Pulse mode the LCD is reset to scale 1 with no series list. The raw pulse
                    // unit and sensor id follow the type index: 1 amp hours, 2 raw pulse, 3
                    // reactive energy cut to at most three characters, 4 real energy, 5 water
                    // flow, and anything else raw pulse.
                    if (selectedLoggingModeOption is not null && (InternalLoggingType)selectedLoggingModeOption.Value is InternalLoggingType.Pulse)
                    {
                        LCDScale = 1;
                        IsWithUnitsVisible = IsCombinedDerivedSeriesListVisible = false;
                        LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNamePulse);
                        IsLCDEventEntryEnabled = false;
                        LCDRawPulseSensorUnits = sensorTypeIndex switch
                        {
                            1 => AppResources.AmpHoursUnit,
                            2 => AppResources.RawPulseSensorUnits,
                            3 => AppResources.ReactiveEnergyUnit.Substring(0, Math.Min(3, AppResources.ReactiveEnergyUnit.Length)),
                            4 => AppResources.RealEnergyUnit,
                            5 => AppResources.WaterFlowUnit,
                            _ => AppResources.RawPulseSensorUnits
                        };
                        IsSensorTypeNotSelected = false;
                        configuredSensorId = sensorTypeIndex switch
                        {
                            1 => SensorSpec.aAMP_HOURS,
                            2 => SensorSpec.aRAW_PULSE,
                            3 => SensorSpec.aREACTIVE_ENERGY,
                            4 => SensorSpec.aREAL_ENERGY,
                            5 => SensorSpec.aTMINOL130,
                            _ => SensorSpec.aRAW_PULSE
                        };
                    }

                    // All callers pass SensorTypeIndex, so the parameter and the property used
                    // below agree. Raw pulse hands the LCD over to ConfigureLcdDisplay, which
                    // picks the combined series and publishes its own snapshot before the one
                    // below.
                    if (sensorTypeIndex == 2)
                    {
                        ConfigureLcdDisplay();
                    }
                    else if (UtilityMethods.IsEqualsToAny(SensorTypeIndex, 2, 5, 0) is false)
                    {
                        IsRawPulseLCDVisible = IsLCDEventEntryEnabled = true;
                        IsWithUnitsVisible = IsCombinedDerivedSeriesListVisible = false;
                        LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNamePulse);
                    }
                    else if (sensorTypeIndex == 5)
                    {
                        // Type 5 shows water-flow units with an editable entry.
                        LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNamePulse);
                        IsWithUnitsVisible = IsCombinedDerivedSeriesListVisible = false;
                        LCDRawPulseSensorUnits = AppResources.WaterFlowUnit;
                        IsLCDEventEntryEnabled = true;
                    }
                    // Published only while logging is enabled, as in ConfigureLcdDisplay.
                    if (IsLoggingEnabled is true)
                    {
                        var updateLcdScale = new UpdateLcdScale
                        {
                            IsStateEventLCDVisible = IsStateEventLCDVisible,
                            LCDDescription = LCDDescription,
                            LCDSensorUnits = LCDSensorUnits,
                            IsLCDDescriptionForStateRuntimeVisible = IsLCDDescriptionForStateRuntimeVisible,
                            LCDStateRuntimeOptionsSelected = LCDStateRuntimeOptionsSelected,
                            LCDStateRuntimeOptions = LCDStateRuntimeOptions,
                            IsLCDEventEntryEnabled = IsLCDEventEntryEnabled,
                            IsLCDEventEntryVisible = IsLCDEventEntryVisible,
                            IsRawPulseLCDVisible = IsRawPulseLCDVisible,
                            IsCombinedDerivedSeriesListVisible = IsCombinedDerivedSeriesListVisible,
                            CombinedDerivedSeriesList = new ObservableCollection<DerivedSeriesItem>(CombinedDerivedSeriesList),
                            CombinedDerivedSeriesSelected = CombinedDerivedSeriesSelected,
                            IsWithUnitsVisible = IsWithUnitsVisible,
                            LCDRawPulseSensorUnits = LCDRawPulseSensorUnits
                        };
                        Messenger.Current.Publish(updateLcdScale);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Configures the LCD display.
        /// </summary>
        private void ConfigureLcdDisplay()
        {
            // Checks run in this order: occupancy modes, Event, raw pulse with several combined
            // series, raw pulse with one, and finally no series with a sensor type chosen. Other
            // cases leave the LCD properties as they are, and only the publish below runs.
            if (_isPageRendered)
            {
                if (UtilityMethods.IsEqualsToAny(InternalLoggingSelected, (int)InternalLoggingType.OccupancyState, (int)InternalLoggingType.OccupancyEvent))
                {
                    IsStateEventLCDVisible = IsLCDDescriptionForStateRuntimeVisible = true;
                    IsLCDEventEntryEnabled = IsWithUnitsVisible = IsLCDEventEntryVisible = IsRawPulseLCDVisible = IsCombinedDerivedSeriesListVisible = false;
                    LCDDescription = string.Format(AppResources.LCDDescriptionForStateRuntime, AppResources.ConfigNameState, AppResources.ConfigNameRuntime);
                }
                else if (UtilityMethods.IsEqualsToAny(InternalLoggingSelected, (int)InternalLoggingType.Event))
                {
                    IsLCDEventEntryVisible = IsStateEventLCDVisible = IsLCDEventEntryEnabled = true;
                    IsRawPulseLCDVisible = IsWithUnitsVisible = IsLCDDescriptionForStateRuntimeVisible = IsCombinedDerivedSeriesListVisible = false;
                    LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNameEvent);
                    // Event keeps the user's LCD units and falls back to EventSensorUnits when
                    // they are empty.
                    LCDSensorUnits = string.IsNullOrEmpty(LCDSensorUnits) ? AppResources.EventSensorUnits : LCDSensorUnits;
                }
                else if (SensorTypeIndex == 2 && CombinedDerivedSeriesList.Count() > 1)
                {
                    IsStateEventLCDVisible = false;
                    IsRawPulseLCDVisible = IsCombinedDerivedSeriesListVisible = IsLCDEventEntryEnabled = IsWithUnitsVisible = true;
                    LCDDescription = AppResources.LCDDescriptionForRawPulseSensor;
                    // The selection is resolved again by Id, because the update handlers replace
                    // combined items with new objects; a missing or stale selection falls back to
                    // the first series. With series Ids 1, 2 and 3, a selection with Id 5 selects
                    // series 1, and a selection with Id 2 is swapped for the list's own item with
                    // Id 2.
                    var combinedDerivedSeriesSelectedList = CombinedDerivedSeriesSelected == null ? [] : CombinedDerivedSeriesList.Where(x => x.Id == CombinedDerivedSeriesSelected.Id).ToList();
                    if (CombinedDerivedSeriesSelected is null || combinedDerivedSeriesSelectedList.Count() == 0)
                    {
                        CombinedDerivedSeriesSelected = CombinedDerivedSeriesList.FirstOrDefault();

                    }
                    if (combinedDerivedSeriesSelectedList.Count() > 0)
                    {
                        CombinedDerivedSeriesSelected = combinedDerivedSeriesSelectedList.FirstOrDefault();
                    }
                    // The LCD takes the chosen series' scale and units.
                    LCDScale = CombinedDerivedSeriesSelected.LcdScale;
                    LCDRawPulseSensorUnits = CombinedDerivedSeriesSelected.Units;
                }
                else if (SensorTypeIndex == 2 && CombinedDerivedSeriesList.Count() == 1)
                {
                    // With a single series, that series is used directly and shown like a normal
                    // pulse entry, without the series picker.
                    IsRawPulseLCDVisible = IsWithUnitsVisible = IsLCDDescriptionForStateRuntimeVisible = false;
                    IsStateEventLCDVisible = IsLCDEventEntryVisible = IsLCDEventEntryEnabled = true;
                    LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNamePulse);
                    LCDRawPulseSensorUnits = LCDSensorUnits = CombinedDerivedSeriesList.FirstOrDefault().Units;
                    LCDScale = CombinedDerivedSeriesList.FirstOrDefault().LcdScale;
                    CombinedDerivedSeriesSelected = CombinedDerivedSeriesList.FirstOrDefault();
                }
                else if (CombinedDerivedSeriesList.Count() == 0 && SensorTypeIndex != 0)
                {
                    // No series yet but a sensor type chosen: the LCD uses scale 1 and an editable
                    // entry.
                    LCDScale = 1;
                    IsWithUnitsVisible = IsCombinedDerivedSeriesListVisible = false;
                    LCDDescription = string.Format(AppResources.LCDDescriptionForEventPulse, AppResources.ConfigNamePulse);
                    IsLCDEventEntryEnabled = true;
                }

                // Receivers get a snapshot of every LCD-related property, and only while logging
                // is enabled.
                if (IsLoggingEnabled is true)
                {
                    var updateLcdScale = new UpdateLcdScale
                    {
                        IsStateEventLCDVisible = IsStateEventLCDVisible,
                        LCDDescription = LCDDescription,
                        LCDSensorUnits = LCDSensorUnits,
                        IsLCDDescriptionForStateRuntimeVisible = IsLCDDescriptionForStateRuntimeVisible,
                        LCDStateRuntimeOptionsSelected = LCDStateRuntimeOptionsSelected,
                        LCDStateRuntimeOptions = LCDStateRuntimeOptions,
                        IsLCDEventEntryEnabled = IsLCDEventEntryEnabled,
                        IsLCDEventEntryVisible = IsLCDEventEntryVisible,
                        IsRawPulseLCDVisible = IsRawPulseLCDVisible,
                        IsCombinedDerivedSeriesListVisible = IsCombinedDerivedSeriesListVisible,
                        CombinedDerivedSeriesList = new ObservableCollection<DerivedSeriesItem>(CombinedDerivedSeriesList),
                        CombinedDerivedSeriesSelected = CombinedDerivedSeriesSelected,
                        IsWithUnitsVisible = IsWithUnitsVisible,
                        LCDRawPulseSensorUnits = LCDRawPulseSensorUnits
                    };
                    Messenger.Current.Publish(updateLcdScale);
                }
            }
        }


        /// <summary>
        /// Writing to the device happens in Validate and in the mode and logging setters; this
        /// override does nothing.
        /// </summary>
        public override void SaveProperty()
        {
        }

        /// <summary>
        /// Subscribed to DeviceConfigurationValuesUpdatedMessage in the constructor, and also
        /// callable with no message.
        /// </summary>
        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {
            // Nothing happens without a connected device, or when UniqueStr differs from the
            // connected device's ModelNumber-SerialNumber, so only the device this view model was
            // built for is updated.
            if (GalraLio.Session.ConnectedDevice is null)
            {
                return;
            }
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
            {
                return;
            }
            // A call without a message always refreshes; a message refreshes only for a
            // LoggingInterval change while logging is on, because the bit size depends on the
            // interval.
            if (message is null || (message.KeyChanged == "LoggingInterval" && IsLoggingEnabled))
            {
                var channelClone = (UX90Channel)((UX90Channel)ux90Channel).Clone();
                LoggingDuration = AppUtilities.CalculateLoggingDuration(GalraLio.Session.ConnectedDevice.Device);
                // The bit size uses configuredSensorId rather than the id stored on the channel.
                channelClone.ChannelBitSize = UtilityMethods.CalculateBitSize(GalraLio.Session.ConnectedDevice.Device.Properties.LoggingInterval.Value.TotalSeconds, configuredSensorId, MaximumPulseFrequency);
                device.Properties.ChannelBy(channel.ChannelId).Value = channelClone;
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("InternalLoggingType"));
            }
        }

        public override bool Validate()
        {
            try
            {
                // Publishing is off during validation so the setter writes below do not broadcast.
                // It is restored on the early return for errors and after saving.
                _suppressPublish = true;
				IsError = false;
                // Error rules: with Pulse mode and logging on, raw pulse fails when the frequency
                // is out of range or empty, and any Pulse type fails with no sensor type chosen,
                // which also opens the sensor type panel. Otherwise, an empty measurement with
                // logging on fails and opens the measurement panel.
                if (selectedLoggingModeOption is not null && (InternalLoggingType)selectedLoggingModeOption.Value is InternalLoggingType.Pulse && IsLoggingEnabled)
                {
                    if (SensorTypeIndex == 2)
                    {
                        IsError = IsErrorMessageVisible || IsMaximumPulseFrequencyEmpty;
                    }
                    else
                    {
						IsError = false;
					}
                    if(SensorTypeIndex == 0)
                    {
                        IsSensorTypeNotSelected = true;
                        IsError = true;
                    }
				}
                else if (ShowMeasurementError && IsLoggingEnabled)
                {
                    IsMeasurementExpanded = true;
                    IsError = true;
                }
                // On failure the error state is reported and nothing is written to the device.
                if (IsError is true)
                {
                    CompareErrorStateAndPublishMessage();
                    _suppressPublish = false;
                    return false;
                }
                _logger.Information($"Saving Internal/External Logging Type Configuration for Ordinal: {Ordinal}, MeasurementValue: {MeasurementValue}, LabelValue: {LabelValue}, IsLoggingEnabled: {IsLoggingEnabled}, StateLoggingTypeValue: {StateLoggingTypeValue}, CustomOnDescription: {CustomOnDescription}, CustomOffDescription: {CustomOffDescription}, LCDStateRuntimeOptionsSelected: {LCDStateRuntimeOptionsSelected}");
                // A disabled section passes without writing anything.
                if (IsEnabled is false)
                {
                    return true;
                }

                // If either units text is empty, both fall back to their placeholders.
                if (string.IsNullOrEmpty(UnitsValue) || string.IsNullOrEmpty(LCDSensorUnits))
                {
                    UnitsValue = AppResources.Units;
                    LCDSensorUnits = AppResources.EventSensorUnits;
                }
                // All values go into a clone, which replaces the device's channel near the end.
                var channelClone = (UX90Channel)((UX90Channel)ux90Channel).Clone();
                channelClone.ChannelUnit = UnitsValue;
                channelClone.EventValue = (float)IncrementStepperValue;
                // GroupIndex is zero-based: ordinal 1 gives 0.
                channelClone.GroupIndex = Ordinal - 1;
                channelClone.IsLoggingEnabled = IsLoggingEnabled;
                channelClone.ChannelEventName = MeasurementValue;
                channelClone.ChannelLabel = LabelValue;
                // The channel type again comes from the checked logging-mode option, so one option
                // must be checked.
                channelClone.UX90ChannelType = (UX90ChannelType)InternalExternalLoggingOptions.FirstOrDefault(x => x.IsCheckVisible).Value;

                // Pulse keeps the configuredSensorId from the last type selection; other types use
                // the same type-to-id map as OnInternalExternalLoggingOptionSelected.
                switch (channelClone.UX90ChannelType)
                {
                    case UX90ChannelType.Pulse:
                        channelClone.ConfiguredSensorId = configuredSensorId;
                        break;
                    default:
                        channelClone.ConfiguredSensorId = channelClone.UX90ChannelType switch
                        {
                            UX90ChannelType.OffOn => SensorSpec.aPULSE,
                            UX90ChannelType.OpenClosed => (short)174,
                            UX90ChannelType.LowHigh => (short)175,
                            _ => channelClone.ConfiguredSensorId
                        };
                        break;
                }
                // The bit size is recomputed from the final sensor id, the logging interval and
                // the entered frequency.
                channelClone.ChannelBitSize = UtilityMethods.CalculateBitSize(device.Properties.LoggingInterval.Value.TotalSeconds, channelClone.ConfiguredSensorId, MaximumPulseFrequency);
                channelClone.ChannelClosedName = CustomOnDescription.ToLower() ?? string.Empty;
                channelClone.ChannelOpenName = CustomOffDescription.ToLower() ?? string.Empty;
                // LCDTouMode stores the list index of the selected text, compared ignoring case:
                // Time is 0, "%" is 1, and -1 when nothing matches.
                channelClone.LCDTouMode = LCDStateRuntimeOptions.ToList().FindIndex(x => x.Equals(LCDStateRuntimeOptionsSelected, StringComparison.OrdinalIgnoreCase));
                if (IsLightAdvancedSensorPropertiesVisible)
                {
                    // Calibration is saved only while the light panel is visible; the checked
                    // item's int Value is stored, and a non-int Value stores 0.
                    channelClone.CalibrationOption = CalibrationMethodOptions.FirstOrDefault(o => o.IsCheckVisible).Value is int calibrationOption ? calibrationOption : 0;
                }
                // Amp-hour and energy types in Pulse mode use the scaling selector with fixed
                // values, frequency 50 and lockout 100, and the LCD scale chosen for those types.
                if (UtilityMethods.IsEqualsToAny(SensorTypeIndex, 1, 3, 4) && InternalLoggingSelected.Equals((int)InternalLoggingType.Pulse))
                {
                    channelClone.IsChannelScalingSelectorSelected = true;
                    channelClone.ScalingSelector = (byte)IndexForSensorType;
                    channelClone.LCDScale = LcdScaleForAhVarhWh;
                    channelClone.MaxPulseFrequency = 50;
                    channelClone.LockOutTime = 100;
                    channelClone.LCDUnit = LCDRawPulseSensorUnits.ToUpperInvariant();
                }
                else
                {
                    channelClone.IsChannelScalingSelectorSelected = false;
                    // Other types save the typed frequency, or 0 when the text does not parse.
                    if (float.TryParse(MaximumPulseFrequencyText, NumberStyles.Any, CultureInfo.InvariantCulture, out float maxPulseFreq) is false)
                    {
                        maxPulseFreq = 0;
                    }
                    channelClone.MaxPulseFrequency = maxPulseFreq;
                    if (InternalLoggingSelected.Equals((int)InternalLoggingType.Event))
                    {
                        // Lockout is saved as steps × 100, so 3 steps become 300; it is 0 when
                        // lockout is off.
                        channelClone.LockOutTime = IsLockOutTimeEnabled ? (short)(EventAdvancedStepperValue * 100) : (short)0;
                    }
                    else if (InternalLoggingSelected.Equals((int)InternalLoggingType.Pulse))
                    {
                        channelClone.LockOutTime = IsRawPulseLockOutTimeEnabled ? (short)(RawPulseStepperValue * 100) : (short)0;
                    }
                    else
                    {
                        channelClone.LockOutTime = (short)0;
                    }
                    // Only Pulse and LowHigh channels get an LCD unit, upper-cased; other types
                    // keep the clone's value.
                    if (channelClone.UX90ChannelType.Equals(UX90ChannelType.Pulse))
                    {
                        channelClone.LCDUnit = LCDRawPulseSensorUnits.ToUpperInvariant();
                    }
                    else if(channelClone.UX90ChannelType.Equals(UX90ChannelType.LowHigh))
                    {
                        channelClone.LCDUnit = LCDSensorUnits.ToUpperInvariant();
                    }
                    // Type 5 always saves LCD scale 1.
                    if (SensorTypeIndex == 5)
                    {
                        channelClone.LCDScale = 1;
                    }
                    else
                    {
                        channelClone.LCDScale = LCDScale;
                    }
                }

                // Type 5 in Pulse mode always saves lockout 100, overriding the value set above.
                if (SensorTypeIndex.Equals(5) && InternalLoggingSelected.Equals((int)InternalLoggingType.Pulse))
                {
                    channelClone.LockOutTime = 100;
                }

                // A nonzero lockout is also written to the device-wide LockoutTime property.
                if (channelClone.LockOutTime != 0)
                {
                    GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("LockoutTime", channelClone.LockOutTime);
                }

                // LockoutMap names this ordinal when its lockout is on and logging is enabled;
                // otherwise it becomes 2 for type 5 and 0 for other types. Every successful save
                // writes it, so a later section's save can replace this value.
                if (((channelClone.UX90ChannelType.Equals(UX90ChannelType.LowHigh) && IsLockOutTimeEnabled) || (channelClone.UX90ChannelType.Equals(UX90ChannelType.Pulse) && IsRawPulseLockOutTimeEnabled)) && IsLoggingEnabled)
                {
                    GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("LockoutMap", (short)Ordinal);
                }
                else
                {
                    if (SensorTypeIndex == 5)
                    {
                        GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("LockoutMap", (short)2);
                    }
                    else
                    {
                        GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("LockoutMap", (short)0);
                    }
                }

                // The occupancy timeout is saved in milliseconds, so 300 s becomes 300000.
                if (IsOccupancyAdvancedSensorPropertiesVisible)
                {
                    device.Properties.SetValue("LockoutTime32", (int)TimeInterval.TotalMilliseconds);
                }

                // The sensor spec is looked up from the final sensor id before the clone replaces
                // the device's channel.
                channelClone.ScalingRange = 0;
                channelClone.SensorSpec = SensorSpec.BySID(channelClone.ConfiguredSensorId);
                device.Properties.ChannelBy(channel.ChannelId).Value = channelClone;
                // Ordinal 1 with logging on clears the device's scaling-assistant lists and resets
                // every local series list; other ordinals with logging on save the pending lists.
                // KwhDerivedSeriesList, PulseDerivedSeriesList and CombinedDerivedSeriesList are
                // plain auto-properties, so replacing them raises no change notification.
                if ((Ordinal == 1) && IsLoggingEnabled)
                {
                    GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("PulseScalingAssistantModelList", new List<PulseScalingAssistantModel> { });
                    GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("KwhScalingAssistantModelList", new List<KwhScalingAssistantModel> { });
                    KwhDerivedSeriesList = new ObservableCollection<DerivedSeriesItem>();
                    PulseDerivedSeriesList = new ObservableCollection<DerivedSeriesItem>();
                    CombinedDerivedSeriesList = new List<DerivedSeriesItem>();
                    KwhScalingAssistantModelList = new ObservableCollection<KwhScalingAssistantModel>();
                    PulseScalingAssistantModelList = new ObservableCollection<PulseScalingAssistantModel>();
                    KwhScalingAssistantModelListForDATag = new List<KwhScalingAssistantModel>();
                    PulseScalingAssistantModelListForDATag = new List<PulseScalingAssistantModel>();
                    ExtractedKwhScalingAssistantModelListForDATag = new List<KwhScalingAssistantModel>();
                    ExtractedPulseScalingAssistantModelListForDATag = new List<PulseScalingAssistantModel>();
                }
                else if (IsLoggingEnabled)
                {
                    GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("PulseScalingAssistantModelList", PulseScalingAssistantModelListForDATag);
                    GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("KwhScalingAssistantModelList", KwhScalingAssistantModelListForDATag);
                }

                _suppressPublish = false;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception fails validation and re-enables publishing.
                _logger.Error($"Error in InternalExternalLoggingTypeViewModel: {ex.Message}");
                _suppressPublish = false;
                return false;
            }
        }
    }
}
