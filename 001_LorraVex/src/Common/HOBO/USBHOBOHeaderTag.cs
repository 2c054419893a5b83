/*
 * Specializes HOBO header tag parsing for USB loggers and shuttles by overriding hooks of
 * HOBOHeaderTag and adding static parsers for nested tag blocks. Each parser builds a
 * HOBOHeaderTag at the current byte index, advances the index by the tag's full length, and only
 * then dispatches on the tag number, so the index moves forward even when handling a tag throws.
 * The EEPROM, EEPROM channel and DataAssistant parsers read until a TAG_CHANNEL_INFO tag, and
 * GetEEPROMTags hands its end index back for the caller to resume from. DataAssistant parsing
 * fills kWh or pulse scaling models stored as device properties, and
 * AddDataAssistantDerivedChannels reads those stored models to add extra channels, so it only sees
 * what parsing has already stored.
 */
using LightInject;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Abstractions.Sensors;
using LorraVex.Common.Devices;
using LorraVex.Common.Devices.Properties;
using LorraVex.Common.Sensors;
using LorraVex.Common.Sensors.Xfer.USBXfer;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using static LorraVex.Utilities.Units;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static LorraVex.Devices.Properties.PropertyComponents;

namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// USB-specific HOBO header tag processing.
    /// Contains all logic for processing tags from USB data loggers and shuttles,
    /// connecting to UX90Channel, KwhScalingAssistantModel, and PulseScalingAssistantModel.
    /// </summary>
    public class USBHOBOHeaderTag : HOBOHeaderTag
    {
        /// <summary>
        /// USB devices use multi-rate logging for U-series loggers (except specific models).
        /// </summary>
        protected override bool ShouldConvertIntervalToMultiRate(Device onsetDevice)
        {
            // True only for U-series model numbers outside the three listed; any listed model
            // returns false even when IsUSeriesLogger would accept it.
            return !UtilityMethods.IsEqualsToAny(onsetDevice.Properties.ModelNumber.Value, new short[] { 2345, 297, 336 }) &&
                   UtilityMethods.IsUSeriesLogger(onsetDevice.Properties.ModelNumber.Value);
        }

        /// <summary>
        /// Skip TAG_HOBO_CONFIG (0x8802) for USB and shuttle devices - it should not be populated.
        /// </summary>
        protected override bool ShouldSkipPIDTag(HOBOHeaderTag tag, Device onsetDevice)
        {
            // Both conditions must hold: the tag must be TAG_HOBO_CONFIG and the device type USB
            // or Shuttle, so the same tag on any other device type is not skipped here.
            return tag.GetTagNumber() == TAG_HOBO_CONFIG &&
                   (onsetDevice.Properties.DeviceType.Value == DeviceType.USB ||
                    onsetDevice.Properties.DeviceType.Value == DeviceType.Shuttle);
        }

        /// <summary>
        /// USB loggers store logging interval in model-specific Last()-item instead of in LoggingInterval property.
        /// This method determines if interval should be cached from LoggingInterval property.
        /// </summary>
        protected override bool CacheLoggingIntervalFromProperty(Device onsetDevice)
        {
            // U-series loggers always return false here; other models return true only when the
            // LoggingInterval property object is non-null, and its value is not checked.
            return !UtilityMethods.IsUSeriesLogger(onsetDevice.Properties.ModelNumber.Value)
                && onsetDevice.Properties.LoggingInterval != null;
        }

        /// <summary>
        /// For USB U-series loggers launched from shuttle, adjust logging interval by always using the last
        /// entry in device's interval array.
        /// </summary>
        protected override void AdjustLoggingIntervalForChannel(Device onsetDevice, ref int loggingInterval)
        {
            // Both checks are needed: a U-series logger not launched from a shuttle, or a shuttle
            // launch of another model, leaves loggingInterval as the caller passed it.
            if (UtilityMethods.IsLaunchedFromShuttle(onsetDevice) &&
                UtilityMethods.IsUSeriesLogger(onsetDevice.Properties.ModelNumber.Value))
            {
                // TotalSeconds is truncated by the int cast, e.g. a last entry of 90 seconds gives
                // 90 and one of 1.5 seconds gives 1; Last() throws if the interval list is empty.
                loggingInterval = (int)onsetDevice.Properties.MultiRateLoggingIntervals.Value.Last().Interval.TotalSeconds;
            }
        }

        /// <summary>
        /// UX90 channels look up sensor spec and XFER using the channel's scaling selector.
        /// </summary>
        protected override void ApplySensorSpecAndXfer(Device onsetDevice, IChannel ent,
                                                        ISensorPort sensorPortInfo, IChannel channelInfo)
        {
            // Only UX90 channels take the table lookup below; every other channel type falls
            // through to the base implementation.
            if (ent is UX90Channel ux90Channel)
            {
                // The channel's ScalingSelector fills the mode slot of the five-part SensorTable
                // key, so two UX90 channels with the same sensor but different selectors can
                // resolve to different specs and transfer functions.
                var lcdTouMode = ux90Channel.ScalingSelector;
                // At this stage ent.ChannelOrdinal is different from ChannelOffset
                // so need to lookup the entry using channelId instead.
                (ISensorSpec spec, IChannelSpec _, IXfer xfer) = SensorTable.Instance[(
                    onsetDevice.Properties.ModelNumber.Value,
                    channelInfo.ChannelId,
                    channelInfo.ConfiguredSensorId,
                    lcdTouMode,
                    channelInfo.Param
                )];

                ((Channel)channelInfo).SensorSpec = spec;
                ((Channel)channelInfo).Xfer = xfer;

                // For Logout_XY config user can configure their own unit.
                // Holds the unit specified by the user.
                if (((Channel)channelInfo).ConfiguredSensorId == Sensor.LOGOUT_XY_CONFIG)
                {
                    ((Channel)channelInfo).CustomUnit = ux90Channel.ChannelUnit;
                }
            }
            else
            {
                // Non-UX90 channels keep whatever spec and transfer lookup the base class
                // performs.
                base.ApplySensorSpecAndXfer(onsetDevice, ent, sensorPortInfo, channelInfo);
            }
        }

        /// <summary>
        /// USB-specific channel tag processing for labels, names, and UX90-specific properties.
        /// </summary>
        protected override bool ProcessUSBSpecificChannelTag(HOBOHeaderTag channelTag, Device onsetDevice,
                                                              IChannel channel, ILogger _logger)
        {
            // The cast is unchecked, so the channel passed in has to derive from Channel or this
            // throws; it gives access to ChannelName and Xfer for non-UX90 channels.
            Channel ent = (Channel)channel;

            // Returning true reports the tag as consumed by this override; the default branch
            // returns false so the tag is reported as not handled.
            switch (channelTag.GetTagNumber())
            {
                case TAG_CHANNEL_LABEL:
                    
                    // The same label tag feeds two properties: ChannelLabel on UX90 channels and
                    // ChannelName on every other channel.
                    if (channel is UX90Channel)
                    {
                        (channel as UX90Channel).ChannelLabel = channelTag.GetBytesAsString();
                        _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_LABEL Value : {channelTag.GetBytesAsString()}");
                    }
                    else
                    {
                        ent.ChannelName = channelTag.GetBytesAsString();
                        _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_NAME Value : {channelTag.GetBytesAsString()}");
                    }
                    return true;

                // From here the UX90 fields are written through an as-cast without a type test,
                // unlike the label, bit size and scaling selector cases, which test the channel
                // type first.
                case TAG_CHANNEL_EVENT_NAME:
                    (channel as UX90Channel).ChannelEventName = channelTag.GetBytesAsString();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_EVENT_NAME Value : {channelTag.GetBytesAsString()}");
                    return true;

                case TAG_CHANNEL_EVENT_VALUE:
                    (channel as UX90Channel).EventValue = channelTag.GetBytesAsFloat();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)}: Extracted CHANNEL_EVENT_VALUE Value : {channelTag.GetBytesAsFloat()}");
                    return true;
                case TAG_CHANNEL_LCD_SCALE:
                    (channel as UX90Channel).LCDScale = channelTag.GetBytesAsFloat();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_EVENT_VALUE Value : {channelTag.GetBytesAsDouble()}");
                    return true;

                // Open and closed names are stored as plain strings taken from the tag bytes.
                case TAG_CHANNEL_OPEN_NAME:
                    (channel as UX90Channel).ChannelOpenName = channelTag.GetBytesAsString();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_OPEN_NAME Value : {channelTag.GetBytesAsString()}");
                    return true;

                case TAG_CHANNEL_CLOSED_NAME:
                    (channel as UX90Channel).ChannelClosedName = channelTag.GetBytesAsString();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_CLOSED_NAME Value : {channelTag.GetBytesAsString()}");
                    return true;

                // The signed 32-bit payload is cast straight to the UX90ChannelType enum, so a
                // number with no matching member is stored as is rather than rejected.
                case TAG_CHANNEL_DEVICE_TYPE:
                    (channel as UX90Channel).UX90ChannelType = (UX90ChannelType)channelTag.GetBytesAsSignedInt32();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_DEVICE_TYPE Value : {channelTag.GetBytesAsSignedInt32()}");
                    return true;

                // Lockout time is read as a signed 16-bit value.
                case TAG_PULSE_LOCKOUT_TIME:
                    (channel as UX90Channel).LockOutTime = channelTag.GetBytesAsSignedInt16();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted PULSE_LOCKOUT_TIME Value : {channelTag.GetBytesAsSignedInt16()}");
                    return true;

                case TAG_MAX_PULSE_FREQUENCY:
                    (channel as UX90Channel).MaxPulseFrequency = channelTag.GetBytesAsFloat();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted MAX_PULSE_FREQUENCY Value : {channelTag.GetBytesAsFloat()}");
                    return true;

                // For non-UX90 channels the tag is still reported as handled, but its value is
                // dropped.
                case TAG_CHANNEL_BITSIZE:
                    if (channel is UX90Channel)
                    {
                        (channel as UX90Channel).ChannelBitSize = channelTag.GetBytesAsUnsignedInt8();
                        _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_BITSIZE Value : {channelTag.GetBytesAsUnsignedInt8()}");
                    }
                    return true;

                // LCDTouMode is stored separately from ScalingSelector; the SensorTable lookup in
                // ApplySensorSpecAndXfer uses ScalingSelector, not this value.
                case TAG_CHANNEL_LCD_TOU_MODE:
                    (channel as UX90Channel).LCDTouMode = channelTag.GetBytesAsSignedInt32();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_LCD_TOU_MODE Value : {channelTag.GetBytesAsSignedInt32()}");
                    return true;

                case TAG_CHANNEL_LCD_UNIT:
                    (channel as UX90Channel).LCDUnit = channelTag.GetBytesAsString();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_LCD_UNIT Value : {channelTag.GetBytesAsString()}");
                    return true;

                // The calibration-unit tag fills ChannelUnit, which ApplySensorSpecAndXfer copies
                // into CustomUnit for LOGOUT_XY_CONFIG channels.
                case TAG_CHANNEL_CALIBRATION_UNIT:
                    (channel as UX90Channel).ChannelUnit = channelTag.GetBytesAsString();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_LCD_UNIT Value : {channelTag.GetBytesAsString()}");
                    return true;

                // The calibration option is kept as a signed 32-bit number with no range check.
                case TAG_CHANNEL_CALIBRATION_OPTION:
                    (channel as UX90Channel).CalibrationOption = channelTag.GetBytesAsSignedInt32();
                    _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted CHANNEL_CALIBRATION_OPTION Value : {channelTag.GetBytesAsSignedInt32()}");
                    return true;

                case TAG_CHANNEL_SCALING_SELECTOR:
                    // ScalingSelector set here becomes part of the SensorTable key in
                    // ApplySensorSpecAndXfer, so this tag has to be processed before that lookup
                    // for the selector to take effect.
                    if (channel is UX90Channel)
                    {
                        (channel as UX90Channel).ScalingSelector = channelTag.GetBytesAsUnsignedInt8();
                        _logger.Debug($"{nameof(USBHOBOHeaderTag)}.{nameof(ProcessUSBSpecificChannelTag)} : Extracted {nameof(TAG_CHANNEL_SCALING_SELECTOR)} Value : {channelTag.GetBytesAsSignedInt8()}");
                    }
                    return true;

                case TAG_CHANNEL_CALIBRATION_MULTIPLIER:
                    // Only UX120 channels take the multiplier; it is stored on the channel and,
                    // when the channel's Xfer is already one of the four RMS or power transfer
                    // types, copied into that transfer as well.
                    if (channel is UX120Channel ux120Channel)
                    {
                        ux120Channel.CalibMultiplier = channelTag.GetBytesAsFloat();
                        if (ent.Xfer is RMSVoltageXfer xferRMSVoltage)
                        {
                            // A null multiplier falls back to 1.0 here; any other Xfer type, or a
                            // null Xfer, leaves only the channel value set.
                            xferRMSVoltage.CalibrationMultiplier = ux120Channel.CalibMultiplier.GetValueOrDefault(1.0f);
                        }
                        else if (ent.Xfer is RMSCurrentXfer xferRMSCurrent)
                        {
                            xferRMSCurrent.CalibrationMultiplier = ux120Channel.CalibMultiplier.GetValueOrDefault(1.0f);
                        }
                        else if (ent.Xfer is ActivePowerXfer activePowerXfer)
                        {
                            activePowerXfer.CalibrationMultiplier = ux120Channel.CalibMultiplier.GetValueOrDefault(1.0f);
                        }
                        else if (ent.Xfer is ApparentPowerXfer apparentPowerXfer)
                        {
                            apparentPowerXfer.CalibrationMultiplier = ux120Channel.CalibMultiplier.GetValueOrDefault(1.0f);
                        }
                    }
                    return true;

                case TAG_CHANNEL_STATISTICS:
                    // Statistics are kept only on UX120 channels as a signed 16-bit value; other
                    // channels drop the tag, but it still counts as handled.
                    if (channel is UX120Channel ux120Channel1)
                    {
                        ux120Channel1.Statistics = channelTag.GetBytesAsSignedInt16();
                    }
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Add USB device's last element of MultiRateLoggingIntervalArray as single value to device's
        /// LoggingInterval array for shuttle launches.
        /// </summary>
        protected override void ApplyShuttleLaunchInterval(Device onsetDevice)
        {
            // Runs only for shuttle-launched U-series loggers; the multi-rate list then needs at
            // least one entry, since Last() throws on an empty list.
            if (UtilityMethods.IsLaunchedFromShuttle(onsetDevice) &&
                UtilityMethods.IsUSeriesLogger(onsetDevice.Properties.ModelNumber.Value))
            {
                // Builds a one-element array from the last multi-rate entry; e.g. entries of 10 s
                // then 60 s leave LoggingIntervals holding only the 60 s entry.
                MultiRateLoggingIntervalArray lastInterval = new MultiRateLoggingIntervalArray
                {
                    onsetDevice.Properties.MultiRateLoggingIntervals.Value.Last(),
                };
                // The existing LoggingIntervals property is replaced through the device indexer
                // rather than edited, and is marked Configurable.
                onsetDevice["LoggingIntervals"] = DevicePropertyBuilder.Build(
                        "LoggingIntervals",
                        (IMultiRateLoggingIntervalArray)lastInterval,
                        PropertyType.Configurable
                    );
            }
        }

        /// <summary>
        /// USB-specific tag processing for DataAssistant, shuttle info, EEPROM, and lockout.
        /// </summary>
        protected override bool ProcessLoggerSpecificTag(HOBOHeaderTag tag, Device onsetDevice, byte[] byteArray,
                                                          ref uint bHeaderIndex, ref byte channelOrdinal, ref byte lockoutType,
                                                          ref int loggingInterval, ILogger _logger,
                                                          Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // Tags not listed here return false, so they are reported as unhandled.
            switch (tag.GetTagNumber())
            {
                case TAG_DATAASSISTANT:
                    _logger.Debug("Parsing DataAssistant Information");
                    // GetDataAssistantTags takes the index by value and returns nothing, so
                    // bHeaderIndex is not moved by this case, unlike the EEPROM case below.
                    GetDataAssistantTags(onsetDevice, byteArray, bHeaderIndex, _logger);
                    return true;

                case TAG_LOGGER_LOCKOUT_TIME:
                    // Lockout time and lockout map are both stored by name as signed 16-bit
                    // values.
                    onsetDevice.Properties.SetValue("LockoutTime", tag.GetBytesAsSignedInt16());
                    return true;

                case TAG_LOGGER_LOCKOUT_MAP:
                    onsetDevice.Properties.SetValue("LockoutMap", tag.GetBytesAsSignedInt16());
                    return true;

                case TAG_EEPROM:
                    _logger.Debug("Parsing EEPROM Information");
                    // The returned index points past the EEPROM block, or back at an unexpected
                    // tag, so the caller resumes reading from there.
                    bHeaderIndex = GetEEPROMTags(onsetDevice, byteArray, bHeaderIndex, _logger);
                    return true;

                case TAG_SHUTTLE_INFO:
                    // ShuttleInfo keeps the tag's raw data bytes without parsing them.
                    onsetDevice["ShuttleInfo"] = DevicePropertyBuilder.Build("ShuttleInfo", tag.GetAllDataBytes(), PropertyType.Configurable);
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds a property for an unknown tag; TAG_HOBO_CONFIG (0x8802) is skipped for USB and shuttle devices.
        /// </summary>
        protected override void ProcessUnknownHeaderTag(HOBOHeaderTag tag, Device onsetDevice, IDeviceProperty deviceProperty, ILogger _logger, Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // The negated condition skips only TAG_HOBO_CONFIG on USB and shuttle devices,
            // matching ShouldSkipPIDTag; every other unknown tag is stored.
            if (!((onsetDevice.Properties.DeviceType.Value == DeviceType.USB ||
                   onsetDevice.Properties.DeviceType.Value == DeviceType.Shuttle) &&
                  tag.GetTagNumber() == TAG_HOBO_CONFIG))
            {
                // When no property is passed in, a new one is built with an empty string value and
                // the tag's type, named from loggerSpecificTagList; the ??= also writes it back to
                // the parameter.
                IDeviceProperty deviceProperty2 = deviceProperty ??=
                    DevicePropertyBuilder.Build(tag.GetPropertyName(loggerSpecificTagList), string.Empty, tag.GetTagType());
                try
                {
                    _logger.Verbose($"{nameof(ProcessUnknownHeaderTag)}: Adding property for unknown tag {tag.GetTagNumberString()}|{tag.GetPropertyName(loggerSpecificTagList)}, type {tag.GetTagType()}");
                    // UpdatePropertyValue fills the property from the tag before it is added under
                    // the tag's property name.
                    tag.UpdatePropertyValue(deviceProperty2);
                    onsetDevice.Properties.Add(tag.GetPropertyName(loggerSpecificTagList), deviceProperty2);
                    _logger.Verbose($"{nameof(ProcessUnknownHeaderTag)}: Stored property for tag {tag.GetPropertyName(loggerSpecificTagList)}, value {deviceProperty2}");
                }
                catch (Exception ex)
                {
                    // Any failure while updating or adding is logged and the tag is dropped
                    // without stopping the parsing of other tags.
                    _logger.Error($"{nameof(ProcessUnknownHeaderTag)}: Exception adding property {deviceProperty2.PropertyName}, exception: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// USB devices support multi-rate logging for U-series loggers.
        /// </summary>
        protected override bool SupportsMultiRateLogging(Device onsetDevice)
        {
            // Unlike ShouldConvertIntervalToMultiRate, no model numbers are excluded here, so the
            // three excluded models still report multi-rate support.
            return UtilityMethods.IsUSeriesLogger(onsetDevice.Properties.ModelNumber.Value);
        }

        /// <summary>
        /// Extract EEPROM tags from HOBO Header. Method returns index pointing after the
        /// EEPROM_DATA_HEADER tags.
        /// </summary>
        public static uint GetEEPROMTags(Device onsetDevice, byte[] byteArray, uint headerIndex, ILogger _logger)
        {
            // Works on a local copy; the caller only sees the new position through the return
            // value.
            uint bHeaderIndex = headerIndex;
            // Channels starts empty and gets one EEPROMChannel per TAG_EEPROM_GROUP_INFO block.
            EEPROMData eepromData = new()
            {
                Channels = new List<IEEPROMChannel>(),
            };
            // Counted up for each tag numbered 0x8888 and down for each TAG_CHANNEL_INFO that
            // closes a group.
            int channelCount = 0;

            // If the array ends before a TAG_CHANNEL_INFO, the loop exits and whatever was
            // gathered is still stored below.
            while (bHeaderIndex < byteArray.Length)
            {
                HOBOHeaderTag tag = new(byteArray, bHeaderIndex);
                // The index is advanced before the switch, so a tag whose payload fails to parse
                // is passed over by the catch's continue instead of being read again.
                bHeaderIndex = bHeaderIndex + (uint)tag.GetFullLength();

                try
                {
                    switch (tag.GetTagNumber())
                    {
                        case 0x8888:
                            ++channelCount;
                            break;
                        case TAG_EEPROM_SERIALNUMBER:
                            eepromData.EEPROMSerialString = tag.GetBytesAsString();
                            break;
                        case TAG_EEPROM_CRYSTAL:
                            eepromData.CrystalCalib = tag.GetBytesAsSignedInt16();
                            break;
                        case TAG_EEPROM_PHASE:
                            // Phase calibration is kept as the tag's raw data bytes.
                            eepromData.PhaseCalib = tag.GetAllDataBytes();
                            break;
                        case TAG_EEPROM_VTR:
                            eepromData.TemperatureTrim = tag.GetBytesAsSignedInt16();
                            break;
                        case TAG_EEPROM_CALIBDATE:
                            // Parsing errors from any getter, such as a malformed date, go to the
                            // catch, and the loop moves on to the next tag.
                            eepromData.CalibrationDate = tag.GetBytesAsDateTime();
                            break;
                        case TAG_EEPROM_GROUP_INFO:
                            EEPROMChannel eepromChannel = new();
                            // The group block is read in an inner loop that ignores tags other
                            // than group index and channel data, and ends by consuming a
                            // TAG_CHANNEL_INFO tag.
                            while (bHeaderIndex < byteArray.Length)
                            {
                                tag = new HOBOHeaderTag(byteArray, bHeaderIndex);
                                bHeaderIndex = bHeaderIndex + (uint)tag.GetFullLength();
                                if (tag.GetTagNumber() == TAG_CHANNEL_INFO)
                                {
                                    // That closing tag belongs to the group, so it never reaches
                                    // the outer switch and does not end the whole EEPROM block.
                                    --channelCount;
                                    break;
                                }
                                switch (tag.GetTagNumber())
                                {
                                    case TAG_GROUP_INDEX:
                                        eepromChannel.GroupIndex = tag.GetBytesAsSignedInt16();
                                        break;
                                    case TAG_EEPROM_CHANNELDATA:
                                        eepromChannel.ChannelCalib = tag.GetAllDataBytes();
                                        break;
                                }
                            }
                            // The channel is added even when the group had no index or data tags,
                            // or when the array ended before a closing tag.
                            eepromData.Channels.Add(eepromChannel);
                            break;
                        case TAG_CHANNEL_INFO:
                            // A TAG_CHANNEL_INFO reached in the outer loop ends the block; the
                            // returned index already points past it.
                            onsetDevice.Properties.SetValue<IEEPROMData>("EEPROMData", eepromData);
                            return bHeaderIndex;
                        default:
                            _logger.Debug($"Unexpected tag encountered in {nameof(GetEEPROMTags)}. Assigning null");
                            onsetDevice.Properties.SetValue<IEEPROMData>("EEPROMData", null);
                            onsetDevice.Properties.EEPROMData.Commit();
                            // Any other tag ends the block after EEPROMData is set to null and
                            // committed; the index is moved back by that tag's length so the
                            // caller reads it again, e.g. a 12-byte tag at 200 left the index at
                            // 212, and 200 is returned.
                            bHeaderIndex = bHeaderIndex - (uint)tag.GetFullLength();
                            return bHeaderIndex;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Debug($"{nameof(GetEEPROMTags)}: Exception processing tag {tag.GetTagNumber()}, {ex.Message}");
                    continue;
                }
            }
            onsetDevice.Properties.SetValue<IEEPROMData>("EEPROMData", eepromData);
            return bHeaderIndex;
        }

        /// <summary>
        /// Reads one EEPROM channel's group index and calibration bytes until a TAG_CHANNEL_INFO
        /// has been read, and returns the index past that tag together with the channel; other tags
        /// are passed over.
        /// </summary>
        public static (uint updatedHeaderIndex, EEPROMChannel eepromChannel) GetEEPROMChannelTags(Device onsetDevice,
                                byte[] byteArray, uint headerIndex, ILogger _logger,
                                Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            uint bHeaderIndex = headerIndex;
            HOBOHeaderTag tag = null;
            EEPROMChannel eepromChannel = new();

            // The do-while reads at least one tag even when headerIndex already points at
            // TAG_CHANNEL_INFO, and there is no end-of-array check, so the block has to contain
            // that closing tag.
            do
            {
                tag = new HOBOHeaderTag(byteArray, bHeaderIndex);
                bHeaderIndex = bHeaderIndex + (uint)tag.GetFullLength();
                try
                {
                    switch (tag.GetTagNumber())
                    {
                        case TAG_GROUP_INDEX:
                            eepromChannel.GroupIndex = tag.GetBytesAsSignedInt16();
                            break;
                        case TAG_EEPROM_CHANNELDATA:
                            eepromChannel.ChannelCalib = tag.GetAllDataBytes();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and the loop goes on with the next tag, since the index
                    // was already advanced.
                    _logger.Debug($"{nameof(GetEEPROMChannelTags)}: Caught exception handling PropertyEntry {tag.GetPropertyName(loggerSpecificTagList)}, exception is {ex.Message}");
                }
            }
            while (tag.GetTagNumber() != TAG_CHANNEL_INFO);

            return (bHeaderIndex, eepromChannel);
        }

        /// <summary>
        /// Extract EEPROM tags from HOBO Header for a specific channel. 'updatedHeaderIndex' points
        /// after the tags that were read.
        /// </summary>
        public static void GetEEPROMChannelTags(Device onsetDevice, ISensorPort sensorPort, IChannel channel,
            byte[] byteArray, uint headerIndex, out uint updatedHeaderIndex, byte channelOrdinal, byte lockoutType,
            int loggingInterval, ILogger _logger, Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // updatedHeaderIndex is set before the loop, as an out parameter requires, and
            // advanced past each tag including the closing TAG_CHANNEL_INFO.
            updatedHeaderIndex = headerIndex;
            HOBOHeaderTag tag = null;

            do
            {
                tag = new HOBOHeaderTag(byteArray, updatedHeaderIndex);
                updatedHeaderIndex = updatedHeaderIndex + (uint)tag.GetFullLength();
                Channel ent = (Channel)channel;
                LorraVex.Devices.Properties.SensorPort port = (LorraVex.Devices.Properties.SensorPort)sensorPort;
                try
                {
                    switch (tag.GetTagNumber())
                    {
                        // A tag with this number is read as a string into the channel's
                        // ChannelName.
                        case 0x8817:
                            ent.ChannelName = tag.GetBytesAsString();
                            _logger.Debug($"{nameof(HOBOHeaderTag)}.{nameof(GetChannelTags)} : Extracted CHANNEL_NAME Value : {tag.GetBytesAsString()}");
                            break;
                        case TAG_EEPROM_CHANNELDATA:
                            try
                            {
                                // The channel data is set through the device indexer under the
                                // fixed name ChannelCalibration, so each call writes the same
                                // device property.
                                onsetDevice["ChannelCalibration"] =
                                        DevicePropertyBuilder.Build("ChannelCalibration", tag.GetAllDataBytes(), PropertyType.Configurable);
                                _logger.Verbose($"{nameof(GetHeaderPropertyList)}: Stored property for PropertyEntry for Tag {tag.GetPropertyName(loggerSpecificTagList)}");
                            }
                            catch (Exception ex)
                            {
                                _logger.Error($"{nameof(GetHeaderPropertyList)}: Caught exception handling PropertyEntry {TAG_EEPROM_CHANNELDATA}, exception is {ex.Message}");
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Debug($"{nameof(GetChannelTags)}: Caught exception handling PropertyEntry {tag.GetPropertyName(loggerSpecificTagList)}, exception is {ex.Message}");
                    // continue in a do-while jumps to the while test, so a failing
                    // TAG_CHANNEL_INFO tag still ends the loop.
                    continue;
                }
            }
            while (tag.GetTagNumber() != TAG_CHANNEL_INFO);
        }

        /// <summary>
        /// GetDataAssistantTags: Gets DataAssistant tags from HOBOHeader
        /// </summary>
        private static void GetDataAssistantTags(Device onsetDevice, byte[] byteArray, uint headerIndex, ILogger _logger)
        {
            uint bHeaderIndex = headerIndex;
            HOBOHeaderTag tag = null;

            // DA_TYPE holds the most recent TAG_DA_ID string; each later tag goes to the kWh model
            // when its lower-case form equals the lower-case energy unit name, otherwise to the
            // pulse model.
            string DA_TYPE = string.Empty;
            string UNIT_NAME = Units.Energy.UnitName.ToLower();
            KwhScalingAssistantModel kwhscalingAssitantModel = new();
            // Existing lists are reused, so models from an earlier DataAssistant block on the same
            // device are kept and this block's model is appended.
            List<KwhScalingAssistantModel> kwhScalingAssistantModelList = onsetDevice.Properties.KwhScalingAssistantModelList != null
                && onsetDevice.Properties.KwhScalingAssistantModelList.Value != null
                ? onsetDevice.Properties.KwhScalingAssistantModelList.Value : new List<KwhScalingAssistantModel>();
            List<PulseScalingAssistantModel> pulseScalingAssistantModelList = onsetDevice.Properties.PulseScalingAssistantModelList != null
                && onsetDevice.Properties.PulseScalingAssistantModelList.Value != null
                ? onsetDevice.Properties.PulseScalingAssistantModelList.Value : new List<PulseScalingAssistantModel>();
            PulseScalingAssistantModel pulseScalingAssistantModel = new();
            _logger.Debug("Creating Data Assistant from HOBO Header");
            do
            {
                tag = new HOBOHeaderTag(byteArray, bHeaderIndex);
                // The index moves past each tag before it is handled, so an exception below never
                // stalls the loop on the same tag.
                bHeaderIndex = bHeaderIndex + (uint)tag.GetFullLength();

                try
                {
                    switch (tag.GetTagNumber())
                    {
                        case TAG_DA_ID:
                            DA_TYPE = tag.GetBytesAsString();
                            if (DA_TYPE.ToLower().Equals(UNIT_NAME))
                            {
                                kwhscalingAssitantModel.DA_ID_KWH = DA_TYPE;
                            }
                            else
                            {
                                pulseScalingAssistantModel.DA_ID_PULSE = DA_TYPE;
                            }
                            break;
                        case TAG_DA_RAWSERIES:
                            if (DA_TYPE.ToLower().Equals(UNIT_NAME))
                            {
                                kwhscalingAssitantModel.DA_RAWSERIES = tag.GetBytesAsString();
                            }
                            else
                            {
                                pulseScalingAssistantModel.DA_RAWSERIES = tag.GetBytesAsString();
                            }
                            break;
                        case TAG_DA_KWHVERSION:
                            if (DA_TYPE.ToLower().Equals(UNIT_NAME))
                            {
                                kwhscalingAssitantModel.DA_KWHVERSION = tag.GetBytesAsString();
                            }
                            else
                            {
                                pulseScalingAssistantModel.DA_PULSEVERSION = tag.GetBytesAsString();
                            }
                            break;
                        case TAG_DA_PARAMS:
                            if (DA_TYPE.ToLower().Equals(UNIT_NAME))
                            {
                                kwhscalingAssitantModel.Params = tag.GetBytesAsString();
                            }
                            else
                            {
                                pulseScalingAssistantModel.Params = tag.GetBytesAsString();
                            }
                            break;
                        case TAG_DA_SERIESNAME:
                            string SERIES_NAME = tag.GetBytesAsString();
                            if (DA_TYPE.ToLower().Equals(UNIT_NAME))
                            {
                                // kWh series names accumulate in a list in header order, while the
                                // pulse model keeps only the last series name seen.
                                kwhscalingAssitantModel.DA_SERIESNAME ??= new List<string>();
                                kwhscalingAssitantModel.DA_SERIESNAME.Add(SERIES_NAME);
                            }
                            else
                            {
                                pulseScalingAssistantModel.DA_SERIESNAME = SERIES_NAME;
                            }
                            break;
                        case TAG_DA_DATE_RANGE:
                            // TAG_DA_DATE_RANGE triggers the parameter decoding, so TAG_DA_PARAMS
                            // and the series-name tags have to precede it; Params is a
                            // pipe-separated string whose first field selects the transducer
                            // layout.
                            if (DA_TYPE.ToLower().Equals(UNIT_NAME))
                            {
                                string[] parametersList = kwhscalingAssitantModel.Params.Split(Separators.Pipe);
                                string energyTransducerType = parametersList[0];
                                switch (energyTransducerType)
                                {
                                    // WattNode layout: [1] scaling factor, [2] model, [3] CT size,
                                    // [4] to [6] energy, average power and cost flags, and [7] to
                                    // [9] cost step, cost and unit, read only when cost is on.
                                    case Constants.WATT_NODE:
                                        kwhscalingAssitantModel.IsWattNodeChecked = true;
                                        kwhscalingAssitantModel.SelectedWattNode = parametersList[2];
                                        kwhscalingAssitantModel.CTSize = parametersList[3];
                                        // Each flag is true only for the text true in any letter
                                        // case; any other text gives false.
                                        kwhscalingAssitantModel.IsEnergyInkWhEnabled = parametersList[4].ToLowerInvariant() == "true";
                                        kwhscalingAssitantModel.IsAveragePowerEnabled = parametersList[5].ToLowerInvariant() == "true";
                                        kwhscalingAssitantModel.IsUsageCostEnabled = parametersList[6].ToLowerInvariant() == "true";
                                        if (kwhscalingAssitantModel.IsUsageCostEnabled)
                                        {
                                            kwhscalingAssitantModel.UsageCostStepperValue = double.Parse(parametersList[7]);
                                            kwhscalingAssitantModel.UsageCost = parametersList[8];
                                            kwhscalingAssitantModel.UsageCostUnit = parametersList[9];
                                        }
                                        // Example: field [1] of 500 gives LcdScale 500 / 1000 =
                                        // 0.5.
                                        kwhscalingAssitantModel.LcdScale = float.Parse(parametersList[1], CultureInfo.InvariantCulture) / 1000;
                                        // Display strings are assembled from localized resource
                                        // strings fetched through the NorsaFen container on each
                                        // use.
                                        kwhscalingAssitantModel.EnergyTransducerParameter = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.EnergyTransducer.ToString())}"
                                                                             + " : " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.WattNode.ToString())}" + " " + kwhscalingAssitantModel.SelectedWattNode);
                                        kwhscalingAssitantModel.ScalingFactorParameter = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.ScalingFactor.ToString())}"
                                                                           + " : " + parametersList[1] + " " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.WhPulse.ToString())}");
                                        break;
                                    // The Veris layout is shifted by one: [3] holds kWh per pulse,
                                    // so CT size is [4], the flags are [5] to [7] and the cost
                                    // fields [8] to [10].
                                    case Constants.VERIS:
                                        kwhscalingAssitantModel.IsVerisChecked = true;
                                        kwhscalingAssitantModel.SelectedVeris = parametersList[2];
                                        kwhscalingAssitantModel.SelectedKWhPulse = double.Parse(parametersList[3], CultureInfo.InvariantCulture);
                                        kwhscalingAssitantModel.CTSize = parametersList[4];
                                        kwhscalingAssitantModel.IsEnergyInkWhEnabled = parametersList[5].ToLowerInvariant() == "true";
                                        kwhscalingAssitantModel.IsAveragePowerEnabled = parametersList[6].ToLowerInvariant() == "true";
                                        kwhscalingAssitantModel.IsUsageCostEnabled = parametersList[7].ToLowerInvariant() == "true";
                                        if (kwhscalingAssitantModel.IsUsageCostEnabled)
                                        {
                                            kwhscalingAssitantModel.UsageCostStepperValue = double.Parse(parametersList[8], CultureInfo.InvariantCulture);
                                            kwhscalingAssitantModel.UsageCost = parametersList[9];
                                            kwhscalingAssitantModel.UsageCostUnit = parametersList[10];
                                        }
                                        // LcdScale is the kWh-per-pulse value itself, e.g. 0.25
                                        // gives 0.25, with no division by 1000 as in the WattNode
                                        // branch.
                                        kwhscalingAssitantModel.LcdScale = (float)kwhscalingAssitantModel.SelectedKWhPulse;
                                        kwhscalingAssitantModel.EnergyTransducerParameter = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.EnergyTransducer.ToString())}"
                                                                             + " : " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.Veris.ToString())}" + " " + kwhscalingAssitantModel.SelectedVeris);
                                        kwhscalingAssitantModel.ScalingFactorParameter = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.ScalingFactor.ToString())}" +" : " + kwhscalingAssitantModel.SelectedKWhPulse + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.kWhPulse.ToString())}");
                                        break;
                                    // Other layout: [2] custom factor text, [3] factor unit looked
                                    // up in OTHER_FACTORS_UNIT, [4] CT size, flags [5] to [7],
                                    // cost fields [8] to [10].
                                    case Constants.OTHER:
                                        kwhscalingAssitantModel.IsOtherChecked = true;
                                        kwhscalingAssitantModel.OtherTextRounded = parametersList[2];
                                        // A unit not found in OTHER_FACTORS_UNIT gives index -1,
                                        // and indexing OTHER_PARTS with it throws, so the outer
                                        // catch logs it and the rest of this tag is skipped.
                                        kwhscalingAssitantModel.SelectedOtherOptions = ScalingAssistantModel.OTHER_PARTS[Array.IndexOf(ScalingAssistantModel.OTHER_FACTORS_UNIT, parametersList[3])];
                                        kwhscalingAssitantModel.CTSize = parametersList[4];
                                        kwhscalingAssitantModel.IsEnergyInkWhEnabled = parametersList[5].ToLowerInvariant() == "true";
                                        kwhscalingAssitantModel.IsAveragePowerEnabled = parametersList[6].ToLowerInvariant() == "true";
                                        kwhscalingAssitantModel.IsUsageCostEnabled = parametersList[7].ToLowerInvariant() == "true";
                                        if (kwhscalingAssitantModel.IsUsageCostEnabled)
                                        {
                                            kwhscalingAssitantModel.UsageCostStepperValue = double.Parse(parametersList[8]);
                                            kwhscalingAssitantModel.UsageCost = parametersList[9];
                                            kwhscalingAssitantModel.UsageCostUnit = parametersList[10];
                                        }
                                        int otherPartIndex = Array.IndexOf(ScalingAssistantModel.OTHER_FACTORS_UNIT, parametersList[3]);
                                        // The unit's position picks the scaling: with factor 2 and
                                        // CT size 100, index 0 gives 2 / 1000 * 100 = 0.2, index 1
                                        // gives 2 / 1000 = 0.002, and any other index uses 2 as
                                        // is.
                                        switch (otherPartIndex)
                                        {
                                            case 0:
                                                kwhscalingAssitantModel.LcdScale = (float)double.Parse(kwhscalingAssitantModel.OtherTextRounded , CultureInfo.InvariantCulture) / 1000 * float.Parse(kwhscalingAssitantModel.CTSize, CultureInfo.InvariantCulture);
                                                break;
                                            case 1:
                                                kwhscalingAssitantModel.LcdScale = (float)double.Parse(kwhscalingAssitantModel.OtherTextRounded , CultureInfo.InvariantCulture) / 1000;
                                                break;
                                            default:
                                                kwhscalingAssitantModel.LcdScale = (float)double.Parse(kwhscalingAssitantModel.OtherTextRounded, CultureInfo.InvariantCulture);
                                                break;
                                        }
                                        kwhscalingAssitantModel.EnergyTransducerParameter = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.EnergyTransducer.ToString())}"
                                                                             + " : " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.ConfigOptioncustom.ToString())}");
                                        kwhscalingAssitantModel.ScalingFactorParameter = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.ScalingFactor.ToString())}"
                                                                           + " : " + parametersList[2] + " " + kwhscalingAssitantModel.SelectedOtherOptions);
                                        break;
                                }
                                // The CT size and usage cost labels are built for every transducer
                                // type; if the first field matches no case, they use whatever
                                // earlier tags left in the model.
                                kwhscalingAssitantModel.CTSizeParameter = $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.CTSize.ToString())}" + kwhscalingAssitantModel.CTSize + " " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.Amps.ToString())}";
                                if (kwhscalingAssitantModel.IsUsageCostEnabled)
                                {
                                    kwhscalingAssitantModel.UsageCostParameter = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.UsageCost.ToString())}"
                                                                + " : " + kwhscalingAssitantModel.UsageCostStepperValue + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.kWh.ToString())}" + " = " + kwhscalingAssitantModel.UsageCost + kwhscalingAssitantModel.UsageCostUnit);
                                }
                                kwhscalingAssitantModel.KwhScalingParameterLabel = $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.KwhAssistant.ToString())}" + " " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.Parameters.ToString())}";
                                // Series names are handed out in header order to the enabled
                                // outputs in the order energy, average power, cost, one name each;
                                // e.g. names A and B with energy and cost enabled give energy A
                                // and cost B.
                                foreach (string series in kwhscalingAssitantModel.DA_SERIESNAME)
                                {
                                    if (kwhscalingAssitantModel.IsEnergyInkWhEnabled && string.IsNullOrEmpty(kwhscalingAssitantModel.EnergyInkWhSeriesName))
                                    {
                                        kwhscalingAssitantModel.EnergyInkWhSeriesName = series;
                                    }
                                    else if (kwhscalingAssitantModel.IsAveragePowerEnabled && string.IsNullOrEmpty(kwhscalingAssitantModel.AveragePowerSeriesName))
                                    {
                                        kwhscalingAssitantModel.AveragePowerSeriesName = series;
                                    }
                                    else if (kwhscalingAssitantModel.IsUsageCostEnabled && string.IsNullOrEmpty(kwhscalingAssitantModel.UsageCostSeriesName))
                                    {
                                        kwhscalingAssitantModel.UsageCostSeriesName = series;
                                    }
                                }
                                // A zero stepper becomes 0.1, and the fields of disabled options
                                // are reset to 1 or an empty string, so the model holds defaults
                                // for anything turned off.
                                kwhscalingAssitantModel.UsageCostStepperValue = kwhscalingAssitantModel.UsageCostStepperValue == 0 ? 0.1 : kwhscalingAssitantModel.UsageCostStepperValue;
                                kwhscalingAssitantModel.OtherTextRounded = kwhscalingAssitantModel.IsOtherChecked ? kwhscalingAssitantModel.OtherTextRounded : "1";
                                kwhscalingAssitantModel.UsageCost = kwhscalingAssitantModel.IsUsageCostEnabled ? kwhscalingAssitantModel.UsageCost : "1";
                                kwhscalingAssitantModel.UsageCostSeriesName = kwhscalingAssitantModel.IsUsageCostEnabled ? kwhscalingAssitantModel.UsageCostSeriesName : "";
                                kwhscalingAssitantModel.EnergyInkWhSeriesName = kwhscalingAssitantModel.IsEnergyInkWhEnabled ? kwhscalingAssitantModel.EnergyInkWhSeriesName : "";
                                kwhscalingAssitantModel.AveragePowerSeriesName = kwhscalingAssitantModel.IsAveragePowerEnabled ? kwhscalingAssitantModel.AveragePowerSeriesName : "";
                            }
                            else
                            {
                                // Without pulse parameters the method returns at once, leaving the
                                // loop and skipping the list updates at the end, so nothing from
                                // this block is stored.
                                if (pulseScalingAssistantModel is null || string.IsNullOrEmpty(pulseScalingAssistantModel.Params))
                                {
                                    return;
                                }
                                // Pulse layout: [0] scaled units, [1] units per count, [2] stepper
                                // value, [3] scaled data; the series name read earlier becomes
                                // ResultantSeries.
                                string[] parametersList = pulseScalingAssistantModel.Params.Split(Separators.Pipe);
                                pulseScalingAssistantModel.ScaledUnits = parametersList[0];
                                pulseScalingAssistantModel.PulseScalingStepperValue = double.Parse(parametersList[2]);
                                pulseScalingAssistantModel.ScaledData = parametersList[3];
                                pulseScalingAssistantModel.ResultantSeries = pulseScalingAssistantModel.DA_SERIESNAME;
                                if (double.TryParse(parametersList[1], NumberStyles.Any, CultureInfo.InvariantCulture, out double pulseScalingParameterValue))
                                {
                                    // Values with more than seven decimal digits are rounded with
                                    // Constants.ROUND_OFF and printed with seven decimals; shorter
                                    // text such as 0.5 is kept, giving a label of 1, the count
                                    // abbreviation, = 0.5 and the units, and LcdScale 0.5.
                                    string pulseScalingParameterValuseRounded = parametersList[1].Contains(Constants.Dot) && parametersList[1].Split(Separators.Dot)[1].Length > 7
                                        ? Math.Round(pulseScalingParameterValue, Constants.ROUND_OFF).ToString("F7", CultureInfo.InvariantCulture) : parametersList[1];
                                    pulseScalingAssistantModel.PulseScalingParameterValue = ($"1" + " " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.AbbvrCount.ToString())}" + " = " +
                                        $"{pulseScalingParameterValuseRounded}" + " " + pulseScalingAssistantModel.ScaledUnits);
                                    // A failed float parse leaves convertedData at 0, so LcdScale
                                    // becomes 0.
                                    _ = float.TryParse(pulseScalingParameterValuseRounded, NumberStyles.Any, CultureInfo.InvariantCulture, out float convertedData);
                                    pulseScalingAssistantModel.LcdScale = convertedData;
                                }
                                pulseScalingAssistantModel.PulseScalingParameterLabel = ($"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.PulseScalingAssistant.ToString())}" + " " + $"{NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(ResourceKey.Parameters.ToString())}");
                            }
                            break;
                        // These tags are read past without changing either model.
                        case TAG_DA_TYPE:
                        case TAG_DA_UNITNAME:
                        case TAG_DA_VERSION:
                            break;
                        case TAG_EEPROM_SERIALNUMBER:
                            break;

                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged with its stack trace and the loop continues at the
                    // next tag, since the index has already moved.
                    _logger.Error($"Error while constructing Data Assistants from HOBO Header. " + ex.Message + " \n " + ex.StackTrace);
                }
            }
            while (tag.GetTagNumber() != TAG_CHANNEL_INFO);
            // After the block, the kWh model is appended when the last DA_TYPE matched the energy
            // unit name; otherwise the pulse model is appended, as it is never null at this point.
            if (kwhscalingAssitantModel != null && DA_TYPE.ToLower().Equals(UNIT_NAME))
            {
                kwhScalingAssistantModelList.Add(kwhscalingAssitantModel);
            }
            else if (pulseScalingAssistantModel != null)
            {
                pulseScalingAssistantModelList.Add(pulseScalingAssistantModel);
            }
            // The lists are stored back only under a type test, so a block whose DA_TYPE is
            // neither the energy unit name nor exactly psa, with case mattering, changes no
            // property, although a pulse model was appended to the local list.
            if (kwhScalingAssistantModelList.Count > 0 && DA_TYPE.ToLower().Equals(UNIT_NAME))
            {
                onsetDevice.Properties.SetValue("KwhScalingAssistantModelList", kwhScalingAssistantModelList);
            }
            if (pulseScalingAssistantModelList.Count > 0 && DA_TYPE == "psa")
            {
                onsetDevice.Properties.SetValue("PulseScalingAssistantModelList", pulseScalingAssistantModelList);
            }
        }

        /// <summary>
        /// USB-specific: Add derived channels for kWh/pulse data assistants.
        /// </summary>
        protected override void AddDataAssistantDerivedChannels(Device onsetDevice)
        {
            // Derived channels are added only when some logging-enabled channel has
            // ConfiguredSensorId DERIVED_DATA_MT50_MT50; the first such channel is used as the
            // source for all of them.
            if (onsetDevice.Properties.Channels.Any(x => x.Value.ConfiguredSensorId == Sensor.DERIVED_DATA_MT50_MT50 && x.Value.IsLoggingEnabled))
            {
                IChannel mtChannel = onsetDevice.Properties.Channels.FirstOrDefault(x => x.Value.ConfiguredSensorId == Sensor.DERIVED_DATA_MT50_MT50 && x.Value.IsLoggingEnabled).Value;
                // New ids continue from the channel count, e.g. with 4 channels, a kWh model with
                // energy and cost enabled and one pulse model get ids 5, 6 and 7.
                int newChannelId = onsetDevice.Properties.Channels.Count() + 1;
                if (onsetDevice.Properties.KwhScalingAssistantModelList != null)
                {
                    // Each kWh model adds up to three channels, one per enabled output, named from
                    // the series that GetDataAssistantTags assigned to that output.
                    foreach (KwhScalingAssistantModel kwhScalingAssistantmodel in onsetDevice.Properties.KwhScalingAssistantModelList.Value)
                    {
                        if (kwhScalingAssistantmodel.IsEnergyInkWhEnabled)
                        {
                            UtilityMethods.AddKwhPulseDAChannel(onsetDevice, mtChannel, Constants.OBSERVATION_ENERGY, newChannelId++, kwhScalingAssistantmodel.EnergyInkWhSeriesName, TransferType.Energy, kwhScalingAssistantmodel);
                        }
                        if (kwhScalingAssistantmodel.IsAveragePowerEnabled)
                        {
                            UtilityMethods.AddKwhPulseDAChannel(onsetDevice, mtChannel, Constants.OBSERVATION_AVERAGE_ENERGY, newChannelId++, kwhScalingAssistantmodel.AveragePowerSeriesName, TransferType.AverageEnergy, kwhScalingAssistantmodel);
                        }
                        if (kwhScalingAssistantmodel.IsUsageCostEnabled)
                        {
                            UtilityMethods.AddKwhPulseDAChannel(onsetDevice, mtChannel, Constants.OBSERVATION_COST, newChannelId++, kwhScalingAssistantmodel.UsageCostSeriesName, TransferType.Cost, kwhScalingAssistantmodel);
                        }
                    }
                }
                if (onsetDevice.Properties.PulseScalingAssistantModelList != null)
                {
                    // Every pulse model adds one channel, using ResultantSeries as its series
                    // name.
                    foreach (PulseScalingAssistantModel pulseScalingAssistantModel in onsetDevice.Properties.PulseScalingAssistantModelList.Value)
                    {
                        UtilityMethods.AddKwhPulseDAChannel(onsetDevice, mtChannel, Constants.OBSERVATION_PULSE_SCALING, newChannelId++, pulseScalingAssistantModel.ResultantSeries, TransferType.PulseScaling, pulsescalingAssistantModel: pulseScalingAssistantModel);
                    }
                }
            }
        }
    }
}
