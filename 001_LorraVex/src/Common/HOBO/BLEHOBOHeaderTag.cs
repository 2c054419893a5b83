/*
 * Parses Bluetooth HOBO logger header tags into a device's properties by overriding steps of the
 * base header-tag parser. The header is a byte array of back-to-back tags; each walk builds a
 * HOBOHeaderTag at the current index, advances by the tag's full length, and stops after an
 * end-marker or invalid tag. Parsed values land on onsetDevice: multi-rate logging intervals,
 * channels built from sensor-mapping data, pH calibration records and a remote sensor id. Model
 * checks in UtilityMethods decide which branches run, for example MX2001 for multi-rate logging
 * and analog loggers for sensor selection.
 */
using LorraVex.Models;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LorraVex.Common.HOBO;

/// <summary>
/// Common implementation for BLE HOBO header tag processing.
/// </summary>
public class BLEHOBOHeaderTag : LorraVex.HOBO.HOBOHeaderTag
{
    /// <summary>
    /// Tag numbers matched against GetTagNumber(); the invalid and end-marker values terminate
    /// every tag walk in this class.
    /// </summary>
    private const uint TagInvalid = 65535;
    private const uint TagEndMarker = 34833;
    private const uint TagLowLogSensorPort = 34818;
    private const uint TagMultiRateLoggingPeriod = 34824;
    private const uint TagMultiRateLoggingPoints = 34857;
    private const uint TagMultiRateLoggingSamplePeriod = 34913;
    private const uint TagMultiRateLoggingType = 35046;
    private const uint TagChannelStatus = 34827;
    private const uint TagChannelSid = 34828;
    private const uint TagChannelOrdinal = 34905;
    private const uint TagChannelName = 34997;
    private const uint TagChannelSensorPortNumber = 35017;
    private const uint TagPhMeterSlope = 35033;
    private const uint TagPhMeterOffset = 35034;
    private const uint TagPhMeterLastCalibration = 35035;
    private const uint TagPhMeterBuffers = 35036;
    private const uint TagBleRemoteSensorId = 35074;

    //=====================================================================================================
    // OVERRIDE VIRTUAL METHODS
    //=====================================================================================================

    /// <summary>
    /// Call UtilityMethods.IsMX2001
    /// </summary>
    protected override bool ShouldConvertIntervalToMultiRate(Device onsetDevice)
    {
        // Same model test as SupportsMultiRateLogging, so conversion to multi-rate happens exactly
        // for the models that support it.
        return UtilityMethods.IsMX2001(onsetDevice.Properties.ModelNumber.Value);
    }

    /// <summary>
    /// Reads one multi-rate interval from the tags at bHeaderIndex and stores it on the device. The
    /// ref index is advanced past every tag read, including the terminating one, so the caller
    /// resumes after this block. Does nothing, and leaves the index unchanged, for devices without
    /// multiple logging intervals.
    /// </summary>
    protected override void ProcessMultipleLoggingIntervals(Device onsetDevice, byte[] byteArray, ref uint bHeaderIndex, ILogger _logger, ref int loggingInterval)
    {
        if (!UtilityMethods.HasMultipleLoggingIntervals(onsetDevice))
            return;

        // Build MBUS multi-rate logging interval object
        MBUSMultiRateLoggingInterval multiRateLogInt = new MBUSMultiRateLoggingInterval();

        // Captured before the loop so the later branch can tell whether the device already had an
        // interval list.
        var multiRateLoggingIntervals = onsetDevice.Properties.MultiRateLoggingIntervals;
        IMultiRateLoggingIntervalArray MBUSMultiRateLoggingIntervals;

        // Loop through HOBO tags until the end marker tag
        HOBOHeaderTag tag;
        // Tags other than the four handled below are skipped without effect, and any field whose
        // tag is absent keeps the new object's default.
        do
        {
            tag = new HOBOHeaderTag(byteArray, bHeaderIndex);
            bHeaderIndex += tag.GetFullLength();

            // End if last tag
            if (tag.GetTagNumber() == TagInvalid ||
                tag.GetTagNumber() == TagEndMarker)
                break;

            // Process tag data and update corresponding HOBO Header attribute
            switch (tag.GetTagNumber())
            {
                case TagMultiRateLoggingPeriod:
                    // Period tags carry whole seconds as a signed 32-bit value, e.g. 600 becomes a
                    // 10-minute TimeSpan.
                    multiRateLogInt.Interval = TimeSpan.FromSeconds(tag.GetBytesAsSignedInt32());
                    break;

                case TagMultiRateLoggingPoints:
                    multiRateLogInt.Points = tag.GetBytesAsSignedInt32();
                    break;

                case TagMultiRateLoggingSamplePeriod:
                    multiRateLogInt.SamplingInterval = TimeSpan.FromSeconds(tag.GetBytesAsSignedInt32());
                    break;

                case TagMultiRateLoggingType:
                    // The single byte is cast straight to the enum, so a value with no named
                    // member is kept as a bare number.
                    multiRateLogInt.IntervalType = (MBUSMultiRateLoggingType)tag.GetBytesAsUnsignedInt8();
                    break;
            }
        }
        while (true);

        // If a single 0 point entry is pre-populated, overwrite it, otherwise append it to collection
        if (multiRateLoggingIntervals != null)
        {
            // A list of one entry with 0 points is treated as a placeholder and replaced; e.g.
            // [{Points=0}] becomes [new], while [A with 100 points] becomes [A, new].
            MBUSMultiRateLoggingIntervals = multiRateLoggingIntervals.Value;

            // Single pre-populated entry with 0 points
            if (MBUSMultiRateLoggingIntervals.Count == 1 && MBUSMultiRateLoggingIntervals[0].Points == 0)
                MBUSMultiRateLoggingIntervals.Clear();

            MBUSMultiRateLoggingIntervals.Add(multiRateLogInt);
        }
        else
        {
            // Creates the list holding only the parsed interval when the device had none.
            MBUSMultiRateLoggingIntervals = new MBUSMultiRateLoggingIntervalArray() { multiRateLogInt };
            onsetDevice["LoggingIntervals"] = DevicePropertyBuilder.Build("LoggingIntervals", MBUSMultiRateLoggingIntervals);
        }

        // Cache 1st logging interval
        loggingInterval = (int)onsetDevice.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds;

        // Logs the interval just parsed, not the cached first one.
        _logger.Debug($"BLEHOBOHeaderTag.ProcessMultipleLoggingIntervals: Found MBUS Logging Interval: {multiRateLogInt.Interval.TotalSeconds}s | {multiRateLogInt.Points} points | Type: {multiRateLogInt.IntervalType}");
    }

    /// <summary>
    /// Stores a tag that the base parser does not recognise as a generic device property keyed by
    /// its property name.
    /// </summary>
    protected override void ProcessUnknownHeaderTag(HOBOHeaderTag tag, Device onsetDevice, IDeviceProperty deviceProperty, ILogger _logger, Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
    {
        // Low-log sensor port tags are ignored and never become properties.
        if (tag.GetTagNumber() == TagLowLogSensorPort)
            return;
        // Reuses the caller's property when given; otherwise builds one with an empty string value
        // and the tag's type, which UpdatePropertyValue then fills.
        var property = deviceProperty ?? DevicePropertyBuilder.Build(tag.GetPropertyName(loggerSpecificTagList), string.Empty, tag.GetTagType());

        // Failures while converting or adding are logged and swallowed, so one bad tag does not
        // stop the header parse.
        try
        {
            _logger.Verbose($"ProcessUnknownHeaderTag: Adding property for unknown tag {tag.GetTagNumberString()}|{tag.GetPropertyName(loggerSpecificTagList)}, type {tag.GetTagType()}");
            tag.UpdatePropertyValue(property);
            onsetDevice.Properties.Add(tag.GetPropertyName(loggerSpecificTagList), property);
            _logger.Verbose($"ProcessUnknownHeaderTag: Stored property for tag {tag.GetPropertyName(loggerSpecificTagList)}, value {property}");
        }
        catch (Exception e)
        {
            _logger.Error("ProcessUnknownHeaderTag: Exception adding property " + property.PropertyName + ", exception: " + e.Message);
        }
    }

    protected override bool SupportsMultiRateLogging(Device onsetDevice)
    {
        return UtilityMethods.IsMX2001(onsetDevice.Properties.ModelNumber.Value);
    }

    protected override void ProcessSelectedSensor(Device onsetDevice, SensorPort sensorPortInfo, short sid)
    {
        // Only analog loggers get a sensor selection; both configured and connected sensors
        // receive separate Sensor objects with the same SID.
        if (UtilityMethods.IsAnalogLogger(onsetDevice.Properties.ModelNumber.Value))
        {
            sensorPortInfo.ConfiguredSensor = new Sensor() { SensorID = sid };
            sensorPortInfo.ConnectedSensor = new Sensor() { SensorID = sid };
        }
    }

    /// <summary>
    /// Lockout type 1 counts in 15-second steps starting from 1, e.g. a tag value of 5 gives (5 -
    /// 1) * 15 = 60 seconds; other types use the base calculation.
    /// </summary>
    protected override TimeSpan CalculateLockoutTime(ushort tagValue, byte lockoutType, int loggingInterval)
    {
        // For lockout type with value 1, lockout = (value - 1) * 15sec
        if (lockoutType == 1)
        {
            return TimeSpan.FromSeconds((tagValue - 1) * 15);
        }
        else
            return base.CalculateLockoutTime(tagValue, lockoutType, loggingInterval);
    }

    /// <summary>
    /// Walks the channel tags from headerIndex, creating new channels or updating existing ones
    /// found by ordinal. The index is a local copy, so the caller's position does not move. Tag
    /// order matters: status and ordinal must come before the SID, port and name tags that use
    /// them, and the port defaults to SensorPort1 until a port tag is seen.
    /// </summary>
    private static void GetChannelTags(Device onsetDevice, byte[] byteArray, uint headerIndex, ILogger _logger, out byte chanOrdinal)
    {
        uint bHeaderIndex = headerIndex;
        HOBOHeaderTag tag = null;
        short channelSID = 0;
        chanOrdinal = 0;
        byte ordinal;
        string sensorPort = "SensorPort1";
        bool isChannelEnabled = false;
        _logger.Debug($"Creating Channel from HOBO Header => Total Channel Count {onsetDevice.Properties.Channels.Count}");

        do
        {
            tag = new HOBOHeaderTag(byteArray, bHeaderIndex);
            bHeaderIndex += tag.GetFullLength();
            // Each tag is handled in its own try, so an exception drops only that tag's effect and
            // the walk goes on.
            try
            {
                Channel chan = null;
                switch (tag.GetTagNumber())
                {
                    case TagChannelStatus:
                        isChannelEnabled = tag.GetBytesAsBoolean();
                        _logger.Debug($"Is new channel Enabled ? => {isChannelEnabled}");
                        break;
                    case TagChannelOrdinal:
                        chanOrdinal = tag.GetBytesAsUnsignedInt8();
                        _logger.Debug($"Ordinal of new channel => {chanOrdinal}");
                        break;
                    case TagChannelSensorPortNumber:
                        sensorPort = $"SensorPort{tag.GetBytesAsUnsignedInt32()}";

                        ordinal = chanOrdinal;
                        // The matching channel is cloned, edited and written back through
                        // AddToProperties under its Channel{id} key; if no channel has this
                        // ordinal yet, the port tag only updates the local port name.
                        chan = onsetDevice.Properties.Channels.FirstOrDefault(x => x.Value.Ordinal == ordinal)?.Value.Clone() as Channel;
                        if (chan != null)
                        {
                            chan.SensorPort = sensorPort;
                            UtilityMethods.AddToProperties(onsetDevice, DevicePropertyBuilder.Build($"Channel{chan.ChannelId}", (IChannel)chan));
                            _logger.Debug("SensorSerial No of new channel => " + sensorPort);
                        }
                        break;
                    case TagChannelSid:
                        // The SID is one byte when the tag length is 1, otherwise an unsigned
                        // 16-bit value cast to short.
                        channelSID = tag.GetTagLength() == 1 ? tag.GetBytesAsUnsignedInt8() : (short)tag.GetBytesAsUnsignedInt16();
                        _logger.Debug($"SID of new channel => {channelSID}");
                        // A channel is created only when no existing channel has both this SID and
                        // the current sensor port, so a repeated pair is ignored.
                        if (!onsetDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SID.Equals(channelSID) && x.Value.SensorPort == sensorPort))
                        {
                            // The sensor-mapping entry for the device model supplies the sensor
                            // name, order, derived flag, configurability and dependencies; the
                            // name then keys the SensorTable lookup for specs and transfer
                            // function.
                            var sensor = new JsonPropertyParser(_logger).ParseDynamicSensorMappingJsonFile(onsetDevice.Properties.ModelNumber.Value.ToString()).FirstOrDefault(x => x.SID == channelSID);
                            var sensorType = sensor?.SensorName ?? string.Empty;

                            (ISensorSpec sensorSpec, IChannelSpec channelSpec, IXfer xfer) = SensorTable.Instance[(onsetDevice.Properties.ModelNumber.Value, sensorType)];
                            var newChannel = UtilityMethods.CreateChannel(sensorType, onsetDevice.Properties.ModelNumber.Value) as Channel;
                            newChannel!.ConfiguredSensorId = sensorSpec.SID;
                            newChannel.Ordinal = chanOrdinal;
                            newChannel.ChannelId = chanOrdinal;
                            // An order of -1 in the mapping means the channel's ordinal is used as
                            // its order.
                            newChannel.Order = sensor.Order == -1 ? chanOrdinal : sensor.Order;
                            newChannel.IsLoggingEnabled = isChannelEnabled;
                            newChannel.ChannelEnabled = isChannelEnabled;
                            newChannel.DefaultVisible = true;
                            newChannel.IsAdvertised = true;
                            newChannel.Type = string.Empty;
                            newChannel.IsDerived = sensor.IsDerived;
                            // Dependencies are resolved by matching each DependsOn string to an
                            // existing channel's sensor type name and collecting that channel's
                            // id.
                            if (sensor.DependsOn == null || sensor.DependsOn.Count == 0)
                                newChannel.DependentOn = Array.Empty<int>();
                            else
                            {
                                var dependentList = new List<int>();
                                try
                                {
                                    foreach (var depend in sensor.DependsOn)
                                    {
                                        var dependentChannel = onsetDevice.Properties.Channels.FirstOrDefault(x =>
                                                                    x.Value.SensorSpec.SensorType.ToString().Equals(depend));
                                        if (dependentChannel == null)
                                            throw new InvalidDataException("Invalid DependsOn Data passed in SensorMapping. => " + depend);
                                        dependentList.Add(dependentChannel.Value.ChannelId);
                                    }
                                }
                                catch (InvalidDataException ex)
                                {
                                    _logger.Error("HOBOHeaderTag.GetChannelTags: " + ex.Message);
                                    // Skips the rest of this tag so the new channel is not added;
                                    // in a do-while, continue still evaluates the end-marker
                                    // condition.
                                    continue;
                                }
                                newChannel.DependentOn = dependentList.ToArray();
                            }

                            // Percent field capacity depends on a single moisture channel chosen
                            // by soil type: Mineral selects the mineral volumetric water content
                            // channel, any other type except MineralAndPeat selects the soilless
                            // one. First() throws when no such channel exists, and the outer catch
                            // then logs it and the channel is not added.
                            if ((sensorSpec.SensorType == SensorType.PercentFieldCapacity) &&
                                Convert.ToByte(onsetDevice.Properties["SoilType"].ToString()) != (byte)SoilType.MineralAndPeat)
                            {
                                var mediaType = Convert.ToByte(onsetDevice.Properties["SoilType"].ToString());
                                var moistureType = ((SoilType)mediaType) == SoilType.Mineral ? SensorType.VolumetricWaterContentMineral : SensorType.VolumetricWaterContentSoilless;
                                var dependentOn = onsetDevice.Properties.Channels.Where(x =>
                                                        x.Value.SensorSpec.SensorType == moistureType).First();
                                newChannel.DependentOn = [dependentOn.Value.ChannelId];
                            }

                            newChannel.SensorPort = sensorPort;
                            newChannel.Xfer = xfer;
                            newChannel.SensorSpec = sensorSpec;
                            newChannel.ChannelSpec = channelSpec;
                            // Battery channels are never configurable, whatever the sensor mapping
                            // says.
                            newChannel.IsConfigurable = sensor.IsConfigurable && sensorSpec.SensorType != SensorType.Battery;

                            var channelProperty = DevicePropertyBuilder.Build($"Channel{newChannel.ChannelId}", (IChannel)newChannel);
                            UtilityMethods.AddToProperties(onsetDevice, channelProperty);

                            _logger.Debug($"Added new channel => SID => {newChannel.SensorSpec.SID}, ChannelSpec => {newChannel.ChannelSpec.Id}, xfer => {newChannel.Xfer}");
                        }
                        break;
                    case TagChannelName:
                        ordinal = chanOrdinal;
                        // Same clone-and-replace step as for the sensor port, here setting the
                        // channel name from the tag's string bytes.
                        chan = onsetDevice.Properties.Channels.FirstOrDefault(x => x.Value.Ordinal == ordinal)?.Value.Clone() as Channel;
                        if (chan != null)
                        {
                            chan.ChannelName = tag.GetBytesAsString();
                            UtilityMethods.AddToProperties(onsetDevice, DevicePropertyBuilder.Build($"Channel{chan.ChannelId}", (IChannel)chan));
                            _logger.Debug("Name of new channel => " + chan.ChannelName);
                        }
                        break;
                    case TagEndMarker:
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error while constructing channels from HOBO Header. " + ex.Message + " \n " + ex.StackTrace);
            }
        }
        while (tag.GetTagNumber() != TagEndMarker && tag.GetTagNumber() != TagInvalid);
    }

    /// <summary>
    /// Only devices with dynamic channels parse channel tags; for others channelOrdinal is left as
    /// the caller passed it.
    /// </summary>
    protected override void ProcessDynamicChannels(Device onsetDevice, byte[] byteArray, uint headerIndex, ILogger _logger, ref byte channelOrdinal)
    {
        if (UtilityMethods.HasDynamicChannels(onsetDevice))
        {
            GetChannelTags(onsetDevice, byteArray, headerIndex, _logger, out channelOrdinal);
        }
    }

    protected override bool HasDynamicChannels(Device onsetDevice)
    {
        return UtilityMethods.HasDynamicChannels(onsetDevice);
    }

    protected override bool CacheLoggingIntervalFromProperty(Device onsetDevice)
    {
        // Use the LoggingInterval property, except for MX2001 which uses MultiRateLoggingIntervals instead
        return !UtilityMethods.IsMX2001(onsetDevice.Properties.ModelNumber.Value) && onsetDevice.Properties.LoggingInterval != null;
    }

    /// <summary>
    /// Handles tags that only some BLE models use and returns true for the five tag numbers
    /// recognised here, false for every other tag.
    /// </summary>
    protected override bool ProcessLoggerSpecificTag(HOBOHeaderTag tag, Device onsetDevice, byte[] byteArray, ref uint bHeaderIndex, ref byte channelOrdinal, ref byte lockoutType, ref int loggingInterval, ILogger _logger, Dictionary<int, HOBOHeaderTag> specificTagList)
    {
        switch (tag.GetTagNumber())
        {
            // pH Calibration Date/Offset/Slope/Buffers
            case TagPhMeterSlope:
            // Any pH tag edits the last calibration in the device's list, or a new single-entry
            // list created on first use.
            case TagPhMeterOffset:
            case TagPhMeterLastCalibration:
            case TagPhMeterBuffers:
                var pHCalis = onsetDevice.Properties.PHCalibrations;
                IpHCalibrationArray pHCalibrationList;
                PHCalibration pHCali;
                if (pHCalis != null)
                {
                    pHCalibrationList = pHCalis.Value;
                    pHCali = (PHCalibration)pHCalibrationList.Last();
                }
                else
                {
                    pHCali = new PHCalibration();
                    pHCalibrationList = new PHCalibrationArray() { pHCali };
                    onsetDevice["PHCalibrations"] = DevicePropertyBuilder.Build("PHCalibrations", pHCalibrationList);
                }

                switch (tag.GetTagNumber())
                {
                    case TagPhMeterSlope:
                        // Slope is stored in ten-thousandths, e.g. 5916 becomes 0.5916.
                        pHCali.Slope = tag.GetBytesAsUnsignedInt16() / 10000.0;
                        break;
                    case TagPhMeterOffset:
                        // Offset is stored in thousandths with the sign flipped, e.g. 250 becomes
                        // -0.25.
                        pHCali.Offset = tag.GetBytesAsSignedInt16() / -1000.0;
                        break;
                    case TagPhMeterLastCalibration:
                        // The unsigned 32-bit date is cast to int, so values above int.MaxValue
                        // wrap negative.
                        pHCali.Date = (int)tag.GetBytesAsUnsignedInt32();
                        break;
                    case TagPhMeterBuffers:
                        List<IBuffer> bufferList = new List<IBuffer>();
                        // Each buffer takes 12 data bytes: three floats for mV, temperature and
                        // pH, in that order. A 36-byte tag gives three buffers, and the list
                        // replaces any buffers parsed earlier.
                        for (var i = 0; i < tag.GetTagLength(); )
                        {
                            LorraVex.Devices.Properties.Buffer buffer = new LorraVex.Devices.Properties.Buffer();
                            var mV = UtilityMethods.ConvertToFloat(tag.GetAllDataBytes(), i);
                            i += 4;
                            var temperature = UtilityMethods.ConvertToFloat(tag.GetAllDataBytes(), i);
                            i += 4;
                            var pH = UtilityMethods.ConvertToFloat(tag.GetAllDataBytes(), i);
                            i += 4;
                            buffer.SolutionBuffer = LoggerUtilities.BufferTypeForPH(pH);
                            buffer.Temp = temperature;
                            buffer.MV = mV;
                            buffer.pH = pH;
                            // A buffer with a pH of 0 is marked disabled.
                            buffer.IsEnabled = pH != 0 ? true : false;
                            bufferList.Add(buffer);
                        }
                        pHCali.Buffers = bufferList;
                        break;
                }

                (onsetDevice.Properties.IsCalibrated as DeviceProperty).UpdateValueInternally(
                    pHCalibrationList.Any() && pHCalibrationList[0].Date != 0);
                (onsetDevice.Properties.PHCalibrations as DeviceProperty).UpdateValueInternally(pHCalibrationList);
                // Before returning, IsCalibrated is set true only when the list is non-empty and
                // its first entry has a non-zero date; the calibration list property is refreshed
                // after every pH tag.
                return true;
            // BLE
            // Remote sensor id
            case TagBleRemoteSensorId:
                // Stored only for MX20-series models; for other models the tag is still reported
                // as handled, and its value is dropped.
                if (UtilityMethods.IsMX20Series(onsetDevice.Properties.ModelNumber.Value))
                    onsetDevice.Properties.SetValue<short>("RemoteSensorPID", tag.GetBytesAsSignedInt16());
                return true;
        }
        return false;
    }
}
