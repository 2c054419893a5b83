using System.Collections.ObjectModel;
using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Constants;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels.MultipleLoggingIntervals;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.ConfigViewModels;

/// <summary>
/// View-model for the multi-rate logging interval cell: a row of up to MaximumLoggingInterval
/// intervals where every interval but the last has a sample count, and the last runs until the
/// device's sample budget is used up.
/// </summary>
public class MultipleLoggingIntervalConfigViewCellViewModel : ConfigViewCellViewModel
{
    /// <summary>
    /// The minimum number of samples allowed for logging.
    /// </summary>
    private const int MinimumNumberOfSamples = 2;

    /// <summary>
    /// The maximum number of logging intervals allowed.
    /// </summary>
    private const int MaximumLoggingInterval = 8;

    /// <summary>
    /// The analytics service.
    /// </summary>
    private readonly AnalyticsDispatcher _analyticsDispatcher;

    /// <summary>
    /// The time intervals
    /// </summary>
    private ObservableCollection<LoggingIntervalData> _timeIntervals;

    /// <summary>
    /// Gets or sets the time Intervals.
    /// </summary>
    public ObservableCollection<LoggingIntervalData> TimeIntervals
    {
        get => _timeIntervals;
        set => SetProperty(ref _timeIntervals, value);
    }

    /// <summary>
    /// The is add button visible
    /// </summary>
    private bool _isAddButtonVisible;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is add button visible.
    /// </summary>
    public bool IsAddButtonVisible
    {
        get => _isAddButtonVisible;
        set => SetProperty(ref _isAddButtonVisible, value);
    }

    /// <summary>
    /// The maximum number of samples
    /// </summary>
    private double _maximumNumberOfSamples;

    /// <summary>
    /// Gets or sets the maximum number of samples.
    /// </summary>
    public double MaximumNumberOfSamples
    {
        get => _maximumNumberOfSamples;
        set
        {
            SetProperty(ref _maximumNumberOfSamples, value);
            // The message text depends on this value, so its binding is refreshed as well.
            OnPropertyChanged(nameof(MaximumNumberOfSamplesMessage));
        }
    }

    /// <summary>
    /// The is interval sections visible
    /// </summary>
    private bool _isIntervalSectionVisible;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is interval section visible.
    /// </summary>
    public bool IsIntervalSectionVisible
    {
        get => _isIntervalSectionVisible;
        set => SetProperty(ref _isIntervalSectionVisible, value);
    }

    /// <summary>
    /// The is busy
    /// </summary>
    private bool _isBusy;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is busy.
    /// </summary>
    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    /// <summary>
    /// The max time
    /// </summary>
    private TimeSpan _maxTime;

    /// <summary>
    /// Gets the maximum time.
    /// </summary>
    public TimeSpan MaximumTime
    {
        get => _maxTime;
        private set => SetProperty(ref _maxTime, value);
    }

    /// <summary>
    /// The minimum Stepper value
    /// </summary>
    private int _minimumStepperValue;

    /// <summary>
    /// Gets the minimum Stepper value.
    /// </summary>
    public int MinimumStepperValue
    {
        get => _minimumStepperValue;
        private set => SetProperty(ref _minimumStepperValue, value);
    }

    /// <summary>
    /// The maximum Stepper value
    /// </summary>
    private double _maximumStepperValue;

    /// <summary>
    /// Gets the maximum Stepper value.
    /// </summary>
    public double MaximumStepperValue
    {
        get => _maximumStepperValue;
        private set => SetProperty(ref _maximumStepperValue, value);
    }

    /// <summary>
    /// Gets the maximum samples message.
    /// </summary>
    public string MaximumNumberOfSamplesMessage =>
        string.Format(AppResources.MessageMaxNumberOfSamples, MaximumNumberOfSamples);

    /// <summary>
    /// Gets the add logging interval command.
    /// </summary>
    public ICommand AddLoggingIntervalCommand { get; set; }

    /// <summary>
    /// Gets the delete logging interval command.
    /// </summary>
    public ICommand DeleteLoggingIntervalCommand { get; set; }

    /// <summary>
    /// Called when all logging intervals are updated.
    /// </summary>
    public event Action IntervalsUpdated;

    /// <summary>
    /// Initializes a new instance of the <see cref="MultipleLoggingIntervalConfigViewCellViewModel" /> class.
    /// </summary>
    /// <param name="config">The configuration.</param>
    /// <param name="deviceProperties">The device properties.</param>
    public MultipleLoggingIntervalConfigViewCellViewModel(Dictionary<string, object> config,
        List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
    {
        // The eighteen-hour limit is set before SetDefaultValues so it is in place before the
        // intervals are built.
        MaximumTime = new TimeSpan(18, 00, 00);
        _analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();
        TimeIntervals = [];
        AddLoggingIntervalCommand = new Command(CheckIfNewLoggingIntervalCanBeAdded);
        DeleteLoggingIntervalCommand = new Command(DeleteLoggingIntervalTapped);
        // SetDefaultValues calls UpdateNoOfSamplesValue before ConstructTimeIntervals because
        // building the rows reads MaximumStepperValue.
        SetDefaultValues();
        UpdateVisibilityOfAddLoggingIntervalButton();
        IsEnabled = true;
    }

    /// <summary>
    /// Sets to default values.
    /// </summary>
    public override void SetDefaultValues()
    {
        base.SetDefaultValues();
        UpdateNoOfSamplesValue();
        ConstructTimeIntervals();
        // set label message
        UpdateLoggingIntervalConfigValue();
        UpdateMaximumNumberOfSamples(true);
    }

    /// <summary>
    /// Checks if the new logging interval can be added.
    /// </summary>
    /// <param name="obj">The object.</param>
    private void CheckIfNewLoggingIntervalCanBeAdded(object obj)
    {
        if (TimeIntervals.Count == MaximumLoggingInterval)
        {
            IsAddButtonVisible = false;
            DialogService.ShowMessage(AppResources.TitleInformation,
                string.Format(AppResources.MessageMaximumLoggingIntervals, MaximumLoggingInterval), string.Empty,
                AppResources.ButtonNameOk);

            return;
        }

        // When the budget is down to the minimum there are no samples left to hand to a new
        // interval.
        if (MaximumNumberOfSamples == MinimumNumberOfSamples)
        {
            DialogService.ShowMessage(AppResources.TitleMaximMumLoggingIntervalError,
                string.Format(AppResources.MessageMaximumLoggingIntervalError, MaximumStepperValue), string.Empty,
                AppResources.ButtonNameOk);

            return;
        }

        var device = GalraLio.Session.ConnectedDevice.Device;
        switch (device.Properties.StopOnMemoryType.Value)
        {
            // Wrap means memory-full with no time stop. This case is tested first because it also
            // covers statistics, so one prompt switches off both.
            case MemoryStopType.WhenMemoryFull when device.Properties.StopOnTimeType.Value == TimeStopType.Never
                                          && device.Properties.IsStatsLoggingEnabled.Value:

                DialogService.ShowMessage(AppResources.TitleWarningDisableStatisticsAndWrap,
                    AppResources.MessageMultipleLoggingIntervalWrapAndStatisticsEnabled, string.Empty,
                    AppResources.ButtonNameYes, AppResources.ButtonNameNo, result =>
                    {
                        // The interval is added only when the user agrees; answering No leaves
                        // both the list and the device modes as they were.
                        if (result)
                        {
                            // set value to offloaded
                            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage(
                                "StopType.MemoryOption",
                                (byte)MemoryStopType.Offloaded));

                            // set value to enabled
                            GalraLio.AppMessenger.Publish(
                                new DeviceConfigurationValuesUpdatedMessage("LoggingMode.Statistics.Enabled",
                                    false));

                            AddNewLoggingInterval();
                        }
                    });


                break;

            case MemoryStopType.WhenMemoryFull when device.Properties.StopOnTimeType.Value == TimeStopType.Never:

                DialogService.ShowMessage(AppResources.TitleWarningDisableWrap,
                    AppResources.MessageMultipleLoggingIntervalWrapEnabled, string.Empty,
                    AppResources.ButtonNameYes, AppResources.ButtonNameNo, result =>
                    {
                        if (result)
                        {
                            // set value to offloaded
                            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage(
                                "StopType.MemoryOption",
                                (byte)MemoryStopType.Offloaded));
                            AddNewLoggingInterval();
                        }
                    });
                break;

            default:
            {
                // check if statistics logging enabled
                if (device.Properties.IsStatsLoggingEnabled.Value)
                {
                    DialogService.ShowMessage(AppResources.TitleWarningDisableStatistics,
                        AppResources.MessageMultipleLoggingIntervalStatisticsEnabled, string.Empty,
                        AppResources.ButtonNameYes, AppResources.ButtonNameNo, result =>
                        {
                            if (result)
                            {
                                // set value to enabled
                                GalraLio.AppMessenger.Publish(
                                    new DeviceConfigurationValuesUpdatedMessage("LoggingMode.Statistics.Enabled",
                                        false));
                                AddNewLoggingInterval();
                            }
                        });
                    // Return rather than break so that a burst check does not raise a second
                    // prompt after the statistics prompt.
                    return;
                }

                if (device.Properties.LoggingMode.Value == LorraVex.Devices.Configuration.LoggingMode.Burst)
                {
                    DialogService.ShowMessage(AppResources.TitleWarningDisableBurst,
                        AppResources.MessageMultipleLoggingIntervalBurstLoggingEnabled, string.Empty,
                        AppResources.ButtonNameYes, AppResources.ButtonNameNo, result =>
                        {
                            if (result)
                            {
                                GalraLio.AppMessenger.Publish(
                                    new DeviceConfigurationValuesUpdatedMessage("LoggingMode",
                                        LorraVex.Devices.Configuration.LoggingMode.Linear));

                                AddNewLoggingInterval();
                            }
                        });

                    return;
                }

                AddNewLoggingInterval();
                break;
            }
        }
    }

    /// <summary>
    /// Adds the new logging interval.
    /// </summary>
    private void AddNewLoggingInterval()
    {
        // IsBusy drops re-entrant taps while the list is being rebuilt; it is cleared before
        // IntervalsUpdated runs.
        if (IsBusy)
        {
            return;
        }

        IsBusy = true;

        // even if DropDown sample/interval values not updated, always mark the last interval NoOfSamples as 1
        TimeIntervals[^1].NumberOfSamples = 1;
        TimeIntervals.Add(new LoggingIntervalData
        {
            TimeInterval = new TimeSpan(0, 1, 0), Index = TimeIntervals.Count + 1
        });

        // Afterwards only the new last interval hides its sample count, which keeps the budget sum
        // in UpdateMaximumNumberOfSamples correct.
        for (var itemCount = 0; itemCount < TimeIntervals.Count; itemCount++)
        {
            TimeIntervals[itemCount].IsNumberOfSamplesVisible = true;

            // The last Logging Interval will always show end logging
            if (itemCount == TimeIntervals.Count - 1)
            {
                TimeIntervals[itemCount].IsNumberOfSamplesVisible = false;
            }
        }


        // The summary changes from a single time to the multiple-interval text only when going
        // from one interval to two.
        if (TimeIntervals.Count == 2)
        {
            // set label message
            UpdateLoggingIntervalConfigValue();
        }

        UpdateMaximumNumberOfSamples();
        SaveProperty();
        NotifyUIForUpdate();
        IsIntervalSectionVisible = true;
        UpdateVisibilityOfAddLoggingIntervalButton();

        IsBusy = false;
        IntervalsUpdated?.Invoke();
    }

    /// <summary>
    /// Deletes the logging interval tapped.
    /// </summary>
    /// <param name="obj">The object.</param>
    public void DeleteLoggingIntervalTapped(object obj)
    {
        if (IsBusy)
        {
            return;
        }

        // The first interval can never be deleted; with one left the section is hidden instead.
        if (TimeIntervals.Count == 1)
        {
            // No more deleted is allowed
            IsAddButtonVisible = false;
            IsIntervalSectionVisible = false;
            return;
        }

        IsBusy = true;

        var loggingIntervalData = (LoggingIntervalData)obj;

        // Rows are matched by Index, so Index must stay 1-based and unique; it is renumbered below
        // after each removal.
        var result = TimeIntervals.FirstOrDefault(c => c.Index == loggingIntervalData.Index);
        if (result != null)
        {
            TimeIntervals.Remove(result);

            if (TimeIntervals.Count == 1)
            {
                IsIntervalSectionVisible = false;

                // A single interval keeps no sample count because it runs until logging ends.
                TimeIntervals[0].NumberOfSamples = 0;
                TimeIntervals[0].IsNumberOfSamplesVisible = false;

                // set label message
                UpdateLoggingIntervalConfigValue();
            }
            else
            {
                for (var index = 0; index < TimeIntervals.Count; index++)
                {
                    TimeIntervals[index].Index = index + 1;
                    TimeIntervals[index].IsNumberOfSamplesVisible = true;

                    if (index == TimeIntervals.Count - 1)
                    {
                        TimeIntervals[index].IsNumberOfSamplesVisible = false;
                        // The new last interval becomes open-ended, so its count is cleared before
                        // the budget is recalculated.
                        TimeIntervals[index].NumberOfSamples = 0;
                    }
                }
            }
        }

        UpdateMaximumNumberOfSamples();
        UpdateVisibilityOfAddLoggingIntervalButton();

        SaveProperty();
        NotifyUIForUpdate();

        IsBusy = false;
        IntervalsUpdated?.Invoke();
    }

    /// <summary>
    /// Updates the Value in the DropDownView.
    /// </summary>
    public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
    {
        // Key has the form "model-serial"; messages published while another device is connected
        // are ignored.
        if (UniqueStr !=
            $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
        {
            return; // this means device is changed and the message received was for the another device.
        }

        // A message with no changed key is ignored; a null message, as from a direct refresh,
        // still updates.
        if (message != null && string.IsNullOrEmpty(message.KeyChanged))
        {
            return;
        }

        IsIntervalSectionVisible = TimeIntervals.Count > 1;
        UpdateNoOfSamplesValue();
        UpdateMaximumNumberOfSamples(false);
        UpdateVisibilityOfAddLoggingIntervalButton();
        UpdateLoggingIntervalConfigValue();
    }

    /// <summary>
    /// Saves the property.
    /// </summary>
    public override void SaveProperty()
    {
        UpdateLoggingIntervalConfigValue();

        if (Validate())
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            var deviceMultiRateLoggingIntervals = device.Properties.MultiRateLoggingIntervals.Value;

            // The device is written, and analytics recorded, only when the intervals differ from
            // what the device already holds.
            var isPropertyChanged = IsPropertyChanged(deviceMultiRateLoggingIntervals);
            if (isPropertyChanged)
            {
                var analyticsData = new Dictionary<string, string>();

                var intervalProperty = new MultiRateLoggingIntervalArray();

                // add to logging interval array
                foreach (var t in TimeIntervals)
                {
                    var loggingInterval = new MultiRateLoggingInterval
                    {
                        Interval = t.TimeInterval,
                        Points = t == TimeIntervals.LastOrDefault() ? 0 : (int)t.NumberOfSamples
                    };

                    intervalProperty.Add(loggingInterval);

                    //prepare for analytics
                    analyticsData.Add($"Logging_Interval_{t.Index}", t.TimeInterval.TotalSeconds.ToString());
                    analyticsData.Add($"Sample_Count_{t.Index}",
                        (t == TimeIntervals.LastOrDefault() ? 0 : t.NumberOfSamples).ToString());

                    ApplicationLogger._LogInfo(this,
                        $"Saving Logging Interval: {loggingInterval.Interval} seconds, {loggingInterval.Points} samples");
                }

                device.Properties.MultiRateLoggingIntervals.Value = intervalProperty;
                _analyticsDispatcher.RecordEvent("Multiple_Logging_Intervals", analyticsData);
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingIntervals",
                    TimeIntervals));

                GalraLio.AppMessenger.Publish(
                    new DeviceConfigurationValuesUpdatedMessage("LoggingMode.AlarmMode", null));

                ApplicationLogger._LogInfo(this,
                    $"{intervalProperty.Count} are saved");
            }
        }
    }

    /// <summary>
    /// Validates this instance.
    /// </summary>
    /// <returns>True if validation has no errors, false otherwise.</returns>
    public override bool Validate()
    {
        IsError = false;
        Error = "";

        // Any interval under one second makes the configuration invalid, so SaveProperty writes
        // nothing.
        if (TimeIntervals.Any(x => x.TimeInterval.TotalSeconds < 1))
        {
            IsError = true;
        }

        if (TimeIntervals.Count == 1)
        {
            CompareErrorStateAndPublishMessage();
            return !IsError;
        }

        return !IsError;
    }

    /// <summary>
    /// Updates the logging interval configuration value.
    /// </summary>
    private void UpdateLoggingIntervalConfigValue()
    {
        if (TimeIntervals.Count > 1)
        {
            ConfigurationValue = AppResources.ConfigLoggingIntervalMultiple;
        }
        else
        {
            // Assumes at least one interval; every path keeps at least one in the list.
            var timeInterval = TimeIntervals[0].TimeInterval;
            ConfigurationValue = AppUtilities.ConstructSingleIntervalConfigValueString(timeInterval);
        }
    }

    /// <summary>
    /// Updates the maximum number of samples.
    /// </summary>
    public void UpdateMaximumNumberOfSamples(bool shouldSave = false)
    {
        // Only intervals with visible sample counts are summed, so the last interval's own value
        // never reduces the budget it is given.
        var totalNoOfSamples = TimeIntervals.Where(c => c.IsNumberOfSamplesVisible)
            .Sum(c => c.NumberOfSamples);
        // The last interval's samples are whatever the budget has left. Example:
        // MaximumStepperValue 35592 with two shown counts of 100 and 400 leaves 35092 for the last
        // interval.
        MaximumNumberOfSamples = MaximumStepperValue - totalNoOfSamples;

        // Last() throws on an empty list; the constructor and delete never let the list become
        // empty.
        TimeIntervals
            .Last() // since it's the last interval
            .UpdateLoggingDuration(MaximumNumberOfSamples);

        if (shouldSave)
        {
            SaveProperty();
        }
    }

    /// <summary>
    /// Determines whether [is property changed] [the specified device props].
    /// </summary>
    /// <param name="deviceProps">The device props.</param>
    /// <returns><c>true</c> if [is property changed] [the specified device props]; otherwise, <c>false</c>.</returns>
    private bool IsPropertyChanged(IMultiRateLoggingIntervalArray deviceProps)
    {
        // check if changed by comparing with existing intervals
        if (deviceProps == null || deviceProps.Count != TimeIntervals.Count)
        {
            return true;
        }

        var isChanged = false;
        for (var i = 0; i < deviceProps.Count; i++)
        {
            // Compares the stored Points with the row's count. The open-ended last row is stored
            // as 0 but holds the budget left, so for the last row this test is true whenever that
            // leftover is not 0.
            isChanged = deviceProps[i].Interval != TimeIntervals[i]
                                                    .TimeInterval ||
                        deviceProps[i].Points != TimeIntervals[i].NumberOfSamples;

            if (isChanged)
            {
                break;
            }
        }

        return isChanged;
    }

    private void ConstructTimeIntervals()
    {
        var timeIntervals = new List<LoggingIntervalData>();
        var index = 1;

        // With no device properties there is nothing to read, so a single one-minute interval is
        // used.
        if (!DeviceProperties.Any())
        {
            timeIntervals.Add(new LoggingIntervalData
            {
                IsDeleteCommandVisible = false,
                Index = index,
                TimeInterval = new TimeSpan(0, 1, 0)
            });

            IsIntervalSectionVisible = false;
            TimeIntervals = [.. timeIntervals];

            return;
        }

        var loggingIntervals = GalraLio.Session.ConnectedDevice.Device.Properties.MultiRateLoggingIntervals
            ?.Value;

        // With no intervals stored on the device, the list already held is kept, or a single
        // one-minute interval is used when that list is empty.
        if (loggingIntervals != null && loggingIntervals.Any())
        {
            ApplicationLogger._LogInfo(this,
                $"Has {loggingIntervals.Count} intervals configured");

            var pointsCount = 0;
            foreach (var interval in loggingIntervals)
            {
                pointsCount += interval.Points;
                timeIntervals.Add(new LoggingIntervalData
                {
                    IsDeleteCommandVisible = index != 1,
                    Index = index,
                    TimeInterval = interval.Interval,
                    NumberOfSamples = interval.Points == 0
                        ? MaximumStepperValue - pointsCount
                        : interval.Points,
                    IsNumberOfSamplesVisible = index != loggingIntervals.Count
                });

                ApplicationLogger._LogInfo(this,
                    $"Logging Interval {index}: {interval.Interval} seconds, {interval.Points} samples");

                index++;
            }

            TimeIntervals = [.. timeIntervals];
        }
        else if (TimeIntervals.Count == 0)
        {
            TimeIntervals =
            [
                new LoggingIntervalData
                {
                    IsDeleteCommandVisible = false,
                    Index = index,
                    TimeInterval = new TimeSpan(0, 1, 0)
                }
            ];
        }

        IsIntervalSectionVisible = TimeIntervals.Count > 1;
    }

    /// <summary>
    /// Updates the custom sample binding of all intervals.
    /// </summary>
    private void UpdateNoOfSamplesValue()
    {
        var model = GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value;
        if (UtilityMethods.IsUSeriesLogger(model))
        {
            MinimumStepperValue = 1;

            var fileSize = 0;

            // Get all channels, order them and enumerate them
            foreach (var channel in GalraLio.Session.ConnectedDevice.Device.Properties.Channels
                         .Select(c => c.Value).OrderBy(c => c.Ordinal).ToList())
            {
                if (channel.IsConfigurable && channel.IsLoggingEnabled)
                {
                    fileSize += channel.ChannelSpec.DataBitSize;
                }
            }

            // Budget in samples = (memory size minus 1000, times 8 bits) divided by the total bit
            // width of the enabled configurable channels. Example: a size of 33000 with 16 bits of
            // channels gives 32000 * 8 / 16 = 16000.
            MaximumStepperValue =
                ((GalraLio.Session.ConnectedDevice.Device.Properties.DeviceSize.Value - 1000) * 8) /
                (fileSize == 0 ? 1 : fileSize);
        }
        else
        {
            MinimumStepperValue = MinimumNumberOfSamples;
            MaximumStepperValue = AppConstants.MaximumNumberOfSamplesFor2001;
        }
    }

    /// <summary>
    /// Updates the visibility of add logging interval button.
    /// </summary>
    private void UpdateVisibilityOfAddLoggingIntervalButton()
    {
        // Adding is allowed until the row holds MaximumLoggingInterval intervals.
        IsAddButtonVisible = TimeIntervals.Count != MaximumLoggingInterval;
    }
}
