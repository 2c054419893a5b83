using System.Collections.ObjectModel;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;

using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex;

using LorraVex.Devices;
using LorraVex.Devices.States;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;

using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

using Syncfusion.Maui.Gauges;

using LorraVex.Devices.Calibration;


using static LorraVex.Utilities.UtilityMethods;
using static NordeTor.UI.Utilities.CommandUtility;
using NordeTor.BL.Models;
using Sentry;
using NordeTor.UI.Converters.DeviceStatusConverters;
using NordeTor.UI.ViewModels.HoboFileViewer;
using System.Text;
using Newtonsoft.Json;
using NordeTor.UI.Converters;
using NordeTor.UI.Resources;


#if WINDOWS
#elif MACCATALYST
#elif ANDROID
#endif

namespace NordeTor.UI.ViewModels;

public partial class DeviceDetailsViewModel : BaseFileExportViewModel
{
    /// <summary>
    /// Magic method for refreshing the UI by getting the readings. Initialize the list of data to be displayed on the device details page.
    /// </summary>
    /// <param name="obj"></param>
    private void HandleSensorReadingChanged(DevicePropertyChangedMessage<ISensorReadingArray> obj)
    {
        var readings = obj?.Property?.Value;
        if (readings is null)
        {
            return;
        }

        var dev = DeviceInfo.Device;
        var channels = dev.Properties.Channels.Select(c => c.Value).ToList();

        List<SensorDataModel> data = new();
        //This list below filtered are devices where it should show measurements
        if (_shouldShowMeasurements.ContainsKey(dev.Properties.ModelNumber.Value))
        {
            if (dev.Properties.SensorPorts.Count == 1 && dev.Properties.ModelNumber.Value == 10240)
            {
                //get temp channel
                var temp = (SensorReading)readings.FirstOrDefault(x => x.SensorSpec.SensorType == SensorType.Temperature && ((SensorReading)x).IsLoggingEnabled);

                if (temp != null)
                {
                    AddDataToSensorList(data, temp, temp.Ordinal - 1);
                }
            }
            else
            {
                byte numberOfSensors = 0;
                //Only two records instead of 3.
                foreach (var sT in _shouldShowMeasurements[dev.Properties.ModelNumber.Value])
                {
                    if (numberOfSensors >= 4)
                    {
                        break;
                    }
                    if (data.Count >= 4)
                    {
                        break;
                    }
                    if (sT == SensorType.FOURTH_TEMP && dev.Properties.SensorPorts.Count == 2)
                    {
                        if (dev.Properties.SensorPorts.Any(x => x.Value.PortType == SensorPortType.MXAnalog && x.Value.ConnectedSensor.ModelNumber == 12292))
                        {
                            // We don't have a 4th channel name in the properties frame, use the AUX 3rd temp channel name instead
                            continue;
                        }
                    }

                    var chn = (SensorReading)readings.OrderBy(x => !((SensorReading)x).IsLoggingEnabled).FirstOrDefault(x => x.SensorSpec.SensorType == sT);
                    if (chn != null)
                    {
                        numberOfSensors++;
                        if (chn.IsLoggingEnabled)
                        {
                            AddDataToSensorList(data, chn, chn.Ordinal - 1);
                        }
                    }
                }
            }
        }
        else
        {
            foreach (SensorReading sensorReading in readings.OrderBy(x => ((SensorReading)x).Order))
            {
                //Due to the fact idx is incremented by 1 in the firmware (based on the spec index)
                int ordinal = sensorReading.Ordinal - 1; //Based on the spec index-> ch1,ch2,ch3
                var type = AppUtilities.GetChannelType(sensorReading.SensorSpec);
                if (ordinal >= 0 && type != SensorType.MX_ACCELERATION && type != SensorType.MX_STATUS_FLAGS)
                {
                    bool displayChannel = false;

                    displayChannel = (sensorReading.IsLoggingEnabled || sensorReading.IsDerived) &&
                                     (!sensorReading.IsDerived ||
                                      !channels.Any(c => c.Ordinal == sensorReading.Ordinal &&
                                          channels.Any(s => c.DependentOn.Contains(s.Ordinal) && !s.IsLoggingEnabled)));

                    //Currently there is a conflict between the mobile app and firmware:
                    //Mobile needs to get a piece of info from the sensor spec in order to enable or disable a channel
                    //Firmware essentially just ignores logging enable for this channel (as technically it just doesn't record any data, since it isn't actually enabled)
                    //Unenabled channels are still reporting bogus (0.0) data, so that needs to be squashed for now
                    if (sensorReading.SensorSpec.SID == 87) // soil moisture percent, EC available
                    {
                        displayChannel = dev.Properties.IsPercentFieldCapacityEnabled.Value && displayChannel;
                    }

                    if (displayChannel)
                    {
                        AddDataToSensorList(data, sensorReading, ordinal, type);
                    }
                }
                else if (dev.Properties.ModelNumber.Value == 8193)
                {
                    // Show sensor data for 12280 even if the ordinal is 0
                    AddDataToSensorList(data, sensorReading, ordinal, type);
                }
            }
        }

        if (dev.Properties.ModelNumber.Value == 2345)
        {
            ReadU26StatusAsync();
        }

        SensorListData = new ObservableCollection<SensorDataModel>(data);
        
        ProcessAlarms();

        if (dev.Properties.ModelNumber.Value == 8193 &&
            dev.Status.IsEqualsToAny(DeviceStatus.STOPPED, DeviceStatus.STOPPED_PV_ENABLED))
        {
            // Treat 12280 from stopped and stopped pv logging state as in pv waiting
            Status = DeviceStatusToDisplayValueConverter.Convert(DeviceStatus.IN_PV_WAITING);
        }
        else
        {
            Status = DeviceStatusToDisplayValueConverter.Convert(dev.Status);
        }

        // MX2001 devices don't get properties frame until they're plugged into USB and the device is reset.
        if (dev.Properties.ModelNumber.Value.IsMX2001() && dev.IsInvalidLoggerStateForMX2001() && !_isLoggerStateFixed)
        {
            //As we have read once we don't want to checl it for all the readings
            CommandUtility.SafeFireAndForget(DownloadAndFix2001LoggerStateAsync());
        }
    }

    private static void AddDataToSensorList(List<SensorDataModel> sensorListData, SensorReading sensorReading,
     int plotChannel, SensorType? sensorType = null)
    {
        var channelName = sensorReading.SensorSpec.SensorType.ToString();
        channelName = AppUtilities.GetResourceKeyForSensorType(sensorReading.SensorSpec.SID, channelName);
        sensorListData.Add(new SensorDataModel
        {
            Ordinal = plotChannel,
            SensorData = sensorType.IsEqualsToAny(SensorType.MX_STATUS_FLAGS, SensorType.MX_INTEGER, SensorType.MX_CONNECTED, SensorType.MX_OTHER_STATUS_FLAGS)
                ? sensorReading.UX90ChannelReading // Digital values shouldn't get unit conversion
                : Preferences.Units == 0 ? sensorReading.ToStringUS("{0} {1}") : sensorReading.ToStringSI("{0} {1}"), //Temp_Hum digital sensor has none as unit in props file.
            SensorType = sensorType.IsEqualsToAny(SensorType.MX_STATUS_FLAGS, SensorType.MX_OTHER_STATUS_FLAGS, SensorType.MX_INTEGER) ? sensorReading.ChannelName : ResourceLoader.GetResource(channelName)
        });
    }

    /// <summary>
    /// Download FW and fix state.
    /// </summary>
    /// <returns></returns>
    private async Task DownloadAndFix2001LoggerStateAsync()
    {
        _isLoggerStateFixed = true;
        await ReadoutTappedAsync();
        await FixMX2001LoggerState();
    }

    private void HandleIsLoggingChanged(DevicePropertyChangedMessage<bool> obj)
    {
        UpdateStateMachineUI();

        // Special check for enabling plot for MX2001
        if (DeviceInfo.Device.Properties.ModelNumber.Value.IsMX2001() &&
            Menus != null && Menus.Any(x => x.CommandParam == "CalibrateLogger"))
        {
            var menu = Menus.First(x => x.CommandParam == "CalibrateLogger");
            menu.IsEnabled = IsMX2001CalibrationEnabled();
        }
    }

    private void HandleRssiChanged(DevicePropertyChangedMessage<short> obj)
    {
        NRssi = obj.Property.Value;
        Rssi = obj.Property.Value.ToString();
    }

    private void HandleMemoryChanged(DevicePropertyChangedMessage<double> obj)
    {
        DMemory = obj.Property.Value;
        if (DMemory == -1)
        {
            Memory = AppResources.LabelMemoryUnknown;
        }
        else if (DMemory == -2)
        {
            Memory = AppResources.LabelMemoryWrapping;
        }
        else
        {
            Memory = $"{DMemory}";
        }
    }

    private void HandleBatteryChanged(DevicePropertyChangedMessage<double> obj)
    {
        UpdateBatteryStatus(obj.Property.Value);
    }

    private void HandleIsAlarmChirpingChanged(DevicePropertyChangedMessage<bool> obj)
    {
        IsAlarmChirping = obj.Property.Value;

        if (Menus.Any(x => x.CommandParam == "ClearAudibleAlarm"))
        {
            var menu = Menus.First(x => x.CommandParam == "ClearAudibleAlarm");
            menu.IsEnabled = IsAlarmChirping;
            menu.IsClickAllowed = IsAlarmChirping;
        }
    }

    private void HandleIsLowBatteryChanged(DevicePropertyChangedMessage<bool> obj)
    {
        //For MBus Loggers "BatteryLow" changes very frequently, hence ignore it.
        IsLowBattery = !DeviceInfo.Device.Properties.ModelNumber.Value.IsMBusLogger() && obj.Property.Value;
        ////Since this message gets published for every readout 
        _ = Task.Run(async () =>
          {
              if (IsLowBattery && !_isLowBatteryWarningMessageDisplayed)
              {
                  _isLowBatteryWarningMessageDisplayed = true;
                  //Note : This line will be called for two different places.
                  await ShowLowBatteryWarningMessage();
                  //Ignore Task Result its purely fired action to show warning message
              }
          });
    }

    private void HandleIsCalibrationFactoryChanged(DevicePropertyChangedMessage<bool> obj)
    {
        Task.Run(async () =>
        {
            if (_onConnectedDevicePage && obj.Property.Value && !_isCalibrationMessageShown)
            {
                await ShowCalibrationErrorMessage();
            }
        });
    }

    private void HandleIsCalibrationOldChanged(DevicePropertyChangedMessage<bool> obj)
    {
        Task.Run(async () =>
        {
            if (_onConnectedDevicePage && obj.Property.Value && !_isCalibrationMessageShown)
            {
                _isCalibrationMessageShown = true;
                await ShowCalibrationWarningMessage();
            }
        });
    }

    private void HandlePHCalibrationsChanged(DevicePropertyChangedMessage<IpHCalibrationArray> obj)
    {
        // Notify the user that PH probes have received new calibrations
        GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("PHCalibrations",null));
    }

    private void HandleWiperObstructedChanged(DevicePropertyChangedMessage<bool> message)
    {
        IsWiperObstructed = message.Property.Value;
    }

    private void HandleShuttleClockDeltaChanged(DevicePropertyChangedMessage<int> message)
    {
        ShuttleClockDelta = message.Property.Value;
        if (ShuttleClockDelta != int.MinValue) // NIE_CLOCK
        {
            if (Menus != null)
            {
                var abs = Math.Abs(ShuttleClockDelta);

                var memnu = Menus.FirstOrDefault(x => x.CommandParam == "shuttleSyncClock");
                memnu.IsEnabled = (abs <= ConnectedDevice.Properties.MaxClockSyncSeconds.Value && abs > 5);
            }
        }
    }

    private void LoggerStateMachineInitializedStateChanged(LoggerStateMachineInitialisedMessage obj)
    {
        UpdateStateMachineUI();
        if (_onConnectedDevicePage && !_isFWUpdateOffered && !ConfigurationViewModel.IsConfigurationIsInProcess)
        {
            CommandUtility.SafeFireAndForget(ShowFirmWareUpdateMessage());
        }

        //controls the enablement of stop logger.
        if (Menus != null)
        {
            var startstop = Menus.FirstOrDefault(x => x.CommandParam == "StartStopLogger");
            (string imageSource, string? text) = AppUtilities.GetImageBasedOnLoggerStatus(((Device)ConnectedDevice).LoggerLogginState, ConnectedDevice);
            if (startstop != null)
            {
                startstop.Icon = imageSource;
                startstop.Text = text;
                startstop.IsEnabled = StopLoggerIsEnabled;
            }

            var fwUpdate = Menus.FirstOrDefault(x => x.CommandParam == "FirmwareUpdate");
            if (fwUpdate != null)
            {
                fwUpdate.IsEnabled = true;
            }

            if (Preferences.IsDeveloperModeOn)
            {
                var ffw = Menus.FirstOrDefault(x => x.CommandParam == "ForcedFirmware");
                if (ffw != null)
                {
                    ffw.IsEnabled = true;
                }
            }
        }
    }

    private double GetAvailableMemoryPercentage(int shuttleWrittenBanks, int shuttleMaxBanks)
    {
        var availableMemory = (shuttleWrittenBanks / (double)shuttleMaxBanks) * 100;
        return availableMemory;
    }

}
