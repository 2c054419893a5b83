/*
 * Carries one progress update from a device configuration run as a LorraVexMessege: an overall
 * phase, the current step, gateway network flags, an error kind and a percentage, along with the
 * device, command name and exception text involved. Every member is a settable property and the
 * only constructor is empty, so a sender sets just what matters for the update. Anything left
 * unset keeps its default: enums read as their zero member (STARTED, STARTED, NONE), the flags as
 * 0, strings and the device as null, and the booleans as false.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;

namespace LorraVex.Devices.Configuration
{
    public class ConfigurationProgressStatus: LorraVexMessege
    {
        /// <summary>
        /// No explicit values, so members number from 0 in declaration order and an unset
        /// ProgressState reads as STARTED.
        /// </summary>
        public enum PROGRESS_STATE
        {
            STARTED,
            DETERMINISTIC,
            NONDETERMINISTIC,
            FINISHED,
            ERROR,
            CANCELLED
        }

        /// <summary>
        /// Values are implicit and sequential, so inserting a member anywhere but the end renumbers
        /// every later one, which matters to any code that stores or compares these as integers.
        /// </summary>
        public enum CONFIGURE_STATUS
        {
            STARTED,
            CANCELLED,
            PROCESSING_PROPERTIES,
            CONSTRUCTING_HEADER,
            HEADER_CONSTRUCTION_FAILED,
            SENDING_COMMANDS,
            COMMAND_FAILED,
            COMMAND_COMPLETE,
            CONFIGURATION_COMPLETED,
            CONFIGURATION_FAILED,
            UNKNOWN_ERROR,
            WRITING_HEADER,
            CONNECTING_TO_WIFI,
            WAITING_FOR_NETWORK,
            WIFI_WAITING_FOR_IP_ADDRESS,
            CONFIGURING_ETHERNET,
            CONFIGURING_WIFI,
            CONFIGURING_NAME,
            CONFIGURING_HOBOLINK_ACCOUNT,
            CONFIGURING_INTEMPCONNECT_ACCOUNT,
            UPLOADING_CONFIGURATION_TO_HOBOLINK,
            HOBOLINK_ACCOUNT_NOT_CONFIGIRED_ERROR,
            INTEMPCONNECT_ACCOUNT_NOT_CONFIGIRED_ERROR,
            HOBOLINK_SERVER_ERROR,
            CONFIGURING_TIMEZONE,
            FINAlISING_CONFIGURATION,
            CONFIGURING_LOCATION,
            CONFIGURING_WEBCONFIGID,
            CONFIGURING_DHCP,
            CONFIGURING_IPADDRESS,
            CONFIGURING_ROUTERADDRESS,
            CONFIGURING_SUBNETMASK,
            CONFIGURING_DNSSERVER,
            CONFIGURING_WIFISSID,
            CONFIGURING_WIFIPASSWORD,
            APPLYING_ETHERNETCONFIG,
            APPLYING_WIFICONFIG,
            GET_CURRENT_WIFI_CONFIG,
            GET_CURRENT_ETHERNET_CONFIG,
            CHECK_WIFICONNECTION,
            CHECK_WIFIIPADDRESS,
            VERIFYING_WIFICONNECTION,
            VERIFYING_ETHERNETCONNECTION,
            ETHERNETCONNECTION_VERIFICATION_COMPLETED,
            WIFICONNECTION_VERIFICATION_COMPLETED,
            DELETE_BANKS,
            SYNCING_SHUTTLE_CLOCK


        }

        /// <summary>
        /// Each member is its own bit so several conditions can be reported at once by OR-ing them,
        /// e.g. ETHERNET_NOT_CONNECTED | WIFI_CONNECTED = 0x82; a default of 0 matches no named
        /// member.
        /// </summary>
        [Flags]
        public enum GATEWAY_NETWORK_CONFIGURATION_STATUS
        {
            NETWORK_CONNECTION_TIME_OUT = 0x800,
            ETHERNET_CONNECTED = 0x01,
            ETHERNET_NOT_CONNECTED = 0x02,
            CONFIGURING_WIFI = 0x04,
            WIFI_INVALID_CREDENTIALS = 0x08,
            WIFI_IP_ASSIGNED = 0x10,
            WIFI_IP_ADDRESS_NOT_OBTAINED = 0x20,
            WIFI_NOT_CONNECTED = 0x40,
            WIFI_CONNECTED = 0x80,
            WIFI_INVALID_PASSWORD = 0x100,
            UNKNOWN = 0x200,
            CONFIGURATION_FAILED = 0x400,
            /// <summary>
            /// Combined mask 0x81: HasFlag(NETWORK_CONNECTED) is true only when both the Ethernet
            /// and Wi-Fi connected bits are set, so test each bit on its own to ask whether either
            /// link is up.
            /// </summary>
            NETWORK_CONNECTED = ETHERNET_CONNECTED | WIFI_CONNECTED,
            /// <summary>
            /// Changing the gateway's operating state, and its failure. No file gives their
            /// values: the next free bits are assigned.
            /// </summary>
            CHANGING_OPESTATE = 0x1000,
            CHANGING_OPESTATE_FAILED = 0x2000
        }
        public enum PROGRESS_ERROR
        {
            NONE,
            COMMAND_FAILED,
            EXCEPTIONCAUGHT
        }

        public LorraVex.Devices.IDevice OnsetDevice { get; set; }
        public PROGRESS_STATE ProgressState { get; set; }
        public CONFIGURE_STATUS ConfigureState { get; set; }

        public GATEWAY_NETWORK_CONFIGURATION_STATUS GatewayNetworkStatus { get; set; }

        public float ProgressPercentage { get; set; }
        public PROGRESS_ERROR ProgressError { get; set; }

        public String CommandName { get; set; }
        public String ExceptionMessage { get; set; }

        public Boolean IsNetworkConfiguration { get; set; }

        public Boolean IsNetworkTest { get; set; }

        public GatewayNetworkType NetworkConfigurationType { get; set; }
        public ConfigurationProgressStatus()
        {
        }
    }
}
