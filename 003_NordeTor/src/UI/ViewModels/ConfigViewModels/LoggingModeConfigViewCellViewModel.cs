/*
 * Backs the logging-mode cell of a device configuration screen. It lets the user choose fixed or
 * burst logging, pick fixed-mode statistics and their sampling interval, and set a burst span with
 * per-sensor low and high thresholds, writing each choice into the connected device's properties.
 * User input arrives through two commands and several property setters; each runs Validate, then
 * writes through SaveFixedModeData, SaveBurstModeData or their helpers, which publish
 * DeviceConfigurationValuesUpdatedMessage("LoggingMode"). Changes published by other cells come
 * back through UpdateValues, where NeedsUpdate decides whether a full reload from the device
 * follows. StatisticsOptions indexes 0 to 3 mean Maximum, Minimum, Average and Standard deviation
 * everywhere they are used.
 */
using NordeTor.BL.Extensions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using static LorraVex.Utilities.Units;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels;

using Command = NordeTor.UI.Utilities.Command;

public class LoggingModeConfigViewCellViewModel : ConfigViewCellViewModel
{
    /// <summary>
    /// Resolved from Bootstrapper.Container at the end of the constructor; RecordEvent uses the
    /// null-conditional operator, so a missing dispatcher only drops analytics events.
    /// </summary>
    private readonly AnalyticsDispatcher _analyticsDispatcher;
    /// <summary>
    /// Lowest burst span in whole seconds that Validate accepts; read from Config "Min" with
    /// int.Parse, which throws on non-integer text, and 1 when the key is absent.
    /// </summary>
    private readonly int _minBurstIntervalAllowed;
    private TimeSpan _burstLoggingSpan;
    private bool _isStatsEnabled;
    /// <summary>
    /// The chosen option's Value holds a TimeSpan that Validate and SaveSamplingInterval cast; null
    /// means no sampling interval is chosen.
    /// </summary>
    private IOptionItem _selectedSamplingInterval;
    private ObservableCollection<IOptionItem> _loggingModeOptions;
    private ObservableCollection<IOptionItem> _samplingIntervalOptions;
    private ObservableCollection<IOptionItem> _statisticsOptions;
    /// <summary>
    /// One configuration per configurable, non-rotator channel, built by
    /// CreateSensorConfigurationsForBurst; it stays null when no device was connected at
    /// construction.
    /// </summary>
    private ObservableCollection<IAlarmConfiguration> _sensors;
    private bool _isFixedMode;
    private bool _showStatsSampling;
    private TimeSpan _maxBurstSpan;

    /// <summary>
    /// Order matters here: Sensors is built before SetDefaultValues because assigning
    /// BurstLoggingSpan there runs Validate and SaveBurstLoggingInterval, and StatisticsOptions and
    /// SamplingIntervalOptions must exist before SetDefaultValues indexes and clears them.
    /// </summary>
    public LoggingModeConfigViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
    {
        MaxBurstLoggingSpan = TimeSpan.FromHours(18);
        // Config["LoggingMode"] must be a List<object> of dictionaries with "Name" and "Value";
        // "Name" serves as both the resource key for the label and the OptionKey, and the list
        // order fixes the indexes LoggingModeOptionSelected uses later.
        object loggingModeOptions = Config["LoggingMode"];
        ObservableCollection<IOptionItem> modeOptions = new ObservableCollection<IOptionItem>();

        foreach (object item in loggingModeOptions as List<object>)
        {
            string resourceName = (item as Dictionary<string, object>)["Name"] as string;
            string resource = ResourceLoader.GetResource(resourceName);

            modeOptions.Add(new OptionItem()
            {
                IsCheckVisible = false,
                Option = resource,
                OptionKey = resourceName,
                Value = (item as Dictionary<string, object>)["Value"]
            });
        }

        LoggingModeOptions = modeOptions;
        _minBurstIntervalAllowed = Config.ContainsKey("Min") ? int.Parse(Config["Min"].ToString()) : 1;
        CreateSensorConfigurationsForBurst();
        // Values 0 to 3 run in the order Maximum, Minimum, Average, Standard deviation;
        // SetDefaultValues, UpdateValues, StatisticsOptionsSelected and SaveFixedModeData address
        // these by index, so reordering the list changes which device property each checkbox
        // writes.
        modeOptions = new ObservableCollection<IOptionItem>
        {
            new OptionItem
            {
                IsCheckVisible = false,
                Option = AppResources.LabelMaximum,
                OptionKey = "LabelMaximum",
                Value = 0,
                IsExclusive = false
            },
            new OptionItem
            {
                IsCheckVisible = false,
                Option = AppResources.LabelMinimum,
                OptionKey = "LabelMinimum",
                Value = 1,
                IsExclusive = false
            },
            new OptionItem
            {
                IsCheckVisible = false,
                Option = AppResources.LabelAverage,
                OptionKey = "LabelAverage",
                Value = 2,
                IsExclusive = false
            },
            new OptionItem
            {
                IsCheckVisible = false,
                Option = AppResources.LabelStandardDeviation,
                OptionKey = "LabelStandardDeviation",
                Value = 3,
                OptionDescription = AppResources.LabelRequiredAverage,
                IsExclusive = false
            },
        };

        StatisticsOptions = modeOptions;
        SamplingIntervalOptions = new ObservableCollection<IOptionItem>();
        SetDefaultValues();
        _analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();

        // LoggingModeOptionSelected runs first, and IsFixedMode is read only after it returns, so
        // "Burst_Mode" is recorded only when the mode is not fixed at that moment.
        LoggingModeOptionCommand = new Command(obj =>
        {
            LoggingModeOptionSelected(obj);
            if (_isFixedMode)
            {
                return;
            }

            RecordEvent("Burst_Mode");
        });

        // Every statistics tap is recorded, whatever the tap changed.
        StatisticsOptionsCommand = new Command(
            obj =>
            {
                StatisticsOptionsSelected(obj);
                RecordEvent("Stats_Mode");
            }, true);
    }

    public TimeSpan BurstLoggingSpan
    {
        get
        {
            return _burstLoggingSpan;
        }

        set
        {
            // Comparing TotalSeconds skips validation and saving when the same span is set again,
            // as happens on each refresh. Example: the field holds 00:00:30 and 30 seconds is
            // assigned, so nothing runs.
            if (_burstLoggingSpan.TotalSeconds != value.TotalSeconds)
            {
                SetProperty(ref _burstLoggingSpan, value);
                // The save runs even when Validate reports an error, so the device always holds
                // the span the user last entered.
                Validate();
                SaveBurstLoggingInterval(GalraLio.Session.ConnectedDevice.Device);
            }
        }
    }

    public bool IsStatsEnabled
    {
        get => _isStatsEnabled;
        set
        {
            SetProperty(ref _isStatsEnabled, value);
            // Runs on every set, including true, so the statistics rules are validated again each
            // time.
            HandleStatisticsDisabled();
        }
    }

    public IOptionItem SelectedSamplingInterval
    {
        get
        {
            return _selectedSamplingInterval;
        }

        set
        {
            // There is no equality guard, so each set, including null from
            // GenerateLoggingIntervalFactors, validates and writes to the device.
            SetProperty(ref _selectedSamplingInterval, value);
            Validate();
            SaveSamplingInterval(GalraLio.Session.ConnectedDevice.Device);
        }
    }

    public ObservableCollection<IOptionItem> LoggingModeOptions
    {
        get => _loggingModeOptions;
        set => SetProperty(ref _loggingModeOptions, value);
    }

    public ObservableCollection<IOptionItem> SamplingIntervalOptions
    {
        get => _samplingIntervalOptions;
        set => SetProperty(ref _samplingIntervalOptions, value);
    }

    public ObservableCollection<IOptionItem> StatisticsOptions
    {
        get => _statisticsOptions;
        set => SetProperty(ref _statisticsOptions, value);
    }

    public ObservableCollection<IAlarmConfiguration> Sensors
    {
        get => _sensors;
        set => SetProperty(ref _sensors, value);
    }

    public bool IsFixedMode
    {
        get => _isFixedMode;
        set
        {
            // Error is cleared on every set; Validate assigns it again when a rule fails.
            SetProperty(ref _isFixedMode, value);
            Error = "";
        }
    }

    public bool ShowStatsSampling
    {
        get => _showStatsSampling;
        set
        {
            SetProperty(ref _showStatsSampling, value);
            Error = "";
        }
    }

    public TimeSpan MaxBurstLoggingSpan
    {
        get => _maxBurstSpan;
        set => SetProperty(ref _maxBurstSpan, value);
    }

    public ICommand LoggingModeOptionCommand
    {
        get;
        set;
    }

    public ICommand StatisticsOptionsCommand
    {
        get;
        set;
    }

    /// <summary>
    /// Loads the view from the device: mode checkmarks, the sampling-interval choices, then either
    /// the four statistics flags in fixed mode or the burst span in burst mode.
    /// </summary>
    public override void SetDefaultValues()
    {
        base.SetDefaultValues();
        var device = GalraLio.Session.ConnectedDevice.Device;
        IsFixedMode = device.Properties.LoggingMode.Value == LoggingMode.Fixed;

        // Both sides go through Convert.ToInt32, so an option is checked when its configured Value
        // equals the numeric value of the device's LoggingMode.
        LoggingModeOptions.ForEach(option =>
            option.IsCheckVisible = Convert.ToInt32(option.Value) == Convert.ToInt32(device.Properties.LoggingMode.Value));

        GenerateLoggingIntervalFactors();

        if (IsFixedMode)
        {
            // A statistics property the device lacks (null) shows as unchecked.
            StatisticsOptions[0].IsCheckVisible = device.Properties.LogStatsMax != null ? device.Properties.LogStatsMax.Value : false;
            StatisticsOptions[1].IsCheckVisible = device.Properties.LogStatsMin != null ? device.Properties.LogStatsMin.Value : false;
            StatisticsOptions[2].IsCheckVisible = device.Properties.LogStatsAvg != null ? device.Properties.LogStatsAvg.Value : false;
            StatisticsOptions[3].IsCheckVisible = device.Properties.LogStatsStdDev != null ? device.Properties.LogStatsStdDev.Value : false;

            // IsStatsEnabled is only raised here, never lowered; setting it true also runs
            // Validate through HandleStatisticsDisabled.
            if (StatisticsOptions.Any(x => x.IsCheckVisible))
            {
                IsStatsEnabled = true;
            }
        }
        else
        {
            // A zero burst span on the device is shown as 1 second. Assigning through the property
            // also validates and writes the span back, so a device holding zero ends up holding 1
            // second.
            if (device.Properties.BurstLoggingInterval.Value != TimeSpan.Zero)
            {
                BurstLoggingSpan = device.Properties.BurstLoggingInterval.Value;
            }
            else
            {
                BurstLoggingSpan = TimeSpan.FromSeconds(1);
            }
        }

        // First throws InvalidOperationException when no option is checked, so the device's
        // LoggingMode must match one of the configured option Values.
        ConfigurationValue = LoggingModeOptions.First(s => s.IsCheckVisible).Option;
    }

    /// <summary>
    /// Resets the error state, then checks one rule set for the current mode. Within a chain only
    /// the first failing rule sets the message, but in burst mode a failing sensor check afterwards
    /// overwrites any interval error. NotifyUIForUpdate and CompareErrorStateAndPublishMessage run
    /// on every call, and the result is true when no error was found.
    /// </summary>
    public override bool Validate()
    {
        IsError = false;
        Error = "";
        TimeSpan loggingInterval = GetLoggingInterval();
        // With no sampling interval chosen this stays TimeSpan.Zero, which passes the less-than
        // check and is then tested against the factors as 0 seconds.
        TimeSpan samplingInterval = default(TimeSpan);
        if (SelectedSamplingInterval != null)
        {
            samplingInterval = (TimeSpan)SelectedSamplingInterval.Value;
        }

        // Reads the checkboxes rather than IsStatsEnabled, so a single checked statistic turns on
        // the statistics rules.
        bool isStatsEnabled = StatisticsOptions.Any(item => item.IsCheckVisible);

        // TimeSpan.CompareTo returns -1, 0 or 1, so "> -1" means at least 5 seconds: a 4 second
        // interval hides the sampling choice and 5 seconds shows it. This is assigned before any
        // error because the ShowStatsSampling setter clears Error.
        ShowStatsSampling = (isStatsEnabled && loggingInterval.CompareTo(TimeSpan.FromSeconds(5)) > -1);

        // Appended to the interval errors; TimeSpan.ToString gives the constant format, such as
        // 00:00:10 for ten seconds.
        string intervalText = " (" + AppResources.TitleLoggingInterval + ": " + loggingInterval.ToString() + ")";

        if (IsFixedMode)
        {
            // The logging interval is cut to whole seconds before factoring, and the third check
            // cuts the sampling interval the same way.
            Collection<long> factor = UtilityMethods.Factors((long)loggingInterval.TotalSeconds);
            // Fixed mode applies its three rules only when a statistic is checked; without
            // statistics, any interval passes. Example: 4 seconds with Average checked fails here,
            // and 5 seconds moves on to the next rule.
            if (isStatsEnabled && TimeSpan.Compare(loggingInterval, TimeSpan.FromSeconds(4)) <= 0)
            {
                IsError = true;
                Error = AppResources.ErrorStatsLoggngIntGreaterEqual5 + intervalText;
            }
            else if (isStatsEnabled && samplingInterval >= loggingInterval)
            {
                // Reached only for intervals above 4 seconds: a sampling interval equal to the
                // logging interval, for example 10 and 10 seconds, fails here.
                IsError = true;
                Error = AppResources.ErrorStatsSamplingIntMustBeLessLoggingInt + intervalText;
            }
            else if (isStatsEnabled && !factor.Contains((long)samplingInterval.TotalSeconds))
            {
                // The sampling interval's whole seconds must appear in the collection
                // UtilityMethods.Factors returned for the logging interval's whole seconds.
                IsError = true;
                Error = AppResources.ErrorStatsSamplingIntMustBeFactorLoggingInt + intervalText;
            }
        }
        else
        {
            // The burst rules form one chain, so only the first failure is reported: an interval
            // of at most 4 seconds, then a zero burst span, then a span below the configured
            // minimum, then a span not shorter than the logging interval. Example: a logging
            // interval of 10s with a burst span of 10s passes the first three rules and fails the
            // fourth.
            if (TimeSpan.Compare(loggingInterval, TimeSpan.FromSeconds(4)) <= 0)
            {
                IsError = true;
                Error = AppResources.ErrorBurstLoggngIntGreaterEqual5 + intervalText;
            }
            else if (IsTimeSpanZero(BurstLoggingSpan))
            {
                IsError = true;
                Error = AppResources.ErrorBurstLoggingCannotBeZero;
            }
            else if (BurstLoggingSpan.TotalSeconds < _minBurstIntervalAllowed)
            {
                IsError = true;
                Error = string.Format(AppResources.MinBurstIntervalError, _minBurstIntervalAllowed);
            }
            else if (BurstLoggingSpan >= loggingInterval)
            {
                IsError = true;
                Error = AppResources.ErrorBurstLoggingIntMustBeLessLoggingInt + intervalText;
            }

            // Runs after the interval chain and can replace its message: at least one enabled
            // sensor needs a low or high threshold turned on, and every sensor's ValidateUI must
            // pass, with the first failure naming its sensor.
            if (Sensors != null)
            {
                if (!Sensors.Any(s => s.IsEnabled && (s.IsHighAlarmEnabled || s.IsLowAlarmEnabled)))
                {
                    IsError = true;
                    Error = AppResources.ErrorBurstConfigurationRequired;
                }
                else
                {
                    // Each item is cast to AlarmConfiguration, so Sensors must hold only that
                    // type.
                    foreach (AlarmConfiguration item in Sensors)
                    {
                        if (!item.ValidateUI())
                        {
                            IsError = true;
                            Error = item.SensorName + " : " + item.ErrorMessage;
                            break;
                        }
                    }
                }
            }
        }

        NotifyUIForUpdate();
        CompareErrorStateAndPublishMessage();
        return !IsError;
    }

    //this method suppose to update the UI for already connd devices.
    public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
    {
        // Acts only when UniqueStr equals the connected device's model number and serial number
        // joined by a hyphen, so a model M with serial S must give "M-S".
        if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
        {
            return;
        }

        // A null message means an unconditional refresh; otherwise NeedsUpdate both applies the
        // change and decides whether the full refresh below follows.
        if (message != null && !NeedsUpdate(message.KeyChanged, message.UpdatedConfiguration))
        {
            return;
        }

        if (LoggingModeOptions == null || !LoggingModeOptions.Any() || GalraLio.Session.ConnectedDevice == null)
        {
            return;
        }

        var device = GalraLio.Session.ConnectedDevice.Device;
        IsFixedMode = device.Properties.LoggingMode.Value == LoggingMode.Fixed;

        foreach (var item in LoggingModeOptions)
        {
            // Unlike SetDefaultValues, this converts the option Value to LoggingMode with ToEnum
            // and compares enum values.
            item.IsCheckVisible = device.Properties.LoggingMode.Value == Convert.ToInt32(item.Value).ToEnum<LoggingMode>();
        }

        if (!IsFixedMode)
        {
            if (device.Properties.BurstLoggingInterval.Value != TimeSpan.Zero)
            {
                BurstLoggingSpan = device.Properties.BurstLoggingInterval.Value;
            }
            else
            {
                BurstLoggingSpan = TimeSpan.FromSeconds(1);
            }

            // Reloads only the threshold flags and values of each sensor from the device; ranges,
            // names and alarm state are left as they were built. Sensors must not be null here.
            foreach (var sconfig in Sensors)
            {
                IChannel channel = device.Properties.ChannelBy(sconfig.ChannelId).Value;
                // Item3 to Item6 of the tuple are low enabled, high enabled, low value and high
                // value.
                var configItems = GetBurstConfigurationFor(channel, channel.ConfiguredSensorId);
                sconfig.IsLowAlarmEnabled = configItems.Item3;
                sconfig.IsHighAlarmEnabled = configItems.Item4;
                sconfig.LowAlarmValue = configItems.Item5;
                sconfig.HighAlarmValue = configItems.Item6;
            }
        }
        else
        {
            StatisticsOptions[0].IsCheckVisible = device.Properties.LogStatsMax != null ? device.Properties.LogStatsMax.Value : false;
            StatisticsOptions[1].IsCheckVisible = device.Properties.LogStatsMin != null ? device.Properties.LogStatsMin.Value : false;
            StatisticsOptions[2].IsCheckVisible = device.Properties.LogStatsAvg != null ? device.Properties.LogStatsAvg.Value : false;
            StatisticsOptions[3].IsCheckVisible = device.Properties.LogStatsStdDev != null ? device.Properties.LogStatsStdDev.Value : false;

            if (StatisticsOptions.Any(x => x.IsCheckVisible))
            {
                IsStatsEnabled = true;
            }
        }

        ConfigurationValue = LoggingModeOptions.First(s => s.IsCheckVisible).Option;
    }

    /// <summary>
    /// Nothing is written when Validate fails. Otherwise the settings of both modes are cleared
    /// first and only the active mode is written back, so the inactive mode's thresholds or
    /// statistics end up off on the device.
    /// </summary>
    public override void SaveProperty()
    {
        if (Validate())
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            ResetDeviceProperties(device);
            if (IsFixedMode)
            {
                SaveFixedModeData(device);
                return;
            }

            SaveBurstModeData(device);
        }
    }

    public override void Takedown()
    {
        base.Takedown();

        // Each sensor is cast to AlarmConfiguration and torn down.
        foreach (AlarmConfiguration sensor in Sensors)
        {
            sensor.Takedown();
        }
    }

    /// <summary>
    /// TimeSpan.Compare returns 0 only for equal spans, so this is true only for a zero span; a
    /// negative span returns false.
    /// </summary>
    private bool IsTimeSpanZero(TimeSpan InputTimeSpan)
    {
        return TimeSpan.Compare(TimeSpan.Zero, InputTimeSpan) == 0;
    }

    /// <summary>
    /// Turning statistics off unchecks all four options and writes that to the device; turning them
    /// on changes no checkbox. Validate runs in both cases.
    /// </summary>
    private void HandleStatisticsDisabled()
    {
        if (!IsStatsEnabled)
        {
            DisableStatistics();
            ShowStatsSampling = false;
        }

        Validate();
    }

    /// <summary>
    /// Writes through SaveFixedModeData, which also sets the device's LoggingMode to Fixed; a
    /// caller switching to burst must call SaveBurstModeData afterwards, as
    /// LoggingModeOptionSelected does.
    /// </summary>
    private void DisableStatistics()
    {
        foreach (OptionItem item in StatisticsOptions)
        {
            item.IsCheckVisible = false;
        }

        SaveFixedModeData(GalraLio.Session.ConnectedDevice.Device);
    }

    /// <summary>
    /// True for the three listed IDs and for zero; CreateSensorConfiguration builds a placeholder
    /// for such a channel, and GetAlarmState disables its controls.
    /// </summary>
    private bool IsDumbSensor(int sid)
    {
        if (sid == 0xff ||
            sid == 0xfe ||
            sid == 0xfd ||
            sid == 0
           )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps standard deviation tied to Average: unchecking Average also unchecks standard
    /// deviation, and checking standard deviation also checks Average. The option's check state is
    /// read as it is when the command runs, and the device is written after validation.
    /// </summary>
    private void StatisticsOptionsSelected(object obj)
    {
        if (int.Parse(((IOptionItem)obj).Value.ToString())
            == (int)StatisticsMode.Average
            && !((IOptionItem)obj).IsCheckVisible)
        {
            // Indexes 3 and 2 are the standard deviation and Average options created in the
            // constructor.
            StatisticsOptions[3].IsCheckVisible = false;
        }
        else if (
            int.Parse(((IOptionItem)obj).Value.ToString())
            == (int)StatisticsMode.StandardDeviation
            && ((IOptionItem)obj).IsCheckVisible)
        {
            StatisticsOptions[2].IsCheckVisible = true;
        }

        Validate();
        SaveFixedModeData(GalraLio.Session.ConnectedDevice.Device);
    }

    /// <summary>
    /// Every event carries the single property Scene = Config.
    /// </summary>
    private void RecordEvent(string eventName)
    {
        _analyticsDispatcher?.RecordEvent(eventName, new Dictionary<string, string>
        {
            { "Scene", "Config" }
        });
    }

    /// <summary>
    /// The factors are computed on the calling thread, but the list is rebuilt on the main thread,
    /// so SamplingIntervalOptions and SelectedSamplingInterval change after this method returns.
    /// </summary>
    private void GenerateLoggingIntervalFactors()
    {
        var factors = UtilityMethods.Factors((long)GetLoggingInterval().TotalSeconds);

        MainThread.BeginInvokeOnMainThread(() =>
        {
            SamplingIntervalOptions.Clear();
            foreach (var interval in factors)
            {
                // Each choice is one factor in seconds, stored as a TimeSpan Value; 5 seconds, for
                // example, gets OptionKey LoggingInterval_5.
                SamplingIntervalOptions.Add(new OptionItem
                {
                    Option = UtilityMethods.FormatSamplingInterval(interval),
                    OptionKey = string.Format($"LoggingInterval_{interval}"),
                    IsExclusive = true,
                    Value = TimeSpan.FromSeconds(interval)
                });
            }

            var device = GalraLio.Session.ConnectedDevice.Device;

            // The selection is restored only in fixed mode with a nonzero device sample interval;
            // otherwise the earlier selection is kept even though the list was replaced.
            if (IsFixedMode && device.Properties.FixedStatsSampleInterval != null)
            {
                if (device.Properties.FixedStatsSampleInterval.Value != TimeSpan.Zero)
                {
                    if (SamplingIntervalOptions.Any(s => (TimeSpan)s.Value == device.Properties.FixedStatsSampleInterval.Value))
                    {
                        var samplingIntervalItem = SamplingIntervalOptions.FirstOrDefault(
                            s => (TimeSpan)s.Value == device.Properties.FixedStatsSampleInterval.Value);
                        // The Equals guard skips the setter, and with it Validate and a device
                        // write, when the same item is already selected.
                        if (samplingIntervalItem != null && !samplingIntervalItem.Equals(SelectedSamplingInterval))
                        {
                            SelectedSamplingInterval = samplingIntervalItem;
                        }
                    }
                    else
                    {
                        // The stored interval is not among the new choices, so the selection is
                        // cleared; the setter then validates and saves with no interval.
                        SelectedSamplingInterval = null;
                    }
                }
            }
        });
    }

    /// <summary>
    /// Runs when a sensor's thresholds change. If validation fails, only that sensor's thresholds
    /// are saved. Otherwise, in burst mode the fixed-mode statistics are cleared as well, memory
    /// stop is set to WhenMemoryFull and the burst span is written.
    /// </summary>
    private void BurstAlarmConfigurationChanged_Handler(IAlarmConfiguration obj)
    {
        if (!Validate())
        {
            SaveBurstConfiguration(obj);
            return;
        }

        var device = GalraLio.Session.ConnectedDevice.Device;

        if (!IsFixedMode)
        {
            ResetFixedModeData(device);
        }

        SaveBurstConfiguration(obj);
        // Set without publishing, unlike SaveBurstModeData, which publishes
        // "LoggingMode.AlarmMode" when it changes this value.
        device.Properties.StopOnMemoryType.Value = MemoryStopType.WhenMemoryFull;
        SaveBurstLoggingInterval(device);
    }

    /// <summary>
    /// Rebuilds the configuration of the sensor whose SensorChannel equals updatedSensor and copies
    /// the result into the existing object, so the item in Sensors stays the same instance. The
    /// thresholds restart at the range limits, not at the alarms stored on the device.
    /// </summary>
    private void ResetSensorConfiguration(string updatedSensor)
    {
        if (_sensors != null && _sensors.Any(s => s.SensorChannel == updatedSensor))
        {
            IAlarmConfiguration sensorConfig = _sensors.First(s => s.SensorChannel == updatedSensor);
            IChannel channel = GalraLio.Session.ConnectedDevice.Device.Properties.Channels
                                        .FirstOrDefault(c => c.Value.ChannelId == sensorConfig.ChannelId).Value;

            var config = CreateSensorConfiguration(channel);

            // No copy is made in this case, so the existing item keeps its old values.
            if (config == null)//dumb rotator
            {
                return;
            }

            var spec = channel.SensorSpec;
            var currentConfig = (AlarmConfiguration)_sensors.First(s => s.SensorChannel == updatedSensor);
            currentConfig.IsAlarmConfigurationVisible =
                GetConfigurationItemVisibility(channel);
            currentConfig.Min = config.Min;
            currentConfig.Max = config.Max;
            // Example: a range of 0 to 1 gives a step of 0.05, and a range of -20 to 70 gives a
            // step of 1.
            currentConfig.StepBy = (config.Max - config.Min <= 1) ? 0.05 : 1;
            currentConfig.IsHighAlarmEnabled = config.IsHighAlarmEnabled;
            currentConfig.IsLowAlarmEnabled = config.IsLowAlarmEnabled;
            currentConfig.IsHighAlarmEditable = config.IsHighAlarmEditable;
            currentConfig.IsLowAlarmEditable = config.IsLowAlarmEditable;
            currentConfig.SensorChannel = updatedSensor;
            currentConfig.SensorName = config.SensorName;
            currentConfig.LowAlarmValue = config.Min;
            currentConfig.HighAlarmValue = config.Max;
            currentConfig.Units = config.Units;
            // The fresh configuration carries BurstAlarmConfigurationChanged_Handler, set in
            // CreateSensorConfiguration.
            currentConfig.AlarmConfigurationChanged = config.AlarmConfigurationChanged;
            currentConfig.UpdateState(GetAlarmState(spec.SID, channel));
        }
    }

    /// <summary>
    /// Switching to burst may need the user's confirmation. Otherwise the chosen mode is applied at
    /// once, published with StopOptionsAllowedStateMessage and validated, and the checked option
    /// becomes ConfigurationValue.
    /// </summary>
    private void LoggingModeOptionSelected(object obj)
    {
        var device = GalraLio.Session.ConnectedDevice.Device;
        var item = obj as IOptionItem;
        // True when any channel on the device has a high or low alarm turned on.
        var isAlarmEnabled = device.Properties.Channels.Any(c => c.Value.HighAlarmEnabled || c.Value.LowAlarmEnabled);
        if (Convert.ToInt32(item.Value).ToEnum<LoggingMode>() == LoggingMode.Burst)
        {
            // && binds tighter than ||, so the dialog appears when alarm mode is on with an alarm
            // enabled, or whenever memory stop is Never.
            if (device.Properties.LoggingModeAlarmMode.Value && isAlarmEnabled ||
                    device.Properties.StopOnMemoryType.Value == MemoryStopType.Never)
            {
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleDiableAlarmsAndWrap, AppResources.MessageEnablingBurstLogging, "", AppResources.ButtonYes,
                        AppResources.ButtonNo, (result) =>
                        {
                            // Yes keeps burst. No reverts to fixed, checking option 0 and
                            // unchecking option 1 in the order Config listed the modes.
                            if (result)
                            {
                                IsFixedMode = false;
                            }
                            else
                            {
                                IsFixedMode = true;
                                LoggingModeOptions[0].IsCheckVisible = true;
                                LoggingModeOptions[1].IsCheckVisible = false;
                            }

                            if (IsFixedMode)
                            {
                                SaveFixedModeData(GalraLio.Session.ConnectedDevice.Device);
                            }
                            else
                            {
                                // DisableStatistics writes fixed-mode data, so SaveBurstModeData
                                // must follow to leave the device in burst mode.
                                DisableStatistics();
                                SaveBurstModeData(GalraLio.Session.ConnectedDevice.Device);
                                GalraLio.AppMessenger.Publish(new StopOptionsAllowedStateMessage(IsFixedMode));
                            }

                            // The callback ends with UpdateValues and no message, which reloads
                            // the checkmarks and values from the device.
                            Validate();
                            UpdateValues(); ;
                        }, Microsoft.Maui.TextAlignment.Center);
                // Nothing is saved before the user answers; all of that work happens in the
                // callback.
                return;
            }
        }

        if (Convert.ToInt32(item.Value).ToEnum<LoggingMode>() == LoggingMode.Burst)
        {
            IsFixedMode = false;
            DisableStatistics();
            SaveBurstModeData(GalraLio.Session.ConnectedDevice.Device);
        }
        else
        {
            IsFixedMode = true;
            SaveFixedModeData(GalraLio.Session.ConnectedDevice.Device);
        }

        // Published for both modes; the message carries true in fixed mode.
        GalraLio.AppMessenger.Publish(new StopOptionsAllowedStateMessage(IsFixedMode));
        Validate();
        ConfigurationValue = LoggingModeOptions.First(s => s.IsCheckVisible).Option;
    }

    /// <summary>
    /// Rebuilds Sensors from the device's configurable channels in the order
    /// GetOrderedChannelsByOrdinal gives. With no connected device it returns before assigning, so
    /// Sensors keeps its previous value.
    /// </summary>
    private void CreateSensorConfigurationsForBurst()
    {
        var sensorConfigs = new ObservableCollection<IAlarmConfiguration>();

        if (GalraLio.Session.ConnectedDevice == null)
        {
            return;
        }

        var device = GalraLio.Session.ConnectedDevice.Device;
        foreach (var channel in device.Properties.Channels.GetOrderedChannelsByOrdinal())
        {
            if (!channel.IsConfigurable)
            {
                continue;
            }

            //This is for Soil Moisture sensors, if the soil type is universal, temp sensor will
            //have the Data collective option which will be -200 to 200 but for permitivitty sensor
            //it will be default value 0 to 150.
            if (device.Properties.ModelNumber.Value.IsSoilMoisture() && !IsViewMode)
            {
                // Only one of the two soil channels gets logging turned on: permittivity for
                // MineralAndPeat soil and temperature for every other soil type. The change is
                // made on a clone that replaces the device's channel.
                if (channel.SensorSpec.SID == (short)KnownSensors.SoilDielectricPermittivity)
                {
                    var soilSensorChannel = (LorraVex.Sensors.Channel)channel.Clone();
                    soilSensorChannel.IsLoggingEnabled = (device.Properties.SoilType.Value == SoilType.MineralAndPeat) ? true : false;
                    device.Properties.ChannelBy(soilSensorChannel.ChannelId).Value = soilSensorChannel;
                }
                else if (channel.SensorSpec.SID == (short)KnownSensors.SoilTemperature)
                {
                    var soilSensorChannel = (LorraVex.Sensors.Channel)channel.Clone();

                    soilSensorChannel.IsLoggingEnabled =
                        !(device.Properties.SoilType.Value == SoilType.MineralAndPeat) ? true : false;
                    device.Properties.ChannelBy(soilSensorChannel.ChannelId).Value = soilSensorChannel;
                }
            }

            // Rotator channels return null and are left out.
            var sensorConfig = CreateSensorConfiguration(channel);
            if (sensorConfig != null)
            {
                sensorConfigs.Add(sensorConfig);
            }
        }

        Sensors = sensorConfigs;
    }

    /// <summary>
    /// Builds one sensor's burst configuration. The editable flags come from a generated config or
    /// from Config "BurstModeSensors", and the range and values come from GetBurstConfigurationFor.
    /// Returns null for rotators.
    /// </summary>
    private AlarmConfiguration CreateSensorConfiguration(IChannel channel)
    {
        //Dont add rotator sensor for burst mode. When rotator is  connected with device, user will not get the option in ALM
        if (channel.SensorSpec.SensorType == SensorType.Rotator)
        {
            return null;
        }

        // sid is the channel's configured sensor and s is its spec from NorsaFen; the dumb-sensor
        // test below uses s.SID, while GetAlarmState receives sid.
        var sid = channel.ConfiguredSensorId;
        var s = NorsaFen.Current.GetSensorSpecBySID(sid);

        var config = new Dictionary<string, object>();
        var device = GalraLio.Session.ConnectedDevice.Device;
        bool configVisible;
        // Dynamic channels get a generated config. Every other channel needs an entry in Config
        // "BurstModeSensors" whose Channel text equals the channel ID, or First throws.
        if (device.HasDynamicChannels())
        {
            //Channels are dynamic. There are no config blocks to read
            //So go with one size fits all

            //determine if the sensor etc
            //mix1 - all channels visible - dif pres configured - remove depth and sal from config
            //mix2 - all channels configured - dif pres configured - same
            //mix3 - one sensor configured - middle channels config visible
            //all three - all ranges are selectable
            configVisible = AreBurstConfigVisible(device.Properties.ModelNumber.Value, channel.SensorSpec.SensorType);
            config.Add("Channel", channel.ChannelId);
            config.Add("IsHighEnabled", configVisible);
            // The low threshold is editable only when the configured sid is none of the three
            // listed and the thresholds are visible; & on bools evaluates both sides but gives the
            // same result as &&.
            config.Add("IsLowEnabled", (!sid.IsEqualsToAny(new short[] { 270, 272, 275 }) & configVisible));
        }
        else
        {
            // Sensor specific configuration Control objects like range Min and Max.
            config = (Config["BurstModeSensors"] as List<object>).First(s => (s as Dictionary<string, object>)["Channel"].ToString() == channel.ChannelId.ToString()) as Dictionary<string, object>;
        }

        // A channel without a usable sensor gets a placeholder with the please-select label and no
        // range set; its alarm state is computed from a clone that is written back to the device.
        if (IsDumbSensor(s.SID))
        {
            //Configure a dumb sensor option for not confgured channels
            var alarmconfig = new AlarmConfiguration(channel.Ordinal)
            {
                SensorChannel = config["Channel"].ToString(),
                SensorName = AppResources.LabelPleaseSelectSensor,
                ChannelId = channel.ChannelId
            };

            var dummyConfiguredChannel = (LorraVex.Sensors.Channel)channel.Clone();
            dummyConfiguredChannel.HighAlarmEnabled = channel.HighAlarmEnabled;
            dummyConfiguredChannel.LowAlarmEnabled = channel.LowAlarmEnabled;
            device.Properties.ChannelBy(dummyConfiguredChannel.ChannelId).Value = dummyConfiguredChannel;
            alarmconfig.UpdateState(GetAlarmState(sid, dummyConfiguredChannel));

            return alarmconfig;
        }

        //Default config for sensor
        var sensorName = GetSensorName(channel);
        var burstSpec = GetBurstConfigurationFor(channel, s.SID);

        // Item4 feeds IsHighAlarmEnabled and Item3 feeds IsLowAlarmEnabled, while the editable
        // flags come from config, so a threshold can be on without being editable.
        var alarmConfig = new AlarmConfiguration(channel.Ordinal)
        {
            IsAlarmConfigurationVisible = GetConfigurationItemVisibility(channel),
            SID = s.SID,
            Min = burstSpec.Item1,
            Max = burstSpec.Item2,
            StepBy = (burstSpec.Item2 - burstSpec.Item1 <= 1) ? 0.05 : 1,
            IsHighAlarmEditable = config["IsHighEnabled"].BoolValue(),
            IsLowAlarmEditable = config["IsLowEnabled"].BoolValue(),
            IsHighAlarmEnabled = burstSpec.Item4,
            IsLowAlarmEnabled = burstSpec.Item3,
            SensorChannel = config["Channel"].ToString(),
            SensorName = sensorName,
            LowAlarmValue = burstSpec.Item5,
            HighAlarmValue = burstSpec.Item6,
            Units = burstSpec.Item7,
            ChannelId = int.Parse(config["Channel"].ToString())
        };

        // A channel marked LoggingAlwaysEnabled shows its thresholds even when
        // GetConfigurationItemVisibility hid them.
        if (config.ContainsKey("LoggingAlwaysEnabled") && config["LoggingAlwaysEnabled"].BoolValue())
        {
            alarmConfig.IsAlarmConfigurationVisible = true;
        }

        // The pressure channel on a model that passes IsMX2001 also gets a description built from
        // its current low and high values.
        if (s.SID == (int)KnownSensors.SensorPressureLevel
            && device.Properties.ModelNumber.Value.IsMX2001())
        {
            alarmConfig.UpdateDiffPressureDescription(burstSpec.Item5, burstSpec.Item6, device);
        }

        // Later threshold changes from this sensor go through
        // BurstAlarmConfigurationChanged_Handler.
        alarmConfig.AlarmConfigurationChanged = BurstAlarmConfigurationChanged_Handler;

        alarmConfig.UpdateState(GetAlarmState(sid, channel));
        return alarmConfig;
    }

    /// <summary>
    /// Whether a channel's burst thresholds are shown. A battery channel has none to set, on any
    /// model; every other sensor shows them (rotators are left out before this is asked).
    /// </summary>
    private static bool AreBurstConfigVisible(short modelNumber, SensorType sensorType) => sensorType != SensorType.Battery;

    /// <summary>
    /// False for battery channels. For other channels, on dynamic-channel devices or at an ordinal
    /// up to 4, soil moisture models show soil temperature only for Mineral or
    /// ApparentDielectricPermittivity soil and permittivity only for MineralAndPeat soil; every
    /// other case returns true. Example: a soil temperature channel with MineralAndPeat soil
    /// returns false.
    /// </summary>
    private bool GetConfigurationItemVisibility(IChannel channel)
    {
        var value = AreBurstConfigVisible(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value, channel.SensorSpec.SensorType);
        if (!value)
        {
            return value;
        }

        if (GalraLio.Session.ConnectedDevice.Device.HasDynamicChannels() || channel.Ordinal <= 4)
        {
            if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value.IsSoilMoisture())
            {
                if (channel.SensorSpec.SID == (int)KnownSensors.SoilTemperature)
                {
                    value = GalraLio.Session.ConnectedDevice.Device.Properties.SoilType.Value.IsEqualsToAny(new SoilType[] { SoilType.Mineral, SoilType.ApparentDielectricPermittivity });
                }
                else if (channel.SensorSpec.SID == (int)KnownSensors.SoilDielectricPermittivity)
                {
                    value = GalraLio.Session.ConnectedDevice.Device.Properties.SoilType.Value == SoilType.MineralAndPeat;
                }
            }
            else
            {
                value = true;
            }
        }

        return value;
    }

    /// <summary>
    /// Returns the range minimum, range maximum, low enabled, high enabled, low value, high value
    /// and unit label, in the units the user sees. A spec with null SensorRanges gives zeros, both
    /// flags false and an empty unit.
    /// </summary>
    private (double, double, bool, bool, double, double, string) GetBurstConfigurationFor(IChannel channel, short sid)
    {
        var device = GalraLio.Session.ConnectedDevice.Device;
        var units = "";
        double lowAlarmMin = 0d, lowAlarmMax = 0d;
        var spec = device.GetSensorSpec(channel.SensorSpec);

        if (spec.SensorRanges == null)
        {
            return (0, 0, false, false, 0, 0, "");
        }

        // An empty range list leaves both bounds at 0; otherwise the channel's ScalingRange
        // selects the entry.
        if (spec.SensorRanges.Any())
        {
            lowAlarmMin = spec.SensorRanges[channel.ScalingRange].AlarmLow;
            lowAlarmMax = spec.SensorRanges[channel.ScalingRange].AlarmHigh;
        }

        // Soil temperature on a soil moisture model with Mineral soil always uses range entry 1,
        // whatever ScalingRange is.
        if (spec.SID == (int)KnownSensors.SoilTemperature
            && device.Properties.ModelNumber.Value.IsSoilMoisture()
            && device.Properties.SoilType.Value == SoilType.Mineral)
        {
            var soilSpecRange = spec.SensorRanges[1];
            lowAlarmMin = soilSpecRange.AlarmLow;
            lowAlarmMax = soilSpecRange.AlarmHigh;
        }

        // A disabled alarm, or an enabled alarm with no stored value, falls back to the range
        // bound.
        var lowAlarmValue = channel.LowAlarmEnabled ? channel.LowAlarm.GetValueOrDefault(lowAlarmMin) : lowAlarmMin;
        var highAlarmValue = channel.HighAlarmEnabled ? channel.HighAlarm.GetValueOrDefault(lowAlarmMax) : lowAlarmMax;

        // Clamps into the range before any unit conversion: with a range of 0 to 150, a stored
        // high of 200 becomes 150 and a low of -5 becomes 0.
        if (device.Properties.ModelNumber.Value.IsSoilMoisture())
        {
            lowAlarmValue = (lowAlarmValue > lowAlarmMin) ? lowAlarmValue : lowAlarmMin;
            highAlarmValue = (highAlarmValue > lowAlarmMax) ? lowAlarmMax : highAlarmValue;
        }

        // The pressure channel on a model that passes IsMX2001 is shown as water depth; with the
        // US preference, bounds and values go through WaterDepth.ToUS and a float cast.
        if (spec.SID == (short)KnownSensors.SensorPressureLevel
            && GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value.IsMX2001())
        {
            units = WaterDepth.SIUnit;
            if (Preferences.Units == UnitSystem.US)
            {
                lowAlarmMin = (float)WaterDepth.ToUS(lowAlarmMin);
                lowAlarmMax = (float)WaterDepth.ToUS(lowAlarmMax);
                lowAlarmValue = (float)WaterDepth.ToUS(lowAlarmValue);
                highAlarmValue = (float)WaterDepth.ToUS(highAlarmValue);
                units = WaterDepth.USUnit;
            }
        }
        else
        {
            units = spec.Unit.SIUnit;
            // Custom scaling replaces the bounds with the user's scaled low and high and keeps the
            // alarm values as they are; otherwise all four numbers are converted to the preferred
            // unit system.
            if (spec.AllowsCustomScaling && channel.IsCustomScaling)
            {
                lowAlarmMin = channel.UserScaledLow.GetValueOrDefault(lowAlarmMin);
                lowAlarmMax = channel.UserScaledHigh.GetValueOrDefault(lowAlarmMax);
                units = channel.CustomUnit ?? units;
            }
            else
            {
                lowAlarmMin = channel.ConvertSensorValueToPreferenceUnit(spec, lowAlarmMin, channel.ScalingRange);
                lowAlarmMax = channel.ConvertSensorValueToPreferenceUnit(spec, lowAlarmMax, channel.ScalingRange);
                lowAlarmValue = (float)channel.ConvertSensorValueToPreferenceUnit(spec, lowAlarmValue, channel.ScalingRange);
                highAlarmValue = (float)channel.ConvertSensorValueToPreferenceUnit(spec, highAlarmValue, channel.ScalingRange);
                units = (Preferences.Units == UnitSystem.US) ? spec.Unit.USUnit : spec.Unit.SIUnit;
            }
        }

        lowAlarmMin = Convert.ToDouble(DeviceSensors.FormatReading(lowAlarmMin, channel.Unit.DisplayPattern));
        lowAlarmMax = Convert.ToDouble(DeviceSensors.FormatReading(lowAlarmMax, channel.Unit.DisplayPattern));
        lowAlarmValue = Convert.ToDouble(DeviceSensors.FormatReading(lowAlarmValue, channel.Unit.DisplayPattern));
        highAlarmValue = Convert.ToDouble(DeviceSensors.FormatReading(highAlarmValue, channel.Unit.DisplayPattern));

        // The enabled flags are returned as the channel holds them.
        return (lowAlarmMin, lowAlarmMax, channel.LowAlarmEnabled,
                channel.HighAlarmEnabled, lowAlarmValue, highAlarmValue, units);
    }

    /// <summary>
    /// Returns whether the sensor's burst controls are enabled and, when they are not, a tooltip.
    /// Enabling needs logging on, or LoggingAlwaysEnabled in Config, and a sensor that is not dumb;
    /// the logging-disabled message takes precedence over the not-configured one.
    /// </summary>
    private Tuple<bool, string> GetAlarmState(int sid, IChannel channel)
    {
        var config = new Dictionary<string, object>();
        if (GalraLio.Session.ConnectedDevice.Device.HasDynamicChannels())
        {
            config.Add("LoggingAlwaysEnabled", false);
        }
        else
        {
            config = (Config["BurstModeSensors"] as List<object>).First(s => (s as Dictionary<string, object>)["Channel"].ToString() == channel.ChannelId.ToString()) as Dictionary<string, object>;
        }

        // bool.Parse on ToString accepts either a bool or text such as "true", ignoring case.
        bool loggingEnabled = bool.Parse(config["LoggingAlwaysEnabled"].ToString()) || channel.IsLoggingEnabled;
        bool isDumb = IsDumbSensor(sid);
        bool isEnabled = !isDumb & loggingEnabled;
        string toolTip = "";

        if (!loggingEnabled)
        {
            // The view-mode flag chooses between two sets of messages.
            toolTip = (IsHoboFileViewMode) ? AppResources.MessageSensorDisabled : AppResources.LabelSensorDisabledPleaseEnableSensorLoggingBurst;
        }
        else if (isDumb)
        {
            toolTip = (IsHoboFileViewMode) ? AppResources.MessageChannelNotConfigured : AppResources.MessageValidSensorNotSelectedForBurst;
        }

        return new Tuple<bool, string>(isEnabled, toolTip);
    }

    /// <summary>
    /// Models with several logging intervals use the first entry of MultiRateLoggingIntervals when
    /// the list is not empty; otherwise the single LoggingInterval is used.
    /// </summary>
    private TimeSpan GetLoggingInterval()
    {
        var device = GalraLio.Session.ConnectedDevice.Device;
        if (device.Properties.ModelNumber.Value.HasMultipleLoggingIntervals() && device.Properties.MultiRateLoggingIntervals != null &&
            device.Properties.MultiRateLoggingIntervals.Value.Any())
        {
            return device.Properties.MultiRateLoggingIntervals.Value[0].Interval;
        }

        return device.Properties.LoggingInterval.Value;
    }

    /// <summary>
    /// Handles a change published by another cell. Returning true lets UpdateValues run its full
    /// reload and false stops it, and several keys do targeted work first.
    /// </summary>
    private bool NeedsUpdate(string keyChanged, object updatedConfiguration)
    {
        // A message without a key always triggers a reload.
        if (string.IsNullOrEmpty(keyChanged))
        {
            return true;
        }

        // Here updatedConfiguration is the SensorChannel text of the changed sensor; empty text
        // skips the rebuild but still triggers a reload.
        if (keyChanged == ".Sensor.Selected")
        {
            if (!string.IsNullOrEmpty((string)updatedConfiguration))
            {
                ResetSensorConfiguration((string)updatedConfiguration);
            }

            return true;
        }

        if (keyChanged == "ReferenceWaterLevel")
        {
            UpdateDifferentialPressureBurstConfiguration();
            return true;
        }

        // Here updatedConfiguration is a channel ID; the matching sensor's thresholds, alarm state
        // and name are reloaded from the device.
        if (keyChanged == ".Sensor.Enabled")
        {
            var channelId = Convert.ToInt32(updatedConfiguration);
            var channel = GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(channelId).Value;
            var updatedBurstConfiguration = Sensors.FirstOrDefault(s => s.ChannelId == channelId) as AlarmConfiguration;
            if (updatedBurstConfiguration != null)
            {
                var configItems = GetBurstConfigurationFor(channel, updatedBurstConfiguration.SID);
                updatedBurstConfiguration.HighAlarmValue = configItems.Item6;
                updatedBurstConfiguration.LowAlarmValue = configItems.Item5;
                updatedBurstConfiguration.IsHighAlarmEnabled = configItems.Item4;
                updatedBurstConfiguration.IsLowAlarmEnabled = configItems.Item3;
                updatedBurstConfiguration.UpdateState(GetAlarmState(updatedBurstConfiguration.SID, channel));
                updatedBurstConfiguration.SensorName = GetSensorName(channel);
            }

            return true;
        }

        // A logging interval change only rebuilds the sampling choices and returns false, so no
        // full reload follows. A change to the intervals list counts only when exactly one
        // interval remains.
        if (keyChanged == "LoggingInterval"
            || (keyChanged == "LoggingIntervals"
                && GalraLio.Session.ConnectedDevice.Device.Properties.MultiRateLoggingIntervals != null
                && GalraLio.Session.ConnectedDevice.Device.Properties.MultiRateLoggingIntervals.Value.Count == 1)
            )
        {
            GenerateLoggingIntervalFactors();
            return false;
        }

        // Writes the published mode to the device and clears the burst thresholds before the
        // reload. The unboxing cast needs a boxed LoggingMode or its underlying integer type.
        if (keyChanged == "LoggingMode" && updatedConfiguration != null)
        {
            //SoilMoisture will send LoggingMode when soil type is changed.
            GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value = (LoggingMode)updatedConfiguration;
            ResetBurstModeData(GalraLio.Session.ConnectedDevice.Device); //always resetValues to keep synchronized while user navigating ALM
            return true;
        }

        if (keyChanged == "LoggingMode.Statistics.Enabled"
            && updatedConfiguration != null)
        {
            // Convert.ToBoolean accepts a bool or text such as "True".
            bool result = Convert.ToBoolean(updatedConfiguration);
            IsStatsEnabled = result;
            return true;
        }

        // Replaces Sensors with a new collection, because the soil type decides which soil channel
        // logs.
        if (keyChanged == "SoilType")
        {
            CreateSensorConfigurationsForBurst();
            return true;
        }

        // Any other key, including "LoggingMode" with a null payload, triggers no reload.
        return false;
    }

    private string GetSensorName(IChannel channel)
    {
        // SensorLabels.STRING is indexed by the numeric SensorType, and a channel name is added in
        // parentheses, so a label L with channel name Tank 1 gives "L (Tank 1)".
        var sensorName = SensorLabels.STRING[(int)channel.SensorSpec.SensorType];
        if (!string.IsNullOrWhiteSpace(channel.ChannelName))
        {
            sensorName = sensorName + " (" + channel.ChannelName + ")";
        }

        return sensorName;
    }

    /// <summary>
    /// Expects Sensors to hold a configuration whose SID is the pressure sensor; First throws
    /// otherwise. Only the range, step and values change, and the enabled flags are kept.
    /// </summary>
    private void UpdateDifferentialPressureBurstConfiguration()
    {
        var diffBurst = (_sensors.First(s => s.SID == (int)KnownSensors.SensorPressureLevel));
        var channel = GalraLio.Session.ConnectedDevice.Device.Properties.Channels
                                        .FirstOrDefault(c => c.Value.ChannelId == diffBurst.ChannelId);
        var configItems = GetBurstConfigurationFor(channel.Value, (int)KnownSensors.SensorPressureLevel);
        diffBurst.Min = configItems.Item1;
        diffBurst.Max = configItems.Item2;
        diffBurst.StepBy = (configItems.Item2 - configItems.Item1 <= 1) ? 0.05 : 1;
        diffBurst.HighAlarmValue = configItems.Item6;
        diffBurst.LowAlarmValue = configItems.Item5;
    }

    /// <summary>
    /// Switches the device to burst: each sensor's thresholds are written, memory stop is set to
    /// WhenMemoryFull, the burst span is saved and alarm mode is cleared, then "LoggingMode" is
    /// published. Sensors must not be null.
    /// </summary>
    private void SaveBurstModeData(IDevice device)
    {
        device.Properties.LoggingMode.Value = LoggingMode.Burst;
        foreach (IAlarmConfiguration burstConfiguration in Sensors)
        {
            SaveBurstConfiguration(burstConfiguration);
        }

        // "LoggingMode.AlarmMode" is published only when the stop type actually changes.
        if (device.Properties.StopOnMemoryType.Value != MemoryStopType.WhenMemoryFull)
        {
            device.Properties.StopOnMemoryType.Value = MemoryStopType.WhenMemoryFull;
            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode.AlarmMode", null));
        }

        SaveBurstLoggingInterval(device);
        if (device.Properties.LoggingModeAlarmMode.Value)
        {
            device.Properties.LoggingModeAlarmMode.Value = false;
        }

        GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode", null));
    }

    /// <summary>
    /// With the US preference, the sensor's displayed thresholds are converted back to SI; with SI
    /// they are stored as shown. They are written with the enabled flags onto a clone that replaces
    /// the device's channel.
    /// </summary>
    private void SaveBurstConfiguration(IAlarmConfiguration burstConfiguration)
    {
        var highValue = 0d;
        var lowValue = 0d;
        LorraVex.Devices.IDevice device = GalraLio.Session.ConnectedDevice.Device;
        LorraVex.Sensors.IChannel channel = device.Properties.ChannelBy(burstConfiguration.ChannelId).Value;
        if (Preferences.Units == UnitSystem.US)
        {
            if (burstConfiguration.SID == (short)KnownSensors.SensorPressureLevel
            && device.Properties.ModelNumber.Value.IsMX2001())
            {
                highValue = WaterDepth.ToSI(burstConfiguration.HighAlarmValue);
                lowValue = WaterDepth.ToSI(burstConfiguration.LowAlarmValue);
            }
            else
            {
                highValue = channel.SensorSpec.Unit.ToSI(burstConfiguration.HighAlarmValue);
                lowValue = channel.SensorSpec.Unit.ToSI(burstConfiguration.LowAlarmValue);
            }
        }
        else
        {
            highValue = burstConfiguration.HighAlarmValue;
            lowValue = burstConfiguration.LowAlarmValue;
        }

        var channelConfig = (Channel)channel.Clone();
        // For the pressure channel on a model that passes IsMX2001, deltas against the device's
        // ReferenceWaterLevel are stored along with the plain thresholds.
        if (burstConfiguration.SID == (short)KnownSensors.SensorPressureLevel
            && device.Properties.ModelNumber.Value.IsMX2001())
        {
            var highDelta = LoggerUtilities.WaterLevelAlarmDeltaValue(highValue, device.Properties.ReferenceWaterLevel.Value);
            var lowDelta = LoggerUtilities.WaterLevelAlarmDeltaValue(lowValue, device.Properties.ReferenceWaterLevel.Value);
            channelConfig.HighAlarmDelta = highDelta;
            channelConfig.LowAlarmDelta = lowDelta;
        }

        channelConfig.HighAlarmEnabled = burstConfiguration.IsHighAlarmEnabled;
        channelConfig.LowAlarmEnabled = burstConfiguration.IsLowAlarmEnabled;
        channelConfig.HighAlarm = highValue;
        channelConfig.LowAlarm = lowValue;
        device.Properties.ChannelBy(channel.ChannelId).Value = channelConfig;
    }

    /// <summary>
    /// Creates the property when the device lacks it and otherwise writes only a changed span;
    /// "LoggingMode" is published only in those two cases.
    /// </summary>
    private void SaveBurstLoggingInterval(IDevice device)
    {
        if (device.Properties.BurstLoggingInterval == null)
        {
            device["BurstLoggingInterval"] = DevicePropertyBuilder.Build("BurstLoggingInterval",
                BurstLoggingSpan);
            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode", null));
        }
        else
        {
            if (!device.Properties.BurstLoggingInterval.Value.Equals(BurstLoggingSpan))
            {
                device.Properties.BurstLoggingInterval.Value = BurstLoggingSpan;
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode", null));
            }
        }
    }

    /// <summary>
    /// Switches the device to fixed mode: it stores the sampling interval, writes the four
    /// statistics flags from StatisticsOptions by index, creating under its key any property the
    /// device lacks, turns alarm mode on and publishes "LoggingMode".
    /// </summary>
    private void SaveFixedModeData(IDevice device)
    {
        device.Properties.LoggingMode.Value = LoggingMode.Fixed;
        SaveSamplingInterval(device);

        if (device.Properties.LogStatsMax == null)
        {
            device["LoggingMode.FixedInterval.Statistics.Maximum"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.Maximum",
                StatisticsOptions[0].IsCheckVisible);
        }
        else
        {
            device.Properties.LogStatsMax.Value = StatisticsOptions[0].IsCheckVisible;
        }

        if (device.Properties.LogStatsMin == null)
        {
            device["LoggingMode.FixedInterval.Statistics.Minimum"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.Minimum",
                StatisticsOptions[1].IsCheckVisible);
        }
        else
        {
            device.Properties.LogStatsMin.Value = StatisticsOptions[1].IsCheckVisible;
        }

        if (device.Properties.LogStatsAvg == null)
        {
            device["LoggingMode.FixedInterval.Statistics.Average"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.Average",
                StatisticsOptions[2].IsCheckVisible);
        }
        else
        {
            device.Properties.LogStatsAvg.Value = StatisticsOptions[2].IsCheckVisible;
        }

        if (device.Properties.LogStatsStdDev == null)
        {
            device["LoggingMode.FixedInterval.Statistics.StandardDev"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.StandardDev",
                StatisticsOptions[3].IsCheckVisible);
        }
        else
        {
            device.Properties.LogStatsStdDev.Value = StatisticsOptions[3].IsCheckVisible;
        }

        // The burst path clears this flag and the fixed path sets it.
        if (!device.Properties.LoggingModeAlarmMode.Value)
        {
            device.Properties.LoggingModeAlarmMode.Value = true;
        }

        GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode", null));
    }

    /// <summary>
    /// Stats logging is on when any statistic is checked. The sample interval is written only when
    /// one is selected, so a null selection leaves the device's previous interval in place.
    /// </summary>
    private void SaveSamplingInterval(IDevice device)
    {
        if (StatisticsOptions.Any(x => x.IsCheckVisible))
        {
            device.Properties.IsStatsLoggingEnabled.Value = true;
            if (SelectedSamplingInterval != null)
            {
                if (device.Properties.FixedStatsSampleInterval == null)
                {
                    device["LoggingMode.FixedInterval.Statistics.SampleInterval"] = DevicePropertyBuilder.Build(
                    "LoggingMode.FixedInterval.Statistics.SampleInterval",
                    (TimeSpan)SelectedSamplingInterval.Value);
                }
                else
                {
                    device.Properties.FixedStatsSampleInterval.Value = (TimeSpan)SelectedSamplingInterval.Value;
                }
            }
        }
        else
        {
            device.Properties.IsStatsLoggingEnabled.Value = false;
        }
    }

    /// <summary>
    /// The two resets clear separate properties, so their order does not change the result.
    /// </summary>
    private void ResetDeviceProperties(IDevice device)
    {
        ResetBurstModeData(device);
        ResetFixedModeData(device);
    }

    private void ResetBurstModeData(IDevice device)
    {
        //Application will maintain original properties and set application level properites,
        //Then finaly when calling save it will apply all properties to device

        //Channel burst properties
        if (Sensors != null)
        {
            // Each sensor's channel is replaced by a clone with both alarms off and both
            // thresholds at 0; stats logging is also turned off, and the four statistics flags are
            // left to ResetFixedModeData.
            foreach (var item in Sensors)
            {
                var channel = (LorraVex.Sensors.Channel)device.Properties.ChannelBy(item.ChannelId).Value.Clone();
                channel.HighAlarmEnabled = false;
                channel.LowAlarmEnabled = false;
                channel.HighAlarm = 0;
                channel.LowAlarm = 0;
                device.Properties.ChannelBy(channel.ChannelId).Value = channel;
            }
        }

        device.Properties.IsStatsLoggingEnabled.Value = false;
    }

    /// <summary>
    /// Turns all four statistics flags off, creating any missing property with false, and publishes
    /// nothing.
    /// </summary>
    private void ResetFixedModeData(IDevice device)
    {
        if (device.Properties.LogStatsMax == null)
        {
            device["LoggingMode.FixedInterval.Statistics.Maximum"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.Maximum",
                false);
        }
        else
        {
            device.Properties.LogStatsMax.Value = false;
        }

        if (device.Properties.LogStatsMin == null)
        {
            device["LoggingMode.FixedInterval.Statistics.Minimum"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.Minimum",
                false);
        }
        else
        {
            device.Properties.LogStatsMin.Value = false;
        }

        if (device.Properties.LogStatsAvg == null)
        {
            device["LoggingMode.FixedInterval.Statistics.Average"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.Average",
                false);
        }
        else
        {
            device.Properties.LogStatsAvg.Value = false;
        }

        if (device.Properties.LogStatsStdDev == null)
        {
            device["LoggingMode.FixedInterval.Statistics.StandardDev"] = DevicePropertyBuilder.Build(
                "LoggingMode.FixedInterval.Statistics.StandardDev",
                false);
        }
        else
        {
            device.Properties.LogStatsStdDev.Value = false;
        }
    }
}
