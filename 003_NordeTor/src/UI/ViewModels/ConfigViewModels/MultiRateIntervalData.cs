/*
 * Holds the editable state of one interval in a multi-rate logging setup and raises change
 * notifications for a bound view. Setting LoggingInterval or Duration recomputes NoOfSamples and
 * the mismatch warning, but only while MultiRateLoggingType is Logging. LoggingType drives
 * MultiRateLoggingType, so the type has to be set before the interval values for the sample count
 * to reflect it. Index feeds the localized Title, and for Logging intervals LoggingInterval is
 * also copied into MinimumDuration.
 */
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Common;
using LorraVex.Devices.Properties;
using System;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class MultiRateIntervalData : ObservableObject
    {
        private bool _isLoggingDurationVisible = true;
        private int _index;

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                // Title is computed from Index, so it needs its own change notification here or
                // the bound heading would keep the old number.
                SetProperty(ref _index, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Upper bound offered for the duration, defaulting to one second short of a full day.
        /// </summary>
        private TimeSpan _maxDuration = new TimeSpan(23, 59, 59);

        public bool IsLoggingDurationVisible
        {
            get
            {
                return _isLoggingDurationVisible;
            }
            set
            {
                SetProperty(ref _isLoggingDurationVisible, value);
            }
        }

        public string Title => $"{String.Format(AppResources.MessageLoggingIntervalTitle, Index)}";

        private string _intervalsWarningMessage;
        public string IntervalsWarningMessage
        {
            get
            {
                return _intervalsWarningMessage;
            }
            set
            {
                SetProperty(ref _intervalsWarningMessage, value);
            }
        }

        private TimeSpan _loggingInterval;

        public TimeSpan LoggingInterval
        {
            get
            {
                return _loggingInterval;
            }
            set
            {
                SetProperty(ref _loggingInterval, value);
                // The recount runs after the new interval is stored, because CalculateNoOfSamples
                // reads LoggingInterval.
                CalculateNoOfSamples();
                // For Logging intervals MinimumDuration is kept equal to the logging interval;
                // other types leave it unchanged.
                if (MultiRateLoggingType == MBUSMultiRateLoggingType.Logging)
                    MinimumDuration = value;
            }
        }

        private TimeSpan _samplingInterval;

        public TimeSpan SamplingInterval
        {
            get
            {
                return _samplingInterval;
            }
            set
            {
                SetProperty(ref _samplingInterval, value);
            }
        }

        private TimeSpan _minimumDuration;

        public TimeSpan MinimumDuration
        {
            get
            {
                return _minimumDuration;
            }
            set
            {
                SetProperty(ref _minimumDuration, value);
            }
        }

        public TimeSpan MaxDuration
        {
            get
            {
                return _maxDuration;
            }
            set
            {
                SetProperty(ref _maxDuration, value);
            }
        }

        private TimeSpan _duration;

        public TimeSpan Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                SetProperty(ref _duration, value);
                // Changing the duration reruns the same calculation so NoOfSamples and the warning
                // stay in step with it.
                CalculateNoOfSamples();
            }
        }

        private int _noOfSamples;

        public int NoOfSamples
        {
            get
            {
                return _noOfSamples;
            }
            set
            {
                SetProperty(ref _noOfSamples, value);
            }
        }

        private bool _shouldAddDuration;

        public bool ShouldAddDuration
        {
            get
            {
                return _shouldAddDuration;
            }
            set
            {
                SetProperty(ref _shouldAddDuration, value);
            }
        }

        private bool _isDeleteVisible;

        public bool IsDeleteVisible
        {
            get
            {
                return _isDeleteVisible;
            }
            set
            {
                SetProperty(ref _isDeleteVisible, value);
            }
        }

        private bool _isError;
        private string _error;
        private int _loggingType;
        private MBUSMultiRateLoggingType _multiRateLoggingType;

        public bool IsError
        {
            get { return _isError; }
            set
            {
                SetProperty(ref _isError, value);
            }
        }

        public string Error
        {
            get { return _error; }
            set
            {
                SetProperty(ref _error, value);
            }
        }

        public int LoggingType
        {
            get
            {
                return _loggingType;
            }

            set
            {
                SetProperty(ref _loggingType, value);
                // The int is narrowed to byte before the enum cast, so only its low eight bits
                // count: 257 becomes 1. Setting MultiRateLoggingType directly does not update
                // LoggingType, and neither setter recounts samples.
                MultiRateLoggingType = (MBUSMultiRateLoggingType)(byte)value;
            }
        }

        public MBUSMultiRateLoggingType MultiRateLoggingType
        {
            get
            {
                return _multiRateLoggingType;
            }

            set
            {
                SetProperty(ref _multiRateLoggingType, value);
            }
        }

        /// <summary>
        /// Counts how many whole logging intervals fit in Duration and warns when they don't fill
        /// it exactly. Example: Duration 1 h (3600 s) with LoggingInterval 7 min (420 s) gives 3600
        /// / 420 = 8.57, truncated to 8 samples. The remainder of 240 s is above zero, so the
        /// warning names the covered time, 8 × 420 = 3360 s. A 10 min interval gives 6 samples with
        /// no remainder and clears the warning. For other logging types both values stay as they
        /// were.
        /// </summary>
        private void CalculateNoOfSamples()
        {
            if (MultiRateLoggingType == MBUSMultiRateLoggingType.Logging)
            {
                NoOfSamples = (int)(Duration.TotalSeconds / LoggingInterval.TotalSeconds);
                if (Duration.TotalSeconds % LoggingInterval.TotalSeconds > 0)
                {
                    IntervalsWarningMessage = $"{String.Format(AppResources.SamplesNotMatchinggDurationError, AppUtilities.GetTimespanAsString(NoOfSamples * LoggingInterval.TotalSeconds))}"; 
                }
                else
                {
                    IntervalsWarningMessage = string.Empty; 
                }
            }
        }
    }
}
