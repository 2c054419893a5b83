/*
 * Reads and writes a tagged header that a data logger stores ahead of its data. Each tag is a tag
 * number (two bytes for every number in the known list), a variable-length data length, and the
 * data bytes; the two bytes 0xFF 0xFF end the header. The byte constructor cuts one tag out of a
 * buffer, IsKnownTag matches its number against a dictionary to give it a name and value type, and
 * the GetBytesAs readers turn its big-endian data into typed values. GetHeaderPropertyList walks
 * the whole header and writes values into a Device, handing channel, sensor and interval groups to
 * readers that consume tags up to a closing tag and move the shared offset past them. The string
 * constructor and the CreateTagBytes overloads go the other way and build tag bytes from text.
 * Protected virtual hooks with default bodies let derived types supply their own tag dictionary
 * and handle logger-specific tags; the static m_knownTagList is the shared default dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using static LorraVex.Utilities.ParameterInfo;
using TimeZoneConverter;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Each instance is one header tag: its number, declared data length, raw data bytes, and the
    /// name, value type and group flags copied from a dictionary entry. Entries in m_knownTagList
    /// carry only metadata and serve as templates. Instances made from bytes carry data and get
    /// their metadata from IsKnownTag.
    /// </summary>
    public class HOBOHeaderTag
    {
        #region Constants

        /// <summary>
        /// Unlike the other numbers here, this one has no entry in m_knownTagList.
        /// GetHeaderPropertyList checks it only to choose SByte instead of Byte when it rebuilds an
        /// Enum property.
        /// </summary>
        public const uint TAG_TEMPERATURE_SCALE = 2;
        public const uint TAG_INTERVAL = 34824;
        public const uint TAG_ENABLED = 34827;
        public const uint TAG_SELECTED = 34828;
        /// <summary>
        /// Closes every channel, sensor and interval group. GetChannelTags and GetSensorTags loop
        /// until they read it, so each group they read must end with it.
        /// </summary>
        public const uint TAG_GROUP_END = 34833;
        /// <summary>
        /// m_knownTagList lists this number as TAG_START_TZ_OFFSET. GetTagName returns the
        /// dictionary's name, not this constant's name, so compare by number.
        /// </summary>
        public const uint TAG_TIME_ZONE_OFFSET = 34834;
        public const uint TAG_START_TIME_ZONE_IS_DST = 34835;
        public const uint TAG_START_TIME_ZONE_STRING = 34836;
        /// <summary>
        /// Opens a channel group that GetChannelTags reads. A TAG_INTERVAL tag with no writable
        /// device property goes down the same path through ProcessChannelIntervalTag.
        /// </summary>
        public const uint TAG_CHANNEL = 34838;
        public const uint TAG_DEVICE_SIZE = 34847;
        public const uint TAG_LOCKOUT_LOW = 34851;
        public const uint TAG_LOCKOUT_HIGH = 34852;
        /// <summary>
        /// An interval group holds TAG_INTERVAL and TAG_POINTS sub-tags and is closed by
        /// TAG_GROUP_END, which is the layout the group reader in GetHeaderPropertyList expects.
        /// </summary>
        public const uint TAG_INTERVAL_GROUP = 34856;
        public const uint TAG_POINTS = 34857;
        public const uint TAG_ALARM_LOW_REAL = 34859;
        public const uint TAG_ALARM_HIGH_REAL = 34860;
        public const uint TAG_ALARM_LOW_DISPLAY = 34861;
        public const uint TAG_ALARM_HIGH_DISPLAY = 34862;
        public const uint TAG_CHANNEL_CALIB = 34865;
        public const uint TAG_CALIBRATION_DATE = 34867;
        public const uint TAG_RELAUNCH_COMMANDS = 34869;
        public const uint TAG_DA_SERIES_NAME = 34922;
        public const uint TAG_DA_PARAMS = 34923;
        public const uint TAG_WATER_DENSITY = 34925;
        public const uint TAG_GROUP_START = 34952;
        /// <summary>
        /// The dictionary names this number TAG_ALARM_HYSTERESIS_MODE, and names the low and high
        /// trigger numbers below TAG_ALARM_HYSTERESIS_LOW and TAG_ALARM_HYSTERESIS_HIGH. Switches
        /// match on the number alone.
        /// </summary>
        public const uint TAG_ALARM_TRIGGER = 34994;
        public const uint TAG_CHANNEL_NAME = 34997;
        public const uint TAG_CO2_USE_AUTO_CAL = 35010;
        public const uint TAG_CO2_USE_ALT_COMPENSATION = 35011;
        public const uint TAG_CO2_ALT_VALUE = 35012;
        public const uint TAG_CO2_ALT_UNITS_ENG = 35013;
        public const uint TAG_CO2_USE_MANUAL_CAL = 35014;
        public const uint TAG_REF_WATER_LEVEL = 35015;
        public const uint TAG_REM_SENSOR_SN = 35017;
        public const uint TAG_REM_SENSOR_FW_VERSION = 35018;
        public const uint TAG_CALC_WATER_LEVEL = 35021;
        public const uint TAG_REM_SENSOR_PID = 35022;
        public const uint TAG_LOW_ALARM_TRIGGER = 35024;
        public const uint TAG_HIGH_ALARM_TRIGGER = 35025;
        public const uint TAG_CALIBRATION_POINTS = 35041;
        /// <summary>
        /// Opens a sensor group that GetSensorTags reads, from the tag after this one through
        /// TAG_GROUP_END.
        /// </summary>
        public const uint TAG_SENSOR = 35045;
        public const uint TAG_SC_COMPENSATION_MODE = 35047;
        public const uint TAG_SC_COMPENSATION_VALUE = 35048;
        public const uint TAG_TDS_CONSTANT = 35049;
        public const uint TAG_SALINITY = 35054;
        public const uint TAG_RDO_CAP_EXPIRATION_DATE = 35056;
        public const uint TAG_RDO_CAL_TYPE = 35060;
        public const uint TAG_RDO_CAL_DATE = 35061;
        public const uint TAG_RDO_CAL_REF_1 = 35062;
        public const uint TAG_RDO_CAL_MEASURED_1 = 35063;
        public const uint TAG_RDO_CAL_TEMP_1 = 35064;
        public const uint TAG_RDO_CAL_REF_2 = 35065;
        public const uint TAG_RDO_CAL_MEASURED_2 = 35066;
        public const uint TAG_RDO_CAL_TEMP_2 = 35067;
        public const uint TAG_RDO_CAL_100_BARO = 35068;
        public const uint TAG_RDO_CAL_SLOPE = 35069;
        public const uint TAG_RDO_CAL_OFFSET = 35070;
        public const uint TAG_GAIN_ADJUSTMENT = 35072;
        public const uint TAG_OFFSET_ADJUSTMENT = 35073;
        public const uint TAG_PRODUCT_MODEL = 35074;
        public const uint TAG_USER_PAR_CALIB_FACTOR = 35075;
        public const uint TAG_VELRAVIK_PAR_CALIB_CONSTANT = 35076;
        public const uint TAG_SR_USER_CALIB_FACTOR = 35077;
        public const uint TAG_SR_VELRAVIK_CALIB_CONSTANT = 35078;
        /// <summary>
        /// Written as the two bytes 0xFF 0xFF with no length field. The byte constructor reads
        /// those bytes as tag 255 with length 255, and IsKnownTag turns that pair back into this
        /// number.
        /// </summary>
        public const uint TAG_END = 65535;
        /// <summary>
        /// The one-byte reading of the end marker. GetReducedByteFormatLength gives 1 for a first
        /// byte of 0xFF, so 0xFF 0xFF parses as number 255 and length 255. Loops test both this
        /// value and TAG_END because only tags passed through IsKnownTag carry the converted
        /// number.
        /// </summary>
        public const uint k_gTagEndCompliment = 255;

        /// <summary>
        /// Number of bytes a tag number takes when writing. Every CreateTagBytes overload writes
        /// the number as two big-endian bytes.
        /// </summary>
        private const uint TAG_BYTE_COUNT = 2;
        /// <summary>
        /// Size of the length field in the fixed-width encoders (integer and DateTime), which write
        /// the length as one plain byte. Only lengths up to 127 read back the same, because a
        /// higher byte has its top bit set and would be taken as a longer field.
        /// </summary>
        private const uint TAG_DATALEN_COUNT = 1;
        /// <summary>
        /// Top bit of a length byte. Each leading set bit adds one more byte to the length field.
        /// </summary>
        private const byte SIGN_BIT = 0x80;
        /// <summary>
        /// A boolean data byte equal to this value reads as false. Any other value reads as true.
        /// </summary>
        private const byte FALSE = 0;
        /// <summary>
        /// Ordinal of the first channel. GetHeaderPropertyList starts from this value, and
        /// ProcessChannelIntervalTag adds one for each channel group it matches.
        /// </summary>
        private const byte DEFAULT_INDEX = 1;
        /// <summary>
        /// Default start offset of GetHeaderTagList, which skips the first four bytes of the
        /// buffer. GetHeaderPropertyList and ReplaceHeaderTagValue also start at 4, but write it as
        /// a literal.
        /// </summary>
        private const uint k_structHdrEnd = 4;
        /// <summary>
        /// GetHeaderTagList stops once its offset passes this value, even if it has not seen an end
        /// tag.
        /// </summary>
        private const uint k_gMaxHeaderSize = 4096;
        /// <summary>
        /// Multiplier that turns seconds into milliseconds in DateTimeCalculation.
        /// </summary>
        private const long k_dtNearlyMilliSecsInASec = 1000L;
        /// <summary>
        /// Compared with a channel's ConfiguredSensorId when TAG_ENABLED is read. A channel with
        /// this sensor id takes its enabled flag from the tag instead of being forced on.
        /// </summary>
        private const short SID_BEACON = 43;

        #endregion

        #region Fields

        /// <summary>
        /// True only for instances built by the metadata constructor, that is, for dictionary
        /// templates. A tag parsed from bytes stays false even after IsKnownTag has matched it.
        /// </summary>
        private readonly bool m_boolIsKnownHeaderTag;
        /// <summary>
        /// Written only by the string constructor, while it checks the declared length and parses
        /// the text.
        /// </summary>
        private readonly bool m_boolValidTag;
        /// <summary>
        /// Tag number as read or as given. IsKnownTag may replace the raw end value 255 with
        /// TAG_END.
        /// </summary>
        private uint m_uiTagNumber;
        private string m_strTagName;
        /// <summary>
        /// Declared data length. The byte constructors copy exactly this many bytes, and it is
        /// protected so that derived types can read it.
        /// </summary>
        protected uint m_uiTagDataLength;
        /// <summary>
        /// Data bytes only, without the number and length field, kept in the big-endian order they
        /// were read. It is null only when the build-from-parts constructor is given length 0.
        /// </summary>
        protected byte[] m_byaTagDataBytes;
        /// <summary>
        /// Number of bytes the whole tag takes in its buffer: number field, length field and data.
        /// Callers add it to their offset to reach the next tag.
        /// </summary>
        private uint m_uiFullLength;
        /// <summary>
        /// Selects which GetBytesAs reader GetValue, GetDataAsString and UpdatePropertyValue use.
        /// </summary>
        private PropertyValueType m_uiTagDataType;
        /// <summary>
        /// IsKnownTag copies this flag and the next one from the matching dictionary entry.
        /// Together they mark tags that open a group (channel, sensor, interval) and tags that
        /// belong inside one.
        /// </summary>
        private bool m_bIsGroupTag;
        private bool m_bIsGroupMember;
        /// <summary>
        /// Text form of the data. SetTagDataString or the StrDataAsString setter fills it.
        /// </summary>
        private string m_strDataAsString;
        /// <summary>
        /// Complete encoded tag. It stays null until the string constructor or
        /// UpdateFullTagByteArray builds it.
        /// </summary>
        private byte[] m_byaFullTag;
        /// <summary>
        /// Set by the two property setters and by the build-from-parts constructor, and reported by
        /// HasTagBeenModified.
        /// </summary>
        private bool m_bTagIsModified;
        /// <summary>
        /// Device property name. It is preset for dictionary entries and filled lazily by
        /// GetPropertyName for parsed tags.
        /// </summary>
        private string m_strPropertyName;
        /// <summary>
        /// True only after the unknown-tag constructor that reads from file data, until
        /// SetWasUnknowTag or ReformatDataString clears it.
        /// </summary>
        private bool m_bWasUnknown;
        /// <summary>
        /// Static, so all instances share it. It holds the offset reached by the most recent
        /// UpdateHeaderTagList call.
        /// </summary>
        private static uint m_uiParsedHeaderSize;
        /// <summary>
        /// Holds the dictionary that GetLoggerSpecificTagList gave during GetHeaderTagList. It is
        /// null until that method has run on this instance.
        /// </summary>
        private Dictionary<int, HOBOHeaderTag> specificTagList;

        #endregion

        /// <summary>
        /// Length as decimal text. The setter uses uint.Parse, so non-numeric text throws
        /// FormatException and negative text throws OverflowException. It changes only the declared
        /// length, not the data bytes.
        /// </summary>
        public string TagDataLength
        {
            get { return m_uiTagDataLength.ToString(); }
            set
            {
                m_uiTagDataLength = uint.Parse(value);
                m_bTagIsModified = true;
            }
        }

        /// <summary>
        /// Null text reads back as an empty string. Setting stores the text and marks the tag
        /// modified, but leaves the data bytes as they are.
        /// </summary>
        public string StrDataAsString
        {
            get { return m_strDataAsString ?? ""; }
            set
            {
                m_strDataAsString = value;
                m_bTagIsModified = true;
            }
        }

        /// <summary>
        /// Returns the property name. For a parsed tag this is null until GetPropertyName has
        /// filled it.
        /// </summary>
        public override string ToString()
        {
            return m_strPropertyName;
        }

        #region Constructors

        /// <summary>
        /// Leaves every field at its default. An instance made this way can still call the instance
        /// parsing methods, such as GetHeaderTagList and GetHeaderPropertyList.
        /// </summary>
        public HOBOHeaderTag() { }

        // Constructor used when reading bytes coming from the logger
        public HOBOHeaderTag(byte[] bytes, uint offset)
        {
            // The number field's width comes from its first byte, in the same way as a length
            // field's width. 0x88 0x08 has one leading set bit, so two bytes give 34824, while a
            // first byte of 0xFF counts as a one-byte number.
            uint reducedByteFormatLength = GetReducedByteFormatLength(bytes[offset]);
            m_uiTagNumber = ByteToUInt(bytes, offset, reducedByteFormatLength);

            // offset now points at the length field.
            offset += reducedByteFormatLength;

            // Check the correctness of the data length read. Sign bit is the highest bit of the encoded data length byte.
            // If set, it should be cleared. This is an idiosyncrasy of the HOBOware Pro API.
            uint dataLengthFormatLength = GetReducedByteFormatLength(bytes[offset]);
            // A multi-byte length carries marker bits in its first byte: 0x81 0x2C, once they are
            // cleared, gives 0x01 0x2C = 300. The clearing is done on a clone so the caller's
            // buffer keeps its marker bits for later parses of the same bytes.
            if (dataLengthFormatLength > 1)
            {
                var localByteClone = (byte[])bytes.Clone();
                CorrectReducedByteFormatLength(localByteClone, offset, dataLengthFormatLength);
                m_uiTagDataLength = ByteToUInt(localByteClone, offset, dataLengthFormatLength);
            }
            else
            {
                m_uiTagDataLength = ByteToUInt(bytes, offset, dataLengthFormatLength);
            }

            // 0xFF 0xFF reads as number 255 and length 255. That pair is the end marker, two bytes
            // long with no data, not a tag with 255 data bytes.
            if (m_uiTagNumber == k_gTagEndCompliment && m_uiTagDataLength == k_gTagEndCompliment)
            {
                offset++;
                m_uiFullLength = reducedByteFormatLength + dataLengthFormatLength;
                m_byaTagDataBytes = new byte[0];
                m_bTagIsModified = false;
            }
            else
            {
                offset += dataLengthFormatLength;

                // For example, number 0x88 0x08, length byte 0x04 and four data bytes give 2 + 1 +
                // 4 = 7.
                m_uiFullLength = reducedByteFormatLength + dataLengthFormatLength + m_uiTagDataLength;
                m_byaTagDataBytes = new byte[m_uiTagDataLength];
                // Array.Copy throws ArgumentException when the declared length runs past the end
                // of the buffer. Each caller deals with that through its own catch.
                Array.Copy(bytes, (int)offset, m_byaTagDataBytes, 0, (int)m_uiTagDataLength);
                m_bTagIsModified = false;
            }
        }

        // Constructor used for defined tags in HoboHeaderTagList
        public HOBOHeaderTag(string TagName, uint TagNumber, string PropertyName, PropertyValueType TagType, bool isGroupTag = false, bool isGroupMember = false)
        {
            // Sets only metadata, with no data bytes and length 0. These entries act as templates
            // that IsKnownTag and GetPropertyName read from.
            m_boolIsKnownHeaderTag = true;
            m_uiTagNumber = TagNumber;
            m_strTagName = TagName;
            m_strPropertyName = PropertyName;
            m_uiTagDataType = TagType;
            m_bIsGroupTag = isGroupTag;
            m_bIsGroupMember = isGroupMember;
            m_bTagIsModified = false;
        }

        // Constructor used for tags discovered in the file that don't exist in the list above.  Note:  several of the tags in this file
        // are used for internal use that we won't show here.
        public HOBOHeaderTag(string name, uint number, uint length, PropertyValueType type, byte[] data)
        {
            // Builds a tag from given parts and starts it marked modified. data must hold at least
            // length bytes, or Array.Copy throws.
            m_boolIsKnownHeaderTag = false;
            m_uiTagNumber = number;
            m_strTagName = name;
            m_bWasUnknown = false;
            m_uiTagDataLength = length;
            m_uiTagDataType = type;
            m_bIsGroupTag = false;
            m_bIsGroupMember = false;
            m_bTagIsModified = true;
            // A length of zero leaves the data null rather than empty, so the GetBytesAs readers
            // throw NullReferenceException on such a tag.
            if (length > 0)
            {
                m_byaTagDataBytes = new byte[m_uiTagDataLength];
                Array.Copy(data, 0, m_byaTagDataBytes, 0, (int)m_uiTagDataLength);
            }
            else
            {
                m_byaTagDataBytes = null;
            }
        }

        public bool IsKnownHeaderTag()
        {
            return m_boolIsKnownHeaderTag;
        }

        public bool HasTagBeenModified()
        {
            return m_bTagIsModified;
        }

        /// <summary>
        /// Null until the string constructor or UpdateFullTagByteArray has built the bytes.
        /// </summary>
        public byte[] GetFullTagByteArray()
        {
            return m_byaFullTag;
        }

        // Another constructor used for known tags, being sent to the logger.
        public HOBOHeaderTag(string name, string number, string length, string data)
        {
            // The number text may be hex with a 0x prefix (0x8808), hex with an h suffix (8808h),
            // or decimal. Convert.ToUInt16 throws on bad text or on values above 65535, so such
            // input makes the constructor throw rather than mark the tag invalid.
            uint holderN;
            if ((number.StartsWith("0X") || number.StartsWith("0x")))
                holderN = Convert.ToUInt16(number.Substring(2), 16);
            else if ((number.EndsWith("H") || number.EndsWith("h")))
                holderN = Convert.ToUInt16(number.Substring(0, number.Length - 1), 16);
            else
                holderN = Convert.ToUInt16(number);

            // IsKnownTag(uint) copies the name, type and group flags from m_knownTagList into this
            // tag, so the name check compares against the dictionary's name. The given name must
            // match exactly, for example TAG_INTERVAL with 34824. For 255 or 65535 the name
            // becomes TAG_END.
            if (IsKnownTag(holderN) && name.Equals(m_strTagName))
            {
                // The length text accepts the same three forms as the number text.
                uint holderL;
                if ((length.StartsWith("0X") || length.StartsWith("0x")))
                    holderL = Convert.ToUInt16(length.Substring(2), 16);
                else if ((length.EndsWith("H") || length.EndsWith("h")))
                    holderL = Convert.ToUInt16(length.Substring(0, length.Length - 1), 16);
                else
                    holderL = Convert.ToUInt16(length);
                // Each fixed-size type requires the length that fits it (1, 2, 4 or 8) and text
                // that parses. A mismatch breaks out before any bytes are built, so m_byaFullTag
                // stays null.
                switch (m_uiTagDataType)
                {
                    // Byte values are parsed as int, so text outside 0..255 is accepted.
                    // CreateTagBytes keeps only the low byte: 300 is written as 0x2C.
                    case PropertyValueType.Byte:
                        {
                            if (holderL != 1)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            int holderD = 0;
                            if (Int32.TryParse(data, out holderD))
                            {
                                m_byaFullTag = CreateTagBytes(holderN, holderL, holderD);
                            }
                            else
                            {
                                m_boolValidTag = false;
                                break;
                            }
                            break;
                        }
                    // Written as the low 16 bits, big-endian, so -2 becomes 0xFF 0xFE.
                    case PropertyValueType.Int16:
                        {

                            if (holderL != 2)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            int holderD = 0;
                            if (Int32.TryParse(data, out holderD))
                            {
                                m_byaFullTag = CreateTagBytes(holderN, holderL, holderD);
                            }
                            else
                            {
                                m_boolValidTag = false;
                                break;
                            }
                            break;
                        }
                    case PropertyValueType.Int32:
                        {
                            if (holderL != 4)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            int holderD = 0;
                            if (Int32.TryParse(data, out holderD))
                            {
                                m_byaFullTag = CreateTagBytes(holderN, holderL, holderD);
                            }
                            else
                            {
                                m_boolValidTag = false;
                                break;
                            }
                            break;
                        }
                    // Int64 does not fit the int overload. Its bytes are reversed from
                    // BitConverter's little-endian order into big-endian order and passed as a
                    // byte array.
                    case PropertyValueType.Int64:
                        {
                            if (holderL != 8)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            long longholderD = 0;
                            if (Int64.TryParse(data, out longholderD))
                            {
                                m_byaFullTag = CreateTagBytes(holderN, holderL, ReverseByteArray(BitConverter.GetBytes(longholderD)));
                            }
                            else
                            {
                                m_boolValidTag = false;
                                break;
                            }
                            break;
                        }
                    // float.TryParse uses the current culture, so the accepted decimal separator
                    // depends on the machine's settings; the same holds for the double case below.
                    case PropertyValueType.Float32:
                        {
                            if (holderL != 4)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            float holderF = 0;
                            if (float.TryParse(data, out holderF))
                            {
                                m_byaFullTag = CreateTagBytes(holderN, holderL, holderF);
                            }
                            else
                            {
                                m_boolValidTag = false;
                                break;
                            }
                            break;
                        }

                    // Float64 and Double share one 8-byte big-endian encoding.
                    case PropertyValueType.Float64:
                    case PropertyValueType.Double:
                        {
                            if (holderL != 8)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            double holderD = 0;
                            if (double.TryParse(data, out holderD))
                            {
                                m_byaFullTag = CreateTagBytes(holderN, holderL, holderD);
                            }
                            else
                            {
                                m_boolValidTag = false;
                                break;
                            }
                            break;
                        }
                    // A Nan tag has no value, so its length must be 0. Only the number and a zero
                    // length byte are written, or 0xFF 0xFF for the end tag.
                    case PropertyValueType.Nan:
                        {
                            if (holderL != 0)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            m_byaFullTag = CreateTagBytes(holderN);
                            m_boolValidTag = true;
                            break;
                        }

                    // Boolean.TryParse accepts only the words true or false, in any case; 1 and 0
                    // are rejected and leave no bytes built.
                    case PropertyValueType.Boolean:
                        {
                            if (holderL != 1)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            bool holderB = false;
                            int holderD;
                            if (Boolean.TryParse(data, out holderB))
                            {
                                holderD = holderB ? 1 : 0;
                                m_byaFullTag = CreateTagBytes(holderN, holderL, holderD);
                                m_boolValidTag = true;
                            }
                            else
                            {
                                m_boolValidTag = false;
                                break;
                            }
                            break;
                        }

                    // DateTime.Parse throws on bad text instead of marking the tag invalid. The
                    // parsed calendar fields are written as they are, with no time zone
                    // conversion.
                    case PropertyValueType.DateTime:
                        {
                            if (holderL != 8)
                            {
                                m_boolValidTag = false;
                                break;
                            }

                            DateTime holderDT = DateTime.Parse(data);
                            m_byaFullTag = CreateTagBytes(holderN, holderL, holderDT);
                            m_boolValidTag = true;
                            break;
                        }

                    // The given length is not used in this case. The length written is the number
                    // of bytes in the hex text, so "0A 1B 2C" gives 3.
                    case PropertyValueType.ByteStream:
                        {
                            var bytes = HexadecimalStringToByteArray(data);
                            m_byaFullTag = CreateTagBytes(holderN, (uint)bytes.Length, bytes);
                            m_boolValidTag = true;
                            break;
                        }

                    // The length is the character count of the text, and characters outside ASCII
                    // are written as '?'.
                    case PropertyValueType.String:
                        {
                            m_byaFullTag = CreateTagBytes(holderN, (uint)data.Length, data);
                            m_boolValidTag = true;
                            break;
                        }

                    default:
                        m_boolValidTag = false;
                        break;
                }
            }
            else
            {
                // An unknown number or a name mismatch also leaves m_byaFullTag null, so the block
                // below is skipped.
                m_boolValidTag = false;
            }
            // The number, data length and data bytes are taken from the bytes just built, as the
            // byte constructor takes them from a file, so the tag can be rebuilt and shown. The end
            // tag already has its number and length from IsKnownTag.
            if (m_byaFullTag != null)
            {
                m_uiFullLength = (uint)m_byaFullTag.Length;
                if (m_uiTagNumber != TAG_END)
                {
                    m_uiTagNumber = holderN;
                    // For example, 88 02 02 00 05 is 5 bytes. Byte 2 is 0x02, a one-byte length
                    // field, so the data length is 5 - 2 - 1 = 2 and the copy below takes bytes 3
                    // and 4.
                    m_uiTagDataLength = m_uiFullLength - TAG_BYTE_COUNT - GetReducedByteFormatLength(m_byaFullTag[TAG_BYTE_COUNT]);
                }
                m_byaTagDataBytes = new byte[m_uiTagDataLength];
                Array.Copy(m_byaFullTag, (int)(m_uiFullLength - m_uiTagDataLength), m_byaTagDataBytes, 0, (int)m_uiTagDataLength);
            }
            // A tag built from text starts unmodified, like a tag read from bytes.
            m_bTagIsModified = false;
        }

        // Another constructor used for tags that are unknown (not in HoboHeaderTagList) when reading the General Info section.
        public HOBOHeaderTag(byte[] filedata, int offset, int numBytes)
        {
            // Always reads a two-byte number, unlike the byte constructor, and keeps the data as a
            // ByteStream so that GetDataAsString shows it as spaced hex.
            m_boolIsKnownHeaderTag = false;
            m_uiTagNumber = ByteToUInt(filedata, (uint)offset, TAG_BYTE_COUNT);
            m_strTagName = "UNKNOWN";
            m_bWasUnknown = true;

            offset += 2;

            // Check the correctness of the data length read. Sign bit is the highest bit of the encoded data length byte.
            // If set, it should be cleared. This is an idiosyncrasy of the HOBOware Pro API.
            uint reducedByteFormatLength = GetReducedByteFormatLength(filedata[offset]);
            // Clears the marker bits the same way as the byte constructor, and also works on a
            // clone so the file buffer is left unchanged.
            if (reducedByteFormatLength > 1)
            {
                var localByteClone = (byte[])filedata.Clone();
                CorrectReducedByteFormatLength(localByteClone, (uint)offset, reducedByteFormatLength);
                m_uiTagDataLength = ByteToUInt(localByteClone, (uint)offset, reducedByteFormatLength);
            }
            else
            {
                m_uiTagDataLength = ByteToUInt(filedata, (uint)offset, reducedByteFormatLength);
            }

            // offset now points at the first data byte.
            offset += (int)reducedByteFormatLength;

            m_uiTagDataType = PropertyValueType.ByteStream;
            m_bIsGroupTag = false;
            m_bIsGroupMember = false;
            m_bTagIsModified = false;
            m_byaTagDataBytes = new byte[m_uiTagDataLength];
            Array.Copy(filedata, (int)offset, m_byaTagDataBytes, 0, (int)m_uiTagDataLength);
        }

        #endregion

        /// <summary>
        /// Returns the instance-th tag whose name matches, counting from 1; an instance of 0 also
        /// means the first. Names repeat when a header has several channels, so instance 2 finds
        /// the second channel's tag. Returns null when there are fewer matches than that.
        /// </summary>
        public static HOBOHeaderTag FindTagInList(string findTagName, List<HOBOHeaderTag> list, int instance = 0)
        {
            int count = 0;
            if (instance == 0)
            {
                instance = 1;
            }

            foreach (HOBOHeaderTag tag in list)
            {
                if (tag.GetTagName() == findTagName)
                {
                    count++;
                    if (count == instance)
                    {
                        return tag;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This method recreates and updates the m_byaFullTag byte array.  It should be called 
        /// when any of the members (number, length, data) of the tag are modified.
        /// </summary>
        public void UpdateFullTagByteArray()
        {
            // The end tag is 0xFF 0xFF with no length field, so it cannot go through the general
            // encoder.
            if (m_uiTagNumber == TAG_END)
            {
                m_byaFullTag = CreateTagBytes(m_uiTagNumber);
            }
            else
            {
                // Writes the declared length into the length field and copies the data bytes after
                // it. Data longer than the declared length throws IndexOutOfRangeException;
                // shorter data leaves zero bytes at the end.
                m_byaFullTag = CreateTagBytes(m_uiTagNumber, m_uiTagDataLength, m_byaTagDataBytes);
            }
        }

        /// <summary>
        /// Spaces are removed first, and each remaining pair of hex digits becomes one byte, so "0A
        /// 1B" gives {0x0A, 0x1B}. An odd last digit is dropped, and non-hex text makes
        /// Convert.ToByte throw FormatException.
        /// </summary>
        public static byte[] HexadecimalStringToByteArray(string input)
        {
            var holder = input.Replace(" ", string.Empty);
            int numberChars = holder.Length;
            byte[] bytes = new byte[numberChars / 2];
            for (int i = 0; i < numberChars / 2; i++)
            {
                bytes[i] = Convert.ToByte(holder.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// This method makes a byte array for a tag holding an integer value. The format of an array is 
        /// |  Tag ID    |  Length  |  Value (big endian) |
        /// |  2 bytes   |  1 byte  |    n bytes          |
        /// |--------------------------------------------|
        /// </summary>
        protected byte[] CreateTagBytes(uint iTagNumber, uint iTagLength, int iTagValue)
        {
            // The buffer holds the data plus 2 number bytes and 1 length byte, so a 4-byte value
            // takes 7 bytes.
            byte[] holder = new byte[iTagLength + TAG_BYTE_COUNT + TAG_DATALEN_COUNT];
            // BitConverter writes the low byte first on little-endian machines, so index 1 is the
            // high byte. Copying the bytes in reverse makes the number big-endian: 34824 (0x8808)
            // becomes 0x88 0x08.
            byte[] newTagNumber = BitConverter.GetBytes((ushort)iTagNumber);
            byte newTagLength = (byte)iTagLength;

            holder[0] = (byte)newTagNumber[1];
            holder[1] = (byte)newTagNumber[0];
            holder[2] = (byte)newTagLength;

            // Only lengths 1, 2, 4 and 8 get a value; any other length leaves the data bytes zero.
            // For example, length 4 with value 600 gives 00 00 02 58.
            if (iTagLength == 1)
            {
                holder[3] = (byte)iTagValue;
            }
            else if (iTagLength == 2)
            {
                byte[] valueHolder = BitConverter.GetBytes((ushort)iTagValue);

                holder[3] = (byte)valueHolder[1];
                holder[4] = (byte)valueHolder[0];

            }
            else if (iTagLength == 4)
            {

                byte[] valueHolder = BitConverter.GetBytes((uint)iTagValue);

                holder[3] = (byte)valueHolder[3];
                holder[4] = (byte)valueHolder[2];
                holder[5] = (byte)valueHolder[1];
                holder[6] = (byte)valueHolder[0];
            }
            else if (iTagLength == 8)
            {
                // Casting a negative int to ulong sign-extends it, so -1 fills all eight bytes
                // with 0xFF.
                byte[] valueHolder = BitConverter.GetBytes((ulong)iTagValue);

                holder[3] = (byte)valueHolder[7];
                holder[4] = (byte)valueHolder[6];
                holder[5] = (byte)valueHolder[5];
                holder[6] = (byte)valueHolder[4];
                holder[7] = (byte)valueHolder[3];
                holder[8] = (byte)valueHolder[2];
                holder[9] = (byte)valueHolder[1];
                holder[10] = (byte)valueHolder[0];
            }
            return holder;
        }

        /// <summary>
        /// Unlike the integer overload, this one writes the length field in the reduced format, so
        /// lengths above 127 read back correctly. A 200-byte string gets the two-byte length field
        /// 0x80 0xC8.
        /// </summary>
        protected byte[] CreateTagBytes(uint iTagNumber, uint iTagLength, string strTagValue)
        {
            byte[] holder_ushort = BitConverter.GetBytes((ushort)iTagNumber);
            byte[] holder_array;
            int offset;

            offset = holder_ushort.Length;

            holder_array = MakeReducedByteFormat(iTagLength);
            offset += holder_array.Length;

            // Total size is the data length plus 2 plus the size of the length field.
            byte[] holder = new byte[iTagLength + offset];
            holder[0] = holder_ushort[1];
            holder[1] = holder_ushort[0];
            for (int i = 0; i < holder_array.Length; i++)
            {
                holder[2 + i] = holder_array[i];
            }

            // Pad string with '\0' character to match tag length. Otherwise,
            // ASCIIEncoding will shorten the string which is problematic for parsing the output of the command.
            while (strTagValue.Length < iTagLength)
            {
                // PadRight reaches the target length in one pass, so the loop runs at most once.
                // The string must not be longer than iTagLength, or the copy below throws
                // IndexOutOfRangeException.
                strTagValue = strTagValue.PadRight((int)iTagLength, '\0');
            }

            // ASCIIEncoding writes characters outside ASCII as '?'. GetBytesAsString later trims
            // the NUL padding added above.
            var strHolder = new System.Text.ASCIIEncoding().GetBytes(strTagValue);

            for (int i = 0; i < strHolder.Length; i++)
            {
                holder[offset + i] = strHolder[i];
            }
            return holder;
        }

        /// <summary>
        /// Writes the same header as the string overload and copies the value as given. Callers
        /// pass the value already in big-endian order.
        /// </summary>
        protected byte[] CreateTagBytes(uint iTagNumber, uint iTagLength, byte[] byTagValue)
        {
            byte[] holder_ushort = BitConverter.GetBytes((ushort)iTagNumber);
            byte[] holder_array;
            int offset;

            offset = holder_ushort.Length;

            holder_array = MakeReducedByteFormat(iTagLength);
            offset += holder_array.Length;

            byte[] holder = new byte[iTagLength + offset];
            holder[0] = holder_ushort[1];
            holder[1] = holder_ushort[0];
            for (int i = 0; i < holder_array.Length; i++)
            {
                holder[2 + i] = holder_array[i];
            }

            for (int i = 0; i < byTagValue.Length; i++)
            {
                holder[offset + i] = byTagValue[i];
            }
            return holder;
        }


        /// <summary>
        /// Builds a tag with no value: FF FF for the end tag, given as either 65535 or 255;
        /// otherwise the two number bytes and a zero length, such as 88 11 00 for TAG_GROUP_END.
        /// </summary>
        protected byte[] CreateTagBytes(uint iTagNumber)
        {
            byte[] holder;

            if (iTagNumber == TAG_END || iTagNumber == k_gTagEndCompliment)
            {
                holder = new byte[2];
                holder[0] = 0xFF; // 255
                holder[1] = 0xFF; // 255
            }
            else
            {
                byte[] holder_ushort = BitConverter.GetBytes((ushort)iTagNumber);
                holder = new byte[3];
                holder[0] = holder_ushort[1];
                holder[1] = holder_ushort[0];
                holder[2] = 0x00;
            }
            return holder;
        }

        /// <summary>
        /// Reversing BitConverter's little-endian output gives the big-endian order that
        /// GetBytesAsFloat reverses back.
        /// </summary>
        protected byte[] CreateTagBytes(uint iTagNumber, uint iTagLength, float fTagValue)
        {
            byte[] byTagValue = BitConverter.GetBytes(fTagValue);
            byTagValue = ReverseByteArray(byTagValue);

            return CreateTagBytes(iTagNumber, iTagLength, byTagValue);
        }

        /// <summary>
        /// Same reversal as the float overload, over eight bytes, matching what GetBytesAsDouble
        /// reads.
        /// </summary>
        protected byte[] CreateTagBytes(uint iTagNumber, uint iTagLength, double dTagValue)
        {
            byte[] byTagValue = BitConverter.GetBytes(dTagValue);
            byTagValue = ReverseByteArray(byTagValue);

            return CreateTagBytes(iTagNumber, iTagLength, byTagValue);
        }

        /// <summary>
        /// Writes eight calendar bytes: Year / 100, Year % 100, month, day, hour, minute, second,
        /// and hundredths of a second, which GetBytesAsDateTime reads back. 456 milliseconds are
        /// stored as 45, so the last digit is lost.
        /// </summary>
        protected byte[] CreateTagBytes(uint iTagNumber, uint iTagLength, DateTime dateTime)
        {
            byte[] holder_ushort = BitConverter.GetBytes((ushort)iTagNumber);
            byte newTagLength = (byte)iTagLength;
            byte[] holder = new byte[iTagLength + TAG_BYTE_COUNT + TAG_DATALEN_COUNT];
            holder[0] = holder_ushort[1];
            holder[1] = holder_ushort[0];
            holder[2] = (byte)newTagLength;
            int temp = dateTime.Year / 100;
            holder[3] = Convert.ToByte(temp);
            temp = dateTime.Year % 100;
            holder[4] = Convert.ToByte(temp);
            holder[5] = (byte)dateTime.Month;
            holder[6] = (byte)dateTime.Day;
            holder[7] = (byte)dateTime.Hour;
            holder[8] = (byte)dateTime.Minute;
            holder[9] = (byte)dateTime.Second;
            temp = dateTime.Millisecond / 10;
            holder[10] = (byte)temp;
            return holder;
        }

        /// <summary>
        /// This method simply is for reversing the order of a byte array.
        /// It is used to convert values to network byte order when creating a new tag.
        /// </summary>
        public byte[] ReverseByteArray(byte[] inputArray)
        {
            // Copies into a new array from the end and leaves the input unchanged.
            byte[] outputArray = new byte[inputArray.Length];
            int i = 0;
            int j = inputArray.Length - 1;

            while (i < inputArray.Length)
            {
                outputArray[j] = inputArray[i];
                i++;
                j--;
            }

            return outputArray;
        }

        /// <summary>
        /// Zero for dictionary entries, which are never parsed from bytes.
        /// </summary>
        public uint GetFullLength()
        {
            return m_uiFullLength;
        }

        /// <summary>
        /// Changes only the number. Call UpdateFullTagByteArray afterwards to rebuild the encoded
        /// bytes.
        /// </summary>
        public void SetTagNumber(uint number)
        {
            m_uiTagNumber = number;
        }

        public uint GetTagNumber()
        {
            return m_uiTagNumber;
        }

        /// <summary>
        /// Creates a hex formatted tag number, prefixes it with '0x' and returns it as a string to the caller
        /// Eg, 0x869B, 0x23AF
        /// </summary>
        /// <returns></returns>
        public string GetTagNumberString()
        {
            // ToString("X") gives uppercase hex with no padding, so 34824 gives 0x8808 and the raw
            // end marker 255 gives 0xFF.
            return "0x" + m_uiTagNumber.ToString("X");
        }

        /// <summary>
        /// Sets the textual representation of the TAG in the Header Section
        /// </summary>
        /// <param name="name"></param>
        public void SetTagName(string name)
        {
            this.m_strTagName = name;
        }

        /// <summary>
        /// Gets the textual representation of the TAG in the Header section
        /// Eg. TAG_USB_VID, TAG_USB_VERSION
        /// </summary>
        /// <returns></returns>
        public string GetTagName()
        {
            return this.m_strTagName;
        }

        public void SetTagType(PropertyValueType tagType)
        {
            this.m_uiTagDataType = tagType;
        }

        public PropertyValueType GetTagType()
        {
            return this.m_uiTagDataType;
        }

        /// <summary>
        /// Changes the declared length only; the data bytes are not resized.
        /// </summary>
        public void SetTagLength(uint length)
        {
            this.m_uiTagDataLength = length;
        }

        /// <summary>
        /// Length of the data bytes of the TAG
        /// </summary>
        /// <returns></returns>
        public uint GetTagLength()
        {
            return this.m_uiTagDataLength;
        }

        public string GetTagLengthString()
        {
            return m_uiTagDataLength.ToString();
        }

        public void SetIsGroupTag(bool isGroupTag)
        {
            this.m_bIsGroupTag = isGroupTag;
        }

        public bool IsGroupTag()
        {
            return this.m_bIsGroupTag;
        }

        public void SetIsGroupMember(bool isGroupMember)
        {
            this.m_bIsGroupMember = isGroupMember;
        }

        public bool IsGroupMember()
        {
            return this.m_bIsGroupMember;
        }

        /// <summary>
        /// Sets the string representation of the data bytes in the particular TAG
        /// </summary>
        public void SetTagDataString()
        {
            // Computes the text from the current data bytes and type each time, replacing any text
            // set through StrDataAsString.
            this.m_strDataAsString = GetDataAsString();
        }

        public string GetTagDataString()
        {
            // Returns the text last stored, which is null if nothing has computed or set it yet.
            return this.m_strDataAsString;
        }

        /// <summary>
        /// Alias method to the SetTagDataString method
        /// </summary>
        /// <returns></returns>
        public string GetDataString()
        {
            // Recomputes before returning, so the result matches the current data bytes and type.
            SetTagDataString();
            return this.m_strDataAsString;
        }

        /// <summary>
        /// The base version returns the shared static m_knownTagList itself, not a copy, so changes
        /// to the returned dictionary affect every caller. Overrides can supply a different tag
        /// set.
        /// </summary>
        public virtual Dictionary<int, HOBOHeaderTag> GetLoggerSpecificTagList() 
        {
            return HOBOHeaderTag.m_knownTagList;
        }

        /// <summary>
        /// Linear search by number. A match copies the name, type and group flags, but not the
        /// property name, which GetPropertyName supplies later.
        /// </summary>
        public bool IsKnownTag(Dictionary<int, HOBOHeaderTag> tagDictionary)
        {
            foreach (HOBOHeaderTag entry in tagDictionary.Values)
            {
                if (entry.GetTagNumber() == m_uiTagNumber)
                {
                    this.SetTagName(entry.GetTagName());
                    this.SetTagType(entry.GetTagType());
                    this.SetIsGroupTag(entry.IsGroupTag());
                    this.SetIsGroupMember(entry.IsGroupMember());

                    return true;
                }
                else if (m_uiTagNumber == 255 && m_uiTagDataLength == 255)
                {
                    this.SetTagName("TAG_END");
                    this.SetTagNumber(HOBOHeaderTag.TAG_END);
                    this.SetTagLength(0);
                    this.SetTagType(PropertyValueType.Nan);
                    this.SetIsGroupTag(false);
                    this.SetIsGroupMember(false);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches the number against m_knownTagList only, never a logger-specific dictionary. On a
        /// normal match it does not set m_uiTagNumber; the string constructor sets that afterwards.
        /// </summary>
        public bool IsKnownTag(uint thisTag)
        {
            foreach (HOBOHeaderTag entry in m_knownTagList.Values)
            {
                if (entry.GetTagNumber() == thisTag)
                {

                    this.SetTagName(entry.GetTagName());
                    this.SetTagType(entry.GetTagType());
                    this.SetIsGroupTag(entry.IsGroupTag());
                    this.SetIsGroupMember(entry.IsGroupMember());

                    return true;
                }
                else if (thisTag == 255 || thisTag == HOBOHeaderTag.TAG_END)
                {
                    this.SetTagName("TAG_END");
                    this.SetTagNumber(HOBOHeaderTag.TAG_END);
                    this.SetTagLength(0);
                    this.SetTagType(PropertyValueType.Nan);
                    this.SetIsGroupTag(false);
                    this.SetIsGroupMember(false);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method returns the number of bytes required to encode the length of the TAG
        /// </summary>
        /// <param name="firstByte"></param>
        /// <returns></returns>
        private uint GetReducedByteFormatLength(byte firstByte)
        {
            // Counts leading set bits: 0x7F gives 1, 0x81 gives 2, 0xC3 gives 3. 0x00 and 0xFF are
            // fixed at 1, so 0xFF 0xFF splits into two one-byte fields.
            uint size = 0;

            if (firstByte == 0x00)
            {
                return 1;
            }

            if (firstByte == 0XFF)
            {
                return 1;
            }

            size = 1;
            byte temp = firstByte;
            // Each left shift moves the next bit to the top, and the loop ends at the first clear
            // bit, so 0xFE gives the largest result, 8.
            while ((temp & SIGN_BIT) == SIGN_BIT)
            {
                size++;
                temp = (byte)(temp << 1);
            }
            return size;
        }

        /// <summary>
        /// Method input byte array whose first byte is MSB. In the algorithm
        /// that we use for variable length bytes num we must reset the 7th bit to 0
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        private void CorrectReducedByteFormatLength(byte[] bytes, uint offset, uint length)
        {
            // Clears the marker bits of the first length byte only. A 2-byte field is masked with
            // 0x7F; a 3-byte field with 0x7F and then 0x3F, which leaves the value bits, so 0xC3
            // becomes 0x03.
            byte numRes = 0x7F;

            while (length-- > 1)
            {
                bytes[offset] &= numRes;
                numRes >>= 1;
            }
        }

        /// <summary>
        /// Alternative format for encoding bytes
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] MakeReducedByteFormat(uint data)
        {
            // Inverse of the two methods above. Values 0-127 take one byte, values up to 16383
            // take two bytes marked 0x80, and values up to 2097151 take three bytes marked 0xC0.
            // So 300 gives 0x81 0x2C and 200000 gives 0xC3 0x0D 0x40.
            byte[] holder;

            if (data <= 127)
            {
                holder = new byte[1] { 0x00 };
                holder[0] = Convert.ToByte(data);
            }
            else if (data <= 16383)
            {
                holder = new byte[2];
                holder[1] = Convert.ToByte(data & 0x000000FF);
                holder[0] = Convert.ToByte(data >> 8);
                holder[0] = Convert.ToByte(0x80 | holder[0]);

            }
            else if (data <= 2097151)
            {
                holder = new byte[3];
                holder[2] = Convert.ToByte(data & 0x000000FF);

                data = data >> 8;
                holder[1] = Convert.ToByte(data & 0x000000FF);

                holder[0] = Convert.ToByte(data >> 8);
                holder[0] = Convert.ToByte(0xC0 | holder[0]);
            }
            else
            {
                // Values above 2097151 get the single byte 0xFF, which reads back as a one-byte
                // length of 255.
                holder = new byte[1] { 0xFF };
            }
            return holder;
        }

        /// <summary>
        /// Utility method to convert big endian bytes to unsigned int.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private uint ByteToUInt(byte[] bytes, uint offset, uint length)
        {
            // Accumulates big-endian: 0x01 0x2C gives (1 << 8) + 0x2C = 300. With more than 4
            // bytes only the last four remain, because the earlier ones shift out of the uint.
            uint holder = 0x0;
            for (int i = 0; i < length; i++)
            {
                holder <<= 8;
                holder += bytes[i + offset];
            }
            return holder;
        }

        #region Methods to retrieve byte into corretly formatted data

        /// <summary>
        /// Returns the stored array itself, so changes the caller makes to it change the tag.
        /// </summary>
        public byte[] GetAllDataBytes()
        {
            return this.m_byaTagDataBytes;
        }

        public sbyte GetBytesAsSignedInt8()
        {
            // A byte above 127 wraps to its negative two's complement value.
            var byteToInt = unchecked((sbyte)this.m_byaTagDataBytes[0]);
            return byteToInt;
        }


        /// <summary>
        /// Convert.ToByte on a byte returns it unchanged. Empty data throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte GetBytesAsUnsignedInt8()
        {
            var byteToInt = Convert.ToByte(this.m_byaTagDataBytes[0]);
            return byteToInt;
        }

        // Data bytes are stored most significant byte first
        public short GetBytesAsSignedInt16()
        {
            // A single byte is sign-extended through GetBytesAsSignedInt8, and empty data gives 0.
            // With two or more bytes the whole array is reversed and the last two stored bytes are
            // read, so 00 00 01 2C gives 300, the low 16 bits of the big-endian value.
            if (m_byaTagDataBytes.Length < 2)
            {
                if (m_byaTagDataBytes.Length == 1)
                    return GetBytesAsSignedInt8();
                else
                    return 0;
            }
            return BitConverter.ToInt16(ReverseArray(m_byaTagDataBytes), 0);
        }

        public ushort GetBytesAsUnsignedInt16()
        {
            // Same as the signed reader but without sign extension, so a single 0xFF gives 255,
            // not -1.
            if (m_byaTagDataBytes.Length < 2)
            {
                if (m_byaTagDataBytes.Length == 1)
                    return GetBytesAsUnsignedInt8();
                else
                    return 0;
            }
            return BitConverter.ToUInt16(ReverseArray(m_byaTagDataBytes), 0);
        }

        public int GetBytesAsSignedInt32()
        {
            // Lengths 1 and 2 widen through the smaller readers, and a length of 3 gives 0. Four
            // or more bytes read the last four stored bytes, so FF FF FF FE gives -2.
            if (m_byaTagDataBytes.Length < 4)
            {
                if (m_byaTagDataBytes.Length == 1)
                    return GetBytesAsSignedInt8();
                else if (m_byaTagDataBytes.Length == 2)
                    return GetBytesAsSignedInt16();
                else
                    return 0;
            }
            return BitConverter.ToInt32(ReverseArray(m_byaTagDataBytes), 0);
        }

        /// <summary>
        /// Unsigned counterpart of the reader above, so FF FF FF FE gives 4294967294.
        /// </summary>
        public uint GetBytesAsUnsignedInt32()
        {
            if (m_byaTagDataBytes.Length < 4)
            {
                if (m_byaTagDataBytes.Length == 1)
                    return GetBytesAsUnsignedInt8();
                else if (m_byaTagDataBytes.Length == 2)
                    return GetBytesAsUnsignedInt16();
                else
                    return 0;
            }
            return BitConverter.ToUInt32(ReverseArray(m_byaTagDataBytes), 0);
        }

        public long GetBytesAsSignedInt64()
        {
            // Only lengths 1, 2 and 4 widen through the smaller readers; lengths 3, 5, 6 and 7
            // give 0.
            if (m_byaTagDataBytes.Length < 8)
            {
                if (m_byaTagDataBytes.Length == 1)
                    return GetBytesAsSignedInt8();
                else if (m_byaTagDataBytes.Length == 2)
                    return GetBytesAsSignedInt16();
                else if (m_byaTagDataBytes.Length == 4)
                    return GetBytesAsSignedInt32();
                else
                    return 0;
            }
            return BitConverter.ToInt64(ReverseArray(m_byaTagDataBytes), 0);
        }

        public ulong GetBytesAsUnsignedInt64()
        {
            if (m_byaTagDataBytes.Length < 8)
            {
                if (m_byaTagDataBytes.Length == 1)
                    return GetBytesAsUnsignedInt8();
                else if (m_byaTagDataBytes.Length == 2)
                    return GetBytesAsUnsignedInt16();
                else if (m_byaTagDataBytes.Length == 4)
                    return GetBytesAsUnsignedInt32();
                else
                    return 0;
            }
            return BitConverter.ToUInt64(ReverseArray(m_byaTagDataBytes), 0);
        }

        /// <summary>
        /// Decodes as UTF-8 while the string encoder writes ASCII; the two agree for ASCII text.
        /// </summary>
        public string GetBytesAsString()
        {
            // Remove any trailing null character
            return System.Text.Encoding.UTF8.GetString(m_byaTagDataBytes, 0, m_byaTagDataBytes.Length).TrimEnd('\0');
        }

        /// <summary>
        /// No length check. Fewer than four bytes make BitConverter throw ArgumentException, and
        /// more than four read the last four stored bytes.
        /// </summary>
        public float GetBytesAsFloat()
        {
            return BitConverter.ToSingle(ReverseArray(m_byaTagDataBytes), 0);
        }

        public double GetBytesAsDouble()
        {
            // Short data is read as an unsigned integer and converted, not as a float bit pattern,
            // so 00 00 00 2A gives 42.0. Lengths 3, 5, 6 and 7 give 0.
            if (m_byaTagDataBytes.Length < 8)
            {
                if (m_byaTagDataBytes.Length == 1)
                    return GetBytesAsUnsignedInt8();
                else if (m_byaTagDataBytes.Length == 2)
                    return GetBytesAsUnsignedInt16();
                else if (m_byaTagDataBytes.Length == 4)
                    return GetBytesAsUnsignedInt32();
                else
                    return 0;
            }

            return BitConverter.ToDouble(ReverseArray(m_byaTagDataBytes), 0);
        }

        /// <summary>
        /// Reads only the first byte: 0 is false, and any other value, such as 0x01 or 0xFF, is
        /// true.
        /// </summary>
        public bool GetBytesAsBoolean()
        {
            return (m_byaTagDataBytes[0] != FALSE);
        }

        /// <summary>
        /// The last byte is the 1/100 of the seconds where as the Net framework has a precision of 1/1000.
        /// This causes 5 out of 10 dates to wrap back to the same second. Hence consumers of this object 
        /// need to use millisecond as a adjustment to resolve the truncation issue.
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetBytesAsDateTime()
        {
            // Inverse of the DateTime encoder: the first two bytes rebuild the year as century *
            // 100 plus the remainder.
            int year = m_byaTagDataBytes[0] * 100 + m_byaTagDataBytes[1];
            int month = m_byaTagDataBytes[2];
            int day = m_byaTagDataBytes[3];
            int hour = m_byaTagDataBytes[4];
            int minutes = m_byaTagDataBytes[5];
            int seconds = m_byaTagDataBytes[6];
            // Hundredths are multiplied by 10, so 45 gives 450 ms. A byte of 101 or more gives
            // over 1000 and is clamped to 999.
            int milliseconds = m_byaTagDataBytes[7] * 10;
            // avoid "year, month, day, hour, minute, second: Semantic Error"
            milliseconds = (milliseconds > 1000) ? 999 : milliseconds;
            // Kind is Unspecified, so no zone is attached; GetHeaderPropertyList later treats
            // StartTime as time in the logger's zone. Out-of-range fields make the constructor
            // throw ArgumentOutOfRangeException.
            return new DateTime(year, month, day, hour, minutes, seconds, milliseconds, DateTimeKind.Unspecified);
        }

        #endregion

        /// <summary>
        /// Formats by value type, using the current culture for numbers. Types without a case here,
        /// such as UInt32 or Enum, give an empty string.
        /// </summary>
        private string GetDataAsString()
        {
            string dataString = "";
            switch (this.m_uiTagDataType)
            {
                case PropertyValueType.Byte:
                    dataString = Convert.ToString(this.GetBytesAsUnsignedInt8());
                    break;

                case PropertyValueType.SByte:
                    dataString = Convert.ToString(this.GetBytesAsSignedInt8());
                    break;

                case PropertyValueType.Int16:
                    dataString = Convert.ToString(this.GetBytesAsSignedInt16());
                    break;

                case PropertyValueType.Int32:
                    dataString = Convert.ToString(this.GetBytesAsSignedInt32());
                    break;

                case PropertyValueType.Int64:
                    dataString = Convert.ToString(this.GetBytesAsSignedInt64());
                    break;

                case PropertyValueType.Boolean:
                    dataString = this.GetBytesAsBoolean() ? "true" : "false";
                    break;

                case PropertyValueType.String:
                    dataString = this.GetBytesAsString();
                    break;

                case PropertyValueType.Float32:
                    dataString = Convert.ToString(this.GetBytesAsFloat());
                    break;

                case PropertyValueType.Float64:
                case PropertyValueType.Double:
                    dataString = Convert.ToString(this.GetBytesAsDouble());
                    break;

                case PropertyValueType.DateTime:
                    {
                        // case for zero dates in the header info
                        if (this.GetAllDataBytes().Length < 8)
                        {
                            dataString = "";
                        }
                        else
                        {
                            dataString = (this.GetBytesAsDateTime()).ToString();
                        }
                    }
                    break;
                case PropertyValueType.Nan:
                case PropertyValueType.ByteStream:
                    {
                        if (this.m_uiTagDataLength == 0)
                        {
                            dataString = "";
                        }
                        else
                        {
                            // Shows the data as spaced hex, so bytes 0x0A 0x1B give "0A 1B", the
                            // same form HexadecimalStringToByteArray reads back.
                            dataString = System.BitConverter.ToString(this.GetAllDataBytes()).Replace("-", " "); ;
                        }
                    }
                    break;
                default:
                    break;
            }

            return dataString;
        }


        /// <summary>
        /// Generic method to reverse array sequence.
        /// Reverse the byte array to match the endianess on intel platforms
        /// </summary>
        private byte[] ReverseArray(byte[] array)
        {
            // Same reversal as ReverseByteArray. The GetBytesAs readers use it to turn big-endian
            // data into BitConverter's little-endian order.
            int iLen = array.Length;
            byte[] temp = new byte[iLen];

            int iIndex = iLen - 1;
            for (int i = 0; i < iLen; i++)
            {
                temp[i] = array[iIndex - i];
            }
            return temp;
        }

        #region Convenience Methods

        /// <summary>
        /// Converts the byte array from the logger to a list of known HOBOHeaderTag objects
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        public List<HOBOHeaderTag> GetHeaderTagList(byte[] byteArray, uint startIndex = k_structHdrEnd)
        {
            // Returns only the tags the logger's dictionary knows; unknown tags are stepped over
            // by their full length and dropped. Parsing stops at the end marker, once the offset
            // passes 4096, or at the first exception, which is logged while the list built so far
            // is still returned.
            List<HOBOHeaderTag> listHOBOHeaderTags = new List<HOBOHeaderTag>();
            uint index = startIndex;

            // The virtual call lets a derived instance supply its own tag set. The tags created
            // below are still plain HOBOHeaderTag objects.
            specificTagList = this.GetLoggerSpecificTagList();

            while (index < byteArray.Length)
            {
                try
                {
                    // A declared length that runs past the buffer makes this constructor throw
                    // into the catch below.
                    HOBOHeaderTag hobo = new HOBOHeaderTag(byteArray, index);
                    // The offset moves on before the known-tag check, so unknown tags are skipped
                    // by their own length.
                    index += hobo.GetFullLength();
                    if (hobo.IsKnownTag(specificTagList))
                    {
                        listHOBOHeaderTags.Add(hobo);
                    }

                    // Both numbers are tested because IsKnownTag turns the raw 255 into 65535 but
                    // leaves it at 255 when its dictionary is empty.
                    if (hobo.GetTagNumber() == k_gTagEndCompliment || hobo.GetTagNumber() == 65535
                        || index > k_gMaxHeaderSize)
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    NorsaFen.Current.Logger.Error($"Error Parsing the header. Breaking the loop. \n{e}");
                    break;
                }
            }
            return listHOBOHeaderTags;
        }
        #endregion

        /// <summary>
        ///  Replaces the updated value in the inputted iTagNumber/value into the byte[]
        /// </summary>
        public static void ReplaceHeaderTagValue(ref byte[] loggerData, uint iTagNumber, byte[] valueData)
        {
            // Walks the tags from offset 4 and overwrites the data of the first tag with the given
            // number, in place. The length field is not touched, so valueData should be exactly
            // the tag's data length; a longer value overwrites the following tag's bytes and a
            // shorter one leaves old bytes.
            uint index = 4;
            while (index < loggerData.Length)
            {
                HOBOHeaderTag tag = new HOBOHeaderTag(loggerData, index);
                if (tag.GetTagNumber() == iTagNumber)
                {
                    // The data starts 3 bytes into the tag, after two number bytes and a one-byte
                    // length field. That layout holds only for data of up to 127 bytes.
                    uint destinationOffset = index + 3;
                    System.Buffer.BlockCopy(valueData, 0, loggerData, (int)destinationOffset, valueData.Length);
                    break;
                }

                index += tag.GetFullLength();
                // Tags here do not pass through IsKnownTag, so the end marker shows up as 255;
                // TAG_END is tested as well.
                if (tag.GetTagNumber() == HOBOHeaderTag.TAG_END || tag.GetTagNumber() == HOBOHeaderTag.k_gTagEndCompliment)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Looks the name up by key (the tag number) once and caches it in the tag, so later calls
        /// with another dictionary return the first result. Returns null if neither the dictionary
        /// nor a constructor supplied a name.
        /// </summary>
        public string GetPropertyName(Dictionary<int, HOBOHeaderTag> specificTagList)
        {
            // Getting this property from HOBOHeaderTagList
            if (m_strPropertyName == null)
            {
                HOBOHeaderTag entry;
                specificTagList.TryGetValue((int)this.m_uiTagNumber, out entry);
                if (entry != null)
                {
                    m_strPropertyName = entry.m_strPropertyName;
                }
                // If not there, constructor must have defined it already
            }

            return m_strPropertyName;
        }

        /// <summary>
        /// propertyValue must be a DeviceProperty: the 'as' cast gives null for any other type, and
        /// the call then throws NullReferenceException. Each case uses the same typed reader as
        /// GetValue.
        /// </summary>
        public void UpdatePropertyValue(IDeviceProperty propertyValue)
        {
            switch (this.m_uiTagDataType)
            {
                case PropertyValueType.Boolean:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsBoolean(), false);
                    break;

                case PropertyValueType.SByte:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsSignedInt8(), false);
                    break;

                case PropertyValueType.Byte:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsUnsignedInt8(), false);
                    break;

                case PropertyValueType.Int16:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsSignedInt16(), false);
                    break;

                case PropertyValueType.Int32:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsSignedInt32(), false);
                    break;

                case PropertyValueType.Int64:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsSignedInt64(), false);
                    break;

                case PropertyValueType.Float64:
                case PropertyValueType.Double:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsDouble(), false);
                    break;

                case PropertyValueType.Float32:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsFloat(), false);
                    break;

                case PropertyValueType.String:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsString(), false);
                    break;

                case PropertyValueType.DateTime:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetBytesAsDateTime(), false);
                    break;

                case PropertyValueType.ByteStream:
                    (propertyValue as DeviceProperty).UpdateValueInternally(this.GetAllDataBytes(), false);
                    break;

                default:
                    // Types without a case, such as Nan or UInt32, are only reported on the
                    // console, and the property is left unchanged.
                    Console.WriteLine("UpdatePropertyValue: Unhandled type = " + this.m_uiTagDataType.ToString());
                    break;
            }
        }

        /// <summary>
        /// Boxes the typed reading of the data. Nan, UInt32, Enum and any other type without a case
        /// return null, and GetHeaderPropertyList passes that result on to the property it updates.
        /// </summary>
        public object GetValue()
        {
            switch (this.m_uiTagDataType)
            {
                case PropertyValueType.Boolean:
                    return this.GetBytesAsBoolean();

                case PropertyValueType.SByte:
                    return this.GetBytesAsSignedInt8();

                case PropertyValueType.Byte:
                    return this.GetBytesAsUnsignedInt8();

                case PropertyValueType.Int16:
                    return this.GetBytesAsSignedInt16();

                case PropertyValueType.Int32:
                    return this.GetBytesAsSignedInt32();

                case PropertyValueType.Int64:
                    return this.GetBytesAsSignedInt64();

                case PropertyValueType.Float64:
                case PropertyValueType.Double:
                    return this.GetBytesAsDouble();

                case PropertyValueType.Float32:
                    return this.GetBytesAsFloat();

                case PropertyValueType.String:
                    return this.GetBytesAsString();

                case PropertyValueType.DateTime:
                    return this.GetBytesAsDateTime();

                case PropertyValueType.ByteStream:
                    return this.GetAllDataBytes();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Defaults for hooks used by GetHeaderPropertyList: TAG_INTERVAL is not turned into a
        /// multi-rate list, and no PID tag is skipped.
        /// </summary>
        protected virtual bool ShouldConvertIntervalToMultiRate(Device telnotroDevice) => false;
        protected virtual bool ShouldSkipPIDTag(HOBOHeaderTag tag, Device telnotroDevice) => false;

        /// <summary>
        /// Returning true tells GetHeaderPropertyList that the tag is fully handled. Because
        /// bHeaderIndex is passed by ref, an override can also move the offset past tags it
        /// consumes.
        /// </summary>
        protected virtual bool ProcessLoggerSpecificTag(
            HOBOHeaderTag tag,
            Device telnotroDevice,
            byte[] byteArray,
            ref uint bHeaderIndex,
            ref byte channelOrdinal,
            ref byte lockoutType,
            ref int loggingInterval,
            ILogger _logger,
            Dictionary<int, HOBOHeaderTag> specificTagList)
        {
            return false; // Default no-op
        }
        /// <summary>
        /// Called before the channel search with the offset just after the channel tag;
        /// channelOrdinal is passed by ref so an override can change the numbering.
        /// </summary>
        protected virtual void ProcessDynamicChannels(Device telnotroDevice, byte[] byteArray, uint headerIndex, ILogger _logger, ref byte channelOrdinal)
        {
            // Default no-op
        }
        protected virtual void AdjustLoggingIntervalForChannel(Device telnotroDevice, ref int loggingInterval)
        {
            // Default no-op
        }
        protected virtual void ApplySensorSpecAndXfer(Device telnotroDevice, IChannel ent, ISensorPort sensorPortInfo, IChannel channelInfo)
        {
            // Looks up the sensor table by model number, channel id, configured sensor id, scaling
            // range and Param, and copies the spec and transfer function onto the channel. The
            // middle result is discarded, and channelInfo must be a Channel for the casts.
            var (sensorSpec, _, xfer) = SensorTable.Instance[(
                telnotroDevice.Properties.ModelNumber.Value,
                channelInfo.ChannelId,
                sensorPortInfo.ConfiguredSensor.SensorID,
                channelInfo.ScalingRange,
                channelInfo.Param)];

            ((Channel)channelInfo).SensorSpec = sensorSpec;
            ((Channel)channelInfo).Xfer = xfer;
        }

        protected virtual bool HasDynamicChannels (Device telnotroDevice) => false;

        private void ProcessChannelIntervalTag(
            HOBOHeaderTag tag,
            Device telnotroDevice,
            byte[] byteArray,
            ref uint bHeaderIndex,
            ref byte channelOrdinal,
            ref byte lockoutType,
            ref int loggingInterval,
            ILogger _logger,
            Dictionary<int, HOBOHeaderTag> specificTagList)
        {
            // Each call handles one channel group and matches it to the channel whose ordinal
            // equals channelOrdinal.
            _logger.Debug($"{this.GetType().Name}.{nameof(ProcessChannelIntervalTag)}: Found CHANNEL/INTERVAL : {tag.GetTagNumberString()}|{tag.GetTagName()}");

            // Hook for extension types to process lists of dynamic channels
            ProcessDynamicChannels(telnotroDevice, byteArray, bHeaderIndex, _logger, ref channelOrdinal);

            foreach (var ent in telnotroDevice.Properties.Channels.GetOrderedChannelsByOrdinal())
            {
                // Derived channels that are not configurable are passed over in the ordinal
                // search.
                if (!ent.IsConfigurable && ent.IsDerived)
                    continue;

                try
                {
                    if (ent.Ordinal == channelOrdinal)
                    {
                        _logger.Debug($"ChannelProps Entry: {ent.Ordinal}");

                        var (sensorPortInfo, channelInfo) = telnotroDevice.GetSensorPortAndChannelByOrdinal(_logger, channelOrdinal);

                        // Hook for derived types to apply unique instrument interval adjustments
                        AdjustLoggingIntervalForChannel(telnotroDevice, ref loggingInterval);

                        // channelOrdinal++ passes the current ordinal and then counts on, so the
                        // next channel tag matches the following channel. The first call handles
                        // ordinal 1 and leaves 2 for the next.
                        GetChannelTags(telnotroDevice, sensorPortInfo, channelInfo, byteArray, bHeaderIndex, out uint updatedHeaderIdx, channelOrdinal++,
                            lockoutType, loggingInterval, _logger, specificTagList);

                        // The spec and transfer function are applied only for interchangeable
                        // ports on loggers without dynamic channels, and only after GetChannelTags
                        // has filled Param, which is one of the lookup keys.
                        if (sensorPortInfo.IsInterchangeable && !HasDynamicChannels(telnotroDevice))
                        {
                            // Hook for base logger transfer functions
                            ApplySensorSpecAndXfer(telnotroDevice, ent, sensorPortInfo, channelInfo);
                        }

                        // Moving the caller's offset past TAG_GROUP_END keeps the outer loop from
                        // reading the channel's tags again. If no channel has the ordinal, the
                        // offset stays just after the channel tag, and the outer loop reads the
                        // group's member tags as ordinary tags.
                        bHeaderIndex = updatedHeaderIdx;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one channel is logged, and the search goes on with the next
                    // channel.
                    _logger.Error($"{GetType().Name}.{nameof(ProcessChannelIntervalTag)}: Caught exception handling channel {ent.ChannelName}, ordinal {ent.Ordinal}, exception is {ex.Message}");
                }
            }
        }

        protected virtual bool SupportsMultiRateLogging(Device telnotroDevice) => false;
        /// <summary>
        /// Called for every TAG_INTERVAL_GROUP, whether or not multi-rate logging is supported,
        /// after the base group reader and with the offset passed by ref.
        /// </summary>
        protected virtual void ProcessMultipleLoggingIntervals(Device telnotroDevice, byte[] byteArray, ref uint bHeaderIndex, ILogger _logger, ref int loggingInterval)
        {
            // Default no-op
        }

        /// <summary>
        /// Receives known tags that have no writable device property and no case of their own.
        /// propertyEntry may be null or read-only here.
        /// </summary>
        protected virtual void ProcessUnknownHeaderTag(
            HOBOHeaderTag tag,
            Device telnotroDevice,
            IDeviceProperty deviceProperty,
            ILogger _logger,
            Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // Default no-op
        }


        /// <summary>
        /// This method extracts all TAGS defined in the HoboHeaderTagList and updates the name/value pairs associated with it
        /// Additional functionality for each logger type is performed in its corresponding virtual methods
        /// </summary>
        /// <param name="byteArray">byte[] read from the logger</param>
        public int GetHeaderPropertyList(byte[] byteArray, Device telnotroDevice, ILogger _logger)
        {
            // Counts known tags, including TAG_DEVICE_SIZE and the end tag. The count is returned
            // even when an exception ends the parse early.
            int count = 0;
            // Known tags of type Nan that reach the default case; this count is only logged.
            int rejectCount = 0;
            try
            {
                List<HOBOHeaderTag> listHOBOHeaderTags = new List<HOBOHeaderTag>();
                // Parsing starts past the first four bytes, as in GetHeaderTagList.
                uint bHeaderIndex = 4;
                byte channelOrdinal = DEFAULT_INDEX;
                byte lockoutType = 0;

                // The lockout type comes from the device's current property, parsed from its text.
                // Non-numeric text throws before the loop and ends the whole parse through the
                // outer catch.
                var lockOutTypeValue = telnotroDevice["LockoutType"];
                if (lockOutTypeValue != null)
                {
                    lockoutType = byte.Parse(lockOutTypeValue.ToString());
                }

                // Stays 0 until an interval group, the cache hook or another hook sets it. Channel
                // lockout times are multiplied by it, so channel groups read before that get zero
                // lockouts in the base calculation.
                int loggingInterval = 0;
                var loggerSpecificTagList = this.GetLoggerSpecificTagList();

                while (bHeaderIndex < byteArray.Length)
                {
                    // Unmatched tags are still stepped over and still reach the time zone switch
                    // below, but write nothing to the device.
                    var tag = new HOBOHeaderTag(byteArray, bHeaderIndex);
                    // The offset moves past each tag first; the group handlers below move it
                    // further, past the tags they consume.
                    bHeaderIndex += tag.GetFullLength();

                    if (tag.IsKnownTag(loggerSpecificTagList))
                    {
                        count++; // Count of known tags processed.

                        // TAG_DEVICE_SIZE is counted but never written to the device.
                        if (tag.GetTagNumber() == TAG_DEVICE_SIZE)
                            continue;

                        // The first call caches the property name in the tag; the second call
                        // returns the cached name for the device lookup.
                        tag.GetPropertyName(loggerSpecificTagList);
                        var propertyEntry = telnotroDevice[tag.GetPropertyName(loggerSpecificTagList)];
                        // Writable properties get the tag's value here. Tags with no device
                        // property, or with a read-only one, go to the special handling below
                        // instead.
                        if (propertyEntry != null && (propertyEntry).PropertyType != LorraVex.Devices.Properties.PropertyType.ReadOnly)
                        {
                            try
                            {
                                // For multi-rate loggers a plain interval becomes a one-entry
                                // interval list with 0 points, which an interval group read later
                                // replaces. The continue also skips the interval check after the
                                // switch.
                                if (ShouldConvertIntervalToMultiRate(telnotroDevice) && tag.GetTagNumber() == TAG_INTERVAL)
                                {
                                    IMultiRateLoggingIntervalArray intervalArray = new MultiRateLoggingIntervalArray();
                                    var newInterval = new MultiRateLoggingInterval();

                                    newInterval.Interval = TimeSpan.FromSeconds(tag.GetBytesAsSignedInt32());
                                    newInterval.Points = 0; // No continues cadence yet.

                                    intervalArray.Add(newInterval);
                                    telnotroDevice.Properties.SetValue(PropertyKeys.LoggingIntervals, intervalArray, false, false, LorraVex.Devices.Properties.PropertyType.Configurable);
                                    continue;
                                }
                                // For the UserPlug8 model the interval is stored as a TimeSpan of
                                // that many seconds, so 600 gives 10 minutes.
                                if (tag.GetTagNumber() == TAG_INTERVAL && telnotroDevice.Properties.ModelNumber.Value == (short)ModelType.UserPlug8)
                                {
                                    telnotroDevice.Properties.SetValue(PropertyKeys.LoggingInterval, TimeSpan.FromSeconds(tag.GetBytesAsSignedInt32()), false, false, LorraVex.Devices.Properties.PropertyType.Configurable);
                                    continue;
                                }

                                // Some devices might not use this TAG value (Eg, Mx devices)
                                if (ShouldSkipPIDTag(tag, telnotroDevice))
                                    continue;

                                // When the value types match, the existing property is updated in
                                // place.
                                if (propertyEntry.PropertyValueType == tag.m_uiTagDataType)
                                {
                                    (propertyEntry as DeviceProperty).UpdateValueInternally(tag.GetValue(), false);
                                    _logger.Verbose($"GetHeaderPropertyList: Updated the value in PropertyEntry {propertyEntry.PropertyName}, value is {propertyEntry}");
                                }
                                else if (propertyEntry.PropertyValueType == PropertyValueType.Enum)
                                {
                                    if (tag.m_uiTagNumber == TAG_TEMPERATURE_SCALE)
                                    {
                                        telnotroDevice[propertyEntry.PropertyName] = DevicePropertyBuilder.Build(propertyEntry.PropertyName, tag.GetValue(), PropertyValueType.SByte, propertyEntry.PropertyType, propertyEntry.IsRealTime);
                                    }
                                    else
                                    {
                                        telnotroDevice[propertyEntry.PropertyName] = DevicePropertyBuilder.Build(propertyEntry.PropertyName, tag.GetValue(), PropertyValueType.Byte, propertyEntry.PropertyType, propertyEntry.IsRealTime);
                                    }
                                }
                                else
                                {
                                    // Other mismatches replace the property with one built from
                                    // the tag's boxed value and the property's own declared type.
                                    telnotroDevice[propertyEntry.PropertyName] = DevicePropertyBuilder.Build(propertyEntry.PropertyName, tag.GetValue(), propertyEntry.PropertyValueType, propertyEntry.PropertyType, propertyEntry.IsRealTime);
                                    _logger.Verbose($"GetHeaderPropertyList: Replaced the type and value in PropertyEntry {propertyEntry.PropertyName}, prop value type {propertyEntry.PropertyValueType}, tag type {tag.m_uiTagDataType}, value is {propertyEntry}");
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one property is logged, and the parse goes on with
                                // the next tag.
                                _logger.Error("GetHeaderPropertyList: Caught exception handling PropertyEntry " + propertyEntry.PropertyName + ", exception is " + ex.Message);
                            }
                        }
                        else
                        {
                            // Logger-specific handling runs first, so a derived type can take over
                            // any tag here, including channel and interval tags.
                            if (ProcessLoggerSpecificTag(tag, telnotroDevice, byteArray, ref bHeaderIndex, ref channelOrdinal, ref lockoutType, ref loggingInterval, _logger, loggerSpecificTagList))
                            {
                                continue;
                            }

                            switch (tag.GetTagNumber())
                            {
                                #region CHANNEL/INTERVAL CALLS
                                // Relaunch commands are skipped, along with the time zone and end
                                // checks after this switch.
                                case TAG_RELAUNCH_COMMANDS:
                                    continue;

                                case TAG_INTERVAL:
                                case TAG_CHANNEL:
                                    ProcessChannelIntervalTag(tag, telnotroDevice, byteArray, ref bHeaderIndex, ref channelOrdinal, ref lockoutType, ref loggingInterval, _logger, loggerSpecificTagList);
                                    break;

                                case TAG_SENSOR:
                                    // Sensor groups are consumed here; the returned offset points
                                    // just past their TAG_GROUP_END.
                                    bHeaderIndex = GetSensorTags(telnotroDevice, byteArray, bHeaderIndex, _logger, specificTagList);
                                    break;

                                case TAG_INTERVAL_GROUP:
                                    try
                                    {
                                        _logger.Debug("HOBOHeaderTag.GetHeaderPropertyList: Found new Interval Group : " + tag.GetTagNumberString() + "|" + tag.GetTagName());
                                        // The group's sub-tags are read here only when the logger
                                        // supports multi-rate logging. Otherwise only the hook
                                        // below sees them, and unless it moves the offset the
                                        // outer loop reads them as top-level tags.
                                        if (SupportsMultiRateLogging(telnotroDevice))
                                        {
                                            // value only carries the interval and the points for
                                            // the debug message.
                                            dynamic value = new DynamicProperty();

                                            var newMultInterval = new MultiRateLoggingInterval();
                                            var array = telnotroDevice.Properties.MultiRateLoggingIntervals;

                                            // Reads TAG_INTERVAL and TAG_POINTS sub-tags until the
                                            // closing tag and steps over any other sub-tag.
                                            // Sub-tags are not passed through IsKnownTag, so the
                                            // comparisons use raw numbers.
                                            while (true)
                                            {
                                                var subTag = new HOBOHeaderTag(byteArray, bHeaderIndex);
                                                bHeaderIndex += subTag.GetFullLength();

                                                if (subTag.GetTagNumber() == HOBOHeaderTag.TAG_END || subTag.GetTagNumber() == HOBOHeaderTag.TAG_GROUP_END)
                                                {
                                                    break;
                                                }

                                                switch (subTag.GetTagNumber())
                                                {
                                                    case HOBOHeaderTag.TAG_INTERVAL:
                                                        value.Interval = subTag.GetBytesAsSignedInt32();
                                                        newMultInterval.Interval = TimeSpan.FromSeconds(subTag.GetBytesAsSignedInt32());
                                                        break;

                                                    case HOBOHeaderTag.TAG_POINTS:
                                                        value.Points = subTag.GetBytesAsSignedInt32();
                                                        newMultInterval.Points = subTag.GetBytesAsSignedInt32();
                                                        break;

                                                    default:
                                                        break;
                                                }
                                            }

                                            IMultiRateLoggingIntervalArray intervalList;
                                            // An existing list gets the new entry appended, after
                                            // a lone 0-point placeholder from a plain TAG_INTERVAL
                                            // is removed. Groups of 60 s with 100 points and then
                                            // 600 s with 200 points give a two-entry list.
                                            if (array != null)
                                            {
                                                intervalList = array.Value;
                                                // A single interval without points is only a placeholder
                                                if (intervalList.Count == 1 && intervalList[0].Points == 0)
                                                {
                                                    intervalList.Clear();
                                                }
                                                intervalList.Add(newMultInterval);
                                            }
                                            else
                                            {
                                                // With no list property yet, a new one-entry list is
                                                // stored as the LoggingIntervals property.
                                                intervalList = new MultiRateLoggingIntervalArray { newMultInterval };
                                                telnotroDevice[PropertyKeys.LoggingIntervals] = DevicePropertyBuilder.Build<IMultiRateLoggingIntervalArray>(PropertyKeys.LoggingIntervals, intervalList, LorraVex.Devices.Properties.PropertyType.Configurable, false);
                                            }

                                            // loggingInterval, which lockout times use, follows
                                            // the first entry of the list, so a 60-second first
                                            // interval gives 60.
                                            loggingInterval = (int)telnotroDevice.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds;
                                            _logger.Debug($"HOBOHeaderTag.GetHeaderPropertyList: Found new Logging Interval : {value.Interval}-seconds|{value.Points}-points");
                                        }

                                        // Hook for extended types owning a multi interval section
                                        ProcessMultipleLoggingIntervals(telnotroDevice, byteArray, ref bHeaderIndex, _logger, ref loggingInterval);
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure in the group is logged at debug level, and
                                        // the outer loop goes on from the current offset.
                                        _logger.Debug("HOBOHeaderTag.GetHeaderPropertyList: kINTERVAL_GROUP - Exception thrown  : " + ex.Message);
                                        break;
                                    }

                                #endregion
                                default:
                                    // Known tags without a value, such as TAG_GROUP_START, are
                                    // counted as rejected.
                                    if (tag.m_uiTagDataType == PropertyValueType.Nan)
                                    {
                                        rejectCount++;
                                        _logger.Debug($"GetHeaderPropertyList: Rejected tag {tag.GetTagName()}, type is {tag.m_uiTagDataType}");
                                        break;
                                    }

                                    // Hook for derived devices to handle logger specific tags
                                    ProcessUnknownHeaderTag(tag, telnotroDevice, propertyEntry, _logger, loggerSpecificTagList);
                                    break;
                            }
                        }
                    }

                    // This switch runs for every tag not skipped by continue, known or not, after
                    // its value has been written to the device, so it reads the updated
                    // properties.
                    switch (tag.GetTagNumber())
                    {
                        // Parse out time zone 
                        case TAG_TIME_ZONE_OFFSET:
                            // The int and bool casts in these cases expect the property types the
                            // dictionary declares. Another type throws NullReferenceException,
                            // which only the outer catch handles, and that ends the parse.
                            var offset = telnotroDevice[tag.GetPropertyName(loggerSpecificTagList)];
                            if (offset != null)
                            {
                                telnotroDevice.ConfigurationTZOffsetFromUTC = ((offset as IDeviceProperty<int>).Value);
                            }
                            break;

                        case TAG_START_TIME_ZONE_STRING:
                            var tzString = telnotroDevice[tag.GetPropertyName(loggerSpecificTagList)];
                            if (tzString != null)
                            {
                                telnotroDevice.ConfigurationTZName = tzString.ToString(); ;
                            }
                            break;

                        case TAG_START_TIME_ZONE_IS_DST:
                            var isDst = telnotroDevice[tag.GetPropertyName(loggerSpecificTagList)]; ;
                            if (isDst != null)
                            {
                                telnotroDevice.ConfigurationTZIsDST = (isDst as IDeviceProperty<bool>).Value;
                            }
                            break;
                        case TAG_INTERVAL:
                            // When the hook agrees, loggingInterval is taken from the
                            // LoggingInterval property just updated, so 5 minutes gives 300.
                            if (CacheLoggingIntervalFromProperty(telnotroDevice))
                            {
                                loggingInterval = (int)telnotroDevice.Properties.LoggingInterval.Value.TotalSeconds;
                            }
                            break;

                        default:
                            break;
                    }

                    // Stops at the end tag by default. A type whose ShouldStopParsingOnEOF returns
                    // false keeps reading past it up to the end of the buffer.
                    if ((tag.GetTagNumber() == HOBOHeaderTag.TAG_END || tag.GetTagNumber() == HOBOHeaderTag.k_gTagEndCompliment) && ShouldStopParsingOnEOF(telnotroDevice))
                    {
                        break;
                    }

                }

                // The post-parse hooks run before the start time conversion.
                AddDataAssistantDerivedChannels(telnotroDevice);
                _logger.Debug("GetHeaderPropertyList: Rejected tag count = " + rejectCount.ToString());
                this.ApplyShuttleLaunchInterval(telnotroDevice);

                // StartTime from the header is local time in the logger's zone. It is copied to
                // StartTimeInLocalTZ, then converted to UTC using the zone named by StartTZString,
                // and stored back as StartTime.
                DateTime sdtInDeviceSettings = telnotroDevice.Properties.StartTime.Value;
                _logger.Information($"New Property StartTime: {sdtInDeviceSettings}");
                telnotroDevice[PropertyKeys.StartTimeInLocalTZ] = DevicePropertyBuilder.Build(PropertyKeys.StartTimeInLocalTZ, telnotroDevice.Properties.StartTime.Value, LorraVex.Devices.Properties.PropertyType.Configurable, false);
                var timeZoneString = telnotroDevice.Property<string>("StartTZString").Value;
                _logger.Information($"New Property Timezone: {timeZoneString}");
                // If the zone lookup or the conversion throws, the outer catch logs it and
                // StartTime stays as read from the header.
                var timeZoneInfo = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(timeZoneString);

                // Since we know the time in the launches and imports is the sdt, convert it to utc
                DateTime datetimeToAdd = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(sdtInDeviceSettings, DateTimeKind.Unspecified), timeZoneInfo, TimeZoneInfo.Utc);
                telnotroDevice[PropertyKeys.StartTime] = DevicePropertyBuilder.Build(PropertyKeys.StartTime, datetimeToAdd, LorraVex.Devices.Properties.PropertyType.Configurable, false);

            }
            catch (Exception ex)
            {
                // Errors end the parse with a debug-level log only; callers see just a lower
                // count.
                _logger.Debug("GetHeaderPropertyList: Caught getting properties, exception is " + ex.Message);
            }

            return count;
        }

        // These virtual methods need to be overridden in derived types to satisfy different logger
        // property populating requirements.

        protected virtual void AddDataAssistantDerivedChannels(Device telnotroDevice)
        {
        }

        protected virtual bool CacheLoggingIntervalFromProperty(Device telnotroDevice)
        {
            // Default: loggingInterval is not read back from the property after TAG_INTERVAL.
            return false;
        }

        protected virtual bool ShouldStopParsingOnEOF(Device telnotroDevice)
        {
            return true; // Most devices break, but device types can override
        }

        protected virtual void ApplyShuttleLaunchInterval(Device telnotroDevice)
        {
        }

        protected static DateTime DateTimeCalculation(uint index, int offset, long timeDifference, byte[] byteArray)
        {
            // Reads a 4-byte count of seconds at index + offset, adds timeDifference seconds, and
            // scales to milliseconds for the Unix epoch conversion. A raw 100 with a difference of
            // 20 gives 120000 ms, two minutes after the epoch, returned as UTC.
            long numSecsSinceEpoch = (UtilityMethods.ConvertToInteger(byteArray, ((int)index + offset), 4) + timeDifference) * k_dtNearlyMilliSecsInASec;

            DateTimeOffset dto = DateTimeOffset.FromUnixTimeMilliseconds(numSecsSinceEpoch);
            return dto.UtcDateTime;
        }

        /// <summary>
        /// Convert "GMT-05:00" -> "America/New_York" using offset matching.
        /// </summary>
        /// <param name="gmtOffset"></param>
        /// <returns></returns>
        public static string GmtOffsetToIana(string gmtOffset)
        {
            try
            {
                // The pattern is not anchored, so it also finds "GMT+5:30" inside longer text. The
                // sign applies to the whole offset, so GMT-05:30 gives minus 5 h 30 min.
                var match = Regex.Match(gmtOffset, @"GMT([+-])(\d{1,2}):(\d{2})");
                if (!match.Success)
                    return null;

                int hours = int.Parse(match.Groups[2].Value);
                int minutes = int.Parse(match.Groups[3].Value);
                var offset = new TimeSpan(hours, minutes, 0);
                if (match.Groups[1].Value == "-")
                    offset = -offset;

                // Find all system time zones with this standard offset, so the match does not
                // change with daylight saving time
                var candidates = TimeZoneInfo.GetSystemTimeZones()
                    .Where(tz => tz.BaseUtcOffset == offset)
                    .ToList();

                // Prefer the Eastern zones
                var preferred = candidates
                    .FirstOrDefault(tz => tz.Id.Contains("Eastern")); // capture Detroit, New York, Toronto

                // Without an Eastern candidate, the first zone with that offset is used, which
                // depends on the order GetSystemTimeZones returns.
                if (preferred == null)
                    preferred = candidates.FirstOrDefault(); // fallback

                // No zone with that base offset gives null. Any exception, including one from the
                // Windows-to-IANA conversion for the world region, also returns null through the
                // catch.
                if (preferred == null)
                    return null;

                // Convert to IANA using TimeZoneConverter
                return TZConvert.WindowsToIana(preferred.Id, "001"); // World region
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the sensor tags in a header
        /// This information is used to tie the sensor id to a physical port number
        /// </summary>
        /// <param name="telnotroDevice"></param>
        /// <param name="byteArray"></param>
        /// <param name="headerIndex"></param>
        /// <param name="_logger"></param>
        /// <param name="loggerSpecificTagList"></param>
        /// <returns></returns>
        public static uint GetSensorTags(Device telnotroDevice, byte[] byteArray, uint headerIndex, ILogger _logger, Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // Reads one sensor group from headerIndex through TAG_GROUP_END and returns the offset
            // after it. PID and product model values are held until TAG_REM_SENSOR_SN builds the
            // port, so they must come before it; they carry over to later sensors in the same
            // group unless repeated.
            uint i = headerIndex;
            HOBOHeaderTag hBOHeaderTag = null;
            Int16 modelNumber = 0;
            Int16 fwVer = 0;
            ISensorPort sensorPortInfo = null;

            do
            {
                hBOHeaderTag = new HOBOHeaderTag(byteArray, i);
                i += hBOHeaderTag.GetFullLength();

                try
                {
                    switch (hBOHeaderTag.GetTagNumber())
                    {
                        case TAG_REM_SENSOR_PID:
                            {
                                modelNumber = hBOHeaderTag.GetBytesAsSignedInt16();
                                break;
                            }
                        case TAG_PRODUCT_MODEL:
                            {
                                fwVer = hBOHeaderTag.GetBytesAsSignedInt16();
                                break;
                            }
                        case TAG_REM_SENSOR_SN:
                            {
                                var modPort = hBOHeaderTag.GetBytesAsUnsignedInt32();
                                // Each serial number tag builds a new port. The connected sensor
                                // must be a Sensor, or the assignments throw; the catch below logs
                                // that.
                                sensorPortInfo = DeviceUtilities.BuildSensorPort(telnotroDevice, modPort);
                                (sensorPortInfo.ConnectedSensor as Sensor).ModelNumber = modelNumber;
                                (sensorPortInfo.ConnectedSensor as Sensor).SensorPID = fwVer;
                                break;
                            }
                        case TAG_REM_SENSOR_FW_VERSION:
                            {
                                // A firmware tag before any serial number is ignored; otherwise it
                                // goes to the most recently built port.
                                if (sensorPortInfo != null)
                                {
                                    (sensorPortInfo.ConnectedSensor as Sensor).FWVersion = hBOHeaderTag.GetBytesAsSignedInt16();
                                }
                                break;
                            }
                        case TAG_GROUP_END:
                            // continue in a do-while jumps to the loop condition, which ends the
                            // loop on TAG_GROUP_END.
                            continue;

                        case TAG_GROUP_START:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Debug($"GetChannelTags: Caught exception handling PropertyEntry {hBOHeaderTag.GetPropertyName(loggerSpecificTagList)}, exception is {ex.Message}");
                }
            } while (hBOHeaderTag.GetTagNumber() != TAG_GROUP_END);

            return i;
        }

        // Derived types override the next three virtual functions to process logger specific
        // channel properties.

        protected virtual bool ProcessUSBSpecificChannelTag (HOBOHeaderTag channelTag, Device telnotroDevice, IChannel channel, ILogger _logger)
        {
            // The default lets every tag reach the switch in GetChannelTags.
            return false;
        }

        // Derived clases override this method to correctly "select" a specific sensor, once
        // The app has requested which one to select.
        protected virtual void ProcessSelectedSensor(Device telnotroDevice, SensorPort sensorPortInfo, short sid)
        {
        }
        /// <summary>
        /// The count is in logging intervals and includes the current one: 3 with a 60-second
        /// interval gives (3 - 1) * 60 = 120 s. The ushort widens to int, so 0 gives a negative
        /// span of one interval, and an interval of 0 gives zero.
        /// </summary>
        protected virtual TimeSpan CalculateLockoutTime(ushort tagValue, byte lockoutType, int loggingInterval)
        {
            // Must push out 1 and then calc time to represent the full lockout period.
            return TimeSpan.FromSeconds((tagValue - 1) * loggingInterval);
        }

        /// <summary>
        /// For a specific device and channel on the device, extract the tag properties from a header
        /// </summary>
        /// <param name="telnotroDevice"></param>
        /// <param name="sensorPort"></param>
        /// <param name="channel"></param>
        /// <param name="byteArray"></param>
        /// <param name="headerIndex"></param>
        /// <param name="updatedHeaderIndex"></param>
        /// <param name="channelOrdinal"></param>
        /// <param name="lockoutType"></param>
        /// <param name="loggingInterval"></param>
        /// <param name="_logger"></param>
        /// <param name="loggerSpecificTagList"></param>
        public void GetChannelTags(Device telnotroDevice, ISensorPort sensorPort, IChannel channel, byte[] byteArray, uint headerIndex, out uint updatedHeaderIndex, byte channelOrdinal, byte lockoutType, int loggingInterval, ILogger _logger, Dictionary<int, HOBOHeaderTag> loggerSpecificTagList)
        {
            // Reads the channel's tags from headerIndex until TAG_GROUP_END and writes each one
            // onto the channel or the device. updatedHeaderIndex returns the offset just past the
            // group end, and tags the switch does not list are stepped over.
            updatedHeaderIndex = headerIndex;
            HOBOHeaderTag channelTag = null;
            do
            {
                channelTag = new HOBOHeaderTag(byteArray, updatedHeaderIndex);
                updatedHeaderIndex += channelTag.GetFullLength();

                // These casts sit outside the per-tag try, so a channel that is not a Channel, or
                // a port that is not a SensorPort, throws out of this method to the caller.
                Channel ent = (Channel)channel;
                SensorPort srprt = (SensorPort)sensorPort;
                // A tag the USB hook handles skips the switch. continue still goes through the
                // while condition, so a handled TAG_GROUP_END still ends the group.
                try
                {
                    // Break out early for derived USB types
                    if (ProcessUSBSpecificChannelTag(channelTag, telnotroDevice, channel, _logger))
                        continue;

                    switch (channelTag.GetTagNumber())
                    {
                        case TAG_CHANNEL_NAME:
                            // GetBytesAsString trims the NUL padding from names.
                            ent.ChannelName = channelTag.GetBytesAsString();
                            break;
                        case TAG_DA_SERIES_NAME:
                            ent.SeriesName = channelTag.GetBytesAsString();
                            _logger.Debug("HOBOHeaderTag.GetChannelTags : Extracted DA_SERIES_NAME Value : " + channelTag.GetBytesAsString());
                            break;
                        case TAG_DA_PARAMS:
                            var par = channelTag.GetBytesAsString();
                            // Empty params keep the channel's current Param.
                            if (par != null && par.Length > 0)
                            {
                                ent.Param = par;
                                _logger.Debug("HOBOHeaderTag.GetChannelTags : Extracted TAG_DA_PARAMS Value : " + par);
                            }
                            break;
                        case TAG_ENABLED:
                            // Fixed channels (not derived, not configurable, not battery, not the
                            // beacon sensor) have logging forced on, and the tag's value is
                            // ignored. The other channels take the tag's flag.
                            if (!HasDynamicChannels(telnotroDevice))
                            {
                                if (!channel.IsDerived && !channel.IsConfigurable && channel.SensorSpec.SensorType != SensorType.Battery && channel.ConfiguredSensorId != SID_BEACON)                                
                                    ent.IsLoggingEnabled = true;                                                               
                                else
                                    ent.IsLoggingEnabled = channelTag.GetBytesAsBoolean();                                
                            }
                            break;

                        case TAG_SELECTED:
                            if (!HasDynamicChannels(telnotroDevice))
                            {
                                short sid;
                                // A fixed port keeps its spec's sensor id. An interchangeable port
                                // takes the id from the tag, read as an unsigned byte when it is
                                // one byte long and otherwise as a signed 16-bit value.
                                if (!sensorPort.IsInterchangeable) // read only value
                                    sid = channel.SensorSpec.SID;
                                else // Allow mutation of value
                                    sid = (channelTag.m_uiTagDataLength == 1) ? channelTag.GetBytesAsUnsignedInt8() : channelTag.GetBytesAsSignedInt16();
                                ent.ConfiguredSensorId = sid;

                                // Hook
                                ProcessSelectedSensor(telnotroDevice, srprt, sid);

                                _logger.Debug($"HOBOHeaderTag.GetChannelTags : Extracted TAG_SELECTED Value : {channel.ConfiguredSensorId}");
                            }
                            break;

                        case TAG_ALARM_HIGH_REAL:
                            // The presence of an alarm level tag is what enables that alarm; the
                            // level is a big-endian float.
                            ent.HighAlarmEnabled = true;
                            ent.HighAlarm = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_ALARM_HIGH_DISPLAY:
                            ent.HighAlarmDelta = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_ALARM_LOW_DISPLAY:
                            ent.LowAlarmDelta = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_USER_PAR_CALIB_FACTOR:
                            ParseSrParUserCalibrationFactor(telnotroDevice, channelTag, PropertyKeys.UserPARCalibrationFactor);
                            break;

                        case TAG_VELRAVIK_PAR_CALIB_CONSTANT:
                        case TAG_SR_VELRAVIK_CALIB_CONSTANT:
                            {
                                // Both constant tags write the same device property key, so
                                // whichever is read later wins. The data holds a float at byte 0,
                                // a date at byte 4 and a serial number at byte 8.
                                var calibrationValue = new PARCalibration();
                                byte[] valueArr = channelTag.GetAllDataBytes();
                                calibrationValue.CalibrationValue = UtilityMethods.ConvertToFloat(valueArr, 0);
                                calibrationValue.CalibrationDate = UtilityMethods.ConvertBytesToUInt32(valueArr, 4);
                                calibrationValue.SerialNumber = UtilityMethods.ConvertBytesToUInt32(valueArr, 8);
                                // The last byte holds the value for HasOnlyFactoryCalibratedValue.
                                calibrationValue.HasOnlyFactoryCalibratedValue = valueArr[valueArr.Length - 1] == 1;
                                telnotroDevice.Properties.SetValue(PropertyKeys.VelravikCalibrationConstant, calibrationValue, false, false, LorraVex.Devices.Properties.PropertyType.Configurable);
                            }
                            break;

                        case TAG_SR_USER_CALIB_FACTOR:
                            ParseSrParUserCalibrationFactor(telnotroDevice, channelTag, PropertyKeys.UserSRCalibrationFactor);
                            break;

                        case TAG_LOCKOUT_HIGH:
                            // Both lockout tags also set the shared AlarmRaiseAfterTime, so the
                            // one read last in the group decides its value.
                            var lockoutHigh = CalculateLockoutTime(channelTag.GetBytesAsUnsignedInt16(), lockoutType, loggingInterval);
                            ent.HighAlarmRaiseAfterTime = lockoutHigh;
                            ent.AlarmRaiseAfterTime = lockoutHigh;
                            break;

                        case TAG_ALARM_LOW_REAL:
                            ent.LowAlarmEnabled = true;
                            ent.LowAlarm = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_LOCKOUT_LOW:
                            var lockoutLow = CalculateLockoutTime(channelTag.GetBytesAsUnsignedInt16(), lockoutType, loggingInterval);
                            ent.LowAlarmRaiseAfterTime = lockoutLow;
                            ent.AlarmRaiseAfterTime = lockoutLow;
                            break;

                        case TAG_ALARM_TRIGGER:
                            // Trigger bytes are cast straight to AlarmTriggerType without a range
                            // check.
                            ent.AlarmTrigger = (AlarmTriggerType)channelTag.GetBytesAsUnsignedInt8();
                            break;

                        case TAG_HIGH_ALARM_TRIGGER:
                            ent.HighAlarmTrigger = (AlarmTriggerType)channelTag.GetBytesAsUnsignedInt8();
                            break;

                        case TAG_LOW_ALARM_TRIGGER:
                            ent.LowAlarmTrigger = (AlarmTriggerType)channelTag.GetBytesAsUnsignedInt8();
                            break;

                        // These casts throw InvalidCastException when the channel is not a
                        // CO2Channel; the catch below logs it and reading goes on with the next
                        // tag.
                        case TAG_CO2_USE_AUTO_CAL:
                            ((CO2Channel)channel).UseAutoCalibration = channelTag.GetBytesAsBoolean();
                            break;

                        case TAG_CO2_USE_MANUAL_CAL:
                            ((CO2Channel)channel).UseManualCalibration = channelTag.GetBytesAsBoolean();
                            break;

                        case TAG_CO2_USE_ALT_COMPENSATION:
                            ((CO2Channel)channel).UseAltituteCompansation = channelTag.GetBytesAsBoolean();
                            break;

                        case TAG_CO2_ALT_UNITS_ENG:
                            ((CO2Channel)channel).AltitudeUnitsInMetric = channelTag.GetBytesAsBoolean();
                            break;

                        case TAG_CO2_ALT_VALUE:
                            ((CO2Channel)channel).AltitudeValue = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_REM_SENSOR_SN:
                            // The port name is built from the serial number tag read as a signed
                            // value, so 3 gives "SensorPort3".
                            ent.SensorPort = $"SensorPort{ channelTag.GetBytesAsSignedInt32()}";
                            break;

                        case TAG_REF_WATER_LEVEL:
                            ((WaterLevelChannel)channel).ReferenceWaterLevel = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_WATER_DENSITY:
                            ((WaterLevelChannel)channel).WaterDensity = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_CALC_WATER_LEVEL:
                            ((WaterLevelChannel)channel).RefWaterLevelOffset = channelTag.GetBytesAsFloat();
                            break;

                        // Either conductivity tag creates the calibration object on first use. An
                        // Unspecified DateTime converts to DateTimeOffset with the machine's local
                        // offset, so the stored Unix seconds depend on that machine's zone.
                        case TAG_CALIBRATION_DATE:
                            if (((ElectricalConductivityChannel)channel).ConductivityCalbration == null)
                            {
                                ((ElectricalConductivityChannel)channel).ConductivityCalbration = new ConductivityCalibration();
                            }
                            DateTimeOffset conductivityCalTime = channelTag.GetBytesAsDateTime();
                            ((ConductivityCalibration)((ElectricalConductivityChannel)channel).ConductivityCalbration).CalibrationDate = (uint)conductivityCalTime.ToUnixTimeSeconds();
                            break;

                        case TAG_CALIBRATION_POINTS:
                            if (((ElectricalConductivityChannel)channel).ConductivityCalbration == null)
                            {
                                ((ElectricalConductivityChannel)channel).ConductivityCalbration = new ConductivityCalibration();
                            }
                            var conductivityCalibrationPoints = new List<IConductivityCalibrationPoint>();
                            // The data is a run of 20-byte records of five floats: reference,
                            // measured, SC reference, SC measured and temperature, so 40 bytes
                            // give two points. The loop stops at the first read that throws and
                            // keeps the completed points; the list replaces any earlier points.
                            for (int index = 0; index < channelTag.m_uiTagDataLength; /**/)
                            {
                                try
                                {
                                    float refCond = UtilityMethods.ConvertToFloat(channelTag.GetAllDataBytes(), index);
                                    index += sizeof(float);
                                    float measCond = UtilityMethods.ConvertToFloat(channelTag.GetAllDataBytes(), index);
                                    index += sizeof(float);
                                    float scRefCon = UtilityMethods.ConvertToFloat(channelTag.GetAllDataBytes(), index);
                                    index += sizeof(float);
                                    float scMeasCon = UtilityMethods.ConvertToFloat(channelTag.GetAllDataBytes(), index);
                                    index += sizeof(float);
                                    float temp = UtilityMethods.ConvertToFloat(channelTag.GetAllDataBytes(), index);
                                    index += sizeof(float);
                                    conductivityCalibrationPoints.Add(
                                        new ConductivityCalibrationPoint
                                        {
                                            ReferenceConductivity = refCond,
                                            MeasuredConductivity = measCond,
                                            SCReferenceConductivity = scRefCon,
                                            SCMeasuredConductivity = scMeasCon,
                                            Temperature = temp
                                        }
                                        );
                                }
                                catch { break; }
                            }
                            ((ConductivityCalibration)((ElectricalConductivityChannel)channel).ConductivityCalbration).Points = conductivityCalibrationPoints;
                            break;

                        // The 'as' casts in these cases give null for the wrong channel type; the
                        // call then throws NullReferenceException, which the catch below logs.
                        case TAG_TDS_CONSTANT:
                            (channel as TDSChannel).TDSConstant = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_SALINITY:
                            (channel as DOChannel).Salinity = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAP_EXPIRATION_DATE:
                            (channel as DOChannel).CapExpirationEpochDateTime = channelTag.GetBytesAsUnsignedInt32();
                            break;
                        case TAG_SC_COMPENSATION_VALUE:
                            (channel as SpecficConductivityChannel).CompensationLinearValue = channelTag.GetBytesAsFloat();
                            break;

                        case TAG_SC_COMPENSATION_MODE:
                            (channel as SpecficConductivityChannel).TempCompensationMode = (TempCompensationMode)channelTag.GetBytesAsUnsignedInt8();
                            break;
                        
                        
                        case TAG_CHANNEL_CALIB:
                            {
                                try
                                {
                                    // Stored as a device-wide property, so with several channels
                                    // the last channel's calibration bytes remain.
                                    telnotroDevice["ChannelCalibration"] = DevicePropertyBuilder.Build("ChannelCalibration", channelTag.GetAllDataBytes(), LorraVex.Devices.Properties.PropertyType.Configurable, false);
                                    _logger.Verbose($"GetHeaderPropertyList: Stored property for PropertyEntry for Tag {channelTag.GetPropertyName(loggerSpecificTagList)}");
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error($"GetHeaderPropertyList: Caught exception handling PropertyEntry {TAG_CHANNEL_CALIB}, exception is {ex.Message}");
                                }
                            }
                            break;
                        case TAG_RDO_CAL_TYPE:
                            (channel as DOChannel).RDOCalType = (CalibrationType)channelTag.GetBytesAsUnsignedInt32();
                            break;
                        case TAG_RDO_CAL_DATE:
                            (channel as DOChannel).RDOCalDate = channelTag.GetBytesAsUnsignedInt32();
                            break;
                        case TAG_RDO_CAL_REF_1:
                            (channel as DOChannel).RDOCalRef1 = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_MEASURED_1:
                            (channel as DOChannel).RDOCalMeasured1 = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_TEMP_1:
                            (channel as DOChannel).RDOCalTemp1 = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_REF_2:
                            (channel as DOChannel).RDOCalRef2 = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_MEASURED_2:
                            (channel as DOChannel).RDOCalMeasured2 = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_TEMP_2:
                            (channel as DOChannel).RDOCalTemp2 = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_100_BARO:
                            (channel as DOChannel).RDOCal100Baro = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_SLOPE:
                            (channel as DOChannel).ConcentrationSlope = channelTag.GetBytesAsFloat();
                            break;
                        case TAG_RDO_CAL_OFFSET:
                            (channel as DOChannel).ConcentrationOffset = channelTag.GetBytesAsFloat();
                            break;
                        // Gain and offset adjustments are 8-byte doubles. Shorter data goes
                        // through GetBytesAsDouble's integer fallback.
                        case TAG_GAIN_ADJUSTMENT:
                            (channel as DOChannel).GainAdjustment = channelTag.GetBytesAsDouble();
                            break;
                        case TAG_OFFSET_ADJUSTMENT:
                            (channel as DOChannel).OffsetAdjustment = channelTag.GetBytesAsDouble();
                            break;
                        #region Group_End_Handler
                        // Group markers need no action; the loop condition ends the group on
                        // TAG_GROUP_END.
                        case TAG_GROUP_END:
                            break;
                        case TAG_GROUP_START:
                            break;
                        #endregion
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one tag is logged, and reading goes on with the group's next
                    // tag.
                    _logger.Debug($"GetChannelTags: Caught exception handling PropertyEntry {channelTag.GetPropertyName(loggerSpecificTagList)}, exception is {ex.Message}");
                }
            } while (channelTag.GetTagNumber() != TAG_GROUP_END);
        }

        /// <summary>
        /// Parses the specified SR PAR User Calibration Factor (TAG_PAR_USER_CALIB_FACTOR and TAG_SR_USER_CALIB_FACTOR) tags and creates a instance of PARCalibration type.
        /// </summary>
        /// <param name="telnotroDevice"></param>
        /// <param name="channelTag"></param>
        /// <param name="propertyKey"></param>
        private static void ParseSrParUserCalibrationFactor(Device telnotroDevice, HOBOHeaderTag channelTag, string propertyKey)
        {
            // Uses only the first eight bytes, a float calibration value and a 4-byte date. Unlike
            // the constant tags, it reads no serial number or factory flag.
            var calibrationValue = new PARCalibration();
            byte[] valueArr = channelTag.GetAllDataBytes();
            calibrationValue.CalibrationValue = UtilityMethods.ConvertToFloat(valueArr, 0);
            calibrationValue.CalibrationDate = UtilityMethods.ConvertBytesToUInt32(valueArr, 4);
            telnotroDevice.Properties.SetValue(propertyKey, calibrationValue, false, false, LorraVex.Devices.Properties.PropertyType.Configurable);
        }

        public bool WasUnknownTag()
        {
            return this.m_bWasUnknown;
        }

        public void SetWasUnknowTag(bool unknown)
        {
            this.m_bWasUnknown = unknown;
        }

        /// <summary>
        /// Sets the member var for data from the cell with the corrected value
        /// </summary>
        public void ReformatDataString()
        {
            // Each pair of hex digits is one byte, so "0A 1B 2C" has 6 digits and a new length of
            // 3.
            uint destLen = (uint)m_strDataAsString.Replace(" ", string.Empty).Length;
            m_uiTagDataLength = destLen / 2;

            HexadecimalStringToByteArray(this.m_strDataAsString);
            SetTagDataString();

            SetWasUnknowTag(false);
        }

        public static List<HOBOHeaderTag> UpdateHeaderTagList(byte[] byteArray, List<HOBOHeaderTag> existingList)
        {
            // Returns a new list holding existingList's tags followed by the tags after them.
            // Parsing starts at the sum of the existing tags' full lengths, so existingList must
            // cover the buffer contiguously from offset 0.
            List<HOBOHeaderTag> hobos = new List<HOBOHeaderTag>();
            uint index = 0;

            foreach (var entry in existingList)
            {
                index += entry.GetFullLength();
                hobos.Add(entry);
            }

            // A factory object built from the buffer supplies the tag dictionary; only that
            // dictionary is used here.
            var factoryProps = HOBOHeaderTagFactory.CreateLoggerSpecificHoboHeaderTag(byteArray, null);
            var specificTagList = factoryProps.GetLoggerSpecificTagList();

            while (index < byteArray.Length)
            {
                int loc = (int)index;
                HOBOHeaderTag hobo = new HOBOHeaderTag(byteArray, index);

                index += hobo.GetFullLength();

                if (hobo.IsKnownTag(specificTagList))
                {
                    hobos.Add(hobo);
                }
                else
                {
                    // The first unknown tag is read again from its start as a raw ByteStream tag
                    // and ends the scan; the offset has already moved past it.
                    HOBOHeaderTag unknown = new HOBOHeaderTag(byteArray, loc, 16);
                    hobos.Add(unknown);
                    break;
                }

                if (hobo.GetTagNumber() == TAG_END || hobo.GetTagNumber() == HOBOHeaderTag.k_gTagEndCompliment)
                {
                    break;
                }

            }
            // Records the offset just after the last tag read, for example the end tag, in the
            // static field that all instances share.
            m_uiParsedHeaderSize = index;

            return hobos;
        }

        /// <summary>
        /// Returns the value from the most recent UpdateHeaderTagList call, or 0 before any call.
        /// </summary>
        public static uint GetParsedHeaderSize()
        {
            return m_uiParsedHeaderSize;
        }

        /// <summary>
        /// This is keyed by tag number, and each entry's number must equal its key, because lookups
        /// use the dictionary key while IsKnownTag compares the entry's number. Two entries share
        /// the property name "VelravikCalibrationConstant".
        /// </summary>
        public static Dictionary<int, HOBOHeaderTag> m_knownTagList = new Dictionary<int, HOBOHeaderTag>()
        {
            { 34817, new HOBOHeaderTag("TAG_USB_VID", 34817, "USBVendorID", PropertyValueType.Int16, false, false) },
            { 34818, new HOBOHeaderTag("TAG_USB_PID", 34818, "ModelNumber", PropertyValueType.Int16, false, false) },
            { 34819, new HOBOHeaderTag("TAG_USB_VERSION", 34819, "Version", PropertyValueType.Int16, false, false) },
            { 34820, new HOBOHeaderTag("TAG_USB_MFG", 34820, "Manufacturer", PropertyValueType.String, false, false) },
            { 34821, new HOBOHeaderTag("TAG_USB_PRODUCT", 34821, "DeviceName", PropertyValueType.String, false, false) },
            { 34822, new HOBOHeaderTag("TAG_USB_SERIAL", 34822, "SerialNumber", PropertyValueType.String, false, false) },
            { 34823, new HOBOHeaderTag("TAG_START_TIME", 34823, "StartTime", PropertyValueType.DateTime, false, false) },
            { 34824, new HOBOHeaderTag("TAG_INTERVAL", 34824, "LoggingInterval", PropertyValueType.Int32, false, false) },
            { 34825, new HOBOHeaderTag("TAG_DELAY", 34825, "Delay", PropertyValueType.Int32, false, false) },
            { 34826, new HOBOHeaderTag("TAG_DESCRIPTION", 34826, "Description", PropertyValueType.String, false, false) },
            { 34827, new HOBOHeaderTag("TAG_ENABLED", 34827, "Enabled", PropertyValueType.Boolean, false, true) },
            { 34828, new HOBOHeaderTag("TAG_SELECTED", 34828, "Selected", PropertyValueType.Byte, false, true) },
            { 34829, new HOBOHeaderTag("TAG_START_OF_DATA", 34829, "StartOfData", PropertyValueType.Int32, false, false) },
            { 34830, new HOBOHeaderTag("TAG_LAUNCH_COUNT", 34830, "LaunchCount", PropertyValueType.Int32, false, false) },
            { 34831, new HOBOHeaderTag("TAG_CREATION_DATE", 34831, "CreationDate", PropertyValueType.DateTime, false, false) },
            { 34833, new HOBOHeaderTag("TAG_GROUP_END", 34833, "GroupEnd", PropertyValueType.Nan, false, false) },
            { 34834, new HOBOHeaderTag("TAG_START_TZ_OFFSET", 34834, "StartTZOffset", PropertyValueType.Int32, false, false) },
            { 34835, new HOBOHeaderTag("TAG_START_TZ_IS_DST", 34835, "StartTZIsDST", PropertyValueType.Boolean, false, false) },
            { 34836, new HOBOHeaderTag("TAG_START_TZ_STRING", 34836, "StartTZString", PropertyValueType.String, false, false) },
            { 34837, new HOBOHeaderTag("TAG_EVENT_CHANNEL", 34837, "EventChannel", PropertyValueType.Nan, true, false) },
            { 34838, new HOBOHeaderTag("TAG_CHANNEL", 34838, "Channel", PropertyValueType.Nan, true, false) },
            { 34839, new HOBOHeaderTag("TAG_GROUP_INDEX", 34839, "GroupIndex", PropertyValueType.Byte, false, false) },
            { 34840, new HOBOHeaderTag("TAG_PROPERTY", 34840, "Property", PropertyValueType.String, false, false) },
            { 34841, new HOBOHeaderTag("TAG_EVENT_VALUE", 34841, "EventValue", PropertyValueType.Float32, false, false) },
            { 34842, new HOBOHeaderTag("TAG_ATTACHMENT", 34842, "Attachment", PropertyValueType.ByteStream, false, false) },
            { 34843, new HOBOHeaderTag("TAG_DTF_BEHAVIOR", 34843, "DTFBehavior", PropertyValueType.Int16, false, false) },
            { 34844, new HOBOHeaderTag("TAG_DTF_VERSION", 34844, "DTFVersion", PropertyValueType.Int16, false, false) },
            { 34845, new HOBOHeaderTag("TAG_END_OF_HEADER", 34845, "EndOfHeader", PropertyValueType.Int32, false, false) },
            { 34846, new HOBOHeaderTag("TAG_START_BATTERY", 34846, "BatteryAtStart", PropertyValueType.Float32, false, false) },
            { 34847, new HOBOHeaderTag("TAG_DEVICE_SIZE", 34847, "DeviceSize", PropertyValueType.Int32, false, false) },
            { 34848, new HOBOHeaderTag("TAG_ATTACHMENT_NAME", 34848, "AttachmentName", PropertyValueType.String, false, false) },
            { 34849, new HOBOHeaderTag("TAG_UNIT", 34849, "Unit", PropertyValueType.String, false, false) },
            { 34850, new HOBOHeaderTag("TAG_SHUTTLE_INFO", 34850, "ShuttleInfo", PropertyValueType.ByteStream, false, false) },
            { 34851, new HOBOHeaderTag("TAG_LOCKOUT_LOW", 34851, "LockoutLow", PropertyValueType.Int16, false, true) },
            { 34852, new HOBOHeaderTag("TAG_LOCKOUT_HIGH", 34852, "LockoutHigh", PropertyValueType.Int16, false, true) },
            { 34853, new HOBOHeaderTag("TAG_ALARM_HIGH", 34853, "AlarmHigh", PropertyValueType.Int16, false, true) },
            { 34854, new HOBOHeaderTag("TAG_ALARM_LOW", 34854, "AlarmLow", PropertyValueType.Int16, false, true) },
            { 34855, new HOBOHeaderTag("TAG_ALARM_STYLE", 34855, "AlarmStyle", PropertyValueType.Boolean, false, false) },
            { 34856, new HOBOHeaderTag("TAG_INTERVAL_GROUP", 34856, "IntervalGroup", PropertyValueType.Nan, true, false) },
            { 34857, new HOBOHeaderTag("TAG_POINTS", 34857, "Points", PropertyValueType.Int32, false, false) },
            { 34858, new HOBOHeaderTag("TAG_OBJECT_ID", 34858, "ObjectID", PropertyValueType.String, false, false) },
            { 34859, new HOBOHeaderTag("TAG_ALARM_LOW_REAL", 34859, "AlarmLowReal", PropertyValueType.Float32, false, true) },
            { 34860, new HOBOHeaderTag("TAG_ALARM_HIGH_REAL", 34860, "AlarmHighReal", PropertyValueType.Float32, false, true) },
            { 34861, new HOBOHeaderTag("TAG_ALARM_LOW_DISPLAY", 34861, "AlarmLowDisplay", PropertyValueType.Float32, false, false) },
            { 34862, new HOBOHeaderTag("TAG_ALARM_HIGH_DISPLAY", 34862, "AlarmHighDisplay", PropertyValueType.Float32, false, false) },
            { 34864, new HOBOHeaderTag("TAG_EEPROM", 34864, "EEPROMData", PropertyValueType.EEPROMData, true, false) },
            { 34865, new HOBOHeaderTag("TAG_CHANNEL_CALIB", 34865, "ChannelCalibration", PropertyValueType.ByteStream, false, false) },
            { 34866, new HOBOHeaderTag("TAG_CRYSTAL_CALIB", 34866, "CrystalCalibration", PropertyValueType.Int16, false, false) },
            { 34867, new HOBOHeaderTag("TAG_CALIBRATION_DATE", 34867, "CalibrationDate", PropertyValueType.DateTime, false, false) },
            { 34868, new HOBOHeaderTag("TAG_LAUNCHER", 34868, "Launcher", PropertyValueType.String, false, false) },
            { 34869, new HOBOHeaderTag("TAG_RELAUNCH_COMMANDS", 34869, "RelaunchCommands", PropertyValueType.ByteStream, false, false) },
            { 34870, new HOBOHeaderTag("TAG_LINEAR_SCALE_X0", 34870, "LinearScaleX0", PropertyValueType.Float32, false, false) },
            { 34871, new HOBOHeaderTag("TAG_LINEAR_SCALE_X1", 34871, "LinearScaleX1", PropertyValueType.Float32, false, false) },
            { 34872, new HOBOHeaderTag("TAG_LINEAR_SCALE_Y0", 34872, "LinearScaleY0", PropertyValueType.Float32, false, false) },
            { 34873, new HOBOHeaderTag("TAG_LINEAR_SCALE_Y1", 34873, "LinearScaleY1", PropertyValueType.Float32, false, false) },
            { 34874, new HOBOHeaderTag("TAG_ROUNDING", 34874, "Rounding", PropertyValueType.Byte, false, false) },
            { 34875, new HOBOHeaderTag("TAG_USERNAME", 34875, "UserName", PropertyValueType.String, false, false) },
            { 34880, new HOBOHeaderTag("TAG_OSER_READOUT_EVENT", 34880, "OSERReadoutEvent", PropertyValueType.Nan, true, false) },
            { 34881, new HOBOHeaderTag("TAG_DATAFILE_POINTER", 34881, "DatafilePointer", PropertyValueType.Int32, false, false) },
            { 34882, new HOBOHeaderTag("TAG_DATAFILE_USED", 34882, "DatafileUsed", PropertyValueType.Int32, false, false) },
            { 34883, new HOBOHeaderTag("TAG_LOGGER_SERIAL", 34883, "LoggerSerial", PropertyValueType.Int32, false, false) },
            { 34884, new HOBOHeaderTag("TAG_SHUTTLE_CLOCK", 34884, "ShuttleClock", PropertyValueType.Int32, false, false) },
            { 34885, new HOBOHeaderTag("TAG_LOGGER_CLOCK", 34885, "LoggerClock", PropertyValueType.Int32, false, false) },
            { 34888, new HOBOHeaderTag("TAG_LOGGER_BATTERY", 34888, "LoggerBattery", PropertyValueType.Byte, false, false) },
            { 34889, new HOBOHeaderTag("TAG_SHUTTLE_MAIN_BATT", 34889, "ShuttleMainBattery", PropertyValueType.Int16, false, false) },
            { 34890, new HOBOHeaderTag("TAG_OSER_LAUNCH_EVENT", 34890, "OSERLaunchEvent", PropertyValueType.Nan, false, false) },
            { 34891, new HOBOHeaderTag("TAG_OSER_STATUS_EVENT", 34891, "OSERStatusEvent", PropertyValueType.Nan, false, false) },
            { 34892, new HOBOHeaderTag("TAG_OSER_DATAFILE_POS", 34892, "OSERDatafilePointer", PropertyValueType.Int32, false, false) },
            { 34893, new HOBOHeaderTag("TAG_OSER_LOGGER_MODE", 34893, "OSERLoggerMode", PropertyValueType.Byte, false, false) },
            { 34894, new HOBOHeaderTag("TAG_USB_READOUT_EVENT", 34894, "ReadoutEvent", PropertyValueType.Nan, true, false) },
            { 34895, new HOBOHeaderTag("TAG_START_OF_INDEX", 34895, "StartOfIndex", PropertyValueType.Int32, false, false) },
            { 34896, new HOBOHeaderTag("TAG_SHUTTLE_BACKUP_BATT", 34896, "ShuttleBackupBattery", PropertyValueType.Byte, false, false) },
            { 34897, new HOBOHeaderTag("TAG_SHUTTLE_TEMP", 34897, "ShuttleTemperature", PropertyValueType.SByte, false, false) },
            { 34898, new HOBOHeaderTag("TAG_OSER_LOGGER_MODEL", 34898, "OSERLoggerModel", PropertyValueType.Byte, false, false) },
            { 34899, new HOBOHeaderTag("TAG_PREV_READOUT_TOTAL", 34899, "PreviousReadoutTotal", PropertyValueType.Int32, false, false) },
            { 34900, new HOBOHeaderTag("TAG_START_BACKUP_BATTERY", 34900, "BackupBatteryAtStart", PropertyValueType.Int32, false, false) },
            { 34901, new HOBOHeaderTag("TAG_BANK_NUMBER", 34901, "BankNumber", PropertyValueType.Int16, false, false) },
            { 34902, new HOBOHeaderTag("TAG_LOGGER_STATUS", 34902, "LoggerStatus", PropertyValueType.ByteStream, false, false) },
            { 34903, new HOBOHeaderTag("TAG_LOGGER_READOUT_EVENT", 34903, "LoggerReadoutEvent", PropertyValueType.Nan, true, false) },
            { 34904, new HOBOHeaderTag("TAG_ACCEL_CALIB", 34904, "AccelerometerCalibration", PropertyValueType.ByteStream, false, false) },
            { 34905, new HOBOHeaderTag("TAG_GAIN", 34905, "Gain", PropertyValueType.SByte, false, false) },
            { 34906, new HOBOHeaderTag("TAG_INTERVAL_DIVISOR", 34906, "IntervalDivisor", PropertyValueType.Int32, false, false) },
            { 34907, new HOBOHeaderTag("TAG_PHASE_CALIB", 34907, "PhaseCalibration", PropertyValueType.ByteStream, false, false) },
            { 34908, new HOBOHeaderTag("TAG_RELAY_NORMALLY_CLOSED", 34908, "RelayNormallyClosed", PropertyValueType.Boolean, false, false) },
            { 34909, new HOBOHeaderTag("TAG_KEEP_RELAY_TRIPPED", 34909, "KeepRelayTripped", PropertyValueType.Boolean, false, false) },
            { 34910, new HOBOHeaderTag("TAG_RELAY_ON_LOW_BATT", 34910, "RelayOnLowBattery", PropertyValueType.Boolean, false, false) },
            { 34911, new HOBOHeaderTag("TAG_DISPLAY_METRIC", 34911, "DisplayMetric", PropertyValueType.Boolean, false, false) },
            { 34912, new HOBOHeaderTag("TAG_EEPROM_SERIAL_STRING", 34912, "EEPROMSerialString", PropertyValueType.String, false, false) },
            { 34913, new HOBOHeaderTag("TAG_SAMPLE_INTERVAL", 34913, "SampleInterval", PropertyValueType.Int32, false, false) },
            { 34914, new HOBOHeaderTag("TAG_TRIGGER_THRESHOLD", 34914, "TriggerThreshold", PropertyValueType.Int32, false, false) },
            { 34915, new HOBOHeaderTag("TAG_WRAP", 34915, "Wrap", PropertyValueType.Boolean, false, false) },
            { 34916, new HOBOHeaderTag("TAG_DA_DATA", 34916, "DAData", PropertyValueType.Nan, true, false) },
            { 34917, new HOBOHeaderTag("TAG_DA_ID", 34917, "DAID", PropertyValueType.String, false, true) },
            { 34918, new HOBOHeaderTag("TAG_DA_RAW_SERIES", 34918, "DARawSeries", PropertyValueType.String, false, true) },
            { 34919, new HOBOHeaderTag("TAG_DA_SERIAL", 34919, "DASerialNumber", PropertyValueType.String, false, true) },
            { 34920, new HOBOHeaderTag("TAG_DA_SUB_SERIAL", 34920, "DASubSerialNumber", PropertyValueType.String, false, true) },
            { 34921, new HOBOHeaderTag("TAG_DA_VERSION", 34921, "DAVersion", PropertyValueType.String, false, true) },
            { 34922, new HOBOHeaderTag("TAG_DA_SERIES_NAME", 34922, "DASeriesName", PropertyValueType.String, false, true) },
            { 34923, new HOBOHeaderTag("TAG_DA_PARAMS", 34923, "DAParams", PropertyValueType.String, false, true) },
            { 34924, new HOBOHeaderTag("TAG_DA_SERIES_NOTES", 34924, "DASeriesNotes", PropertyValueType.String, false, true) },
            { 34925, new HOBOHeaderTag("TAG_WATER_DENSITY", 34925, "WaterDensity", PropertyValueType.Float32, false, false) },
            { 34926, new HOBOHeaderTag("TAG_WATER_TEMP", 34926, "WaterTemperature", PropertyValueType.Float32, false, false) },
            { 34927, new HOBOHeaderTag("TAG_TEMPERATURE_TRIM", 34927, "TemperatureTrim", PropertyValueType.Float32, false, false) },
            { 34928, new HOBOHeaderTag("TAG_FILTER_DATA", 34928, "FilterData", PropertyValueType.Nan, true, false) },
            { 34929, new HOBOHeaderTag("TAG_FILTER_RAW_SERIES", 34929, "FilterRawSeries", PropertyValueType.String, false, true) },
            { 34930, new HOBOHeaderTag("TAG_FILTER_SERIAL", 34930, "FilterSerialNumber", PropertyValueType.Int32, false, true) },
            { 34931, new HOBOHeaderTag("TAG_FILTER_SUB_SERIAL", 34931, "FilterSubSerialNumber", PropertyValueType.Int32, false, true) },
            { 34932, new HOBOHeaderTag("TAG_FILTER_SOURCE", 34932, "FilterSource", PropertyValueType.String, false, true) },
            { 34933, new HOBOHeaderTag("TAG_FILTER_PROPERTY", 34933, "FilterProperty", PropertyValueType.String, false, true) },
            { 34934, new HOBOHeaderTag("TAG_FILTER_SERIES_NAME", 34934, "FilterSeriesName", PropertyValueType.String, false, true) },
            { 34935, new HOBOHeaderTag("TAG_FILTER_TYPE", 34935, "FilterType", PropertyValueType.Int32, false, true) },
            { 34936, new HOBOHeaderTag("TAG_FILTER_MULTIPLIER", 34936, "FilterMultiplier", PropertyValueType.Int16, false, true) },
            { 34937, new HOBOHeaderTag("TAG_FILTER_BASE_INTERVAL", 34937, "FilterBaseInterval", PropertyValueType.Int32, false, true) },
            { 34938, new HOBOHeaderTag("TAG_EEPROM_ID", 34938, "EEPROMID", PropertyValueType.Int32, false, false) },
            { 34939, new HOBOHeaderTag("TAG_EEPROM_REV", 34939, "EEPROMRevision", PropertyValueType.Int16, false, false) },
            { 34940, new HOBOHeaderTag("TAG_DEVICE_FW_ID", 34940, "DeviceFirmwareID", PropertyValueType.Byte, false, false) },
            { 34941, new HOBOHeaderTag("TAG_DEVICE_FW_MINOR", 34941, "DeviceFirmwareMinor", PropertyValueType.Byte, false, false) },
            { 34942, new HOBOHeaderTag("TAG_RESERVED", 34942, "Reserved", PropertyValueType.ByteStream, false, false) },
            { 34943, new HOBOHeaderTag("TAG_START_OF_EEDATA", 34943, "StartOfEEData", PropertyValueType.Int16, false, false) },
            { 34952, new HOBOHeaderTag("TAG_GROUP_START", 34952, "GroupStart", PropertyValueType.Nan, true, false) },
            { 34960, new HOBOHeaderTag("TAG_CHANNEL_BITSIZE", 34960, "ChannelBitsize", PropertyValueType.Byte, false, false) },
            { 34961, new HOBOHeaderTag("TAG_STOP_TIME", 34961, "StopTime", PropertyValueType.Int32, false, false) },
            { 34962, new HOBOHeaderTag("TAG_STOP_BTN", 34962, "StopButton", PropertyValueType.Boolean, false, false) },
            { 34963, new HOBOHeaderTag("TAG_STEALTH_MODE", 34963, "StealthMode", PropertyValueType.Boolean, false, false) },
            { 34964, new HOBOHeaderTag("TAG_PULSE_LOCKOUT", 34964, "PulseLockout", PropertyValueType.Int16, false, false) },
            { 34965, new HOBOHeaderTag("TAG_CHANNEL_EVENT_NAME", 34965, "ChannelEventName", PropertyValueType.ByteStream, false, false) },
            { 34966, new HOBOHeaderTag("TAG_CHANNEL_OPEN_NAME", 34966, "ChannelOpenName", PropertyValueType.ByteStream, false, false) },
            { 34967, new HOBOHeaderTag("TAG_CHANNEL_CLOSED_NAME", 34967, "ChannelClosedName", PropertyValueType.ByteStream, false, false) },
            { 34968, new HOBOHeaderTag("TAG_CHANNEL_RUNTIME_NAME", 34968, "ChannelRuntimeName", PropertyValueType.ByteStream, false, false) },
            { 34969, new HOBOHeaderTag("TAG_CHANNEL_RUNTIME_UNITS", 34969, "ChannelRuntimeUnits", PropertyValueType.Byte, false, false) },
            { 34970, new HOBOHeaderTag("TAG_CHANNEL_UNITS_DESCRIPTION", 34970, "ChannelUnitsDescription", PropertyValueType.Byte, false, false) },
            { 34971, new HOBOHeaderTag("TAG_CHANNEL_DEVICE_TYPE", 34971, "ChannelDeviceType", PropertyValueType.Byte, false, false) },
            { 34972, new HOBOHeaderTag("TAG_CHANNEL_SCALING_SELECTOR", 34972, "ChannelScalingFactor", PropertyValueType.Byte, false, true) },
            { 34973, new HOBOHeaderTag("TAG_LOCKOUT_TIME", 34973, "LockoutTime", PropertyValueType.Int16, false, false) },
            { 34974, new HOBOHeaderTag("TAG_LOCKOUT_MAP", 34974, "LockoutMap", PropertyValueType.Int16, false, false) },
            { 34975, new HOBOHeaderTag("TAG_MAX_PULSE_FREQUENCY", 34975, "MaxPulseFrequency", PropertyValueType.Float32, false, false) },
            { 34976, new HOBOHeaderTag("TAG_BHW_VERSION", 34976, "BHWVersion", PropertyValueType.Int16, false, false) },
            { 34977, new HOBOHeaderTag("TAG_UNIT_SCALE_TEXT", 34977, "UnitScaleText", PropertyValueType.ByteStream, false, false) },
            { 34978, new HOBOHeaderTag("TAG_LCD_TOU_MODE", 34978, "LCDTOUMode", PropertyValueType.Byte, false, false) },
            { 34979, new HOBOHeaderTag("TAG_STATE_POWER_SAVE_MODE", 34979, "StatePowerSaveMode", PropertyValueType.Boolean, false, false) },
            { 34980, new HOBOHeaderTag("TAG_STATE_CALIBRATION_OPTION", 34980, "StateCalibrationOption", PropertyValueType.Byte, false, false) },
            { 34981, new HOBOHeaderTag("TAG_LOCKOUT_TIME32", 34981, "LockoutTime32", PropertyValueType.Int32, false, false) },
            { 34982, new HOBOHeaderTag("TAG_LCD_SCALE", 34982, "LCDScale", PropertyValueType.Float32, false, false) },
            { 34983, new HOBOHeaderTag("TAG_STEINHART_HART_A", 34983, "SteinhartHartA", PropertyValueType.Float32, false, false) },
            { 34984, new HOBOHeaderTag("TAG_STEINHART_HART_B", 34984, "SteinhartHartB", PropertyValueType.Float32, false, false) },
            { 34985, new HOBOHeaderTag("TAG_STEINHART_HART_C", 34985, "SteinhartHartC", PropertyValueType.Float32, false, false) },
            { 34986, new HOBOHeaderTag("TAG_STEINHART_HART_D", 34986, "SteinhartHartD", PropertyValueType.Float32, false, false) },
            { 34987, new HOBOHeaderTag("TAG_STEINHART_HART_OHMS", 34987, "SteinhartHartOhms", PropertyValueType.Float32, false, false) },
            { 34988, new HOBOHeaderTag("TAG_CALIBRATION_VALUE_1", 34988, "CalibrationValue1", PropertyValueType.Int16, false, false) },
            { 34989, new HOBOHeaderTag("TAG_CALIBRATION_VALUE_2", 34989, "CalibrationValue2", PropertyValueType.Int16, false, false) },
            { 34990, new HOBOHeaderTag("TAG_CALIBRATION_VALUE_3", 34990, "CalibrationValue3", PropertyValueType.Int32, false, false) },
            { 34992, new HOBOHeaderTag("TAG_MIN_MAX_AVG_STDDEV", 34992, "MinMaxAvgStdDev", PropertyValueType.Byte, false, false) },
            { 34993, new HOBOHeaderTag("TAG_BTN_RESTART", 34993, "ButtonRestart", PropertyValueType.Boolean, false, false) },
            { 34994, new HOBOHeaderTag("TAG_ALARM_HYSTERESIS_MODE", 34994, "AlarmHysteresisMode", PropertyValueType.Byte, false, true) },
            { 34995, new HOBOHeaderTag("TAG_MAINTAIN_ALARM_MODE", 34995, "MaintainVisualAlarm", PropertyValueType.Byte, false, false) },
            { 34996, new HOBOHeaderTag("TAG_ALARM_BURST_MODE", 34996, "AlarmBurstMode", PropertyValueType.Byte, false, false) },
            { 34997, new HOBOHeaderTag("TAG_CHANNEL_NAME", 34997, "SensorName", PropertyValueType.String, false, true) },
            { 34998, new HOBOHeaderTag("TAG_GROUP_NAME", 34998, "GroupName", PropertyValueType.String, false, false) },
            { 34999, new HOBOHeaderTag("TAG_START_TYPE", 34999, "StartType", PropertyValueType.Byte, false, false) },
            { 35000, new HOBOHeaderTag("TAG_STOP_TYPE", 35000, "StopType", PropertyValueType.Byte, false, false) },
            { 35001, new HOBOHeaderTag("TAG_LOGGER_LOCATION_LAT", 35001, "LoggerLocationLatitude", PropertyValueType.Float64, false, false) },
            { 35002, new HOBOHeaderTag("TAG_LOGGER_LOCATION_LONG", 35002, "LoggerLocationLongitude", PropertyValueType.Float64, false, false) },
            { 35003, new HOBOHeaderTag("TAG_ADVERTISEMENT_INTERVAL", 35003, "AdvertisementInterval", PropertyValueType.Int16, false, false) },
            { 35004, new HOBOHeaderTag("TAG_LOG_STATS_ONLY", 35004, "LogStatsOnly", PropertyValueType.Boolean, false, false) },
            { 35005, new HOBOHeaderTag("TAG_INTERFACE_FW_VERSION", 35005, "InterfaceFirmwareVersion", PropertyValueType.Int16, false, false) },
            { 35006, new HOBOHeaderTag("TAG_CHANNEL_STATISTICS", 35006, "ChannelStatistics", PropertyValueType.Byte, false, false) },
            { 35007, new HOBOHeaderTag("TAG_CHANNEL_CAL_MULTIPLIER", 35007, "ChannelCalibrationMultiplier", PropertyValueType.Float32, false, false) },
            { 35008, new HOBOHeaderTag("TAG_CHANNEL_CAL_OFFSET", 35008, "ChannelCalibrationOffset", PropertyValueType.Float32, false, false) },
            { 35009, new HOBOHeaderTag("TAG_ALARM_CHIRP_PROPERTIES", 35009, "AlarmChirpProperties", PropertyValueType.ByteStream, false, false) },
            { 35010, new HOBOHeaderTag("TAG_USE_CO2_AUTO_CAL", 35010, "UseCO2AutoCalibration", PropertyValueType.Boolean, false, false) },
            { 35011, new HOBOHeaderTag("TAG_USE_CO2_ALT_COMPENSATION", 35011, "UseCO2AltitudeCompensation", PropertyValueType.Boolean, false, false) },
            { 35012, new HOBOHeaderTag("TAG_ALTITUDE_VALUE", 35012, "AltitudeValue", PropertyValueType.Float32, false, false) },
            { 35013, new HOBOHeaderTag("TAG_ALTITUDE_UNITS_ENGLISH", 35013, "AltitudeUnitsEnglish", PropertyValueType.Boolean, false, false) },
            { 35014, new HOBOHeaderTag("TAG_USE_CO2_MANUAL_CAL", 35014, "UseCO2ManualCalibration", PropertyValueType.Boolean, false, false) },
            { 35015, new HOBOHeaderTag("TAG_REF_WATER_LEVEL", 35015, "ReferenceWaterLevel", PropertyValueType.Float32, false, false) },
            { 35016, new HOBOHeaderTag("TAG_REF_WATER_LEVEL_TIME", 35016, "ReferenceWaterLevelTime", PropertyValueType.Int32, false, false) },
            { 35017, new HOBOHeaderTag("TAG_REM_SENSOR_SN", 35017, "RemoteSensorSerialNumber", PropertyValueType.Int32, false, true) },
            { 35018, new HOBOHeaderTag("TAG_REM_SENSOR_FW_VERSION", 35018, "RemoteSensorFirmwareVersion", PropertyValueType.Int16, false, true) },
            { 35019, new HOBOHeaderTag("TAG_REF_WATER_LEVEL_UNITS", 35019, "ReferenceWaterLevelUnits", PropertyValueType.Byte, false, false) },
            { 35020, new HOBOHeaderTag("TAG_WATER_DENSITY_UNITS", 35020, "WaterDensityUnits", PropertyValueType.Byte, false, false) },
            { 35021, new HOBOHeaderTag("TAG_CALC_WATER_LEVEL", 35021, "CalculateWaterLevel", PropertyValueType.Float32, false, false) },
            { 35022, new HOBOHeaderTag("TAG_REM_SENSOR_PID", 35022, "RemoteSensorPID", PropertyValueType.Int16, false, true) },
            { 35023, new HOBOHeaderTag("TAG_REM_SENSOR_CALIB_DATE", 35023, "RemoteSensorCalibrationDate", PropertyValueType.Int32, false, true) },
            { 35024, new HOBOHeaderTag("TAG_ALARM_HYSTERESIS_LOW", 35024, "AlarmHysteresisLow", PropertyValueType.Byte, false, false) },
            { 35025, new HOBOHeaderTag("TAG_ALARM_HYSTERESIS_HIGH", 35025, "AlarmHysteresisHigh", PropertyValueType.Byte, false, false) },
            { 35026, new HOBOHeaderTag("TAG_USER_ID", 35026, "UserID", PropertyValueType.Int64, false, false) },
            { 35027, new HOBOHeaderTag("TAG_ACCOUNT_ID", 35027, "AccountID", PropertyValueType.Int64, false, false) },
            { 35028, new HOBOHeaderTag("TAG_FILTER_START_DAY", 35028, "FilterStartDay", PropertyValueType.Int16, false, false) },
            { 35029, new HOBOHeaderTag("TAG_POWERSAVE_BLE_MODE", 35029, "PowerSaveBLEMode", PropertyValueType.Boolean, false, false) },
            { 35030, new HOBOHeaderTag("TAG_CONFIGURING_WEBSERVICE_URL", 35030, "ConfiguringWebServiceURL", PropertyValueType.String, false, false) },
            { 35031, new HOBOHeaderTag("TAG_CONFIGURATION_ID", 35031, "ConfigurationID", PropertyValueType.Int64, false, false) },
            { 35032, new HOBOHeaderTag("TAG_WATER_DETECT_BLE_MODE", 35032, "WaterDetectBLEMode", PropertyValueType.Boolean, false, false) },
            { 35033, new HOBOHeaderTag("TAG_PH_CAL_SLOPE", 35033, "PHCalibrateSlope", PropertyValueType.Int16, false, false) },
            { 35034, new HOBOHeaderTag("TAG_PH_CAL_OFFSET", 35034, "PHCalibrateOffset", PropertyValueType.Int16, false, false) },
            { 35035, new HOBOHeaderTag("TAG_PH_CAL_DATE", 35035, "PHCalibrateDate", PropertyValueType.Int32, false, false) },
            { 35036, new HOBOHeaderTag("TAG_PH_CAL_BUFFERS", 35036, "PHCalibrateBuffers", PropertyValueType.ByteStream, false, false) },
            { 35037, new HOBOHeaderTag("TAG_INCLUDE_LOCATION_IN_EVENTS", 35037, "IncludeLocationInEvents", PropertyValueType.Boolean, false, false) },
            { 35039, new HOBOHeaderTag("TAG_CLOUD_CONFIG_ID", 35039, "CloudConfigID", PropertyValueType.Int64, false, false) },
            { 35038, new HOBOHeaderTag("TAG_IS_GATEWAY_LOGGER", 35038, "IsGatewayLogger", PropertyValueType.Boolean, false, false) },
            { 35040, new HOBOHeaderTag("TAG_CONDUCTIVITY_CALIBRATION", 35040, "ConductivityCalibration", PropertyValueType.Nan, true, false) },
            { 35041, new HOBOHeaderTag("TAG_CALIBRATION_POINTS", 35041, "CalibrationPoints", PropertyValueType.ByteStream, false, true) },
            { 35042, new HOBOHeaderTag("TAG_LOW_BATT_AUDIBLE_ALARM_ENABLED", 35042, "IsLowBatteryAudibleAlarmEnabled", PropertyValueType.Boolean, false, false) },
            { 35043, new HOBOHeaderTag("TAG_SOIL_TYPE", 35043, "SoilType", PropertyValueType.Byte, false, false) },
            { 35044, new HOBOHeaderTag("TAG_FIELD_CAPACITY", 35044, "FieldCapacity", PropertyValueType.Float32, false, false) },
            { 35045, new HOBOHeaderTag("TAG_SENSOR", 35045, "Sensor", PropertyValueType.Nan, true, false) },
            { 35046, new HOBOHeaderTag("TAG_INTERVAL_TYPE", 35046, "IntervalType", PropertyValueType.Byte, false, true) },
            { 35047, new HOBOHeaderTag("TAG_SC_COMPENSATION_MODE", 35047, "TempCompensationMode", PropertyValueType.Byte, false, true) },
            { 35048, new HOBOHeaderTag("TAG_SC_COMPENSATION_VALUE", 35048, "CompensationLinearValue", PropertyValueType.Float32, false, true) },
            { 35049, new HOBOHeaderTag("TAG_TDS_CONSTANT", 35049, "TDSConstant", PropertyValueType.Float32, false, true) },
            { 35053, new HOBOHeaderTag("TAG_CONFIG_LOCK_ENABLED", 35053, "IsConfigLockEnabled", PropertyValueType.Boolean, false, false) },
            { 35054, new HOBOHeaderTag("TAG_SALINITY", 35054, "Salinity", PropertyValueType.Float32, false, true) },
            { 35055, new HOBOHeaderTag("TAG_CONFIG_PASSWORD", 35055, "ConfigPassword", PropertyValueType.String, false, false) },
            { 35057, new HOBOHeaderTag("TAG_UPLOAD_DATA_ENABLED", 35057, "IsUploadDataEnabled", PropertyValueType.Boolean, false, false) },
            { 35058, new HOBOHeaderTag("TAG_HL_USER_ID", 35058, "HlUserID", PropertyValueType.String, false, false) },
            { 35059, new HOBOHeaderTag("TAG_HL_ORGANIZATION_ID", 35059, "HlOrganizationID", PropertyValueType.String, false, false) },
            { 35060, new HOBOHeaderTag("TAG_RDO_CAL_TYPE", 35060, "RDOCalType", PropertyValueType.UInt32, false, false) },
            { 35061, new HOBOHeaderTag("TAG_RDO_CAL_DATE", 35061, "RDOCalDate", PropertyValueType.UInt32, false, false) },
            { 35062, new HOBOHeaderTag("TAG_RDO_CAL_REF_1", 35062, "RDOCalRef1", PropertyValueType.Float32, false, false) },
            { 35063, new HOBOHeaderTag("TAG_RDO_CAL_MEASURED_1", 35063, "RDOCalMeasured1", PropertyValueType.Float32, false, false) },
            { 35064, new HOBOHeaderTag("TAG_RDO_CAL_TEMP_1", 35064, "RDOCalTemp1", PropertyValueType.Float32, false, false) },
            { 35065, new HOBOHeaderTag("TAG_RDO_CAL_REF_2", 35065, "RDOCalRef2", PropertyValueType.Float32, false, false) },
            { 35066, new HOBOHeaderTag("TAG_RDO_CAL_MEASURED_2", 35066, "RDOCalMeasured2", PropertyValueType.Float32, false, false) },
            { 35067, new HOBOHeaderTag("TAG_RDO_CAL_TEMP_2", 35067, "RDOCalTemp2", PropertyValueType.Float32, false, false) },
            { 35068, new HOBOHeaderTag("TAG_RDO_CAL_100_BARO", 35068, "RDOCal100Baro", PropertyValueType.Float32, false, false) },
            { 35069, new HOBOHeaderTag("TAG_RDO_CAL_SLOPE", 35069, "ConcentrationSlope", PropertyValueType.Float32, false, false) },
            { 35070, new HOBOHeaderTag("TAG_RDO_CAL_OFFSET", 35070, "ConcentrationOffset", PropertyValueType.Float32, false, false) },
            { 35072, new HOBOHeaderTag("TAG_GAIN_ADJUSTMENT", 35072, "GainAdjustment", PropertyValueType.Double, false, false) },
            { 35073, new HOBOHeaderTag("TAG_OFFSET_ADJUSTMENT", 35073, "OffsetAdjustment", PropertyValueType.Double, false, false) },
            { 35074, new HOBOHeaderTag("TAG_PRODUCT_MODEL", 35074, "ProductModel", PropertyValueType.Int16, false, false) },
            { 35075, new HOBOHeaderTag("TAG_PAR_USER_CALIBRATION_FACTOR", 35075, "UserPARCalibrationFactor", PropertyValueType.ByteStream, false, false) },
            { 35076, new HOBOHeaderTag("TAG_PAR_VELRAVIK_CALIBRATION_CONSTANT", 35076, "VelravikCalibrationConstant", PropertyValueType.ByteStream, false, false) },
            { 35077, new HOBOHeaderTag("TAG_SR_USER_CALIBRATION_FACTOR", 35077, "UserSRCalibrationFactor", PropertyValueType.ByteStream, false, false) },
            { 35078, new HOBOHeaderTag("TAG_SR_VELRAVIK_CALIBRATION_CONSTANT", 35078, "VelravikCalibrationConstant", PropertyValueType.ByteStream, false, false) },
            { 35080, new HOBOHeaderTag("TAG_WIPER_PARK_POSITION_1", 35080, "ParkPosition1", PropertyValueType.Int16, false, false) },
            { 35081, new HOBOHeaderTag("TAG_WIPER_PARK_POSITION_2", 35081, "ParkPosition2", PropertyValueType.Int16, false, false) },
            { 35082, new HOBOHeaderTag("TAG_WIPER_OPTION_FULL_WIPE", 35082, "IsCompleteWipe", PropertyValueType.Boolean, false, false) },
            { 35083, new HOBOHeaderTag("TAG_WIPER_OPTION_SINGLE_PASS", 35083, "IsSinglePass", PropertyValueType.Boolean, false, false) },
            { 35084, new HOBOHeaderTag("TAG_WIPER_BATTERY_TYPE", 35084, "BatteryType", PropertyValueType.Int16, false, false) },
            { 65535, new HOBOHeaderTag("TAG_END", 65535, "TagEnd", PropertyValueType.Nan, false, false) }
        };
    }
}
