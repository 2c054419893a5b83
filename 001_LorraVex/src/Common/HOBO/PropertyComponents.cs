using static LorraVex.Common.Definitions;

namespace LorraVex.Devices.Properties
{
    /// <summary>
    /// Tag numbers of the USB logger header: the kTAG_* numbers of Definitions under the names the
    /// USB header parser uses. Each number matches the tag USBTagHOBOHeader writes for the same
    /// value.
    /// </summary>
    public static class PropertyComponents
    {
        public const uint TAG_HOBO_CONFIG = kTAG_USB_PID;
        public const uint TAG_SHUTTLE_INFO = kTAG_SHUTTLE_INFO;
        public const uint TAG_GROUP_INDEX = kTAG_GROUP_INDEX;
        public const uint TAG_LOGGER_LOCKOUT_TIME = kTAG_LOCKOUT_TIME;
        public const uint TAG_LOGGER_LOCKOUT_MAP = kTAG_LOCKOUT_MAP;

        /// <summary>
        /// Channel tags.
        /// </summary>
        public const uint TAG_CHANNEL_LABEL = kTAG_CHANNEL_NAME;
        public const uint TAG_CHANNEL_EVENT_NAME = kTAG_CHANNEL_EVENT_NAME;
        public const uint TAG_CHANNEL_EVENT_VALUE = kTAG_EVENT_VALUE;
        public const uint TAG_CHANNEL_OPEN_NAME = kTAG_CHANNEL_OPEN_NAME;
        public const uint TAG_CHANNEL_CLOSED_NAME = kTAG_CHANNEL_CLOSED_NAME;
        public const uint TAG_CHANNEL_DEVICE_TYPE = kTAG_CHANNEL_DEVICE_TYPE;
        public const uint TAG_CHANNEL_BITSIZE = kTAG_CHANNEL_BITSIZE;
        public const uint TAG_CHANNEL_LCD_SCALE = kTAG_LCD_SCALE;
        public const uint TAG_CHANNEL_LCD_TOU_MODE = kTAG_LCD_TOU_MODE;
        public const uint TAG_CHANNEL_LCD_UNIT = kTAG_UNIT_SCALE_TEXT;
        public const uint TAG_CHANNEL_CALIBRATION_UNIT = kTAG_UNIT;
        public const uint TAG_CHANNEL_CALIBRATION_OPTION = kTAG_STATE_CALIBRATION_OPTION;
        public const uint TAG_CHANNEL_CALIBRATION_MULTIPLIER = kTAG_CHANNEL_CAL_MULTIPLIER;
        public const uint TAG_CHANNEL_SCALING_SELECTOR = kTAG_CHANNEL_SCALING_SELECTOR;
        public const uint TAG_CHANNEL_STATISTICS = kTAG_CHANNEL_STATISTICS;
        public const uint TAG_PULSE_LOCKOUT_TIME = kTAG_PULSE_LOCKOUT;
        public const uint TAG_MAX_PULSE_FREQUENCY = kTAG_MAX_PULSE_FREQUENCY;

        /// <summary>
        /// The group end that closes a channel group, an EEPROM block and a data-assistant block.
        /// </summary>
        public const uint TAG_CHANNEL_INFO = kTAG_GROUP_END;

        /// <summary>
        /// EEPROM block: the block tag, its values, and the channel group (opened by the channel
        /// tag) that holds each channel's calibration data.
        /// </summary>
        public const uint TAG_EEPROM = kTAG_EEPROM;
        public const uint TAG_EEPROM_SERIALNUMBER = kTAG_EEPROM_SERIAL_STRING;
        public const uint TAG_EEPROM_CRYSTAL = kTAG_CRYSTAL_CALIB;
        public const uint TAG_EEPROM_PHASE = kTAG_PHASE_CALIB;
        public const uint TAG_EEPROM_VTR = kTAG_TEMPERATURE_TRIM;
        public const uint TAG_EEPROM_CALIBDATE = kTAG_CALIBRATION_DATE;
        public const uint TAG_EEPROM_GROUP_INFO = kTAG_CHANNEL;
        public const uint TAG_EEPROM_CHANNELDATA = kTAG_CHANNEL_CALIB;

        /// <summary>
        /// Data-assistant block. The parameters are read at the group end that closes the block,
        /// after TAG_DA_PARAMS and the series names.
        /// </summary>
        public const uint TAG_DATAASSISTANT = kTAG_DA_DATA;
        public const uint TAG_DA_ID = kTAG_DA_ID;
        public const uint TAG_DA_RAWSERIES = kTAG_DA_RAW_SERIES;
        public const uint TAG_DA_KWHVERSION = kTAG_DA_VERSION;
        public const uint TAG_DA_PARAMS = kTAG_DA_PARAMS;
        public const uint TAG_DA_SERIESNAME = kTAG_DA_SERIES_NAME;
        public const uint TAG_DA_DATE_RANGE = kTAG_GROUP_END;

        /// <summary>
        /// Data-assistant tags the parser skips. No file of the project gives their numbers; they
        /// are assigned here, apart from every kTAG_* number.
        /// </summary>
        public const uint TAG_DA_TYPE = 0x8F00;
        public const uint TAG_DA_UNITNAME = 0x8F01;
        public const uint TAG_DA_VERSION = 0x8F02;
    }
}
