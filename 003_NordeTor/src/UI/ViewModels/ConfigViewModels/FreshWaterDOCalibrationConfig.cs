/*
 * Builds a read-only summary of the dissolved-oxygen calibration stored on one device channel,
 * picked by the ordinal passed in the config dictionary. The constructor reads that channel once
 * through SetDefaultValues, which chooses a text layout by calibration type and assembles it from
 * the helper builders, each value passing through GetDisplayValue for unit conversion and
 * formatting. Save, cancel and value updates do nothing and validation always passes, so the only
 * state that changes later is the view mode, pushed in through the app messenger, and the enabled
 * flag and message set through UpdateState. Takedown must be called to drop the messenger
 * subscription made in the constructor.
 */
using System.Text;
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using LorraVex.Common;
using LorraVex.Sensors;
using LorraVex.Utilities;
namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class FreshWaterDOCalibrationConfig : ObservableObject, ISensorConfiguration
    {
        private bool _isEnabled;
        private string _configMessage;
        private string _configValue;
        private string _calibrationInfo;
        private bool _isViewMode;
        /// <summary>
        /// Ordinal of the channel this view model shows; set once from the config dictionary and
        /// used for every channel lookup.
        /// </summary>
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
        public event System.EventHandler<ISensorConfiguration> SensorConfigurationChanged;
        public event System.EventHandler HandleUpdateUI;
        /// <summary>
        /// Resolved from the container on every get rather than stored in a field.
        /// </summary>
        public IDeviceService DeviceService => LightInject.ServiceFactoryExtensions.GetInstance<IDeviceService>(Bootstrapper.Container);
        public FreshWaterDOCalibrationConfig(SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
        {
            // The entry must be a boxed byte: the unboxing cast throws InvalidCastException if it
            // was stored as an int, and a missing key throws KeyNotFoundException.
            _ordinal = (byte)config["Ordinal"];
            SetDefaultValues();
            // Keeps IsViewMode in step with the configuration screen's mode; paired with the
            // unsubscribe in Takedown.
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
            // Cast without a type check, so the channel at this ordinal must be a DOChannel or the
            // cast throws.
            var channel = (DOChannel)GalraLio.Session.ConnectedDevice.Device.Properties
                .ChannelBy(_ordinal).Value;

            // An empty ConfigValue marks the channel as calibrated; the not-calibrated message is
            // the only non-empty value set here, and the check below relies on that.
            ConfigValue = channel.RDOCalType == ParameterInfo.CalibrationType.NONE
                ? AppResources.MessageLoggerNotCalibrated
                : "";
            IsEnabled = false;
            // When uncalibrated, IsEnabled stays false and CalibrationInfo is not assigned, so it
            // keeps its earlier value, which is null on first construction.
            if (string.IsNullOrWhiteSpace(ConfigValue))
            {
                IsEnabled = true;
                var cal = new System.Text.StringBuilder();
                // A calibrated channel whose type matches none of these cases gets an empty
                // CalibrationInfo.
                switch (channel.RDOCalType)
                {
                    case ParameterInfo.CalibrationType.ONE_POINT_DO_PCT_SATURATION:
                        cal.Append(Build100PctString(channel));
                        cal.Append("\n"); // extra line break after first series
                        cal.Append(BuildGainOffsetString(channel));
                        break;
                    case ParameterInfo.CalibrationType.TWO_POINT_DO_PCT_SATURATION:
                        // Unlike the first point, the second saturation point shows only its
                        // measured reading, with no temperature or pressure.
                        cal.Append($"{Build100PctString(channel)}\n");
                        cal.Append("\n"); // extra line break after first series
                        cal.Append($"{AppResources._0PctSatTitle}:\n");
                        cal.Append(
                            $"{AppResources.MeasuredDissolvedOxygenTitle}: {GetDisplayValue(Units.DissolvedOxygen, channel.RDOCalMeasured2)}\n");
                        cal.Append("\n"); // extra line break after second series
                        cal.Append(BuildGainOffsetString(channel));
                        break;
                    case ParameterInfo.CalibrationType.ONE_POINT_DO_CONCENTRATION:
                        cal.Append(BuildConcentrationPointString(1, channel));
                        cal.Append("\n"); // extra line break after first series
                        // Slope is shown with three decimals and offset with two in the current
                        // culture, e.g. 1.23456 becomes 1.235 and -0.1 becomes -0.10.
                        cal.Append($"{AppResources.TextSlope}: {channel.ConcentrationSlope.ToString("0.000")}\n");
                        cal.Append($"{AppResources.TextOffset}: {channel.ConcentrationOffset.ToString("0.00")} \n");
                        cal.Append("\n"); // extra line break after second series
                        break;
                    case ParameterInfo.CalibrationType.TWO_POINT_DO_CONCENTRATION:
                        cal.Append(BuildConcentrationPointString(1, channel));
                        cal.Append("\n"); // extra line break after first series
                        cal.Append(BuildConcentrationPointString(2, channel));
                        cal.Append("\n"); // extra line break after second series
                        cal.Append($"{AppResources.TextSlope}: {channel.ConcentrationSlope.ToString("0.000")}\n");
                        cal.Append($"{AppResources.TextOffset}: {channel.ConcentrationOffset.ToString("0.00")} \n");
                        cal.Append("\n"); // extra line break after second series
                        break;
                }
                CalibrationInfo = cal.ToString();
            }
        }
        private string Build100PctString(DOChannel channel)
        {
            // 100 %
            var cal = new StringBuilder();
            cal.Append($"{AppResources._100PctSatTitle}:\n");
            cal.Append($"{AppResources.MeasurementTypeTemperature}: {GetDisplayValue(Units.Temperature, channel.RDOCalTemp1)}\n");
            cal.Append($"{AppResources.MeasurementTypeBarometricPressure}: {GetDisplayValue(Units.Pressure, channel.RDOCal100Baro)}\n");
            cal.Append($"{AppResources.MeasuredDissolvedOxygenTitle} : {GetDisplayValue(Units.DissolvedOxygen, channel.RDOCalMeasured1)}\n");
            return cal.ToString();
        }
        private string BuildGainOffsetString(DOChannel dOChannel)
        {
            var cal = new StringBuilder();
            cal.Append($"{AppResources.GainAdjustmentLabel} {dOChannel.GainAdjustment}\n");
            cal.Append($"{AppResources.OffsetAdjustmentLabel} {dOChannel.OffsetAdjustment}\n");
            return cal.ToString();
        }
        private string BuildConcentrationPointString(int pointNo, DOChannel channel)
        {
            var cal = new StringBuilder();
            // Point 1 reads the *1 fields under the non-zero title; any other number reads the *2
            // fields under the zero title, so passing 2 in the two-point case gives the zero
            // point.
            cal.Append($"{(pointNo == 1 ? AppResources.NonZeroCalibrationPointTitle : AppResources.ZeroCalibrationPointTitle)}:\n");
            cal.Append($"{AppResources.ConfigReferenceDissolvedOxygen}: {GetDisplayValue(Units.DissolvedOxygen, pointNo==1?channel.RDOCalRef1:channel.RDOCalRef2)}\n");
            cal.Append($"{AppResources.ConfigMeasuredDissolvedOxygen}: {GetDisplayValue(Units.DissolvedOxygen, pointNo == 1 ? channel.RDOCalMeasured1 : channel.RDOCalMeasured2)}\n");
            cal.Append($"{AppResources.MeasurementTypeTemperature}: {GetDisplayValue(Units.Temperature, pointNo == 1 ? channel.RDOCalTemp1 : channel.RDOCalTemp2)}\n");
            return cal.ToString();
        }
        private string GetDisplayValue(IUnit unit, double value)
        {
            // Converts only when the preference is US; otherwise the stored value is shown
            // unchanged with the SI label.
            value = NordeTor.UI.Utilities.Preferences.Units == Units.US ? unit.ToUS(value, true) : value;
            string units = NordeTor.UI.Utilities.Preferences.Units == Units.US ? unit.USUnit : unit.SIUnit;
            // The result is the number formatted with the unit's display pattern, a space, then
            // the unit label.
            return LorraVex.Sensors.DeviceSensors.FormatReading(value, unit.DisplayPattern) + " " + units;
        }
        public void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
        }
        public void UpdateSensor(short sid)
        {
        }
        /// <summary>
        /// HandleUpdateUI is raised after both properties are set so the view reads the new state.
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
        /// Nothing here is editable, so validation always succeeds with an empty message.
        /// </summary>
        public Tuple<bool, string> Validate()
        {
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
