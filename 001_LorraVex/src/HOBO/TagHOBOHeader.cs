using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Devices.Connection;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Common.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Class TagHOBOHeader
    /// </summary>
    public class TagHOBOHeader
    {
        /// <summary>
        /// The _onset device
        /// </summary>
        protected readonly Device _onsetDevice;

        /// <summary>
        /// The Properties
        /// </summary>
        readonly IDeviceProperties Properties = null;
        /// <summary>
        /// The logger
        /// </summary>
        protected readonly ILogger _logger;

        private bool ConnectionLost = false;

        /// <summary>
        /// Full HOBO logger header
        /// </summary>
        protected byte[] LoggerHeader;

        /// <summary>
        /// Constructor for the <see cref="TagHOBOHeader"/> class.
        /// </summary>
        /// <param name="onsetDevice">An instance of the Device to be initialized</param>
        /// <param name="properties">Device properties.  If null, pick up from device object</param>
        /// <param name="logger">Represents an instance of logger</param>
        public TagHOBOHeader(Device onsetDevice, IDeviceProperties properties, ILogger logger)
        {
            // Properties falls back to the device's own collection, but the build below reads
            // _onsetDevice.Properties directly, so an explicit properties argument does not change
            // what goes into the header.
            _onsetDevice = onsetDevice;
            if (properties != null)
                this.Properties = properties;
            else
                this.Properties = _onsetDevice.Properties;
            this._logger = logger;
            // The header is built in this fixed 4096-byte buffer. A write past its end throws
            // inside BuildHOBOHeader, is caught there, and makes it return null.
            LoggerHeader = new byte[4096];
        }

        #region Methods that child must implement
        /// <summary>
        /// Processes tags specific to the logger model.
        /// </summary>
        /// <param name="tagNumber">tag number</param>
        /// <param name="iHeaderIndex">header index</param>
        /// <param name="deviceProperty">device property of the tag</param>
        /// <returns>True when the tag has been handled</returns>
        protected virtual bool ProcessLoggerSpecificTags(uint tagNumber, ref int iHeaderIndex, IDeviceProperty deviceProperty)
        {
            return false;
        }

        /// <summary>
        /// Processes the logging intervals.
        /// </summary>
        /// <param name="iHeaderIndex">Index of the header.</param>
        protected virtual void ProcessLoggingIntervals(ref int iHeaderIndex)
        {

        }

        /// <summary>
        /// Processes the Product Model
        /// </summary>
        /// <param name="iHeaderIndex"></param>
        protected virtual void ProcessProductModel(ref int iHeaderIndex)
        {

        }

        /// <summary>
        /// Processes the optional tags for all loggers except USb Shuttle
        /// </summary>
        /// <param name="iHeaderIndex"></param>
        protected virtual bool ProcessOptionalTagsForNonUSBShuttleLoggers(ref int iHeaderIndex)
        {
            return false;
        }
        #endregion

        #region Virtual methods

        /// <summary>
        /// Processes the da tags.
        /// </summary>
        /// <param name="iHeaderIndex">Index of the header.</param>
        protected virtual void ProcessDATags(ref int iHeaderIndex)
        {

        }

        /// <summary>
        /// Processes the connected sensor tag.
        /// </summary>
        /// <param name="iHeaderIndex">Index of the header.</param>
        /// <param name="sensorPort">The sensor port.</param>
        /// <param name="channel">The channel.</param>
        protected virtual void ProcessGainAndRemSensorTag(ref int iHeaderIndex, ISensorPort sensorPort, IChannel channel)
        {

        }
        protected virtual short GetConfiguredSensorIdForChannel(IChannel channel)
        {
            return channel.ConfiguredSensorId;
        }

        protected virtual bool ShouldWriteChannelName(IChannel channel)
        {
            return true;
        }
        protected virtual bool ShouldWriteAlarmProperties()
        {
            return true;
        }
        /// <summary>
        /// Logger specific properties to be processed here
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="iHeaderIndex"></param>
        protected virtual void ProcessChannelSpecificProperties(IChannel channel, ref int iHeaderIndex)
        {

        }

        protected virtual short CalculateNumberOfSamples(IChannel channel, int loggingInterval,byte lockoutType)
        {
            return (short)((channel.AlarmRaiseAfterTime.TotalSeconds / loggingInterval));
        }

        protected virtual bool CheckForDeviceType()
        {
            return true;
        }
        #endregion
        /// <summary>
        /// Builds the HOBO logger header using the appropriate HOBO tags and their values from current session.
        /// </summary>
        /// <returns>Full HOBO logger header</returns>
        public byte[] BuildHOBOHeader()
        {
            try
            {
                // Write current HOBO device property values to log
                LogOutboundPropertyEntrys();

                // Subscribe before any tag is written so that a disconnect during the loop sets
                // ConnectionLost. The finally block always unsubscribes, even when the build
                // fails.
                NorsaFen.Current.Subscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChangedMessage_Handler);
                // This runs on every build, so LaunchCount goes up even when the header later
                // fails to build.
                this.SetUpAppSpecificConfigurationProperties();
                int iHeaderIndex = 0;
                int iPatchAddress = 0;

                // The header always starts with these four fixed bytes, before any tag.
                LoggerHeader[iHeaderIndex++] = 72;
                LoggerHeader[iHeaderIndex++] = 255;
                LoggerHeader[iHeaderIndex++] = 66;
                LoggerHeader[iHeaderIndex++] = 255;

                var conversions = new PropertyConversions(_onsetDevice, this._logger);
                if (CheckForDeviceType())
                    conversions.PerformOutboundValidation();
                // Subclasses choose the tags and their order. The base class returns an empty
                // list, so it only writes the fixed parts and the channel blocks.
                List<HOBOHeaderTag> requiredTags = FetchRequiredTagsForLogger(_onsetDevice.Properties.ModelNumber.Value);
                Dictionary<int, HOBOHeaderTag> allTags = HOBOHeaderTagFactory
                    .CreateLoggerSpecificHeaderTagForConstruction(_onsetDevice.Properties.ModelNumber.Value)
                    .GetLoggerSpecificTagList();
                foreach (var tag in requiredTags)
                {
                    // Checked once per tag, so a disconnect aborts at the next tag rather than
                    // mid-tag. The exception is caught below, and the method returns null.
                    if (this.ConnectionLost)
                    {
                        throw new LorraVex.Common.APIExceptions.CONNECT_EXCEPTION(3, "Configuration interrupted - lost connection to logger");
                    }
                    var deviceProperty = _onsetDevice[tag.GetPropertyName(allTags)];
                    if (deviceProperty != null)
                    {                        
                        _logger.Debug("BuildHOBOHeader: Processing property " + deviceProperty.PropertyName);
                        _logger.Debug($"GetTagNumber : - {tag.GetTagNumber()}");
                        // A subclass that returns true has written the tag itself, and the generic
                        // path below is skipped for it.
                        if (ProcessLoggerSpecificTags(tag.GetTagNumber(), ref iHeaderIndex, deviceProperty))
                            continue;

                        switch (tag.GetTagNumber())
                        {
                            case 34999:
                                iHeaderIndex = conversions.ConvertOutboundStartType(this, iHeaderIndex);
                                continue;
                            case 35000:
                                iHeaderIndex = conversions.ConvertOutboundStopType(this, tag.GetTagNumber(), iHeaderIndex);
                                continue;
                            case 34846:
                                byte[] voltageBytes =
                                    UtilityMethods.ConvertFloatToBytes((float)_onsetDevice.Properties.BatteryVoltageAtStart.Value);
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 34846,
                                    (uint)voltageBytes.Length, voltageBytes); 
                                continue;
                            case 34824:
                                // Models with several logging intervals skip this tag here.
                                // ProcessLoggingIntervals writes their interval data later.
                                if (UtilityMethods.HasMultipleLoggingIntervals(_onsetDevice.Properties.ModelNumber.Value)) continue;
                                break;
                            default:
                                break;
                        }
                        if (tag.GetTagNumber() == 34821 ||
                          tag.GetTagNumber() == 34822)
                        {
                            // Both of these tags must have a non-empty text value. An empty one
                            // aborts the whole build and returns null.
                            if (deviceProperty.ToString().Length <= 0)
                            {
                                throw new LorraVex.Common.APIExceptions.CONFIGURE_EXCEPTION(1, "Configuration encountered invalid property " + deviceProperty.PropertyName);
                            }
                        }
                        try
                        {
                            // A property that fails to convert is logged and left out, and the
                            // build goes on. The header is then produced without that tag. The
                            // end-of-header tag is required, so its failure aborts the build.
                            byte[] tagValue = deviceProperty.ToByteArray();
                            if (tagValue.Length > 0)
                            {
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, tag.GetTagNumber(), (uint)tagValue.Length, tagValue);
                            }
                            else
                            {
                                _logger.Error("BuildHOBOHeader: Property " + deviceProperty.PropertyName + " contained no data");
                            }
                        }
                        catch (Exception e)
                        {
                            _logger.Error("BuildHOBOHeader: Caught exception " + e.Message + " on property " + deviceProperty.PropertyName);
                            if (tag.GetTagNumber() == 34845)
                                throw;
                        }
                        // Save the "patch" address, the first free byte in the header
                        if (tag.GetTagNumber() == 34845)
                        {
                            // The last four bytes of this tag's value are overwritten with the
                            // final header length once the whole header is known. This tag
                            // therefore needs a value of at least four bytes. If it is never
                            // processed, iPatchAddress stays 0 and the length lands on the first
                            // four header bytes.
                            iPatchAddress = iHeaderIndex - 4;
                            _logger.Debug("BuildHOBOHeader: END_OF_HEADER data address is " + iPatchAddress.ToString());
                        }
                    }
                    else
                    {
                        _logger.Error("BuildHOBOHeader: PropertyEntry for (" + tag.GetPropertyName(allTags) + ") not found in Properties collection");
                    }
                }

                int samplesPerAlarmTimePeriod = 0;
                // This model skips the logging-mode, alarm, statistics, config-lock, upload and
                // organization options. It still gets the special properties.
                bool IsDataLogger = _onsetDevice.Properties.ModelNumber.Value == (short)DeviceModels.S_TMC_M003;

                // Computing samples per alarm time period is based on logging interval, so don't do it  all the writing logic if USBShuttle is the logger
                if (!ProcessOptionalTagsForNonUSBShuttleLoggers(ref iHeaderIndex))
                {
                    if (!IsDataLogger)
                    {
                        iHeaderIndex = conversions.ConvertOutboundLoggingModeOptions(this, iHeaderIndex);
                        iHeaderIndex = conversions.ConvertOutboundAlarmOptions(this, iHeaderIndex);
                        iHeaderIndex = conversions.ConvertOutboundStatisticsOptions(this, iHeaderIndex);
                    }
                    iHeaderIndex = conversions.ConvertOutboundSpecialProperties(this, iHeaderIndex);
                    if (!IsDataLogger)
                    {
                        iHeaderIndex = conversions.ConvertOutboundConfigLock(this, iHeaderIndex);
                        iHeaderIndex = conversions.ConvertOutboundUploadData(this, iHeaderIndex);

                        //add organization information.
                        iHeaderIndex = conversions.ConvertOutboundOrganizationData(this, iHeaderIndex);
                    }

                    //  For samples per alarm time period computation, use the logging interval from
                    //  the device properties.
                    samplesPerAlarmTimePeriod = (int)_onsetDevice.Properties.LoggingInterval.Value.TotalSeconds;
                }
                ProcessLoggingIntervals(ref iHeaderIndex);
                if (UtilityMethods.HasMultipleLoggingIntervals(_onsetDevice.Properties.ModelNumber.Value))
                {
                    //  It is possible condition at this point where the LoggingInterval is not populated in _onsetDevice.Properties.LoggingInterval
                    //  this occurs during a new scenario. LoggingIntervals are populated in the LogginIntervals property, but not the LoggingInterval
                    //  Because of this condition in this switch statement we do not use the SampleInterval Field because it is not populated and it causes S-TMx loggers to fail.
                    samplesPerAlarmTimePeriod = (int)_onsetDevice.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds;
                }
                ProcessProductModel(ref iHeaderIndex);


                byte lockoutType = 0;
                if (_onsetDevice["LockoutType"] != null)
                {
                    // byte.Parse throws on anything outside 0-255 or on non-numeric text. That
                    // aborts the build.
                    lockoutType = byte.Parse(_onsetDevice["LockoutType"].ToString());
                }


                // Write out sensor port information if it was not written out for status or samples
                iHeaderIndex = WriteSensorPortInformation(iHeaderIndex);
                ProcessDATags(ref iHeaderIndex);
                //for all the ISensor - Ordinal
                foreach (var sensors in _onsetDevice.Properties.Channels.Select(c => c.Value).OrderBy(c => c.Ordinal).ToList())
                {
                    _logger.Debug($"BuildHOBOHeader: Handling sensor {sensors.ChannelId}, ordinal {sensors.Ordinal}");

                    /*Skipping  sensors which are not connected, aka Not Derived 
                    * Since the the base sensor is set as Derived, adding the non connected 
                    * Non configurable sensors. 
                    */
                    /* Skipping derived channels only for non dynamics.
                    * In case of dynamic S-TMB. check for fw version and send the authentic value.
                    * Since from fw version 52, S-TMB has non dynamic device description id which streams in the SP data with payload bit set to 3.
                    */
                    if (sensors.IsConfigurable || !sensors.IsDerived || this.HasDynamicChannels())
                    {
                        ISensorPort port = _onsetDevice.Properties.SensorPort(sensors).Value;

                        // Each channel block opens with these two zero-length marker tags and is
                        // closed by tag 34833 at the end of the block.
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34838);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34952);
                        // This changes the channel itself: logging stays off for it after this
                        // call, not only in this header.
                        if (port.IsInterchangeable && !UtilityMethods.IsValidSensor(sensors.ConfiguredSensorId))
                        {
                            _logger.Debug("Disabling Logger Logging due to Sensor not selected Properly");
                            (sensors as Channel).IsLoggingEnabled = false;
                        }
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34827, 1, sensors.IsLoggingEnabled ? 1 : 0);

                        //  ProcessGainAndRemSensorTag adds "Gain" for analog channels, and "Sensor ID" for External Input loggers
                        ProcessGainAndRemSensorTag(ref iHeaderIndex, port, sensors);
                        
                        _logger.Debug($"BuildHOBOHeader: Configured Sensor ID {sensors.ConfiguredSensorId}, SensorSpec SensorID {sensors.SensorSpec.SID}");
                        short configuredSensorIdForChannel = GetConfiguredSensorIdForChannel(sensors);
                        
                        // The sensor id takes two bytes with dynamic channels and one byte
                        // otherwise. A one-byte id keeps only the low 8 bits.
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34828, (uint)(this.HasDynamicChannels() ? 2 : 1), configuredSensorIdForChannel);

                        /*Streaming Data Tag for MX*/
                        if (ShouldWriteChannelName(sensors))
                        {
                            // A null channel name is written as a zero-length tag, not skipped.
                            byte[] channelNameValueBytes = System.Text.Encoding.UTF8.GetBytes(sensors.ChannelName ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 34997,(uint)channelNameValueBytes.Length, channelNameValueBytes);
                        }

                        if (ShouldWriteAlarmProperties())
                        {
                            byte[] raiseTime = null;
                            byte[] highAlarmRaiseTime = null;
                            byte[] lowAlarmRaiseTime = null;

                            // The series-name tag is written only when the name is non-empty.
                            if (!string.IsNullOrEmpty(sensors.SeriesName))
                            {
                                byte[] chanelAlaramByteArray = System.Text.Encoding.UTF8.GetBytes(sensors.SeriesName);
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 34922, (uint)chanelAlaramByteArray.Length, chanelAlaramByteArray);
                            }
                            // Optional device properties
                            iHeaderIndex = conversions.ConvertOutboundSensorPropertiesOption(this, sensors, iHeaderIndex, port.IsInterchangeable);

                            // The shared raise time is the channel-wide sample count plus one. It
                            // is only built when AlarmRaiseAfterTime is non-zero, and each use
                            // below checks the same condition.
                            if (sensors.AlarmRaiseAfterTime != TimeSpan.Zero)
                                raiseTime = UtilityMethods.ConvertShortToBytes((short)(this.CalculateNumberOfSamples(sensors, samplesPerAlarmTimePeriod,lockoutType) + 1));

                            if (sensors.HighAlarmEnabled)
                            {
                                WriteHighAlarmTags(ref iHeaderIndex, sensors);
                                // With independent alarms, a per-limit raise time takes priority
                                // over the shared one. Without them, only the shared one is used.
                                if ((_onsetDevice["SupportsIndependentAlarms"] != null) && bool.Parse(_onsetDevice["SupportsIndependentAlarms"].ToString()))
                                {
                                    if (sensors.HighAlarmRaiseAfterTime != TimeSpan.Zero)
                                    {
                                        highAlarmRaiseTime = GetRaiseTime(samplesPerAlarmTimePeriod, sensors.HighAlarmRaiseAfterTime.TotalSeconds);                               
                                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34852, (uint)highAlarmRaiseTime.Length, highAlarmRaiseTime);
                                    }
                                    else if (sensors.AlarmRaiseAfterTime != TimeSpan.Zero)
                                    {
                                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34852, (uint)raiseTime.Length, raiseTime);
                                    }
                                }
                                else if (sensors.AlarmRaiseAfterTime != TimeSpan.Zero)
                                {
                                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 34852, (uint)raiseTime.Length, raiseTime);
                                }
                            }
                            if (sensors.LowAlarmEnabled)
                            {
                                WriteLowAlarmTags(ref iHeaderIndex, sensors);
                                if ((_onsetDevice["SupportsIndependentAlarms"] != null) && bool.Parse(_onsetDevice["SupportsIndependentAlarms"].ToString()))
                                {
                                    if (sensors.LowAlarmRaiseAfterTime != TimeSpan.Zero)
                                    {
                                        lowAlarmRaiseTime = GetRaiseTime(samplesPerAlarmTimePeriod, sensors.LowAlarmRaiseAfterTime.TotalSeconds);
                                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34851, (uint)lowAlarmRaiseTime.Length, lowAlarmRaiseTime);
                                    }
                                    else if (sensors.AlarmRaiseAfterTime != TimeSpan.Zero)
                                    {
                                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34851, (uint)raiseTime.Length, raiseTime);
                                    }
                                }
                                else if (sensors.AlarmRaiseAfterTime != TimeSpan.Zero)
                                {
                                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 34851, (uint)raiseTime.Length, raiseTime);
                                }
                            }
                            // The trigger tag is written once per channel, and only if at least
                            // one limit is enabled.
                            if (sensors.HighAlarmEnabled || sensors.LowAlarmEnabled)
                            {
                                if (_onsetDevice.Properties.LoggingMode != null)
                                {
                                    if (_onsetDevice.Properties.LoggingMode.Value == LoggingMode.Burst)
                                    {
                                        // In burst mode the trigger is always consecutive (the
                                        // alarm is entered at once), whatever the channel is set to.
                                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34994, 1, (int)AlarmTriggerType.Consecutive);
                                    }
                                    else
                                    {
                                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34994, 1, (int)sensors.AlarmTrigger);
                                    }
                                }
                                else
                                {
                                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 34994, 1, (int)sensors.AlarmTrigger);
                                }
                            }

                            ProcessModelSpecificChannelTags(sensors, ref iHeaderIndex);
                        }

                        ProcessChannelSpecificProperties(sensors, ref iHeaderIndex);
                        // This closes the channel block that 34838 opened.
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 34833);
                    }
                }

                // Byte sequences signaling the end of the logger block
                LoggerHeader[iHeaderIndex++] = 255;
                LoggerHeader[iHeaderIndex++] = 255;

                // Go back to the "patch" address and include the final header length
                Array.ConstrainedCopy(UtilityMethods.ConvertIntegerToBytes(iHeaderIndex), 0, LoggerHeader, iPatchAddress, 4);

                int newHeaderLength = iHeaderIndex;

                // Remove all the extra "empty" bytes from byte array
                byte[] finalHeaderArray = FinalizeHeader(iHeaderIndex, newHeaderLength);
                // The buffer is dropped after one build, so each instance builds only one header.
                // A second call fails inside the try and returns null.
                LoggerHeader = null;

                _logger.Debug("BuildHOBOHeader: New header length = " + newHeaderLength + ", contains " + UtilityMethods.ByteArrayToHexString(finalHeaderArray));

                return finalHeaderArray;
            }
            catch (Exception e)
            {
                // Any failure, including a lost connection or an invalid property, is only logged
                // here. Callers get null and must check for it.
                _logger.Error("TagHOBOHeader.BuildHOBOHeader : Caught Exception While Building a header " + e.Message + " " + e.StackTrace);
            }
            finally
            {
                NorsaFen.Current.Unsubscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChangedMessage_Handler);
            }
            return null;
        }

        protected virtual void ProcessModelSpecificChannelTags(IChannel channel, ref int iHeaderIndex)
        {

        }

        protected virtual void WriteHighAlarmTags(ref int iHeaderIndex, IChannel channel)
        {
            iHeaderIndex = AddTagToHeader(iHeaderIndex, 34860, 4, UtilityMethods.ConvertFloatToBytes((float)channel.HighAlarm.Value));
        }

        protected virtual void WriteLowAlarmTags(ref int iHeaderIndex, IChannel channel)
        {
            iHeaderIndex = AddTagToHeader(iHeaderIndex, 34859, 4, UtilityMethods.ConvertFloatToBytes((float)channel.LowAlarm.Value));
        }

        protected virtual byte[] FinalizeHeader(int iHeaderIndex, int newHeaderLength)
        {
            // Pads so that the length past the first four bytes is a multiple of 12. The padding
            // bytes are the untouched zeros of the buffer. For example, index 101 gives 97 % 12 =
            // 1, so 11 is added, for 112. An exact multiple still gains a full 12: index 100 gives
            // 112.
            newHeaderLength += 12 - ((iHeaderIndex - 4) % 12);

            byte[] finalHeaderArray = new byte[newHeaderLength];
            // This needs the padded length to fit in the 4096-byte buffer.
            Array.Copy(LoggerHeader, finalHeaderArray, newHeaderLength);
            return finalHeaderArray;
        }

        /// <summary>
        /// Gets whether or not the device supports dynamic channels
        /// </summary>
        /// <returns></returns>
        protected virtual bool HasDynamicChannels()
        {
            return false;

        }

        /// <summary>
        /// Writes the sensor port tag sequence.
        /// </summary>
        /// <param name="iHeaderIndex">Index of the header.</param>
        /// <returns>Index of Header with added data</returns>
        private int WriteSensorPortInformation(int iHeaderIndex)
        {

            //Historical
            if (!HasDynamicChannels()) return iHeaderIndex;
            // Write out sensor port information if it was not written out for status or samples
            foreach (var sensor in _onsetDevice.Properties.SensorPorts.Select(s => s.Value.ConnectedSensor).ToList())
            {
                _logger.Debug($"BuildHOBOHeader: Handling Sensorport with serial number {sensor.SerialNumber}");
                // Each port block opens with these markers and is closed by 34833. A port whose
                // ConnectedSensor is null throws here and aborts the build.
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 35045);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 34952);
                byte[] tagValue = UtilityMethods.ConvertShortToBytes(sensor.ModelNumber);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 35022, (uint)tagValue.Length, tagValue);
                // The sensor PID is only written for a model number above zero.
                if (sensor.ModelNumber > 0)
                {
                    tagValue = UtilityMethods.ConvertShortToBytes(sensor.SensorPID);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 35074, (uint)tagValue.Length, tagValue);
                }
                tagValue = UtilityMethods.ConvertIntegerToBytes((int)sensor.SerialNumber);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 35017, (uint)tagValue.Length, tagValue);
                tagValue = UtilityMethods.ConvertShortToBytes(sensor.FWVersion);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 35018, (uint)tagValue.Length, tagValue);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 34833);
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// Fetches required tags based on model number of the logger
        /// </summary>
        /// <param name="modelNumber"></param>
        /// <returns></returns>
        protected virtual List<HOBOHeaderTag> FetchRequiredTagsForLogger(short modelNumber)
        {
            return new List<HOBOHeaderTag>();
        }

        private byte[] GetRaiseTime(int loggingInterval, double totalSeconds)
        {
            // The count is whole intervals plus one. For example, 600 s at a 60 s interval gives
            // 10 + 1 = 11. The short casts truncate fractions and wrap large values.
            return UtilityMethods.ConvertShortToBytes((short)((short)(totalSeconds / loggingInterval) + 1));
        }

        /// <summary>
        /// Fetch the tag with a tag number
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected static HOBOHeaderTag GetItemWithKey(int key)
        {
            HOBOHeaderTag _value = null;
            // This returns null for an unknown tag number. The Debug lines in AddTagToHeader call
            // GetTagName on the result, so every tag written must be in m_knownTagList.
            HOBOHeaderTag.m_knownTagList.TryGetValue((int)key, out _value);
            return _value;
        }

        /// <summary>
        /// setups the application specific configuration properties.
        /// </summary>
        private void SetUpAppSpecificConfigurationProperties()
        {
            // Each default is set only when the property is missing, so values already supplied
            // are kept.
            if (_onsetDevice["Version"] == null)
                _onsetDevice.Properties.SetValue<short>("Version", 100, false, false, PropertyType.Configurable);
            (_onsetDevice.Properties["Launcher"] as DeviceProperty).UpdateValueInternally(NorsaFen.Current.Launcher, true);

            var val = _onsetDevice.Properties.LaunchCount;
            var currentCount = 0;
            if (val != null)
            {
                currentCount = val.Value;
            }
            // A missing LaunchCount counts as 0, so the first launch writes 1.
            var newCount = currentCount + 1;
            (_onsetDevice.Properties.LaunchCount as DeviceProperty).UpdateValueInternally(newCount, true);

            if (_onsetDevice["StartTZIsDST"] == null)
                (this._onsetDevice.Properties.StartTimezoneIsDST as DeviceProperty).UpdateValueInternally(TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now), true);
            if (_onsetDevice["StartTZOffset"] == null)
                (this._onsetDevice.Properties.StartTimezoneOffset as DeviceProperty).UpdateValueInternally((int)(TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds), true);
            if (_onsetDevice["StartTZString"] == null)
            {
                (this._onsetDevice.Properties.StartTimezoneId as DeviceProperty).UpdateValueInternally(NorsaFen.Current.GetInstance<ITimeZoneService>("").GetTimeZoneId(TimeZoneInfo.Local.Id), true);
            }
            if (_onsetDevice["UserName"] == null)
                _onsetDevice.Properties.SetValue<string>("UserName", NorsaFen.Current.GetInstance<IUtilityService>("").GetUserName(), false, false, PropertyType.Configurable);

        }

        /// <summary>
        /// Adds the specified tag to logger header.
        /// </summary>
        /// <param name="iHeaderIndex">Index of tag in Header</param>
        /// <param name="iTagNumber">Tag number (as listed in HOBO documentation)</param>
        /// <param name="iTagLength">Tag length (in bytes, as listed in HOBO documentation)</param>
        /// <param name="iTagValue">Tag value as an integer (useful for 1-, 2- and 4-byte tags)</param>
        /// <returns>Index of Header with added data</returns>
        protected int AddTagToHeader(int iHeaderIndex, uint iTagNumber, uint iTagLength, int iTagValue)
        {
            // Tag numbers are written as two bytes, high byte first. Values above 65535 lose their
            // upper bits.
            byte[] b = BitConverter.GetBytes((ushort)iTagNumber);
            // The length byte is written as given. Only lengths 1, 2 and 4 write value bytes. Any
            // other length writes only the three-byte tag prefix.
            byte iLength = (byte)iTagLength;

            LoggerHeader[iHeaderIndex++] = b[1];
            LoggerHeader[iHeaderIndex++] = b[0];
            LoggerHeader[iHeaderIndex++] = iLength;

            if (iTagLength == 1)
            {
                LoggerHeader[iHeaderIndex++] = (byte)iTagValue;
            }
            else if (iTagLength == 2)
            {
                // Values are written big-endian. For example, 0x1234 with length 2 gives the bytes
                // 12 34.
                byte[] value = BitConverter.GetBytes((ushort)iTagValue);
                LoggerHeader[iHeaderIndex++] = value[1];
                LoggerHeader[iHeaderIndex++] = value[0];
            }
            else if (iTagLength == 4)
            {
                byte[] value = BitConverter.GetBytes((uint)iTagValue);
                LoggerHeader[iHeaderIndex++] = value[3];
                LoggerHeader[iHeaderIndex++] = value[2];
                LoggerHeader[iHeaderIndex++] = value[1];
                LoggerHeader[iHeaderIndex++] = value[0];
            }

            this._logger.Debug($"Added data in Header : Tag : 0x{BitConverter.ToString(b).Replace("-", "")} - {TagHOBOHeader.GetItemWithKey((int)iTagNumber).GetTagName()} Value : {iTagValue}");

            return iHeaderIndex;
        }
        /// <summary>
        /// Adds the specified tag to logger header.
        /// </summary>
        /// <param name="iHeaderIndex">Index of tag in Header</param>
        /// <param name="iTagNumber">Tag number (as listed in HOBO documentation)</param>
        /// <param name="iTagLength">Tag length (in bytes, as listed in HOBO documentation)</param>
        /// <param name="strTagValue">Tag value as a string (for string tags)</param>
        /// <returns>Index of Header with added data</returns>
        protected int AddTagToHeader(int iHeaderIndex, uint iTagNumber, uint iTagLength, string strTagValue)
        {
            byte[] b = BitConverter.GetBytes((ushort)iTagNumber);
            byte iLength = (byte)iTagLength;

            LoggerHeader[iHeaderIndex++] = b[1];
            LoggerHeader[iHeaderIndex++] = b[0];
            LoggerHeader[iHeaderIndex++] = iLength;

            //  Be sure to pad the string if it is shorter than the length specified
            if (strTagValue.Length < iTagLength)
            {
                // Shorter strings are padded with NUL characters up to the stated length. Longer
                // strings are written in full.
                strTagValue = strTagValue.PadRight((int)iTagLength, '\0');
            }

            // Encode the string as ASCII
            byte[] value = new ASCIIEncoding().GetBytes(strTagValue);
            for (int i = 0; i < value.Length; i++)
            {
                LoggerHeader[iHeaderIndex++] = value[i];
            }

            this._logger.Debug($"Added data in Header : Tag : 0x{BitConverter.ToString(b).Replace("-", "")} - {TagHOBOHeader.GetItemWithKey((int)iTagNumber).GetTagName()} Value : {strTagValue}");
            return iHeaderIndex;
        }

        /// <summary>
        /// Adds the specified tag to logger header.
        /// </summary>
        /// <param name="iHeaderIndex">Index of tag in Header</param>
        /// <param name="iTagNumber">Tag number (as listed in HOBO documentation)</param>
        /// <param name="iTagLength">Tag length (in bytes, as listed in HOBO documentation)</param>
        /// <param name="byTagValue">Tag value as an array of bytes</param>
        /// <returns>Index of Header with added data</returns>
        public int AddTagToHeader(int iHeaderIndex, uint iTagNumber, uint iTagLength, byte[] byTagValue)
        {
            byte[] b = BitConverter.GetBytes((ushort)iTagNumber);
            LoggerHeader[iHeaderIndex++] = b[1];
            LoggerHeader[iHeaderIndex++] = b[0];

            //  Special handling for tags larger than 127 bytes.
            if (iTagLength > 127)
            {
                byte[] iTagLengthBytes = BitConverter.GetBytes(iTagLength);
                List<byte> iTagLengthNeeded = iTagLengthBytes
                    .Take(Array.FindLastIndex(iTagLengthBytes, x => x != 0) + 1).ToList();

                if (iTagLengthNeeded.Count == 1)
                {
                    LoggerHeader[iHeaderIndex++] = 0x80;
                    LoggerHeader[iHeaderIndex++] = iTagLengthNeeded[0];
                }
                else if (iTagLengthNeeded.Count == 2)
                {
                    // Setting bit 15 marks the two-byte form, so the length itself must stay below
                    // 0x8000.
                    iTagLengthBytes = BitConverter.GetBytes((ushort)(iTagLength | 0x8000));
                    iTagLengthNeeded = iTagLengthBytes.ToList();
                    iTagLengthNeeded.Reverse();

                    foreach (byte b1 in iTagLengthNeeded)
                    {
                        LoggerHeader[iHeaderIndex++] = b1;
                    }
                }
            }
            else
            {
                LoggerHeader[iHeaderIndex++] = (byte)iTagLength;
            }

            // The value bytes are copied as given, and byTagValue.Length decides how many.
            // iTagLength only sets the length field.
            for (int i = 0; i < byTagValue.Length; i++)
            {
                LoggerHeader[iHeaderIndex++] = byTagValue[i];
            }

            this._logger.Debug($"Added data in Header : Tag : 0x{BitConverter.ToString(b).Replace("-", "")} - {TagHOBOHeader.GetItemWithKey((int)iTagNumber).GetTagName()} Value : 0x{BitConverter.ToString(byTagValue).Replace("-", "")}");
            return iHeaderIndex;
        }
        /// <summary>
        /// Adds the specified tag to logger header.
        /// </summary>
        /// <param name="iHeaderIndex">Index of tag in Header</param>
        /// <param name="iTagNumber">Tag number (as listed in HOBO documentation)</param>
        /// <returns>Index of Header with added data</returns>
        public int AddTagToHeader(int iHeaderIndex, uint iTagNumber)
        {
            // This writes a zero-length tag, used as a block marker: two tag bytes and then a
            // length of 0.
            byte[] b = BitConverter.GetBytes((ushort)iTagNumber);
            LoggerHeader[iHeaderIndex++] = b[1];
            LoggerHeader[iHeaderIndex++] = b[0];
            LoggerHeader[iHeaderIndex++] = 0;

            return iHeaderIndex;
        }

        /// <summary>
        /// Reverses the byte array.
        /// </summary>
        /// <param name="inputArray">The input array.</param>
        /// <returns>Reversed byte arrays</returns>
        protected byte[] ReverseByteArray(byte[] inputArray)
        {

            byte[] returnArray = new byte[inputArray.Length];

            int j = 0;
            // Output position i receives input position n-1-i. For example, {1,2,3} becomes
            // {3,2,1}.
            for (int i = inputArray.Length - 1; i >= 0; i--)
            {
                returnArray[i] = inputArray[j];
                j += 1;
            }
            return returnArray;
        }

        /// <summary>
        /// Logs the outbound property entrys.
        /// </summary>
        private void LogOutboundPropertyEntrys()
        {
            foreach (KeyValuePair<string, IDeviceProperty> pair in _onsetDevice.Properties)
            {
                _logger.Verbose($"LogOutboundPropertyEntrys: Property name = {pair.Value.PropertyName}, value is {pair.Value}");
            }
        }

        private void DeviceConnectionStateChangedMessage_Handler(DeviceConnectionStateChangedMessege obj)
        {
            _logger.Debug("TagHOBOHeader.DeviceConnectionStateChangedMessage_Handler: Entered");
            switch (obj.Status)
            {
                case STATUS_CODES.STATUS_OK:
                    break;

                case STATUS_CODES.STATUS_DEVICE_DISCONNECTED:          // Device could not connect or has been disconnected
                case STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST:       // Client ok, but device connection lost
                case STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED:     // Client ok, but device connection closed
                    // The handler only sets this flag, and the build loop checks it before each
                    // tag. Other status codes leave it unchanged, so the flag never clears again
                    // for this instance.
                    ConnectionLost = true;
                    _logger.Debug($"TagHOBOHeader.DeviceConnectionStateChangedMessage_Handler: Code = {obj.Status}, Connection to the logger has been lost, setting flag");
                    break;

                default:
                    _logger.Debug($"TagHOBOHeader.DeviceConnectionStateChangedMessage_Handler: Code = {obj.Status}, No action taken");
                    break;
            }
        }
    }

}
