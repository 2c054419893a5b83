/*
 * Shows a read-only information cell whose value, for the logging-capacity config type, is either
 * the event-dependent text or a logging duration calculated from the connected device. A messenger
 * subscription supplies the state-event flag, and each message stores the flag and recalculates
 * through SetDefaultValues. UpdateValues runs the same calculation, but only when the cell's
 * UniqueStr matches the connected device and the changed key can affect the duration. The info
 * command picks its dialog text from the config type and the device model. Saving writes nothing,
 * and validation always passes.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class TextInfoConfigViewCellViewModel : ConfigViewCellViewModel
    {
        /// <summary>
        /// Only the state-event message sets this; it starts false, so until a message arrives the
        /// duration is calculated rather than shown as event dependent.
        /// </summary>
        private bool _isStateEventOptionSelected;

        public ICommand InfoCommand { get; set; }

        public TextInfoConfigViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            InfoCommand = new AsyncCommand(InfoButtonTapped);
            NorsaFen.Current.Subscribe<UpdateStateEventStatus>(OnStateEventOptionSelectedReceived);

            SetDefaultValues();
        }

        private void OnStateEventOptionSelectedReceived(UpdateStateEventStatus statusReceived)
        {
            _isStateEventOptionSelected = statusReceived.IsStateEventSelected;

            SetDefaultValues();
        }

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();

            // Other config types keep whatever base.SetDefaultValues set; only logging-capacity
            // cells are overwritten here.
            if (IsLoggingCapacityControl())
            {
                if (_isStateEventOptionSelected)
                {
                    ConfigurationValue = AppResources.EventDependent;

                    return;
                }

                ConfigurationValue = AppUtilities.CalculateLoggingDuration(GalraLio.Session.ConnectedDevice.Device);
            }
        }

        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null)
        {
            // The cell only reacts when its UniqueStr equals "model-serial" of the connected
            // device. For example, model 8193 with serial 1234 gives "8193-1234".
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
            {
                return;
            }

            // A null message is a full refresh, so it skips the key filter and always
            // recalculates.
            if (message is not null)
            {
                if (!NeedsUpdate(message.KeyChanged))
                {
                    return;
                }
            }

            if (IsLoggingCapacityControl())
            {
                if (_isStateEventOptionSelected)
                {
                    ConfigurationValue = AppResources.EventDependent;

                    return;
                }

                ConfigurationValue = AppUtilities.CalculateLoggingDuration(GalraLio.Session.ConnectedDevice.Device);
            }
        }

        /// <summary>
        /// Nothing is written to the device, because the cell is display only.
        /// </summary>
        public override void SaveProperty()
        {
        }

        public override bool Validate()
        {
            return true;
        }

        private async Task InfoButtonTapped()
        {
            if ((string)Config[NordeTor.UI.Constants.JSONKeys.ConfigType] == NordeTor.UI.Constants.JSONKeys.TypeWaterLevel)
            {
                await DialogService.ShowMessage(AppResources.HeaderLabel_WaterLevelInfo, AppResources.Message_WaterLevelInfo, string.Empty, AppResources.ButtonOK);
            }
            else
            {
                string title = AppResources.HeaderLabel_LoggingIntervalInfo;
                // The resource holds literal backslash-n sequences, and replacing them with
                // Environment.NewLine makes the dialog show real line breaks.
                string message = AppResources.Message_LoggingIntervalInfo.Replace("\\n", Environment.NewLine);

                // wiping product
                if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value == 8193)
                {
                    title = AppResources.WipingCapacityInfoTitle;
                    message = AppResources.WipingCapacityInfoMessage;
                }

                await DialogService.ShowMessage(title, message, "", AppResources.ButtonOK);
            }
        }

        private bool NeedsUpdate(string keyChanged)
        {
            // A null or empty key counts as an unspecified change, so the cell recalculates.
            if (string.IsNullOrEmpty(keyChanged))
            {
                return true;
            }

            // string.Equals is an ordinal, case-sensitive whole-string match, so a key must equal
            // one of these exactly, including the literal ".Sensor.Enabled".
            if (keyChanged.Equals(NordeTor.UI.Constants.ConfigKeys.ConfigLoggingInterval)
               || keyChanged.Equals(NordeTor.UI.Constants.ConfigKeys.ConfigLoggingIntervals)
               || keyChanged.Equals(NordeTor.UI.Constants.ConfigKeys.ConfigLoggingMode)
               || keyChanged.Equals(".Sensor.Enabled")
               || keyChanged.Equals(NordeTor.UI.Constants.ConfigKeys.ConfigInternalLoggingType)
               || keyChanged.Equals($"{NordeTor.UI.Constants.ConfigKeys.ConfigWiperSettings}"))
            {
                return true;
            }

            return false;
        }

        private bool IsLoggingCapacityControl()
        {
            // The indexer throws if Config lacks the type key. A non-string value fails the cast.
            return (string)Config[NordeTor.UI.Constants.JSONKeys.ConfigType] == NordeTor.UI.Constants.JSONKeys.TypeLoggingCapacity;
        }
    }
}
