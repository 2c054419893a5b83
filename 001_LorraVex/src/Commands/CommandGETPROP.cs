using LorraVex.Logs;

namespace LorraVex.Commands
{
    /// <summary>
    /// Reads the logger's EEPROM properties. The reply data is the raw EEPROM content, which the
    /// caller parses; the request is only the command and sub-command bytes.
    /// </summary>
    public class CommandGETPROP : BleCommand
    {
        /// <summary>
        /// Constructor to set the command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandGETPROP(ILogger logger)
            : base(logger, SystemClusterIds.COMMON_ID, DeviceCommandBytes.GETPROP)
        {
            CommandName = nameof(CommandGETPROP);
            CommandBytes = InitializeCommandBytes(METADATA.COMM_BYTE_SIZE_ON_TWO_BYTES);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }
    }
}
