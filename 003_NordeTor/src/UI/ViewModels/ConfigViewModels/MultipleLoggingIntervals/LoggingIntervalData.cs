/*
 * Holds one row of the logging-interval settings: a sampling interval, a sample count, and a
 * display string for the total logging time. The display string is rebuilt whenever either input
 * is set. Setting Index also raises a change notification for Title, which is formatted from
 * Index, so bound views refresh both.
 */
using System;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Common;

namespace NordeTor.UI.ViewModels.ConfigViewModels.MultipleLoggingIntervals
{
    public class LoggingIntervalData:ObservableObject
    {

        #region TimeInterval

        /// <summary>
        /// Each instance gets a new Guid when it is constructed, unless a caller assigns a
        /// different one.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        TimeSpan _timeInterval;
        public TimeSpan TimeInterval
        {
            get => _timeInterval;
            set
            {
                SetProperty(ref _timeInterval, value); 
                // This runs after every assignment, so LoggingDuration is recomputed from the new
                // interval and the current sample count.
                UpdateLoggingDuration();

            }
        }


        #endregion


        #region Title
        public string Title { get => string.Format(AppResources.MessageLoggingIntervalTitle, Index); }

        #endregion

        #region Duration
        string _loggingDuration;
        public string LoggingDuration
        {
            get => _loggingDuration;
            set => SetProperty(ref _loggingDuration, value);
        }

        #endregion

        #region Index

        int _index;
        public int Index
        {
            get => _index;
            set
            {
                SetProperty(ref _index, value);
                // Title has no backing field and is computed from Index, so it must be announced
                // here for bindings to pick up the new text.
                OnPropertyChanged(nameof(Title));
            } 
        }

        #endregion


        #region NumberOfSamples

        double _numberOfSamples;
        public double NumberOfSamples
        {
            get => _numberOfSamples;
            set
            {
                SetProperty(ref _numberOfSamples, value);
                UpdateLoggingDuration();

            }
        }

        /// <summary>
        /// The duration is the interval's seconds multiplied by the count. A max argument replaces
        /// NumberOfSamples for this one calculation, and the NaN default means no override.
        /// Example: a 10 second interval with 360 samples gives 3600 seconds, which DurationString
        /// formats.
        /// </summary>
        public void UpdateLoggingDuration(double max = Double.NaN)
        {
            double usingNumberOfSamples = Double.IsNaN(max) ? NumberOfSamples : max;

            var logDuration = TimeSpan.FromSeconds(TimeInterval.TotalSeconds * usingNumberOfSamples);
             LoggingDuration = AppUtilities.DurationString(logDuration);     
        }

        #endregion

        #region IsNumberOfSamplesVisible

        bool _isNumberOfSamplesVisible;
        public bool IsNumberOfSamplesVisible
        {
            get => _isNumberOfSamplesVisible;
            set => SetProperty(ref _isNumberOfSamplesVisible, value);
        }

        #endregion

        #region Delete command visibility
        public bool IsDeleteCommandVisible { get; set; } = true;

        #endregion
    }
}
