/*
 * Edits a connected device's multi-rate logging schedule as a list of logging or pause rows, with
 * an optional trailing repeat marker. The constructor fills TimeIntervals from the device's
 * interval array, or with one default one-minute logging row when there is none. The UI's change
 * handlers update a row and also set fields on the matching device entry returned by
 * GetIntervalFromIndex. SaveProperty validates and, when the rows differ from the device array,
 * builds a new array, appends a Repeat entry if repeat is allowed, assigns it and publishes update
 * messages. Adding and deleting rows runs on the main thread and republishes whether stop options
 * are allowed.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
	public class MBUSMultiRateLoggingConfigViewCellViewModel : ConfigViewCellViewModel
	{
		#region PrivateMemebers

		/// <summary>
		/// Smallest logging interval in seconds that Validate accepts. It comes from the config's
		/// "Min" entry, or is 1 when that entry is absent.
		/// </summary>
		private readonly int _minTimeIntervalAllowed;
		private ObservableCollection<MultiRateIntervalData> _timeIntervals;
		private bool _isAddButtonVisible;
		/// <summary>
		/// Backs IsRepeatOptionEnable. It holds the result of ShouldEnableRepeatOption.
		/// </summary>
		private bool _shouldShowRepeatOption;
		private bool _isRepeatOptionVisible;
		private bool _isRepeatAllowed;
		private bool _isBusy;
		/// <summary>
		/// Upper bound on rows. Both ShouldShowAddButton and AddIntervalClicked check it.
		/// </summary>
		private readonly int _maxIntervalsAllowed = 8;
		private TimeSpan _maxTime;
		/// <summary>
		/// Largest duration allowed for a logging row. LoggingTypeChanged and GetTimeIntervalsForUI
		/// assign it.
		/// </summary>
		private readonly TimeSpan _maxDuration;
		/// <summary>
		/// Largest duration allowed for a pause row, which is longer than the one allowed for
		/// logging rows.
		/// </summary>
		private readonly TimeSpan _maxDateTime;

		#endregion PrivateMemebers

		#region Getters/Setters

		public ObservableCollection<MultiRateIntervalData> TimeIntervals
		{
			get { return _timeIntervals; }
			set
			{
				this.SetProperty(ref _timeIntervals, value);
			}
		}

		public bool IsAddButtonVisible
		{
			get { return _isAddButtonVisible; }
			set
			{
				this.SetProperty(ref _isAddButtonVisible, value);
			}
		}

		public bool IsRepeatOptionEnable
		{
			get { return _shouldShowRepeatOption; }
			set
			{
				this.SetProperty(ref _shouldShowRepeatOption, value);
			}
		}

		public bool IsRepeatOptionVisible
		{
			get { return _isRepeatOptionVisible; }
			set
			{
				this.SetProperty(ref _isRepeatOptionVisible, value);
			}
		}

		/// <summary>
		/// The setter acts only on a real change. When it does, it recomputes the add-button
		/// visibility.
		/// </summary>
		public bool IsRepeatAllowed
		{
			get { return _isRepeatAllowed; }
			set
			{
				if (_isRepeatAllowed != value)
				{
					this.SetProperty(ref _isRepeatAllowed, value);
					IsAddButtonVisible = ShouldShowAddButton();
				}
			}
		}

		public bool IsBusy
		{
			get { return _isBusy; }
			set
			{
				this.SetProperty(ref _isBusy, value);
			}
		}

		public TimeSpan MaximumTime
		{
			get { return _maxTime; }
			set
			{
				this.SetProperty(ref _maxTime, value);
			}
		}

		public AsyncRelayCommand AddIntervalClickedCommand { get; set; }

		public ICommand DeleteIntervalClickedCommand { get; set; }

		#endregion Getters/Setters

		#region Constructors

		public MBUSMultiRateLoggingConfigViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
		{
			MaximumTime = new TimeSpan(18, 00, 00);
			_maxDuration = new TimeSpan(23, 59, 59);
			_maxDateTime = new TimeSpan(161, 59, 59);
			// The collection must exist before GetTimeIntervalsForUI runs. That method adds rows
			// to it, and its IsRepeatAllowed assignment calls ShouldShowAddButton, which counts
			// the rows.
			TimeIntervals = new ObservableCollection<MultiRateIntervalData>();
			GetTimeIntervalsForUI();
			// Runs after loading because the result depends on how many rows were read from the
			// device.
			IsAddButtonVisible = ShouldShowAddButton();
			AddIntervalClickedCommand = new AsyncRelayCommand(
			  AddIntervalClicked,
			  () => !AddIntervalClickedCommand.IsRunning
			  );
			DeleteIntervalClickedCommand = new Command(DeleteIntervalClicked);
			// int.Parse runs on the value's string form, so a non-numeric "Min" entry throws here.
			_minTimeIntervalAllowed = Config.ContainsKey("Min") ? int.Parse(Config["Min"].ToString()) : 1;
			SetDefaultValues();
		}

		#endregion Constructors

		#region Commands/Events

		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			// Refreshes the summary text from the loaded rows.
			UpdateLoggingIntervalConfigValue();
		}

		public override void SaveProperty()
		{
			// When validation fails, the device array is left untouched.
			if (Validate())
			{
				SaveLoggingIntervals();
			}
		}

		private void SaveLoggingIntervals()
		{
			var device = GalraLio.Session.ConnectedDevice.Device;
			
			// When the rows already match the device array, nothing is written and no messages are
			// published.
			if (IsPropertyChanged(device.Properties.MultiRateLoggingIntervals.Value))
			{
				IMultiRateLoggingIntervalArray multiIntervalArray = new MBUSMultiRateLoggingIntervalArray();
				
				foreach (var interval in TimeIntervals)
				{
					var newInterval = new MBUSMultiRateLoggingInterval
					{
						IntervalType = interval.MultiRateLoggingType
					};

					switch (newInterval.IntervalType)
					{
						case MBUSMultiRateLoggingType.Logging:
							newInterval.Interval = interval.LoggingInterval;
							// A logging row samples at the same rate it logs, so both fields get
							// the same value.
							newInterval.SamplingInterval = interval.LoggingInterval;
							// Points is 0 when the row has no duration. GetTimeIntervalsForUI
							// reads Points > 0 back as ShouldAddDuration.
							newInterval.Points = (interval.ShouldAddDuration ? interval.NoOfSamples : 0);
							break;

						case MBUSMultiRateLoggingType.Pause:
							// A pause row carries only its duration, stored in Interval.
							newInterval.Interval = interval.Duration;
							break;
					}

					multiIntervalArray.Add(newInterval);
				}

				// Repeat goes last as a marker. GetTimeIntervalsForUI stops reading at it, and
				// IsPropertyChanged looks for it with Last().
				if (IsRepeatAllowed)
				{
					multiIntervalArray.Add(new MBUSMultiRateLoggingInterval()
					{
						IntervalType = MBUSMultiRateLoggingType.Repeat,
					});
				}

				device.Properties.MultiRateLoggingIntervals.Value = multiIntervalArray;
				// Two keys are published because other configuration cells listen for these names.
				GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingIntervals"));
				GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode.AlarmMode"));
			}
		}

		public override bool Validate()
		{
			// Clears the cell-level error first, so a fully valid pass ends with IsError false.
			IsError = false;
			Error = string.Empty;
			// Each row's error is cleared as the loop reaches it. Checking stops at the first
			// failing row.
			foreach (var interval in TimeIntervals)
			{
				interval.IsError = false;
				interval.Error = string.Empty;
				if (interval.MultiRateLoggingType == MBUSMultiRateLoggingType.Logging)
				{
					// With the bypass preference set, the minimum-interval rule is skipped.
					if (Preferences.UWPBypassLoggingIntervals == false)
					{
						// For example, with Min = 5, a 3-second interval fails and the message
						// resource is formatted with 5.
						if (interval.LoggingInterval.TotalSeconds < _minTimeIntervalAllowed)
						{
							interval.IsError = true;
							var errorMessage = ResourceLoader.GetResource(Config["WarningInfo"].ToString());
							interval.Error = string.Format(errorMessage, _minTimeIntervalAllowed);
							IsError = true;
							break;
						}
					}

					// MinimumDuration is set to the logging interval by
					// FixedIntervalLoggingTimeChanged. So a 10-minute interval with a 5-minute
					// duration fails here, with no error text set.
					if (interval.ShouldAddDuration && interval.Duration < interval.MinimumDuration)
					{
						IsError = true;
						interval.IsError = true;
						break;
					}

					// Logging rows never reach the pause check below.
					continue;
				}

				if (interval.MultiRateLoggingType == MBUSMultiRateLoggingType.Pause)
				{
					// A pause must last at least one second.
					if (interval.Duration.TotalSeconds < 1)
					{
						IsError = true;
						interval.IsError = true;
						break;
					}
				}
			}

			NotifyUIForUpdate();
			CompareErrorStateAndPublishMessage();

			return !IsError;
		}

		public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
		{
			// Ignores updates if the connected device's model-serial string no longer matches the
			// one this cell was built for.
			if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
			{
				return;
			}

			// Only a null message or one without a key refreshes the summary. Keyed messages are
			// handled elsewhere.
			if (message != null && string.IsNullOrEmpty(message.KeyChanged) == false)
			{
				return;
			}

			UpdateLoggingIntervalConfigValue();
		}

		/// <summary>
		/// There are three paths. A true flag gives the row a one-hour duration. A false flag on
		/// the last row clears its duration and turns off repeat. A false flag on an earlier row
		/// asks for confirmation, because that row must then be the last.
		/// </summary>
		public void ShouldLogDataIndifinatelyWarning(bool logForeverEnaled, int index, Action<bool> responsecallback)
		{
			ApplicationLogger._LogInfo(this, $"Setting logging indefinately for index ={index}", nameof(ShouldLogDataIndifinatelyWarning));

			var selectedInterval = TimeIntervals.FirstOrDefault(x => x.Index == index);
			// An unknown index returns without calling the callback.
			if (selectedInterval == null)
			{
				return;
			}

			if (logForeverEnaled)
			{
				MainThread.BeginInvokeOnMainThread(() =>
				{
					var selectedIntervalForIndex = TimeIntervals.First(x => x.Index == index);
					selectedIntervalForIndex.ShouldAddDuration = logForeverEnaled;
					selectedIntervalForIndex.Duration = TimeSpan.FromHours(1);
					IsRepeatOptionEnable = ShouldEnableRepeatOption();
					IsAddButtonVisible = ShouldShowAddButton();
				});

				SaveProperty();
				responsecallback(logForeverEnaled);
				return;
			}
			else if (index == TimeIntervals.Last().Index)
			{
				MainThread.BeginInvokeOnMainThread(() =>
				{
					TimeIntervals.Last().ShouldAddDuration = false;
					IsRepeatOptionEnable = ShouldEnableRepeatOption();
					IsRepeatAllowed = false;
				});

				SaveProperty();
				responsecallback(logForeverEnaled);
				return;
			}

			NotifyUIForUpdate();
			// If the user says yes, all rows after index are removed. For example, with four rows
			// and index 2, RemoveAt(2) runs twice and leaves rows 1 and 2. This relies on indices
			// being 1-based and matching positions, which DeleteIntervalClicked maintains.
			BaseViewModel.DialogService.ShowMessage(AppResources.TitleWarning, AppResources.LogDataIndefinitelyDeleteIntervalsMessage, string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNameNo, (result) =>
			{
				if (result == true)
				{
					MainThread.BeginInvokeOnMainThread(() =>
					{
						var selectedIntervalForIndex = TimeIntervals.First(x => x.Index == index);
						selectedIntervalForIndex.ShouldAddDuration = false;
						while (TimeIntervals.Count() > index)
						{
							TimeIntervals.RemoveAt(index);
						}

						IsRepeatOptionEnable = ShouldEnableRepeatOption();
						IsRepeatAllowed = false;
						SetDurationVisibility();
						ApplyStopOptionsCheck();
					});

					SaveProperty();
				}

				// The callback gets the negated answer: true when the user declines, false when
				// the rows were cut.
				responsecallback(!result);
			});
		}

		public void FixedIntervalLoggingTimeChanged(MultiRateIntervalData intervalData, TimeSpan loggingTime)
		{
			intervalData.MultiRateLoggingType = MBUSMultiRateLoggingType.Logging;
			intervalData.LoggingInterval = loggingTime;
			// The duration may not be shorter than one logging interval. Validate enforces this.
			intervalData.MinimumDuration = loggingTime;
			var selectedInterval = GetIntervalFromIndex(intervalData.Index);
			// A row with no device entry at its index returns here, skipping validation and the
			// publish.
			if (selectedInterval == null)
			{
				return;
			}

			selectedInterval.IntervalType = intervalData.MultiRateLoggingType;
			selectedInterval.Interval = loggingTime;
			selectedInterval.SamplingInterval = loggingTime;
			selectedInterval.Points = (intervalData.ShouldAddDuration ? intervalData.NoOfSamples : 0);

			Validate();
			// The summary text shows the interval when there is a single row.
			UpdateLoggingIntervalConfigValue();
			GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingIntervals"));
		}

		public void FixedIntervalDurationTimeChanged(MultiRateIntervalData intervalData, TimeSpan loggingDuration)
		{
			intervalData.MultiRateLoggingType = MBUSMultiRateLoggingType.Logging;
			// Only the duration changes, so the device entry just gets its Points recomputed from
			// NoOfSamples.
			intervalData.Duration = loggingDuration;
			var selectedInterval = GetIntervalFromIndex(intervalData.Index);
			if (selectedInterval == null)
			{
				return;
			}

			selectedInterval.IntervalType = intervalData.MultiRateLoggingType;
			selectedInterval.Points = (intervalData.ShouldAddDuration ? intervalData.NoOfSamples : 0);

			Validate();
			GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingIntervals"));
		}

		public void PauseIntervalLoggingTimeChanged(MultiRateIntervalData intervalData, TimeSpan pauseDuration)
		{
			intervalData.MultiRateLoggingType = MBUSMultiRateLoggingType.Pause;
			// Pause edits validate but publish no update message.
			intervalData.Duration = pauseDuration;
			var selectedInterval = GetIntervalFromIndex(intervalData.Index);
			if (selectedInterval == null)
			{
				return;
			}

			selectedInterval.IntervalType = intervalData.MultiRateLoggingType;
			selectedInterval.Interval = intervalData.Duration;

			Validate();
		}

		public void LoggingTypeChanged(int index, MBUSMultiRateLoggingType loggingType)
		{
			// First throws if no row has this index.
			var selectedInterval = TimeIntervals.First(x => x.Index == index);
			selectedInterval.LoggingType =	(int) loggingType;
			// Any row that is not last must have a bounded duration, so it is forced on here.
			if (TimeIntervals.Last().Index > index)
			{
				selectedInterval.ShouldAddDuration = true;
			}

			// The duration ceiling follows the new type: _maxDuration for logging, _maxDateTime
			// for pause.
			selectedInterval.MaxDuration = selectedInterval.LoggingType == (int) MBUSMultiRateLoggingType.Logging ? _maxDuration : _maxDateTime;
			IsRepeatOptionEnable = ShouldEnableRepeatOption();
			// Repeat can stay on only while more than one row exists.
			IsRepeatAllowed = TimeIntervals.Count > 1 && IsRepeatAllowed;
			NotifyUIForUpdate();
			var selectedInterval2 = GetIntervalFromIndex(index);
			if (selectedInterval2 == null)
			{
				return;
			}

			selectedInterval2.IntervalType = loggingType;
			GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingIntervals"));
		}

		/// <summary>
		/// Turning repeat on requires a bounded last row. A logging last row is given a duration
		/// first, matching the rule in ShouldEnableRepeatOption.
		/// </summary>
		public void RepeatIntervalValueChanged(bool isTrue)
		{
			var lastInterval = TimeIntervals.Last();
			if (isTrue && lastInterval.MultiRateLoggingType == MBUSMultiRateLoggingType.Logging)
			{
				if (lastInterval.ShouldAddDuration == false)
					lastInterval.ShouldAddDuration = true;
			}

			// SaveProperty writes the Repeat marker according to the current IsRepeatAllowed, not
			// according to isTrue.
			SaveProperty();
		}

		#endregion Commands/Events

		#region Private Methods

		private async Task AddIntervalClicked()
		{
			// Resolves conflicting device settings first. A declined dialog cancels the add.
			var shouldIntervalBeAdded = await CheckIfNewIntervalCanBeAdded();
			if (!shouldIntervalBeAdded)
			{
				return;
			}

			// When the cap is reached, no row is added, but the stop-options check below still
			// runs.
			if (TimeIntervals.Count < _maxIntervalsAllowed)
			{
				MainThread.BeginInvokeOnMainThread(() =>
				{
					var previousInterval = TimeIntervals.Last();
					// The previous last row will now have a row after it, so it is given a bounded
					// duration.
					if (previousInterval.MultiRateLoggingType == MBUSMultiRateLoggingType.Logging && previousInterval.ShouldAddDuration == false)
					{
						previousInterval.ShouldAddDuration = true;
					}

					TimeIntervals.Add(new MultiRateIntervalData()
					{
						Index = previousInterval.Index + 1,
						LoggingType = 1,
						MultiRateLoggingType = MBUSMultiRateLoggingType.Logging,
						LoggingInterval = TimeSpan.FromMinutes(1),
						SamplingInterval = TimeSpan.FromMinutes(1),
						Duration = TimeSpan.FromHours(1),
						ShouldAddDuration = false,
						IsDeleteVisible = TimeIntervals.Count >= 1
					});
					// Adding a row clears repeat. The user must enable it again.
					IsRepeatAllowed = false;
					IsRepeatOptionEnable = ShouldEnableRepeatOption();
					IsAddButtonVisible = ShouldShowAddButton();
					UpdateLoggingIntervalConfigValue();
					SetDurationVisibility();
					// Written straight away, without validation, so the device array gains the new
					// row.
					SaveLoggingIntervals();
				});

			}

			ApplyStopOptionsCheck();
		}

		/// <summary>
		/// The command parameter is the bound row. A null parameter is ignored.
		/// </summary>
		private void DeleteIntervalClicked(object obj)
		{
			var interval = (MultiRateIntervalData)obj;
			if (interval == null)
			{
				return;
			}

			MainThread.BeginInvokeOnMainThread(() =>
			{
				// IsBusy brackets the removal and renumbering so the view can react while indices
				// are inconsistent.
				IsBusy = true;
				TimeIntervals.Remove(interval);
				var count = 1;
				// Renumbers the rows 1..n so that Index matches position again. The cut in
				// ShouldLogDataIndifinatelyWarning and GetIntervalFromIndex depend on this.
				foreach (var timeInterval in TimeIntervals)
				{
					timeInterval.Index = count;
					count++;
				}

				IsAddButtonVisible = ShouldShowAddButton();
				IsRepeatOptionEnable = ShouldEnableRepeatOption();
				IsRepeatAllowed = TimeIntervals.Count > 1 && IsRepeatAllowed;
				UpdateLoggingIntervalConfigValue();
				IsBusy = false;
				SetDurationVisibility();
				SaveLoggingIntervals();
			});

			ApplyStopOptionsCheck();
		}

		/// <summary>
		/// With one row the first row runs open-ended and its duration is hidden. With more rows
		/// the first row gets a visible, required duration. Assumes at least one row.
		/// </summary>
		private void SetDurationVisibility()
		{
			TimeIntervals[0].IsLoggingDurationVisible = TimeIntervals[0].ShouldAddDuration = TimeIntervals.Count > 1;
		}

		private void ApplyStopOptionsCheck()
		{
			IsRepeatOptionVisible = TimeIntervals.Count() > 1;
			// Stop options are allowed only while there is a single interval.
			GalraLio.AppMessenger.Publish(new StopOptionsAllowedStateMessage(TimeIntervals.Count == 1));
		}

		/// <summary>
		/// Checks the conflicts in order and raises only the first one that matches. The dialog
		/// callback completes the shared TaskCompletionSource with the user's answer, which is then
		/// returned. With no conflict the result is true.
		/// </summary>
		private async Task<bool> CheckIfNewIntervalCanBeAdded()
		{
			var shouldAdd = true;
			var device = GalraLio.Session.ConnectedDevice.Device;
			var completionSource = new TaskCompletionSource<bool>();
			// Memory-never stop with a time-after-delay stop, plus statistics logging. A yes
			// answer switches the memory stop to WhenMemoryFull and disables statistics.
			if (device.Properties.StopOnMemoryType.Value == MemoryStopType.Never &&
					   device.Properties.StopOnTimeType.Value == TimeStopType.AfterDelay &&
					   device.Properties.IsStatsLoggingEnabled.Value)
			{
				await BaseViewModel.DialogService.ShowMessage(AppResources.TitleWarningDisableStatisticsAndWrap, AppResources.MessageMultipleLoggingIntervalWrapAndStatisticsEnabled,
				   string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNameNo, (result) =>
				   {
					   if (result == true)
					   {
						   GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("StopType.MemoryOption", MemoryStopType.WhenMemoryFull));
						   GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode.Statistics.Enabled", false));
					   }

					   completionSource.SetResult(result);
				   });
				shouldAdd = await completionSource.Task;
			}
			else if (device.Properties.StopOnMemoryType.Value == MemoryStopType.Never &&
					   device.Properties.StopOnTimeType.Value == TimeStopType.AfterDelay)
			{
				await BaseViewModel.DialogService.ShowMessage(AppResources.TitleWarningDisableWrap, AppResources.MessageMultipleLoggingIntervalWrapEnabled,
					   string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNameNo, (result) =>
					   {
						   if (result == true)
						   {
							   GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("StopType.MemoryOption", MemoryStopType.WhenMemoryFull));
						   }

						   completionSource.SetResult(result);
					   });
				shouldAdd = await completionSource.Task;
			}
			else if (device.Properties.IsStatsLoggingEnabled.Value)
			{
				await BaseViewModel.DialogService.ShowMessage(AppResources.TitleWarningDisableStatistics, AppResources.MessageMultipleLoggingIntervalStatisticsEnabled,
					   string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNameNo, (result) =>
					   {
						   if (result == true)
						   {
							   GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode.Statistics.Enabled", false));
						   }

						   completionSource.SetResult(result);
					   });
				shouldAdd = await completionSource.Task;
			}
			else if (device.Properties.LoggingMode.Value == LoggingMode.Burst)
			{
				await BaseViewModel.DialogService.ShowMessage(AppResources.TitleWarningDisableBurst, AppResources.MessageMultipleLoggingIntervalBurstLoggingEnabled,
					   string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNameNo, (result) =>
					   {
						   if (result == true)
						   {
							   GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("LoggingMode", LoggingMode.Fixed));
						   }
	
						   completionSource.SetResult(result);
					   });
				shouldAdd = await completionSource.Task;
			}

			return shouldAdd;
		}

		private bool ShouldShowAddButton()
		{
			return TimeIntervals.Count < _maxIntervalsAllowed;
		}

		/// <summary>
		/// Returns true when the device array is missing or empty, or when its trailing Repeat
		/// marker does not match IsRepeatAllowed. Otherwise it compares each non-Repeat entry with
		/// the row at the same position.
		/// </summary>
		private bool IsPropertyChanged(IMultiRateLoggingIntervalArray deviceProps)
		{
			if (deviceProps == null || deviceProps.Count == 0)
			{
				return true;
			}

			if (IsRepeatAllowed == false && ((MBUSMultiRateLoggingInterval)deviceProps.Last()).IntervalType == MBUSMultiRateLoggingType.Repeat ||
			   (IsRepeatAllowed == true && (((MBUSMultiRateLoggingInterval)deviceProps.Last()).IntervalType != MBUSMultiRateLoggingType.Repeat ||
				  deviceProps.Count != TimeIntervals.Count)))
			{
				return true;
			}

			var isChanged = false;
			for (var i = 0; i < deviceProps.Count; i++)
			{
				var intervalProp = (MBUSMultiRateLoggingInterval)deviceProps[i];
				if (intervalProp.IntervalType == MBUSMultiRateLoggingType.Repeat)
				{
					continue;
				}

				if (i >= TimeIntervals.Count)
				{
					isChanged = true;
					break;
				}

				var interval = TimeIntervals[i];
				isChanged = intervalProp.IntervalType != interval.MultiRateLoggingType;
				if (isChanged)
				{
					break;
				}

				if (intervalProp.IntervalType == MBUSMultiRateLoggingType.Logging)
				{
					// A logging entry differs if its interval, its sampling interval or its Points
					// differ from what SaveLoggingIntervals would write for the row.
					isChanged = intervalProp.Interval != interval.LoggingInterval || intervalProp.SamplingInterval != interval.LoggingInterval ||
						intervalProp.Points != (interval.ShouldAddDuration ? interval.NoOfSamples : 0);
				}
				else if (intervalProp.IntervalType == MBUSMultiRateLoggingType.Pause)
				{
					isChanged = intervalProp.Interval != interval.Duration;
				}

				if (isChanged)
				{
					break;
				}
			}

			// Also catches device arrays with fewer non-Repeat entries than there are rows, which
			// the loop alone would miss.
			return isChanged || deviceProps.Cast<MBUSMultiRateLoggingInterval>().Count(x => x.IntervalType != MBUSMultiRateLoggingType.Repeat) != TimeIntervals.Count;
		}

		private void GetTimeIntervalsForUI()
		{
			var intervals = GalraLio.Session.ConnectedDevice.Device.Properties.MultiRateLoggingIntervals?.Value;
			var count = 1;
			// An empty DeviceProperties list also falls back to the single default row, whatever
			// the device holds.
			if (intervals == null || (intervals.Any() == false || DeviceProperties.Any() == false))
			{
				TimeIntervals.Add(new MultiRateIntervalData()
				{
					Index = count,
					LoggingType = 1,
					MultiRateLoggingType = MBUSMultiRateLoggingType.Logging,
					LoggingInterval = TimeSpan.FromMinutes(1),
					SamplingInterval = TimeSpan.FromMinutes(1),
					ShouldAddDuration = false,
					Duration = TimeSpan.FromMinutes(10),
					IsDeleteVisible = false,
					MaxDuration = _maxDuration
				});
				IsRepeatOptionEnable = ShouldEnableRepeatOption();
				IsRepeatAllowed = false;
				return;
			}

			// Reads entries up to the first Repeat marker. Anything after it is ignored.
			foreach (MBUSMultiRateLoggingInterval interval in intervals)
			{
				if (interval.IntervalType == MBUSMultiRateLoggingType.Repeat)
				{
					break;
				}

				var intervalData = new MultiRateIntervalData()
				{
					Index = count,
					LoggingType = (int)interval.IntervalType,
					MultiRateLoggingType = interval.IntervalType,
					LoggingInterval = interval.Interval,
					SamplingInterval = interval.SamplingInterval,
					ShouldAddDuration = (interval.Points > 0),
					Duration = TimeSpan.FromSeconds(interval.Interval.TotalSeconds * interval.Points),
					IsDeleteVisible = count > 1
				};
				if (intervalData.MultiRateLoggingType == MBUSMultiRateLoggingType.Pause)
				{
					// For pause entries Interval is the duration itself, which overrides the
					// product above.
					intervalData.Duration = interval.Interval;
					intervalData.MaxDuration = _maxDateTime;
				}
				else
				{
					intervalData.MaxDuration = _maxDuration; 
				}

				TimeIntervals.Add(intervalData);

				count++;
			}

			SetDurationVisibility();
			IsRepeatOptionVisible = TimeIntervals.Count() > 1;
			IsRepeatOptionEnable = ShouldEnableRepeatOption();
			// Repeat is on exactly when the device array ends with a Repeat entry.
			IsRepeatAllowed = ((MBUSMultiRateLoggingInterval)intervals.Last()).IntervalType == MBUSMultiRateLoggingType.Repeat;
		}

		/// <summary>
		/// Repeat needs at least two rows and a bounded last row: either a pause or a logging row
		/// with a duration. Two rows ending in an open-ended logging row give false.
		/// </summary>
		private bool ShouldEnableRepeatOption()
		{
			return TimeIntervals.Count > 1 && (TimeIntervals.Last().MultiRateLoggingType == MBUSMultiRateLoggingType.Pause ||
											   TimeIntervals.Last().ShouldAddDuration == true);
		}

		private void UpdateLoggingIntervalConfigValue()
		{
			// With more than one row the summary shows the "multiple" text. Otherwise it shows the
			// formatted interval of the only row.
			if (TimeIntervals.Count > 1)
			{
				ConfigurationValue = AppResources.ConfigLoggingIntervalMultiple;
				return;
			}

			var timeSpan = TimeIntervals[0].LoggingInterval;
			ConfigurationValue = AppUtilities.ConstructSingleIntervalConfigValueString(timeSpan);
		}

		/// <summary>
		/// Maps a row's 1-based Index onto the device's interval array, so a handler can set fields
		/// on the entry that matches the row it edited.
		/// </summary>
		private MBUSMultiRateLoggingInterval GetIntervalFromIndex(int index)
		{
			var intervalArray = GalraLio.Session.ConnectedDevice.Device.Properties.MultiRateLoggingIntervals?.Value;
			// Index is 1-based, so a missing device array or an index past its count yields null
			// rather than throwing.
			if (intervalArray == null || intervalArray.Count < index)
			{
				return null;
			}

			return (MBUSMultiRateLoggingInterval)intervalArray[index - 1];
		}

		#endregion Private Methods
	}
}
