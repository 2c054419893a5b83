/*
 * Edits the altitude-compensation and calibration settings of the connected device's CO2 channel.
 * The channel it works on is the first channel whose value's runtime type is exactly CO2Channel.
 * Two option lists are built in a fixed order, and their IsCheckVisible flags stand for the
 * current selection. UpdateValues copies the channel's settings into the properties and flags, and
 * SaveTapped writes them back as a cloned channel. The constructor subscribes to view-mode
 * messages, and Takedown must be called to unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.Views;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.States;
using LorraVex.Sensors;
using LorraVex.Utilities;
using NordeTor.UI.Models.Options;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    using Command = NordeTor.UI.Utilities.Command;

    public class CO2AltitudeConfig : ObservableObject, ISensorConfiguration
    {
        private string _sensorChannel;
        private const string translationName = "Label";
        private readonly AnalyticsDispatcher _analyticsDispatcher;
        /// <summary>
        /// Held weakly, so this configuration does not keep the parent cell view model alive.
        /// </summary>
        private WeakReference<SensorConfigViewCellViewModel> _parent;
        private bool _isViewMode;
        private bool _isError;
        private string _configMessage;
        private string _selectedUnits;
        private string _selectedCalibratioMode;
        private ObservableCollection<IOptionItem> _optionsUnits;
        private ObservableCollection<IOptionItem> _optionsCalibrationMode;
        private bool _isEnabled;
        private string _co2AltitudeCompensationValue;
        private bool _useCO2AltitudeCompensation;
        private string _calibrationMode;
        public Dictionary<string, object> Config { get; private set; }
        public event EventHandler HandleUpdateUI;

        public bool IsViewMode
        {
            get => _isViewMode;
            set => SetProperty(ref _isViewMode, value);
        }

        public bool IsError
        {
            get => _isError;
            set { SetProperty(ref _isError, value); }
        }

        public string ConfigMessage
        {
            get => _configMessage;
            set { SetProperty(ref _configMessage, value); }
        }

        public string SelectedUnits
        {
            get => _selectedUnits;
            set { SetProperty(ref _selectedUnits, value); }
        }

        public string SelectedCalibratioMode
        {
            get => _selectedCalibratioMode;
            set { SetProperty(ref _selectedCalibratioMode, value); }
        }
        public ObservableCollection<IOptionItem> OptionsUnits
        {
            get =>_optionsUnits;
            set { SetProperty(ref _optionsUnits, value); }
        }
        public ObservableCollection<IOptionItem> OptionsCalibrationMode
        {
            get => _optionsCalibrationMode;
            set { SetProperty(ref _optionsCalibrationMode, value); }
        }
        public bool IsEnabled
        {
            get => _isEnabled;
            set { SetProperty(ref _isEnabled, value); }
        }
        public string CO2AltitudeCompensationValue
        {
            get => _co2AltitudeCompensationValue;
            set
            {
                SetProperty(ref _co2AltitudeCompensationValue, value);
            }
        }
        public bool UseCO2AltitudeCompensation
        {
            get => _useCO2AltitudeCompensation;
            set { SetProperty(ref _useCO2AltitudeCompensation, value); }
        }
        public string CalibrationMode
        {
            get => _calibrationMode;
            set
            {
                SetProperty(ref _calibrationMode, value);
            }
        }

        public ICommand UnitsSelectedCommand { get; set; }

        public ICommand CalibrationModSelectedCommand { get; private set; }
        public event EventHandler<ISensorConfiguration> SensorConfigurationChanged;
        /// <summary>
        /// The order of steps matters: the option lists must exist before SetDefaultValues and
        /// UpdateValues index into them.
        /// </summary>
        public CO2AltitudeConfig(SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
        {
            _parent = new WeakReference<SensorConfigViewCellViewModel>(parentVM);
            _analyticsDispatcher = Bootstrapper.Container.GetInstance<NordeTor.UI.Services.AnalyticsService.AnalyticsDispatcher>();
            Config = config;
            // Config["PropertyName"] must be a non-empty List<object>. Any other type makes the
            // 'as' cast yield null and throw, and an empty list makes First throw.
            _sensorChannel = (Config["PropertyName"] as List<object>).First().ToString();
            string DisplayName = (string)Config["DisplayName"];
            UnitsSelectedCommand = new Command(UnitsSelectedHandler, true, null);
            // This command only records an analytics event; selecting a calibration mode does not
            // change any state here.
            CalibrationModSelectedCommand = new Command((obj) =>
            {
                RecordEvent("CO2_Calibration");
            }, false, null);
            // The order feet, meters is relied on elsewhere: index 0 means imperial and index 1
            // means metric when reading and saving AltitudeUnitsInMetric.
            string[] optionsUnitsValues = { "feet", "meters" };
            ObservableCollection<IOptionItem> list = new ObservableCollection<IOptionItem>();
            foreach (var unitOption in optionsUnitsValues)
            {
                // Resource keys are the prefix plus the option, e.g. "Label" + "meters" gives
                // "Labelmeters". OptionKey and Value keep the raw option text.
                string galleryOption = ResourceLoader.GetResource(translationName + unitOption);
                list.Add(new OptionItem()
                {
                    IsCheckVisible = false,
                    Option = galleryOption,
                    OptionKey = unitOption, Value = unitOption
                });
            }
            OptionsUnits = list;

            // The order is relied on: index 0 is the manual-calibration flag and index 1 is the
            // automatic-calibration flag in UpdateValues and SaveTapped.
            string[] optionCalibrationModeValues = { "Manual", "Auto" };
            list = new ObservableCollection<IOptionItem>();
            foreach (var unitOption in optionCalibrationModeValues)
            {
                string value = ResourceLoader.GetResource(translationName + unitOption);
                list.Add(new OptionItem()
                {
                    IsCheckVisible = false,
                    Option = value,
                    OptionKey = unitOption,
                    Value = unitOption
                });
            }
            OptionsCalibrationMode = list;

            SetDefaultValues();

            ConfigMessage = AppResources.LabelSensorDisabledCO2Inactive;
            GalraLio.AppMessenger.Subscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }

        /// <summary>
        /// This sets only SelectedUnits and leaves the IsCheckVisible flags alone. SaveTapped
        /// decides metric from OptionsUnits[1].IsCheckVisible, not from this value. An argument
        /// that is not an IOptionItem makes the cast yield null and throw.
        /// </summary>
        private void UnitsSelectedHandler(object obj)
        {
            SelectedUnits = (string)(obj as IOptionItem).Value;
        }

        public void CancelTapped()
        {
        }
        void RecordEvent(string eventName)
        {
            _analyticsDispatcher?.RecordEvent(eventName, new Dictionary<String, String>() {{"Scene", "Config"}});
        }
        public IDeviceService DeviceService => NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<IDeviceService>();

        public void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }
        /// <summary>
        /// A disabled channel shows only its message. When enabled, the altitude value is a string,
        /// so the numeric format pattern has no effect and it appears as stored, e.g. "1500 feet".
        /// </summary>
        public override string ToString()
        {
            if(!IsEnabled)
            {
                return $"{ConfigMessage}\n";
            }
            string info = string.Empty;
            if(UseCO2AltitudeCompensation)
            {
                info += $"{AppResources.LabelAltitudeCompensation}: {string.Format("{0:0.00} {1}", CO2AltitudeCompensationValue, SelectedUnits)}\n";
                info += $"{AppResources.LabelCALIBRATIONMODE}: {CalibrationMode}\n";
            }
            else
            {
                info += $"{AppResources.LabelAltitudeCompensation}: {AppResources.LabelOff}\n";
            }
            return info;
        }
        public void UpdateSensor(short sid)
        {
        }
        /// <summary>
        /// Raises HandleUpdateUI so the cell can refresh after the enabled state or message
        /// changes.
        /// </summary>
        public void UpdateState(bool isEnabled, string message)
        {
            IsEnabled = isEnabled;
            ConfigMessage = message;
            HandleUpdateUI?.Invoke(this, null);
       }
        /// <summary>
        /// Only an enabled channel with compensation on is checked: the text must parse as a float
        /// in the current culture. With compensation off, the text is reset to "0.0".
        /// HandleUpdateUI is raised on the success path only; the failure path sets IsError and
        /// returns first.
        /// </summary>
        public Tuple<bool, string> Validate()
        {
            IsError = false;

            if (IsEnabled)
            {
                if (UseCO2AltitudeCompensation)
                {
                    float val;
                      bool isParsed = float.TryParse(CO2AltitudeCompensationValue, out val);
                    if (!isParsed)
                    {
                        IsError = true;
                        return new Tuple<bool, string>(false, AppResources.MessageAltitudeRequired);
                    }
                   
                }
                else
                {
                    CO2AltitudeCompensationValue = "0.0";
                }

            }

            HandleUpdateUI?.Invoke(this, null);

            return new Tuple<bool, string>(true, "");
        }
        public void InvokeSensorChange()
        {
            SensorConfigurationChanged.Invoke(this, this);
        }

        public bool ValidateUI() => Validate().Item1;

        /// <summary>
        /// Runs from the constructor. When the header state is Started, Stopped or Terminated, it
        /// writes a reset clone back to the device: compensation off, both calibration modes on,
        /// altitude 0 in imperial units. In any other state the device channel is left unchanged.
        /// </summary>
        public void SetDefaultValues()
        {
            var session = GalraLio.Session;
            IDevice device = session.ConnectedDevice.Device;
            if (device.Properties.HeaderState.Value == HeaderState.Started || device.Properties.HeaderState.Value == HeaderState.Stopped || device.Properties.HeaderState.Value == HeaderState.Terminated)
            {
                var sensorChannel = (CO2Channel)GetCO2Channel().Clone();
                sensorChannel.UseAltituteCompansation = false;
                sensorChannel.UseManualCalibration = true;
                sensorChannel.UseAutoCalibration = true;
                sensorChannel.AltitudeValue = 0.0f;
                sensorChannel.AltitudeUnitsInMetric = false;
                device.Properties.ChannelBy(sensorChannel.ChannelId).Value = sensorChannel;
            }
        }

        /// <summary>
        /// Any exception is swallowed, so the properties can be left partly updated. The finally
        /// block still records the compensation event whenever UseCO2AltitudeCompensation is true,
        /// including a value kept from before a failure.
        /// </summary>
        public void UpdateValues()
        {
            try
            {
                ICO2Channel sensorChannel = GetCO2Channel();
                this.IsEnabled = sensorChannel.IsLoggingEnabled;
                this.UseCO2AltitudeCompensation = sensorChannel.UseAltituteCompansation;
                this.CO2AltitudeCompensationValue = sensorChannel.AltitudeValue.ToString();
                // The metric flag selects meters (index 1); otherwise feet (index 0) is checked.
                // SelectedUnits is set to the matching raw value.
                if(sensorChannel.AltitudeUnitsInMetric)
                {
                    this.OptionsUnits[0].IsCheckVisible = false;
                    this.OptionsUnits[1].IsCheckVisible = true;
                    this.SelectedUnits = (string)this.OptionsUnits[1].Value;
                }
                else
                {
                    this.OptionsUnits[0].IsCheckVisible = true;
                    this.OptionsUnits[1].IsCheckVisible = false;
                    this.SelectedUnits = (string)this.OptionsUnits[0].Value;
                }

                if (sensorChannel.UseManualCalibration)
                {
                    this.OptionsCalibrationMode[0].IsCheckVisible = true;
                }
                else
                {
                    this.OptionsCalibrationMode[0].IsCheckVisible = false;
                }
                if (sensorChannel.UseAutoCalibration)
                {
                    this.OptionsCalibrationMode[1].IsCheckVisible = true;
                }
                else
                {
                    this.OptionsCalibrationMode[1].IsCheckVisible = false;
                }
                // Both flags give the combined label, automatic alone gives the automatic label,
                // and every other case, including neither flag, gives the manual label.
                if(sensorChannel.UseAutoCalibration && sensorChannel.UseManualCalibration)
                {
                    CalibrationMode = AppResources.LabelAutomaticAndManual;
                }
                else
                {
                    CalibrationMode = sensorChannel.UseAutoCalibration ? AppResources.LabelAutomatic : AppResources.LabelManual;
                }
            }
            catch(Exception ex)
            {
            }
            finally
            {
                if(UseCO2AltitudeCompensation)
                    RecordEvent("CO2_Altitude_Compensation");
            }
        }

        /// <summary>
        /// The validation result is not checked here. Text that does not parse is saved as 0, e.g.
        /// "abc" becomes an altitude value of 0.
        /// </summary>
        public void SaveTapped()
        {
            this.ValidateUI();
            float temp;
            bool isParsed = float.TryParse(CO2AltitudeCompensationValue, out temp);
            if (!isParsed)
            {
                temp = 0;
            }
            // A clone is changed and assigned back, so the device property receives a new channel
            // object instead of having the current one changed in place.
            var sensorChannel = (CO2Channel)GetCO2Channel().Clone();
            sensorChannel.UseAltituteCompansation = this.UseCO2AltitudeCompensation;
            sensorChannel.UseManualCalibration = OptionsCalibrationMode[0].IsCheckVisible;
            sensorChannel.UseAutoCalibration = OptionsCalibrationMode[1].IsCheckVisible;
            sensorChannel.AltitudeValue = temp;
            sensorChannel.AltitudeUnitsInMetric = this.OptionsUnits[1].IsCheckVisible;
            GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(sensorChannel.ChannelId).Value = sensorChannel;
        }

        /// <summary>
        /// The type comparison is exact, so a subclass of CO2Channel does not match. If nothing
        /// matches, FirstOrDefault returns null and reading .Value throws.
        /// </summary>
        private ICO2Channel GetCO2Channel()
        {
            return (ICO2Channel)(NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device.Properties.Channels.FirstOrDefault<LorraVex.Devices.Properties.IDeviceProperty<IChannel>>((Func<LorraVex.Devices.Properties.IDeviceProperty<IChannel>, bool>)(c => c.Value.GetType() == typeof(CO2Channel))).Value);
        }

        private void ViewModeChanged(ConfigurationViewModeChangedMessage message)
        {
            IsViewMode = message.IsViewMode;
        }
    }
}
