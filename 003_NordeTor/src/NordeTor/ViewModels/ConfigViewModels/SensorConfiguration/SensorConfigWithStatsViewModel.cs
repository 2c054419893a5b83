/*
 * Configuration cell for one sensor channel, chosen by the "Ordinal" entry of its config. It edits
 * the channel's logging flag, its name, and a max/min/average statistics bit mask. Each edit
 * clones the mapped channel, applies the view model's values, assigns the clone as the device's
 * channel property, re-validates and refreshes the UI. Logging and name edits also publish a
 * DeviceConfigurationValuesUpdatedMessage. Name edits are debounced, and all write-backs are
 * suppressed while the constructor seeds values from the channel.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using LorraVex;
using LorraVex.Common.Sensors;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration
{
    public class SensorConfigWithStatsViewModel : ConfigViewCellViewModel
    {
        /// <summary>
        /// True only while the constructor runs, so seeding the properties from the channel does
        /// not write the same values back to the device.
        /// </summary>
        private readonly bool _isInitializing;
        private bool _isLoggingEnabled;
        /// <summary>
        /// Replaced on every name change. Cancelling the previous source drops the update that was
        /// still pending.
        /// </summary>
        private CancellationTokenSource? _sensorNameDebounceCts;
        private string _sensorName;
        private ObservableCollection<IOptionItem> _statisticsOptions;
        private bool _isStatisticsExpanded;
        private bool _isChannelNameExpanded;
        private string _statisticValue;

        public bool IsLoggingEnabled
        {
            get => _isLoggingEnabled;
            set
            {
                if (_isLoggingEnabled != value)
                {
                    SetProperty(ref _isLoggingEnabled, value);
                    if (!_isInitializing)
                    {
                        UpdateConfigurationsState();
                    }
                }
            }
        }
        /// <summary>
        /// The same channel as `channel`, cast to UX120Channel; the cast in the constructor throws
        /// if the mapped channel is another type.
        /// </summary>
        public UX120Channel ux120Channel { get; private set; }
        public Dictionary<string, object> Config { get; private set; }
        public int Ordinal { get; }
        public int SensorNameMaxLength { get; }
        public IChannel channel { get; }

        public string SensorName
        {
            get => _sensorName;
            set
            {
                if (_sensorName != value)
                {
                    SetProperty(ref _sensorName, value);
                    if (!_isInitializing)
                    {
                        DebounceUpdateConfigurationsState();
                    }
                }
            }
        }

        public ObservableCollection<IOptionItem>? StatisticsOptions
        {
            get => _statisticsOptions;
            set => SetProperty(ref _statisticsOptions, value);
        }

        public ICommand StatisticsOptionsCommand { get; set; }

        public bool IsStatisticsExpanded
        {
            get => _isStatisticsExpanded;
            set
            {
                // Only expanding collapses the other section. Collapsing leaves the other section
                // alone, so the two setters cannot bounce back and forth.
                if (SetProperty(ref _isStatisticsExpanded, value) && value)
                {
                    IsChannelNameExpanded = false;
                }
            }
        }

        public bool IsChannelNameExpanded
        {
            get => _isChannelNameExpanded;
            set
            {
                if (SetProperty(ref _isChannelNameExpanded, value) && value)
                {
                    IsStatisticsExpanded = false;
                }
            }
        }

        public string? StatisticValue
        {
            get => _statisticValue;
            set => SetProperty(ref _statisticValue, value);
        }

        public IDevice device { get; private set; }
        
        public SensorConfigWithStatsViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            _isInitializing = true;
            Config = config;
            // Throws if the config has no "Ordinal" entry.
            Ordinal = Convert.ToInt32(config["Ordinal"]);
            var(channel, sensorPort) = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal);
            this.channel = channel;
            ux120Channel = (UX120Channel)channel;
            IsLoggingEnabled = channel.IsLoggingEnabled;
            SensorName = channel.ChannelName;
            // The length defaults to 30 when the key is absent; int.Parse throws if the entry is
            // not numeric.
            SensorNameMaxLength = config.ContainsKey("MaxSensorNameLength") ? int.Parse(config["MaxSensorNameLength"].ToString()) : 30;
            device = GalraLio.Session.ConnectedDevice.Device;
            var statisticOptions = new ObservableCollection<IOptionItem>()
            {
                new OptionItem
                {
                    // List order matters: index 0 (max), 1 (min) and 2 (average) map to statistics
                    // bits 1, 2 and 4. IsCheckVisible serves as each item's checked state.
                    IsCheckVisible = false,
                    Option = AppResources.LabelMaximum,
                    OptionKey = AppResources.TitleMax,
                    Value = 0,
                    IsExclusive = false
                },
                new OptionItem
                {
                    IsCheckVisible = false,
                    Option = AppResources.LabelMinimum,
                    OptionKey =AppResources.TitleMin,
                    Value = 1,
                    IsExclusive = false
                },
                new OptionItem
                {
                    IsCheckVisible = false,
                    Option = AppResources.LabelAverage,
                    OptionKey = AppResources.TitleAvg,
                    Value = 2,
                    IsExclusive = false
                }
            };
            StatisticsOptions = statisticOptions;
            StatisticsOptionsCommand = new Microsoft.Maui.Controls.Command<IOptionItem>(StatisticsOptionChecked);
            // Runs while _isInitializing is still true, so the command handler does not write
            // anything to the device here.
            SetStatisticsValues();
            _isInitializing = false;
        }

        private async void DebounceUpdateConfigurationsState()
        {
            // Each keystroke restarts the 400 ms wait. For example, typing four letters quickly
            // writes the channel once, 400 ms after the last letter.
            _sensorNameDebounceCts?.Cancel();
            _sensorNameDebounceCts = new CancellationTokenSource();
            var token = _sensorNameDebounceCts.Token;
            try
            {
                await Task.Delay(400, token);
                if (!token.IsCancellationRequested)
                {
                    UpdateConfigurationsState();
                }
            }
            catch (TaskCanceledException)
            {
                // Task was cancelled, do nothing
            }
        }


        /// <summary>
        /// The mask is rebuilt from all three options, not just the toggled one. For example, max
        /// and average checked gives 1 | 4 = 5.
        /// </summary>
        private void StatisticsOptionChecked(IOptionItem item)
        {
            if (!_isInitializing)
            {
                UpdateStatisticValueFromOptions();
                short maxMinAvgCombined = 0;

                if (StatisticsOptions != null)
                {
                    if (StatisticsOptions[0].IsCheckVisible)
                    {
                        maxMinAvgCombined |= 1;
                    }

                    if (StatisticsOptions[1].IsCheckVisible)
                    {
                        maxMinAvgCombined |= 2;
                    }

                    if (StatisticsOptions[2].IsCheckVisible)
                    {
                        maxMinAvgCombined |= 4;
                    }
                }

                var (mappedChannel, _) = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal);
                var selectedChannel = (UX120Channel)mappedChannel.Clone();
                selectedChannel.Statistics = maxMinAvgCombined;
                selectedChannel.IsLoggingEnabled = IsLoggingEnabled;
                selectedChannel.ChannelName = SensorName;
                // The clone's channel ID was captured from the mapped channel in the constructor.
                device.Properties.ChannelBy(channel.ChannelId).Value = selectedChannel;
                UpdateConfigurationsState();
            }
        }

        public override void SaveProperty()
        {
        }

        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null)
        {
            if (GalraLio.Session.ConnectedDevice == null)
                return;

            IDevice? device = GalraLio.Session.ConnectedDevice.Device;
            // UniqueStr must equal "model-serial" of the connected device; messages while a
            // different device is connected are ignored.
            if (UniqueStr != $"{device.Properties.ModelNumber.Value}-{device.Properties.SerialNumber.Value}")
                return;
            if (message != null && !NeedsUpdate(message.KeyChanged))
                return;

            AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal);

            NotifyUIForUpdate();
            Validate();
        }

        private bool NeedsUpdate(string keyChanged)
        {
            // An empty key or one equal to one of these two names triggers a refresh; any other
            // key is skipped.
            if (string.IsNullOrEmpty(keyChanged) || keyChanged.IsEqualsToAny("LoggingMode.AlarmMode", "LoggingMode"))
                return true;

            return false;
        }

        public override bool Validate()
        {
            IsError = false;
            CompareErrorStateAndPublishMessage();
            // Nothing here flags an error, so the result is true unless
            // CompareErrorStateAndPublishMessage sets IsError.
            return !IsError;
        }

        public void SetStatisticsValues()
        {
            // A zero mask leaves every option unchecked, as constructed. For example, a mask of 6
            // gives 6 & 1 = 0 (max off), 6 & 2 = 2 (min on), and 6 & 4 = 4 (average on).
            if (ux120Channel.Statistics > 0)
            {
                StatisticsOptions[0].IsCheckVisible = ((ux120Channel.Statistics & 1) > 0);
                StatisticsOptions[1].IsCheckVisible = ((ux120Channel.Statistics & 2) > 0);
                StatisticsOptions[2].IsCheckVisible = ((ux120Channel.Statistics & 4) > 0);
            }
            UpdateStatisticValueFromOptions();

        }

        private void UpdateConfigurationsState()
        {
            var (mappedChannel, _) = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal);
            // Only logging and the name are applied here; the statistics mask is whatever the
            // mapped channel's clone already carries.
            var channel = (Channel)mappedChannel.Clone();
            channel.IsLoggingEnabled = IsLoggingEnabled;
            channel.ChannelName = SensorName;
            GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(mappedChannel.ChannelId).Value = channel;
            NotifyUIForUpdate();
            Validate();
            // The message carries the key ".Sensor.Enabled" and the ID of the affected channel.
            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage(".Sensor.Enabled", mappedChannel.ChannelId));
        }

        private void UpdateStatisticValueFromOptions()
        {
            // Checked OptionKey titles are joined in list order with ", "; the result is an empty
            // string when none is checked.
            StatisticValue =  string.Join(", ",  StatisticsOptions.Where(o => o.IsCheckVisible).Select(o => o.OptionKey));
        }
    }
}
