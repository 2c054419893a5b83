/*
 * View model for a settings cell that chooses when the connected logger stops recording: never
 * (wrap), on a date and time, after a delay, or when memory fills, plus an optional
 * stop-on-button-push checkbox. The constructor subscribes to StopOptionsAllowedStateMessage,
 * builds the tap commands, reads the button-push visibility from the config dictionary, and then
 * calls SetDefaultValues, which loads the option flags from the device through UpdateValues and
 * seeds the date and delay pickers. Each tap resets the option flags, sets one, rebuilds the
 * ConfigurationValue summary and calls SaveProperty. SaveProperty writes device properties only
 * when Validate passes and IsPropertyChanged finds a difference; it then publishes a
 * configuration-updated message and records an analytics event. Takedown removes the message
 * subscription.
 */
using NordeTor.Helpers;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels
{
    public class StopLoggingPopupViewModel : ConfigViewCellViewModel
    {
        private readonly AnalyticsDispatcher _analyticsDispatcher;
        /// <summary>
        /// Set to true at the start of construction and cleared at the end of SetDefaultValues.
        /// </summary>
        private bool _isInitializing;

        private DateTime _selectedOnDate;
        public DateTime SelectedOnDate
        {
            get { return _selectedOnDate; }
            set
            {
                // The equality check means SaveProperty runs only on a real change. That includes
                // the assignment made in SetDefaultValues, so building this object can validate
                // the selection and write to the device.
                if (_selectedOnDate != value)
                {
                    SetProperty(ref _selectedOnDate, value);
                    SaveProperty();
                }
            }
        }
        /// <summary>
        /// Label for the Never option in the summary text; SetDefaultValues replaces it for model
        /// 0x2001.
        /// </summary>
        private string _neverStopText = AppResources.ConfigOptionNeverWrapWhenFull;

        public string NeverStopText
        {
            get { return _neverStopText; }
            set { SetProperty(ref _neverStopText, value); }
        }
        /// <summary>
        /// Recomputed on each read from the UI culture's two-letter language code and
        /// SelectedOnDate, so the zone name is resolved for the chosen date rather than for today.
        /// </summary>
        public string PresentTimeZone
        {
            get
            {
                var currentCulture = Bootstrapper.Container.GetInstance<ILocalize>().GetCurrentCultureInfo();
                var languageCode = currentCulture.TwoLetterISOLanguageName;
                return TimeZoneNamesHelper.GetDisplayNameForTimeZone(ConfigurationViewModel.SelectedTimeZone, languageCode, SelectedOnDate);

            }
        }
        private TimeSpan _selectedAfterTime;

        /// <summary>
        /// The setter only stores the value. The delay reaches the device when TimePicked or an
        /// option tap calls SaveProperty.
        /// </summary>
        public TimeSpan SelectedAfterTime
        {
            get { return _selectedAfterTime; }
            set
            {

                SetProperty(ref _selectedAfterTime, value);
            }
        }
        private TimeSpan _maximumAfterTime;

        /// <summary>
        /// Upper bound for the delay picker; the constructor sets it to 195 days.
        /// </summary>
        public TimeSpan MaximumAfterTime
        {
            get { return _maximumAfterTime; }
            set
            {

                SetProperty(ref _maximumAfterTime, value);
            }
        }

        private bool _isNeverSelected;

        public bool IsNeverSelected
        {
            get { return _isNeverSelected; }
            set { SetProperty(ref _isNeverSelected, value); }
        }
        private bool _isStopOnButtonPushSelected;

        public bool IsStopOnButtonPushSelected
        {
            get { return _isStopOnButtonPushSelected; }
            set { SetProperty(ref _isStopOnButtonPushSelected, value); }
        }

        private bool _isStopOnButtonPushVisible;

        public bool IsStopOnButtonPushVisible
        {
            get { return _isStopOnButtonPushVisible; }
            set { SetProperty(ref _isStopOnButtonPushVisible, value); }
        }

        /// <summary>
        /// Starts visible; SetDefaultValues hides it for model 0x2001.
        /// </summary>
        private bool _isStopWhenFullVisible = true;

        public bool IsStopWhenFullVisible
        {
            get { return _isStopWhenFullVisible; }
            set { SetProperty(ref _isStopWhenFullVisible, value); }
        }


        private bool _isWhenMemoryFillsSelected;

        public bool IsWhenMemoryFillsSelected
        {
            get { return _isWhenMemoryFillsSelected; }
            set { SetProperty(ref _isWhenMemoryFillsSelected, value); }
        }

        private bool _isOnDateSelected;

        public bool IsOnDateSelected
        {
            get { return _isOnDateSelected; }
            set { SetProperty(ref _isOnDateSelected, value); }
        }

        private bool _isAfterSelected;

        public bool IsAfterSelected
        {
            get { return _isAfterSelected; }
            set { SetProperty(ref _isAfterSelected, value); }
        }


        /// <summary>
        /// Lower bound for the date picker, set once in the constructor to the current time in the
        /// selected logger time zone.
        /// </summary>
        private DateTime _minDateTime;

        public DateTime MinimumDateTime
        {
            get { return _minDateTime; }
            set { SetProperty(ref _minDateTime, value); }
        }
        public ICommand NeverTappedCommand { get; set; }

        public ICommand OnDateTimeTappedCommand { get; set; }

        public ICommand AfterTappedCommand { get; set; }

        public ICommand MemoryOptionSelectedCommand { get; set; }
        public ICommand StopOnButtonPushSelectedCommand { get; set; }


        public StopLoggingPopupViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            _isInitializing = true;
            _analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();
            // Removing the handler before adding it keeps this handler from being registered
            // twice, so each message is handled once.
            GalraLio.AppMessenger.Unsubscribe<StopOptionsAllowedStateMessage>(UpdateStopOptionsState);
            GalraLio.AppMessenger.Subscribe<StopOptionsAllowedStateMessage>(UpdateStopOptionsState);
            MinimumDateTime = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(DateTime.UtcNow, ConfigurationViewModel.SelectedTimeZone);
            // 195 days, 0 hours, 0 minutes, 0 seconds.
            MaximumAfterTime = new TimeSpan(195, 0, 0, 0);
            NeverTappedCommand = new Command(NeverOptionSelected);
            OnDateTimeTappedCommand = new Command(OnDateTimeOptionSelected);
            AfterTappedCommand = new Command(AfterOptionSelected);
            MemoryOptionSelectedCommand = new Command(MemoryOptionSelected);
            StopOnButtonPushSelectedCommand = new Command(StopOnButtonPushSelected);
            // The key must hold a bool; a missing key or a value of another type hides the
            // checkbox. This must be set before SetDefaultValues, because UpdateValues and
            // UpdateConfigurationValue both read it.
            if (config.TryGetValue("IsStopOnButtonPushVisible", out object value) && value is bool isVisible)
            {
                IsStopOnButtonPushVisible = isVisible;
            }
            else
            {
                IsStopOnButtonPushVisible = false;
            }
            SetDefaultValues();


        }

        /// <summary>
        /// Loads the current device state into the option flags, decides whether the cell can be
        /// edited, and seeds both pickers.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            UpdateValues();

            // For the two model families checked here, a device with more than one logging
            // interval is never editable. Otherwise, and for every other model, editing is allowed
            // only in AlarmMode.
            if (UtilityMethods.IsMBusLogger(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value) || UtilityMethods.IsMX20Series(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value))
            {
                // Calling HasMultipleLoggingIntervals() to compute the condition to check whether the device has multiple logging intervals
                IsControlEnableForEditing = IsEnabled = HasMultipleLoggingIntervals() ? false : GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.AlarmMode;
            }
            else
            {
                IsControlEnableForEditing = IsEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.AlarmMode;

            }
            var device = GalraLio.Session.ConnectedDevice.Device;
            // For this model the wrap option gets its own label. The summary is rebuilt because
            // UpdateValues has already built it with the default text.
            if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value == 0x2001)
            {
                IsStopWhenFullVisible = false;
                NeverStopText = AppResources.ConfigOptionWrapWiperOption;
                UpdateConfigurationValue();
            }
            // Falls back to a zero delay when the device has no delay property; Validate rejects
            // zero when After is chosen.
            TimeSpan selAfterTime = default;
            if (device.Properties.StopOnTimeAfterDelay != null)
            {
                selAfterTime = device.Properties.StopOnTimeAfterDelay.Value;
            }
            SelectedAfterTime = selAfterTime;
            //Initialize On Date time
            string selTimeZone = ConfigurationViewModel.SelectedTimeZone;
            DateTime nowInLoggerTimeZone = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(DateTime.UtcNow, selTimeZone);
            // The default stop date is taken from SetTopOfnHour, with an argument of 2, applied to
            // the current time in the logger zone.
            DateTime minDate = DateHelpers.SetTopOfnHour(nowInLoggerTimeZone, 2, selTimeZone);
            DateTime selOnDateTime = minDate;
            if (device.Properties.StopOnTimeOnDate != null)
            {
                DateTime stopOnTimeOnDateTime = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(device.Properties.StopOnTimeOnDate.Value, selTimeZone);
                if (stopOnTimeOnDateTime.CompareTo(nowInLoggerTimeZone) > 0)//take the existing stop time on date only if it is greater than now (to determine our selected date), otherwise the default min time will be used as the selected date
                {
                    selOnDateTime = stopOnTimeOnDateTime;
                }
            }
            // If this differs from the current field value, the setter calls SaveProperty, so a
            // past stop date on the device is replaced by the default when it is later saved.
            SelectedOnDate = selOnDateTime;
            _isInitializing = false;

        }

        /// <summary>
        /// Validates first, then writes only the fields for the selected option, and only when they
        /// differ from the device. NotifyUIForUpdate runs either way, so an error state is still
        /// shown.
        /// </summary>
        public override void SaveProperty()
        {
            if (Validate())
            {
                IDevice device = GalraLio.Session.ConnectedDevice.Device;
                bool isStopPropertiesChanged = IsPropertyChanged(device);

                if (isStopPropertiesChanged)
                {
                    // Only one option flag is normally set, because every tap handler calls
                    // ResetFlags first. The order of these branches decides which one wins if more
                    // than one is set.
                    if (IsWhenMemoryFillsSelected)
                    {
                        // When-memory-fills is stored as two properties: a time type of
                        // Immediately plus a memory type of WhenMemoryFull.
                        device.Properties.StopOnTimeType.Value = TimeStopType.Immediately;
                        device.Properties.StopOnMemoryType.Value = MemoryStopType.WhenMemoryFull;
                    }
                    else if (IsOnDateSelected)
                    {
                        device.Properties.StopOnTimeType.Value = TimeStopType.OnDate;
                        string selTimeZone = ConfigurationViewModel.SelectedTimeZone;
                        // The picker value is in the logger zone, but the device property holds
                        // UTC, so the value is converted before it is compared or stored.
                        DateTime selDateTimeInUTC = DateHelpers.ConvertFromPreferredTimeZoneToUTC(SelectedOnDate, selTimeZone);
                        // A device without this property gets a new configurable one under the
                        // same key, rather than having its value set on a null reference.
                        if (device.Properties.StopOnTimeOnDate == null)
                        {
                            device["StopType.TimeOption.DateTime"] = DevicePropertyBuilder.Build("StopType.TimeOption.DateTime", selDateTimeInUTC, PropertyType.Configurable);
                        }
                        else
                        {
                            device.Properties.StopOnTimeOnDate.Value = selDateTimeInUTC;
                        }
                    }
                    else if (IsAfterSelected)
                    {
                        device.Properties.StopOnTimeType.Value = TimeStopType.AfterDelay;
                        if (device.Properties.StopOnTimeAfterDelay == null)
                        {
                            device["StopType.TimeOption.After"] = DevicePropertyBuilder.Build(
                                                                     "StopType.TimeOption.After",
                                                                     _selectedAfterTime,
                                                                     PropertyType.Configurable);
                        }
                        else
                        {
                            device.Properties.StopOnTimeAfterDelay.Value = _selectedAfterTime;
                        }
                    }
                    else if (IsNeverSelected)//never
                    {
                        device.Properties.StopOnTimeType.Value = TimeStopType.Immediately;
                        device.Properties.StopOnMemoryType.Value = MemoryStopType.Never;
                    }

                    // The button-push property is written only when the checkbox is shown.
                    if (IsStopOnButtonPushVisible)
                    {
                        device.Properties.StopOnButtonPush.Value = IsStopOnButtonPushSelected;
                    }

                    // Because the configuration is null, the "StopType.MemoryOption" branch of
                    // NeedsUpdate does not apply, and NeedsUpdate returns false for this message.
                    GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("StopType.MemoryOption", null));

                    _analyticsDispatcher?.RecordEvent("Stop_Option", new Dictionary<string, string>
                    {
                        { "Scene", "Config" },
                    });
                }

            }
            NotifyUIForUpdate();
        }

        /// <summary>
        /// Reloads the option flags from the device. A null message forces the reload; a non-null
        /// message first goes through NeedsUpdate.
        /// </summary>
        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {

            // Skips the reload unless this cell belongs to the connected device. For example, with
            // model 5 and serial 100, UniqueStr must equal "5-100".
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
            {
                return;
            }

            if (message != null && !NeedsUpdate(message))
            {
                return;
            }

            var device = GalraLio.Session.ConnectedDevice.Device;

            // Clears the four option flags before reading, so only the device's current choice
            // stays selected.
            ResetFlags();

            // The time type takes precedence. The memory type is read only when neither After nor
            // On Date was found, so Immediately with WhenMemoryFull selects the memory option.
            if (device.Properties.StopOnTimeType != null)
            {
                switch (device.Properties.StopOnTimeType.Value)
                {
                    case TimeStopType.AfterDelay:
                        IsAfterSelected = true;
                        break;
                    case TimeStopType.OnDate:
                        IsOnDateSelected = true;
                        break;
                }
            }
            if (device.Properties.StopOnMemoryType != null && !IsAfterSelected && !IsOnDateSelected)
            {
                switch (device.Properties.StopOnMemoryType.Value)
                {
                    case MemoryStopType.WhenMemoryFull:
                        IsWhenMemoryFillsSelected = true;
                        break;
                    case MemoryStopType.Never:
                        IsNeverSelected = true;
                        break;
                }
            }
            // The button-push flag is only ever set to true here; ResetFlags leaves it alone.
            if (IsStopOnButtonPushVisible && device.Properties.StopOnButtonPush != null)
            {
                if (device.Properties.StopOnButtonPush.Value)
                {
                    IsStopOnButtonPushSelected = true;
                }
            }

            UpdateConfigurationValue();
        }

        public override void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<StopOptionsAllowedStateMessage>(UpdateStopOptionsState);
            base.Takedown();

        }

        /// <summary>
        /// When stop options are not allowed, the cell is disabled and the selection is forced to
        /// when-memory-fills, which also goes through SaveProperty.
        /// </summary>
        private void UpdateStopOptionsState(StopOptionsAllowedStateMessage message)
        {
            IsControlEnableForEditing = IsEnabled = message.AreStopOptionsAllowed;

            if (!message.AreStopOptionsAllowed)
            {
                MemoryOptionSelected(null);
            }
        }

        /// <summary>
        /// Clears only the four mutually exclusive options; the button-push checkbox is independent
        /// of them.
        /// </summary>
        private void ResetFlags()
        {
            IsOnDateSelected = IsWhenMemoryFillsSelected = false;
            IsAfterSelected = IsNeverSelected = false;
        }

        /// <summary>
        /// Public entry point for a confirmed delay pick: it selects After and then saves the
        /// current SelectedAfterTime.
        /// </summary>
        public void TimePicked()
        {
            ResetFlags();
            IsAfterSelected = true;
            // Prepare config value
            UpdateConfigurationValue();
            // Performs validity check and saves property
            SaveProperty();
        }

        /// <summary>
        /// Decides whether a configuration message should trigger a reload. An empty key or
        /// "LoggingMode.AlarmMode" reloads; a "StopType.MemoryOption" message carrying a
        /// configuration selects the memory option on the device and reloads.
        /// </summary>
        private bool NeedsUpdate(DeviceConfigurationValuesUpdatedMessage message)
        {
            if (String.IsNullOrEmpty(message.KeyChanged))
            {
                return true;
            }

            var device = GalraLio.Session.ConnectedDevice.Device;

            if (message.KeyChanged == "LoggingMode.AlarmMode")
            {
                return true;
            }


            if (message.KeyChanged == "StopType.MemoryOption" && message.UpdatedConfiguration != null)
            {
                IsWhenMemoryFillsSelected = true;
                IsNeverSelected = false;
                // Writes the device property directly, without Validate or IsPropertyChanged.
                // UpdateValues then reloads the flags from this value.
                device.Properties.StopOnMemoryType.Value = MemoryStopType.WhenMemoryFull;

                return true;
            }

            // Start type and logging intervals feed into Validate, so a change to either re-checks
            // the current choice. If the cell is in error, a full SaveProperty is tried, so a
            // choice that has become valid gets written. Returning false keeps the flags from
            // being reloaded.
            if ((message.KeyChanged == "StartType") || (message.KeyChanged == "LoggingIntervals"))
            {
                if (IsError)
                {
                    SaveProperty();
                }
                else
                {
                    Validate();
                }
                return false;
            }


            return false;
        }

        #region Option tap event handlers

        /// <summary>
        /// Each radio handler follows the same sequence: clear the flags, set one, rebuild the
        /// summary text, then validate and save.
        /// </summary>
        private void NeverOptionSelected(object obj)
        {
            ResetFlags();
            IsNeverSelected = true;
            // Prepare config value
            UpdateConfigurationValue();
            // Performs validity check and saves property
            SaveProperty();
        }

        private void OnDateTimeOptionSelected(object obj)
        {
            ResetFlags();
            IsOnDateSelected = true;
            // Prepare config value
            UpdateConfigurationValue();
            // Performs validity check and saves property
            SaveProperty();
        }

        private void AfterOptionSelected(object obj)
        {
            ResetFlags();
            IsAfterSelected = true;
            // Prepare config value
            UpdateConfigurationValue();
            // Performs validity check and saves property
            SaveProperty();
        }

        private void MemoryOptionSelected(object obj)
        {
            ResetFlags();
            IsWhenMemoryFillsSelected = true;
            // Prepare config value
            UpdateConfigurationValue();
            // Performs validity check and saves property
            SaveProperty();
        }
        /// <summary>
        /// Toggles the checkbox without touching the radio options, then refreshes the summary and
        /// saves.
        /// </summary>
        public void StopOnButtonPushSelected(object obj)
        {
            IsStopOnButtonPushSelected = !IsStopOnButtonPushSelected;
            UpdateConfigurationValue();
            SaveProperty();
        }
        #endregion

        /// <summary>
        /// Builds the cell summary from the selected option label and, when shown and checked, the
        /// button-push label, joined by ", ". With no flag set and the checkbox off, the summary is
        /// empty.
        /// </summary>
        public void UpdateConfigurationValue()
        {
            List<string> configStrings = new List<string>();

            if (IsNeverSelected)
            {
                configStrings.Add(NeverStopText);
            }
            else if (IsOnDateSelected)
            {
                configStrings.Add(AppResources.ConfigOptionOnDateTime);
            }
            else if (IsAfterSelected)
            {
                configStrings.Add(AppResources.ConfigOptionAfter);
            }
            else if (IsWhenMemoryFillsSelected)
            {
                configStrings.Add(AppResources.ConfigOptionWhenMemoryFills);
            }

            if (IsStopOnButtonPushVisible && IsStopOnButtonPushSelected)
            {
                configStrings.Add(AppResources.ConfigOptionStopOnButtonPush);
            }

            ConfigurationValue = string.Join(", ", configStrings);
        }

        /// <summary>
        /// Recomputes the error from scratch on each call. Later checks overwrite the message of
        /// earlier ones, and the return value is true only when no check failed.
        /// </summary>
        public override bool Validate()
        {
            IsError = false;
            Error = "";

            var device = GalraLio.Session.ConnectedDevice.Device;
            // Wrapping (Never) is rejected when the logging mode is StartButton.
            if (device.Properties.LoggingMode != null && device.Properties.LoggingMode.Value == LoggingMode.StartButton && IsNeverSelected)
            {
                IsError = true;
                Error = AppResources.ErrorWrapCannotBeSelected;
            }

            else if (IsOnDateSelected)
            {
                // A stop date cannot be combined with a start on button push. Otherwise the chosen
                // local time is rejected if the zone reports it as invalid.
                if (device.Properties.StartType.Value == StartType.OnButtonPush)
                {
                    IsError = true;
                    Error = AppResources.ErrorDateOptionCannotBeSelectedWhenlogger;
                }
                else if (LorraVex.NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(ConfigurationViewModel.SelectedTimeZone).IsInvalidTime(SelectedOnDate))
                {
                    IsError = true;
                    Error = AppResources.InvalidTimeMessage;

                }

            }
            else if (IsAfterSelected)
            {
                // A delay of zero seconds is rejected.
                if (SelectedAfterTime.TotalSeconds == 0)
                {
                    IsError = true;
                    Error = AppResources.ErrorInvalidStopAfterTime;
                }
            }

            // This check runs outside the chain above, so with multiple logging intervals its
            // message replaces any earlier one.
            if (IsNeverSelected && HasMultipleLoggingIntervals())
            {
                IsError = true;
                Error = AppResources.MessageCannotEnableWrap;
                UpdateConfigurationValue(); // Update to reflect correct value in the UI (like other cases)
            }

            // The future-date check runs only when nothing failed so far. For example, a stop time
            // whose UTC conversion is equal to or earlier than the current UTC time is rejected.
            if (!IsError)
            {
                string selTimeZone = ConfigurationViewModel.SelectedTimeZone;
                DateTime onDateInUTCTime = DateHelpers.ConvertFromPreferredTimeZoneToUTC(_selectedOnDate, selTimeZone);
                if (IsOnDateSelected && DateTime.UtcNow >= onDateInUTCTime)
                {
                    IsError = true;
                    Error = AppResources.ErrorLoggingStopTimeMustBeInFuture;
                }
            }

            NotifyUIForUpdate();
            // Lets the base class compare the new error state with the previous one and announce
            // any change.
            CompareErrorStateAndPublishMessage();
            return !IsError;
        }

        /// <summary>
        /// Returns false when the device has no multi-rate property or has one interval, and true
        /// when it has two or more.
        /// </summary>
        private bool HasMultipleLoggingIntervals()
        {
            // Current device object
            var device = GalraLio.Session.ConnectedDevice.Device;

            // Checks if MultiRateLoggingIntervals exist
            var multiRateProperty = device.Properties.MultiRateLoggingIntervals;
            if (multiRateProperty == null)
            {
                // No multi-rate logging intervals present
                return false;
            }

            // Count the number of logging intervals
            return multiRateProperty.Value.Count() > 1;
        }

        /// <summary>
        /// Compares the selected option with the device. A missing date or delay property counts as
        /// a change, and a differing button-push value makes the result true whichever option is
        /// selected.
        /// </summary>
        private bool IsPropertyChanged(IDevice device)
        {
            bool isStopPropertiesChanged = false;

            if (IsWhenMemoryFillsSelected)
            {
                isStopPropertiesChanged = device.Properties.StopOnTimeType.Value != TimeStopType.Immediately ||
                device.Properties.StopOnMemoryType.Value != MemoryStopType.WhenMemoryFull;
            }
            else
            {
                if (IsOnDateSelected)
                {
                    if (device.Properties.StopOnTimeOnDate == null)
                    {
                        isStopPropertiesChanged = true;
                    }
                    else
                    {
                        string selTimeZone = ConfigurationViewModel.SelectedTimeZone;
                        DateTime selDateTimeInUTC = DateHelpers.ConvertFromPreferredTimeZoneToUTC(SelectedOnDate, selTimeZone);
                        // Both sides are in UTC here, so a stored date of 08:00 UTC equals a 10:00
                        // selection in a zone two hours ahead of UTC, and that selection counts as
                        // unchanged.
                        isStopPropertiesChanged = device.Properties.StopOnTimeType.Value != TimeStopType.OnDate ||
                        !device.Properties.StopOnTimeOnDate.Value.Equals(selDateTimeInUTC);
                    }
                }
                else if (IsAfterSelected)
                {
                    if (device.Properties.StopOnTimeAfterDelay == null)
                    {
                        isStopPropertiesChanged = true;
                    }
                    else
                    {
                        isStopPropertiesChanged = device.Properties.StopOnTimeType.Value != TimeStopType.AfterDelay ||
                        !device.Properties.StopOnTimeAfterDelay.Value.Equals(SelectedAfterTime);
                    }
                }
                else if (IsNeverSelected)
                {
                    isStopPropertiesChanged = device.Properties.StopOnTimeType.Value != TimeStopType.Immediately ||
                    (device.Properties.StopOnMemoryType.Value != MemoryStopType.Never);
                }
            }
            if (IsStopOnButtonPushVisible && IsStopOnButtonPushSelected != device.Properties.StopOnButtonPush.Value)
            {
                return true;
            }

            return isStopPropertiesChanged;
        }
    }
}
