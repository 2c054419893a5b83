/*
 * Shows a popup that lets the user pick which channel of the connected device to calibrate, then
 * opens the calibration popup for that channel. The caller sets the calibration type, which picks
 * a sensor type and collects the device channels of that type in ordinal order. With exactly one
 * match it skips the choice and goes straight on; with several it fills Channels for the user to
 * pick from; with none it hides the dialog. The chosen ordinal sets SensorPortName on the device's
 * calibration process before that process is handed to the next popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Devices.Calibration.WaterDepth;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.MBUSCalibration
{
    public class ChannelSelectionPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Read once, when the view model is built, so the popup keeps working with the device that
        /// was connected at that moment.
        /// </summary>
        private readonly IDevice _device = GalraLio.Session.ConnectedDevice.Device;

        public ChannelSelectionPopupViewModel()
        {
            Channels = new ObservableCollection<IOptionItem>();

            ClosePopupCommand = new AsyncCommand(HideChannelSelectionPopup);
            ProceedClickedCommand = new AsyncCommand(ProceedClicked);
            ChannelSelectedCommand = new Command(ChannelSelected);
        }

        #region Properties

        private ObservableCollection<IOptionItem> _channels;
        public ObservableCollection<IOptionItem> Channels
        {
            get { return _channels; }
            set { SetProperty(ref _channels, value, nameof(Channels)); }
        }

        private bool _isError;
        public bool IsError
        {
            get { return _isError; }
            set { SetProperty(ref _isError, value, nameof(IsError)); }
        }

        #endregion

        #region Commands

        public ICommand ClosePopupCommand { get; private set; }

        public ICommand ProceedClickedCommand { get; private set; }

        public ICommand ChannelSelectedCommand { get; private set; }

        #endregion

        #region Methods

        private CalibrationType _calibrationType;
        /// <summary>
        /// Must be called after construction: the command handlers and the channel list all depend
        /// on the stored type.
        /// </summary>
        public void SetCalibrationType(CalibrationType calibrationType)
        {
            _calibrationType = calibrationType;

            GetChannelListFromCalibrationType();
        }

        private void GetChannelListFromCalibrationType()
        {
            var currentSensorType = GetSensorType();

            // The query is deferred, so Count() and First() below each enumerate the device
            // channels again.
            var channelList = _device.Properties.Channels.Where(x => x.Value.SensorSpec.SensorType == currentSensorType).OrderBy(x => x.Value.Ordinal).Select(x => x.Value);

            if (channelList.Count() == 1)
            {
                // The result is discarded, so the caller does not wait for the navigation.
                _ = Task.Run(async () => await NavigateToNextPage(channelList.First().Ordinal));
            }
            else if (channelList.Count() > 1)
            {
                // Built as a new collection and assigned in one step on the main thread, so the
                // bound list is replaced once rather than growing item by item.
                var channels = new ObservableCollection<IOptionItem>();
                var modelNumberConverter = new Converters.PIDConverters.SensorPIDToModelNumberConverter();
                foreach (var channel in channelList)
                {
                    var sensorPort = _device.Properties.SensorPort(channel).Value;
                    // Value holds the channel ordinal, which ProceedClicked casts back to byte.
                    // IsCheckVisible works as the selection flag, so every option starts
                    // unselected.
                    channels.Add(new OptionItem()
                    {
                        Option = $"{modelNumberConverter.Convert(sensorPort, null, null, null)} ({sensorPort.ConnectedSensor.SerialNumber})",
                        OptionDescription = GetOptionDescription(channel),
                        Value = channel.Ordinal,
                        IsCheckVisible = false
                    });
                }
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Channels = channels;
                });
            }
            else
            {
                // No channel of the needed sensor type, so there is nothing to calibrate and the
                // dialog is closed.
                _ = Task.Run(BaseViewModel.DialogService.Hide);
            }
        }

        private async Task HideChannelSelectionPopup()
        {
            await BaseViewModel.DialogService.HideAll();
        }

        private async Task ProceedClicked()
        {
            // Comparing with true also covers a null Channels. If several options are checked, the
            // first one in list order wins.
            if (Channels?.Any(x => x.IsCheckVisible) == true)
            {
                var selectedChannel = Channels.First(x => x.IsCheckVisible);
                await NavigateToNextPage((byte)selectedChannel.Value);
            }
            else
            {
                // Nothing was chosen, so the error stays set until ChannelSelected clears it.
                IsError = true;
            }
        }

        /// <summary>
        /// Each of the four supported types closes all dialogs, sets the process's SensorPortName
        /// from the channel with this ordinal, and opens the matching popup with the process as its
        /// argument. It expects GetCalibration to return that type's process class. For any other
        /// calibration type nothing happens.
        /// </summary>
        private async Task NavigateToNextPage(byte ordinal)
        {
            var device = _device;
            var calibrationProcess = device.GetCalibration(_calibrationType);

            if (_calibrationType == CalibrationType.ConductivityCalibration)
            {
                await BaseViewModel.DialogService.HideAll();
                ((calibrationProcess as ConductivityCalibrationProcess)!).SensorPortName = device.Properties.ChannelBy(ordinal).Value.SensorPort;
                await BaseViewModel.NavigationService.NavigateToAsync("ConductivityCalibrationPopup", Services.NavigationService.DisplayType.Popup, calibrationProcess);
            }
            else if (_calibrationType == CalibrationType.RefWaterLevelCalibration)
            {
                await BaseViewModel.DialogService.HideAll();
                ((calibrationProcess as MBUSWaterDepthCalibrationProcess)!).SensorPortName = device.Properties.ChannelBy(ordinal).Value.SensorPort;
                await BaseViewModel.NavigationService.NavigateToAsync("MBUSWaterDepthCalibrationPopup", Services.NavigationService.DisplayType.Popup, calibrationProcess);
            }
            else if (_calibrationType == CalibrationType.DOPercentSaturationCalibration)
            {
                await BaseViewModel.DialogService.HideAll();
                ((calibrationProcess as DOPercentSaturationCalibrationProcess)!).SensorPortName = device.Properties.ChannelBy(ordinal).Value.SensorPort;
                await BaseViewModel.NavigationService.NavigateToAsync("DOPercentSaturationCalibrationPopup", Services.NavigationService.DisplayType.Popup, calibrationProcess);
            }
            else if (_calibrationType == CalibrationType.DOConcentrationCalibration)
            {
                await BaseViewModel.DialogService.HideAll();
                ((calibrationProcess as DOConcentrationCalibrationProcess)!).SensorPortName = device.Properties.ChannelBy(ordinal).Value.SensorPort;
                await BaseViewModel.NavigationService.NavigateToAsync("DOConcentrationCalibrationPopup", Services.NavigationService.DisplayType.Popup, calibrationProcess);
            }
        }

        private void ChannelSelected(object obj)
        {
            // Picking any channel clears the error raised by a Proceed with no selection.
            IsError = false;
        }

        /// <summary>
        /// Maps the calibration to the sensor type used to filter channels. Both DO calibrations
        /// share SensorType.DissolvedOxygen, and any other type falls back to WaterLevel.
        /// </summary>
        private SensorType GetSensorType()
        {
            // RefWaterLevelCalibration selects Pressure channels, and the default arm returns
            // WaterDepth.
            return _calibrationType switch
            {
                CalibrationType.RefWaterLevelCalibration => SensorType.Pressure,
                CalibrationType.ConductivityCalibration => SensorType.Conductivity,
                CalibrationType.DOPercentSaturationCalibration or CalibrationType.DOConcentrationCalibration => SensorType.DissolvedOxygen,
                _ => SensorType.WaterDepth
            };
        }

        /// <summary>
        /// Builds the text shown under each option from the channel's stored calibration. Water
        /// level and conductivity channels get details or a not-calibrated message. Both DO types
        /// fall through the switch and return an empty string.
        /// </summary>
        private string GetOptionDescription(IChannel channel)
        {
            StringBuilder description = new StringBuilder();
            switch (_calibrationType)
            {
                case CalibrationType.RefWaterLevelCalibration:

                    var waterLevelChannel = (WaterLevelChannel)channel;
                    // A water density of zero is treated as a channel that has never been
                    // calibrated.
                    if (waterLevelChannel.WaterDensity == 0)
                    {
                        description.Append(AppResources.MessageLoggerNotCalibrated);
                    }
                    else
                    {
                        // A Units preference of 1 shows the raw SI value. Any other value converts
                        // it to US units.
                        var referenceWaterLevel = Preferences.Units == 1 ? $"{waterLevelChannel.ReferenceWaterLevel} {Units.WaterDepth.SIUnit}" : $"{Units.WaterDepth.ToUS(waterLevelChannel.ReferenceWaterLevel, true)} {Units.WaterDepth.USUnit}";
                        var waterDensity = Preferences.Units == 1 ? $"{waterLevelChannel.WaterDensity} {Units.WaterDensity.SIUnit}" : $"{Units.WaterDensity.ToUS(waterLevelChannel.WaterDensity, true)} {Units.WaterDensity.USUnit}";

                        description.AppendLine($"{AppResources.ConfigurationNameReferenceWaterLevel}: {referenceWaterLevel}");
                        description.AppendLine($"{AppResources.ConfigurationNameWaterDensity}: {waterDensity}");
                    }

                    break;

                case CalibrationType.ConductivityCalibration:
                    var conductivityChannel = (ElectricalConductivityChannel)channel;

                    // A missing calibration, a missing point list and an empty list all count as
                    // not calibrated.
                    if (conductivityChannel.ConductivityCalbration == null
                        || conductivityChannel.ConductivityCalbration.Points == null
                        || conductivityChannel.ConductivityCalbration.Points.Count == 0)
                    {
                        description.Append(AppResources.MessageLoggerNotCalibrated);
                    }
                    else
                    {
                        // Each point gets a numbered title followed by three lines. For example,
                        // two points give titles numbered 1 and 2 from index + 1.
                        for (int index = 0; index < conductivityChannel.ConductivityCalbration.Points.Count; index++)
                        {
                            var point = conductivityChannel.ConductivityCalbration.Points[index];

                            description.AppendLine(string.Format(AppResources.TitleCalibrationPoint, index + 1));
                            description.Append($"{AppResources.ConfigMeasuredConductivity}");
                            // Both conductivity values use the channel's own unit, while the
                            // temperature uses the shared temperature unit.
                            description.AppendLine($": {GetDisplayValue(conductivityChannel.Unit, point.SCMeasuredConductivity)}");
                            description.Append($"{AppResources.ConfigSpecificConductance}");
                            description.AppendLine($": {GetDisplayValue(conductivityChannel.Unit, point.SCReferenceConductivity)}");
                            description.Append($"{AppResources.ConfigTemperature}");
                            description.AppendLine($": {GetDisplayValue(Units.Temperature, point.Temperature)}");
                        }
                    }
                    break;
            }

            return description.ToString();
        }

        private string GetDisplayValue(IUnit unit, double value)
        {
            // Here only a preference of 0 converts to US units. Any other value keeps the SI value
            // and label.
            value = Preferences.Units == 0 ? unit.ToUS(value, true) : value;
            string dispUnit = Preferences.Units == 0 ? unit.USUnit : unit.SIUnit;
            // The number is formatted with the unit's display pattern, then joined to the unit
            // label with a single space.
            return DeviceSensors.FormatReading(value, unit.DisplayPattern) + " " + dispUnit;
        }

        #endregion
    }
}
