/*
 * Lets the user choose non-linear or linear temperature compensation for a specific-conductivity
 * channel and, for linear, a value in percent per degree. The constructor builds the two option
 * items, wires the selection command, then loads the channel's current settings through
 * SetDefaultValues. Choosing an option sets the linear flag and calls SaveTapped, which validates,
 * writes a modified clone of the channel back into the session, raises SensorConfigurationChanged
 * and refreshes the summary text in ConfigValue. The option whose IsCheckVisible is set is what
 * SaveTapped stores as the mode, and the messenger subscription from the constructor is released
 * in Takedown.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using LorraVex.Common;
using LorraVex.Devices.Configuration;
using LorraVex.Sensors;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class SCTempCompensationConfig : ObservableObject, ISensorConfiguration
    {
        private bool _isEnabled;
        private string _configMessage;
        private string _configValue;
        private bool _isError;
        private string _error;
        private bool _isViewMode;
        private bool _isLinearModeSelected;
        private string _compensationLinearValue;
        /// <summary>
        /// Holds two options, one per mode, each carrying its TempCompensationMode in Value.
        /// </summary>
        private ObservableCollection<IOptionItem> _tempCompensationOptions;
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
        public bool IsLinearModeSelected
        {
            get => _isLinearModeSelected;
            set => SetProperty(ref _isLinearModeSelected, value);
        }
        public string CompensationLinearValue
        {
            get => _compensationLinearValue;
            set => SetProperty(ref _compensationLinearValue, value);
        }
        public ObservableCollection<IOptionItem> TempCompensationOptions
        {
            get => _tempCompensationOptions;
            set => SetProperty(ref _tempCompensationOptions, value);
        }
        public ICommand TempCompensationOptionSelected { get; private set; }

        public event System.EventHandler<ISensorConfiguration> SensorConfigurationChanged;
        public event System.EventHandler HandleUpdateUI;

        public IDeviceService DeviceService => LightInject.ServiceFactoryExtensions.GetInstance<IDeviceService>(Bootstrapper.Container);

        public SCTempCompensationConfig(SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
        {
            _ordinal = (byte)config["Ordinal"];

            TempCompensationOptions = new ObservableCollection<IOptionItem>(
            new[]
            {
                new OptionItem
                {
                    // Check marks start off; SetDefaultValues sets the one matching the channel's
                    // mode.
                    IsCheckVisible = false,
                    OptionKey = TempCompensationMode.NonLinear.ToString(),
                    Option = AppResources.LableNonLinear,
                    Value = TempCompensationMode.NonLinear
                },
                new OptionItem
                {
                    IsCheckVisible = false,
                    OptionKey = TempCompensationMode.Linear.ToString(),
                    Option = AppResources.LabelLinear,
                    Value = TempCompensationMode.Linear
                }
            });
            TempCompensationOptionSelected = new NordeTor.UI.Utilities.Command(CompensationOptionSelected);

            SetDefaultValues();
            GalraLio.AppMessenger.Subscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }

        private void CompensationOptionSelected(object obj)
        {
            if (obj is IOptionItem option)
            {
                // Value is unboxed to TempCompensationMode, so every option passed in must carry
                // that enum.
                if ((TempCompensationMode)option.Value == TempCompensationMode.Linear)
                {
                    IsLinearModeSelected = true;
                    // SaveTapped takes the mode from the option whose IsCheckVisible is set, not
                    // from the option passed to this method.
                    SaveTapped();
                }
                else
                {
                    IsLinearModeSelected = false;
                    // Choosing non-linear resets the linear value to 2.1, which is saved with the
                    // channel and shown again if linear is chosen later.
                    CompensationLinearValue = "2.1";
                    SaveTapped();
                }
            }
        }

        public void CancelTapped()
        {
        }

        public void SaveTapped()
        {
            if (ValidateUI())
            {
                // Changes are made on a clone, which replaces the stored channel only after every
                // field is set.
                var channelToUpdate = (SpecficConductivityChannel)(GalraLio.Session.ConnectedDevice.Device.Properties
                .ChannelBy(_ordinal).Value as SpecficConductivityChannel).Clone();
                
                // Only reached after ValidateUI passes, so unparsable text gets here only when the
                // control is disabled or non-linear is chosen, and then 0.0 is stored.
                if (!float.TryParse(CompensationLinearValue, out float compValue))
                {
                    compValue = 0.0f;
                }
                channelToUpdate.CompensationLinearValue = compValue;
                // If no option is checked the mode saved is Unknown, which SetDefaultValues later
                // turns into NonLinear.
                channelToUpdate.TempCompensationMode = (TempCompensationMode)(TempCompensationOptions.FirstOrDefault(x => x.IsCheckVisible)?.Value
                            ?? TempCompensationMode.Unknown);

                // Written back by the clone's ChannelId, whereas reads in this class use _ordinal.
                GalraLio.Session.ConnectedDevice.Device.Properties
                    .ChannelBy(channelToUpdate.ChannelId).Value = channelToUpdate;
            }
             
            // The event and summary refresh run even when validation failed; then ConfigValue
            // reflects the entered text, e.g. Linear 3.5 %/°C, while the stored channel is
            // unchanged.
            SensorConfigurationChanged.Invoke(this, this);
            UpdateValues();
        }

        public void SetDefaultValues()
        {
            SpecficConductivityChannel channel = GalraLio.Session.ConnectedDevice.Device.Properties
                .ChannelBy(_ordinal).Value as SpecficConductivityChannel;

            // Unknown is replaced with NonLinear on the channel object returned by the lookup, not
            // on a clone, before the options are marked.
            if (channel.TempCompensationMode == TempCompensationMode.Unknown)
            {
                channel.TempCompensationMode = TempCompensationMode.NonLinear;
            }
            foreach (var option in TempCompensationOptions)
            {
                // Exactly one option ends up checked, since the mode here can no longer be
                // Unknown.
                option.IsCheckVisible = (TempCompensationMode)option.Value == channel.TempCompensationMode;
            }

            IsLinearModeSelected = channel.TempCompensationMode == TempCompensationMode.Linear;
            // Uses the float's default ToString, so 2.1f appears as 2.1.
            CompensationLinearValue = channel.CompensationLinearValue.ToString();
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
            HandleUpdateUI?.Invoke(this, System.EventArgs.Empty);
        }

        public void UpdateValues()
        {
            // Example: linear with value 1.9 gives the linear label followed by 1.9 %/°C;
            // non-linear shows only its label.
            ConfigValue = IsLinearModeSelected ? AppResources.LabelLinear + " " + CompensationLinearValue + " %/°C" :
                AppResources.LableNonLinear;
        }

        public Tuple<bool, string> Validate()
        {
            IsError = false;
            Error = string.Empty;
            // The range is only checked when enabled and in linear mode; otherwise any text
            // passes.
            if (IsEnabled && IsLinearModeSelected)
            {
                // Must have valid value between 0 and 3, inclusive
                if (!float.TryParse(CompensationLinearValue, out float compValue) ||
                        compValue < 0 || compValue > 3)
                {
                    // Bounds are inclusive: 0 and 3 pass, while 3.01, -0.5 or non-numeric text
                    // fail.
                    IsError = true;
                    Error = string.Format(AppResources.ValueBetweenValidationMessage, "0.0", "3.0");
                    HandleUpdateUI?.Invoke(this, System.EventArgs.Empty);
                    return System.Tuple.Create(false, Error);
                }
            }
            // HandleUpdateUI fires on success too, so a previously shown error is redrawn as
            // cleared.
            HandleUpdateUI?.Invoke(this, System.EventArgs.Empty);
            return new Tuple<bool, string>(true, "");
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
