/*
 * Decodes the tagged header of serial HOBO loggers into device properties and serial channel
 * fields. SerialHOBOHeaderTag overrides HOBOHeaderTag hooks: ProcessLoggerSpecificTag gets one tag
 * at a time with the header bytes and bHeaderIndex, which the nested readers treat as the end of
 * that tag, writes what it knows into onsetDevice.Properties and returns false for other numbers.
 * TAG_LAUNCH_PARAMS_DATA is read as a fixed-offset record by GetLaunchParamsTags, while each
 * TAG_SENSOR holds a run of subtags that GetSerialChannelTags copies onto one SerialChannel before
 * interchangeable ports get a sensor spec and transfer. Sensor tags are matched to channels by a
 * ref ordinal that advances once per sensor tag, and the instance flag they set drives
 * ShouldStopParsingOnEOF.
 */
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text;
using static LorraVex.HOBO.HOBOHeaderTag;

namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// HeaderTag class for Serial HOBO devices.
    /// </summary>
    public class SerialHOBOHeaderTag : HOBOHeaderTag
    {
        /// <summary>
        /// Tag numbers of the serial header, the small decimal set (kTAG_TAG_* in Definitions).
        /// TAG_SENSOR and TAG_END hide the 0x88xx numbers of the base class.
        /// </summary>
        public const int TAG_SERIAL_NUMBER = Definitions.kTAG_TAG_SERIAL_NUMBER;
        public const int TAG_FIRMVERS = Definitions.kTAG_TAG_FIRMVERS;
        public const int TAG_BEHAVIOR = Definitions.kTAG_TAG_BEHAVIOR;
        public const int TAG_PROGRAM = Definitions.kTAG_TAG_PROGRAM;
        public const int TAG_MEMORY_SIZE = Definitions.kTAG_TAG_MEMORY_SIZE;
        public const int TAG_LAUNCH_COUNT_SERIAL = Definitions.kTAG_TAG_LAUNCH_COUNT_SERIAL;
        public const int TAG_USER_AREA_START = Definitions.kTAG_TAG_USER_AREA_START;
        public const int TAG_DATA_START = Definitions.kTAG_TAG_DATA_START;
        public const int TAG_DESCRIPTION = Definitions.kTAG_TAG_DESCRIPTION;
        public const int TAG_LXLITE_STREAM = Definitions.kTAG_TAG_LXLITE_STREAM;
        public const int TAG_LAUNCH_PARAMS_DATA = Definitions.kTAG_TAG_LAUNCH_PARAMS_DATA;
        public const int TAG_HEADER_REVISION = Definitions.kTAG_TAG_HEADER_REVISION;
        public const int TAG_SAMPLE_BITS = Definitions.kTAG_TAG_SAMPLE_BITS;
        public const int TAG_CREATION_DATE_SERIAL = Definitions.kTAG_TAG_CREATION_DATE_SERIAL;
        public const int TAG_MODIFICATION_DATE = Definitions.kTAG_TAG_MODIFICATION_DATE;
        public const int TAG_DESIGN_LIMITS = Definitions.kTAG_TAG_DESIGN_LIMITS;
        public const int TAG_PRECONVERTER = Definitions.kTAG_TAG_PRECONVERTER;
        public new const int TAG_SENSOR = Definitions.kTAG_TAG_SERIALSENSOR;
        public const int TAG_OBUS_BEHAVIOR = Definitions.kTAG_TAG_OBUS_BEHAVIOR;
        public const int TAG_OBUS_REVISION = Definitions.kTAG_TAG_OBUS_REVISION;
        public const int TAG_PRODUCT_PART = Definitions.kTAG_TAG_PRODUCT_PART;
        public const int TAG_PRODUCT_NAME = Definitions.kTAG_TAG_PRODUCT_NAME;
        public const int TAG_LP_USER_NOTES = LorraVex.Sensors.Xfer.RXXfer.Data.XferDataSmartSensor.TAG_LP_USER_NOTES;
        public const int TAG_LP_LAUNCHING_USER = Definitions.kTAG_TAG_LP_LAUNCHING_USER;
        public const int TAG_LP_LOCATION = Definitions.kTAG_TAG_LP_LOCATION;
        public const int TAG_INTERFACE = Definitions.kTAG_TAG_INTERFACE;
        public const int TAG_SUBSENSOR_NUMBER = Definitions.kTAG_TAG_SUBSENSOR_NUMBER;

        /// <summary>
        /// The serial header ends with tag 255 (see HOBOHeaderTag.IsKnownTag).
        /// </summary>
        public new const int TAG_END = 255;

        /// <summary>
        /// No file of the project gives the numbers of these three tags; they are assigned here,
        /// apart from every number of both tag sets.
        /// </summary>
        public const int TAG_SEQ_COMMAND_LIST = 0x8200;
        public const int TAG_LAUNCH_TEMPLATE = 0x8201;
        public const int TAG_USER_AREA_TEMPLATE = 0x8202;

        /// <summary>
        /// Descriptors for the serial tag numbers, keyed by number, each giving a name, a property
        /// name and a value type. The initializer calls Add, so two entries with the same number
        /// make type initialization throw.
        /// </summary>
        public static Dictionary<int, HOBOHeaderTag> m_serialKnownTagList = new()
            {
                {TAG_SERIAL_NUMBER, new HOBOHeaderTag("TAG_SERIAL_NUMBER", TAG_SERIAL_NUMBER, "SerialNumber", PropertyValueType.Int32) },
                {TAG_FIRMVERS, new HOBOHeaderTag("TAG_FIRMVERS", TAG_FIRMVERS, "FirmwareVersion", PropertyValueType.Byte) },
                { TAG_BEHAVIOR, new HOBOHeaderTag("TAG_BEHAVIOR", TAG_BEHAVIOR, "Behavior", PropertyValueType.Byte) },
                {TAG_PROGRAM, new HOBOHeaderTag("TAG_PROGRAM", TAG_PROGRAM, "Program", PropertyValueType.Byte) },
                { TAG_SEQ_COMMAND_LIST, new HOBOHeaderTag("TAG_SEQ_COMMAND_LIST", TAG_SEQ_COMMAND_LIST, "SequenceCommandList", PropertyValueType.ByteStream)},
                { TAG_MEMORY_SIZE, new HOBOHeaderTag("TAG_MEMORY_SIZE", TAG_MEMORY_SIZE, "MemorySize", PropertyValueType.Int16)},
                {TAG_LAUNCH_COUNT_SERIAL, new HOBOHeaderTag("TAG_LAUNCH_COUNT_SERIAL", TAG_LAUNCH_COUNT_SERIAL, "LaunchCountSerial", PropertyValueType.Int16)},
                {TAG_USER_AREA_START, new HOBOHeaderTag("TAG_USER_AREA_START", TAG_USER_AREA_START, "UserAreaStart", PropertyValueType.Int32)},
                {TAG_DATA_START, new HOBOHeaderTag("TAG_DATA_START", TAG_DATA_START, "DataStart", PropertyValueType.Int32)},
                {TAG_LXLITE_STREAM,new HOBOHeaderTag("TAG_LXLITE_STREAM", TAG_LXLITE_STREAM, "LXLiteStream", PropertyValueType.ByteStream)},
                {TAG_LAUNCH_TEMPLATE,new HOBOHeaderTag("TAG_LAUNCH_TEMPLATE", TAG_LAUNCH_TEMPLATE, "LaunchTemplate", PropertyValueType.Int32)},
                { TAG_LAUNCH_PARAMS_DATA, new HOBOHeaderTag("TAG_LAUNCH_PARAMS_DATA", TAG_LAUNCH_PARAMS_DATA, "LaunchParamsData", PropertyValueType.ByteStream)},
                {TAG_HEADER_REVISION, new HOBOHeaderTag("TAG_HEADER_REVISION", TAG_HEADER_REVISION, "HeaderRevision", PropertyValueType.Byte)},
                {TAG_DESCRIPTION, new HOBOHeaderTag("TAG_DESCRIPTION", TAG_DESCRIPTION, "Description", PropertyValueType.String)},
                {TAG_SAMPLE_BITS, new HOBOHeaderTag("TAG_SAMPLE_BITS", TAG_SAMPLE_BITS, "SampleBits", PropertyValueType.Byte)},
                {TAG_CREATION_DATE_SERIAL, new HOBOHeaderTag("TAG_CREATION_DATE_SERIAL", TAG_CREATION_DATE_SERIAL, "CreationDate", PropertyValueType.DateOnly)},
                {TAG_MODIFICATION_DATE, new HOBOHeaderTag("TAG_MODIFICATION_DATE", TAG_MODIFICATION_DATE, "ModificationDate", PropertyValueType.DateOnly)},
                { TAG_DESIGN_LIMITS, new HOBOHeaderTag("TAG_DESIGN_LIMITS", TAG_DESIGN_LIMITS, "DesignLimits", PropertyValueType.Vector2)},
                {TAG_PRECONVERTER, new HOBOHeaderTag("TAG_PRECONVERTER", TAG_PRECONVERTER, "PreConverter", PropertyValueType.Byte)},
                {TAG_SENSOR,new HOBOHeaderTag("TAG_SENSOR", TAG_SENSOR, "Sensor", PropertyValueType.ByteStream) },
                {TAG_OBUS_BEHAVIOR,new HOBOHeaderTag("TAG_OBUS_BEHAVIOR", TAG_OBUS_BEHAVIOR, "ObusBehavior", PropertyValueType.Byte) },
                {TAG_OBUS_REVISION, new HOBOHeaderTag("TAG_OBUS_REVISION", TAG_OBUS_REVISION, "ObusRevision", PropertyValueType.Byte)},
                { TAG_PRODUCT_PART, new HOBOHeaderTag("TAG_PRODUCT_PART", TAG_PRODUCT_PART, "ProductPart", PropertyValueType.String) },
                {TAG_PRODUCT_NAME,new HOBOHeaderTag("TAG_PRODUCT_NAME", TAG_PRODUCT_NAME, "ProductName", PropertyValueType.String)},
                {TAG_LP_USER_NOTES, new HOBOHeaderTag("TAG_LP_USER_NOTES", TAG_LP_USER_NOTES, "LpUserNotes", PropertyValueType.String)},
                {TAG_LP_LAUNCHING_USER, new HOBOHeaderTag("TAG_LP_LAUNCHING_USER", TAG_LP_LAUNCHING_USER, "LpLaunchingUser", PropertyValueType.String)},
                {TAG_LP_LOCATION, new HOBOHeaderTag("TAG_LP_LOCATION", TAG_LP_LOCATION, "LpLocation", PropertyValueType.ByteStream)},
                {TAG_USER_AREA_TEMPLATE, new HOBOHeaderTag("TAG_USER_AREA_TEMPLATE", TAG_USER_AREA_TEMPLATE, "UserAreaTemplate", PropertyValueType.ByteStream)},
                {TAG_INTERFACE, new HOBOHeaderTag("TAG_INTERFACE", TAG_INTERFACE, "Interface", PropertyValueType.Byte)},
                {TAG_SUBSENSOR_NUMBER, new HOBOHeaderTag("TAG_SUBSENSOR_NUMBER", TAG_SUBSENSOR_NUMBER, "SubSensorNumber", PropertyValueType.Byte)},
                { TAG_END, new HOBOHeaderTag("TAG_END", TAG_END, "End", PropertyValueType.Nan) }
            };

        /// <summary>
        /// Set once this instance has taken a TAG_SENSOR, even one whose processing then fails;
        /// ShouldStopParsingOnEOF returns it.
        /// </summary>
        private bool IsSensorTagParsed = false;

        public SerialHOBOHeaderTag()
            : base()
        {
        }

        /// <summary>
        /// This routine parses the LaunchParamsData tags.
        /// </summary>
        /// <param name="onsetDevice">The device.</param>
        /// <param name="byteArray">The header byte array.</param>
        /// <param name="headerIndex">The header index.</param>
        /// <param name="_logger">The logger.</param>
        /// <param name="tagFullLength">The tag length.</param>
        private static void GetLaunchParamsTags(LorraVex.Devices.Device onsetDevice, byte[] byteArray, uint headerIndex, Logs.ILogger _logger, uint tagFullLength)
        {
            // headerIndex is the position just past this tag, so subtracting the full length
            // (header plus data) puts tagIndex on the tag's first byte.
            uint tagIndex = headerIndex - tagFullLength;
            // Epoch value in seconds passed to DateTimeCalculation with each of the three time
            // fields.
            var _EPOCH_2000_SECS = (long)946684800;

            if (tagIndex > -1)
            {
                // Bit 0x80 in the byte after the tag number marks a 3-byte tag header, otherwise
                // it is 2 bytes; afterwards tagIndex is the first data byte and every offset below
                // counts from it, e.g. a tag at 100 with a long header puts LoadTime at 103.
                if ((byteArray[tagIndex + 1] & 0x80) > 0)
                {
                    tagIndex += 3;
                }
                else
                {
                    tagIndex += 2;
                }

                // Three 4-byte time fields at data offsets 0, 4 and 8; StartTime and LoggingTime
                // are stored as returned here and only replaced by local times at the end.
                onsetDevice.Properties.SetValue("LoadTime", DateTimeCalculation(tagIndex, 0, _EPOCH_2000_SECS, byteArray));
                onsetDevice.Properties.SetValue("StartTime", DateTimeCalculation(tagIndex, 4, _EPOCH_2000_SECS, byteArray));
                onsetDevice.Properties.SetValue("LoggingTime", DateTimeCalculation(tagIndex, 8, _EPOCH_2000_SECS, byteArray));

                // Delay is LoggingTime minus StartTime in whole seconds, taken before either is
                // converted, e.g. a start at 10:00:00 and logging at 10:05:00 give 300.
                var delay = (int)(onsetDevice.Properties.LoggingTime.Value - onsetDevice.Property<DateTime>("StartTime").Value).TotalSeconds;

                onsetDevice.Properties.SetValue("Delay", delay);

                // Bytes 12-13 hold the interval in seconds, so 60 becomes a one-minute TimeSpan.
                var scaledLoggingInterval = UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 12, 2);
                onsetDevice.Properties.SetValue("LoggingInterval", TimeSpan.FromSeconds(scaledLoggingInterval));

                // Bytes 14 to 17 are single-byte fields; TriggeredEnable, Wrap and BatteryType are
                // stored as booleans, true for any nonzero byte.
                var scaledSubInterval = UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 14, 1);
                onsetDevice.Properties.SetValue("SubInterval", scaledSubInterval);

                var triggeredEnable = UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 15, 1);
                onsetDevice.Properties.SetValue("TriggeredEnable", triggeredEnable > 0);


                // Wrap is built as a new property and assigned through the device indexer rather
                // than through SetValue.
                onsetDevice["Wrap"] = DevicePropertyBuilder.Build(
                    "Wrap", UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 16, 1) > 0);

                onsetDevice.Properties.SetValue("BatteryType", (UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 17, 1) > 0));

                // SensorStart is a 3-byte value starting at offset 18.
                var sensorStart = UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 18, 3);
                onsetDevice.Properties.SetValue("SensorStart", sensorStart);


                // End of data is a 3-byte count of whole bytes at offset 22 plus a bit count in
                // byte 25; 1000 bytes and 5 bits give EndOfDataBits 8005, and the integer division
                // below gives EndOfData 1000, dropping the partial byte.
                var wholeBytes = UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 22, 3);
                var partialBits = UtilityMethods.ConvertToInteger(byteArray, ((int)tagIndex + 22) + 3, 1);
                var totalBits = (wholeBytes * 8) + (partialBits);
                onsetDevice.Properties.SetValue("EndOfDataBits", totalBits);
                onsetDevice.Properties.SetValue("EndOfData", Convert.ToInt32((totalBits / 8)));

                // Bytes 26-27 are WrapCount and byte 28 is UnitDegDisplay.
                short wrapCount = (short)UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 26, 2);
                onsetDevice.Properties.SetValue("WrapCount", wrapCount);

                int unitDegDisplay = (short)UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 28, 1);
                onsetDevice.Properties.SetValue("UnitDegDisplay", unitDegDisplay);

                // Four bytes at offset 29 hold the time zone field; only the low 16 bits, read as
                // signed minutes, set the offset, while the full 4-byte value is what gets stored
                // as StartTZOffset.
                var startTZOffset = UtilityMethods.ConvertToInteger(byteArray, (int)tagIndex + 29, 4);
                // Casting to short keeps the sign, so 0xFED4 becomes -300 minutes; Duration() then
                // drops the sign, which is written separately, giving GMT-05:00.
                TimeSpan gmtOffset = TimeSpan.FromMinutes((short)(startTZOffset & 0xFFFF));
                string sign = gmtOffset >= TimeSpan.Zero ? "+" : "-";
                string ianaTimeZone = GmtOffsetToIana($"GMT{sign}{gmtOffset.Duration():hh\\:mm}");
                // FindSystemTimeZoneById throws when the id from GmtOffsetToIana is not known on
                // the machine; the exception leaves this method before the writes below, so
                // StartTime and LoggingTime keep the values first stored and no StartTZString is
                // set.
                TimeZoneInfo loggerTimeZone = TimeZoneInfo.FindSystemTimeZoneById(ianaTimeZone);
                // The stored times are treated as UTC and converted into the logger's zone; they
                // replace the earlier values only after both conversions have succeeded.
                DateTime localLoggingTimeRaw = TimeZoneInfo.ConvertTimeFromUtc(onsetDevice.Properties.LoggingTime.Value, loggerTimeZone);
                DateTime localStartTimeRaw = TimeZoneInfo.ConvertTimeFromUtc(onsetDevice.Properties.StartTime.Value, loggerTimeZone);
                // StartTZString receives the zone id returned by GmtOffsetToIana, not the GMT text
                // built above.
                onsetDevice.Properties.SetValue("StartTZString", ianaTimeZone);
                onsetDevice.Properties.SetValue("StartTZOffset", startTZOffset);
                onsetDevice.Properties.SetValue("StartTime", localStartTimeRaw);
                onsetDevice.Properties.SetValue("LoggingTime", localLoggingTimeRaw);
            }
        }

        /// <summary>
        /// Chooses the channel type from the product part prefix: S-UC gives Pulse, S-RG gives Rain
        /// and any other part, S-SMD included, gives External. The prefix checks are
        /// case-sensitive.
        /// </summary>
        private static void GetSerialChannelType(string productPart, out Abstractions.Sensors.SerialChannelType serialChannelType)
        {
            if (productPart.StartsWith("S-UC"))
            {
                serialChannelType = Abstractions.Sensors.SerialChannelType.Pulse;

                return;
            }

            if (productPart.StartsWith("S-RG"))
            {
                serialChannelType = Abstractions.Sensors.SerialChannelType.Rain;

                return;
            }

            serialChannelType = Abstractions.Sensors.SerialChannelType.External;
        }

        /// <summary>
        /// This routine parses tags that are related to Serial Channels.
        /// </summary>
        /// <param name="onsetDevice">The device. </param>
        /// <param name="byteArray">The header tag stream.</param>
        /// <param name="headerIndex">Index to the end of tag.</param>
        /// <param name="_logger">the logger.</param>
        /// <param name="tagDataLength">The length of tag.</param>
        /// <param name="channelOrdinal">Channel index.</param>
        /// <param name="channel">the channel property.</param>
        /// <param name="loggerSpecificTagList">the tag list.</param>
        private static void GetSerialChannelTags(LorraVex.Devices.Device onsetDevice, byte[] byteArray, uint headerIndex, Logs.ILogger _logger, uint tagDataLength,
            byte channelOrdinal,
            LorraVex.Sensors.IChannel channel,
            Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // tagDataLength is the sensor tag's data length and headerIndex its end, so tagIndex
            // starts on the first nested tag; the loop runs until the advancing index lands
            // exactly on headerIndex.
            uint tagIndex = headerIndex - tagDataLength;
            HOBOHeaderTag newHobo = null;
            do
            {
                // Each subtag is read at tagIndex and the index moves past its header and data
                // before the value is decoded, so a decoding failure still advances to the next
                // subtag.
                newHobo = new HOBOHeaderTag(byteArray, tagIndex);
                tagIndex += newHobo.GetFullLength();

                // The cast is outside the try, so a channel of another type makes this method
                // throw to its caller instead of being logged here.
                var newChannel = (Common.Sensors.SerialChannel)channel;

                // A failure in one subtag is logged at Debug level and parsing continues with the
                // next one; values already set on the channel stay.
                try
                {
                    // Subtag numbers without a case fall through the switch and are skipped.
                    switch (newHobo.GetTagNumber())
                    {
                        case SerialHOBOHeaderTag.TAG_SERIAL_NUMBER:
                            newChannel.SerialNumber = (int)newHobo.GetBytesAsUnsignedInt32();

                            break;
                        case SerialHOBOHeaderTag.TAG_OBUS_BEHAVIOR:
                            newChannel.ObusBehavior = (byte)newHobo.GetBytesAsUnsignedInt8();
                            break;
                        case SerialHOBOHeaderTag.TAG_OBUS_REVISION:
                            newChannel.ObusRevision = (byte)newHobo.GetBytesAsUnsignedInt8();
                            break;
                        case SerialHOBOHeaderTag.TAG_CREATION_DATE_SERIAL:
                            // Dates are a 2-byte day count from 1 January 2000, so 365 gives 31
                            // December 2000 because 2000 is a leap year.
                            int days = UtilityMethods.ConvertToInteger(newHobo.GetAllDataBytes(), 0, 2);
                            DateOnly date = DateOnly.FromDateTime(new DateTime(2000, 1, 1).AddDays(days));
                            newChannel.CreationDate = date;
                            break;
                        case SerialHOBOHeaderTag.TAG_MODIFICATION_DATE:
                            int days1 = UtilityMethods.ConvertToInteger(newHobo.GetAllDataBytes(), 0, 2);
                            DateOnly date1 = DateOnly.FromDateTime(new DateTime(2000, 1, 1).AddDays(days1));
                            newChannel.ModificationDate = date1;

                            break;
                        case SerialHOBOHeaderTag.TAG_SUBSENSOR_NUMBER:
                            newChannel.SubSensorNumber = (byte)newHobo.GetBytesAsUnsignedInt8();
                            break;
                        case SerialHOBOHeaderTag.TAG_SAMPLE_BITS:
                            newChannel.SampleBits = (byte)newHobo.GetBytesAsUnsignedInt8();
                            break;
                        case SerialHOBOHeaderTag.TAG_PRECONVERTER:
                            newChannel.PreConverter = (byte)newHobo.GetBytesAsUnsignedInt8();
                            break;
                        case SerialHOBOHeaderTag.TAG_LXLITE_STREAM:
                            // The LX-lite stream is a NUL-terminated property name, a
                            // NUL-terminated unit string, then a one-byte LxLinear, a one-byte
                            // ParamBytes and two 4-byte floats.
                            var sensorBytes = newHobo.GetAllDataBytes();
                            var sensorPropertyLength = sensorBytes.Length;
                            string propertyName = string.Empty;
                            string unitString = string.Empty;
                            bool isPropertyNameSet = true;
                            int cursor = 0;
                            int propertyStart = 0;
                            // The scan stops at the second NUL; with only one NUL the unit stays
                            // empty, and with none both strings stay empty while cursor reaches
                            // the end of the data.
                            while (cursor < sensorPropertyLength)
                            {
                                if (sensorBytes[cursor] == 0 && isPropertyNameSet)
                                {
                                    // The name is bytes 0 up to the first NUL, decoded as
                                    // ISO-8859-1 and trimmed; propertyStart then marks the byte
                                    // after it, so bytes "Temp", 0, "C", 0 give the name Temp and
                                    // the unit C.
                                    propertyName = Encoding.GetEncoding("ISO-8859-1").GetString(sensorBytes, 0, cursor).Trim();
                                    isPropertyNameSet = false;
                                    ++cursor;
                                    propertyStart = cursor;
                                }
                                else if (sensorBytes[cursor] == 0 && !isPropertyNameSet)
                                {
                                    // The unit runs from propertyStart to the second NUL; cursor
                                    // steps past that NUL so the numeric fields begin right after
                                    // it.
                                    unitString = Encoding.GetEncoding("ISO-8859-1").GetString(sensorBytes, propertyStart, cursor - propertyStart).Trim();
                                    ++cursor;
                                    break;
                                }
                                else
                                {
                                    ++cursor;
                                }
                            }
                            // LxLinear and ParamBytes are single bytes taken directly after the
                            // unit's terminator.
                            newChannel.LxLinear = UtilityMethods.ConvertToInteger(sensorBytes, cursor, 1);
                            ++cursor;
                            newChannel.ParamBytes = UtilityMethods.ConvertToInteger(sensorBytes, cursor, 1);
                            ++cursor;
                            // Each 4-byte integer is reinterpreted bit for bit as a float, not
                            // converted numerically.
                            newChannel.Param0Map = BitConverter.Int32BitsToSingle(UtilityMethods.ConvertToInteger(sensorBytes, cursor, 4));
                            cursor += 4;
                            newChannel.Param1Map = BitConverter.Int32BitsToSingle(UtilityMethods.ConvertToInteger(sensorBytes, cursor, 4));

                            newChannel.PropertyString = propertyName;
                            newChannel.UnitString = unitString;
                            break;
                        case SerialHOBOHeaderTag.TAG_DESIGN_LIMITS:
                            var dataBytes = newHobo.GetAllDataBytes();

                            if (dataBytes.Length >= 8)
                            {
                                // Both values have their bytes reversed first, so the two halves
                                // are decoded with the same byte order.
                                var x = BitConverter.ToSingle(dataBytes.Take(4).Reverse().ToArray(), 0);

                                byte[] yBytes = new byte[4];
                                Array.Copy(dataBytes, 4, yBytes, 0, 4);

                                Array.Reverse(yBytes);

                                var y = BitConverter.ToSingle(yBytes, 0);

                                Vector2 limits = new Vector2(x, y);
                                newChannel.DesignLimits = limits;
                            }
                            break;
                        case SerialHOBOHeaderTag.TAG_PRODUCT_PART:
                            // ProductPart also sets SerialChannelType through
                            // GetSerialChannelType, and the product name case below matches sensor
                            // specs against it.
                            newChannel.ProductPart = newHobo.GetBytesAsString();

                            GetSerialChannelType(newChannel.ProductPart, out var serialChannelType);

                            newChannel.SerialChannelType = serialChannelType;

                            break;

                        case SerialHOBOHeaderTag.TAG_PRODUCT_NAME:
                            newChannel.ProductName = newHobo.GetBytesAsString();

                            // -1 means no hint, so any spec whose product code prefixes the part
                            // can match; a recognised word after the first colon in the name
                            // narrows the match to one SID.
                            var sensorIdHint = (short)-1;

                            if (newChannel.ProductName.Contains(":"))
                            {
                                var firmwareTokens = newChannel.ProductName.Split(':');
                                if (firmwareTokens.Length > 1)
                                {
                                    // Only the text between the first and second colon is used,
                                    // trimmed and upper-cased, so "Sensor: rh" yields RH.
                                    switch (firmwareTokens[1].Trim().ToUpperInvariant())
                                    {
                                        case "RH":
                                            sensorIdHint = 30472;
                                            break;
                                        case "T":
                                            sensorIdHint = 30471;
                                            break;
                                        case "SPEED":
                                        case "GUST":
                                            sensorIdHint = 30473;
                                            break;
                                        case "DIRECTION":
                                            sensorIdHint = 30474;
                                            break;
                                    }
                                }
                            }

                            // Takes the first spec in SensorSpecs order whose nonempty ProductCode
                            // is a case-insensitive prefix of ProductPart and, when a hint is set,
                            // whose SID equals it; ProductPart is read from the channel, so it
                            // reflects a TAG_PRODUCT_PART seen earlier, and a null part throws
                            // into the catch below.
                            var foundSensorSpec = LorraVex.Sensors.SensorSpec.SensorSpecs.FirstOrDefault(
                                x => !string.IsNullOrEmpty(x.ProductCode) && newChannel.ProductPart.StartsWith(x.ProductCode, StringComparison.OrdinalIgnoreCase) &&
                                (sensorIdHint > 0 ? x.SID == sensorIdHint : true));

                            // With no match ConfiguredSensorId keeps whatever value the channel
                            // already had.
                            if (foundSensorSpec != null)
                            {
                                newChannel.ConfiguredSensorId = foundSensorSpec.SID;
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The log names the subtag through loggerSpecificTagList, the only use of that
                    // list in this method.
                    _logger.Debug($"GetSerialChannelTags: Caught exception handling PropertyEntry {newHobo.GetPropertyName(loggerSpecificTagList)}, exception is {ex.Message}");
                }
            } while (tagIndex != headerIndex);
        }

        /// <summary>
        /// Returns whether parsing should stop at the end of data, which here is true only after
        /// this instance has taken a sensor tag.
        /// </summary>
        protected override bool ShouldStopParsingOnEOF(LorraVex.Devices.Device onsetDevice)
        {
            return IsSensorTagParsed;
        }

        /// <summary>
        /// This is entry-point to serial tag parser. The override handles the parsing from the header file based on the serial device type.
        /// </summary>
        /// <param name="tag">Header Tag.</param>
        /// <param name="onsetDevice">Device.</param>
        /// <param name="byteArray">Device memory stream.</param>
        /// <param name="bHeaderIndex">Start of data index.</param>
        /// <param name="channelOrdinal">Channel Index</param>
        /// <param name="lockoutType">Lockout Type</param>
        /// <param name="loggingInterval">Logging Interval</param>
        /// <param name="_logger">Logger</param>
        /// <param name="loggerSpecificTagList">Logger specific tag list.</param>
        protected override bool ProcessLoggerSpecificTag(HOBOHeaderTag tag, LorraVex.Devices.Device onsetDevice, byte[] byteArray, ref uint bHeaderIndex, ref byte channelOrdinal, ref byte lockoutType, ref int loggingInterval, Logs.ILogger _logger, Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // Stays false for tag numbers not handled below and for a sensor tag whose processing
            // throws. bHeaderIndex is never changed here, only passed on as the end of the current
            // tag.
            bool bRetVal = false;

            switch (tag.GetTagNumber())
            {
                //
                // DtfBehavior
                //
                case TAG_BEHAVIOR:
                    onsetDevice.Properties.SetValue("DtfBehavior", (byte)tag.GetBytesAsUnsignedInt8());
                    bRetVal = true;
                    break;
                //
                // FirmwareProgram
                //
                case TAG_PROGRAM:
                    onsetDevice.Properties.SetValue("FirmwareProgram", (byte)tag.GetBytesAsUnsignedInt8());
                    bRetVal = true;
                    break;
                //
                // Header Revision
                //
                case TAG_HEADER_REVISION:
                    onsetDevice.Properties.SetValue("HeaderRevision", (byte)tag.GetBytesAsUnsignedInt8());
                    bRetVal = true;
                    break;
                //
                // Programmed Count
                //
                case TAG_LAUNCH_COUNT_SERIAL:
                    // The launch count is read as a signed 16-bit value and widened to int before
                    // it is stored.
                    onsetDevice.Properties.SetValue("LaunchCount", (int)tag.GetBytesAsSignedInt16());
                    bRetVal = true;
                    break;
                //
                // DtfLaunch Parameters
                //
                case TAG_LAUNCH_PARAMS_DATA:
                    _logger.Debug($"Parsing Launch Parameters Information");
                    // Passes the full length, header included, because GetLaunchParamsTags walks
                    // back to the tag's first byte and reads the header length itself.
                    GetLaunchParamsTags(onsetDevice, byteArray, bHeaderIndex, _logger, tag.GetFullLength());
                    bRetVal = true;
                    break;
                //
                // Initialized Memory Size
                //
                case TAG_MEMORY_SIZE:
                    // MemorySize is stored as the signed 16-bit value itself, without the widening
                    // used for LaunchCount.
                    onsetDevice.Properties.SetValue("MemorySize", tag.GetBytesAsSignedInt16());
                    bRetVal = true;
                    break;
                //
                // Interface
                //
                case TAG_INTERFACE:
                    // Interface is stored as the unsigned 8-bit result without the byte cast used
                    // by the tags above.
                    onsetDevice.Properties.SetValue("Interface", tag.GetBytesAsUnsignedInt8());
                    bRetVal = true;
                    break;
                //
                // Start of Data
                //
                case TAG_DATA_START:
                    // Reads GetTagLength() - 1 data bytes as one integer, e.g. 3 bytes when the
                    // tag length is 4; the user area start below uses the same rule.
                    var startOfData = UtilityMethods.ConvertToInteger(tag.GetAllDataBytes(), 0, (int)tag.GetTagLength() - 1);
                    onsetDevice.Properties.SetValue("StartOfData", startOfData);
                    bRetVal = true;
                    break;
                //
                // Start of User Area
                //
                case TAG_USER_AREA_START:
                    var startOfUserArea = UtilityMethods.ConvertToInteger(tag.GetAllDataBytes(), 0, (int)tag.GetTagLength() - 1);
                    onsetDevice.Properties.SetValue("StartOfUserArea", startOfUserArea);
                    bRetVal = true;
                    break;
                case TAG_CREATION_DATE_SERIAL:
                    // Same 2-byte day count from 1 January 2000 as the channel dates, so 0 gives 1
                    // January 2000.
                    int days = UtilityMethods.ConvertToInteger(tag.GetAllDataBytes(), 0, 2);
                    var epoch = new DateTime(2000, 1, 1);
                    var creationDate = DateOnly.FromDateTime(epoch.AddDays(days));
                    onsetDevice.Properties.SetValue("CreationDate", creationDate);
                    bRetVal = true;
                    break;
                //
                // Logger Location
                //
                case TAG_LP_LOCATION:
                    // Entries are a 4-byte id, a 1-byte channel and a NUL-terminated UTF-8
                    // location, repeated until an id of 0 or the end of the data; with no data
                    // LoggerLocation is not set.
                    uint dataLen = tag.GetTagLength();
                    byte[] locationBytes = null;
                    if (dataLen > 0)
                    {
                        int cbRead = 0;
                        byte[] buff = tag.GetAllDataBytes();
                        while (cbRead < dataLen)
                        {
                            // An id of 0 ends the list before its channel byte or text is read.
                            int id = UtilityMethods.ConvertToInteger(buff, cbRead, 4);
                            if (id == 0)
                            {
                                break;
                            }
                            cbRead += 4;
                            int chan = UtilityMethods.ConvertToInteger(buff, cbRead++, 1);

                            // st marks the start of the text; the scan below stops at a NUL or
                            // when it reaches the data length, so unterminated text runs to the
                            // end of the data.
                            int st = cbRead;
                            //
                            // Look for terminator
                            //
                            while (buff[cbRead] != 0)
                            {
                                cbRead++;
                                if (cbRead >= dataLen)
                                {
                                    break;
                                }
                            }
                            // Location text is decoded as UTF-8, unlike the ISO-8859-1 names in
                            // the LX-lite stream.
                            string locString = Encoding.UTF8.GetString(buff, st, cbRead - st);
                            //
                            // Skip past terminator
                            //
                            cbRead++;
                            // An entry with id 12345, channel 2 and text Roof becomes "Serial:
                            // 12345 Chan: 2 Loc: Roof", stored as UTF-8 bytes.
                            var serialStr = $"Serial: {id} Chan: {chan} Loc: {locString}";

                            locationBytes = Encoding.UTF8.GetBytes(serialStr);
                        }
                        onsetDevice.Properties.SetValue("LoggerLocation", locationBytes);
                    }

                    bRetVal = true;
                    break;
                //
                // Interval Sensor List
                //
                case TAG_SENSOR:
                    //
                    // call routine to  process the Interval sensor tag
                    //
                    try
                    {
                        // The flag is set before anything that can throw, so even a failed sensor
                        // tag lets ShouldStopParsingOnEOF return true.
                        IsSensorTagParsed = true;
                        byte channelEntryIndex = channelOrdinal;
                        // Finds the channel whose Ordinal equals the running ordinal; with no
                        // match channelProps is null, reading its Ordinal throws and the catch
                        // below logs it and advances the ordinal.
                        LorraVex.Sensors.IChannel channelProps = onsetDevice.Properties.Channels.FirstOrDefault(x => x.Value.Ordinal == channelEntryIndex)?.Value;
                        _logger.Debug($"ChannelProps Entry: {channelProps.Ordinal}");

                        // Looks up the port and channel object for the same ordinal; the port
                        // decides below whether a sensor spec and transfer are attached.
                        var (port, channel) = UtilityMethods.GetSensorPortAndChannelByOrdinal(onsetDevice, _logger, channelEntryIndex);

                        // Copies the nested subtags onto channelProps, which must be a
                        // SerialChannel, or the call throws to the catch below.
                        GetSerialChannelTags(onsetDevice, byteArray, bHeaderIndex, _logger, tag.GetTagLength(), channelOrdinal, channelProps, loggerSpecificTagList);

                        //
                        // Check for interchangeable sensors and create the Sensor Spec and Transform...
                        //
                        if (port.IsInterchangeable && !UtilityMethods.HasDynamicChannels(onsetDevice))
                        {
                            // Interchangeable ports without dynamic channels get their spec from
                            // SensorTable keyed by model number, channel id, configured sensor id,
                            // scaling range and param; if the lookup throws, the catch below runs
                            // and the channel keeps its previous spec and transfer.
                            var key = (onsetDevice.Properties.ModelNumber.Value, (int)channel.ChannelId, channel.ConfiguredSensorId, channel.ScalingRange, channel.Param);

                            // The spec comes from the table; the transfer is then chosen by part,
                            // SoilMoistureXfer2 for S-SMD parts and SerialXfer for all others, and
                            // logging is enabled on the channel.
                            var (sensorSpec, channelSpec, xfer) = LorraVex.Sensors.SensorTable.Instance[key];
                            ((LorraVex.Sensors.Channel)channel).SensorSpec = sensorSpec;
                            if (channelProps is Common.Sensors.SerialChannel serialChannel && serialChannel.ProductPart.StartsWith("S-SMD"))
                            {
                                ((LorraVex.Sensors.Channel)channel).Xfer = new Common.Sensors.Xfer.USBXfer.SoilMoistureXfer2();
                            }
                            else
                            {
                                ((LorraVex.Sensors.Channel)channel).Xfer = new Common.Sensors.Xfer.SerialXfer();
                            }
                            ((LorraVex.Sensors.Channel)channel).IsLoggingEnabled = true;
                        }
                        // The ordinal moves on whether or not the block succeeds, so each sensor
                        // tag is matched to its own ordinal.
                        channelOrdinal++;
                        bRetVal = true;
                    }
                    catch (Exception ex)
                    {
                        // Failures are logged at Error level and the method returns false, but the
                        // ordinal still moves on and the sensor flag stays set.
                        _logger.Error($"GetHeaderPropertyList: Caught exception while processing channel {channelOrdinal}, exception is {ex.Message}");
                        channelOrdinal++;
                        bRetVal = false;
                    }
                    break;
                //
                // Launching User
                //
                case TAG_LP_LAUNCHING_USER:
                    onsetDevice.Properties.SetValue("LaunchingUser", tag.GetBytesAsString());
                    bRetVal = true;
                    break;
                // Any other tag number leaves bRetVal false.
                default:
                    break;
            }

            return bRetVal;
        }

        /// <summary>
        /// This routine returns the known serial tag list.
        /// </summary>
        /// <returns>It returns list of serial tags.</returns>
        public override Dictionary<int, HOBOHeaderTag> GetLoggerSpecificTagList()
        {
            // Returns the shared static dictionary itself, so a change made through it is seen by
            // every instance.
            return m_serialKnownTagList;
        }
    }
}
