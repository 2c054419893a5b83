using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using LorraVex.Common;
using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Sensors;
using LorraVex.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.Views;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    /// <summary>
    /// Shows the stored conductivity calibration of one electrical-conductivity channel as
    /// read-only text, chosen by the ordinal in the configuration dictionary. SetDefaultValues
    /// builds the text once, when the object is constructed. Each calibration point is formatted in
    /// the user's unit system. Save, cancel and value updates do nothing, and Validate always
    /// succeeds.
    /// </summary>
    public class ECConductivityCalibration : ObservableObject, ISensorConfiguration
    {
        #region private members
        private bool _isEnabled;
        private string _configMessage;
        private string _configValue;
        private string _calibrationInfo;
        private bool _isViewMode;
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
        public string CalibrationInfo
        {
            get => _calibrationInfo;
            set => SetProperty(ref _calibrationInfo, value);
        }
        public bool IsViewMode
        {
            get => _isViewMode;
            set => SetProperty(ref _isViewMode, value);
        }

        public IDeviceService DeviceService => Bootstrapper.Container.GetInstance<IDeviceService>();
        #endregion

        public event EventHandler<ISensorConfiguration> SensorConfigurationChanged;
        public event EventHandler HandleUpdateUI;

        public ECConductivityCalibration(SensorConfiguration.SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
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
        }

        public void SetDefaultValues()
        {
            var sensorChannel = (ElectricalConductivityChannel)GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(_ordinal).Value;
            // A null calibration, null Points or an empty list counts as not calibrated. The
            // lifted comparison on a null count is false, so the negation makes it true. An empty
            // ConfigValue means points exist.
            ConfigValue = sensorChannel.ConductivityCalbration == null || !(sensorChannel.ConductivityCalbration.Points?.Count > 0) ? AppResources.MessageLoggerNotCalibrated : "";
            // IsEnabled is true only when points exist. UpdateState can later override it.
            IsEnabled = false;
            if (string.IsNullOrWhiteSpace(ConfigValue))
            {
                IsEnabled = true;
                var buffer = new StringBuilder();
                for (int i = 0; i < sensorChannel.ConductivityCalbration.Points.Count; i++)
                {
                    // Points are numbered from 1. Conductance values are shown without decimals,
                    // while temperature is shown with the unit's display pattern.
                    buffer.Append($"{AppResources.ConfigCalibrationPoint} {i+1} : \n");
                    buffer.Append($"{AppResources.NominalConductanceLabel}: {GetDisplayValue(sensorChannel.Unit, sensorChannel.ConductivityCalbration.Points[i].SCReferenceConductivity, false)} \n");
                    buffer.Append($"{AppResources.ConfigTemperature}: {GetDisplayValue(Units.Temperature, sensorChannel.ConductivityCalbration.Points[i].Temperature)} \n");
                    buffer.Append($"{AppResources.NominalConductivityLabel}: {GetDisplayValue(sensorChannel.Unit, sensorChannel.ConductivityCalbration.Points[i].ReferenceConductivity, false)} \n");
                    buffer.Append($"{AppResources.PreCalConductivityLabel}: {GetDisplayValue(sensorChannel.Unit, sensorChannel.ConductivityCalbration.Points[i].MeasuredConductivity, false)} \n");
                    // Adds a blank line between points but not after the last one.
                    if (i + 1 < sensorChannel.ConductivityCalbration.Points.Count)
                    {
                        buffer.Append("\n");
                    }
                }
                CalibrationInfo = buffer.ToString();
            }
        }

        /// <summary>
        /// In US units the value goes through ToUS and the US unit label; otherwise the SI value
        /// and label are used. Without decimals, the "#" format rounds to a whole number, e.g.
        /// 1413.6 gives "1414". A value of 0 gives no digits, leaving just the space and unit.
        /// </summary>
        private string GetDisplayValue(IUnit unit, double value, bool shouldDisplayDecimals = true) {
            value = Preferences.Units == UnitSystem.US ? unit.ToUS(value, true) : value;
            string displayUnit = Preferences.Units == UnitSystem.US ? unit.USUnit : unit.SIUnit;

            return shouldDisplayDecimals ? DeviceSensors.FormatReading(value, unit.DisplayPattern) + " " + displayUnit : value.ToString("#") + " " + displayUnit;
        }

        public void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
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
            HandleUpdateUI?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateValues()
        {
        }

        /// <summary>
        /// Nothing on this view can be edited, so validation always passes.
        /// </summary>
        public Tuple<bool, string> Validate()
        {
            return new Tuple<bool, string>(true, "");
        }

        public bool ValidateUI() => Validate().Item1;

        private void ViewModeChanged(ConfigurationViewModeChangedMessage message)
        {
            IsViewMode = message.IsViewMode;
        }
    }
}
