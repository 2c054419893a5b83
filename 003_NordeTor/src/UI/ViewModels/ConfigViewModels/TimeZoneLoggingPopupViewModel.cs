/*
 * Backs a popup that lists time zones and either writes the chosen one into the configuration view
 * model's shared selection or only reports it through caller callbacks. The constructor builds a
 * localized id-to-name list, adds the initial id if the system knows it but the list lacks it,
 * sorts the list by display name and checks the initial row. TimeZoneSelected moves the check
 * mark. SaveTapped reads the checked row and, when opened from configuration, assigns
 * SelectedTimeZone, whose setter converts the device's dated start and stop before storing the id.
 * It then calls the save callback and records an analytics event.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using NordeTor.Helpers;
using LorraVex;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using NordeTor.UI.Converters;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;
using ConfigViewModel = NordeTor.UI.ViewModels.DeviceDetails.ConfigurationViewModel;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using LorraVex.Devices;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class TimeZoneLoggingPopupViewModel : ConfigViewCellViewModel
    {
        /// <summary>
        /// When true, a save updates the shared selection and converts the device dates. When
        /// false, the choice only reaches the callbacks.
        /// </summary>
        private readonly bool _isFromConfiguration;
        private readonly Action<string> _saveAction;
        private readonly Action<string> _cancelAction;
        /// <summary>
        /// The getter creates this lazily, so TimeZones is never null before the constructor fills
        /// it.
        /// </summary>
        private ObservableCollection<IOptionItem>? _timeZones;

        public string SelectedTimeZone
        {
            // ConfigViewModel is a type alias, so the selection is a static member shared by every
            // popup and by the configuration screen.
            get => ConfigViewModel.SelectedTimeZone;
            set
            {
                if (_isFromConfiguration)
                {
                    IDevice device = GalraLio.Session.ConnectedDevice.Device;
                    // Re-assigning the same id skips the date conversions.
                    if (string.Compare(value, ConfigViewModel.SelectedTimeZone) != 0)
                    {
                        if (device.Properties.StartType.Value == StartType.OnDate)
                        {
                            // The stored UTC start date goes into the old zone, then from the new
                            // zone back to UTC. This has to run before the shared id is
                            // overwritten below, because it reads the old zone.
                            DateTime x = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(
                                device.Properties.StartOnDate.Value, ConfigViewModel.SelectedTimeZone);
                            DateTime value2 = DateHelpers.ConvertFromSourceToTarget(x, value, TimeZoneInfo.Utc.Id);
                            device.Properties.StartOnDate.Value = value2;
                        }

                        // The stop date is treated the same way, but only when the stop type is by
                        // date.
                        if (device.Properties.StopOnTimeType.Value == TimeStopType.OnDate)
                        {
                            DateTime x2 = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(
                                device.Properties.StopOnTimeOnDate.Value, ConfigViewModel.SelectedTimeZone);
                            DateTime value3 = DateHelpers.ConvertFromSourceToTarget(x2, value, TimeZoneInfo.Utc.Id);
                            device.Properties.StopOnTimeOnDate.Value = value3;
                        }
                    }
                }

                ConfigViewModel.SelectedTimeZone = value;
            }
        }

        public ObservableCollection<IOptionItem> TimeZones
        {
            get => _timeZones ??= [];
            set => SetProperty(ref _timeZones, value);
        }

        public ICommand TimeZoneSelectedCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        public ICommand SaveCommand { get; set; }

        public TimeZoneLoggingPopupViewModel(Dictionary<string, object> config,
            List<IDeviceProperty> deviceProperties, bool isFromConfiguration, string initialSelection = "",
            Action<string>? saveAction = null, Action<string>? cancelAction = null) : base(config, deviceProperties)
        {
            _isFromConfiguration = isFromConfiguration;
            SaveCommand = new Command(SaveTapped);
            CancelCommand = new Command(CancelTapped);
            _saveAction = saveAction;
            _cancelAction = cancelAction;

            IDictionary<string, string> timeZoneNames =
                TimeZoneNamesHelper.GetTimeZoneNamesByLanguageNames(Bootstrapper.Container
                    .GetInstance<ILocalize>().GetCurrentCultureInfo()
                    .TwoLetterISOLanguageName, true);

            // Keys are zone ids, and the initial id is looked up only when the localized list
            // lacks it.
            if (!timeZoneNames.Any(c => c.Key == initialSelection))
            {
                TimeZoneInfo? timeZone = null;
                try
                {
                    // An empty id is not looked up and leaves timeZone null.
                    timeZone = string.IsNullOrEmpty(initialSelection) ? null : TimeZoneInfo.FindSystemTimeZoneById(initialSelection);
                }
                catch (TimeZoneNotFoundException)
                {
                    // An unknown id is not added; the list is shown without it.
                }
                // A zone is added only if no row already shows the same display name, which avoids
                // two rows with identical text. Add cannot hit a duplicate key here, because the
                // key was just checked to be absent.
                if (timeZone != null && !timeZoneNames.Any(c => c.Value == timeZone.DisplayName))
                {
                    timeZoneNames.Add(timeZone.Id, timeZone.DisplayName);
                }
            }

            // Rows are sorted by display name, not id. Each row keeps the id in Value and the
            // display name in Option and OptionKey.
            timeZoneNames.OrderBy(c => c.Value)
                .ToList()
                .ForEach(obj =>
                {
                    string initSelection = initialSelection;
                    string value = obj.Value;
                    string key = obj.Key;
                    TimeZones.Add(new OptionItem()
                    {
                        IsCheckVisible = initialSelection != null && obj.Key == initSelection,
                        Option = value,
                        OptionKey = value,
                        Value = key
                    });
                });
            TimeZoneSelectedCommand = new Command(TimeZoneSelected);

            // With no message, this shows the shared selection when the popup was opened from
            // configuration.
            UpdateValues();
        }

        private void TimeZoneSelected(object item)
        {
            if (item != null)
            {
                IOptionItem? selectedoption = item as IOptionItem;

                // Rows are compared by reference, so afterwards only the selected row is checked.
                // An item that is not an IOptionItem gives null and clears every check.
                TimeZones.ForEach(x => x.IsCheckVisible = x == selectedoption);
            }
        }

        public override void SaveProperty()
        {
            // Uses the same path as the Save button, so a configuration save commits the popup's
            // checked row.
            SaveTapped(null);
        }

        public override bool Validate()
        {
            return true;
        }

        private void CancelTapped(object obj)
        {
            // Passes the shared stored zone, not the row checked in the popup.
            _cancelAction?.Invoke(SelectedTimeZone);
        }

        private void SaveTapped(object? obj)
        {
            var selectedOption =
                TimeZones.FirstOrDefault(timeZoneInfo => timeZoneInfo.IsCheckVisible);

            // With nothing checked, saving does nothing: no callback and no event.
            if (selectedOption is null)
            {
                return;
            }

            var selectedTimeZone = (string) selectedOption.Value!;

            if (_isFromConfiguration)
            {
                // Going through the setter converts the device's dated start and stop before the
                // new id is stored.
                SelectedTimeZone = selectedTimeZone;
            }

            _saveAction?.Invoke(selectedTimeZone);
            var eventProperties = new Dictionary<string, object>
                {{"timeZone", selectedTimeZone}};
            // Records an analytics event that carries the chosen id under "timeZone".
            BaseViewModel.RecordMixpanelEvent("HC_Data_File_Selected_Timezone", "Unknown", eventProperties);
        }

        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null)
        {
            // An empty UniqueStr skips the device check, so such a cell accepts updates for any
            // connected device.
            if (!string.IsNullOrEmpty(UniqueStr))
            {
                if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
                {
                    return;
                }
            }

            if (message is not null)
            {
                // Any message that names a changed key is ignored, and only keyless messages
                // refresh the value.
                if (!string.IsNullOrEmpty(message.KeyChanged))
                {
                    return;
                }
            }

            if (_isFromConfiguration)
            {
                ConfigurationValue = SelectedTimeZone;
            }
        }
    }
}
