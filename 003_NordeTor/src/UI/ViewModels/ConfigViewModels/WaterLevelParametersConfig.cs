/*
 * Shows a water-level channel's reference level and water density as read-only display strings,
 * converting both to US units unless the unit preference is 1. The constructor reads the channel
 * ordinal from the config dictionary, builds a table of named densities, fills the strings once,
 * and subscribes to calibration update messages so the strings refresh later. The save, cancel,
 * default, takedown and sensor-update hooks do nothing, and both validation methods always report
 * success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using LorraVex.Common;
using LorraVex.Sensors;
using static NordeTor.UI.Utilities.Preferences;
using static LorraVex.Utilities.Units;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class WaterLevelParametersConfig : ObservableObject, ISensorConfiguration
    {
        private bool _isEnabled;
        public event EventHandler<ISensorConfiguration> SensorConfigurationChanged;

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        private string _configMessage;
        public string ConfigMessage
        {
            get => _configMessage;
            set => SetProperty(ref _configMessage, value);
        }

        private string _configWaterLevelValue;
        public string ConfigWaterLevelValue
        {
            get => _configWaterLevelValue;
            set => SetProperty(ref _configWaterLevelValue, value);
        }

        private string _configWaterDensityValue;
        public string ConfigWaterDensityValue
        {
            get => _configWaterDensityValue;
            set => SetProperty(ref _configWaterDensityValue, value);
        }

        private readonly byte _ordinal;
        private readonly (string display, float value)[] _waterLevelDensities;
        /// <summary>
        /// Three decimal places, so a density of 1000 is shown as 1000.000 followed by the unit
        /// text.
        /// </summary>
        private const string _waterDensityStringFormat = "{0:#.000} {1:S}";

        public IDeviceService DeviceService => Bootstrapper.Container.GetInstance<IDeviceService>();
        private readonly bool _isSIUnit;

        public WaterLevelParametersConfig(SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
        {
            _isSIUnit = Preferences.Units == 1;
            _ordinal = (byte)config["Ordinal"];
            // Matching in UpdateValues is by exact float equality against these values, and the 0
            // entry is special: a stored density of 0 selects the adjusted-for-temperature label
            // with no number after it.
            _waterLevelDensities = new[] {
                (display: AppResources.LabelFreshWaterAdjustedForTemp, value: 0.0f),
                (display: AppResources.LabelFreshWater, value: 1000.0f),
                (display: AppResources.LabelSaltWater, value: 1025.005f),
                (display: AppResources.LabelBrackishWater, value: 1009.996f)
            };
            UpdateValues();

            // Every calibration message triggers a full re-read through UpdateValues.
            GalraLio.AppMessenger.Unsubscribe<UpdateWaterLevelCalibrationMessage>(HandleRefWaterLevelSetEvent);
            GalraLio.AppMessenger.Subscribe<UpdateWaterLevelCalibrationMessage>(HandleRefWaterLevelSetEvent);
        }

        private void HandleRefWaterLevelSetEvent(UpdateWaterLevelCalibrationMessage message)
        {
            UpdateValues();
        }

        public void SaveTapped() { }
        public void SetDefaultValues() { }
        public void Takedown() { }
        public void CancelTapped() { }
        public void UpdateSensor(short sid) { }

        /// <summary>
        /// The message argument is ignored; only the enabled flag is kept.
        /// </summary>
        public void UpdateState(bool isEnabled, string message)
        {
            IsEnabled = isEnabled;
        }

        public void UpdateValues()
        {
            // The channel is looked up on the currently connected device on every call rather than
            // cached, so the strings always reflect the device's current values.
            var channel = GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(_ordinal, "").Value as WaterLevelChannel;

            ConfigWaterLevelValue = _isSIUnit
                ? $"{channel.ReferenceWaterLevel} {WaterDepth.SIUnit}"
                : $"{WaterDepth.ToUS(channel.ReferenceWaterLevel, true)} {WaterDepth.USUnit}";

            var waterDensity = channel.WaterDensity;
            // Matching below uses the raw density, while only the displayed number is converted to
            // US units.
            var waterDensityOutput = _isSIUnit ? waterDensity : WaterDensity.ToUS(waterDensity, true);
            var unitDisplay = _isSIUnit ? WaterDensity.SIUnit : WaterDensity.USUnit;

            // For example, a stored 1025.005 shows the salt-water label followed by "(1025.005
            // unit)" in SI, while an unlisted value such as 1012 shows only the converted number
            // and unit, without a label or the fixed format.
            if (_waterLevelDensities.Any(x => x.value == waterDensity))
            {
                var val = _waterLevelDensities.First(x => x.value == waterDensity);
                if (waterDensity == 0)
                {
                    ConfigWaterDensityValue = val.display;
                }
                else
                {
                    ConfigWaterDensityValue = val.display + " (" + string.Format(_waterDensityStringFormat, waterDensityOutput, unitDisplay) + ")";
                }
            }
            else
            {
                ConfigWaterDensityValue = $"{waterDensityOutput} {unitDisplay}";
            }
        }

        public Tuple<bool, string> Validate()
        {
            return new Tuple<bool, string>(true, "");
        }

        public bool ValidateUI()
        {
            return true;
        }
    }
}
