/*
 * Edits the salinity setting of one dissolved-oxygen channel, chosen by the ordinal in the
 * configuration dictionary. SetDefaultValues reads the current salinity as text and picks a unit
 * label from the user's unit preference. Validate accepts salinity from 0 to 42 inclusive.
 * SaveTapped writes a cloned channel with the parsed value back to the device, raises
 * SensorConfigurationChanged and refreshes ConfigValue.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class DissolvedOxygenViewModel : ObservableObject, ISensorConfiguration
    {
        #region private members
        private bool _isEnabled;
        private string _configMessage;
        private string _configValue;
        private bool _isError;
        private string _error;
        private bool _isViewMode;
        private string _salinityValue;
        private string _salinityUnit;
        private readonly byte _ordinal;

        #endregion

        #region public properties

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public string ConfigMessage
        {
            get => _configMessage;
            set => SetProperty(ref _configMessage, value);
        }

        public string ConfigValue
        {
            get => _configValue;
            set => SetProperty(ref _configValue, value);
        }

        public bool IsError
        {
            get => _isError;
            set => SetProperty(ref _isError, value);
        }

        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => SetProperty(ref _isViewMode, value);
        }

        public string SalinityValue
        {
            get => _salinityValue;
            set { SetProperty(ref _salinityValue, value); }
        }

        public string SalinityUnit
        {
            get => _salinityUnit;
            set { SetProperty(ref _salinityUnit, value); }
        }

        public IDeviceService DeviceService => Bootstrapper.Container.GetInstance<IDeviceService>();

        public event EventHandler<ISensorConfiguration> SensorConfigurationChanged;
        public event EventHandler HandleUpdateUI;
        #endregion

        public DissolvedOxygenViewModel(SensorConfiguration.SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
        {
            // Unboxing needs a boxed byte. An int stored under "Ordinal" would throw
            // InvalidCastException.
            _ordinal = (byte)config["Ordinal"];
            SetDefaultValues();
            GalraLio.AppMessenger.Subscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }
        public void CancelTapped()
        {
        }

        public void SaveTapped()
        {
            // Only valid input is written to the device. The change event and the ConfigValue
            // refresh below run whether or not validation passed.
            if (this.ValidateUI())
            {
                var sensorChannel = (DOChannel)((DOChannel)NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(_ordinal).Value).Clone();
                float temp;
                // Validation has passed at this point, so this fallback mainly covers a disabled
                // channel, where Validate skips the parse. The text is reset to "0.00" to match
                // the saved 0.
                if (!float.TryParse(SalinityValue, out temp))
                {
                    temp = 0.0f;
                    SalinityValue = "0.00";
                }
                sensorChannel.Salinity = temp;
                NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(sensorChannel.ChannelId).Value = sensorChannel;
            }
            this.SensorConfigurationChanged.Invoke(this, this);
            this.UpdateValues();
        }

        public void SetDefaultValues()
        {
            var sensorChannel = (DOChannel)NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(_ordinal).Value;
            SalinityValue = sensorChannel.Salinity.ToString();
            // Only the unit label follows the preference; the salinity number is shown as stored
            // on the channel, with no conversion.
            SalinityUnit = Preferences.Units == UnitSystem.US ? Units.Salinity.USUnit : Units.Salinity.SIUnit;
        }

        public void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }

        public void UpdateSensor(short sid)
        {
            
        }

        public void UpdateState(bool isEnabled, string message)
        {
            IsEnabled = isEnabled;
            ConfigMessage = message;
            HandleUpdateUI?.Invoke(this, null);
        }

        public void UpdateValues()
        {
            // Joins the current text and unit, e.g. "35" and the unit label give "35 " followed by
            // the unit.
            ConfigValue = SalinityValue + " " + SalinityUnit;
       }

        public Tuple<bool, string> Validate()
        {
            IsError = false;
            Error = string.Empty;

            // A disabled channel is always valid. When enabled, text that does not parse and
            // values outside 0 to 42, such as 42.5 or -1, fail with the range message.
            if (IsEnabled)
            {
                float val;
                bool isParsed = float.TryParse(SalinityValue, out val);
                if (!isParsed || val < 0.0 || val > 42.0)
                {
                    IsError = true;
                    Error = string.Format(AppResources.ValueBetweenValidationMessage, "0", "42");
                    HandleUpdateUI?.Invoke(this, null);

                    return Tuple.Create(false, Error);
                }
            }

            HandleUpdateUI?.Invoke(this, null);

            return new Tuple<bool, string>(true, "");
        }

        public bool ValidateUI() => Validate().Item1;

        private void ViewModeChanged(ConfigurationViewModeChangedMessage message)
        {
            IsViewMode = message.IsViewMode;
        }
    }
}
