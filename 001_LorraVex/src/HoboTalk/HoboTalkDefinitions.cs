namespace LorraVex.HoboTalk
{
    // ATTN : Offsets, sizes and codes of the HoboTalk replies. Where a file of this project gives a value
    // it is taken from there (the frame start bytes of HoboTalkPacket, the GetDataMulti reply codes of
    // HTCommand, the reply sizes and codes the commands in Commands/HoboTalkCommands expect). No file
    // gives the others; they are assigned here, once, and marked so.

    /// <summary>
    /// Byte offsets within the arguments of a reply. The error code always comes first.
    /// </summary>
    public enum DataLocations
    {
        HOBOTALK_ERROR_CODE = 0,

        /// <summary>
        /// Open replies with the error code and the assigned address only.
        /// </summary>
        HOBOTALK_ADDRESS = 1,

        /// <summary>
        /// Get SysId: a 6-byte firmware version, a 6-byte hardware version and a 4-byte big-endian
        /// serial number follow the error code (assigned).
        /// </summary>
        HOBOTALK_FM_VERSION = 1,
        HOBOTALK_HW_VERSION = 7,
        HOBOTALK_SERIAL_NUMBER = 13,

        /// <summary>
        /// Get HT Data: offsets within each 4-byte module block (assigned).
        /// </summary>
        HOBOTALK_TYPE_NUMBER = 0,
        HOBOTALK_TYPE_CODE = 1,
    }

    /// <summary>
    /// Reply sizes in bytes.
    /// </summary>
    public enum ResponseLength
    {
        GET_SYS_ID = 31,

        /// <summary>
        /// One HID report (HTConstants.HidWriteSize).
        /// </summary>
        GET_HT_DATA = 64,
    }

    /// <summary>
    /// Error codes in the first byte of a reply.
    /// </summary>
    public static class ERROR_CODE
    {
        public const byte NO_ERROR = 0;
        public const byte ERROR_ACCESS = 1;

        // assigned
        public const byte ERROR_CGM_OFF = 2;
        public const byte ERROR_CGM_NOT_MOUNTED = 3;
        public const byte ERROR_CGM_NO_HOST = 4;
        public const byte ERROR_HOST_NOT_NONE = 5;
    }

    /// <summary>
    /// Command codes of the frames in a GetDataMulti reply: data frames, then one final frame.
    /// </summary>
    public enum HTDataType : byte
    {
        GetData = HTCommand.GetDataMultiDataBlock,
        GetDataFin = HTCommand.GetDataMultiDataResponse,
    }

    /// <summary>
    /// The two bytes that start every frame.
    /// </summary>
    public enum SpecialTags : byte
    {
        BaseFrame = 0xC0,
        BaseCommandFrame = 0xFD,
    }
}
