/// ATTN : DO NOT Change values of commands. These are common to both XPro and U4 / UX120 loggers
namespace LorraVex.Commands
{
    /// <summary>
    /// Ordinal values are sent to loggers; keep order as the note above says.
    /// </summary>
    public enum CHKBOXSubcommand
    {
        CHKBOXSubcommandSetConfig,
        CHKBOXSubcommandGetConfig,
        CHKBOXSubcommandInsertCheck,
        CHKBOXSubcommandChangeTime,
    }

    /// <summary>
    /// Starts at 0 so values double as wire indices.
    /// </summary>
    public enum PHCAL_ControlType
    {
        TYPE_START=0,
        TYPE_STOP,
        TYPE_CANCEL,
    }

    public enum CONDUCTIVITYCAL_ControlType
    {
        TYPE_START=0,
        TYPE_STOP,
        TYPE_CANCEL,
    }

    /// <summary>
    /// Create and select share the same two members in the same order.
    /// </summary>
    public enum SECURE_DFU_CREATE_TYPE
    {
        BIN,
        DAT
    }

    public enum SECURE_DFU_SELECT_TYPE
    {
        BIN,
        DAT
    }
}
