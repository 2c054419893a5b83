/*
 * Backs the popup that edits a water-depth logger's reference water level and water density. It
 * can work against the live connected device or against an opened data file. On construction it
 * builds unit and density options from the config dictionary and fills the fields from the device
 * properties. UpdateValues refreshes them again when configuration messages arrive. Text-change
 * commands validate the two numbers against per-unit ranges. SaveProperty converts the values to
 * SI, asks the device how water-level alarms must move, and confirms any alarm change with the
 * user. It then writes the device properties and closes the popup, refreshes the data file, or
 * starts a reference-level calibration that CalibrationStatusHandler finishes.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Utilities;
using NordeTor.UI.Services.NavigationService;
using System.Globalization;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.BL.Helpers;
using NordeTor.UI.ViewModels.HoboFileViewer;
using System.Threading.Tasks;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Models;
using Microsoft.Maui.Controls.Shapes;
using NordeTor.UI.Services.AnalyticsService;
using LorraVex.Devices;
using NordeTor.UI.Converters;
using LorraVex.Sensors;
using LorraVex.Devices.Calibration;
using LorraVex;
using LorraVex.Common;
using LorraVex.Utilities;
using LorraVex.Devices.Calibration.WaterDepth;
using LorraVex.HOBO;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    using Command = NordeTor.UI.Utilities.Command;

    public class WaterParameterPopupViewModel : ConfigViewCellViewModel
    {
        /// <summary>
        /// Guard for OnSelectReferenceTime. It is true while NavigateToAsync is pending, so
        /// repeated taps don't open the reference-time popup twice.
        /// </summary>
        bool isReferenceTimeSelectionInProcess = false;
        /// <summary>
        /// Set once by the constructor. It decides whether a confirmed save starts a calibration.
        /// It is also passed to UpdateWaterLevelAlarms together with the data-file view flag.
        /// </summary>
        private readonly bool isCalibrating;
        private readonly AnalyticsDispatcher _analyticsDispatcher;
        private string _waterDepthSensorName;
        private WaterDepth2ESensor _waterDepthSensor;
        /// <summary>
        /// Preset densities as (label, kg/m³) pairs in SI. The labels double as OptionKey for
        /// matching list items. A value of 0 marks the temperature-adjusted preset, which is shown
        /// with its label only and saves 0 as the density. The first entry is the one
        /// GenerateWaterDensities may drop.
        /// </summary>
        private (string, float)[] _waterLevelDensities;
        /// <summary>
        /// Reference water level bounds. The metre pair is checked when the reference unit is SI,
        /// and the feet pair otherwise. The same numbers feed the range text in
        /// RangeValueForWaterLevel.
        /// </summary>
        private const float _minimumReferenceWaterLevelInM = -540.00f;
        private const float _maximumReferenceWaterLevelInM = 3600.00f;
        private const float _minimumReferenceWaterLevelInfeet = -1800.00f;
        private const float _maximumReferenceWaterLevelInFeet = 12000.00f;
        /// <summary>
        /// Density bounds, in kg/m³ for SI and in the imperial unit otherwise, chosen by
        /// IsWaterDensityInSi. For example, a manual 1600 in SI fails, while 1600 in imperial fails
        /// too because it is above 90.
        /// </summary>
        private const float _minimumWaterDensityInKgm = 500.00f;
        private const float _maximumWaterDensityInKgm = 1500.00f;
        private const float _minimumWaterDensityInFtlb = 30.00f;
        private const float _maximumWaterDensityInFtlb = 90.00f;
        /// <summary>
        /// Decimal places used to round preset densities and the device density. Both sides of the
        /// equality test that checks a preset must be rounded the same way to match.
        /// </summary>
        private const int NumberOfDecimalPlaces = 3;
        private const int NumberOfDecimalPlacesForWaterLevel = 4;
        public bool IsWaterLevelError { get => _isWaterLevelError; set => SetProperty(ref _isWaterLevelError, value); }
        public bool IsWaterDensityError { get => _isWaterDensityError; set => SetProperty(ref _isWaterDensityError, value); }
        public string WaterLevelErrorMessage { get => _waterLevelErrorMessage; set => SetProperty(ref _waterLevelErrorMessage, value); }
        public string WaterDensityErrorMessage { get => _waterDensityErrorMessage; set => SetProperty(ref _waterDensityErrorMessage, value); }
        /// <summary>
        /// Option lists built from the "ReferenceLevelUnits" and "WaterDensityUnits" config
        /// entries. Exactly one item is checked by UpdateValues. The checked item, or the first
        /// item's check state, decides SI versus imperial throughout this class.
        /// </summary>
        public ObservableCollection<IOptionItem> ReferenceWaterLevelUnits { get => _referenceWaterLevelUnits; set => SetProperty(ref _referenceWaterLevelUnits, value); }
        public ObservableCollection<IOptionItem> WaterDensityUnits { get => _waterDensityUnits; set => SetProperty(ref _waterDensityUnits, value); }
        public ObservableCollection<IOptionItem> WaterDensities { get => _waterDensities; set => SetProperty(ref _waterDensities, value); }

      /// <summary>
      /// Raw text of the reference level in the selected unit. It is parsed with float.TryParse by
      /// the validators and by GetWaterLevelValueTobeSaved.
      /// </summary>
      public string ReferenceWaterLevelValue
        {
            get => referenceWaterLevelValue;
            set => SetProperty(ref referenceWaterLevelValue, value);
        }

        public string ReferenceWaterLevelSuffix
        {
            get => referenceWaterLevelSuffix;
            set => SetProperty(ref referenceWaterLevelSuffix, value);
        }

        /// <summary>
        /// Manual density text. It is only meaningful when IsManualWaterDensity is true. When the
        /// text is non-empty, GetWaterDensityValueToBeSaved prefers it over any checked preset.
        /// </summary>
        public string WaterDensityValue
        {
            get => waterDensityValue;
            set => SetProperty(ref waterDensityValue, value);
        }

        public string WaterDensitySuffix
        {
            get => waterDensitySuffix;
            set => SetProperty(ref waterDensitySuffix, value);
        }

        /// <summary>
        /// Display text for the reference time, "MM/dd/yyyy HH:mm:ss" plus the selected time zone's
        /// standard name. It is empty outside data-file view mode.
        /// </summary>
        public string ReferenceTime
        {
            get => _referenceTime;
            set => SetProperty(ref _referenceTime, value);
        }

        public List<IOptionItem> ReferenceTimes { get => _referenceTimes; set => SetProperty(ref _referenceTimes, value); }

        /// <summary>
        /// True when no preset matches the density, so the user types the value instead. Picking a
        /// preset or refreshing values turns it off. UpdateManualWaterDensityValue turns it back on
        /// when nothing matches.
        /// </summary>
        public bool IsManualWaterDensity
        {
            get => isManualWaterDensity;
            set => SetProperty(ref isManualWaterDensity, value);
        }

        /// <summary>
        /// Preset label format. 1025.005 renders as "1025.005" followed by the unit suffix, and
        /// 1000 renders as "1000" because the trailing # digits drop.
        /// </summary>
        string _waterDensityStringFormat = "{0:0.###} {1:S}";
        /// <summary>
        /// Formats with one to three decimals. For example, 1000 gives "1000.0" and 1009.996 stays
        /// "1009.996". It is used for imperial levels, the manual density text and the range
        /// messages.
        /// </summary>
        string _decimalStringFormat = "0.0##";

        /// <summary>
        /// SI reference levels keep up to four decimals. For example, 1.23456 gives "1.2346".
        /// </summary>
        string _decimalStringFormatForSiWaterLevel = "0.0###";

        /// <summary>
        /// Shows the file name returned by the viewer's file picker. It starts as a resource label
        /// until a non-empty name comes back.
        /// </summary>
        public string SelectedHoboFileName
        {
            get => _selectedHoboFileName;
            set => SetProperty(ref _selectedHoboFileName, value);
        }

        public ICommand WaterLevelValidationCommand { get; set; }
        public ICommand WaterDensityValidationCommand { get; set; }
        public ICommand ReferenceWaterLevelUnitSelectedCommand { get; set; }
        public ICommand WaterDensityUnitSelectedCommand { get; set; }
        public ICommand WaterDensitySelectedCommand { get; set; }
        public ICommand OpenExternalHoboFileCommand { get; set; }
        public ICommand SaveReferenceTime { get; set; }
        public ICommand CancelReferenceTimeSelection { get; set; }
        public ICommand ReferenceTimeSelectedCommand { get; set; }
        public ICommand SelectReferenceTimeCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand SaveCommand { get; set; }

        private bool _isWaterLevelError = false;
        private bool _isWaterDensityError = false;
        private string _waterLevelErrorMessage;
        private string _waterDensityErrorMessage;
        private ObservableCollection<IOptionItem> _referenceWaterLevelUnits;
        private ObservableCollection<IOptionItem> _waterDensityUnits;
        private ObservableCollection<IOptionItem> _waterDensities;
        private string referenceWaterLevelValue;
        private string referenceWaterLevelSuffix;
        private string waterDensityValue;
        private string waterDensitySuffix;
        string _referenceTime;
        List<IOptionItem> _referenceTimes;
        bool isManualWaterDensity;
        string _selectedHoboFileName;
        /// <summary>
        /// Reference-time selection shared across the save path. GetReferenceTime and
        /// OnReferenceTimeSaved set the time. The option is read by SaveProperty for pressure and
        /// by SaveWaterParameterProperties for the stored offset, and CancelTapped clears it.
        /// </summary>
        public DateTime currentSelectedReferenceTime;
        public IOptionItem currentSelectedReferenceTimeOption = null;

        /// <summary>
        /// Order matters here. The option collections and the sensor helper must exist before the
        /// Generate calls. The unit lists must be filled before UpdateValues, which checks one unit
        /// in each list and then recomputes densities in that unit.
        /// </summary>
        public WaterParameterPopupViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties, bool isCalibrating = false)
            : base(config, deviceProperties)
        {
            this.isCalibrating = isCalibrating;

            // The analytics dispatcher is resolved from the container once.
            // SaveWaterParameterProperties tolerates it being null.
            _analyticsDispatcher = Utilities.Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();

            ReferenceWaterLevelUnitSelectedCommand = new Command(OnReferenceWaterLevelUnitChanged);
            WaterDensityUnitSelectedCommand = new Command(OnWaterDensityUnitChanged);
            WaterDensitySelectedCommand = new Command(OnWaterDensityChanged);
            SaveReferenceTime = new AsyncCommand(OnReferenceTimeSaved);
            CancelReferenceTimeSelection = new AsyncCommand(OnReferenceSelectionCancelled);
            SelectReferenceTimeCommand = new AsyncCommand(OnSelectReferenceTime);
            ReferenceTimeSelectedCommand = new Command(OnReferenceSelected, false);
            OpenExternalHoboFileCommand = new AsyncCommand(OnOpenExternalHoboFileSelected);
            WaterLevelValidationCommand = new Command(ValidateWaterLevelOnTextChange);
            WaterDensityValidationCommand = new Command(ValidateWaterDensityOnTextChange);
            CancelCommand = new Command(CancelTapped, handleTapEventWhileProcessing: false);
            SaveCommand = new Command(SaveTapped, handleTapEventWhileProcessing: false);

            // Labels come from resources, so they follow the current UI language. They also serve
            // as the keys that UpdateWaterDensities and OnWaterDensityUnitChanged use to find
            // existing items.
            _waterLevelDensities = new[] {
                ( AppResources.LabelFreshWaterAdjustedForTemp, 0f ),
                ( AppResources.LabelFreshWater, 1000.0f ),
                ( AppResources.LabelSaltWater, 1025.005f ),
                ( AppResources.LabelBrackishWater, 1009.996f ),
            };

            // Created empty here because GenerateOptionsFromJson adds into the instance passed to
            // it. At this point no unit is checked, so the SI tests fall back to the device's
            // stored unit values.
            ReferenceWaterLevelUnits = new ObservableCollection<IOptionItem>();
            WaterDensityUnits = new ObservableCollection<IOptionItem>();
            WaterDensities = new ObservableCollection<IOptionItem>();
            _waterDepthSensor = new WaterDepth2ESensor();

            var device = GalraLio.Session.ConnectedDevice.Device;

            // Units must come before densities. GenerateWaterDensities reads IsWaterDensityInSi,
            // which falls back to the device value while no unit option is checked.
            GenerateReferenceWaterLevelUnits();
            GenerateWaterDensityUnits();
            GenerateWaterDensities();

            // Runs the full refresh with no message, so NeedsUpdate is skipped. UpdateValues can
            // still return early if UniqueStr does not match the connected device.
            UpdateValues();

            SelectedHoboFileName = AppResources.LabelSelectedExternalHoboFile;
            // In data-file view, a reading already checked in the viewer's reference list becomes
            // the current reference. That lets a save without opening the picker still use its
            // time and pressure.
            if (IsHoboFileViewMode == true)
            {
                if (Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().GetReferenceWaterLevelList().Any(s => s.IsCheckVisible))
                {
                    currentSelectedReferenceTimeOption = Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().GetReferenceWaterLevelList().FirstOrDefault(s => s.IsCheckVisible);
                    currentSelectedReferenceTime = (currentSelectedReferenceTimeOption.Value as IReading).Time;
                }               
            }
        }

        /// <summary>
        /// Clears the previous error first, so a corrected value removes the message. An empty or
        /// unparsable text gives the format message. A parsed value is then range-checked in the
        /// selected unit. For example, "4000" fails in metres (max 3600) but passes in feet (max
        /// 12000).
        /// </summary>
        private void ValidateWaterLevelOnTextChange(object obj)
        {
            IsWaterLevelError = false;
            WaterLevelErrorMessage = string.Empty;
            if (!IsValidValue(ReferenceWaterLevelValue))
            {
                IsWaterLevelError = true;
                WaterLevelErrorMessage = AppResources.MessageInvalidWaterLevelValue;
                return;
            }

            // At this point the text is known to parse, so the 0 fallback of
            // GetWaterLevelValueTobeSaved is not reached.
            var waterLevelValueToBeSaved = GetWaterLevelValueTobeSaved();

            var isValidWaterLevelValue = IsReferenceWaterLevelValueIsValid(waterLevelValueToBeSaved);
            if (!isValidWaterLevelValue)
            {
                IsWaterLevelError = true;
                WaterLevelErrorMessage = string.Format(AppResources.MessageInvalidRangeForWaterLevel, RangeValueForWaterLevel());
            }
        }

        /// <summary>
        /// Density validation only applies to manual entry. When a preset is in use, the error is
        /// cleared and nothing else is checked. Otherwise it checks the format first and then the
        /// range from IsWaterDensityValueIsValid.
        /// </summary>
        private void ValidateWaterDensityOnTextChange(object obj)
        {
            IsWaterDensityError = false;
            WaterDensityErrorMessage = string.Empty;
            if (!IsManualWaterDensity)
            {
                IsWaterDensityError = false;
                WaterDensityErrorMessage = string.Empty;
                return;
            }
            if (!IsValidValue(WaterDensityValue))
            {
                IsWaterDensityError = true;
                WaterDensityErrorMessage = AppResources.MessageInvalidWaterDensityValue;
                return;
            }
            var waterDensityValueToBeSaved = GetWaterDensityValueToBeSaved();

            var isValidWaterDensityValue = IsWaterDensityValueIsValid(waterDensityValueToBeSaved);
            if (!isValidWaterDensityValue)
            {
                IsWaterDensityError = true;
                WaterDensityErrorMessage = string.Format(AppResources.MessageInvalidRangeForWaterLevel, RangeValueForWaterDensity());
            }
        }

        /// <summary>
        /// The viewer view model runs the file picker. An empty or null result, such as a cancelled
        /// picker, keeps the previous name.
        /// </summary>
        private async Task OnOpenExternalHoboFileSelected()
        {
            var fileName = await Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().SelecteHoboFile();
            if (!string.IsNullOrEmpty(fileName))
            {
                SelectedHoboFileName = fileName;
            }
        }

        /// <summary>
        /// Choosing a preset leaves manual mode and discards typed text and its error. Otherwise
        /// GetWaterDensityValueToBeSaved would keep preferring the stale manual text.
        /// </summary>
        private void OnWaterDensityChanged(object obj)
        {
            IsManualWaterDensity = false;
            WaterDensityValue = string.Empty;
            IsWaterDensityError = false;
            WaterDensityErrorMessage = string.Empty;
        }

        /// <summary>
        /// Relabels each preset in the newly selected unit and updates its Value. It leaves each
        /// preset's check state and the manual text as they were, then revalidates. A manual number
        /// is therefore judged against the new unit's range without being converted.
        /// </summary>
        private void OnWaterDensityUnitChanged(object obj)
        {
            WaterDensitySuffix = GetWaterDensityLevelSuffix();
            var isSI = IsWaterDensityInSi();
            foreach (var densityPair in _waterLevelDensities)
            {
                var wd = WaterDensities.FirstOrDefault(c => c.OptionKey == densityPair.Item1);
                if (wd != null)
                {
                    float density = (densityPair.Item2 == 0f) ? 0f : densityPair.Item2;
                    // Preset values are stored in kg/m³. Imperial display converts through the
                    // sensor helper and rounds to three places, the same way GetWaterDensityValue
                    // rounds the device density.
                    float density_si_or_imperial = isSI ? density : (float)Math.Round(_waterDepthSensor.GetWaterDensityInLbft3(density), NumberOfDecimalPlaces);
                    wd.Option = density_si_or_imperial == 0 ? densityPair.Item1 :
                             densityPair.Item1 + $" ({string.Format(_waterDensityStringFormat, density_si_or_imperial, _waterDepthSensor.GetWaterDensitySuffix(isSI))})"; ;
                    wd.Value = Math.Round(density_si_or_imperial, NumberOfDecimalPlaces);
                }
            }
            // Called with null because the validator ignores its argument. It refreshes the error
            // against the new unit's range.
            ValidateWaterDensityOnTextChange(null);
        }

        /// <summary>
        /// Picks the display format from the current reference unit: four decimals for SI, three
        /// for imperial.
        /// </summary>
        public string GetDecimalFormatForReferenceWaterLevel()
        {
            if (IsReferenceWaterLevelInSi() == false)
            {
                return _decimalStringFormat;
            }
            return _decimalStringFormatForSiWaterLevel;
        }

        /// <summary>
        /// Reformats the typed number with the new unit's decimal count but does not convert it
        /// between metres and feet. For example, "12.34567" becomes "12.346" when switching to
        /// feet. Unparsable text is left alone, and the suffix and validation are always refreshed.
        /// </summary>
        private void OnReferenceWaterLevelUnitChanged(object obj)
        {
            float referenceWaterLevelValue;

            if (float.TryParse(ReferenceWaterLevelValue, out referenceWaterLevelValue))
            {
                var decimalPlace = GetDecimalFormatForReferenceWaterLevel();
                ReferenceWaterLevelValue = referenceWaterLevelValue.ToString(decimalPlace);
            }
            ReferenceWaterLevelSuffix = GetReferenceWaterLevelSuffix();
            ValidateWaterLevelOnTextChange(null);
        }

        /// <summary>
        /// Filters configuration messages for UpdateValues. A null or empty key counts as a change
        /// to everything. The keys "ReferenceWaterLevel", "ReferenceWaterLevelUnits" and
        /// ".Sensor.Enabled" trigger a refresh, and any other key is ignored.
        /// </summary>
        bool NeedsUpdate(DeviceConfigurationValuesUpdatedMessage message)
        {
            if (string.IsNullOrEmpty(message.KeyChanged) || message.KeyChanged == "ReferenceWaterLevel")
            {
                return true;
            }
            if (message.KeyChanged == "ReferenceWaterLevelUnits")
            {
                return true;
            }
            if (message.KeyChanged == ".Sensor.Enabled")
            {
                return true;
            }
            return false;
        }

        string GetReferenceWaterLevelSuffix()
        {
            return _waterDepthSensor.GetReferenceWaterLevelSuffix(IsReferenceWaterLevelInSi());
        }

        string GetWaterDensityLevelSuffix()
        {
            return _waterDepthSensor.GetWaterDensitySuffix(IsWaterDensityInSi());
        }

        /// <summary>
        /// Rebuilds the preset list from scratch in the current density unit. The preset whose
        /// rounded value equals the device's rounded density is checked. When none matches,
        /// UpdateManualWaterDensityValue switches to manual entry.
        /// </summary>
        void GenerateWaterDensities()
        {
            var isSI = IsWaterDensityInSi();
            var waterLevelDensityValus = GetWaterDensityValue();
            // The channel with ordinal 3 controls whether the temperature-adjusted preset is
            // offered.
            var activeChannel = GalraLio.Session.ConnectedDevice.Device.Properties.Channels.FirstOrDefault(c => c.Value.Ordinal == 3);
            var availableWaterLevelDensities = new List<IOptionItem>();

            var index = 0;
            foreach (var densityPair in _waterLevelDensities)
            {
                // Only the first pass can skip. After a skip the index is 1 and never rises again,
                // so the remaining presets are always added.
                if (activeChannel.Value.IsLoggingEnabled == false && index == 0)
                {
                    index++;
                    continue;
                }
                float density = (densityPair.Item2 == 0f) ? 0f : densityPair.Item2;
                float density_si_or_imperial = isSI ? density : (float)Math.Round(_waterDepthSensor.GetWaterDensityInLbft3(density), NumberOfDecimalPlaces);
                // Exact float equality works because both sides are rounded to three places in the
                // same unit. A device density of 1025.005 in SI checks the salt-water preset,
                // while 1025.01 matches nothing.
                availableWaterLevelDensities.Add(new OptionItem
                {
                    IsCheckVisible = density_si_or_imperial == waterLevelDensityValus,
                    OptionKey = densityPair.Item1,
                    Option = density_si_or_imperial == 0
                                ? densityPair.Item1
                                : densityPair.Item1 + $" ({string.Format(_waterDensityStringFormat, density_si_or_imperial, GetWaterDensitySuffix(isSI))})",
                    Value = Math.Round(density_si_or_imperial, NumberOfDecimalPlaces),
                });
            }

            // Replaces the collection instead of editing it. The property setter raises its change
            // notification, so the bound list picks up the new items.
            WaterDensities = new ObservableCollection<IOptionItem>(availableWaterLevelDensities);
            UpdateManualWaterDensityValue(waterLevelDensityValus);
        }

        /// <summary>
        /// When no preset is checked, the device density is shown as manual text with one to three
        /// decimals. For example, a stored 1012.3 shows "1012.3" with IsManualWaterDensity on. It
        /// never switches manual mode off, so the caller resets it first when needed.
        /// </summary>
        private void UpdateManualWaterDensityValue(float currentWaterLevelDensity)
        {
            if (!WaterDensities.Any(c => c.IsCheckVisible))
            {
                IsManualWaterDensity = true;
                WaterDensityValue = currentWaterLevelDensity.ToString(_decimalStringFormat);
            }
        }

        /// <summary>
        /// Same matching as GenerateWaterDensities, but it updates the existing items in place,
        /// found by label key. Entries removed at generation, such as the skipped first preset,
        /// have no item and are passed over. Manual mode is set again afterwards if nothing
        /// matches.
        /// </summary>
        void UpdateWaterDensities()
        {
            var isSi = IsWaterDensityInSi();
            var waterLevelDensityValus = GetWaterDensityValue();

            foreach (var densityPair in _waterLevelDensities)
            {
                var wd = WaterDensities.FirstOrDefault(c => c.OptionKey == densityPair.Item1);
                if (wd != null)
                {
                    float density = (densityPair.Item2 == 0f) ? 0f : densityPair.Item2;
                    float density_si_or_imperial = isSi ? density : (float)Math.Round(_waterDepthSensor.GetWaterDensityInLbft3(density), NumberOfDecimalPlaces);
                    wd.IsCheckVisible = density_si_or_imperial == waterLevelDensityValus;
                    wd.Option = density_si_or_imperial == 0 ? densityPair.Item1 :
                             densityPair.Item1 + $" ({string.Format(_waterDensityStringFormat, density_si_or_imperial, GetWaterDensitySuffix(isSi))})"; ;
                    wd.Value = Math.Round(density_si_or_imperial, NumberOfDecimalPlaces);
                }
            }
            UpdateManualWaterDensityValue(waterLevelDensityValus);
        }

        void GenerateWaterDensityUnits()
        {
            GenerateOptionsFromJson("WaterDensityUnits", WaterDensityUnits);
        }

        void GenerateReferenceWaterLevelUnits()
        {
            GenerateOptionsFromJson("ReferenceLevelUnits", ReferenceWaterLevelUnits);
        }

        /// <summary>
        /// Each config item must be a dictionary with "Name", a resource key used for both the
        /// localized text and OptionKey, and "Value", which is kept as is. UpdateValues later
        /// compares Value to the device byte with int.Parse.
        /// </summary>
        void GenerateOptionsFromJson(string configKeyName, ObservableCollection<IOptionItem> optionItems)
        {
            foreach (var item in Config[configKeyName] as List<object>)
            {
                var resourceName = (item as Dictionary<string, object>)["Name"] as string;
                // The current culture is fetched per item, so every label uses whichever language
                // is active at build time.
                CultureInfo languageCode = Utilities.Bootstrapper.Container.GetInstance<ILocalize>().GetCurrentCultureInfo();
                var value = ResourceLoader.GetResource(resourceName, languageCode);
                optionItems.Add(new OptionItem
                {
                    IsCheckVisible = false,
                    Option = value,
                    OptionKey = resourceName,
                    Value = (item as Dictionary<string, object>)["Value"],
                    IsExclusive = true,
                });
            }
        }

        /// <summary>
        /// Inclusive range check in the unit currently selected. The value has not been converted,
        /// so feet are checked against the feet bounds.
        /// </summary>
        private bool IsReferenceWaterLevelValueIsValid(float referenceWaterLevel)
        {
            if (IsReferenceWaterLevelInSi())
            {
                return referenceWaterLevel >= _minimumReferenceWaterLevelInM && referenceWaterLevel <= _maximumReferenceWaterLevelInM;
            }
            return referenceWaterLevel >= _minimumReferenceWaterLevelInfeet && referenceWaterLevel <= _maximumReferenceWaterLevelInFeet;
        }

        /// <summary>
        /// When manual mode is off and any preset is checked, the value is accepted without a range
        /// check. Otherwise the value must fall inside the inclusive kg/m³ or imperial bounds for
        /// the selected unit.
        /// </summary>
        private bool IsWaterDensityValueIsValid(float waterDensityValue)
        {
            if (IsManualWaterDensity == false)
            {
                var selectedWaterDensityOption = WaterDensities.FirstOrDefault(c => c.IsCheckVisible);
                if (selectedWaterDensityOption != null)
                {
                    return true;
                }
            }
            if (IsWaterDensityInSi())
            {
                return waterDensityValue >= _minimumWaterDensityInKgm && waterDensityValue <= _maximumWaterDensityInKgm;
            }
            return waterDensityValue >= _minimumWaterDensityInFtlb && waterDensityValue <= _maximumWaterDensityInFtlb;
        }

        /// <summary>
        /// Builds one warning that quotes both allowed ranges in the currently selected units and
        /// shows it with a single OK button.
        /// </summary>
        private async Task ShowInvalidRangeMessage()
        {
            var rangeValueForWaterLevel = RangeValueForWaterLevel();
            var rangeValueForWaterDensity = RangeValueForWaterDensity();
            var message = string.Format(AppResources.MessageInvalidRangeForWaterLevelOrReferenceLevel, rangeValueForWaterLevel, rangeValueForWaterDensity);
            await DialogService.ShowMessage(AppResources.TitleWarningInvalidRange, message, string.Empty, AppResources.ButtonNameOk);
        }

        /// <summary>
        /// Example for SI: "-540.0 &lt;suffix&gt; - 3600.0 &lt;suffix&gt;". The feet branch gives
        /// "-1800.0 ... 12000.0". The suffix comes from the sensor helper.
        /// </summary>
        private string RangeValueForWaterLevel()
        {
            var suffix = _waterDepthSensor.GetReferenceWaterLevelSuffix(IsReferenceWaterLevelInSi());
            if (IsReferenceWaterLevelInSi() == false)
            {
                return $"{_minimumReferenceWaterLevelInfeet.ToString(_decimalStringFormat)} {suffix} - {_maximumReferenceWaterLevelInFeet.ToString(_decimalStringFormat)} {suffix}";
            }
            return $"{_minimumReferenceWaterLevelInM.ToString(_decimalStringFormat)} {suffix} - {_maximumReferenceWaterLevelInM.ToString(_decimalStringFormat)} {suffix}";
        }

        private string RangeValueForWaterDensity()
        {
            var suffix = _waterDepthSensor.GetWaterDensitySuffix(IsWaterDensityInSi());
            if (IsWaterDensityInSi() == false)
            {
                return $"{_minimumWaterDensityInFtlb.ToString(_decimalStringFormat)} {suffix} - {_maximumWaterDensityInFtlb.ToString(_decimalStringFormat)} {suffix}";
            }
            return $"{_minimumWaterDensityInKgm.ToString(_decimalStringFormat)} {suffix} - {_maximumWaterDensityInKgm.ToString(_decimalStringFormat)} {suffix}";
        }

        /// <summary>
        /// Returns 0 when the text does not parse, because TryParse writes 0 on failure. Callers
        /// that save run Validate first, so this fallback only shows up through other callers.
        /// </summary>
        private float GetWaterLevelValueTobeSaved()
        {
            float referenceWaterLevel;
            float.TryParse(ReferenceWaterLevelValue, out referenceWaterLevel);
            return referenceWaterLevel;
        }

        /// <summary>
        /// Priority order: non-empty text, even unparsable, which gives 0; then the checked
        /// preset's Value; then 0. Choosing the temperature-adjusted preset yields 0, since its
        /// Value is 0.
        /// </summary>
        private float GetWaterDensityValueToBeSaved()
        {
            float waterDensity = 0f;
            if (!string.IsNullOrEmpty(WaterDensityValue))
            {
               float.TryParse(WaterDensityValue, out waterDensity);
            }
            else if (WaterDensities.Any(c => c.IsCheckVisible))
            {
                waterDensity = Convert.ToSingle(WaterDensities.FirstOrDefault(c => c.IsCheckVisible).Value);
            }
            return waterDensity;
        }

        /// <summary>
        /// Accepts only non-empty text that float.TryParse can read with the current culture's
        /// number rules.
        /// </summary>
        private bool IsValidValue(string enteredValue)
        {
            if (string.IsNullOrEmpty(enteredValue))
            {
                return false;
            }

            float parsedValue;

            return float.TryParse(enteredValue, out parsedValue);
        }

        /// <summary>
        /// Dropping the selected reference option means a reopened popup does not carry a cancelled
        /// choice into a later save.
        /// </summary>
        protected void CancelTapped(object obj)
        {
            currentSelectedReferenceTimeOption = null;
            NavigationService.RemoveModalPageAsync();
        }

        /// <summary>
        /// Statuses that are OK but not COMPLETED fall through without any action. The subscription
        /// stays in place until a failure or completion arrives.
        /// </summary>
        async void CalibrationStatusHandler(WaterLevelCalibrationOperationMessage obj)
        {
            // A failure status ends the handler with only an error message. Either end of the
            // calibration releases the handler, which the next save subscribes again.
            if (obj.Status != STATUS_CODES.STATUS_OK)
            {
                LorraVex.NorsaFen.Current.Unsubscribe<WaterLevelCalibrationOperationMessage>(CalibrationStatusHandler);
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCalibratingRefWaterLevel, "", AppResources.ButtonOK);

                return;
            }
            else if (obj.CalibrationStatus == WaterLevelCalibrationStatus.COMPLETED)
            {
                LorraVex.NorsaFen.Current.Unsubscribe<WaterLevelCalibrationOperationMessage>(CalibrationStatusHandler);
                await DialogService.Hide();

                // Notify to the UI same as save ref. parameters.
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("ReferenceWaterLevel"));

                // The modal removal is queued on the UI thread, because the handler may run on
                // whatever thread publishes the calibration message.
                MainThread.BeginInvokeOnMainThread(async () => await NavigationService.RemoveModalPageAsync());

                // The success dialog's callback hides the dialog layer after OK, separately from
                // the modal page removed above.
                await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageSuccessCalibrationCompleted, "", AppResources.ButtonOK, async () => await NavigationService.HideDialog());
            }
        }

        /// <summary>
        /// Closes the reference-time popup without touching the current selection or the checks in
        /// ReferenceTimes.
        /// </summary>
        async Task OnReferenceSelectionCancelled()
        {
            await NavigationService.HideDialog();
        }

        /// <summary>
        /// Commits the checked reading as the reference. Its time is shown in the viewer's selected
        /// time zone, but it is formatted without converting. SaveWaterParameterProperties later
        /// treats that time as being in the preferred zone. The popup is closed even when nothing
        /// is checked.
        /// </summary>
        async Task OnReferenceTimeSaved()
        {
            var selectedReference = ReferenceTimes.FirstOrDefault(d => d.IsCheckVisible == true);
            if (selectedReference != null)
            {
                currentSelectedReferenceTimeOption = selectedReference;
                currentSelectedReferenceTime = (currentSelectedReferenceTimeOption.Value as IReading).Time;

                HOBOFileViewerViewModel hoboFileViewerViewModel = Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
                TimeZoneInfo timeZoneInfo = LorraVex.NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(hoboFileViewerViewModel.SelectedTimeZone);

                ReferenceTime = currentSelectedReferenceTime.ToString("MM/dd/yyyy HH:mm:ss") + " " + timeZoneInfo.StandardName;
            }
            await NavigationService.HideDialog();
        }

        /// <summary>
        /// The list comes from the viewer, so check marks set there and in OnReferenceSelected live
        /// on shared option objects. This view model is passed as the popup's context.
        /// </summary>
        async Task OnSelectReferenceTime()
        {
            if (isReferenceTimeSelectionInProcess == false)
            {
                isReferenceTimeSelectionInProcess = true;
                ReferenceTimes = Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().GetReferenceWaterLevelList();

                await Utilities.Bootstrapper.Container.GetInstance<INavigationService>().NavigateToAsync("ReferenceTimeSelectionPopup", DisplayType.Popup, this);
                isReferenceTimeSelectionInProcess = false;
            }
        }

        /// <summary>
        /// Enforces a single selection. The first checked item is cleared and the tapped item is
        /// checked. A non-option argument only clears the old choice.
        /// </summary>
        void OnReferenceSelected(object obj)
        {
            var refTime = ReferenceTimes.FirstOrDefault(d => d.IsCheckVisible == true);
            if (refTime != null)
            {
                refTime.IsCheckVisible = false;
            }

            if (obj is IOptionItem EventRefTime)
            {
                EventRefTime.IsCheckVisible = true;
            }
        }

        /// <summary>
        /// Builds the preset label suffix from a localized unit name plus "³": resource
        /// "ConfigurationNameWaterLevelUnit3" for SI and "ConfigurationNameWaterLevelUnit4"
        /// otherwise.
        /// </summary>
        private string GetWaterDensitySuffix(bool isSI)
        {
            CultureInfo languageCode = Utilities.Bootstrapper.Container.GetInstance<ILocalize>().GetCurrentCultureInfo();
            if (isSI == false)
            {
                return $"{ResourceLoader.GetResource("ConfigurationNameWaterLevelUnit4", languageCode)}³";
            }
            return $"{ResourceLoader.GetResource("ConfigurationNameWaterLevelUnit3", languageCode)}³";
        }

        /// <summary>
        /// Blocks saving when the first sensor port reports it is unplugged. The dialog is shown on
        /// a background task, so false is returned right away. Both validators then run without
        /// short-circuiting, so both error messages are refreshed before the combined result is
        /// returned.
        /// </summary>
        public override bool Validate()
        {
            IsError = false;
            var device = GalraLio.Session.ConnectedDevice.Device;
            // A null or empty port list skips the plug check entirely, and validation goes on to
            // the field checks.
            if (device.Properties.SensorPorts != null)
            {
                if(device.Properties.SensorPorts.Any() == true)
                {
                    var sensorPort = device.Properties.SensorPorts.FirstOrDefault();
                    if (sensorPort != null)
                    {
                        if (sensorPort.Value.IsPluggedIn == false)
                        {
                            IsError = true;
                            Task.Run(async () =>
                            {
                                await DialogService.ShowMessage(AppResources.LabelSensorNotConnected, AppResources.MessageWaterDepthSensorDisconnected, string.Empty, AppResources.ButtonNameOk);
                            });
                            return false;
                        }
                    }
                }
            }
            
            ValidateWaterLevelOnTextChange(null);
            ValidateWaterDensityOnTextChange(null);

            return (!IsWaterLevelError && !IsWaterDensityError);
        }

        /// <summary>
        /// Editing follows whether channel 1 is enabled on the connected device. Both flags get the
        /// same value.
        /// </summary>
        void UpdateIsEnable()
        {
            IsEnabled
                = IsControlEnableForEditing
                = GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(1).Value.ChannelEnabled;
        }

        /// <summary>
        /// Full refresh of every field from the connected device. It runs from the constructor and
        /// on configuration messages. The order matters: rebuild the presets, reset manual state,
        /// re-check the stored units, recompute presets in those units, then format the level in
        /// its unit.
        /// </summary>
        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null)
        {
            // Leaves the fields untouched unless UniqueStr equals "model-serial" of the connected
            // device.
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
            {
                return;
            }
            // A null message, as in the constructor, always refreshes. Messages only refresh when
            // NeedsUpdate accepts their key.
            if (message != null)
            {
                if (NeedsUpdate(message) == false)
                {
                    return;
                }
            }
            // Stops when the preset table is missing, since every density step below depends on
            // it.
            if (_waterLevelDensities == null)
            {
                return;
            }

            var R240 = GalraLio.Session.ConnectedDevice.Device;

            // Runs while the previous unit check is still in place, or falls back to the device
            // unit when none is checked. UpdateWaterDensities below corrects the labels once the
            // stored unit is checked.
            GenerateWaterDensities();
            UpdateIsEnable();

            // Clears any manual state GenerateWaterDensities set. UpdateWaterDensities then
            // decides again after the units are reselected.
            IsManualWaterDensity = false;
            WaterDensityValue = string.Empty;
            IsWaterDensityError = false;
            WaterDensityErrorMessage = string.Empty;

            // Unchecks everything first, so the SI tests, which look at the first checked item,
            // see only the option picked below.
            ReferenceWaterLevelUnits.ForEach(c => c.IsCheckVisible = false);
            WaterDensityUnits.ForEach(c => c.IsCheckVisible = false);

            // Matches the device's stored unit byte against each option's config Value. When
            // nothing matches, it falls back to the first option, which the SI tests treat as SI.
            var RefWaterlevelOption = ReferenceWaterLevelUnits.FirstOrDefault(
             s => R240.Properties.ReferenceWaterLevelUnits.Value == int.Parse(s.Value.ToString()))
                ?? ReferenceWaterLevelUnits.FirstOrDefault();
            RefWaterlevelOption.IsCheckVisible = true;

            var WaterDensityOption = WaterDensityUnits.FirstOrDefault(
             s => R240.Properties.WaterDensityUnits.Value == int.Parse(s.Value.ToString()))
                ?? WaterDensityUnits.FirstOrDefault();
            WaterDensityOption.IsCheckVisible = true;

            // Refreshes each preset's check, label and value in the unit just selected. Without
            // this call, the list would keep labels from whichever unit GenerateWaterDensities
            // used.
            UpdateWaterDensities();

            // The device stores metres. For imperial it converts to feet through the sensor
            // helper, then formats with the matching decimal count.
            ReferenceWaterLevelValue =
                GetReferenceWaterLevelValue().ToString(GetDecimalFormatForReferenceWaterLevel());

            ReferenceWaterLevelSuffix = GetReferenceWaterLevelSuffix();
            ReferenceTime = GetReferenceTime();
            WaterDensitySuffix = GetWaterDensityLevelSuffix();
        }

        /// <summary>
        /// Before any unit is checked, a device value of 0 means SI. Afterwards SI means the first
        /// option is the checked one, so the config list order decides which unit counts as SI.
        /// </summary>
        bool IsWaterDensityInSi()
        {
            var densityOption = WaterDensityUnits.FirstOrDefault(c => c.IsCheckVisible);
            if (densityOption == null)
            {
                return GalraLio.Session.ConnectedDevice.Device.Properties.WaterDensityUnits.Value == 0;
            }
            return WaterDensityUnits[0].IsCheckVisible;
        }

        /// <summary>
        /// Device level is kept in metres and is converted to feet only for imperial display.
        /// </summary>
        float GetReferenceWaterLevelValue()
        {
            if (IsReferenceWaterLevelInSi() == false) // is imperial
            {
                return _waterDepthSensor.GetReferenceWaterLevelInFeets(GalraLio.Session.ConnectedDevice.Device.Properties.ReferenceWaterLevel.Value);
            }
            return GalraLio.Session.ConnectedDevice.Device.Properties.ReferenceWaterLevel.Value;
        }

        /// <summary>
        /// Rounded to three places in both units, so it can be compared for equality with the
        /// rounded preset values.
        /// </summary>
        float GetWaterDensityValue()
        {
            if (IsWaterDensityInSi() == false) // is imperial
            {
                return (float)Math.Round(_waterDepthSensor.GetWaterDensityInLbft3(GalraLio.Session.ConnectedDevice.Device.Properties.WaterDensity.Value), NumberOfDecimalPlaces);
            }
            return (float)Math.Round(GalraLio.Session.ConnectedDevice.Device.Properties.WaterDensity.Value, NumberOfDecimalPlaces);
        }

        /// <summary>
        /// Reconstructs the stored reference time in data-file view. The stored offset is seconds
        /// after StartTime. For example, a start of 10:00:00 and an offset of 930 give 10:15:30
        /// before conversion to the viewer's preferred zone. It also updates
        /// currentSelectedReferenceTime, and returns an empty string for a live device.
        /// </summary>
        string GetReferenceTime()
        {
            if (IsHoboFileViewMode == true)
            {
                var d = GalraLio.Session.ConnectedDevice.Device;

                var time = d.Properties.StartTime.Value.AddSeconds(d.Properties.ReferenceTime.Value);

                HOBOFileViewerViewModel hoboFileViewerViewModel = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
                TimeZoneInfo timeZoneInfo = LorraVex.NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(hoboFileViewerViewModel.SelectedTimeZone);
                time = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(time, timeZoneInfo.Id);

                currentSelectedReferenceTime = time;
                return time.ToString("MM/dd/yyyy HH:mm:ss") + " " + timeZoneInfo.StandardName;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same rule as IsWaterDensityInSi: the device byte 0 means SI until an option is checked,
        /// and after that SI means the first option is checked.
        /// </summary>
        private bool IsReferenceWaterLevelInSi()
        {
            var referenceUnit = ReferenceWaterLevelUnits.FirstOrDefault(c => c.IsCheckVisible);
            if (referenceUnit == null)
            {
                return GalraLio.Session.ConnectedDevice.Device.Properties.ReferenceWaterLevelUnits.Value == 0;
            }
            return ReferenceWaterLevelUnits[0].IsCheckVisible;
        }


        void SaveTapped(object obj)
        {
            SaveProperty();
        }

        /// <summary>
        /// Validates first and does nothing on failure. In data-file view the user must confirm a
        /// permanent file change before the save runs, while a live device saves at once. The
        /// lambda is async void, so SaveProperty returns before the save finishes.
        /// </summary>
        public override void SaveProperty()
        {
            Action saveConfiguration = async () =>
            {
                var device = GalraLio.Session.ConnectedDevice.Device;

                // The save flow works on the channel whose configured sensor id is 42. Its alarm
                // flags and readings drive everything below.
                var differentialPressureChannel = device.Properties.Channels.FirstOrDefault(c => c.Value.ConfiguredSensorId == 42);

                // With neither alarm enabled, values are saved directly and UpdateWaterLevelAlarms
                // is never consulted.
                bool isHighOrLowAlarmIsEnabled = differentialPressureChannel.Value.HighAlarmEnabled || differentialPressureChannel.Value.LowAlarmEnabled;

                double currentPsi = 0;
                string alarmsUpdated = "";

                // The pressure used to recompute water level is taken from the chosen reading in
                // data-file view, or from the live sensor reading otherwise. Both end up in US
                // pressure units.
                if (IsHoboFileViewMode == true)
                {
                    if (currentSelectedReferenceTimeOption != null)
                    {
                        currentPsi = (currentSelectedReferenceTimeOption.Value as DataReading).Value;
                        // Readings in SI preference are converted to US pressure, which keeps
                        // currentPsi in one unit on both paths.
                        if (Preferences.Units == (int)UnitSystem.SI)
                            currentPsi = Units.Pressure.ToUS(currentPsi, true);
                    }
                    else
                    {
                        // NaN marks "no reference reading". SaveWaterParameterProperties then
                        // skips CalculateWaterLevel.
                        currentPsi = double.NaN;
                    }

                }
                else
                {
                    // Picks the live reading whose ordinal matches the channel, cast to
                    // SensorReading for its US value.
                    var currentPsiValue = (GalraLio.Session.ConnectedDevice
                            .Device.Properties.SensorReadings.Value
                .FirstOrDefault(c => c.Ordinal == differentialPressureChannel.Value.Ordinal) as SensorReading);

                    currentPsi = currentPsiValue.USValue;
                }

                // New values are converted to metres and kg/m³ here. UpdateWaterLevelAlarms
                // returns a new maximum and minimum bound, or null for each that needs no change.
                if (isHighOrLowAlarmIsEnabled == true)
                {
                    var newReferenceWaterLevel = IsReferenceWaterLevelInSi()
                        ? GetWaterLevelValueTobeSaved() : _waterDepthSensor.GetReferenceWaterLevelInMeters(GetWaterLevelValueTobeSaved());

                    var newWaterDensity = IsWaterDensityInSi()
                        ? GetWaterDensityValueToBeSaved() : _waterDepthSensor.GetWaterDensityInKgM3(GetWaterDensityValueToBeSaved());

                    (double? minBound, double? maxBound) alarmResult = ((device as Device).UpdateWaterLevelAlarms(isCalibrating || IsHoboFileViewMode, currentPsi, newReferenceWaterLevel, newWaterDensity));
                    
                    // Both bounds null means the alarms are unaffected. The values are saved,
                    // listeners are told the reference level changed, and the modal closes without
                    // asking the user.
                    if (alarmResult.minBound == null && alarmResult.maxBound == null)
                    {
                        SaveWaterParameterProperties(alarmResult.maxBound, alarmResult.minBound, currentPsi);

                        GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("ReferenceWaterLevel"));

                        await NavigationService.RemoveModalPageAsync();
                    }
                    else
                    {
                        // Alarm values are shown in the user's preferred water-depth unit. Each
                        // changed bound adds a line "High old -> new" or "Low old -> new".
                        var pressureUnit = Preferences.Units == (int)UnitSystem.US ? Units.WaterDepth.USUnit : Units.WaterDepth.SIUnit;

                        if (alarmResult.maxBound != null)
                        {
                            // The current alarm comes from the channel and is converted to US
                            // units for display when US is preferred. A missing alarm shows as 0.
                            var highAlarm = differentialPressureChannel.Value.HighAlarm.GetValueOrDefault();
                            if (Preferences.Units == (int)UnitSystem.US)
                            {
                                highAlarm = Units.WaterDepth.ToUS(highAlarm);
                            }

                            // The proposed bound is converted the same way, so old and new values
                            // appear in the same unit.
                            var highAlarmDelta = (Preferences.Units == (int)UnitSystem.US)
                                ? Units.WaterDepth.ToUS(alarmResult.maxBound.Value) : alarmResult.maxBound;

                            alarmsUpdated += $"\n{AppResources.LabelHigh}{highAlarm.ToString(Units.WaterDepth.DisplayPattern)}{pressureUnit} -> {highAlarmDelta.Value.ToString(Units.WaterDepth.DisplayPattern)}{pressureUnit}";
                        }

                        if (alarmResult.minBound != null)
                        {
                            var lowAlarm = differentialPressureChannel.Value.LowAlarm.GetValueOrDefault();
                            lowAlarm = (Preferences.Units == (int)UnitSystem.US)
                                ? Units.WaterDepth.ToUS(lowAlarm) : lowAlarm;

                            var lowAlarmDelta = Preferences.Units == (int)UnitSystem.US
                                ? Units.WaterDepth.ToUS(alarmResult.minBound.Value) : alarmResult.minBound;

                            alarmsUpdated += $"\n{AppResources.LabelLow}{lowAlarm.ToString(Units.WaterDepth.DisplayPattern)}{pressureUnit} -> {lowAlarmDelta.Value.ToString(Units.WaterDepth.DisplayPattern)}{pressureUnit}";
                        }

                        // Nothing is written until the user confirms with OK. Cancel leaves device
                        // properties, the file and the popup unchanged.
                        await DialogService.ShowMessage(AppResources.TitleConfirm, AppResources.MessageWaterRefAlarmsChanged + alarmsUpdated, "", AppResources.ButtonOK, AppResources.ButtonNameCancel, async (result) =>
                        {
                            if (result)
                            {
                                // After confirmation the new alarm bounds are saved with the
                                // values. Data-file view rewrites the file and hides the dialog.
                                // Calibration mode shows a busy dialog, subscribes, then starts
                                // calibration. Otherwise it only publishes the change.
                                SaveWaterParameterProperties(alarmResult.maxBound, alarmResult.minBound, currentPsi);
                                if (IsHoboFileViewMode == true)
                                {
                                    Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().UpdateHOBOFile();
                                    GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("ReferenceWaterLevel"));
                                    await NavigationService.HideDialog();
                                }
                                else if (isCalibrating)
                                {
                                    await DialogService.ShowInderminate("", AppResources.MessageCalibratingRefWaterLevel);
                                    // Subscribing before Start means status messages raised while
                                    // calibration starts still reach CalibrationStatusHandler,
                                    // which closes the popup when calibration completes.
                                    LorraVex.NorsaFen.Current.Subscribe<WaterLevelCalibrationOperationMessage>(CalibrationStatusHandler);
                                    await device.GetCalibration(CalibrationType.RefWaterLevelCalibration).Start();
                                }
                                else
                                {
                                    GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("ReferenceWaterLevel"));
                                }
                            }
                        });
                    }
                }
                else
                {
                    // No alarm is enabled, so both bounds are null and only the water parameters,
                    // the water level and the reference time are written.
                    SaveWaterParameterProperties(null, null, currentPsi);

                    // The modal closes before the branches below, so data-file refresh or
                    // calibration continues with the popup already gone.
                    await NavigationService.RemoveModalPageAsync();

                    if (IsHoboFileViewMode == true)
                    {
                        Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().UpdateHOBOFile();
                        GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("ReferenceWaterLevel"));
                        await NavigationService.HideDialog();
                    }

                    else if (isCalibrating)
                    {
                        await DialogService.ShowInderminate("", AppResources.MessageCalibratingRefWaterLevel);
                        LorraVex.NorsaFen.Current.Subscribe<WaterLevelCalibrationOperationMessage>(CalibrationStatusHandler);
                        await DeviceService.ConnectedDevice.GetCalibration(CalibrationType.RefWaterLevelCalibration).Start();
                    }
                    else
                    {
                        GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("ReferenceWaterLevel"));
                    }
                }               
            };

            // Field errors and an unplugged sensor both stop the save before any dialog or device
            // write.
            if (!Validate())
            {
                return;
            }

            // ShowMessage is not awaited here. SaveProperty returns immediately, and the save runs
            // only from the OK callback.
            if (IsHoboFileViewMode == true)
            {
                DialogService.ShowMessage(AppResources.TitleNotice, AppResources.MessagePermenentChangeInHOBOFile, "", AppResources.ButtonOK, AppResources.ButtonNameCancel, (result) =>
                {
                    if (result)
                    {
                        saveConfiguration();
                    }
                });
            }
            else
            {
                saveConfiguration();
            }
        }

        /// <summary>
        /// Writes the edited values to the connected device's properties in SI. The level is in
        /// metres and the density in kg/m³, each with a unit byte of 0 for SI and 1 for imperial.
        /// It applies alarm bounds to a cloned channel, stores the reference offset in data-file
        /// view, and records an analytics event.
        /// </summary>
        private void SaveWaterParameterProperties(double? highAlarmValue, double? lowAlarmValue, double currentPsi)
        {
            // Converts from the displayed unit to SI. For example, a level typed in feet goes
            // through GetReferenceWaterLevelInMeters before it is stored.
            var newReferenceWaterLevel = IsReferenceWaterLevelInSi()
                       ? GetWaterLevelValueTobeSaved() : _waterDepthSensor.GetReferenceWaterLevelInMeters(GetWaterLevelValueTobeSaved());

            var newWaterDensity = IsWaterDensityInSi()
                ? GetWaterDensityValueToBeSaved() : _waterDepthSensor.GetWaterDensityInKgM3(GetWaterDensityValueToBeSaved());

            var R240 = GalraLio.Session.ConnectedDevice.Device;

            R240.Properties.ReferenceWaterLevelUnits.Value = (byte)(IsReferenceWaterLevelInSi() ? 0 : 1);
            R240.Properties.ReferenceWaterLevel.Value = newReferenceWaterLevel;
            R240.Properties.WaterDensityUnits.Value = (byte)(IsWaterDensityInSi() ? 0 : 1);
            R240.Properties.WaterDensity.Value = newWaterDensity;

            // The water level is recomputed only when a pressure is available. NaN from data-file
            // view without a reference reading skips it.
            if (!double.IsNaN(currentPsi))
            {
                R240.CalculateWaterLevel(currentPsi);
            }

            // This lookup matches on SensorSpec.SID rather than ConfiguredSensorId as in
            // SaveProperty.
            var differentialPressureChannel = R240.Properties.Channels.FirstOrDefault(c => c.Value.SensorSpec.SID == 42);
            // Alarm changes are made on a clone and written back whole through ChannelBy, so the
            // channel property is replaced as one value.
            var channel = (differentialPressureChannel.Value as Channel).Clone() as Channel;

            if (highAlarmValue.HasValue)
            {
                channel.HighAlarm = highAlarmValue;
                channel.HighAlarmDelta = LoggerUtilities.WaterLevelAlarmDeltaValue(highAlarmValue.Value, newReferenceWaterLevel);
            }
            if (lowAlarmValue.HasValue)
            {
                channel.LowAlarm = lowAlarmValue;
                channel.LowAlarmDelta = LoggerUtilities.WaterLevelAlarmDeltaValue(lowAlarmValue.Value, newReferenceWaterLevel);
            }
            // Null bounds leave the cloned alarm fields as they were, so the write-back then
            // changes nothing for that alarm.
            R240.Properties.ChannelBy(channel.ChannelId).Value = channel;

            // Inverse of GetReferenceTime. The chosen time is converted back to UTC and stored as
            // whole seconds after StartTime. For example, 10:15:30 UTC against a start of 10:00:00
            // stores 930, and fractional seconds are truncated by the int cast.
            if (IsHoboFileViewMode == true)
            {
                if (currentSelectedReferenceTimeOption != null)
                {
                    HOBOFileViewerViewModel hoboFileViewerViewModel = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
                    TimeZoneInfo timeZoneInfo = LorraVex.NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(hoboFileViewerViewModel.SelectedTimeZone);
                    //convert date back to utc before looking up value if app preference is set to local time
                    var date = DateHelpers.ConvertFromPreferredTimeZoneToUTC((currentSelectedReferenceTimeOption.Value as IReading).Time, timeZoneInfo.Id);

                    var referenceTime = date.Subtract(R240.Properties.StartTime.Value).TotalSeconds;
                    R240.Properties.ReferenceTime.Value = (int)referenceTime;
                }
            }

            // The event name distinguishes data-file edits from live device updates. The payload
            // carries the SI values just written.
            string screenType = IsHoboFileViewMode ?
                "Edit_Datafile_Water_Level_Params" : "Update_Water_Level_Params";

            _analyticsDispatcher?.RecordEvent(screenType, new Dictionary<string, string>() {
                { "Scene", "Connected" },
                { "Water_Density_KGM3", newWaterDensity.ToString() },
                { "Reference_Water_Level_Meters", newReferenceWaterLevel.ToString() }
            });
        }
    }
}
