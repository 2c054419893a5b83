/*
 * Backs a popup for choosing how the connected device starts logging: either one of the options
 * listed in the "StartLogging" config entry, or a start on a chosen local date and time.
 * SetDefaultValues builds the option list from config, checks the option that matches the device's
 * current start type, and seeds the date and time pickers. UpdateValues then syncs the view from
 * the device. Selecting an option or picking a time goes through SaveProperty, which runs Validate
 * and writes StartType, and StartOnDate when needed, back to the device. Dates are shown in
 * ConfigurationViewModel.SelectedTimeZone and stored on the device in UTC.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using LightInject;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Converters;
using NordeTor.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels
{
public class StartLoggingPopupViewModel : ConfigViewCellViewModel
{
    #region Fields

    private readonly AnalyticsDispatcher _analyticsDispatcher;
    /// <summary>
    /// Last state/event flag received through UpdateStateEventStatus; while it is true, the option
    /// with value 1 is kept disabled.
    /// </summary>
    private bool _isEventStateOptionSelected;
    private TimeSpan _maximumTime;
    private DateTime _maximumDate;
    private TimeSpan _minimumTime;
    private DateTime _selectedDate;
    private TimeSpan _selectedTime;
    private bool _isOnDateSelected;
    private ObservableCollection<IOptionItem> _startLoggingOptions;

    #endregion

    #region Constructor

    public StartLoggingPopupViewModel(
        Dictionary<string, object> config,
        List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
    {
        #region Dependency Injection setup

        // Resolved once here and used only by SaveProperty to record an event after a change has
        // been written to the device.
        _analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();

        _deviceSerialNumber = GalraLio.Session.ConnectedDevice.Device
            .Properties.SerialNumber.Value;

        // The time-of-day bounds cover a whole day, 00:00:00 to 23:59:59.
        MaximumTime = new TimeSpan(23, 59, 59);
        // MaximumDate is in UTC and is fixed when the popup is created, so it does not move
        // forward while the popup stays open. Validate converts the chosen start to UTC before
        // comparing it with this value.
        MaximumDate = DateTime.UtcNow.AddDays(194);
        MinimumTime = new TimeSpan(00, 00, 00);

        #endregion

        #region Command(s)

        StartLoggingOptionCommand = new Command<IOptionItem>(
            new Action<IOptionItem>(StarLoggingOptionSelected));

        #endregion

        IsOnDateSelected = false;

        /* Subscribe to messages fired by other viewmodels here */
        Messenger.Current.Subscribe<UpdateStateEventStatus>(OnUpdateStateEventStatus);

        // SetDefaultValues ends by calling UpdateValues with no message, so the checked option and
        // the pickers reflect the device as soon as construction finishes.
        SetDefaultValues();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the maximum time.
    /// </summary>
    public TimeSpan MaximumTime
    {
        get
        {
            return _maximumTime;
        }

        set
        {
            SetProperty(ref _maximumTime, value);
        }
    }

    /// <summary>
    /// Gets or sets the maximum date.
    /// </summary>
    public DateTime MaximumDate
    {
        get
        {
            return _maximumDate;
        }

        set
        {
            SetProperty(ref _maximumDate, value);
        }
    }

    /// <summary>
    /// Gets or sets the minimum time.
    /// </summary>
    public TimeSpan MinimumTime
    {
        get
        {
            return _minimumTime;
        }

        set
        {
            SetProperty(ref _minimumTime, value);
        }
    }

    /// <summary>
    /// Gets or sets the selected date.
    /// </summary>
    public DateTime SelectedDate
    {
        get
        {
            return _selectedDate;
        }

        set
        {
            SetProperty(ref _selectedDate, value);
        }
    }

    public TimeSpan SelectedTime
    {
        get
        {
            return _selectedTime;
        }

        set
        {
            SetProperty(ref _selectedTime, value);
        }
    }

    public bool IsOnDateSelected
    {
        get
        {
            return _isOnDateSelected;
        }

        set
        {
            SetProperty(ref _isOnDateSelected, value);
        }
    }

    public ObservableCollection<IOptionItem> StartLoggingOptions
    {
        get
        {
            return _startLoggingOptions;
        }

        set
        {
            SetProperty(ref _startLoggingOptions, value);
        }
    }

    /// <summary>
    /// The display name is computed for the selected date plus time, not for now, so a zone whose
    /// name depends on the date follows the chosen start moment. The text is localised to the
    /// current culture's two-letter language code.
    /// </summary>
    public string PresentTimeZone
    {
        get
        {
            var languageCode = Bootstrapper.Container.GetInstance<ILocalize>().GetCurrentCultureInfo().TwoLetterISOLanguageName;
            return TimeZoneNamesHelper.GetDisplayNameForTimeZone(ConfigurationViewModel.SelectedTimeZone, languageCode, SelectedDate + SelectedTime);
        }
    }

    public ICommand StartLoggingOptionCommand { get; set; }

    #endregion

    private string _deviceSerialNumber = string.Empty;

    #region Event Handlers

    /// <summary>
    /// Receives a message letting us know whether the user has enabled or disabled
    /// state/event recording, and updates the Start Logging picker options accordingly (if necessary).
    /// </summary>
    /// <param name="msg">Message message</param>
    private void OnUpdateStateEventStatus(UpdateStateEventStatus msg)
    {
        // Becomes false only when the option with value 1 was checked and has just been disabled.
        // That is what triggers the fallback below.
        bool ipaIsChecked = true;
        _isEventStateOptionSelected = msg.IsStateEventSelected;
        if (StartLoggingOptions != null)
        {
            foreach (var option in StartLoggingOptions)
            {
                if ((int)option.Value == 1)
                {
                    // Enabling follows the message: the option is disabled when state/event
                    // recording is on and re-enabled when it is off, but it is never re-checked
                    // automatically.
                    option.OptionEnabled = !_isEventStateOptionSelected;

                    if (!option.OptionEnabled && option.IsCheckVisible)
                    {
                        ipaIsChecked = option.IsCheckVisible = false;
                    }
                }
            }

            // If the checked option was disabled, fall back to the option with value 0
            if (_isEventStateOptionSelected && !ipaIsChecked)
            {
                foreach (var option in StartLoggingOptions)
                {
                    if ((int)option.Value == 0)
                    {
                        option.IsCheckVisible = true;
                    }
                    else
                    {
                        option.IsCheckVisible = false;
                    }
                }

                // Save value to config here since we can't with SetDefaultValues
                SaveProperty();
            }

            // Mirrors the checked option's display text. It is null if no option is checked.
            ConfigurationValue = StartLoggingOptions.FirstOrDefault(s => s.IsCheckVisible)?.Option;
        }
    }

    #endregion

    #region Base Implementation Region

    /// <summary>
    /// Sets the default values.
    /// </summary>
    public override void SetDefaultValues()
    {
        // The device's current start type decides which config option starts checked.
        var startType = (StartType)GalraLio.Session.ConnectedDevice
            .Device.Properties.StartType.Value;

        var startLoggingOptions = Config["StartLogging"];

        var optionItems = new ObservableCollection<IOptionItem>();

        // Each config entry is expected to be a dictionary with a "Name" resource key and a
        // numeric "Value". The name is localised for display and kept as OptionKey. The value is
        // matched against the start type cast to int.
        foreach (var data in startLoggingOptions as List<object>)
        {
            var option = (data as Dictionary<string, object>)["Name"] as string;

            var resource = ResourceLoader.GetResource(option);

            var value = int.Parse((data as Dictionary<string, object>)["Value"].ToString());

            var isOptionVisible = false;
            if ((int)startType == int.Parse(value.ToString()))
            {
                isOptionVisible = true;
                // Only this branch sets IsOnDateSelected here. It is never cleared in this method,
                // but UpdateValues, called at the end, sets it from the device either way.
                if (startType == StartType.OnDate)
                {
                    IsOnDateSelected = true;
                }
            }

            optionItems.Add(new OptionItem
            {
                IsCheckVisible = isOptionVisible,
                Option = resource,
                OptionKey = option,
                Value = value
            });
        }

        // The whole collection is replaced rather than edited in place, so bindings receive one
        // property change.
        StartLoggingOptions = optionItems;

        base.SetDefaultValues();

        var currentDate =
            DateHelpers.ConvertFromUTCDateToPreferredTimeZone(DateTime.UtcNow, ConfigurationViewModel.SelectedTimeZone);

        // The default start comes from DateHelpers.SetTopOfnHour with n = 1 in the selected zone,
        // and is then split into a time of day and a date at midnight. For example, a result of
        // 14:00 on some day gives SelectedTime 14:00 and SelectedDate 00:00 on that same day.
        currentDate = DateHelpers.SetTopOfnHour(currentDate, 1, ConfigurationViewModel.SelectedTimeZone);

        SelectedTime = currentDate.TimeOfDay;

        // Uses the field just set through SelectedTime, so the subtraction removes exactly the
        // time part.
        SelectedDate = currentDate - _selectedTime;

        UpdateValues();
    }

    /// <summary>
    /// Saves the property.
    /// </summary>
    public override void SaveProperty()
    {
        // Nothing reaches the device unless validation passes. The UI is still notified in every
        // case.
        if (Validate())
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            // When the date option is active, the value written is 4 whatever option is checked.
            // Otherwise it is the checked option's value, and First throws if no option is
            // checked.
            var selectedVal = !IsOnDateSelected
                ? StartLoggingOptions.First(s => s.IsCheckVisible).Value.ToString()
                : "4";

            // Skips the write, the message and the analytics event when the device already holds
            // the same start type and, for OnDate, the same UTC start.
            if (IsPropertyChanged(device, selectedVal))
            {
                device.Properties.StartType.Value = (StartType)int.Parse(selectedVal);

                if (IsOnDateSelected)
                {
                    SaveOnDateInProperty(device);
                }

                // Other view models listen for this key. NeedsUpdate in this class reacts only to
                // "StopType.MemoryOption".
                GalraLio.AppMessenger.Publish(
                    new DeviceConfigurationValuesUpdatedMessage("StartType", null));

                ConfigurationValue = StartLoggingOptions.First(s => s.IsCheckVisible).Option;
                _analyticsDispatcher.RecordEvent("Start_Option", new Dictionary<string, string>{{"Scene", "Config"}});
            }
        }

        NotifyUIForUpdate();
    }

    private void StarLoggingOptionSelected(IOptionItem optionItem)
    {
        // Disabled options, such as value 1 while state/event recording is on, ignore taps
        // entirely.
        if (!optionItem.OptionEnabled)
        {
            return;
        }

        // Only the on-date flag is changed here. Which option is checked is settled by
        // SaveProperty and later refreshes.
        IsOnDateSelected = (int)optionItem.Value == 4;

        SaveProperty();
    }

    /// <summary>
    /// Called when time picker has a selected value
    /// </summary>
    public void TimePicked()
    {
        // The picked date and time are already bound to SelectedDate and SelectedTime. Saving
        // validates them and writes them to the device if they changed.
        SaveProperty();
    }

    /// <summary>
    /// Decides whether UpdateValues should go on for a given message. Only a memory-option change
    /// counts. If the popup is already in error it tries a full save, which re-validates and writes
    /// if the error is gone; otherwise it only re-validates, since that change can make the checked
    /// start option invalid.
    /// </summary>
    private bool NeedsUpdate(DeviceConfigurationValuesUpdatedMessage message)
    {
        // When the memory option changes, the selected start option may become invalid,
        // so we need to validate on that.
        if (message is not null 
            && !string.IsNullOrEmpty(message.KeyChanged)
            && message.KeyChanged == "StopType.MemoryOption")
        {
            if (IsError)
            {
                SaveProperty();
            }
            else
            {
                Validate();
            }
            return true;
        }
        return false;
    }

    public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null)
    {

        // If the received message is for a different device, don't update values
        if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}" +
                         $"-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
        {
            return;
        }

        // A null message, as sent from SetDefaultValues, always runs the full refresh. Any other
        // message runs it only if NeedsUpdate accepts it.
        if (message is not null 
            && !NeedsUpdate(message))
        {
            return;
        }

        if (StartLoggingOptions == null || !StartLoggingOptions.Any())
        {
            return;
        }

        var device = GalraLio.Session.ConnectedDevice.Device;
        var currentDate = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(DateTime.UtcNow,
            ConfigurationViewModel.SelectedTimeZone);

        // Fallback start used when the device has no stored date or its stored date is not later
        // than now.
        var defaultDate = DateHelpers.SetTopOfnHour(currentDate, 1, ConfigurationViewModel.SelectedTimeZone);

        /*
         * Set isCheckVisible false for every option, then check the option
         * that matches the device's start type.
         */
        StartLoggingOptions.ForEach(s => s.IsCheckVisible = false);
        var tzId = ConfigurationViewModel.SelectedTimeZone;
        
        // Handle the date/time designated and pending start types
        if (device.Properties.StartType.Value == StartType.OnDate
            || device.Properties.StartType.Value == StartType.Pending)
        {
            IsOnDateSelected = true;
            if (device.Properties.StartOnDate is not null)
            {
                var dateInLocal = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(device.Properties.StartOnDate.Value,
                    tzId);
                // A stored start in the past is replaced by the default. For example, a stored
                // 09:00 when it is now 10:30 local falls back to the SetTopOfnHour result.
                defaultDate = dateInLocal.CompareTo(currentDate) > 0 ? dateInLocal : defaultDate;
            }

            SelectedTime = defaultDate.TimeOfDay;
            SelectedDate = defaultDate - SelectedTime;
            // Writes the possibly adjusted start back to the device property, but without
            // publishing a change message.
            SaveOnDateInProperty(device);
        }
        else
        {
            IsOnDateSelected = false;
        }

        // The option whose value equals the device start type, cast to int, becomes the only
        // checked one. Because every option was unchecked above, the First call below throws if
        // none matches.
        var startTypeOption = StartLoggingOptions.FirstOrDefault(s => (int)device.Properties.StartType.Value ==
                                                                      int.Parse(s.Value.ToString()));

        if (startTypeOption is not null)
        {
            startTypeOption.IsCheckVisible = true;
        }

        ConfigurationValue = StartLoggingOptions.First(s => s.IsCheckVisible).Option;
    }

    public override bool Validate()
    {
        // Error state is rebuilt from scratch on every call, and later checks overwrite earlier
        // messages.
        IsError = false;
        Error = "";

        var selectedDateTime = SelectedDate + SelectedTime;
        var currentDateTime =
            DateHelpers.ConvertFromUTCDateToPreferredTimeZone(DateTime.UtcNow,
                ConfigurationViewModel.SelectedTimeZone);

        var device = GalraLio.Session.ConnectedDevice.Device;
        // When stopping on full memory is configured, a checked option with value 2 is rejected
        // while its text stays shown as the configuration value.
        if (device.Properties.StopOnTimeType is not null && device.Properties.StopOnTimeType.Value == TimeStopType.OnMemoryFull)
        {
            if (StartLoggingOptions.Any(s => s.IsCheckVisible))
            {
                if (int.Parse(StartLoggingOptions.First(s => s.IsCheckVisible).Value.ToString()) == 2)
                {
                    IsError = true;
                    Error = AppResources.ErrorButtonPushOptionCannotStopTime;
                    ConfigurationValue = StartLoggingOptions.First(s => s.IsCheckVisible).Option;
                }
            }
        }

        // Date checks run only in on-date mode and only if the option check passed.
        if (!IsError && IsOnDateSelected)
        {
            // Both sides are local times in the selected zone. Equal times count as not in the
            // future.
            if (currentDateTime >= selectedDateTime)
            {
                IsError = true;
                Error = AppResources.ErrorLoggingStartTimeMustBeInFuture;
            }
            else if (NorsaFen.Current.GetInstance<ITimeZoneService>()
                         .GetTimeZoneInfoById(ConfigurationViewModel.SelectedTimeZone)
                         .IsInvalidTime(selectedDateTime))
            {
                IsError = true;
                Error = AppResources.InvalidTimeMessage;
            }

            selectedDateTime = DateHelpers.ConvertFromPreferredTimeZoneToUTC(selectedDateTime,
                ConfigurationViewModel.SelectedTimeZone);

            // This check runs even after the future or invalid-time checks fail, so its message
            // can replace theirs. The limit is shown converted to the selected zone, with its
            // abbreviation.
            if (selectedDateTime > MaximumDate)
            {
                var maximumTime = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(MaximumDate,
                    ConfigurationViewModel.SelectedTimeZone);
                var timeZoneAbbr = NorsaFen.Current.GetInstance<ITimeZoneService>()
                    .GetTimeZoneAbbrivationById(ConfigurationViewModel.SelectedTimeZone, maximumTime);

                IsError = true;
                Error = string.Format(AppResources.StartOnDateTimeMaxErrorMessage,
                    maximumTime.ToString("MM/dd/yyyy HH:mm:ss") + " " + timeZoneAbbr);
            }
        }

        NotifyUIForUpdate();
        // Called after every validation so other listeners learn about changes to the error state.
        CompareErrorStateAndPublishMessage();

        return !IsError;
    }

    /// <summary>
    /// Combines the date and time pickers, converts the result from the selected zone to UTC, and
    /// stores it. If the device has no StartOnDate property yet, a configurable
    /// "StartType.DateTime" property is created.
    /// </summary>
    private void SaveOnDateInProperty(IDevice device)
    {
        var startOnDate = SelectedDate + SelectedTime;
        startOnDate = DateHelpers.ConvertFromPreferredTimeZoneToUTC(startOnDate,
            ConfigurationViewModel.SelectedTimeZone);

        if (device.Properties.StartOnDate is null)
        {
            device["StartType.DateTime"] =
                DevicePropertyBuilder.Build("StartType.DateTime", startOnDate, PropertyType.Configurable);
        }
        else
        {
            device.Properties.StartOnDate.Value = startOnDate;
        }
    }

    /// <summary>
    /// Returns false only when the device already has this start type and, for OnDate, a stored UTC
    /// start equal to the selected one. A missing StartType, a different type, or a missing or
    /// different date all count as changed.
    /// </summary>
    private bool IsPropertyChanged(IDevice device, string selectedVal)
    {
        if (device.Properties.StartType is not null &&
            (int)device.Properties.StartType.Value == int.Parse(selectedVal))
        {
            if (device.Properties.StartType.Value == StartType.OnDate)
            {
                if (device.Properties.StartOnDate is null)
                {
                    return true;
                }

                var startOnDate = SelectedDate + SelectedTime;
                startOnDate =
                    DateHelpers.ConvertFromPreferredTimeZoneToUTC(startOnDate,
                        ConfigurationViewModel.SelectedTimeZone);
                return !device.Properties.StartOnDate.Value.Equals(startOnDate);
            }

            return false;
        }

        return true;
    }

    #endregion
}
}
