/// ATTN : These are the command and sub-command bytes, offsets and sizes the commands put on the wire.
/// Where a file of this project gives a value, it is taken from there:
///  - the USB twin of a command (Commands/USBCommands) or the reply check in CommandResponse gives
///    LAUNCH (0x06, no sub-command 0xFF), SETSENS (0x07, 0xFF), LCDLAUNCH (0x03, 0x10), SETSTLH (0x03, 0x08),
///    SETSTOP (0x05, 0x09), SETTEMPUNITS (0x03, 0x0E) and the PDFU replies (query 2, program complete 6);
///  - OutboundCommands gives PASSKEY (0x05, 0x1C);
///  - the gateway commands (0x80 with sub-commands 3 and 4 for subnet mask and router) give the gateway
///    command byte, SETPARAMS / RESETPARAMS (0x90) give the group command byte;
///  - the request layouts written out in the commands give the METADATA offsets and sizes.
/// No file gives the other values. They are assigned here, once, distinct from every (command,
/// sub-command) pair any command of this project sends; change them only here.
namespace LorraVex.Commands
{
    /// <summary>
    /// Command bytes and sub-command bytes of the BLE commands, grouped by command type.
    /// </summary>
    public static class BtleCommandTypes
    {
        public static class CommandType
        {
            /// <summary>
            /// Gateway commands; the same byte the other gateway commands send as 0x80.
            /// </summary>
            public const byte COMMAND = 0x80;

            // assigned
            public const byte SETXFERPARAM = 0x0E;

            // assigned
            public const byte SENSORACTIONS = 0x14;
        }

        /// <summary>
        /// Sub-commands of the logger attribute commands (sent after command byte 1, 3, 5 or 7).
        /// </summary>
        public static class AttributeSubCommandByte
        {
            public const byte SET_STLH = 0x08;
            public const byte SET_STOP = 0x09;
            public const byte SET_TEMPUNITS = 0x0E;

            /// <summary>
            /// SETSENS has no sub-command; the reply carries its status right after the command byte.
            /// </summary>
            public const byte SET_SENS = 0xFF;

            // assigned
            public const byte SET_SAMP = 0x30;
            public const byte SET_TRIGGER = 0x31;
            public const byte SET_WATERPARAMS = 0x32;
            public const byte SET_WATERDETECT = 0x33;
            public const byte SET_STARTSTOPBTN = 0x34;
        }

        /// <summary>
        /// Sub-commands of the gateway command byte (CommandType.COMMAND). All assigned.
        /// </summary>
        public static class GatewayCommandByte
        {
            public const byte SET_WIFISSID = 0x08;
            public const byte SET_WIFIPASSWORD = 0x09;
            public const byte SET_USERNAME = 0x0A;
            public const byte SET_TOKEN = 0x0C;
            public const byte STARTGATEWAY = 0x18;
            public const byte GET_NETINFO = 0x21;
        }

        /// <summary>
        /// Sub-commands of CommandType.SENSORACTIONS. Assigned.
        /// </summary>
        public static class SensorActionCommandByte
        {
            public const byte SNOOZEALARM = 0x01;
        }
    }

    /// <summary>
    /// Command bytes of the system clusters.
    /// </summary>
    public static class SystemClusterIds
    {
        public const byte LAUNCH_SYSTEM = 0x06;
        public const byte SECURITY_ID = 0x05;

        // assigned
        public const byte COMMON_ID = 0x13;

        /// <summary>
        /// PDFU packets carry no framing: byte 0 is the command and the device echoes it in its
        /// reply (see CommandResponse).
        /// </summary>
        public const byte PDFU_CMD_QUERYDEVICE = 0x02;
        public const byte PDFU_IAPCMDS = 0x06;

        // assigned (this command sends only its argument bytes)
        public const byte PDFU_CMD_PROGRAMDEVICE = 0x03;
    }

    /// <summary>
    /// PDFU commands sent as the sub-command of SystemClusterIds.PDFU_IAPCMDS.
    /// </summary>
    public enum PDFUCommands : byte
    {
        PDFU_CMD_PROGRAMCOMPLETE = 0x06,
    }

    /// <summary>
    /// PDFU command types sent in byte 0.
    /// </summary>
    public enum PDFUCommandType : byte
    {
        PDFU_QUERYDEVICE_CMD = 0x02,
    }

    /// <summary>
    /// Sub-commands of the security cluster.
    /// </summary>
    public static class SecuritySubCommands
    {
        public const byte PASSKEYSET = 0x1C;
    }

    /// <summary>
    /// Sub-commands sent with SystemClusterIds.LAUNCH_SYSTEM and SystemClusterIds.COMMON_ID.
    /// </summary>
    public static class DeviceCommandBytes
    {
        /// <summary>
        /// LAUNCH has no sub-command.
        /// </summary>
        public const byte LAUNCH = 0xFF;

        // assigned
        public const byte LOWBATTCHIRP = 0x01;
        public const byte GETPROP = 0x02;
    }

    /// <summary>
    /// The LCD command and its sub-commands.
    /// </summary>
    public static class LCD
    {
        public const byte LCD_COMMAND = 0x03;
        public const byte LCD_LAUNCH = 0x10;
    }

    /// <summary>
    /// Command bytes of the sensor clusters. Assigned.
    /// </summary>
    public static class SensorCommandClustersIds
    {
        public const byte SENSOR_COMMAND = 0x10;
        public const byte RTC_COMMAND = 0x11;
    }

    /// <summary>
    /// Sub-commands of SensorCommandClustersIds.SENSOR_COMMAND. Assigned.
    /// </summary>
    public static class SensorSubCommands
    {
        public const byte MULTIRATELOGGING = 0x01;
        public const byte GET_SENSOR_LIST = 0x02;
        public const byte GET_SENSOR_INFO = 0x03;
        public const byte GETWIPERSTATUS = 0x04;
        public const byte I2CWRITEREAD = 0x05;
    }

    /// <summary>
    /// Sub-commands of SensorCommandClustersIds.RTC_COMMAND. Assigned.
    /// </summary>
    public static class RTCSubCommands
    {
        public const byte TOPSECRET_SYNCHRONIZE = 0x01;
    }

    /// <summary>
    /// Command bytes of the metrics clusters. Assigned.
    /// </summary>
    public static class MetricsCommandClustersIds
    {
        public const byte METRICS_COMMAND = 0x12;
    }

    /// <summary>
    /// Sub-commands of MetricsCommandClustersIds.METRICS_COMMAND. Assigned.
    /// </summary>
    public static class MetricsSubCommands
    {
        public const byte GET_WATER_PARAMS = 0x01;
    }

    /// <summary>
    /// Command and sub-command bytes of the gateway getters, the group (root server) requests and the
    /// global requests.
    /// </summary>
    public static class COMMAND_BYTES
    {
        /// <summary>
        /// Gateway commands.
        /// </summary>
        public const byte COMM_FRONT_BYTE = 0x80;

        // assigned
        public const byte SUB_COMM_BYTE_ETHERNET_CONFIG = 0x0E;
        public const byte SUB_COMM_BYTE_O2GETTINGGATEWAYNAME = 0x0F;
        public const byte SUB_COMM_BYTE_O2GETTINGGATEWAYWEBSERVICEURL = 0x12;

        /// <summary>
        /// Group commands; the byte SETPARAMS and RESETPARAMS send as 144. Their replies carry the
        /// command result in byte 3.
        /// </summary>
        public const byte GROUP_COMM_FRONT_BYTE = 0x90;

        // assigned
        public const byte SUB_COMM_BYTE_GETPARAM = 0x12;
        public const byte SUB_COMM_BYTE_GETJOBSTATUS = 0x13;

        // assigned
        public const byte MESSAGE_CLASS_GLOBAL_REQUESTS = 0x0F;
        public const byte METHOD_GLOBAL_REQUESTS_GET_SENSHW = 0x01;
        public const byte METHOD_GLOBAL_REQUESTS_GET_CURRENT_READING = 0x02;
    }

    /// <summary>
    /// Offsets and sizes of the framed BLE request: bytes 0 to 2 are the header, then the command
    /// byte, the sub-command byte and the message data.
    /// </summary>
    public static class METADATA
    {
        public const int COMM_BYTE_INDEX_COMMAND = 3;
        public const int COMM_BYTE_INDEX_SUBCOMMAND = 4;
        public const int COMM_BYTE_INDEX_MESSAGE_DATA = 5;

        public const int COMM_BYTE_SIZE_ON_TWO_BYTES = 2;
        public const int COMM_BYTE_SIZE_ON_THREE_BYTES = 3;

        /// <summary>
        /// Requests that are only the command and the sub-command byte.
        /// </summary>
        public const int GATEWAY_COMM_METADATA_NORECORDING_LEN = 2;
        public const int COMM_BYTE_GET_SENSOR_CALIBRATION_LEN = 2;

        /// <summary>
        /// Channel number that asks for the device parameters instead of a channel's.
        /// </summary>
        public const short COMM_BYTE_CH_NUMBER_FOR_DEVICE_PARAMS = -1;
    }

    /// <summary>
    /// Reply sizes of the commands.
    /// </summary>
    public static class CommandValues
    {
        /// <summary>
        /// NEWREAD64 replies with 64 bytes of data.
        /// </summary>
        public const int _typeNewRead64DataMemorySize = 64;
    }
}
