/*
 * Describes where each field sits, as a byte offset, in the advertising packets of different
 * device families. DEFAULT keeps the property initialisers, and each other layout overrides only
 * the offsets that differ. In the default layout the serial number starts at 1, the model at 5,
 * flags at 7, alarms at 8, launch count at 9, advertising interval at 10, status bits at 12 and
 * measurements at 13.
 */
namespace LorraVex.Advertisements
{
    internal class AdvertisementPacketMap
    {
        public static AdvertisementPacketMap DEFAULT = new AdvertisementPacketMap();

        /// <summary>
        /// MXUBER, MXANALOG and MXUWP hold identical offsets: launch count and interval are set to
        /// -1, and status bits and measurements move up to 9 and 10.
        /// </summary>
        public static AdvertisementPacketMap MXUBER = new AdvertisementPacketMap()
        {
            LAUNCH_COUNT_OFFSET = -1,
            ADVERTISING_INTERVAL_OFFSET = -1,
            STATUS_BITS_OFFSET = 9,
            MEASUREMENTS_OFFSET = 10,
        };

        public static AdvertisementPacketMap MXANALOG = new AdvertisementPacketMap()
        {
            LAUNCH_COUNT_OFFSET = -1,
            ADVERTISING_INTERVAL_OFFSET = -1,
            STATUS_BITS_OFFSET = 9,
            MEASUREMENTS_OFFSET = 10,
        };

        public static AdvertisementPacketMap CX500 = new AdvertisementPacketMap()
        {
            LAUNCH_COUNT_OFFSET = 9,
            ADVERTISING_INTERVAL_OFFSET = 10,
            STATUS_BITS_OFFSET = 12,
            MEASUREMENTS_OFFSET = 13,
        };
        /// <summary>
        /// Network status and status bits share byte 8 here, with the config id at 9; only the
        /// gateway layouts give network status an offset other than -1.
        /// </summary>
        public static AdvertisementPacketMap CXGATEWAY = new AdvertisementPacketMap()
        {
            LAUNCH_COUNT_OFFSET = -1,
            ADVERTISING_INTERVAL_OFFSET = -1,
            NETWORKSTATUS_OFFSET = 8,
            STATUS_BITS_OFFSET = 8,
            CONFIGID_OFFSET = 9,
        };
        public static AdvertisementPacketMap MXGATEWAY = new AdvertisementPacketMap()
        {
            LAUNCH_COUNT_OFFSET = -1,
            ADVERTISING_INTERVAL_OFFSET = -1,
            NETWORKSTATUS_OFFSET = 8,
            STATUS_BITS_OFFSET = 10,
        };

        /// <summary>
        /// Changes only the packet revision offset, to -1; its serial offset 1 and model offset 5
        /// repeat the defaults.
        /// </summary>
        public static AdvertisementPacketMap RECOVERY = new AdvertisementPacketMap()
        {
            PACKET_REVISION_OFFSET = -1,
            SERIAL_OFFSET = 1,
            MODEL_OFFSET = 5,
        };

        public static AdvertisementPacketMap MXUWP = new AdvertisementPacketMap()
        {
            LAUNCH_COUNT_OFFSET = -1,
            ADVERTISING_INTERVAL_OFFSET = -1,
            STATUS_BITS_OFFSET = 9,
            MEASUREMENTS_OFFSET = 10,
        };

        public AdvertisementPacketMap() { }

        /// <summary>
        /// The private setters still allow the object initialisers above, because those run inside
        /// this class; code outside can only read the offsets.
        /// </summary>
        public int PACKET_REVISION_OFFSET { get; private set; } = 0;
        public int SERIAL_OFFSET { get; private set; } = 1;
        public int MODEL_OFFSET { get; private set; } = 5;
        public int FLAGS_OFFSET { get; private set; } = 7;
        public int ALARMS_OFFSET { get; private set; } = 8;
        public int LAUNCH_COUNT_OFFSET { get; private set; } = 9;
        public int ADVERTISING_INTERVAL_OFFSET { get; private set; } = 10;
        public int STATUS_BITS_OFFSET { get; private set; } = 12;
        public int MEASUREMENTS_OFFSET { get; private set; } = 13;
        public int NETWORKSTATUS_OFFSET { get; private set; } = -1;
        public int CONFIGID_OFFSET { get; private set; } = -1;
    }
}
