/*
 * Gathers the numeric and string constants that the rest of the program shares. They include the
 * 16-bit tag numbers that label records in logger headers and configuration data, sensor type IDs,
 * logger model codes, bit masks and mode codes for alarms, statistics and gateway status, and
 * Bluetooth service and characteristic UUID strings. It also holds HTTP field names, unit and
 * network labels, date formats and product code strings. Every member is a compile-time constant
 * except API_TOKEN, so the class keeps no other state and needs no setup or call order.
 */
namespace LorraVex.Common
{
    /// <summary>
    /// Public and internal const values are copied into each calling assembly when that assembly is
    /// compiled, so changing a value here reaches another assembly only after that assembly is
    /// rebuilt; only the static API_TOKEN field is read at run time.
    /// </summary>
    public static class Definitions
    {
        /// <summary>
        /// The header tags run upward from 0x8801 and fit in 16 bits, though they are typed int.
        /// Some values are skipped, such as 0x8810, 0x882F, 0x8846 to 0x8847, 0x8880 to 0x8887,
        /// 0x88AF, 0x88EA to 0x88EC, 0x88FF and 0x8907. A new tag must take an unused value,
        /// because two equal constants could not both appear as case labels in one switch.
        /// </summary>
        public const int kTAG_USB_VID = 0x8801;
        public const int kTAG_USB_PID = 0x8802;
        public const int kTAG_USB_VERSION = 0x8803;
        public const int kTAG_USB_MFG = 0x8804;
        public const int kTAG_USB_PRODUCT = 0x8805;
        public const int kTAG_USB_SERIAL = 0x8806;
        public const int kTAG_START_TIME = 0x8807;
        public const int kTAG_INTERVAL = 0x8808;
        public const int kTAG_DELAY = 0x8809;
        public const int kTAG_DESCRIPTION = 0x880A;
        public const int kTAG_ENABLED = 0x880B;
        public const int kTAG_SELECTED = 0x880C;
        public const int kTAG_START_OF_DATA = 0x880D;
        public const int kTAG_LAUNCH_COUNT = 0x880E;
        public const int kTAG_CREATION_DATE = 0x880F;
        /// <summary>
        /// The group end marker is 0x8811, while its counterpart kTAG_GROUP_START is 0x8888 further
        /// down, so the two are not adjacent numbers and neither can be derived from the other.
        /// </summary>
        public const int kTAG_GROUP_END = 0x8811;
        public const int kTAG_START_TZ_OFFSET = 0x8812;
        public const int kTAG_START_TZ_IS_DST = 0x8813;
        public const int kTAG_START_TZ_STRING = 0x8814;
        public const int kTAG_EVENT_CHANNEL = 0x8815;
        public const int kTAG_CHANNEL = 0x8816;
        public const int kTAG_GROUP_INDEX = 0x8817;
        public const int kTAG_PROPERTY = 0x8818;
        public const int kTAG_EVENT_VALUE = 0x8819;
        public const int kTAG_ATTACHMENT = 0x881A;
        public const int kTAG_DTF_BEHAVIOR = 0x881B;
        public const int kTAG_DTF_VERSION = 0x881C;
        public const int kTAG_END_OF_HEADER = 0x881D;
        public const int kTAG_START_BATTERY = 0x881E;
        public const int kTAG_DEVICE_SIZE = 0x881F;
        public const int kTAG_ATTACHMENT_NAME = 0x8820;
        public const int kTAG_UNIT = 0x8821;
        public const int kTAG_SHUTTLE_INFO = 0x8822;
        public const int kTAG_LOCKOUT_LOW = 0x8823;
        public const int kTAG_LOCKOUT_HIGH = 0x8824;
        public const int kTAG_ALARM_HIGH = 0x8825;
        public const int kTAG_ALARM_LOW = 0x8826;
        public const int kTAG_ALARM_STYLE = 0x8827;
        public const int kTAG_INTERVAL_GROUP = 0x8828;
        public const int kTAG_POINTS = 0x8829;
        public const int kTAG_OBJECT_ID = 0x882A;
        public const int kTAG_ALARM_LOW_REAL = 0x882B;
        public const int kTAG_ALARM_HIGH_REAL = 0x882C;
        public const int kTAG_ALARM_LOW_DISPLAY = 0x882D;
        public const int kTAG_ALARM_HIGH_DISPLAY = 0x882E;
        public const int kTAG_EEPROM = 0x8830;
        public const int kTAG_CHANNEL_CALIB = 0x8831;
        public const int kTAG_CRYSTAL_CALIB = 0x8832;
        public const int kTAG_CALIBRATION_DATE = 0x8833;
        public const int kTAG_LAUNCHER = 0x8834;
        public const int kTAG_RELAUNCH_COMMANDS = 0x8835;
        public const int kTAG_LINEAR_SCALE_X0 = 0x8836;
        public const int kTAG_LINEAR_SCALE_X1 = 0x8837;
        public const int kTAG_LINEAR_SCALE_Y0 = 0x8838;
        public const int kTAG_LINEAR_SCALE_Y1 = 0x8839;
        public const int kTAG_ROUNDING = 0x883A;
        public const int kTAG_USERNAME = 0x883B;
        public const int kTAG_OSER_READOUT_EVENT = 0x8840;
        public const int kTAG_DATAFILE_POINTER = 0x8841;
        public const int kTAG_DATAFILE_USED = 0x8842;
        public const int kTAG_LOGGER_SERIAL = 0x8843;
        public const int kTAG_SHUTTLE_CLOCK = 0x8844;
        public const int kTAG_LOGGER_CLOCK = 0x8845;
        /// <summary>
        /// The other tags are written only in hex; this is the one that also has its decimal value
        /// in a comment.
        /// </summary>
        public const int kTAG_LOGGER_BATTERY = 0x8848; // 34888
        public const int kTAG_SHUTTLE_MAIN_BATT = 0x8849;
        public const int kTAG_OSER_LAUNCH_EVENT = 0x884A;
        public const int kTAG_OSER_STATUS_EVENT = 0x884B;
        public const int kTAG_OSER_DATAFILE_POS = 0x884C;
        public const int kTAG_OSER_LOGGER_MODE = 0x884D;
        public const int kTAG_USB_READOUT_EVENT = 0x884E;
        public const int kTAG_START_OF_INDEX = 0x884F;
        public const int kTAG_SHUTTLE_BACKUP_BATT = 0x8850;
        public const int kTAG_SHUTTLE_TEMP = 0x8851;
        public const int kTAG_OSER_LOGGER_MODEL = 0x8852;
        public const int kTAG_PREV_READOUT_TOTAL = 0x8853;
        public const int kTAG_START_BACKUP_BATTER = 0x8854;
        public const int kTAG_BANK_NUMBER = 0x8855;
        public const int kTAG_LOGGER_STATUS = 0x8856;
        public const int kTAG_LOGGER_READOUT_EVENT = 0x8857;
        /// <summary>
        /// This name and TAG_HL_USER_ID further down lack the leading k that every other tag here
        /// has, so a text search for "kTAG_" misses both of them.
        /// </summary>
        public const int TAG_ACCEL_CALIB = 0x8858;
        public const int kTAG_GAIN = 0x8859;
        public const int kTAG_INTERVAL_DIVISOR = 0x885A;
        public const int kTAG_PHASE_CALIB = 0x885B;
        public const int kTAG_RELAY_NORMALLY_CLOSED = 0x885C;
        public const int kTAG_KEEP_RELAY_TRIPPED = 0x885D;
        public const int kTAG_RELAY_ON_LOW_BATT = 0x885E;
        public const int kTAG_DISPLAY_METRIC = 0x885F;
        public const int kTAG_EEPROM_SERIAL_STRING = 0x8860;
        public const int kTAG_SAMPLE_INTERVAL = 0x8861;
        public const int kTAG_TRIGGER_THRESHOLD = 0x8862;
        public const int kTAG_WRAP = 0x8863;
        public const int kTAG_DA_DATA = 0x8864;
        public const int kTAG_DA_ID = 0x8865;
        public const int kTAG_DA_RAW_SERIES = 0x8866;
        public const int kTAG_DA_SERIAL = 0x8867;
        public const int kTAG_DA_SUB_SERIAL = 0x8868;
        public const int kTAG_DA_VERSION = 0x8869;
        public const int kTAG_DA_SERIES_NAME = 0x886A;
        public const int kTAG_DA_PARAMS = 0x886B;
        public const int kTAG_DA_SERIES_NOTES = 0x886C;
        public const int kTAG_WATER_DENSITY = 0x886D;
        public const int kTAG_WATER_TEMP = 0x886E;
        public const int kTAG_TEMPERATURE_TRIM = 0x886F;
        public const int kTAG_FILTER_DATA = 0x8870;
        public const int kTAG_FILTER_RAW_SERIES = 0x8871;
        public const int kTAG_FILTER_SERIAL = 0x8872;
        public const int kTAG_FILTER_SUB_SERIAL = 0x8873;
        public const int kTAG_FILTER_SOURCE = 0x8874;
        public const int kTAG_FILTER_PROPERTY = 0x8875;
        public const int kTAG_FILTER_SERIES_NAME = 0x8876;
        public const int kTAG_FILTER_TYPE = 0x8877;
        public const int kTAG_FILTER_MULTIPLIER = 0x8878;
        public const int kTAG_FILTER_BASE_INTERVAL = 0x8879;
        public const int kTAG_EEPROM_ID = 0x887A;
        public const int kTAG_EEPROM_REV = 0x887B;
        public const int kTAG_DEVICE_FW_ID = 0x887C;
        public const int kTAG_DEVICE_FW_MINOR = 0x887D;
        public const int kTAG_RESERVED = 0x887E;
        public const int kTAG_START_OF_EEDATA = 0x887F;
        /// <summary>
        /// Most tags below this one jump to 0x8888 and up, leaving a band of unused values between
        /// 0x887F and here.
        /// </summary>
        public const int kTAG_GROUP_START = 0x8888;
        public const int kTAG_CHANNEL_BITSIZE = 0x8890;
        public const int kTAG_STOP_TIME = 0x8891;
        public const int kTAG_STOP_BTN = 0x8892;
        public const int kTAG_STEALTH_MODE = 0x8893;
        public const int kTAG_PULSE_LOCKOUT = 0x8894;
        public const int kTAG_CHANNEL_EVENT_NAME = 0x8895;
        public const int kTAG_CHANNEL_OPEN_NAME = 0x8896;
        public const int kTAG_CHANNEL_CLOSED_NAME = 0x8897;
        public const int kTAG_CHANNEL_RUNTIME_NAME = 0x8898;
        public const int kTAG_CHANNEL_RUNTIME_UNITS = 0x8899;
        public const int kTAG_CHANNEL_UNITS_DESCRIPTION = 0x889A;
        public const int kTAG_CHANNEL_DEVICE_TYPE = 0x889B;
        public const int kTAG_CHANNEL_SCALING_SELECTOR = 0x889C;
        public const int kTAG_LOCKOUT_TIME = 0x889D;
        public const int kTAG_LOCKOUT_MAP = 0x889E;
        public const int kTAG_MAX_PULSE_FREQUENCY = 0x889F;
        public const int kTAG_BHW_VERSION = 0x88A0;
        public const int kTAG_UNIT_SCALE_TEXT = 0x88A1;
        public const int kTAG_LCD_TOU_MODE = 0x88A2;
        public const int kTAG_STATE_POWER_SAVE_MODE = 0x88A3;
        public const int kTAG_STATE_CALIBRATION_OPTION = 0x88A4;
        public const int kTAG_LOCKOUT_TIME32 = 0x88A5;
        public const int kTAG_LCD_SCALE = 0x88A6;
        public const int kTAG_STEINHART_HART_A = 0x88A7;
        public const int kTAG_STEINHART_HART_B = 0x88A8;
        public const int kTAG_STEINHART_HART_C = 0x88A9;
        public const int kTAG_STEINHART_HART_D = 0x88AA;
        public const int kTAG_STEINHART_HART_OHMS = 0x88AB;
        public const int kTAG_CALIBRATION_VALUE_1 = 0x88AC;
        public const int kTAG_CALIBRATION_VALUE_2 = 0x88AD;
        public const int kTAG_CALIBRATION_VALUE_3 = 0x88AE;
        public const int kTAG_MIN_MAX_AVG_STDDEV = 0x88B0;
        public const int kTAG_BTN_RESTART = 0x88B1;
        public const int kTAG_ALARM_HYSTERESIS_MODE = 0x88B2;
        public const int kTAG_MAINTAIN_ALARM_MODE = 0x88B3;
        public const int kTAG_ALARM_BURST_MODE = 0x88B4;
        public const int kTAG_CHANNEL_NAME = 0x88B5;
        public const int kTAG_GROUP_NAME = 0x88B6;
        public const int kTAG_START_TYPE = 0x88B7;
        public const int kTAG_STOP_TYPE = 0x88B8;
        public const int kTAG_LOGGER_LOCATION_LAT = 0x88B9;
        public const int kTAG_LOGGER_LOCATION_LONG = 0x88BA;
        public const int kTAG_ADVERTISEMENT_INTERVAL = 0x88BB;
        public const int kTAG_LOG_STATS_ONLY = 0x88BC;
        public const int kTAG_INTERFACE_FW_VERSION = 0x88BD;
        public const int kTAG_CHANNEL_STATISTICS = 0x88BE;
        public const int kTAG_CHANNEL_CAL_MULTIPLIER = 0x88BF;
        public const int kTAG_CHANNEL_CAL_OFFSET = 0x88C0;
        public const int kTAG_ALARM_CHIRP_PROPERTIES = 0x88C1;
        public const int kTAG_USE_CO2_AUTO_CAL = 0x88C2;
        public const int kTAG_USE_CO2_ALT_COMPENSATION = 0x88C3;
        public const int kTAG_ALTITUDE_VALUE = 0x88C4;
        public const int kTAG_ALTITUDE_UNITS_ENGLISH = 0x88C5;
        public const int kTAG_USE_CO2_MANUAL_CAL = 0x88C6;
        public const int kTAG_REF_WATER_LEVEL = 0x88C7;
        public const int kTAG_REF_WATER_LEVEL_TIME = 0x88C8;
        public const int kTAG_REM_SENSOR_SN = 0x88C9;
        public const int kTAG_REM_SENSOR_FW_VERSION = 0x88CA;
        public const int kTAG_REF_WATER_LEVEL_UNITS = 0x88CB;
        public const int kTAG_WATER_DENSITY_UNITS = 0x88CC;
        public const int kTAG_CALC_WATER_LEVEL = 0x88CD;
        public const int kTAG_REM_SENSOR_PID = 0x88CE;
        public const int kTAG_REM_SENSOR_CALIB_DATE = 0x88CF;
        public const int kTAG_ALARM_HYSTERESIS_LOW = 0x88D0;
        public const int kTAG_ALARM_HYSTERESIS_HIGHLEVEL = 0x88D1;
        public const int kTAG_USER_ID = 0x88D2;
        public const int kTAG_ACCOUNT_ID = 0x88D3;
        public const int kTAG_FILTER_START_DAY = 0x88D4;
        public const int kTAG_POWERSAVE_BLE_MODE = 0x88D5;
        public const int kTAG_CONFIGURING_WEBSERVICE_URL = 0x88D6;
        public const int kTAG_CONFIGURATION_ID = 0x88D7;
        public const int kTAG_WATER_DETECT_BLE_MODE = 0x88D8;
        public const int kTAG_PH_CAL_SLOPE = 0x88D9;
        public const int kTAG_PH_CAL_OFFSET = 0x88DA;
        public const int kTAG_PH_CAL_DATE = 0x88DB;
        public const int kTAG_PH_CAL_BUFFERS = 0x88DC;
        public const int kTAG_INCLUDE_LOCATION_IN_EVENTS = 0x88DD;
        public const int kTAG_IS_GATEWAY_LOGGER = 0x88DE;
        public const int kTAG_CLOUD_CONFIG_ID = 0x88DF;
        public const int kTAG_CONDUCTIVITY_CALIBRATION = 0x88E0;
        public const int kTAG_CALIBRATION_POINTS = 0x88E1;
        public const int kTAG_LOW_BATT_AUDIBLE_ALARM_ENABLED = 0x88E2;
        public const int kTAG_SOIL_TYPE = 0x88E3;
        public const int kTAG_FIELD_CAPACITY = 0x88E4;
        public const int kTAG_TAG_SENSOR = 0x88E5;
        public const int kTAG_TAG_INTERVAL_TYPE = 0x88E6;
        public const int kTAG_TAG_SC_COMPENSATION_MODE = 0x88E7;
        public const int kTAG_TAG_SC_COMPENSATION_VALUE = 0x88E8;
        public const int kTAG_TAG_TDS_CONSTANT = 0x88E9;
        public const int kTAG_TAG_CONFIG_LOCK_ENABLED = 0x88ED;
        public const int kTAG_TAG_SALINITY = 0x88EE;
        public const int kTAG_TAG_CONFIG_PASSWORD = 0x88EF;
        public const int kTAG_TAG_CAPEXPIRATIONEPOCHDATETIME = 0x88F0;
        public const int kTAG_TAG_UPLOAD_DATA_ENABLED = 0x88F1;
        public const int TAG_HL_USER_ID = 0x88F2;
        public const int TAG_HL_ORGANIZATION_ID = 0x88F3;
        public const int kTAG_RDO_CAL_TYPE = 0x88F4;
        public const int kTAG_RDO_CAL_DATE = 0x88F5;
        public const int kTAG_RDO_CAL_REF_1 = 0x88F6;
        public const int kTAG_RDO_CAL_MEASURED_1 = 0x88F7;
        public const int kTAG_RDO_CAL_TEMP_1 = 0x88F8;
        public const int kTAG_RDO_CAL_REF_2 = 0x88F9;
        public const int kTAG_RDO_CAL_MEASURED_2 = 0x88FA;
        public const int kTAG_RDO_CAL_TEMP_2 = 0x88FB;
        public const int kTAG_RDO_CAL_100_BARO = 0x88FC;
        public const int kTAG_RDO_CAL_SLOPE = 0x88FD;
        public const int kTAG_RDO_CAL_OFFSET = 0x88FE;
        public const int kTAG_GAIN_ADJUSTMENT = 0x8900;
        public const int kTAG_OFFSET_ADJUSTMENT = 0x8901;
        public const int kTAG_PRODUCT_MODEL = 0x8902;
        public const int kTAG_PAR_USER_CALIBRATION_FACTOR = 0x8903;
        public const int kTAG_PAR_VELRAVIK_CALIBRATION_CONSTANT = 0x8904;
        public const int kTAG_SR_USER_CALIBRATION_FACTOR = 0x8905;
        public const int kTAG_SR_VELRAVIK_CALIBRATION_CONSTANT = 0x8906;
        public const int kTAG_WIPER_PARK_POSITION_1 = 0x8908;
        public const int kTAG_WIPER_PARK_POSITION_2 = 0x8909;
        public const int kTAG_WIPER_OPTION_FULL_WIPE = 0x890A;
        public const int kTAG_WIPER_OPTION_SINGLE_PASS = 0x890B;
        public const int kTAG_WIPER_BATTERY_TYPE = 0x890C;
        /// <summary>
        /// 0xFFFF is the largest 16-bit value (65535), so this end marker sorts above every other
        /// tag defined in this class.
        /// </summary>
        public const int kTAG_END = 0xFFFF;

        // HOBOData.hpp
        public const int kTAG_TAG_LAUNCH_PARAMS_DATA = 30;
        /// <summary>
        /// This second tag set uses small numbers from 1 to 66, plus three values between 33030 and
        /// 33076. All of them lie below 0x8801 (34817), so none clashes with the 0x88xx tags, but
        /// both sets are plain int and the compiler will not stop one being passed where the other
        /// is expected. The trailing comments give the stored type of each value.
        /// </summary>
        public const int kTAG_TAG_SERIAL_NUMBER = 1;		// Uint64
        public const int kTAG_TAG_FIRMVERS = 2;			// Uint32
        public const int kTAG_TAG_BEHAVIOR = 3;			// Uint16, or char* on UTBI_001 and MX2302
        public const int kTAG_TAG_PROGRAM = 4;
        public const int kTAG_TAG_LXLITE_STREAM = 28;
        public const int kTAG_TAG_HEADER_REVISION = 31;		// Uint16
        public const int kTAG_TAG_LAUNCH_COUNT_SERIAL = 10;	// Uint32
        public const int kTAG_TAG_USER_AREA_START = 11;	// Uint32
        public const int kTAG_TAG_DATA_START = 12;		// Uint32
        public const int kTAG_TAG_SAMPLE_BITS = 32;		// Uint32
        public const int kTAG_TAG_CREATION_DATE_SERIAL = 35;	// tPackedDate
        public const int kTAG_TAG_MODIFICATION_DATE = 36;	// tPackedDate
        public const int kTAG_TAG_DESIGN_LIMITS = 37;		// sTagDesignLimits
        public const int kTAG_TAG_PRECONVERTER = 38;		// Uint32
        public const int kTAG_TAG_SERIALSENSOR = 39;		// Uint64, BCD-encoded
        public const int kTAG_TAG_OBUS_BEHAVIOR = 40;		// Uint16, or char* on MX2302
        public const int kTAG_TAG_OBUS_REVISION = 41;
        public const int kTAG_TAG_PRODUCT_PART = 50;
        public const int kTAG_TAG_PRODUCT_NAME = 51;
        public const int kTAG_TAG_LP_LAUNCHING_USER = 66;
        public const int kTAG_TAG_DESCRIPTION = 24;
        public const int kTAG_TAG_MEMORY_SIZE = 6;
        public const int kTAG_TAG_INTERFACE = 33075;
        public const int kTAG_TAG_LP_LOCATION = 33030;
        public const int kTAG_TAG_SUBSENSOR_NUMBER = 33076;

        /// <summary>
        /// The first two masks each test one bit, while the network mask spans two bits and must be
        /// shifted right by 2 after masking. For example, a status byte of 0x0B has both configured
        /// and running set, and (0x0B &amp; 0x0C) &gt;&gt; 2 gives a network value of 2 out of the
        /// four possible values 0 to 3.
        /// </summary>
        public const int kGATEWAY_CONFIGURED_MASK = 0x01;
        public const int kGATEWAY_RUNNING_MASK = 0x02;
        public const int kGATEWAY_NETWORK_MASK = 0x0C;

        /// <summary>
        /// Sensor IDs range from single digits up to 30583, so they do not fit in a byte and need
        /// at least a 16-bit field wherever they are stored or compared.
        /// </summary>
        public const int kSENSOR_THERMISTOR_SID = 33;
        public const int kSENSOR_GE_CHIPCAP2_RH_SID = 36;
        public const int kSENSOR_DEWPOINT_SID = 96;
        public const int kSENSOR_CO2_SID = 40;
        public const int kSENSOR_BATTERY_SID = 127;
        public const int kSENSOR_BATTERY_PERCENTAGE_CTD_SID = 256;
        public const int kSENSOR_BATTERY_VOLTAGE_CTD_SID = 264;

        public const int kSENSOR_ELECTRICAL_CONDUCTIVITY_UWP_SID = 257;
        public const int kSENSOR_SPECIFIC_CONDUCTIVITY_UWP_SID = 258;
        public const int kSENSOR_PRACTICAL_SALINITY_UWP_SID = 259;
        public const int kSENSOR_TOTAL_DISSOLVABLE_SOLIDS_UWP_SID = 260;
        public const int kSENSOR_DISSOLVED_OXYGEN_UWP_SID = 261;
        public const int kSENSOR_PERCENT_SATURATION_UWP_SID = 262;
        public const int kSENSOR_DO_FRESHWATER_UWP_SID = 263;

        public const int kSENSOR_DIFF_PRESSURE_SID = 42;
        public const int kSENSOR_ABS_PRESSURE_SID = 43;
        public const int kSENSOR_BARO_PRESSURE_SID = 44;
        public const int kSENSOR_WATER_DEPTH_SID = 46;
        /*=================================sensors for RX3000-series=============================*/
        public const int kSENSOR_WATER_TEMP_SID = 34;
        public const int kSENSOR_AMBIENT_LIGHT_SID = 48;
        public const int kSENSOR_MV_SID = 63;
        public const int kSENSOR_PH_SID = 64;
        /*==================================sensors for MX4xxx-series===========================*/
        public const int kSENSOR_MX_TEMP_2_SID = 35;
        public const int kSENSOR_MX_TEMP_3_SID = 41;
        public const int kSENSOR_MX_TEMP_4_SID = 50;
        public const int kSENSOR_MX_TEMP_5_SID = 47;
        public const int kSENSOR_MX_TEMP_6_SID = 62;
        public const int kSENSOR_MX_RH_1_SID = 45;
        public const int kSENSOR_MX_RH_2_SID = 66;

        /*==================================sensors for MX6xxx-series===========================*/
        public const int kSENSOR_CX_TEMP_PRB_3_SID = 221;
        public const int kSENSOR_CX_TEMP_PRB_1_SID = 38;
        public const int kSENSOR_CX_TEMP_AMB_1_SID = 37;
        public const int kSENSOR_CX_TEMP_1_SID = 39;
        public const int kSENSOR_CX_TEMP_2_SID = 53;
        public const int kSENSOR_MX_TEMP_1_SID = 54;
        public const int kSENSOR_MX_TEMP_EL_SID = 55;
        public const int kSENSOR_MX_TEMP_7_SID = 69;
        public const int kSENSOR_CX_TEMP_PRB_2_SID = 80;
        /// <summary>
        /// The value 81 is also given to kSENSOR_THERMISTOR_AVG_SID below. A lookup from ID back to
        /// constant cannot tell the two apart, and one switch statement cannot list both as case
        /// labels.
        /// </summary>
        public const int kSENSOR_MX_CONDUCTIVITY_SID = 81;

        /// <summary>
        /// Within each statistic family the IDs step by 16, in the order minimum, maximum, average,
        /// standard deviation. For example, thermistor gives 49, 65, 81 and 97, and RH gives 52,
        /// 68, 84 and 100, so each statistic's ID is the family's minimum ID plus 16, 32 or 48.
        /// </summary>
        public const int kSENSOR_THERMISTOR_MIN_SID = 49;
        public const int kSENSOR_THERMISTOR_MAX_SID = 65;
        public const int kSENSOR_THERMISTOR_AVG_SID = 81;
        public const int kSENSOR_THERMISTOR_SD_SID = 97;
        public const int kSENSOR_RH_MIN_SID = 52;
        public const int kSENSOR_RH_MAX_SID = 68;
        public const int kSENSOR_RH_AVG_SID = 84;
        public const int kSENSOR_RH_SD_SID = 100;
        public const int kSENSOR_CO2_MIN_SID = 56;
        public const int kSENSOR_CO2_MAX_SID = 72;
        public const int kSENSOR_CO2_AVG_SID = 88;
        public const int kSENSOR_CO2_SD_SID = 104;
        public const int kSENSOR_TEMP_2_MIN_SID = 51;
        public const int kSENSOR_TEMP_2_MAX_SID = 67;
        public const int kSENSOR_TEMP_2_AVG_SID = 83;
        public const int kSENSOR_TEMP_2_SD_SID = 99;
        public const int kSENSOR_TEMP_3_MIN_SID = 57;
        public const int kSENSOR_TEMP_3_MAX_SID = 73;
        public const int kSENSOR_TEMP_3_AVG_SID = 89;
        public const int kSENSOR_TEMP_3_SD_SID = 105;
        public const int kSENSOR_RH_1_MIN_SID = 61;
        public const int kSENSOR_RH_1_MAX_SID = 77;
        public const int kSENSOR_RH_1_AVG_SID = 93;
        public const int kSENSOR_RH_1_SD_SID = 109;

        /// <summary>
        /// These IDs are written as 128 plus an offset and are folded to a single number at compile
        /// time. For example, kSENSOR_CTV_A_SID is 138 and kSENSOR_ADAP_24_SID is 130.
        /// </summary>
        public const int kSENSOR_CTV_A_SID = 128 + 10;
        public const int kSENSOR_CTV_B_SID = 128 + 11;
        public const int kSENSOR_CTV_C_SID = 128 + 12;
        public const int kSENSOR_CTV_D_SID = 128 + 13;
        public const int kSENSOR_CTV_E_SID = 128 + 14;
        public const int kSENSOR_STEREO_SID = 128 + 4;
        public const int kSENSOR_ADAP_5_SID = 128 + 5;
        public const int kSENSOR_ADAP_10_SID = 128 + 6;
        public const int kSENSOR_ADAP_24_SID = 128 + 2;
        public const int kSENSOR_4_20MA_SID = 128 + 15;
        public const int kSENSOR_TMC_C_SID = 128 + 16;
        public const int kSENSOR_TMC_D_SID = 128 + 21;
        public const int kSENSOR_TMC_E_SID = 128 + 22;

        public const int kSENSOR_VWC_SID = 85;
        public const int kSENSOR_DIELECTRIC_PERMITTIVITY_SID = 86;
        public const int kSENSOR_PERCENT_FIELD_CAPACITY_SID = 87;

        public const int kSENSOR_THIRD_PARTY_NONE = 0;

        public const int kSENSOR_T_CON_ACT_150_SID = 128 + 24;
        public const int kSENSOR_T_CON_ACT_300_SID = 128 + 25;

        public const int kSENSOR_UX_STATE_SID = 128 + 46;
        public const int kSENSOR_UX_EVENT_SID = 128 + 47;
        public const int kSENSOR_UX_PULSE_SID = 128 + 40;
        public const int kSENSOR_UX_RUNTIME_SID = 128 + 41;
        public const int kSENSOR_UX_T_MINOL_130_SID = 128 + 42;
        public const int kSENSOR_UX_T_VER_E50B2_Wh_SID = 128 + 43;
        public const int kSENSOR_UX_T_VER_E50B2_VARh_SID = 128 + 44;
        public const int kSENSOR_UX_T_VER_E50B2_Ah_SID = 128 + 45;

        public const int kSENSOR_T_DCI_F900_S_O_SID = 128 + 27;
        public const int kSENSOR_T_DCI_F900_S_P_SID = 128 + 28;
        public const int kSENSOR_T_DCI_F900_L_O_SID = 128 + 29;
        public const int kSENSOR_T_DCI_F900_L_P_SID = 128 + 30;

        public const int kSENSOR_T_DCI_F350_W5A3_SID = 128 + 77;
        public const int kSENSOR_T_DCI_F350_W5B3_SID = 128 + 78;
        public const int kSENSOR_T_DCI_F350_W5C3_SID = 128 + 79;

        public const int kSENSOR_T_DCI_F300_1A3_SID = 128 + 74;
        public const int kSENSOR_T_DCI_F300_1B3_SID = 128 + 75;
        public const int kSENSOR_T_DCI_F300_1C3_SID = 128 + 76;

        /* MX2305 */
        public const int kSENSOR_CABLE_CO2_SID = 128 + 66;

        public const int kSENSOR_T_CDI_5200_10S_SID = 128 + 34;
        public const int kSENSOR_T_CDI_5400_20S_SID = 128 + 33;

        public const int kSENSOR_T_VER_971BP_200_SID = 128 + 38;
        public const int kSENSOR_T_VER_H970_200_SID = 128 + 37;
        public const int kSENSOR_T_VER_8044_SID = 128 + 80;

        public const int kSENSOR_T_VER_PXU_L_SID = 128 + 54;
        public const int kSENSOR_T_VER_PXU_X_SID = 128 + 55;
        public const int kSENSOR_T_VER_PX3UL_SID = 128 + 56;

        public const int kSENSOR_T_ASH_G2_100_SID = 128 + 48;
        public const int kSENSOR_T_ASH_G2_200_SID = 128 + 49;
        public const int kSENSOR_T_ASH_G2_500_SID = 128 + 50;

        public const int kSENSOR_T_ION_TVOC_SID = 128 + 70;

        public const int kSENSOR_PX_PRESSURE_SID = 128 + 94;
        public const int kSENSOR_PX_FLOW_SID = 128 + 95;
        public const int kSENSOR_PX_RR_SID = 128 + 96;

        public const int kSENSOR_U24_LOWRANGE_CONDUCTIVITY_SID = 128 + 99;
        public const int kSENSOR_U24_HIGHRANGE_CONDUCTIVITY_SID = 128 + 100;

        /// <summary>
        /// With offsets of 138 and above, these IDs come to 266 through 279. They sit above the
        /// byte range and just past the plain 256 to 264 block without overlapping it.
        /// </summary>
        public const int kSENSOR_PAR_SID = 128 + 138;
        public const int kSENSOR_DLI_SID = 128 + 139;
        public const int kSENSOR_SOLAR_RADIATION_SID = 128 + 140;
        public const int kSENSOR_VPD_SID = 128 + 141;
        public const int kSENSOR_ACCUMULATED_PAR_SID = 128 + 142;
        public const int kSENSOR_DAILY_SOLAR_INTEGRAL_SID = 128 + 143;
        public const int kSENSOR_ACCUMULATED_SR_SID = 128 + 144;

        public const int kSENSOR_UNDERWATER_PAR_SID = 128 + 145;
        public const int kSENSOR_UNDERWATER_DLI_SID = 128 + 146;
        public const int kSENSOR_UNDERWATER_ACCUMULATED_PAR_SID = 128 + 147;
        public const int kSENSOR_UNDERWATER_TILT_SID = 128 + 148;
        public const int kSENSOR_UNDERWATER_TILT_DIRECTION_SID = 128 + 149;

        /// <summary>
        /// These IDs run consecutively from 30464 to 30469 and continue from 30470 to 30477 in the
        /// block further down. The in-air PAR ID, 30583, stands apart from that run.
        /// </summary>
        public const int kSENSOR_RMSVoltage_SID = 30464; // MX2501/HC2 sensors
        public const int kSENSOR_RMSCurrent_SID = 30465;
        public const int kSENSOR_ActivePower_SID = 30466;
        public const int kSENSOR_ActiveEnergy_SID = 30467;
        public const int kSENSOR_ApparentPower_SID = 30468;
        public const int kSENSOR_PowerFactor_SID = 30469;

        public const int kSENSOR_IN_AIR_PAR_SID = 30583; // part of the MX2502 sensors

        public const int kSENSOR_VWC_MINERAL_SID = 128 + 150;
        public const int kSENSOR_VWC_SOILLESS_SID = 128 + 151;

        public const int kSENSOR_RAINFALL_SID = 30470; //part of the MX2502 sensors
        public const int kSENSOR_H21_TEMP_SID = 30471;
        public const int kSENSOR_H21_RH_SID = 30472;
        public const int kSENSOR_H21_WINDSPEED_SID = 30473; 
        public const int kSENSOR_H21_WINDDIRECTION_SID = 30474; 
        public const int kSENSOR_H21_COUNTS_SID = 30475; 
        public const int kSENSOR_H21_LEAFWETNESS_SID = 30476;
        public const int kSENSOR_H21_SOILMOISTURE_SID = 30477; 

        /*=====================================================================================*/
        public const int kDEVICE_CALIBRATION_DATA_START = 0xF80;
        public const int kDEVICE_CALIBRATION_DATA_END = 0x1000;
        public const int kDEVICE_CALIBRATION_DATA_SIZE = 0x080;

        // Channel list property IDs
        public const string kPROP_FIELD_DEVICE_CHANNEL = "DeviceChannel";
        public const string kPROP_FIELD_SENSOR = "Sensor";
        public const string kPROP_FIELD_REALTIME = "Realtime";
        public const string kPROP_FIELD_ENABLED = "Enabled";
        public const string kPROP_FIELD_SELECTED = "Selected";
        public const string kPROP_FIELD_CONNECTED = "Connected";
        public const string kPROP_FIELD_BITSIZE = "BitSize";
        public const string kPROP_FIELD_SENSOR_TYPE = "SensorType";
        public const string kPROP_FIELD_ALARM = "Alarm";
        public const string kPROP_FIELD_BURST = "Burst";
        public const string kPROP_FIELD_STATISTICS = "Statistics";
        public const string kPROP_FIELD_SENSOR_NAME = "SensorName";
        public const string kPROP_FIELD_SERIES_NAME = "SeriesName";
        public const string kPROP_FIELD_SCALING_SELECTOR = "ScalingSelector";
        public const string kPROP_FIELD_IS_CUSTOM_SCALING = "IsCustomScaling";
        public const string kPROP_FIELD_SCALED_HIGH = "ScaledHigh";
        public const string kPROP_FIELD_SCALED_LOW = "ScaledLow";
        public const string kPROP_FIELD_RAW_HIGH = "RawHigh";
        public const string kPROP_FIELD_RAW_LOW = "RawLow";
        public const string kPROP_FIELD_DELTA = "Delta";
        public const string kPROP_FIELD_CUSTOM_UNITS = "CustomUnits";
        /// <summary>
        /// The key text "DAParams" differs from this constant's name, so searching stored data for
        /// "CustomParam" will not find it.
        /// </summary>
        public const string kPROP_FIELD_CUSTOM_PARAM = "DAParams";
        public const string kPROP_FIELD_LOCKOUT = "Lockout";
        public const string kPROP_FIELD_HIGH_NAME = "High";
        public const string kPROP_FIELD_LOW_NAME = "Low";
        public const string kPROP_FIELD_REAL_VALUE = "Value";
        public const string kPROP_FIELD_RAISE_TIME = "RaiseTime";
        public const string kPROP_FIELD_RAISE_TIME_CUMULATIVE = "RaiseTimeCumulative";
        public const string kPROP_FIELD_HIGH_RAISE_TIME_CUMULATIVE = "HighRaiseTimeCumulative";
        public const string kPROP_FIELD_LOW_RAISE_TIME_CUMULATIVE = "LowRaiseTimeCumulative";
        public const string kPROP_FIELD_AUDIBLE_ALARM = "AudibleAlarm";
        public const string kPROP_FIELD_STAT_MAX = "Maximum";
        public const string kPROP_FIELD_STAT_MIN = "Minimum";
        public const string kPROP_FIELD_STAT_AVG = "Average";
        public const string kPROP_FIELD_STAT_STDDEV = "StdDeviation";
        public const string kPROP_FIELD_STAT_SAMPLE_INTV = "SampleInterval";
        public const string kPROP_FIELD_USE_CO2_AUTO_CAL = "UseCO2AutoCalibration";
        public const string kPROP_FIELD_USE_CO2_MANUAL_CAL = "UseCO2ManualCalibration";
        public const string kPROP_FIELD_USE_CO2_ALTITUDE_COMP = "UseCO2AltitudeCompensation";
        public const string kPROP_FIELD_CO2_ALTITUDE_VALUE = "AltitudeValue";
        public const string kPROP_FIELD_CO2_ALTITUDE_IN_FEET = "AltitudeUnitsInEnglish";

        /// <summary>
        /// None of these enums sets explicit values except StopButtonOptions, so members count up
        /// from 0 in the order written: here Valid is 0, Default is 1 and Corrupt is 2.
        /// </summary>
        public enum LoggerCalibrationValues
        {
            Valid,
            Default,
            Corrupt
        }

        /// <summary>
        /// These values follow declaration order, so AfterDelay is 3 and StartOptionsOverride's
        /// neighbour StartNowOverride is 6. Inserting or reordering members changes every value
        /// after the change, which also changes any number already stored or exchanged as an
        /// integer.
        /// </summary>
        public enum StartOptions
        {
            Now,
            NextLoggingInterval,
            OnButtonPush,
            AfterDelay,
            OnDate,
            OnButtonPushDelay,
            StartNowOverride
        }

        /// <summary>
        /// The values are explicit. Because the underlying type is int, None is 255 and not -1, and
        /// it is not the default value: a default StopButtonOptions is 0, which is OnButtonPush.
        /// </summary>
        public enum StopButtonOptions
        {
            None = 0xFF,
            OnButtonPush = 0x00,
            AllowButtonRestart = 0x01
        }

        /// <summary>
        /// The byte base type makes UNITS_US 0 and UNITS_SI 1, so each value fits in one byte.
        /// </summary>
        public enum SENSOR_VALUE_UNITS : byte
        {
            UNITS_US,
            UNITS_SI
        }

        /// <summary>
        /// These three IDs take the top of the byte range, 253 to 255, where 255 is the largest
        /// byte value.
        /// </summary>
        public const int kSENSOR_ANALOG_OPEN_SID = 254;
        public const int kSENSOR_ANALOG_GENERIC_SID = 253;
        public const int kSENSOR_ANALOG_ERROR_SID = 255;

        /// <summary>
        /// Model codes are short, so any code must fit below 0x8000. The highest one here, 0x5001,
        /// does. RECOVERING_MODEL is 0, which is also the default value of an unset short.
        /// </summary>
        public const short RECOVERING_MODEL = 0;
        public const short MXGateway = 0x5001;
        public const short MX100 = 0x2504;
        public const short MX1101 = 0x2402;
        public const short MX1102 = 0x2403;
        public const short MX2001_01 = 0x2406;
        public const short MX2001_02 = 0x2407;
        public const short MX2001_03 = 0x2408;
        public const short MX2001_04 = 0x2409;
        public const short MX2201 = 0x2201;
        public const short MX2202 = 0x2202;
        public const short MX2203 = 0x2203;
        public const short MX2204 = 0x2204;
        public const short MX2205 = 0x2205;
        public const short MX2501 = 0x2500;
        public const short MX2301 = 0x2301;
        public const short MX2302 = 0x2302;
        public const short MX2303 = 0x2303;
        public const short MX2304 = 0x2304;
        public const short MX2305 = 0x2305;
        public const short MX2301A = 0x2306;
        public const short MX2302A = 0x2307;
        public const short MX2306 = 0x2308;
        public const short MX2307 = 0x2309;
        public const short MX1104 = 0x1104;
        public const short MX1105 = 0x1105;
        public const short MX801 = 0x2801;
        public const short MX802 = 0x2800;
        public const short MX20L = 0x2419;
        public const short MX2308 = 0x230A;
        public const short MX2309  = 0x230B;
        public const short RX3000 = 0x302;
        public const short RX2100 = 0x304;
        /// <summary>
        /// Each _LOW code equals its partner code minus 0x800: 0x90A becomes 0x10A, and 0xA04
        /// becomes 0x204. Clearing bit 0x800 therefore turns every full code in these pairs into
        /// its _LOW form.
        /// </summary>
        public const short U20_001_01 = 0x90A;
        public const short U20_001_01_LOW = 0x10A;
        public const short U20_001_02 = 0x90B;
        public const short U20_001_02_LOW = 0x10B;
        public const short U20_001_03 = 0x90E;
        public const short U20_001_03_LOW = 0x10E;
        public const short U20L_01 = 0x92A;
        public const short U20L_01_LOW = 0x12A;
        public const short U20L_02 = 0x92B;
        public const short U20L_02_LOW = 0x12B;
        public const short U20L_04 = 0x92C;
        public const short U20L_04_LOW = 0x12C;
        public const short U24_001 = 0x926;
        public const short U24_001_LOW = 0x126;
        public const short U24_002 = 0x928;
        public const short U24_002_LOW = 0x128;
        public const short U_DTW_1 = 0xA04;
        public const short U_DTW_1_LOW = 0x204;
        public const short U22_001 = 0x90D;
        public const short U22_001_LOW = 0x10D;
        public const short UTBI_001 = 0x925;
        public const short UTBI_001_LOW = 0x125;
        public const short MXCTD = 0x3000;
        public const short MXTD = 0x3001;
        public const short MXCT = 0x3002;
        public const short MXDO = 0x3004;
        /// <summary>
        /// Each M variant is its partner code with bit 0x20 set, for example 0x1107 | 0x20 = 0x1127
        /// and 0x1003 | 0x20 = 0x1023.
        /// </summary>
        public const short UX90_001 = 0x1107;
        public const short UX90_001M = 0x1127;
        public const short UX90_002 = 0x1108;
        public const short UX90_002M = 0x1128;
        public const short UX90_004 = 0x1109;
        public const short UX90_004M = 0x1129;
        public const short UX90_006 = 0x1003;
        public const short UX90_006M = 0x1023;
        public const short UX120_018 = 0x1006;
        public const short U12_015 = 0x150;
        public const short U26_001 = 0x929;
        public const short U26_001_LOW = 0x129;
        /// <summary>
        /// This code is written in hex but equals 2502 in decimal, unlike most neighbours whose hex
        /// digits follow the identifier. H21_USB below is a plain decimal 21.
        /// </summary>
        public const short MX2502 = 0x09C6;
        public const short MX2307A = 0x230E;
        public const short MX2310 = 0x230C;
        public const short MX2311 = 0x230D;
        public const short MX20 = 0x241A;
        public const short HOBOWiper = 0x2001;
        public const short UX100_001 = 0x1110;
        public const short UX100_014M = 0x1133;
        public const short H21_USB = 21;

        /// <summary>
        /// These byte codes pick which limit a value refers to: raw limits use 0x17 and 0x18, and
        /// real limits use 0x1A and 0x1B.
        /// </summary>
        public const byte kREAL_LOW_LIMIT = 0x1A;
        public const byte kREAL_HIGH_LIMIT = 0x1B;
        public const byte kRAW_LOW_LIMIT = 0x17;
        public const byte kRAW_HIGH_LIMIT = 0x18;
        /// <summary>
        /// Alarm and burst modes are coded 1 to 4 here, but the trip codes below use 0 for
        /// cumulative and 1 for consecutive. The two schemes give different numbers for the same
        /// idea and must not be mixed.
        /// </summary>
        public const sbyte kALARM_CONSECUTIVE = 0x01;
        public const sbyte kALARM_CUMULATIVE = 0x02;
        public const sbyte kBURST_CONSECUTIVE = 0x03;
        public const sbyte kBURST_CUMULATIVE = 0x04;

        public const sbyte kTRIP_ALARM_CUMULATIVE  = 0;
        public const sbyte kTRIP_ALARM_CONSECUTIVE = 1;

        /// <summary>
        /// The public logging modes run 0 to 3. The internal codes below reuse 0 and 1 with
        /// different meanings, so burst is 3 in one scheme and 1 in the other.
        /// </summary>
        public const sbyte kLOGGING_MODE_CURRENT = 0;
        public const sbyte kLOGGING_MODE_STATS_ONLY = 1;
        public const sbyte kLOGGING_MODE_CURRENTANDSTATS = 2;
        public const sbyte kLOGGING_MODE_BURST = 3;

        public const sbyte kLOGGING_MODE_INTERNAL_FIXED = 0;
        public const sbyte kLOGGING_MODE_INTERNAL_BURST = 1;

        /// <summary>
        /// Alarm and burst modes occupy separate bits, so each can be tested on its own with a
        /// bitwise and.
        /// </summary>
        public const byte kONSET_ALARM_MODE = 0x01;
        public const byte kONSET_BURST_MODE = 0x02;

        /// <summary>
        /// -1 lies outside every percentage from 0 up, which lets it stand for "unknown" without
        /// clashing with any real reading. It has to be checked for before the value is shown or
        /// used in arithmetic.
        /// </summary>
        public const int kMEMORY_PERCENTAGE_UNKNOWN = -1;

        public const sbyte kONSET_LOW_COEFFICIENT_INDEX  = 0x00;
        public const sbyte kONSET_HIGH_COEFFICIENT_INDEX = 0x01;

        public const sbyte kONSET_FORWARD_COEFFCIENT_DIRECTION  = 0x00;
        public const sbyte kONSET_REVERSE_COEFFCIENT_DIRECTION  = 0x01;

        /// <summary>
        /// These are sequential codes from 0 to 3, not bit flags. Since 3 equals 1 | 2, testing
        /// them with a bitwise and would give wrong matches.
        /// </summary>
        public const byte kONSET_MAINTAIN_VISUAL_ALARM_SENSOR_LIMITS = 0x00;
        public const byte kONSET_MAINTAIN_VISUAL_ALARM_BUTTON_PRESSED = 0x01;
        public const byte kONSET_MAINTAIN_VISUAL_ALARM_RECONFIGURED = 0x02;
        public const byte kONSET_MAINTAIN_VISUAL_ALARM_READOUT_STOPPED = 0x03;

        public const byte kLOCKOUT_MX1100_TYPE = 0x01;
        public const byte kLOCKOUT_OTHER_TYPE = 0x02;

        public const byte kLOCKOUT_MX1100_TYPE_INTERVAL_VALUE = 0x0F;

        /// <summary>
        /// Each statistic has its own bit, so selections combine with bitwise or, and all four
        /// together give 0x0F. The mode on/off values that follow are separate plain codes.
        /// </summary>
        public const byte kONSET_LO_STDDEV   = 0x01;
        public const byte kONSET_LO_AVERAGE  = 0x02;
        public const byte kONSET_LO_MAXIMUM  = 0x04;
        public const byte kONSET_LO_MINIMUM  = 0x08;
        public const byte kONSET_STATS_MODE_OFF  = 0x00;
        public const byte kONSET_STATS_MODE_ON  = 0x01;

        /// <summary>
        /// 0xFF sets every bit of the byte, which is why it can serve as an all-channels selector
        /// in place of a single channel number.
        /// </summary>
        public const byte kONSET_STATS_ALL_CHANNELS = 0xFF;

        /// <summary>
        /// Each header tag packs four characters with the first character in the most significant
        /// byte. A value read from a stream matches only if its four bytes are assembled most
        /// significant first.
        /// </summary>
        public const uint kHOBO_IN_HEADER = 0x484F424F; //'HOBO'
        /// <summary>
        /// This is the first header value with its second and fourth bytes replaced by 0xFF, while
        /// the first and third bytes (0x48 and 0x42) are kept.
        /// </summary>
        public const uint kHFBF_IN_HEADER = 0x48FF42FF;
        public const uint kLOAD_IN_HEADER = 0x4c4f4144; //'LOAD'
        public const uint kFWUP_IN_HEADER = 0x46575550; //'FWUP'
        public const uint kMFG_IN_HEADER = 0xFFFFFFFF;  //Fix for very large serial numbers
        public const uint kNIST_IN_HEADER = 0x4E495354;  //'NIST'

        public const ushort kONSET_HEADER_EVAL_SIZE = 512;
        public const ushort kONSET_BLOCK_EVENT_HEADER_SIZE = 80;

        /// <summary>
        /// This double literal has no exact binary form. An equality test finds it only when the
        /// value being tested was itself set from this constant, not from arithmetic that lands
        /// near -888.888.
        /// </summary>
        public const double kSENSOR_REMOVED_DISPLAY_VALUE = -888.888;

        // Device UUID service and characteristic strings
        public const string ONSET_DEVINFO_SERVICE_UUID_STR = "0000180A";
        public const string ONSET_DEVICE_SERIAL_NUM_UUID_STR = "00002A25";
        public const string ONSET_DEVICE_FW_REVISION_UUID_STR = "00002A26";
        public const string ONSET_DEVICE_SW_REVISION_UUID_STR = "00002A28";
        /// <summary>
        /// The three full UUIDs below differ only in their first group, so that group alone tells
        /// service, command and data apart.
        /// </summary>
        public const string ONSET_COMMAND_SERVICE_UUID_STR = "65E16E4F-ED4E-4641-AC49-83CCBCE6CBCF";
        public const string ONSET_COMMAND_CHAR_UUID_STR = "65E16F4F-ED4E-4641-AC49-83CCBCE6CBCF";
        public const string ONSET_DATA_CHAR_UUID_STR = "65E16F52-ED4E-4641-AC49-83CCBCE6CBCF";


        /// <summary>
        /// This UUID is lower case while the others are upper case. A plain string equality test is
        /// case-sensitive, so comparisons against these constants must ignore case or parse them as
        /// Guid values.
        /// </summary>
        public const string CLIENT_CHARACTERISTIC_CONFIG = "00002902-0000-1000-8000-00805f9b34fb";

        public const int BLE_PROTOCOL_OVERHEAD_LENGTH = 4;

        // Nordic UUID service and characteristic strings
        public const string NORDIC_COMMAND_SERVICE_UUID_STR = "00001530-1212-EFDE-1523-785FEABCD123";
        public const string NORDIC_DFU_CONTROL_POINT_UUID_STR = "00001531-1212-EFDE-1523-785FEABCD123";
        public const string NORDIC_DFU_PACKET_UUID_STR = "00001532-1212-EFDE-1523-785FEABCD123";

        /// <summary>
        /// This secure service UUID uses the standard Bluetooth base UUID form
        /// 0000xxxx-0000-1000-8000-00805F9B34FB, the same form as the client characteristic
        /// configuration string above. Its control point and packet UUIDs differ only in the last
        /// digit of their first group.
        /// </summary>
        public const string NORDIC_DFU_SECURE_COMMAND_SERVICE_UUID_STR = "0000FE59-0000-1000-8000-00805F9B34FB";
        public const string NORDIC_DFU_SECURE_CONTROL_POINT_UUID_STR = "8EC90001-F315-4F60-9FB8-838830DAEA50";
        public const string NORDIC_DFU_SECURE_PACKET_UUID_STR = "8EC90002-F315-4F60-9FB8-838830DAEA50";


        public const float kCOMMAND_TIMEOUT_DURATION_5 = 5.0f; // 5 seconds
        public const float kCOMMAND_TIMEOUT_DURATION_10 = 10.0f; // 10 seconds
        public const float kCOMMAND_TIMEOUT_DURATION_20 = 20.0f; //  20 seconds
        public const float kCOMMAND_TIMEOUT_DURATION_30 = 30.0f; // 30 seconds
        public const float kCOMMAND_TIMEOUT_DURATION_60 = 60.0f; // 60 seconds
        public const float kCOMMAND_TIMEOUT_DURATION_100 = 100.0f; // 100 seconds

        /// <summary>
        /// These are exact-match labels for firmware images. The prefix-style labels lower down
        /// (FirmwareType...) are a separate set.
        /// </summary>
        public const string FIRMWARE_TYPE_PIC_RADIO1 = "PIC_RADIO1";
        public const string FIRMWARE_TYPE_RADIO2 = "RADIO2";
        public const string FIRMWARE_TYPE_RADIO_SECURE = "RADIO_SECURE";

        public const int LOGGER_RESTART_DELAY = 3000;

        /// <summary>
        /// DA_COST is upper case after the prefix, unlike the other three, so callers should use
        /// the constant rather than retype the text.
        /// </summary>
        public const string DA_ENERGY = "DA_Energy";
        public const string DA_AVERAGEENERGY = "DA_AverageEnergy";
        public const string DA_COST = "DA_COST";
        public const string DA_PULSESCALING = "DA_PulseScaling";
        /// <summary>
        /// Internal members are visible only inside this assembly, so outside code cannot read
        /// these command names, error codes or header strings.
        /// </summary>
        internal const string GET_FIRMWARE_VERSIONS = "GET_FIRMWARE_VERSION";
        internal const string GET_FIRMWARE = "GET_FIRMWARE";
        internal const string UPLOAD_CONFIGURATION = "UPLOAD_CONFIGURATION";
        internal const string PUT_CONFIGURATION = "PUT_CONFIGURATION";
        internal const string UPLOAD_READOUT = "UPLOAD_READOUT";
        internal const string DATE_RANGE_UPLOAD_READOUT = "DATE_RANGE_UPLOAD_READOUT";
        internal const string ErrorCode_DBM026 = "DBM-026";
        internal const string ErrorCode_SYS001 = "SYS-001";
        internal const string ErrorCode_SYS002 = "SYS-002";
        /// <summary>
        /// HTTP header names are compared without regard to case, so these lower-case names match
        /// headers sent in any case as long as the lookup is case-insensitive.
        /// </summary>
        internal const string ContentEncodingGZip = "gzip";
        internal const string ContentEncoding = "content-encoding";
        internal const string ContentType = "content-type";
        internal const string Content_Type_Application_Json = "application/json";
        internal const string Content_Type_Octet_Stream= "application/octet-stream";

        /// <summary>
        /// Unlike every other member, this is a mutable static field and not a const, so it can be
        /// reassigned at run time and every reader sees the current value.
        /// </summary>
        internal static string API_TOKEN = "API_TOKEN";
        /// <summary>
        /// The recovery bounds 7 to 9 lie wholly below the normal minimum of 12, so a length check
        /// cannot place one packet in both classes, and lengths 10 and 11 satisfy neither.
        /// </summary>
        internal const int MIN_ADVERTISEMENT_PACKET = 12;
        internal const int MIN_RECOVERY_ADVERTISEMENT_PACKET = 7;
        internal const int MAX_RECOVERY_ADVERTISEMENT_PACKET = 9;

        /// <summary>
        /// These are the form field names of an OAuth 2.0 password-grant token request, where
        /// grant_type carries the literal value "password".
        /// </summary>
        public const string HTTP_HEADER_GRANT_TYPE_KEY = "grant_type";
        public const string HTTP_HEADER_GRANT_TYPE_VALUE = "password";

        public const string HTTP_HEADER_CLIENT_ID_KEY = "client_id";
        public const string HTTP_HEADER_CLIENT_ID_VALUE = "YOUR_CLIENT_ID";

        public const string HTTP_HEADER_CLIENT_SECRETE_KEY = "client_secret";
        public const string HTTP_HEADER_CLIENT_SECRETE_VALUE = "YOUR_CLIENT_SECRET";

        public const string HTTP_HEADER_PASSWORD_KEY = "password";
        public const string HTTP_HEADER_USER_NAME_KEY = "username";

        /// <summary>
        /// Network types, reference level units and water density units are fixed text labels, so a
        /// comparison must match them exactly, including case.
        /// </summary>
        public const string NetworkTypeWifi = "WIFI";
        public const string NetworkTypeMobile = "MOBILE";

        public const string SiReferenceLevelUnit = "METERS";
        public const string UsReferenceLevelUnit = "FEET";

        public const string SiWaterDensityUnit = "KGM3";
        public const string UsWaterDensityUnit = "LBFT3";

        /// <summary>
        /// Because this is a double, dividing by it gives a fractional result, not integer
        /// division. For example, 17796 / 35592.0 is 0.5.
        /// </summary>
        public const double MaximumNumberOfSamples = 35592.0;
        /// <summary>
        /// The scheme is stored bare, with no colon or slashes.
        /// </summary>
        public const string CallBackScheme = "hoboconnect";

        /// <summary>
        /// "SENSOR" also appears inside "DO_SENSOR", so a Contains or EndsWith test for the plain
        /// sensor type would match both; only an exact comparison separates them.
        /// </summary>
        public const string FirmwareTypeDOSensor = "DO_SENSOR";
        public const string FirmwareTypeSensor = "SENSOR";
        public const string FirmwareTypeRadio = "RADIO";
        public const string FirmwareTypePIC   = "PIC";

        /// <summary>
        /// The product is computed in double at compile time: 0.5 * 24 * 60 * 60 = 43200 seconds,
        /// which is half a day.
        /// </summary>
        public const double NumberOfSecondsGapForDailyCheck = 0.5*24*60*60;

        /// <summary>
        /// These are .NET custom format strings. MMM gives the abbreviated month name of the
        /// current culture unless a culture is passed, and HH is the 24-hour clock, so text written
        /// with one culture may fail to parse under another.
        /// </summary>
        public const string ITX_DATE_TIME_FORMAT = "dd-MMM-yyyy HH:mm:ss";
        public const string ITX_DATE_FORMAT = "dd-MMM-yyyy";
        public const string ITX_TIME_FORMAT = "HH:mm:ss";
        public const int DecimalPlaces = 2;

        public const int OrdinalThresholdForAlarmConfiguration = 4;

        public const string VendorIdentification = "VID_0F1B";

        // Shuttle Information (ULTRA proprietary)
        public const int ShuttleInfoOffsetVersion = 0;
        public const int ShuttleInfoOffsetRelauncherId = 1;
        public const int ShuttleInfoOffsetLaunchCount = 2;
        public const int ShuttleInfoOffsetStartTime = 4;
        public const int ShuttleInfoOffsetDelay = 8;
        public const int ShuttleInfoOffsetInterval = 11;                                           

        /// <summary>
        /// Each quantity comes in two product code strings, one per logger family, in percent,
        /// voltage and temperature pairs; the matching entries share their final part.
        /// </summary>
        public const string MX20LBatteryPercentProductCode = "MX20L-BATT-PCT";
        public const string MX800BatteryPercentProductCode = "MX800-BATT-PCT";

        public const string MX20LBatteryVoltageProductCode = "MX20L-BATT-V";
        public const string MX800BatteryVoltageProductCode = "MX800-BATT-V";

        public const string MX20LTemperatureProductCode = "MX20L-WT";
        public const string MX800TemperatureProductCode = "MX800-WT";

        /// <summary>
        /// The numbering does not follow the depth suffix: 01 is 9M, 02 is 30M, 04 is 4M, and the
        /// 03 code (76M) sits under the MX20 name instead of MX20L.
        /// </summary>
        public const string MX20LAbsolutePressure01ProductCode = "MX20L-AP-9M";
        public const string MX20LAbsolutePressure02ProductCode = "MX20L-AP-30M";
        public const string MX20LAbsolutePressure04ProductCode = "MX20L-AP-4M";

        public const string MX20AbsolutePressure03ProductCode = "MX20-AP-76M";

        /// <summary>
        /// The W- codes reuse the same index-to-suffix mapping for absolute pressure, differential
        /// pressure and water depth: 01 is 9M, 02 is 30M, 03 is 76M and 04 is 4M.
        /// </summary>
        public const string MX800AbsolutePressure01ProductCode = "W-AP-9M";
        public const string MX800AbsolutePressure02ProductCode = "W-AP-30M";
        public const string MX800AbsolutePressure03ProductCode = "W-AP-76M";
        public const string MX800AbsolutePressure04ProductCode = "W-AP-4M";

        public const string MX800DiffPressure01ProductCode = "W-DP-9M";
        public const string MX800DiffPressure02ProductCode = "W-DP-30M";
        public const string MX800DiffPressure03ProductCode = "W-DP-76M";
        public const string MX800DiffPressure04ProductCode = "W-DP-4M";

        public const string MX800WaterDepth01ProductCode = "W-WL-9M";
        public const string MX800WaterDepth02ProductCode = "W-WL-30M";
        public const string MX800WaterDepth03ProductCode = "W-WL-76M";
        public const string MX800WaterDepth04ProductCode = "W-WL-4M";

    }
}
