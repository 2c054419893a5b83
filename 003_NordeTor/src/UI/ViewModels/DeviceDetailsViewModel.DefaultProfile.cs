/*
 * Loads the stored profile for a logger's model number, validates it, and writes its settings onto
 * an IDevice's properties so the device can be configured from that profile. The same entry point
 * serves three callers, picked by flags: interactive configuration of the session's connected
 * device (errors shown in dialogs), bulk configuration (errors collected in
 * ConfigurationErrorMessage), and a bulk NGHL prepare pass that only validates against the
 * organization's data plan and returns the device. Validation runs first: start and stop dates in
 * the past, then the data plan's fastest interval and channel limit. After that come the writes:
 * channels, alarms, CO2 calibration, scaling, logging options, logging mode, and intervals through
 * UpdateLoggingIntervals. On the interactive path the call ends by handing the connected device to
 * _deviceService.ConfigureDevice.
 */
using LightInject;

using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.HoboFileViewer;

using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels;

/// <summary>
/// The ViewModel for device details page - most of logic for configuring a device is here
/// </summary>
public partial class DeviceDetailsViewModel : BaseFileExportViewModel
{
    /// <summary>
    /// Configures the logger with default profile.
    /// </summary>
    /// <param name="isfromBulkConfiguration">if set to <c>true</c> [isfrom bulk configuration].</param>
    public async Task<IDevice?> ConfigureLoggerWithDefaultProfileAsync(bool isfromBulkConfiguration = false, IDevice? _device = null, bool _isfromBulkNGHLprepare = false)
    {
        // The interactive path stops with null when
        // ConfigurationViewModel.IsWaterDepthSensorConnected() returns false; bulk callers skip
        // this check entirely.
        if (!isfromBulkConfiguration && !ConfigurationViewModel.IsWaterDepthSensorConnected())
        {
            return null;
        }

        // Cleared on every call so a bulk caller reading ConfigurationErrorMessage afterwards sees
        // only the failures from this device's run.
        ConfigurationErrorMessage = string.Empty;
        bool isConfigWithNewProfile;
        // Bulk callers count as already committed. The interactive path defers to
        // StartConfigureWithDefaultProfile, and a false result ends the call with null before the
        // profile is read.
        if (isfromBulkConfiguration)
        {
            isConfigWithNewProfile = isfromBulkConfiguration;
        }
        else
        {
            isConfigWithNewProfile = await StartConfigureWithDefaultProfile();
        }

        if (!isConfigWithNewProfile)
        {
            return null;
        }

        //read the saved profile for the device model
        ProfileInfoModel profileModel = await _appSqliteService.GetProfileData(isfromBulkConfiguration ? _device.Properties.ModelNumber.Value : GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value);
        // The device that gets validated and written is _device only when _isfromBulkNGHLprepare
        // is set; otherwise it is the session's connected device, even when the profile was looked
        // up from _device's model.
        IDevice device = _isfromBulkNGHLprepare ? _device : GalraLio.Session.ConnectedDevice.Device;

        // With no stored profile there is nothing to check here; the null check below returns.
        foreach (var logOption in profileModel?.LoggingOptions ?? Enumerable.Empty<LoggingOptionsModel>())
        {
            // A Start option of type OnDate must still lie in the future; a Start option with no
            // date is not checked.
            if (logOption.LoggingOptionType == Models.Database.Enums.LoggingOptionType.Start)
            {
                if (logOption.StartTypeValue == StartType.OnDate)
                {
                    if (logOption.OnDateTime.HasValue)
                    {
                        // Compares the current UTC time with the stored value as it is. For
                        // example, a stored start of 08:00 on a day already past makes UtcNow
                        // later, so configuration is refused.
                        if (DateTime.UtcNow > logOption.OnDateTime.Value)
                        {
                            // Interactive callers get an error dialog. Bulk callers get the same
                            // text in ConfigurationErrorMessage. Both return null, so no property
                            // is written.
                            if (!isfromBulkConfiguration)
                            {
                                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorLoggingStartTimeMustBeInFuture, "", AppResources.ButtonOK);
                                return null;
                            }
                            else
                            {
                                ConfigurationErrorMessage = AppResources.ErrorLoggingStartTimeMustBeInFuture;
                                return null;
                            }
                        }
                    }
                }
            }

            // Same future-date rule for a Stop option whose time type is OnDate; stop-on-memory or
            // delayed stops are not checked here.
            if (logOption.LoggingOptionType == Models.Database.Enums.LoggingOptionType.Stop)
            {
                if (logOption.StopOnTimeValue == TimeStopType.OnDate)
                {
                    if (logOption.OnDateTime.HasValue)
                    {
                        if (DateTime.UtcNow > logOption.OnDateTime.Value)
                        {
                            if (!isfromBulkConfiguration)
                            {
                                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorLoggingStopTimeMustBeInFuture, "", AppResources.ButtonOK);
                                return null;
                            }
                            else
                            {
                                ConfigurationErrorMessage = AppResources.ErrorLoggingStopTimeMustBeInFuture;
                                return null;
                            }
                        }
                    }
                }
            }
        }

        // With no stored profile, nothing below runs and the method returns null at the end.
        if (profileModel != null)
        {
            _logger.Debug($"Model number of Profile:{profileModel.ModelNumber}");

            // Data-plan limits apply to NGHL users configuring interactively, and to every bulk
            // prepare pass regardless of user; plain bulk configuration skips them.
            if ((NorsaFen.IsNghlUser && !isfromBulkConfiguration) || _isfromBulkNGHLprepare)
            {
                // The organization is the current user's organization whose Name equals
                // SecureStorageUtility.NghlCurrentOrg. First throws InvalidOperationException if
                // none matches.
                DataPlanDetailModel dataPlanInfo = await Bootstrapper.Container.GetInstance<IUserOrganizationsService>().GetDeviceDataPlan(
                    deviceSerialNo: device.Properties.SerialNumber.Value,
                    organizationId: GalraLio.Session.CurrentNghlUser.Organizations.First(x => x.Name == SecureStorageUtility.NghlCurrentOrg).ID);

                // If no data plan comes back, validation is skipped; in prepare mode that means
                // the device is not returned (see the final return).
                if (dataPlanInfo != null)
                {
                    // The plan's fastest rate is in minutes and profile intervals are in seconds,
                    // so it is scaled: a 5-minute plan gives 300 seconds.
                    long dataPlanIntervalInSeconds = dataPlanInfo.FastestLoggingIntervalInMinutes * 60;
                    // Indexing [0] requires the profile to hold at least one logging interval; an
                    // empty list throws here.
                    double minLoggingInterval = profileModel.LoggingIntervals[0].LoggingInterval;
                    bool isValidLoggingInterval = true;
                    // Multi-rate devices are checked on every interval and on their smallest one.
                    // For example, intervals 60 and 600 against a 300-second plan give
                    // isValidLoggingInterval false and minLoggingInterval 60.
                    if (UtilityMethods.HasMultipleLoggingIntervals(device))
                    {
                        isValidLoggingInterval = !profileModel.LoggingIntervals.Any(x =>
                                                       (x.LoggingInterval < dataPlanIntervalInSeconds));
                        minLoggingInterval = profileModel.LoggingIntervals.Min(x => x.LoggingInterval);
                    }

                    _logger.Debug($"Profile: Logging Interval or Min Logging interval => {minLoggingInterval}");

                    //Validate against the fastest logging rate defined in NGHL server
                    if (minLoggingInterval < dataPlanIntervalInSeconds || !isValidLoggingInterval)
                    {
                        // Interactive callers stop here. Bulk callers fall through, so the
                        // channel-limit check below can append its own message and the method
                        // continues.
                        if (!isfromBulkConfiguration)
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.LoggerConfigureFailText + " "
                                + AppResources.MessageLoggingIntervalLimitExceed + AppResources.MessageLoggingIntervalLimitExceed, "", AppResources.ButtonOK);
                            return null;
                        }
                        // Builds a minutes label for the bulk message: 90 seconds gives 1.5, shown
                        // as "1.5 Mins"; 30 seconds gives 0.5, shown with the singular unit. The
                        // plan's minutes get the same singular/plural choice.
                        double loggingInterval = minLoggingInterval / 60;
                        ConfigurationErrorMessage = AppResources.LoggingIntervals + " : " + string.Format(AppResources.FastestLoggingRateValueLabel, loggingInterval > 1 ? $"{loggingInterval.ToString("0.##")} {AppResources.Mins}" :
                               $"{loggingInterval.ToString("0.##")} {AppResources.Min}", dataPlanInfo.FastestLoggingIntervalInMinutes > 1 ? $"{dataPlanInfo.FastestLoggingIntervalInMinutes} {AppResources.Mins}," : $"{dataPlanInfo.FastestLoggingIntervalInMinutes} {AppResources.Min}");
                    }

                    //Validate against the Max number of power units or sensors
                    int numberOfChannelsLogging = NumberofChannelsLogging(profileModel, device, isfromBulkConfiguration);
                    // The channel count from NumberofChannelsLogging must not exceed the plan's
                    // MaxNumberOfSensors; equality passes.
                    _logger.Debug($"Profile: Total Number of channels logging => {numberOfChannelsLogging}");
                    if (numberOfChannelsLogging > dataPlanInfo.MaxNumberOfSensors)
                    {
                        // Interactive callers get a dialog and null. Bulk callers record the
                        // count-over-limit text and carry on.
                        if (!isfromBulkConfiguration)
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.LoggerConfigureFailText + " "
                                + AppResources.MessageMaxChannelAllowedLimitExceed, AppResources.ButtonOK);
                            return null;
                        }
                        string maxMeasurement = $"{AppResources.MaxMeasurmentsLabel} : {numberOfChannelsLogging} / {dataPlanInfo.MaxNumberOfSensors} ({AppResources.MaxMeasurmentsLabel})";
                        // Appended on a new line when an interval error is already recorded, so
                        // both failures reach the bulk caller.
                        ConfigurationErrorMessage = !string.IsNullOrEmpty(ConfigurationErrorMessage) ? ConfigurationErrorMessage + "\n" + maxMeasurement : maxMeasurement;
                    }

                    // The prepare pass returns the validated device here without writing any
                    // setting, even if ConfigurationErrorMessage was filled; the caller must
                    // inspect that message.
                    if (_isfromBulkNGHLprepare)
                    {
                        return device;
                    }
                }
            }

            if (!isfromBulkConfiguration)
            {
                // Only interactive runs show a progress dialog; its id is kept in
                // ConfigurationViewModel.ConfigurationPopupId.
                ConfigurationViewModel.ConfigurationPopupId = await DialogService.ShowInderminate(string.Empty, AppResources.MessagePreparingForConfiguration, string.Empty);
            }

            //START - Setting a profile to device
            //Location Capture
            CommandUtility.SafeFireAndForget(this.UpdateDeviceLocation(device, NorsaFen.IsNghlUser && profileModel.CaptureLocationData));

            // Every write to the device happens inside this block. A prepare pass that reaches
            // here found no data plan and ends with null.
            if (!_isfromBulkNGHLprepare)
            {
                // Devices that do not expose IsGatewayLogger keep no gateway setting; otherwise it
                // is true only for the Gateway upload option.
                if (device.Properties.IsGatewayLogger != null)
                {
                    device.Properties.IsGatewayLogger.Value = profileModel.UploadOptionType == Models.Database.Enums.UploadOptionType.Gateway;
                }

                // The property is looked up by name and set only when it exists as a byte
                // property; the profile's enum value is cast to byte.
                if (device["MaintainVisualAlarm"] is IDeviceProperty<byte> maintainVisualAlarmStatus)
                {
                    maintainVisualAlarmStatus.Value = (byte)profileModel.VisualAlarmsUntilType;
                }

                // Decides how profile channels find device channels: by configured sensor id when
                // ordinals are dynamic, otherwise by ordinal number.
                bool hasDynamicOrdinals = UtilityMethods.IsLoggerHasDynamicOrdinals((int)device.Properties.ModelNumber.Value);
                //Channel Details
                foreach (ChannelDetailsModel channelDetail in profileModel.Channels)
                {
                    _logger.Debug($"Profile: Channel Details => Number:{channelDetail.ChannelNumber}, SID:{channelDetail.SensorId}, " +
                                  $"IsLogging:{channelDetail.IsLoggingEnabled}, Name:{channelDetail.ChannelName}");

                    List<IChannel> channels = UtilityMethods.GetOrderedChannelsByOrdinal(device.Properties.Channels);

                    // If several device channels share the sensor id, the first in ordinal order
                    // wins. A profile channel with no match is skipped silently.
                    IChannel deviceChannel = hasDynamicOrdinals ? channels.FirstOrDefault(x => x.ConfiguredSensorId == channelDetail.SensorId) : channels.FirstOrDefault(x => x.Ordinal == channelDetail.ChannelNumber);
                    if (deviceChannel != null)
                    {
                        // Edits go onto a clone cast to Channel, and the whole clone is written
                        // back by ChannelId at the end of the block.
                        Channel newChannelInfo = (Channel)deviceChannel.Clone();
                        newChannelInfo.ChannelName = channelDetail.ChannelName;
                        newChannelInfo.IsLoggingEnabled = channelDetail.IsLoggingEnabled;

                        // On devices with dynamic channels, the channel's enabled state follows
                        // the profile's logging flag.
                        if (UtilityMethods.HasDynamicChannels(device))
                        {
                            newChannelInfo.ChannelEnabled = channelDetail.IsLoggingEnabled;
                        }

                        // Analog loggers take their sensor from the profile's SID; other loggers
                        // keep the sensor already on the channel.
                        if (UtilityMethods.IsAnalogLogger(device))
                        {
                            newChannelInfo.SensorSpec = SensorSpec.BySID(channelDetail.SensorId);
                            newChannelInfo.ConfiguredSensorId = channelDetail.SensorId;
                        }
                        // Must follow the sensor change above, so custom scaling reflects the
                        // newly assigned sensor spec.
                        newChannelInfo.IsCustomScaling = newChannelInfo.SensorSpec.AllowsCustomScaling;

                        //Alarms
                        if (channelDetail.Alarm != null)
                        {
                            _logger.Debug($"Profile: Channel Alarm=> Type:{channelDetail.Alarm.TriggerType}, HighAlarm:{channelDetail.Alarm.HighAlarmValue}, " +
                                          $"LowAlarm:{channelDetail.Alarm.LowAlarmValue}, Raise After:{channelDetail.Alarm.DurationTime}");

                            newChannelInfo.AlarmTrigger = channelDetail.Alarm.TriggerType;
                            // A missing HighAlarmEnabled value means the high alarm is turned off
                            // with a threshold of 0; the low alarm below works the same way.
                            if (channelDetail.Alarm.HighAlarmEnabled.HasValue)
                            {
                                newChannelInfo.HighAlarmEnabled = channelDetail.Alarm.HighAlarmEnabled.Value;
                                newChannelInfo.HighAlarm = channelDetail.Alarm.HighAlarmValue;
                            }
                            else
                            {
                                newChannelInfo.HighAlarmEnabled = false;
                                newChannelInfo.HighAlarm = 0;
                            }
                            if (channelDetail.Alarm.LowAlarmEnabled.HasValue)
                            {
                                newChannelInfo.LowAlarmEnabled = channelDetail.Alarm.LowAlarmEnabled.Value;
                                newChannelInfo.LowAlarm = channelDetail.Alarm.LowAlarmValue;
                            }
                            else
                            {
                                newChannelInfo.LowAlarmEnabled = false;
                                newChannelInfo.LowAlarm = 0;
                            }
                            // DurationTime is in seconds: 300 becomes a 5-minute delay before the
                            // alarm is raised.
                            newChannelInfo.AlarmRaiseAfterTime = TimeSpan.FromSeconds(channelDetail.Alarm.DurationTime);
                        }
                        else
                        {
                            // No alarm in the profile clears both thresholds and the delay, so
                            // earlier alarm settings are not kept.
                            newChannelInfo.HighAlarmEnabled = false;
                            newChannelInfo.HighAlarm = 0;
                            newChannelInfo.LowAlarmEnabled = false;
                            newChannelInfo.LowAlarm = 0;
                            newChannelInfo.AlarmRaiseAfterTime = TimeSpan.FromSeconds(0);
                        }

                        //CO2CalibrationUsed
                        if (newChannelInfo.SensorSpec.SensorType == SensorType.CO2)
                        {
                            // For CO2 sensors the profile must carry CO2Calibration, and the clone
                            // must be a CO2Channel, because both are dereferenced without checks.
                            _logger.Debug($"Profile: Channel AltitudeCompensation:{channelDetail.CO2Calibration.IsAltitudeCompansationEnabled}, " +
                                          $"Altitude: {channelDetail.CO2Calibration.AltitudeValue}, CalibType:{channelDetail.CO2Calibration.CalibrationType}");

                            (newChannelInfo as CO2Channel).UseAltituteCompansation = channelDetail.CO2Calibration.IsAltitudeCompansationEnabled;
                            // The altitude is set only when the profile stores one; otherwise the
                            // cloned channel's value stays.
                            if (channelDetail.CO2Calibration.AltitudeValue.HasValue)
                            {
                                (newChannelInfo as CO2Channel).AltitudeValue = (float)channelDetail.CO2Calibration.AltitudeValue.Value;
                            }
                            (newChannelInfo as CO2Channel).AltitudeUnitsInMetric = channelDetail.CO2Calibration.AltitudeUnitsInMetric;
                            // Calibration mapping: All turns on both manual and auto, Auto turns
                            // on auto only, and any other type turns on manual only.
                            if (channelDetail.CO2Calibration.CalibrationType == Models.Database.Enums.CalibrationType.All)
                            {
                                (newChannelInfo as CO2Channel).UseManualCalibration = true;
                                (newChannelInfo as CO2Channel).UseAutoCalibration = true;
                            }
                            else if (channelDetail.CO2Calibration.CalibrationType == Models.Database.Enums.CalibrationType.Auto)
                            {
                                (newChannelInfo as CO2Channel).UseManualCalibration = false;
                                (newChannelInfo as CO2Channel).UseAutoCalibration = true;
                            }
                            else
                            {
                                (newChannelInfo as CO2Channel).UseManualCalibration = true;
                                (newChannelInfo as CO2Channel).UseAutoCalibration = false;
                            }
                        }

                        //CustomScaling
                        if (newChannelInfo.SensorSpec.AllowsCustomScaling && channelDetail.ScalingInfo != null)
                        {
                            // Scaling values are copied only when the sensor allows custom scaling
                            // and the profile holds scaling info.
                            _logger.Debug($"Profile: Channel Scaled High:{channelDetail.ScalingInfo.UserScaledHigh}, Low:{channelDetail.ScalingInfo.UserScaledLow}, " +
                                          $"Real High:{channelDetail.ScalingInfo.UserRealHigh}, Low:{channelDetail.ScalingInfo.UserRealLow}, " +
                                          $"SeriesName:{channelDetail.ScalingInfo.SeriesName}, CustomUnit:{channelDetail.ScalingInfo.CustomUnit}");

                            newChannelInfo.UserScaledHigh = channelDetail.ScalingInfo.UserScaledHigh;
                            newChannelInfo.UserScaledLow = channelDetail.ScalingInfo.UserScaledLow;
                            newChannelInfo.UserRealHigh = channelDetail.ScalingInfo.UserRealHigh;
                            newChannelInfo.UserRealLow = channelDetail.ScalingInfo.UserRealLow;
                            newChannelInfo.SeriesName = channelDetail.ScalingInfo.SeriesName;
                            newChannelInfo.CustomUnit = channelDetail.ScalingInfo.CustomUnit;
                        }
                        // The scaling range index is applied whenever scaling info exists, even
                        // for sensors without custom scaling.
                        if (channelDetail.ScalingInfo != null)
                        {
                            newChannelInfo.ScalingRange = channelDetail.ScalingInfo.SensorRangeIndex;
                        }

                        // Replaces the device's channel value with the edited clone; until this
                        // line the device's channel is untouched.
                        device.Properties.ChannelBy(newChannelInfo.ChannelId).Value = newChannelInfo;
                    }
                }

                //Logging Options
                foreach (LoggingOptionsModel logOption in profileModel.LoggingOptions)
                {
                    // Start options set the start type, plus the start date/time when one is
                    // stored.
                    if (logOption.LoggingOptionType == Models.Database.Enums.LoggingOptionType.Start)
                    {
                        _logger.Debug($"Profile: Start Option:{logOption.StartTypeValue}, OnDateTime:{logOption.OnDateTime}");

                        device.Properties.StartType.Value = logOption.StartTypeValue;

                        if (logOption.OnDateTime.HasValue)
                        {
                            device.Properties.SetValue("StartType.DateTime",
                            logOption.OnDateTime.Value);
                        }
                    }
                    else if (logOption.LoggingOptionType == Models.Database.Enums.LoggingOptionType.Stop)
                    {
                        _logger.Debug($"Profile: Stop OptionTime:{logOption.StopOnTimeValue}, OptionMemory:{logOption.StopOnMemoryValue}, " +
                            $"OnDateTime:{logOption.OnDateTime}, AfterDelay:{logOption.AfterDelay}");

                        // Both the time-based and memory-based stop types come from the same Stop
                        // option.
                        device.Properties.StopOnTimeType.Value = logOption.StopOnTimeValue;
                        device.Properties.StopOnMemoryType.Value = logOption.StopOnMemoryValue;

                        if (logOption.OnDateTime.HasValue)
                        {
                            device.Properties.SetValue("StopType.TimeOption.DateTime",
                                logOption.OnDateTime.Value);
                        }

                        // AfterDelay is in seconds: 3600 sets a stop one hour after logging
                        // starts.
                        if (logOption.AfterDelay.HasValue)
                        {
                            device.Properties.SetValue("StopType.TimeOption.After",
                                TimeSpan.FromSeconds((double)logOption.AfterDelay.Value));
                        }

                    }
                    else
                    {
                        // Any option that is neither Start nor Stop is read as the button settings
                        // for pausing and restarting.
                        _logger.Debug($"Profile: StopButtonPush:{logOption.PauseOnButtonPush}, RestartButtonPush:{logOption.AllowButtonRestart}");

                        device.Properties.StopOnButtonPush.Value = logOption.PauseOnButtonPush;
                        device.Properties.RestartOnButtonPush.Value = logOption.AllowButtonRestart;
                    }
                }

                _logger.Debug($"Profile: Logging Mode:{profileModel.LoggingMode.ModeType}, Interval:{profileModel.LoggingMode.TimeInterval}, Send Location:{profileModel.CaptureLocationData}");

                device.Properties.SetValue("LoggingMode", profileModel.LoggingMode.ModeType);
                device.Properties.SetValue("SendLocation", profileModel.CaptureLocationData);

                // TimeInterval is reused: as the burst interval in Burst mode, and as the
                // statistics sample interval in any other mode.
                if (profileModel.LoggingMode.ModeType == LoggingMode.Burst)
                {
                    device.Properties.SetValue("BurstLoggingInterval",
                        TimeSpan.FromSeconds(profileModel.LoggingMode.TimeInterval));
                }
                else
                {
                    _logger.Debug($"Profile: StatsLog=> Min:{profileModel.LoggingMode.LogStatsMin}, Max:{profileModel.LoggingMode.LogStatsMax}, " +
                                  $"Avg:{profileModel.LoggingMode.LogStatsAvg}, StdDev:{profileModel.LoggingMode.LogStatsStdDev}");

                    device.Properties.SetValue("LoggingMode.FixedInterval.Statistics.SampleInterval",
                        TimeSpan.FromSeconds(profileModel.LoggingMode.TimeInterval));
                    device.Properties.SetValue("LoggingMode.FixedInterval.Statistics.Average",
                        profileModel.LoggingMode.LogStatsAvg);
                    device.Properties.SetValue("LoggingMode.FixedInterval.Statistics.Maximum",
                        profileModel.LoggingMode.LogStatsMax);
                    device.Properties.SetValue("LoggingMode.FixedInterval.Statistics.Minimum",
                        profileModel.LoggingMode.LogStatsMin);
                    device.Properties.SetValue("LoggingMode.FixedInterval.Statistics.StandardDev",
                        profileModel.LoggingMode.LogStatsStdDev);

                    // Statistics are enabled when at least one of the four flags is set; for
                    // example, Max alone enables them.
                    if (profileModel.LoggingMode.LogStatsAvg || profileModel.LoggingMode.LogStatsMax || profileModel.LoggingMode.LogStatsMin ||
                        profileModel.LoggingMode.LogStatsStdDev)
                    {
                        device.Properties.SetValue("LoggingMode.Statistics.Enabled", true);
                    }
                    else
                    {
                        device.Properties.SetValue("LoggingMode.Statistics.Enabled", false);
                    }
                }

                // Logging intervals are written after the logging mode; the profile needs at least
                // one interval here too.
                UpdateLoggingIntervals(device, profileModel);

                FillProfileInfo(profileModel, device);
                // Only the interactive path starts configuration. It sets the time zone from
                // Preferences and then configures the session's connected device. The bulk path
                // only returns the modified device.
                if (!isfromBulkConfiguration)
                {
                    ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID = Preferences.TimeZoneIdForConfiguration;
                    _deviceService.ConfigureDevice(GalraLio.Session.ConnectedDevice.Device);
                    IsGoBackOnDefaultConfigure = false;
                }

                return device;
            }
        }
        // Reached when no profile exists, or when a prepare pass found no data plan.
        return null;
    }



    /// <summary>
    /// Writes the profile's logging intervals onto the device, as a multi-rate list or as a single
    /// interval, depending on what the device supports.
    /// </summary>
    private void UpdateLoggingIntervals(IDevice device, ProfileInfoModel profileData)
    {
        if (UtilityMethods.HasMultipleLoggingIntervals(device))
        {
            // The existing list is cleared first, so the device ends up with exactly the profile's
            // intervals, in profile order.
            device.Properties.MultiRateLoggingIntervals.Value.Clear();
            foreach (var loggingInterval in profileData.LoggingIntervals)
            {
                _logger.Debug($"Profile: Logging Interval=> Interval:{loggingInterval.LoggingInterval}, Points:{loggingInterval.NumberOfSamples}, {(loggingInterval.MultiRateLoggingType == null ? "" : $"Logging Type:{loggingInterval.MultiRateLoggingType}")}");

                // Model number 9222 gets plain entries with interval and point count. Every other
                // multi-rate model gets MBUS entries whose type defaults when the profile leaves
                // it null and whose sampling interval equals the logging interval.
                if (device.Properties.ModelNumber.Value == 9222)
                {
                    device.Properties.MultiRateLoggingIntervals.Value.Add(new MultiRateLoggingInterval()
                    {
                        Interval = TimeSpan.FromSeconds(loggingInterval.LoggingInterval),
                        Points = loggingInterval.NumberOfSamples,
                    });
                }
                else
                {
                    device.Properties.MultiRateLoggingIntervals.Value.Add(new MBUSMultiRateLoggingInterval()
                    {
                        Interval = TimeSpan.FromSeconds(loggingInterval.LoggingInterval),
                        Points = loggingInterval.NumberOfSamples,
                        IntervalType = loggingInterval.MultiRateLoggingType ?? MBUSMultiRateLoggingType.Default,
                        SamplingInterval = TimeSpan.FromSeconds(loggingInterval.LoggingInterval),
                    });
                }
            }
        }
        else
        {
            // Single-interval devices use only the first profile interval; any further intervals
            // are ignored.
            _logger.Debug($"Profile: Logging Interval:{profileData.LoggingIntervals[0].LoggingInterval}");

            device.Properties.SetValue("LoggingInterval",
                TimeSpan.FromSeconds(profileData.LoggingIntervals[0].LoggingInterval));
        }
    }
}
