/*
 * Builds the tagged byte header for USB loggers and shuttles, picking behaviour from the device's
 * model number and device type. The members are protected overrides of TagHOBOHeader, which this
 * class never calls itself. They supply the required tag list for each model family and write
 * interval, channel, EEPROM, relaunch, shuttle info and scaling-assistant tags into LoggerHeader
 * through AddTagToHeader. Every writer takes the write position iHeaderIndex and hands back the
 * advanced position. The shuttle info tag records where its start-of-data field landed, and
 * FinalizeHeader patches that field once the padded header length is known, so the tag must be
 * written first on the same instance.
 */
using LorraVex.Common.APIExceptions;
using LorraVex.Common.Devices.Properties;
using LorraVex.Common.Sensors;
using LorraVex.Common.Sensors.Xfer;
using USBXfer = LorraVex.Common.Sensors.Xfer.USBXfer;
using LorraVex.Commands.USBCommands;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Abstractions.Sensors;

namespace LorraVex.Common.HOBO
{
    public class USBTagHOBOHeader : TagHOBOHeader
    {
        /// <summary>
        /// Absolute LoggerHeader position where the shuttle info tag began, plus the offset of the
        /// start-of-data field inside its payload. It is set only when ProcessLoggerSpecificTags
        /// writes a non-empty shuttle info tag and stays 0 otherwise. FinalizeHeader treats 0 as
        /// "nothing to patch".
        /// </summary>
        private int shuttleInfoStartOfDataIndex;
        private const byte SHUTTLE_INFO_VERSION = 1;

        /// <summary>
        /// Required tags for waterproof shuttle models, resolved once through GetItemWithKey when
        /// the type is initialised. FetchRequiredTagsForLogger copies this list rather than
        /// returning it, so a caller that edits its list leaves this shared static untouched; the
        /// tag objects themselves are still shared.
        /// </summary>
        private static List<HOBOHeaderTag> ShuttleRequiredTags = new List<HOBOHeaderTag>
        {
            GetItemWithKey(0x880D),
            GetItemWithKey(0x884F),
            GetItemWithKey(0x881D),
            GetItemWithKey(0x881B),
            GetItemWithKey(0x881C),
            GetItemWithKey(0x8801),
            GetItemWithKey(0x8802),
            GetItemWithKey(0x8803),
            GetItemWithKey(0x8804),
            GetItemWithKey(0x8805),
            GetItemWithKey(0x8806),
            GetItemWithKey(0x8807),
            GetItemWithKey(0x8834),
            GetItemWithKey(0x880E),
            GetItemWithKey(0x880F),
            GetItemWithKey(0x8812),
            GetItemWithKey(0x8813),
            GetItemWithKey(0x8814),
            GetItemWithKey(0x881E),
            GetItemWithKey(0x881F)
        };
        
        /// <summary>
        /// Required tags for U-series loggers. Besides the common keys it carries the interval tag,
        /// the three tags that ProcessLoggerSpecificTags builds itself (shuttle info, relaunch
        /// commands and EEPROM data), and keys not found in the shuttle list.
        /// </summary>
        private static List<HOBOHeaderTag> USeriesRequiredTags = new List<HOBOHeaderTag>
        {
            GetItemWithKey(0x880D),
            GetItemWithKey(0x881D),
            GetItemWithKey(0x88BD),
            GetItemWithKey(0x880A),
            GetItemWithKey(0x88B7),
            GetItemWithKey(0x8834),
            GetItemWithKey(0x8863),
            GetItemWithKey(0x880E),
            GetItemWithKey(0x880F),
            GetItemWithKey(0x8812),
            GetItemWithKey(0x8813),
            GetItemWithKey(0x8814),
            GetItemWithKey(0x881E),
            GetItemWithKey(0x881F),
            GetItemWithKey(0x8808), //Interval
            GetItemWithKey(0x8822), //Shuttle Info
            GetItemWithKey(0x8835), //Relaunch Commands
            GetItemWithKey(0x881B),
            GetItemWithKey(0x881C),
            GetItemWithKey(0x8801),
            GetItemWithKey(0x8802),
            GetItemWithKey(0x8803),
            GetItemWithKey(0x8804),
            GetItemWithKey(0x8805),
            GetItemWithKey(0x8806),
            GetItemWithKey(0x8830)  //EEPROM_DATA
        };

        /// <summary>
        /// Required tags for UX120 loggers, also used as the fallback for any model that none of
        /// the earlier family checks in FetchRequiredTagsForLogger matches.
        /// </summary>
        private static List<HOBOHeaderTag> UX120RequiredTags = new List<HOBOHeaderTag>
        {
            GetItemWithKey(0x880D),
            GetItemWithKey(0x881D),
            GetItemWithKey(0x88A0),
            GetItemWithKey(0x88BD),
            GetItemWithKey(0x880A),
            GetItemWithKey(0x88B7),
            GetItemWithKey(0x8834),
            GetItemWithKey(0x880E),
            GetItemWithKey(0x880F),
            GetItemWithKey(0x8812),
            GetItemWithKey(0x8813),
            GetItemWithKey(0x8814),
            GetItemWithKey(0x881E),
            GetItemWithKey(0x881F),
            GetItemWithKey(0x8808), //Interval
            GetItemWithKey(0x8822), //Shuttle Info
            GetItemWithKey(0x8835), //Relaunch Commands
            GetItemWithKey(0x881B),
            GetItemWithKey(0x881C),
            GetItemWithKey(0x8801),
            GetItemWithKey(0x8802),
            GetItemWithKey(0x8803),
            GetItemWithKey(0x8804),
            GetItemWithKey(0x8805),
            GetItemWithKey(0x8806),
            GetItemWithKey(0x8893),
            GetItemWithKey(0x88B8)
        };

        /// <summary>
        /// Required tags for UX90 loggers. It includes the 32-bit lockout time key 0x88A5, whose
        /// value ProcessLoggerSpecificTags reads from a named device property.
        /// </summary>
        private static List<HOBOHeaderTag> UX90RequiredTags = new List<HOBOHeaderTag>
        {
            GetItemWithKey(0x880D),
            GetItemWithKey(0x881D),
            GetItemWithKey(0x88A0),
            GetItemWithKey(0x88B7),
            GetItemWithKey(0x8822), //Shuttle Info
            GetItemWithKey(0x8835), //Relaunch Commands
            GetItemWithKey(0x881B),
            GetItemWithKey(0x881C),
            GetItemWithKey(0x8801),
            GetItemWithKey(0x8802),
            GetItemWithKey(0x8803),
            GetItemWithKey(0x88BD),
            GetItemWithKey(0x8804),
            GetItemWithKey(0x8805),
            GetItemWithKey(0x8806),
            GetItemWithKey(0x880A),
            GetItemWithKey(0x8834),
            GetItemWithKey(0x880E),
            GetItemWithKey(0x880F),
            GetItemWithKey(0x8812),
            GetItemWithKey(0x8813),
            GetItemWithKey(0x8814),
            GetItemWithKey(0x881E),
            GetItemWithKey(0x881F),
            GetItemWithKey(0x8893),
            GetItemWithKey(0x889D),
            GetItemWithKey(0x889E),
            GetItemWithKey(0x88A5), //Lockout Time 32
            GetItemWithKey(0x88B8)
        };

        /// <summary>
        /// Passes device, properties and logger straight to the base class; this type adds no
        /// construction state.
        /// </summary>
        public USBTagHOBOHeader(Device telnotroDevice, IDeviceProperties properties, ILogger logger)
            : base(telnotroDevice, properties, logger)
        {
        }

        /// <summary>
        /// Returns a fresh copy of one static list. The checks run in a fixed order (waterproof
        /// shuttle, then U series, then UX90), and anything else gets the UX120 list. If a model
        /// number satisfied more than one predicate, the earliest branch would win. An unrecognised
        /// model still gets a list, never null.
        /// </summary>
        protected override List<HOBOHeaderTag> FetchRequiredTagsForLogger(short modelNumber)
        {
            List<HOBOHeaderTag> requiredTags;
            if (UtilityMethods.IsWaterProofShuttle(modelNumber))
            {
                requiredTags = new List<HOBOHeaderTag>(ShuttleRequiredTags);
            }
            else if (UtilityMethods.IsUSeriesLogger(modelNumber))
            {
                requiredTags = new List<HOBOHeaderTag>(USeriesRequiredTags);
            }
            else if (UtilityMethods.IsUX90Logger(modelNumber))
            {
                requiredTags = new List<HOBOHeaderTag>(UX90RequiredTags);
            }
            else
            {
                requiredTags = new List<HOBOHeaderTag>(UX120RequiredTags);
            }

            return requiredTags;
        }

        /// <summary>
        /// Writes interval tags for two families only. U-series loggers with more than one
        /// multi-rate interval get one nested section per interval, opened by 0x8828 and 0x8888 and
        /// closed by 0x8811. A single interval gets a bare 0x8808 tag. UX90 loggers write 0x8808
        /// from LoggingInterval. Every other model, and a U series with a null
        /// MultiRateLoggingIntervals property, writes nothing, and iHeaderIndex is unchanged.
        /// </summary>
        protected override void ProcessLoggingIntervals(ref int iHeaderIndex)
        {
            if (UtilityMethods.IsUSeriesLogger(_onsetDevice.Properties.ModelNumber.Value))
            {
                if (_onsetDevice.Properties.MultiRateLoggingIntervals != null)
                {
                    if (_onsetDevice.Properties.MultiRateLoggingIntervals.Value.Count() > 1)
                    {
                        // Sections are written in list order. For example, intervals of 60 s with
                        // 100 points and then 300 s with 0 points give two sections, and only the
                        // first carries a 0x8829 points tag.
                        foreach (var logRateInterval in _onsetDevice.Properties.MultiRateLoggingIntervals.Value)
                        {
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8828);

                            _logger.Debug("ConvertOutboundSpecialProperties: New Logging Interval");
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8888);

                            // TotalSeconds is truncated by the int cast, so an interval of 90.5 s
                            // is stored as 90.
                            var lograte = UtilityMethods.ConvertIntegerToBytes((int)logRateInterval.Interval.TotalSeconds);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8808, (uint)lograte.Length,
                                lograte);

                            _logger.Debug($"ConvertOutboundSpecialProperties: Interval {logRateInterval.Interval}");

                            // A point count of zero or less leaves the 0x8829 tag out of this
                            // interval's section entirely.
                            if (logRateInterval.Points >= 1)
                            {
                                lograte = UtilityMethods.ConvertIntegerToBytes(logRateInterval.Points);
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8829, (uint)lograte.Length,
                                    lograte);
                                _logger.Debug($"ConvertOutboundSpecialProperties: Points {logRateInterval.Points}");
                            }
                            else
                            {
                                _logger.Debug($"ConvertOutboundSpecialProperties: Points 0, not added to header.");
                            }

                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8811);
                        }
                    }
                    else
                    {
                        // With exactly one interval, the nested section form is not used and only
                        // the interval seconds are written.
                        var lograte = UtilityMethods.ConvertIntegerToBytes((int)_onsetDevice.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8808, (uint)lograte.Length,
                            lograte);
                        _logger.Debug($"ConvertOutboundSpecialProperties: Interval {(int)_onsetDevice.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds}");
                    }
                }
            }
            else if (UtilityMethods.IsUX90Logger(_onsetDevice.Properties.ModelNumber.Value))
            {
                // UX90 loggers take the single LoggingInterval property instead of the multi-rate
                // list, truncated to whole seconds.
                var lograte = UtilityMethods.ConvertIntegerToBytes((int) _onsetDevice.Properties.LoggingInterval.Value.TotalSeconds);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8808, (uint)lograte.Length,
                    lograte);
                _logger.Debug($"ConvertOutboundSpecialProperties: Interval {(int)_onsetDevice.Properties.LoggingInterval.Value.TotalSeconds}");
            }
        }

        /// <summary>
        /// True for every device type except Shuttle.
        /// </summary>
        protected override bool CheckForDeviceType()
        {
            return _onsetDevice.Properties.DeviceType.Value != DeviceType.Shuttle;
        }

        /// <summary>
        /// Handles four tag keys itself: 0x88A5, 0x8822, 0x8830 and 0x8835. For any of them it
        /// returns true even when nothing ends up written, so the key counts as handled. Any other
        /// key returns false with iHeaderIndex untouched. Only the EEPROM case can throw out of
        /// this method, and only for U-series models.
        /// </summary>
        protected override bool ProcessLoggerSpecificTags(uint tagNumber, ref int iHeaderIndex, IDeviceProperty deviceProperty)
        {
            switch (tagNumber)
            {
                case 0x88A5: // Lockout Time 32
                    // When the LockoutTime32 property is absent, the tag is silently skipped but
                    // still reported as handled.
                    if(_onsetDevice.Properties.TryGetValue("LockoutTime32", out var lockoutTime32))
                    {
                        var lockoutTimeValue = UtilityMethods.ConvertIntegerToBytes(((IDeviceProperty<int>)lockoutTime32).Value);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88A5u, (uint)lockoutTimeValue.Length, lockoutTimeValue);
                    }
                    return true;
                case 0x8822: // Shuttle Info
                    try
                    {
                        // A failed build returns a null payload. Reading its Length then throws
                        // into the catch below, so the failure is logged and no tag is written.
                        var shuttleInfo = PrepareShuttleInfoTagData();
                        var data = shuttleInfo.shuttleInfo;

                        if (data.Length != 0)
                        {
                            // The tag's starting position plus the field's offset inside the
                            // payload. For example, with the tag starting at 200 and the field at
                            // payload offset 13, the value stored is 213, and FinalizeHeader then
                            // patches bytes 216 and 217.
                            shuttleInfoStartOfDataIndex = shuttleInfo.shuttleFieldStartIndex + iHeaderIndex;
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, tagNumber,
                                (uint)data.Length, data);
                        }
                        else
                        {
                            _logger.Error($"{nameof(ProcessLoggerSpecificTags)}: " +
                                                $"Property {deviceProperty.PropertyName} contained no data");
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"{nameof(ProcessLoggerSpecificTags)}: " +
                                            $"Caught exception {ex.Message} on property {deviceProperty.PropertyName}");
                    }

                    return true;
                // Writes a nested EEPROM section in a fixed order: 0x8830 and 0x8888, then the
                // serial string (models 2342 and 2344 only), a 2-byte crystal calibration, phase
                // calibration and temperature trim (same two models), an 8-byte calibration date,
                // one nested section per channel, and a closing 0x8811. If the property or its
                // value is null, nothing is written.
                case 0x8830: // EEPROM_Data
                    try
                    {
                        if (_onsetDevice.Properties.EEPROMData != null &&
                            _onsetDevice.Properties.EEPROMData.Value != null)
                        {
                            var eeprom = (EEPROMData)_onsetDevice.Properties.EEPROMData.Value;

                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8830);

                            // Start new section of tags
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8888);

                            if (_onsetDevice.Properties.ModelNumber.Value.IsEqualsToAny(2342, 2344))
                                iHeaderIndex = AddTagToHeader(iHeaderIndex,
                                    0x8860, 9,
                                    eeprom.EEPROMSerialString);

                            // The int overload of AddTagToHeader is given an explicit length of 2,
                            // so the crystal calibration occupies two bytes in the tag.
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8832, 2, (int)eeprom.CrystalCalib);

                            if (_onsetDevice.Properties.ModelNumber.Value.IsEqualsToAny(2342, 2344))
                            {
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x885B, 8, eeprom.PhaseCalib);
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x886F, 1, eeprom.TemperatureTrim);
                            }

                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8833, 8,
                                UtilityMethods.ConvertDateTimeToByteArray(eeprom.CalibrationDate));

                            // Each channel gets its own section, opened by 0x8816 and 0x8888 and
                            // closed by 0x8811, holding a 1-byte group index and the channel's
                            // calibration bytes at their own length.
                            foreach (IEEPROMChannel channel in eeprom.Channels)
                            {
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8816);
                                // start new section
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8888);

                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8817, 1, channel.GroupIndex);
                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8831, (uint)channel.ChannelCalib.Length,
                                    channel.ChannelCalib);

                                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8811);
                            }

                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8811);
                        }
                        else
                        {
                            // This throw lands in the catch just below, which logs it and throws a
                            // fresh CONFIGURE_EXCEPTION. A U-series logger therefore always
                            // reaches the caller with that one exception type, whether the data
                            // was missing or a write failed.
                            if (_onsetDevice.Properties.ModelNumber.Value.IsUSeriesLogger())
                            {
                                throw new CONFIGURE_EXCEPTION(1,
                                    $"Configuration encountered invalid property {deviceProperty.PropertyName}");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"{nameof(ProcessLoggerSpecificTags)}: " +
                                        $"Caught exception {ex.Message} on property {deviceProperty.PropertyName}");

                        // Non-U-series models swallow the error after logging and still return
                        // true, so header building continues without EEPROM data.
                        if (_onsetDevice.Properties.ModelNumber.Value.IsUSeriesLogger())
                        {
                            throw new CONFIGURE_EXCEPTION(1,
                                $"Configuration encountered invalid property {deviceProperty.PropertyName}");
                        }
                    }
                    return true;
                // A null payload from PrepareRelaunchCommandsTagData throws on Length and is
                // logged by the catch, the same way as an empty payload is. Neither case writes a
                // tag.
                case 0x8835: // Relaunch Commands
                    try
                    {
                        var relaunch = PrepareRelaunchCommandsTagData(_onsetDevice);
                        if (relaunch.Length != 0)
                        {
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, tagNumber,
                                (uint)relaunch.Length, relaunch);
                        }
                        else
                        {
                            _logger.Error($"{nameof(ProcessLoggerSpecificTags)}: " +
                                                $"Property {deviceProperty.PropertyName} contained no data");
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"{nameof(ProcessLoggerSpecificTags)}: " +
                                            $"Caught exception {ex.Message} on property {deviceProperty.PropertyName}");
                    }

                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Pads the header and returns exactly newHeaderLength bytes copied from LoggerHeader. The
        /// padding amount is worked out from iHeaderIndex but added to newHeaderLength. U-series
        /// loggers also store newHeaderLength + 1 as a 4-byte length at offset 7, set it as
        /// StartOfData, and patch the shuttle info field. USB Phoenix loggers pad and patch the
        /// field from the existing StartOfData without changing it. Other models only get the
        /// 12-byte padding, with no 0xFF fill.
        /// </summary>
        protected override byte[] FinalizeHeader(int iHeaderIndex, int newHeaderLength)
        {
            if (UtilityMethods.IsUSeriesLogger(_onsetDevice.Properties.ModelNumber.Value))
            {
                // Padding to a 4-byte boundary. With iHeaderIndex 203, 203 % 4 is 3, so 1 is
                // added. With iHeaderIndex 200, 200 % 4 is 0, so 4 is added. Starting from
                // newHeaderLength 203, that gives 204, and byte 203 is set to 0xFF.
                newHeaderLength += 4 - (iHeaderIndex) % 4;

                if (newHeaderLength > iHeaderIndex)
                {
                    for (int i = iHeaderIndex; i < newHeaderLength; i++)
                    {
                        LoggerHeader[i] = 0xFF;
                    }
                }

                // Continuing the example, the value 205 is written as four bytes at LoggerHeader
                // offsets 7 to 10. ConstrainedCopy either copies all four bytes or none.
                Array.ConstrainedCopy(UtilityMethods.ConvertIntegerToBytes(newHeaderLength + 1), 0, LoggerHeader, 7, 4);

                // One assignment updates both the device's StartOfData property and the local copy
                // used for the patch below.
                var dataStart = _onsetDevice.Properties.StartOfData.Value = newHeaderLength + 1;

                // The start-of-data field sits 3 bytes after the recorded offset, which skips the
                // tag header bytes written ahead of the shuttle info payload; the two bytes are
                // big-endian. With no shuttle info tag written there is no field to patch.
                if (shuttleInfoStartOfDataIndex > 0)
                {
                    shuttleInfoStartOfDataIndex += 3;
                    // Only the low 16 bits of the start-of-data value fit in the field. For
                    // example, 205 becomes 0x00 then 0xCD.
                    LoggerHeader[shuttleInfoStartOfDataIndex] = (byte)((dataStart >> 8) & 0xFF);
                    LoggerHeader[shuttleInfoStartOfDataIndex + 1] = (byte)(dataStart & 0xFF);
                }
            }
            else if(UtilityMethods.IsUSBPhoenixLogger(_onsetDevice.Properties.ModelNumber.Value))
            {
                // Same 4-byte padding rule as the U-series branch. Here, though, StartOfData is
                // read rather than recomputed, and no length is written at offset 7.
                newHeaderLength += 4 - (iHeaderIndex) % 4;

                if (newHeaderLength > iHeaderIndex)
                {
                    for (int i = iHeaderIndex; i < newHeaderLength; i++)
                    {
                        LoggerHeader[i] = 0xFF;
                    }
                }

                var dataStart = _onsetDevice.Properties.StartOfData.Value;

                if (shuttleInfoStartOfDataIndex > 0)
                {
                    shuttleInfoStartOfDataIndex += 3;
                    LoggerHeader[shuttleInfoStartOfDataIndex] = (byte)((dataStart >> 8) & 0xFF);
                    LoggerHeader[shuttleInfoStartOfDataIndex + 1] = (byte)(dataStart & 0xFF);
                }
            }
            else
            {
                // Padding is measured from offset 4 in steps of 12. With iHeaderIndex 110, (110 -
                // 4) % 12 is 10, so 2 is added. With iHeaderIndex 100, the remainder is 0, so a
                // full 12 is added. The added bytes keep whatever LoggerHeader already holds.
                newHeaderLength += 12 - ((iHeaderIndex - 4) % 12);
            }

            // The returned array is exactly the padded length. LoggerHeader must hold at least
            // that many bytes, or Array.Copy throws.
            var file = new byte[newHeaderLength];

            Array.Copy(LoggerHeader, file, newHeaderLength);
            return file;
        }

        /// <summary>
        /// Appends per-channel tags for two model families, using two separate ifs rather than an
        /// else chain. A UX120 channel gets a statistics byte and a float calibration multiplier,
        /// which defaults to 1 when unset. A UX90 channel gets tags chosen by its UX90ChannelType.
        /// A channel that is not the matching concrete type writes nothing.
        /// </summary>
        protected override void ProcessChannelSpecificProperties(IChannel channel, ref int iHeaderIndex)
        {
            if(UtilityMethods.IsUX120Logger(_onsetDevice.Properties.ModelNumber.Value))
            {
                var ux120Channel = channel as UX120Channel;
                if(ux120Channel != null)
                {
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88BE, 1,
                        (int)ux120Channel.Statistics);

                    var calibMultiplier = UtilityMethods.ConvertFloatToBytes(ux120Channel.CalibMultiplier.GetValueOrDefault(1));
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88BF, (uint)calibMultiplier.Length,
                        calibMultiplier);
                }
            }

            if (UtilityMethods.IsUX90Logger(_onsetDevice.Properties.ModelNumber.Value))
            {
                var ux90Channel = channel as UX90Channel;

                if (ux90Channel != null)
                {
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x889B, 1,
                        (int) (byte) ux90Channel.UX90ChannelType);

                    byte[] un;
                    // Every type except Pulse gets the event, open and closed names. A null name
                    // becomes an empty string and is written as a zero-length tag rather than
                    // skipped. The LCD TOU mode byte goes only to types that are neither Pulse nor
                    // Event.
                    if (ux90Channel.UX90ChannelType != UX90ChannelType.Pulse)
                    {
                        un = System.Text.Encoding.UTF8.GetBytes(ux90Channel.ChannelEventName ?? string.Empty);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8895, (uint)un.Length, un);
                    
                        un = System.Text.Encoding.UTF8.GetBytes(ux90Channel.ChannelOpenName ?? string.Empty);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8896, (uint)un.Length, un);
                    
                        un = System.Text.Encoding.UTF8.GetBytes(ux90Channel.ChannelClosedName ?? string.Empty);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8897, (uint)un.Length, un);

                        if (ux90Channel.UX90ChannelType != UX90ChannelType.Event)
                        {
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88A2, 1,
                                (int) (byte) ux90Channel.LCDTouMode.Value);
                        }
                    }

                    // Runtime and Pulse channels record their bit size as a single byte. All other
                    // types record their group index as a full integer under the group-index tag
                    // instead.
                    if (ux90Channel.UX90ChannelType == UX90ChannelType.Runtime || ux90Channel.UX90ChannelType == UX90ChannelType.Pulse)
                    {
                        un = UtilityMethods.ConvertByteToBytes((sbyte)ux90Channel.ChannelBitSize);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8890, (uint)un.Length, un);
                    }
                    else
                    {
                        un = UtilityMethods.ConvertIntegerToBytes((int)ux90Channel.GroupIndex);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8817, (uint)un.Length, un);                        
                    }

                    un = System.Text.Encoding.UTF8.GetBytes(ux90Channel.ChannelLabel ?? string.Empty);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88B5, (uint)un.Length, un);

                    // The scaling selector and calibration option tags appear only when a selector
                    // is chosen or the option is above zero, so they are absent by default.
                    if(ux90Channel.IsChannelScalingSelectorSelected)
                    {
                        un = UtilityMethods.ConvertByteToBytes((sbyte)ux90Channel.ScalingSelector);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x889C, (uint)un.Length, un);
                    }

                    if (ux90Channel.CalibrationOption > 0)
                    {
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88A4, 1,
                            (int) (byte) ux90Channel.CalibrationOption);
                    }

                    // For Event channels, the event value's float bytes are written twice, under
                    // both 0x8819 and 0x88A6. 0x88A6 is the same key the Pulse branch below fills
                    // from LCDScale.
                    if (ux90Channel.UX90ChannelType == UX90ChannelType.Event)
                    {

                        un = System.Text.Encoding.UTF8.GetBytes(ux90Channel.LCDUnit ?? string.Empty);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88A1, (uint)un.Length, un);

                        un = UtilityMethods.ConvertFloatToBytes(ux90Channel.EventValue);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8819, (uint)un.Length, un);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88A6, (uint)un.Length, un);

                        un = System.Text.Encoding.UTF8.GetBytes(ux90Channel.ChannelUnit ?? string.Empty);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8821, (uint)un.Length, un);

                        un = UtilityMethods.ConvertShortToBytes(ux90Channel.LockOutTime);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8894, (uint)un.Length, un);
                    }

                    // Pulse channels write their scale, maximum frequency, lockout time and LCD
                    // unit. None of these tags is written for Runtime channels.
                    if (ux90Channel.UX90ChannelType == UX90ChannelType.Pulse)
                    {
                        un = UtilityMethods.ConvertFloatToBytes(ux90Channel.LCDScale);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88A6, (uint)un.Length, un);

                        un = UtilityMethods.ConvertFloatToBytes(ux90Channel.MaxPulseFrequency);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x889F, (uint)un.Length, un);

                        un = UtilityMethods.ConvertShortToBytes(ux90Channel.LockOutTime);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8894, (uint)un.Length, un);

                        un = System.Text.Encoding.UTF8.GetBytes(ux90Channel.LCDUnit ?? string.Empty);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88A1, (uint)un.Length, un);

                    }
                }
            }
        }

        /// <summary>
        /// Builds the relaunch payload: byte 0x01, an action-count byte, then 8-byte commands. USB
        /// Phoenix loggers take the count from the stored RelaunchCommands bytes (for example, 24
        /// bytes gives 3) and pass those bytes through unchanged. Other models use a count of 2,
        /// plus one when the model allows more than one interval, and then generate three commands.
        /// For model 2341 the count is 3 and the payload is 26 bytes. Any exception is logged and
        /// null is returned.
        /// </summary>
        private byte[] PrepareRelaunchCommandsTagData(Device telnotroDevice)
        {
            var loggerTotalActions = 2;
            var relaunchCommands = _onsetDevice.Properties.RelaunchCommands?.Value;

            if (UtilityMethods.IsUSBPhoenixLogger(telnotroDevice.Properties.ModelNumber.Value))
            {
                loggerTotalActions = relaunchCommands.Length / 8;
            }

            if (GetMaxNumberOfIntervalsForUsbLoggers(_onsetDevice.Properties.ModelNumber.Value) > 1)
            {
                loggerTotalActions++;
            }

            try
            {
                byte[] relaunchCommandsByteArray;

                // The stream is disposed when the try block exits, on both success and exception
                // paths. The Phoenix branch never writes to it.
                using var relaunchCommandsMemoryStream = new MemoryStream();

                if (UtilityMethods.IsUSBPhoenixLogger(telnotroDevice.Properties.ModelNumber.Value))
                {
                    var array = new List<byte> { 0x01, (byte)loggerTotalActions };
                    array.AddRange(relaunchCommands);
                    relaunchCommandsByteArray = array.ToArray();
                }
                else
                {
                    relaunchCommandsMemoryStream.WriteByte(0x01);
                    relaunchCommandsMemoryStream.WriteByte((byte)loggerTotalActions); //Total actions 2, SetChannels and NewInterval

                    // chANIndex is the bit position in the channel mask and advances only for
                    // non-derived channels, so a derived channel shares the bit of the channel
                    // before it. For example, a raw channel, then a derived one, then a raw one,
                    // all enabled and logging, get positions 0, 0 and 1, giving the mask 0b11.
                    int chANIndex = -1;
                    var setChannels = (short)0;

                    foreach (var groupIndexChannel in UtilityMethods.GetOrderedChannelsByOrdinal(_onsetDevice.Properties.Channels))
                    {
                        if (!groupIndexChannel.IsDerived)
                            chANIndex = chANIndex + 1;

                        if (groupIndexChannel.ChannelEnabled && groupIndexChannel.IsLoggingEnabled)
                        {
                            var tempVal = (short)0;
                            // This is 1 shifted left by the channel's bit position. It is OR'd
                            // into the mask only when the channel is both enabled and logging.
                            tempVal = (short)((tempVal | 0x01) << chANIndex);
                            setChannels = (short)(setChannels | tempVal);
                        }
                    }

                    CommandSETCHAN cSetChannel = new CommandSETCHAN(_logger, setChannels);
                    // Each command contributes exactly its first 8 CommandBytes, which keeps the
                    // payload in 8-byte command slots after the two-byte prefix.
                    relaunchCommandsMemoryStream.Write(cSetChannel.CommandBytes, 0, 8);

                    // The sensor command is given a zero-filled 7-byte alarm array, and the
                    // interval command is built with all three arguments zero.
                    byte[] alarmBytes = new byte[7];
                    CommandSETSENS cSetSensor = new CommandSETSENS(_logger, alarmBytes);
                    relaunchCommandsMemoryStream.Write(cSetSensor.CommandBytes, 0, 8);

                    CommandNEWINTVL newInterval = new CommandNEWINTVL(_logger, 0, 0, 0);
                    relaunchCommandsMemoryStream.Write(newInterval.CommandBytes, 0, 8);

                    relaunchCommandsByteArray = relaunchCommandsMemoryStream.ToArray();
                }

                return relaunchCommandsByteArray;
            }
            catch (Exception ex)
            {
                // Errors are logged only at Debug level here. The caller's Length access on the
                // null result then produces its own logged error.
                _logger.Debug($"Error while creating Relaunch commands: {ex}");
            }

            return null;
        }

        /// <summary>
        /// Runs only for UX90 loggers, and only if some channel has ConfiguredSensorId 168 and
        /// logging enabled; the first such channel is used. Each kWh model, then each pulse model,
        /// becomes a nested section (0x8864, 0x8888 … 0x8811) of string tags. The enabled outputs
        /// of each model are also registered as derived channels on the device through
        /// AddKwhPulseDAChannel.
        /// </summary>
        protected override void ProcessDATags(ref int iHeaderIndex)
        {
            if (UtilityMethods.IsUX90Logger(_onsetDevice.Properties.ModelNumber.Value))
            {
                var accumulatingChannel =
                    _onsetDevice.Properties.Channels.FirstOrDefault(x => x.Value.ConfiguredSensorId == 168 && x.Value.IsLoggingEnabled);

                // Derived channel indices start just past the channel count read here, once, and
                // rise by one per added channel across both loops. For example, with 4 channels, a
                // kWh model with energy and cost enabled takes 5 and 6, and the next pulse model
                // takes 7.
                var scalingDerivedChannelIndex = _onsetDevice.Properties.Channels.Count + 1;

                if (accumulatingChannel != null &&
                    _onsetDevice.Properties.KwhScalingAssistantModelList != null &&
                    _onsetDevice.Properties.KwhScalingAssistantModelList.Value != null &&
                    _onsetDevice.Properties.KwhScalingAssistantModelList.Value.Count > 0)
                {
                    foreach (var kwhScalingAssistantModel in _onsetDevice.Properties.KwhScalingAssistantModelList.Value)
                    {
                        try
                        {
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8864);

                            // Start new section of tags
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8888);

                            byte[] un = System.Text.Encoding.UTF8.GetBytes(kwhScalingAssistantModel.DA_ID_KWH ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8865, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(kwhScalingAssistantModel.DA_RAWSERIES ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8866, (uint)un.Length, un);

                            // A missing serial number property is written as a zero-length tag
                            // here. The 0x882A tag two lines below reads the serial number value
                            // directly.
                            un = System.Text.Encoding.UTF8.GetBytes(_onsetDevice.Properties.SerialNumber?.Value ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8867, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes("1"); // Is intentionally hard-coded
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8868, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(_onsetDevice.Properties.SerialNumber.Value + ".2.1");
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x882A, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(kwhScalingAssistantModel.DA_KWHVERSION ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8869, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(kwhScalingAssistantModel.Params ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x886B, (uint)un.Length, un);

                            // In a kWh model every series name gets its own 0x886A tag. A pulse
                            // model has a single series name string.
                            if(kwhScalingAssistantModel.DA_SERIESNAME.Count > 0)
                            {
                                foreach(string x in kwhScalingAssistantModel.DA_SERIESNAME)
                                {
                                    un = System.Text.Encoding.UTF8.GetBytes(x ?? string.Empty);
                                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x886A, (uint)un.Length, un);
                                }
                            }


                            // Each enabled output adds one derived channel and uses up one index;
                            // disabled outputs use none. All three are attached to the
                            // accumulating channel found above.
                            if(kwhScalingAssistantModel.IsEnergyInkWhEnabled)
                            {
                                UtilityMethods.AddKwhPulseDAChannel(_onsetDevice, accumulatingChannel.Value,
                                    "DA_Energy",
                                    scalingDerivedChannelIndex++,
                                    kwhScalingAssistantModel.EnergyInkWhSeriesName,
                                    USBXfer.TransferType.Energy,
                                    kwhScalingAssistantModel);
                            }

                            if (kwhScalingAssistantModel.IsAveragePowerEnabled)
                            {
                                UtilityMethods.AddKwhPulseDAChannel(_onsetDevice, accumulatingChannel.Value,
                                    "DA_AverageEnergy",
                                    scalingDerivedChannelIndex++,
                                    kwhScalingAssistantModel.AveragePowerSeriesName,
                                    USBXfer.TransferType.AverageEnergy,
                                    kwhScalingAssistantModel);
                            }

                            if (kwhScalingAssistantModel.IsUsageCostEnabled)
                            {
                                UtilityMethods.AddKwhPulseDAChannel(_onsetDevice, accumulatingChannel.Value,
                                    "DA_COST",
                                    scalingDerivedChannelIndex++,
                                    kwhScalingAssistantModel.UsageCostSeriesName,
                                    USBXfer.TransferType.Cost,
                                    kwhScalingAssistantModel);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure part-way through a model is logged by its identifier. The
                            // loop then moves on to the next model, keeping any tags already
                            // written for this one.
                            _logger.Error($"{nameof(ProcessDATags)}: " +
                                                $"Caught exception {ex.Message} on KwhScalingAssistantModel {kwhScalingAssistantModel.DA_ID_KWH}");
                        }

                        // This sits outside the try, so every opened section still gets its
                        // closing 0x8811 even when building the model failed.
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8811);
                    }
                }

                if (accumulatingChannel != null &&
                    _onsetDevice.Properties.PulseScalingAssistantModelList != null &&
                    _onsetDevice.Properties.PulseScalingAssistantModelList.Value != null &&
                    _onsetDevice.Properties.PulseScalingAssistantModelList.Value.Count > 0)
                {
                    foreach (var pulseScalingAssistantModel in _onsetDevice.Properties.PulseScalingAssistantModelList.Value)
                    {
                        try
                        {
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8864);

                            // Start new section of tags
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8888);

                            byte[] un = System.Text.Encoding.UTF8.GetBytes(pulseScalingAssistantModel.DA_ID_PULSE ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8865, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(pulseScalingAssistantModel.DA_RAWSERIES ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8866, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(_onsetDevice.Properties.SerialNumber?.Value ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8867, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes("1"); // Is intentionally hard-coded
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8868, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(_onsetDevice.Properties.SerialNumber.Value + ".2.1");
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x882A, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(pulseScalingAssistantModel.DA_PULSEVERSION ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8869, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(pulseScalingAssistantModel.Params ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x886B, (uint)un.Length, un);

                            un = System.Text.Encoding.UTF8.GetBytes(pulseScalingAssistantModel.DA_SERIESNAME ?? string.Empty);
                            iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x886A, (uint)un.Length, un);

                            // Every pulse model adds exactly one derived channel, passing null for
                            // the kWh model argument that the kWh loop fills.
                            UtilityMethods.AddKwhPulseDAChannel(_onsetDevice, accumulatingChannel.Value,
                                    "DA_PulseScaling",
                                    scalingDerivedChannelIndex++,
                                    pulseScalingAssistantModel.ResultantSeries,
                                    USBXfer.TransferType.PulseScaling,
                                    null,
                                    pulseScalingAssistantModel);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error($"{nameof(ProcessDATags)}: " +
                                                $"Caught exception {ex.Message} on PulseScalingAssistantModel {pulseScalingAssistantModel.DA_ID_PULSE}");
                        }

                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8811);
                    }
                }
            }
        }

        /// <summary>
        /// For a UX90 channel, its own ConfiguredSensorId is used. Any other model, or a channel
        /// that is not a UX90Channel, falls back to the base lookup.
        /// </summary>
        protected override short GetConfiguredSensorIdForChannel(IChannel channel)
        {
            if (UtilityMethods.IsUX90Logger(_onsetDevice.Properties.ModelNumber.Value))
            {
                var ux90Channel = channel as UX90Channel;
                if (ux90Channel != null)
                {
                    return ux90Channel.ConfiguredSensorId;
                }
            }
            return base.GetConfiguredSensorIdForChannel(channel);
        }

        protected override bool ShouldWriteChannelName(IChannel channel)
        {
            // UX90 loggers skip the generic channel name. Their label goes out as the 0x88B5 tag
            // in ProcessChannelSpecificProperties instead.
            return !UtilityMethods.IsUX90Logger(_onsetDevice.Properties.ModelNumber.Value);
        }
        
        protected override bool ShouldWriteAlarmProperties()
        {
            // Alarm properties are suppressed for U-series and UX120 loggers and written for every
            // other model.
            return !UtilityMethods.IsUSeriesLogger(_onsetDevice.Properties.ModelNumber.Value) && !UtilityMethods.IsUX120Logger(_onsetDevice.Properties.ModelNumber.Value);
        }

        protected override bool ProcessOptionalTagsForNonUSBShuttleLoggers(ref int iHeaderIndex)
        {
            // Only reports whether the device type is Shuttle or USB. It writes no tags and leaves
            // iHeaderIndex unchanged.
            return _onsetDevice.Properties.DeviceType.Value.IsEqualsToAny(DeviceType.Shuttle, DeviceType.USB);
        }

        /// <summary>
        /// Builds the 29-byte shuttle info payload with multi-byte fields big-endian. In order:
        /// version, format version, launch count (2 bytes), start time (4), delay (3), interval
        /// (2), start-of-data placeholder (2, at offset 13), time zone offset (4), DST flag, device
        /// size (4), options byte, bits per raw measurement, total bits per sample, battery offset
        /// and battery type. It also stores the payload on the device and returns it with the
        /// placeholder's offset, or (0, null) on any exception.
        /// </summary>
        private (int shuttleFieldStartIndex, byte[] shuttleInfo) PrepareShuttleInfoTagData()
        {
            try
            {
                byte[] shuttleInfo;
                int shuttleFieldStartIndex;
                using (var shuttleInfoMemoryStream = new MemoryStream())
                {
                    shuttleInfoMemoryStream.WriteByte(0x01); //Version
                    shuttleInfoMemoryStream.WriteByte(0x00); //Format Version

                    byte[] tempBytes;
                    // On a little-endian host, writing element 1 before element 0 gives big-endian
                    // order. For example, a launch count of 258 becomes 0x01 then 0x02. Counts
                    // above 65535 keep only their low 16 bits.
                    tempBytes = BitConverter.GetBytes((ushort)_onsetDevice.Properties.LaunchCount.Value); //Launch count 
                    shuttleInfoMemoryStream.WriteByte(tempBytes[1]);
                    shuttleInfoMemoryStream.WriteByte(tempBytes[0]);

                    var startTime = _onsetDevice.Properties.StartTime.Value;

                    if (_onsetDevice.Properties.StartType.Value == StartType.OnDate ||
                        _onsetDevice.Properties.StartType.Value == StartType.NextLoggingInterval)
                    {
                        var launchDelay = (_onsetDevice.Property<int>("Delay").Value) * 1000;
                        startTime.AddMilliseconds(startTime.Millisecond - launchDelay);
                    }

                    // The start time is converted to the 4-byte seconds value written just below,
                    // most significant byte first.
                    int timeInSeconds = CalculateHWSTime(startTime);

                    shuttleInfoMemoryStream.WriteByte((byte)((timeInSeconds >> 24) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)((timeInSeconds >> 16) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)((timeInSeconds >> 8) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)(timeInSeconds & 0xFF));

                    //launch delay
                    var delay = _onsetDevice.Property<int>("Delay") == null ? 1 : _onsetDevice.Property<int>("Delay").Value;
                    // Only the low 24 bits of the delay are written: 70000 becomes 0x01, 0x11,
                    // 0x70. A missing Delay property is written as 1.
                    shuttleInfoMemoryStream.WriteByte((byte)((delay >> 16) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)((delay >> 8) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)(delay & 0xFF));

                    var isMultirateLogger = _onsetDevice.Properties.MultiRateLoggingIntervals?.Value;
                    
                    int loggingInterval;
                    // Models 2345, 297 and 336 and USB Phoenix loggers use the single
                    // LoggingInterval. Every other model takes the last multi-rate interval, or
                    // 3600 seconds when the list is null or empty or its first interval is zero.
                    if (_onsetDevice.Properties.ModelNumber.Value.IsEqualsToAny((short)2345, (short)297, (short)336) ||
                        _onsetDevice.Properties.ModelNumber.Value.IsUSBPhoenixLogger())
                    {
                        loggingInterval = (int)_onsetDevice.Properties.LoggingInterval.Value.TotalSeconds;
                    }
                    else
                    {
                        if (isMultirateLogger == null || isMultirateLogger.Count == 0 || isMultirateLogger[0].Interval.TotalSeconds == 0)
                        {
                            loggingInterval = 3600;
                        }
                        else
                        {
                            loggingInterval = (int)isMultirateLogger[isMultirateLogger.Count - 1].Interval.TotalSeconds;
                        }
                    }

                    // Only 16 bits are stored, so an interval of 70000 s is written as 4464.
                    ushort Interval = (ushort)(loggingInterval & 0xFFFF);
                    shuttleInfoMemoryStream.WriteByte((byte)((Interval >> 8) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)(Interval & 0xFF));

                    //Offset from start of shuttle data to first measurement
                    shuttleFieldStartIndex = (int) shuttleInfoMemoryStream.Position;
                    var startDataFieldValue = _onsetDevice.Properties.StartOfData.Value;

                    // These two zero bytes are the start-of-data field recorded just above.
                    // FinalizeHeader overwrites them once the header length is known.
                    shuttleInfoMemoryStream.WriteByte(0);
                    shuttleInfoMemoryStream.WriteByte(0);

                    shuttleInfoMemoryStream.WriteByte((byte)((_onsetDevice.Properties.StartTimezoneOffset.Value >> 24) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)((_onsetDevice.Properties.StartTimezoneOffset.Value >> 16) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)((_onsetDevice.Properties.StartTimezoneOffset.Value >> 8) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)(_onsetDevice.Properties.StartTimezoneOffset.Value & 0xFF));

                    // A null DST value compares unequal to true, so it is written as 0.
                    shuttleInfoMemoryStream.WriteByte((byte)(_onsetDevice.Properties.StartTimezoneIsDST.Value == true ? 1 : 0));

                    shuttleInfoMemoryStream.WriteByte((byte)((_onsetDevice.Properties.DeviceSize.Value >> 24) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)((_onsetDevice.Properties.DeviceSize.Value >> 16) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)((_onsetDevice.Properties.DeviceSize.Value >> 8) & 0xFF));
                    shuttleInfoMemoryStream.WriteByte((byte)(_onsetDevice.Properties.DeviceSize.Value & 0xFF));

                    // Each step shifts the earlier bits left, which leaves bit 3 set for
                    // non-metric display, bit 2 for more than one multi-rate interval, bit 1 for a
                    // field-replaceable battery, and bit 0 for ASCIIRD support. For example, a
                    // metric non-Phoenix logger with two intervals gives 0b0101, which is 5. Bits
                    // 1 and 0 come from complementary checks, so exactly one of them is set.
                    byte encodedOptions = 0;
                    encodedOptions = (byte)(((_onsetDevice.Properties.DisplayInMetric.Value ? 0 : 1) << 1) | encodedOptions); // Display in Metric
                    encodedOptions = (byte)((encodedOptions + (((isMultirateLogger == null || isMultirateLogger.Count <= 1) ? 0 : 1) & 1)) << 1); // MultiRate Logger
                    encodedOptions = (byte)((encodedOptions + ((IsBatteryFieldReplaceableForUsbLogger(_onsetDevice.Properties.ModelNumber.Value) ? 1 : 0) & 1)) << 1); // Battery field replaceable
                    encodedOptions = (byte)(encodedOptions + (IsASCIIRDSupported(_onsetDevice.Properties.ModelNumber.Value) ? 1 : 0)); // ASCIIRD supported
                    shuttleInfoMemoryStream.WriteByte(encodedOptions);

                    // The first channel in ordinal order that is logging and is not an Event
                    // sensor sets the raw measurement width. A UX90 channel uses its
                    // ChannelBitSize and any other channel uses ChannelSpec.DataBitSize. When no
                    // channel qualifies, 0 is written.
                    IChannel accummulatingChannel = null;

                    var orderedChannels = UtilityMethods.GetOrderedChannelsByOrdinal(_onsetDevice.Properties.Channels);
                    for(int i = 0; i < orderedChannels.Count; i++)
                    {
                        var channel = orderedChannels[i];
                        if (channel != null)
                        {
                            if (channel.IsLoggingEnabled && channel.SensorSpec.SensorType != SensorType.Event)
                            {
                                accummulatingChannel = channel;
                                break;
                            }
                        }
                    }

                    byte numberOfBitsPerRawMeasurement;
                    if (accummulatingChannel != null)
                    {
                        if (accummulatingChannel is UX90Channel u90channel)
                        {
                            numberOfBitsPerRawMeasurement = (byte)u90channel.ChannelBitSize;
                        }
                        else numberOfBitsPerRawMeasurement = (byte)accummulatingChannel.ChannelSpec.DataBitSize;
                    }
                    else
                    {
                        numberOfBitsPerRawMeasurement = 0;
                    }

                    shuttleInfoMemoryStream.WriteByte((byte)(numberOfBitsPerRawMeasurement & 0xFF));

                    // These defaults remain when no non-derived battery channel exists: offset 0
                    // and the standard battery type.
                    byte batteryOffset = 0x00;
                    var batteryType = (byte)UsbLoggerBatteryType.STANDARD_BATTERY_TYPE;
                    int totalSizeInBits = 0, totalBitsPerSample = 0;

                    for(int i = 0; i < orderedChannels.Count; i++)
                    {
                        var channel = orderedChannels[i];
                        if (channel != null)
                        {
                            if (!channel.IsDerived)
                            {
                                if (channel.SensorSpec.SensorType == SensorType.Battery)
                                {
                                    // The battery offset is the bit total of all earlier
                                    // non-derived channels, enabled or not. For example, 12-bit
                                    // and 12-bit channels before the battery give 24. Only the low
                                    // 8 bits are kept.
                                    batteryOffset = (byte)(totalSizeInBits & 0xFF);
                                    batteryType = (byte)GetBatteryTypeOfUsbLogger(_onsetDevice.Properties.ModelNumber.Value);
                                }

                                totalSizeInBits += channel.ChannelSpec.DataBitSize;

                                if (channel.IsLoggingEnabled)
                                {
                                    // A logging UX90 channel adds its ChannelBitSize whatever its
                                    // sensor type, including Event. Other channels add their
                                    // DataBitSize only when they are not Event sensors.
                                    if(channel is UX90Channel u90Channel)
                                    {
                                        totalBitsPerSample += (short)u90Channel.ChannelBitSize;
                                        continue;
                                    }

                                    if (channel.IsLoggingEnabled && channel.SensorSpec.SensorType != SensorType.Event)
                                    {
                                        totalBitsPerSample += channel.ChannelSpec.DataBitSize;
                                    }
                                }
                            }
                        }
                    }

                    // Only the low 8 bits of the per-sample total fit in this byte.
                    shuttleInfoMemoryStream.WriteByte((byte)(totalBitsPerSample & 0xFF));
                    shuttleInfoMemoryStream.WriteByte(batteryOffset);
                    shuttleInfoMemoryStream.WriteByte(batteryType);

                    shuttleInfo = shuttleInfoMemoryStream.ToArray();

                    // The payload is also stored on the device, so callers see the same bytes as
                    // the header.
                    _onsetDevice.Properties.SetValue(nameof(_onsetDevice.Properties.ShuttleInfo),
                        shuttleInfo);
                }

                return (shuttleFieldStartIndex, shuttleInfo);
            }
            catch (Exception ex)
            {
                _logger.Debug($"Error while creating Shuttle Info: {ex}");
            }

            return (0, null);
        }

        /// <summary>
        /// Counts whole seconds since 1970-01-01 and then subtracts a fixed 946684800, truncating
        /// fractions. For example, a date 946684900 seconds after 1970 gives 100. DateTime
        /// subtraction compares raw ticks, so the argument's Kind has no effect on the result.
        /// </summary>
        private int CalculateHWSTime(DateTime calLaunchDate)
        {            
            return (int)((long)(calLaunchDate - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds - 946684800L);
        }

        private bool IsBatteryFieldReplaceableForUsbLogger(short modelNumber)
        {
            // Only USB Phoenix models report a field-replaceable battery; this sets bit 1 of the
            // shuttle info options byte.
            return modelNumber.IsUSBPhoenixLogger();
        }

        private bool IsASCIIRDSupported(short modelNumber)
        {
            // Exactly the opposite of the battery check above, so every non-Phoenix model sets bit
            // 0 of the options byte.
            return !modelNumber.IsUSBPhoenixLogger();
        }

        /// <summary>
        /// Values cast to a byte and written as the last byte of the shuttle info payload.
        /// </summary>
        private enum UsbLoggerBatteryType
        {
            STANDARD_BATTERY_TYPE = 0x01,
            OTTER_GB_BATTERY_TYPE = 3,
            CONDUCTIVITY_BATTERY_TYPE = 5,
            LITHIUM_COIN_BATTERY_TYPE = 0x09,
            AA_DUAL_CELL_BATTERY_TYPE = 12
        };

        /// <summary>
        /// Maps a model number to the battery type byte. Any model not listed, like the explicit
        /// case 2341, gets the standard type. It is consulted only when a non-derived battery
        /// channel is present.
        /// </summary>
        private int GetBatteryTypeOfUsbLogger(short modelNumber)
        {
            switch (modelNumber)
            {
                case 2315:
                case 2314:
                case 2318:
                case 2317:
                case 2348:
                case 2347:
                case 2346:
                    return (int)UsbLoggerBatteryType.OTTER_GB_BATTERY_TYPE;

                case 2341:
                    return (int)UsbLoggerBatteryType.STANDARD_BATTERY_TYPE;

                case 2342:
                case 2344:
                case 2345:
                    return (int)UsbLoggerBatteryType.CONDUCTIVITY_BATTERY_TYPE;
                case 4360:
                case 4392:
                case 4361:
                case 4099:
                case 4359:
                case 4391:
                case 4393:
                case 4131:
                    return (int)UsbLoggerBatteryType.LITHIUM_COIN_BATTERY_TYPE;
                case 4102:
                    return (int)UsbLoggerBatteryType.AA_DUAL_CELL_BATTERY_TYPE;

                default:
                    return (int)UsbLoggerBatteryType.STANDARD_BATTERY_TYPE;

            }
        }

        /// <summary>
        /// Ten listed models allow 8 intervals and all others allow 1; model 2345 is listed but
        /// returns the same as the default. The only caller adds a relaunch action when the result
        /// is above 1.
        /// </summary>
        private int GetMaxNumberOfIntervalsForUsbLoggers(short modelNumber)
        {
            switch (modelNumber)
            {
                case 2314:
                case 2315:
                case 2317:
                case 2318:
                case 2341:
                case 2342:
                case 2344:
                case 2346:
                case 2347:
                case 2348:
                    return 8;
                case 2345:
                    return 1;
                default:
                    return 1;
            }
        }
    }
}
