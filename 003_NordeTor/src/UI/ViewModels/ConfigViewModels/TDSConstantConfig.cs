/*
 * Edits the TDS constant of one channel, chosen by the ordinal in the config dictionary, keeping
 * the value as text for the entry field. SetDefaultValues loads it from the channel at
 * construction; SaveTapped validates it against the 0.3 to 1 range, writes a changed clone back
 * into the session, raises SensorConfigurationChanged and rebuilds the ConfigValue summary. View
 * mode follows messenger messages until Takedown unsubscribes.
 */
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using LorraVex.Common;
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class TDSConstantConfig : ObservableObject, ISensorConfiguration
    {
        private bool _isEnabled;
        private string _configMessage;
        private string _configValue;
        private bool _isError;
        private string _error;
        private bool _isViewMode;
        private string _tDSConstantValue;
        private readonly byte _ordinal;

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
        public string TDSConstantValue
        {
            get => _tDSConstantValue;
            set => SetProperty(ref _tDSConstantValue, value);
        }

        public event System.EventHandler<ISensorConfiguration> SensorConfigurationChanged;
        public event System.EventHandler HandleUpdateUI;
        public IDeviceService DeviceService => LightInject.ServiceFactoryExtensions.GetInstance<IDeviceService>(Bootstrapper.Container);

        public TDSConstantConfig(SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
        {
            // Must be a boxed byte, or the unboxing cast throws.
            _ordinal = (byte)config["Ordinal"];
            SetDefaultValues();
            GalraLio.AppMessenger.Subscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }

        public void CancelTapped()
        {
        }

        public void SaveTapped()
        {
            if (ValidateUI())
            {
                // Cloned so the stored channel is replaced as a whole rather than edited in place;
                // the cast requires a TDSChannel at this ordinal.
                TDSChannel channel = (TDSChannel)(GalraLio.Session.ConnectedDevice.Device.Properties
                    .ChannelBy(_ordinal).Value as TDSChannel).Clone();
                // Parsing fails here only when validation was skipped because IsEnabled is false;
                // the default 0.30 is then stored and also written back to the text field.
                if (!float.TryParse(TDSConstantValue, out float tdsValue))
                {
                    tdsValue = 0.30f;
                    TDSConstantValue = "0.30";
                }
                channel.TDSConstant = tdsValue;

                // Update the project session
                GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(channel.ChannelId).Value = channel;
            }
            // Raised and the summary rebuilt whether or not validation passed.
            SensorConfigurationChanged.Invoke(this, this);
            UpdateValues();
        }

        public void SetDefaultValues()
        {
            TDSChannel channel = GalraLio.Session.ConnectedDevice.Device.Properties
                .ChannelBy(_ordinal).Value as TDSChannel;
            // Float default formatting, so a constant of 0.65f shows as 0.65.
            TDSConstantValue = channel.TDSConstant.ToString();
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
            // Raised with null event args, so handlers get no EventArgs instance.
            HandleUpdateUI?.Invoke(this, null);
        }

        public void UpdateValues()
        {
            // Example: a value of 0.65 gives 0.65 ke.
            ConfigValue = $"{TDSConstantValue} ke";
        }

        public System.Tuple<bool, string> Validate()
        {
            IsError = false;
            Error = string.Empty;
            // Only checked while enabled; a disabled control passes with any text.
            if (IsEnabled)
            {
                // Must be between 0.3 and 1
                if (!float.TryParse(TDSConstantValue, out float tdsValue) ||
                     tdsValue < 0.3 || tdsValue > 1)
                {
                    // Bounds are inclusive; the float 0.3 parsed from text widens to slightly
                    // above the double 0.3, so 0.3 passes, while 0.29 or 1.01 fails.
                    IsError = true;
                    Error = string.Format(AppResources.ValueBetweenValidationMessage, "0.30", "1.0");
                    HandleUpdateUI?.Invoke(this, null);
                    return System.Tuple.Create(false, Error);
                }
            }
            // Fired on success too, so a previously shown error is cleared in the view.
            HandleUpdateUI?.Invoke(this, null);
            return new System.Tuple<bool, string>(true, "");
        }
        public bool ValidateUI()
        {
            return Validate().Item1;
        }
        private void ViewModeChanged(ConfigurationViewModeChangedMessage message)
        {
            IsViewMode = message.IsViewMode;
        }
    }
}
