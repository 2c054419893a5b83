/*
 * Turns a binary HOBO byte array into a parsed file of channel readings and event readings, as a
 * subclass of HOBOParser that fills in its logger-specific hooks. ParseData drives the whole run:
 * it reads the header into hoboDevice, builds ParsedChannels, sets up wrap or non-wrap timing,
 * then walks the bytes, sending event records to the event hooks and decoding data samples bit by
 * bit per channel. The overrides share parser state such as hoboDevice, CurrentEvent, EventTime,
 * ParsedChannels and the bit cursor, so they only work after the header has been parsed. pH
 * calibration events are folded into the device's PHCalibrations property and committed as they
 * arrive.
 */
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using static LorraVex.Utilities.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Buffer = LorraVex.Devices.Properties.Buffer;

namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// Parses HOBO files generated from BLE connections and from LorroLix UI.
    /// </summary>
    public class BleHOBOParser : HOBOParser
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public BleHOBOParser() : base(null)
        {
            // The base is given null, and the header tag parser is then replaced, so header tags
            // are read by this BLE-specific tag parser.
            HeaderTagParser = new BLEHOBOHeaderTag();
        }

        /// <summary>
        /// Prefixes the channel name with the sensor name for XLogger devices.
        /// </summary>
        /// <param name="channel">Logger channel</param>
        /// <param name="channelName">Current channel name</param>
        /// <returns>Channel name with the specific label applied</returns>
        protected override string ApplyChannelSpecificLabel(IChannel channel, string channelName)
        {
            // Only XLogger devices get the sensor-name prefix; every other device type returns the
            // name unchanged.
            if ((DeviceType)hoboDevice.Properties.DeviceType.Value == DeviceType.XLogger)
            {
                // Measured channels and configurable derived channels are labelled; derived
                // channels that are not configurable keep their plain name.
                if (!channel.IsDerived || channel.IsConfigurable)
                {
                    if (!string.IsNullOrEmpty(channel.Type))
                    {
                        // The resource key is built as "SensorName" followed by the channel type,
                        // and a space separates the prefix from the existing name.
                        channelName = GetResourceString("SensorName" + channel.Type) + " " + channelName;
                    }
                }
            }
            return channelName;
        }

        /// <summary>
        /// Gets the Logging StartTime for Uber Logger
        /// </summary>
        /// <returns>logging start time</returns>
        private DateTime GetLoggingStartTime()
        {
            DateTime updatedLoggingStartTime = DateTime.Now;

            // All offsets come from the first header block and are in seconds relative to
            // ConfigurationTime.
            long buttonStartOffset = behHeaderList[0].GetButtonStartOffset();
            behHeaderList[0].GetBurstSampleCorrection();
            long timeOffset = behHeaderList[0].GetTimeOffset();

            // A stop-following-wrap start adds the button-start offset to the time offset. Any
            // other start type adds the header start delay instead. For example, with
            // configuration at 10:00:00, a time offset of 30 and a start delay of 60, the result
            // is 10:01:30.
            if (StartType == (int)LelectronicStartTypeCode.StopFollowingWrap)
            {
                updatedLoggingStartTime = ConfigurationTime.AddSeconds(buttonStartOffset + timeOffset);
            }
            else
            {
                updatedLoggingStartTime = ConfigurationTime.AddSeconds(timeOffset + HeaderStartDelay);
            }

            return updatedLoggingStartTime;
        }

        /// <summary>
        /// Exports Pre-logging Events (LogBracket) by adding them to the list of event readings
        /// </summary>
        protected override void ExportPreLoggingEvents()
        {
            // Pre-logging events are exported only for Uber loggers whose file holds a single
            // block, and only when that block contains a Utility LogBegin event.
            if (UtilityMethods.IsUberLogger(LoggerPID) && behHeaderList[0].GetBlockCount() == 1)
            {
                if (behHeaderList[0].ContainedEventList.Any(a => (a.GetEventCode() == (uint)HOBOTransforms.EventType.Utility) && (a.GetSubCode() == (uint)UtilitySubCode.LogBegin)))
                {
                    // EventTime starts at the configuration time and then accumulates each
                    // exported event's temporal offset. So offsets of 5 and 10 give times of
                    // configuration+5s and configuration+15s.
                    EventTime = ConfigurationTime;

                    foreach (HOBOEvent evt in behHeaderList[0].ContainedEventList)
                    {
                        // Utility events with these bookkeeping subcodes are skipped without
                        // adding their offset to EventTime. Events with any other event code are
                        // always exported.
                        if (evt.GetEventCode() == (uint)HOBOTransforms.EventType.Utility &&
                            (evt.GetSubCode()).IsEqualsToAny<uint>((uint)UtilitySubCode.LogBegin, (uint)UtilitySubCode.LoggerEvent, (uint)UtilitySubCode.FrontButtonWasPressedToStopLogging, (uint)UtilitySubCode.DeviceStatus, (uint)UtilitySubCode.FrontButtonWasPressedToStartLogging, (uint)UtilitySubCode.T3Low))
                        {
                            continue;
                        }
                        else if (evt.GetSubCode() == (uint)UtilitySubCode.T3High && hoboDevice.Properties.StartType.Value != LorraVex.Devices.Configuration.StartType.OnButtonPush)
                        {
                            continue;
                        }

                        EventTime = EventTime.AddSeconds(evt.GetTemporalOffset());
                        EventReading evtReading = new(EventTime, 0, GetResourceString(ResourceKey.EventNameLogged), evt.GetEventCode(), evt.GetSubCode());
                        // The parsed channel for the event is created before the reading is added,
                        // so the reading has a channel to land in.
                        CreateParsedChannel(evt);
                        AddEventReading(evtReading);
                    }
                }
            }
        }

        /// <summary>
        /// Calculates logging start time for Wrap Mode
        /// </summary>
        /// <param name="blockStartTimeOffsetFromLaunch"></param>
        protected override void CalculateWrapModeStartTime(long blockStartTimeOffsetFromLaunch)
        {
            // Uber loggers ignore the block offset entirely and take the start time computed from
            // the first header block.
            if (UtilityMethods.IsUberLogger(LoggerPID))
            {
                StartTime = GetLoggingStartTime();
                return;
            }

            // StartTime is left untouched while the logger is set for an electronic wrap start and
            // has not wrapped yet. In every other case it becomes the configuration time plus the
            // block offset.
            if (UtilityMethods.IsUberLogger(LoggerPID) || StartType != (int)LoggingConstants.ElectronicStartWrapCode || !LoggerSetForWrap || LoggerHasWrapped)
            {
                // For this PID the start time is set only when no CO2 delay has already been
                // applied for this start type and wrap state.
                if ((short)LoggerPID == LoggingConstants.OobCurrentLoopSid)
                {
                    if (!HasDelayAddedForCo2Logger(StartType, LoggerHasWrapped))
                    {
                        StartTime = ConfigurationTime.AddSeconds(blockStartTimeOffsetFromLaunch);
                    }
                }
                else
                {
                    StartTime = ConfigurationTime.AddSeconds(blockStartTimeOffsetFromLaunch);
                }
            }
        }

        /// <summary>
        /// Determines whether to process event based on logger type and start type
        /// </summary>
        /// <returns>true or false</returns>
        protected override bool ShouldProcessStartedExtendedEvent()
        {
            // Started-extended events are handled for Uber loggers or for loggers started with the
            // electronic wrap code.
            return (UtilityMethods.IsUberLogger(LoggerPID) || StartType == (int)LoggingConstants.ElectronicStartWrapCode);
        }

        /// <summary>
        /// Checks if current event is pH calibration
        /// </summary>
        /// <returns>true or false</returns>
        protected override bool isCurrentEventPHCalibration()
        {
            // Only Utility events with one of the four pH calibration subcodes count; the same
            // subcode under another event code does not.
            if (CurrentEvent.GetEventCode() == (uint)HOBOTransforms.EventType.Utility &&
                (CurrentEvent.GetSubCode()).IsEqualsToAny<uint>((uint)UtilitySubCode.pHCalibrationRecord, (uint)UtilitySubCode.pHCalibrationBuffer,
                (uint)UtilitySubCode.pHCalibrationNote, (uint)UtilitySubCode.pHCalibrationStart))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Process pH calibration events.
        /// </summary>
        /// <param name="targetTimezoneInfo">Target timezone information</param>
        /// <param name="isDaylightSaving">Daylight saving flag</param>
        /// <param name="lastEvent">Last event data</param>
        protected override void ProcessPHCalibrationEvents(TimeZoneInfo targetTimezoneInfo, ref bool isDaylightSaving, HOBOEvent lastEvent)
        {
            // EventTime is moved to the target zone and daylight state before any calibration
            // reading is stamped with it.
            EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);
            IDeviceProperty<IpHCalibrationArray> existingCalibrations = hoboDevice.Properties.PHCalibrations;

            // A device without a PHCalibrations property ignores these events, and nothing is
            // committed.
            if (existingCalibrations != null)
            {
                // A record event starts a new calibration only when the last one is complete,
                // meaning it has buffers and a real date. A Date of -1 marks a calibration still
                // waiting for its note event. If the last calibration is incomplete, the record is
                // dropped and no reading is made.
                if (CurrentEvent.GetSubCode() == (uint)UtilitySubCode.pHCalibrationRecord)
                {
                    IpHCalibration cal = existingCalibrations.Value.Last();

                    if (cal.Buffers.Count > 0 && cal.Date != -1)
                    {
                        cal = new PHCalibration();

                        (cal as PHCalibration).Date = -1;
                        (cal as PHCalibration).Buffers = new List<IBuffer>();

                        // The low 16 bits are a signed offset in thousandths, with the sign
                        // inverted. For example, 0xFF38 is -200 as a short, which gives an offset
                        // of 0.2.
                        double pHOffset = (short)((uint)CurrentEvent.GetDataValue() & 0xFFFF) / -1000.0;
                        // The high 16 bits are an unsigned slope in ten-thousandths, so 0x2710
                        // (10000) gives a slope of 1.0.
                        double pSlope = (ushort)(((uint)CurrentEvent.GetDataValue() >> 16) & 0xFFFF) / 10000.0;

                        (cal as PHCalibration).Slope = pSlope;
                        (cal as PHCalibration).Offset = pHOffset;
                        existingCalibrations.Value.Add(cal);

                        CreateParsedChannel(CurrentEvent);
                        // A reading is emitted only when a new calibration was actually appended;
                        // its text comes from CreatePHCalibrationEventReading.
                        AddEventReading(CreateEventReading(null, CurrentEvent, LastEvent, cal));
                    }
                }
                else if (CurrentEvent.GetSubCode() == (uint)UtilitySubCode.pHCalibrationBuffer)
                {
                    // A buffer event always attaches to the newest calibration, whether or not
                    // that calibration is complete.
                    IpHCalibration cal = existingCalibrations.Value.Last();
                    List<IBuffer> buffers = cal.Buffers;

                    // Shifting the top half down by 15 puts bit 31 at bit 16 as the sign and bits
                    // 16 to 30 at bits 1 to 15 as the magnitude. For example, data 0x80640000
                    // gives 0x100C8: the sign is 1 and mvVal is 200, so mV is -2.00.
                    uint calValues = ((uint)CurrentEvent.GetDataValue() & 0xFFFF0000) >> 15;
                    uint mvSign = (calValues & 0x10000) >> 16;
                    uint mvVal = calValues & 0xFFFF;
                    double mV = (mvSign == 1) ? (mvVal / 100.0) * -1.0 : (mvVal / 100.0);

                    // The low 15 bits hold the temperature: bit 14 is the sign and bits 0 to 13
                    // are hundredths. For example, 0x09C4 gives 25.00. Bit 15 is read by neither
                    // field.
                    calValues = (uint)CurrentEvent.GetDataValue() & 0x7FFF;
                    uint tempSign = (calValues & 0x4000) >> 14;
                    uint tempVal = calValues & 0x3FFF;
                    double temp = (tempSign == 1) ? (tempVal / 100.0) * -1.0 : (tempVal / 100.0);

                    // The buffer pH is computed from the millivolts and temperature, and the
                    // solution type is then chosen from that pH.
                    double pH = LoggerUtilities.BufferpH(mV, temp);
                    IBuffer buf = new Buffer();

                    (buf as Buffer).SolutionBuffer = LoggerUtilities.BufferTypeForPH(pH);
                    (buf as Buffer).Temp = (float)temp;
                    (buf as Buffer).MV = (float)mV;
                    (buf as Buffer).pH = (float)pH;
                    (buf as Buffer).IsEnabled = (pH == 0) ? false : true;
                    buffers.Add(buf);

                    (cal as PHCalibration).Buffers = buffers;

                    CreateParsedChannel(CurrentEvent);
                    // Each buffer event produces a reading. Readings that share a timestamp are
                    // merged later in TryAddLoggerSpecificEventReading.
                    AddEventReading(CreateEventReading(null, CurrentEvent, LastEvent, cal));
                }
                else if (CurrentEvent.GetSubCode() == (uint)UtilitySubCode.pHCalibrationNote)
                {
                    IpHCalibration cal = existingCalibrations.Value.Last();

                    // The note value becomes the calibration's date only while the date is still
                    // the -1 placeholder, so a second note does not overwrite it.
                    if (cal.Date == -1)
                    {
                        (cal as PHCalibration).Date = (int)CurrentEvent.GetDataValue();
                    }
                }
                else if (CurrentEvent.GetSubCode() == (uint)UtilitySubCode.pHCalibrationStart)
                {
                    CreateParsedChannel(CurrentEvent);
                    // The start event is attached to the first parsed channel whose sensor is pH.
                    IParsedChannel chan = ParsedChannels.FirstOrDefault(pc => pc.AssociatedChannel.SensorSpec.SensorType == SensorType.pH);
                    EventReading evtReading = new(EventTime, 0, GetResourceString(ResourceKey.EventNameLogged), CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode(), chan.AssociatedChannel);
                    AddEventReading(evtReading);
                }

                // After any calibration subcode, the whole array is written back as a configurable
                // property and committed, so later events and GetPHCalibrationLastValue see the
                // update.
                hoboDevice.Properties.SetValue("PHCalibrations", existingCalibrations.Value, false, false, PropertyType.Configurable);
                hoboDevice.Properties.PHCalibrations.Commit();
                existingCalibrations = hoboDevice.Properties.PHCalibrations;
            }
        }

        /// <summary>
        /// Handles any logger-specific logic for adding event readings
        /// </summary>    
        /// <param name="chan">Parsed channel instance.</param>
        /// <param name="eventReading">Event reading</param>
        /// <returns>true or false</returns>
        protected override bool TryAddLoggerSpecificEventReading(IParsedChannel chan, IEventReading eventReading)
        {
            // Only pH buffer readings are handled here. Returning false leaves every other reading
            // to the base class.
            if (chan.SubEventCode == (uint)UtilitySubCode.pHCalibrationBuffer)
            {
                // When no reading exists at EventTime, FirstOrDefault yields null, IndexOf then
                // gives -1, and ElementAtOrDefault(-1) returns null, so the new reading is
                // appended.
                int index = chan.Readings.IndexOf(chan.Readings.Where(d => d.Time == EventTime).FirstOrDefault());

                if (chan.Readings.ElementAtOrDefault(index) == null)
                {
                    chan.Readings.Add(eventReading);
                }
                else
                {
                    var cal = chan.Readings[index] as EventReading;
                    // Buffer events sharing a timestamp collapse into one reading whose text lists
                    // each pH, for example "4.01 pH 7.00 pH".
                    cal.StringValue = cal.StringValue + " " + eventReading.StringValue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a reading based on logger pH Calibration event subcodes.
        /// </summary>
        /// <param name="parsedChannel">Parsed channel.</param>
        /// <param name="currentEvent">Current HOBO event.</param>
        /// <param name="lastEvent">Last HOBO event.</param>
        /// <param name="metaData">Additional metadata.</param>
        /// <returns>Event reading.</returns>
        protected override IEventReading CreatePHCalibrationEventReading(IParsedChannel parsedChannel, HOBOEvent currentEvent, HOBOEvent lastEvent, object metaData)
        {
            IEventReading reading = null;

            // Record readings show the slope as a percentage and the offset, for example slope
            // 0.98 and offset 0.2 give "S: 98% O: 0.2 mV". Subcodes other than record and buffer
            // return null.
            if (currentEvent.GetSubCode() == (uint)UtilitySubCode.pHCalibrationRecord)
            {
                var cal = metaData as IpHCalibration;
                var stringValue = $"S: {cal.Slope * 100:0.##}% O: {cal.Offset:0.##} mV";

                reading = new EventReading(EventTime, 0, stringValue, currentEvent.GetEventCode(), currentEvent.GetSubCode(), parsedChannel?.AssociatedChannel);
            }
            else if (currentEvent.GetSubCode() == (uint)UtilitySubCode.pHCalibrationBuffer)
            {
                // The buffer text uses the last buffer, which ProcessPHCalibrationEvents has just
                // appended.
                var buffer = (metaData as IpHCalibration).Buffers.Last();
                var stringValue = $"{buffer.pH:0.##} pH";

                reading = new EventReading(EventTime, 0, stringValue, currentEvent.GetEventCode(), currentEvent.GetSubCode(), parsedChannel?.AssociatedChannel);
            }

            return reading;
        }

        /// <summary>
        /// Formats the alarm event info for MX2001 using reference water level configuration.
        /// </summary>
        /// <param name="parsedChannel">Parsed channel instance.</param>
        /// <param name="value">Reading value.</param>
        /// <param name="displayValue">Out param for display value.</param>
        /// <param name="unitsInSi">Out param for SI unit.</param>
        /// <param name="unitsInUs">Out param for US unit.</param>
        /// <returns>Formatted alarm event info.</returns>
        protected override string FormatAlarmClearEventInfo(IParsedChannel parsedChannel, double value, ref double displayValue, out string unitsInSi, out string unitsInUs)
        {
            // The MX2001 absolute-pressure alarm is shown as a water depth followed by the
            // pressure in brackets.
            if (parsedChannel.SID == LoggingConstants.AbsPressureLoggerSid && UtilityMethods.IsMX2001(hoboDevice.Properties.ModelNumber.Value))
            {
                var primaryChannel = hoboDevice.Properties.Channels.FirstOrDefault(s => s.Value.SensorSpec.SID == LoggingConstants.AbsPressureLoggerSid).Value;
                var rwl = hoboDevice.Properties.ReferenceWaterLevel.Value;
                var ap = hoboDevice.Properties.CalculatedReferenceWaterLevel.Value;
                var density = hoboDevice.Properties.WaterDensity.Value;
                // The depth is shifted by the gap between the reference water level and the
                // calculated reference level. For example, 2.0 and 1.5 add 0.5 to the computed
                // depth.
                var offset = rwl - ap;

                var depth = LoggerUtilities.WaterDepth(value, density);
                depth = depth + offset;
                depth = outputMeasurementSystem == MeasurementSystem.US ? Units.WaterDepth.ToUS(depth, true) : depth;

                unitsInSi = Units.WaterDepth.SIUnit;
                unitsInUs = Units.WaterDepth.USUnit;

                string formattedDepth = outputMeasurementSystem == MeasurementSystem.US ? Units.WaterDepth.USUnit : Units.WaterDepth.SIUnit;
                var tempVal = Units.Pressure.ToSI(value, true);

                // In US output the raw value is shown as is, while SI output converts it with
                // Pressure.ToSI.
                displayValue = outputMeasurementSystem == MeasurementSystem.US ? value : Units.Pressure.ToSI(value, true);

                var formattedPressure = outputMeasurementSystem == MeasurementSystem.US ? Units.Pressure.USUnit : Units.Pressure.SIUnit;

                return $"{DeviceSensors.FormatReading(depth, parsedChannel.AssociatedChannel.DisplayPattern(outputMeasurementSystem))}{formattedDepth}" +
                    $" ({DeviceSensors.FormatReading(displayValue, primaryChannel.DisplayPattern(outputMeasurementSystem))}{formattedPressure})";
            }

            // MBus and MX20-series alarms carry raw counts, so the value is converted through the
            // channel's transfer before the base formatting runs.
            if (UtilityMethods.IsMBusLogger(hoboDevice) || UtilityMethods.IsMX20Series(hoboDevice.Properties.ModelNumber.Value))
            {
                IChannel calibratedChannel = hoboDevice.Properties.ChannelBy((byte)parsedChannel.Ordinal, "").Value;
                uint rawVal = (uint)value;
                value = calibratedChannel.Xfer.DataRawToReal((int)rawVal);
            }

            return base.FormatAlarmClearEventInfo(parsedChannel, value, ref displayValue, out unitsInSi, out unitsInUs);
        }

        /// <summary>
        /// Gets pH calibration last value from device properties.
        /// </summary>
        /// <returns>Last pH calibration value.</returns>
        protected override IpHCalibration GetPHCalibrationLastValue()
        {
            IpHCalibration calibration = null;
            IDeviceProperty<IpHCalibrationArray> existingProperty = hoboDevice.Properties.PHCalibrations;

            // Returns null when the device has no PHCalibrations property; otherwise returns the
            // newest calibration.
            if (existingProperty != null)
            {
                calibration = existingProperty.Value.Last();
            }

            return calibration;
        }

        /// <summary>
        /// Logger-specific logic for derived channel calculation
        /// </summary>
        /// <param name="chanData">Channel data</param>
        /// <param name="realReadings">Total list of realreadings</param>
        /// <returns>Derived Calculated Reading</returns>
        protected override double CalculateDerivedChannelValue(ParsedChannel chanData, List<double> realReadings)
        {
            // SID 87 on soil moisture models appends the field capacity to the caller's reading
            // list, so the list passed in grows by one. It then evaluates the transfer with a raw
            // value of -1 and the readings as the input array.
            if (chanData.SID == 87)
            {
                if (UtilityMethods.IsSoilMoisture(hoboDevice.Properties.ModelNumber.Value) ||
                    UtilityMethods.IsNewSoilMoistureLogger(hoboDevice.Properties.ModelNumber.Value))
                {
                    realReadings.Add((double)hoboDevice.Properties.FieldCapacity.Value);
                    return chanData.AssociatedChannel.Xfer.KeepAliveDataRawToReal(-1, realReadings.ToArray(), null);
                }
            }

            return base.CalculateDerivedChannelValue(chanData, realReadings);
        }

        /// <summary>
        /// Logger-specific logic for USER event processing
        /// </summary>
        /// <param name="sourceTimezoneInfo">Time zone info</param>
        /// <param name="tzConversionParams">Timezone conversion parameters</param>
        protected override void ProcessUserEvent(TimeZoneInfo sourceTimezoneInfo, ITimezoneConversionParameters tzConversionParams)
        {
            // The event's data is decoded before its time, email, type and coordinates are read.
            CXUserHOBOEvent ev = new CXUserHOBOEvent(CurrentEvent);
            ev.DecodeData();

            // The decoded event time is treated as UTC and converted to the target zone in the
            // conversion parameters, or to the source zone when none are given.
            CXUserEventReading evtReading = new CXUserEventReading(
                UtilityMethods.ConvertFromSourceToTarget(ev.EventTime, TimeZoneInfo.Utc.Id, tzConversionParams == null ? sourceTimezoneInfo.Id : tzConversionParams.TargetTimeZone), 0,
                "", ev.GetEventCode(), ev.GetSubCode(), ev.EmailAddress, ev.EventType, ev.Latitude, ev.Longitude);

            CreateParsedChannel(ev);
            AddEventReading(evtReading);
        }

        /// <summary>
        /// Add the PH Calibration value from the .beh file to the list of pH calibrations
        /// </summary>
        protected override void HandlePHCalibrationFromBEH()
        {
            // The calibration stored in the first header block is added only when no existing
            // calibration has the same Date, so re-parsing the same file does not duplicate it.
            if (behHeaderList[0].GetCalibration() != null)
            {
                IpHCalibration phCalibration = behHeaderList[0].GetCalibration() as IpHCalibration;
                IDeviceProperty<IpHCalibrationArray> existingPHCalibrationProperty = hoboDevice.Properties.PHCalibrations;

                if (existingPHCalibrationProperty != null)
                {
                    bool addCalibration = true;

                    foreach (IpHCalibration cal in existingPHCalibrationProperty.Value)
                    {
                        if (cal.Date == phCalibration.Date)
                        {
                            addCalibration = false;
                            break;
                        }
                    }

                    // The property is written and committed only when something was added.
                    if (addCalibration)
                    {
                        existingPHCalibrationProperty.Value.Add(phCalibration);

                        hoboDevice.Properties.SetValue("PHCalibrations", existingPHCalibrationProperty.Value, false, false, PropertyType.Configurable);
                        hoboDevice.Properties.PHCalibrations.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Determines if calculating the statistics of derived channel should be skipped
        /// </summary>
        /// <param name="channel">Logger Channel</param>
        /// <returns>true or false</returns>
        protected override bool ShouldSkipStatisticsOfDerivedChannel(IChannel channel)
        {
            // Statistics are skipped for derived channels that are not configurable and for every
            // daily integral channel, whose values arrive as daily events rather than samples.
            return ((channel.IsDerived && !channel.IsConfigurable) ||
                (channel.SensorSpec.SensorType).IsEqualsToAny<SensorType>(SensorType.DailyLightIntegral, SensorType.DailySolarIntegral, SensorType.UnderwaterDLI));
        }

        /// <summary>
        /// Process DLI logged events
        /// </summary>
        /// <param name="targetTimezoneInfo">Target Timezone</param>
        /// <param name="isDaylightSaving">Is Daylight Saving or not</param>
        /// <returns>true or false</returns>
        protected override bool ProcessDliLoggedEvents(TimeZoneInfo targetTimezoneInfo, ref bool isDaylightSaving)
        {
            // A daily light event is consumed, and true is returned, even when no enabled DLI
            // channel exists; in that case no reading is added.
            if (CurrentEvent.GetEventCode() == (uint)HOBOTransforms.EventType.Utility && CurrentEvent.GetSubCode() == (int)UtilitySubCode.UnderwaterDailyLight)
            {
                if (hoboDevice.Properties.Channels.Any(x => (x.Value.SensorSpec.SensorType).IsEqualsToAny<SensorType>(SensorType.DailyLightIntegral, SensorType.UnderwaterDLI) && x.Value.IsLoggingEnabled))
                {
                    EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);
                    IParsedChannel DLIChannel = ParsedChannels.First(x => (x.SensorType).IsEqualsToAny<SensorType>(SensorType.DailyLightIntegral, SensorType.UnderwaterDLI) && x.DataCatagory == ChannelDataCategory.Normal);
                    // The reading is stamped with the date only, at midnight, giving one value per
                    // day, and the raw event data goes through the channel's transfer.
                    DLIChannel.Readings.Add(new Reading(EventTime.Date, DLIChannel.AssociatedChannel.Xfer.DataRawToReal((int)CurrentEvent.GetDataValue())));
                }
                return true;
            }
            else if (CurrentEvent.GetEventCode() == (uint)HOBOTransforms.EventType.Utility && CurrentEvent.GetSubCode() == (int)UtilitySubCode.DailySolarRadiation)
            {
                if (hoboDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.DailySolarIntegral && x.Value.IsLoggingEnabled))
                {
                    EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);
                    IParsedChannel DSIChannel = ParsedChannels.First(x => x.SensorType == SensorType.DailySolarIntegral && x.DataCatagory == ChannelDataCategory.Normal);
                    DSIChannel.Readings.Add(new Reading(EventTime.Date, DSIChannel.AssociatedChannel.Xfer.DataRawToReal((int)CurrentEvent.GetDataValue())));
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether to convert burst data to float
        /// </summary>
        /// <param name="bitSize">Bit Size</param>
        /// <returns>true or false</returns>
        protected override bool ShouldConvertBurstDataToFloat(int bitSize)
        {
            // Only 32-bit burst values are treated as floats, and never for MBus or MX20-series
            // loggers.
            return bitSize == 32 && !(UtilityMethods.IsMBusLogger(hoboDevice) || UtilityMethods.IsMX20Series(hoboDevice.Properties.ModelNumber.Value));
        }

        /// <summary>
        /// Determines whether the derived channel should be skipped based on its dependencies.
        /// </summary>
        /// <param name="channel">The channel to check.</param>
        /// <returns>True if the channel should be skipped; otherwise, false.</returns>
        protected override bool ShouldSkipDerivedChannelBasedOnDependencies(IChannel channel)
        {
            // On soil moisture models, the field-capacity derived channel is skipped when its
            // logging is disabled.
            if (UtilityMethods.IsSoilMoisture(hoboDevice.Properties.ModelNumber.Value) && channel.ConfiguredSensorId == (uint)LoggingConstants.FieldCapacityDerivedSid && !channel.IsLoggingEnabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether to skip this channel during channel ordinal parse.
        /// </summary>
        /// <param name="channel">Logger Channel</param>
        /// <returns>true or false</returns>
        protected override bool ShouldSkipDerivedChannelDuringBuild(IChannel channel)
        {
            // Devices with dynamic channels drop channels that are not enabled while the parsed
            // channels are built.
            if (UtilityMethods.HasDynamicChannels(hoboDevice) && !channel.ChannelEnabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  Parses the HOBO formatted data that is input through the <paramref name="hoboData"/> byte[].
        ///  Includes the MeasureSystem parameter to specify if the parsing should output US measurements or
        ///  use SI as default.
        /// </summary>
        /// <param name="hoboData">Bytes to be parsed into HOBO events or data points.</param>
        /// <param name="mesurementSystem">MeasurementSystem output type (SI is default.)</param>
        /// <param name="tzConversionParams">Timezone conversion parameters</param>
        /// <param name="fileName">File Name</param>
        /// <returns>IHOBOParsedFile object</returns>
        public override async Task<IHOBOParsedFile> ParseData(byte[] hoboData, MeasurementSystem mesurementSystem = MeasurementSystem.SI, ITimezoneConversionParameters tzConversionParams = null, string fileName = "")
        {

            // The timer is created inside InitializeParsingLoopContext and disposed in finally,
            // including on an early return or an exception.
            Timer timer = null;
            try
            {
                // The context is set before the header parse, and the header parse must finish
                // before any hook that reads hoboDevice can run.
                InitializeParsingContext(hoboData, fileName, mesurementSystem);
                hoboDevice = await ParseHeaderAndPopulateDevice(hoboData);
                var alarmOrdinals = new List<int>();

                (List<IChannel> orderedChannelList, TimeZoneInfo targetTimeZone, string formattedFileName) = GetChannelsAndTimezone();

                //This Check is not required for MX2001 , as the channelData should be preserved for MX2001 .
                if (UtilityMethods.HasDynamicChannels(hoboDevice))
                {
                    //Setting the IsLoggingEnabled Property to false because this was forcing derived channels to get into
                    //fully evaluated state, forcefully .
                    //This property will control whether to Process Channel Data .If is true  data for channel is processed
                    foreach (IChannel channel in orderedChannelList.Where(x => x.IsDerived && x.ChannelEnabled))
                    {
                        ((Channel)channel).IsLoggingEnabled = false;
                    }
                }

                // Parsed channels are rebuilt for each call, with ordinals counted from 1, and the
                // derived mapping is built from them afterwards.
                ParsedChannels = new List<IParsedChannel>();
                int currentOrdinal = 1;
                BuildParsedChannels(orderedChannelList, ref currentOrdinal);
                GetDerivedChannelMapping(ParsedChannels);

                if (LoggerSetForWrap)
                {
                    // A wrap setup that fails ends parsing with a null result.
                    if (!InitializeWrapModeSettings(hoboData, targetTimeZone, UtilityMethods.IsUberLogger(LoggerPID)))
                    {
                        return null;
                    }
                }
                else
                {
                    InitializeNonWrapModeSettings(hoboData, targetTimeZone);
                    // Uber loggers always start logging at the configuration time.
                    LoggingStartTime = UtilityMethods.IsUberLogger(LoggerPID) ? ConfigurationTime : LoggingStartTime;
                }

                int counter = 0;
                InitializeParsingLoopContext(tzConversionParams, targetTimeZone, formattedFileName, ref timer,
                                            out TimeZoneInfo currentAdjustedTimezone, out bool isDaylightSaving,
                                            out bool isLoggerOff, out double loggerEventBits);

                bool assignStartTimeFast = true;
                bool isRunTimeEvaluationRequired = false;

                // Each pass handles one record, either an event or a data sample, until the cursor
                // reaches the last byte or a step asks to stop.
                while (CurrentByteOfArray < LastByteOfArray)
                {
                    if (IsEvent(hoboData, CurrentBitOfArray, loggerEventBits))
                    {
                        ProcessCommonEventInitialization(hoboData, currentAdjustedTimezone, fileName);
                        ProcessAlarmEvents(alarmOrdinals);

                        // A fresh HOBOEvent is passed to ProcessEvents by ref on every event
                        // record.
                        HOBOEvent lastEvent = new HOBOEvent();

                        // ProcessEvents returns true to end the loop early.
                        if (ProcessEvents(hoboData, currentAdjustedTimezone, targetTimeZone, ref isDaylightSaving,
                            tzConversionParams, alarmOrdinals, ref lastEvent))
                        {
                            break;
                        }
                    }
                    else
                    {
                        // The sample time is set up first; counter is then reset so it counts only
                        // the bits this sample consumes, and is handed by ref to ProcessDataSample
                        // on the next sample.
                        ProcessDataSample(ref assignStartTimeFast, ref counter, currentAdjustedTimezone, ref isDaylightSaving, ref isLoggerOff, fileName);
                        counter = 0;

                        // Bits are consumed in channel ordinal order. Event channels, derived
                        // channels, disabled battery channels and daily integral channels read no
                        // bits, so the sample layout must match exactly this selection.
                        foreach (ParsedChannel chanData in ParsedChannels
                                .Where(c => c.AssociatedChannel != null
                                            && c.SensorType != SensorType.Event
                                            && !c.IsDerived)
                                .OrderBy(x => x.AssociatedChannel.Ordinal))
                        {
                            // This if checks cover data from logger for some scenarios)
                            if (chanData.AssociatedChannel != null)
                            {
                                if (chanData.SensorType != SensorType.Battery || chanData.AssociatedChannel.IsLoggingEnabled)
                                {
                                    if (!(chanData.AssociatedChannel.SensorSpec.SensorType).IsEqualsToAny<SensorType>(SensorType.DailyLightIntegral,
                                                                                                SensorType.DailySolarIntegral,
                                                                                                SensorType.UnderwaterDLI))
                                    {
                                        double realReadingToAdd = 0.0;
                                        // Channels that feed derived channels are stored without
                                        // raising the data-point notification.
                                        bool addDataPoint = !derivedChannelMapping.ContainsKey(chanData.Ordinal);

                                        int bitSize = chanData.BitSize;
                                        // The raw value is taken at the current bit position; both
                                        // the cursor and counter then advance by the channel's bit
                                        // size.
                                        uint rawReading = GetXBits(bitSize, hoboData, CurrentBitOfArray);

                                        chanData.LastRawReading = (int)rawReading;
                                        CurrentBitOfArray += bitSize;
                                        counter += bitSize;

                                        // Total-flow channels, except on MBus or MX20-series
                                        // loggers, and MX2001 absolute pressure keep their raw
                                        // value through Hold instead of converting it. The MX2001
                                        // pass below relies on that raw value.
                                        if (((chanData.AssociatedChannel.SensorSpec.SID == LoggingConstants.TotalFlowSid) && !(UtilityMethods.IsMBusLogger(hoboDevice) || UtilityMethods.IsMX20Series(hoboDevice.Properties.ModelNumber.Value)))
                                            || (chanData.AssociatedChannel.SensorSpec.SID == LoggingConstants.AbsPressureLoggerSid && UtilityMethods.IsMX2001(hoboDevice.Properties.ModelNumber.Value)))
                                        {
                                            realReadingToAdd = chanData.AssociatedChannel.Xfer.Hold((int)rawReading);
                                        }
                                        else if (chanData.DataCatagory == ChannelDataCategory.StdDev)
                                        {
                                            // The ZENO error code in a standard deviation is
                                            // treated as zero.
                                            if (rawReading == LoggingConstants.ZENO_ENCODED_ERROR)
                                            {
                                                rawReading = 0;
                                                chanData.LastRawReading = (int)rawReading;
                                            }

                                            // The standard deviation is computed against the
                                            // latest reading of the Avg channel with the same
                                            // ordinal, so that Avg channel must already have a
                                            // reading for this sample. It is converted to US first
                                            // when the output is US.
                                            double avgValue = ParsedChannels.Where(c => c.DataCatagory == ChannelDataCategory.Avg && c.Ordinal == chanData.Ordinal).First().Readings.Last().Value;
                                            if (outputMeasurementSystem == MeasurementSystem.US)
                                            {
                                                avgValue = chanData.AssociatedChannel.Unit.ToUS(avgValue, true);
                                            }

                                            // These models compute the standard deviation from the
                                            // raw value alone, without the average.
                                            if ((hoboDevice.Properties.ModelNumber.Value == LoggingConstants.HOBOU10_003Model) ||
                                               (hoboDevice.Properties.ModelNumber.Value == LoggingConstants.HOBO_4_Ch_Logger) || UtilityMethods.IsSoilMoisture(hoboDevice.Properties.ModelNumber.Value))
                                            {
                                                realReadingToAdd = chanData.AssociatedChannel.Xfer.StatsRawToReal((int)rawReading);
                                            }
                                            else
                                            {
                                                realReadingToAdd = chanData.AssociatedChannel.Xfer.StatsRawToReal((int)rawReading, avgValue);
                                            }

                                            if (outputMeasurementSystem == MeasurementSystem.US &&
                                                (hoboDevice.Properties.ModelNumber.Value == LoggingConstants.HoboBareLoggerModelNumber && chanData.AssociatedChannel.SensorSpec.SensorName == "LightSensor30_Analog"))
                                            {
                                                realReadingToAdd = chanData.AssociatedChannel.Unit.ToUS(realReadingToAdd, true);
                                            }
                                        }
                                        else if (chanData.DataCatagory != ChannelDataCategory.Normal && chanData.AssociatedChannel.SensorSpec.SensorName == LoggingConstants.LightThirtyChannelName)
                                        {
                                            // For the non-normal categories of this light channel,
                                            // the 32 raw bits are reinterpreted as an IEEE float.
                                            // For example, 0x3F800000 gives 1.0.
                                            realReadingToAdd = BitConverter.ToSingle(BitConverter.GetBytes(rawReading), 0);
                                        }
                                        else if (chanData.IsProbeConnected)
                                        {
                                            // Pass ExtraInfo if Monitoring Calibration needs it.
                                            realReadingToAdd = chanData.AssociatedChannel.Xfer.DataRawToReal((int)rawReading, chanData.AssociatedChannel);
                                        }
                                        else
                                        {
                                            // A disconnected probe still consumes its bits but
                                            // records NaN.
                                            realReadingToAdd = double.NaN;
                                        }

                                        bool hasAlarmCondition = chanData.DataCatagory == ChannelDataCategory.Normal && alarmOrdinals != null
                                                                 && alarmOrdinals.Contains(chanData.Ordinal);

                                        // A new reading is added only when the channel has none,
                                        // the last one is from a different time, or the logger is
                                        // off. Otherwise a repeat timestamp is dropped.
                                        if (!chanData.Readings.Any() || (chanData.Readings.Last().Time != CurrentTime) || isLoggerOff)
                                        {
                                            DataReading currentReading = new DataReading(CurrentTime, realReadingToAdd, hasAlarmCondition);
                                            chanData.Readings.Add(currentReading);

                                            if (addDataPoint)
                                            {
                                                _dataPointAdded?.Invoke(chanData.DataOrdinal, currentReading);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // On MX2001 the SID 43 channels are recomputed from the raw values stored
                        // above, and their last reading is replaced in place.
                        if (UtilityMethods.IsMX2001(hoboDevice.Properties.ModelNumber.Value))
                        {
                            foreach (ParsedChannel chanData in ParsedChannels.Where(s => s.SensorType != SensorType.Event && s.SensorType != SensorType.Battery && s.SID == 43))
                            {
                                //This if checks cover data from logger for some scenarios)
                                if (chanData.AssociatedChannel != null)
                                {
                                    // The stored value of the last reading is treated as the raw
                                    // input for the recalculation.
                                    double rawReadingToAdd = chanData.Readings[chanData.Readings.Count - 1].Value;

                                    if (chanData.DataCatagory == ChannelDataCategory.Normal)
                                    {
                                        float[] tempCal = UtilityMethods.ToFloatArray(hoboDevice.Properties.ChannelCalibration.Value);
                                        // The normal category uses the latest reading of the first
                                        // channel mapped to this ordinal, together with the
                                        // channel calibration array.
                                        var extInfo = derivedChannelMapping[chanData.Ordinal].Select(c => c.Readings.Last().Value).First();

                                        //Calculating the value of Dissolvedpressure value using Raw values of DissolvedPressure and Temperature 
                                        rawReadingToAdd = chanData.AssociatedChannel.Xfer.DataRawToReal((int)chanData.Readings.Last().Value, extInfo, tempCal);

                                    }
                                    else if (chanData.DataCatagory == ChannelDataCategory.StdDev)
                                    {
                                        // Stddev needs correlation with the average calulated on the Temp and Dissolved Pressure 
                                        int rawAverage = (ParsedChannels.First(c => c.DataCatagory == ChannelDataCategory.Avg && c.Ordinal == chanData.Ordinal) as ParsedChannel).LastRawReading;
                                        // Standard deviation uses the Avg channel's last raw
                                        // reading, plus the latest Avg value at the LUX ordinal.
                                        float[] tempCal = UtilityMethods.ToFloatArray(hoboDevice.Properties.ChannelCalibration.Value);

                                        //Value calculation of standard deviation needs pressure , represented as 3rd  channel 
                                        var extInfo = ParsedChannels.First(c => c.DataCatagory == ChannelDataCategory.Avg && c.Ordinal == (int)ChannelOrder.LUX).Readings.Last().Value;
                                        rawReadingToAdd = chanData.AssociatedChannel.Xfer.StatsRawToReal((int)chanData.Readings.Last().Value, extInfo, tempCal, rawAverage);
                                    }
                                    else
                                    {
                                        float[] tempCal = UtilityMethods.ToFloatArray(hoboDevice.Properties.ChannelCalibration.Value);
                                        // Other categories need a channel of the same category at
                                        // the LUX ordinal. Without one, the channel keeps its raw
                                        // value.
                                        ParsedChannel rawTemp = (ParsedChannel)ParsedChannels.FirstOrDefault(c => c.DataCatagory == chanData.DataCatagory && c.Ordinal == (int)ChannelOrder.LUX);

                                        if (rawTemp == null)
                                        {
                                            continue;
                                        }

                                        var extInfo = rawTemp.Readings.Last().Value;
                                        rawReadingToAdd = chanData.AssociatedChannel.Xfer.DataRawToReal((int)chanData.Readings.Last().Value, extInfo, tempCal);
                                    }

                                    // Only normal-category readings can carry an alarm flag.
                                    bool hasAlarmCondition = chanData.DataCatagory == ChannelDataCategory.Normal ? alarmOrdinals.Contains(chanData.Ordinal) : false;

                                    DataReading currentReading = new DataReading(CurrentTime, rawReadingToAdd, hasAlarmCondition);
                                    // The reading is replaced rather than appended, so the count
                                    // stays aligned with the other channels, and the recalculated
                                    // value is announced.
                                    chanData.Readings[chanData.Readings.Count - 1] = currentReading;

                                    _dataPointAdded?.Invoke(chanData.DataOrdinal, currentReading);
                                }
                            }
                        }
                        //To follow the NULL Readings Convention .Readings NOT implemented by the logger have position and count placeholders in
                        //the channel readings .For the dynamic channels it can occur that the sensor type may not be implemented for the current 
                        //file.So we will add null readings to ensure that the data readings for this derived channel will not be empty pre-ordinal 

                        ProcessDerivedChannels(ref isLoggerOff);

                    }

                    // The cursor and progress are updated after each record; a true result stops
                    // the loop.
                    if (UpdateParsingPositionAndProgress(ref isRunTimeEvaluationRequired))
                    {
                        break;
                    }

                }

                // Final progress is published before the parsed file is built from the device and
                // its channels.
                HOBOParser.PublishReadFileStatusMessage(_readFilestatus, HOBOParser.CurrentPercentage);
                return new HOBOParsedFile(this.hoboDevice, ParsedChannels);
            }
            catch (Exception Ex)
            {
                // Any failure is only logged at debug level, and the caller receives null instead
                // of a partial file.
                _logger.Debug("HOBOBufferParser.Parse: Parsing failed with exception " + (Ex != null ? Ex.Message : "Unknown Exception") + " stacktrace : " + (Ex != null ? Ex.StackTrace : "Stacktrace not found."));
                return null;
            }
            finally
            {
                timer?.Dispose();
            }
        }

    }
}
