using LorraVex.Logs;

namespace LorraVex.Commands
{
    /// <summary>
    /// Asks a gateway whose Wi-Fi is not configured yet for its network information. The request is
    /// only the command and sub-command bytes.
    /// </summary>
    public class CommandGATEWAYGETNETINFO : GatewayDeviceCommand
    {
        /// <summary>
        /// Constructor to set the command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandGATEWAYGETNETINFO(ILogger logger) :
            base(logger, BtleCommandTypes.CommandType.COMMAND, BtleCommandTypes.GatewayCommandByte.GET_NETINFO)
        {
            CommandName = nameof(CommandGATEWAYGETNETINFO);
            CommandBytes = InitializeCommandBytes(METADATA.GATEWAY_COMM_METADATA_NORECORDING_LEN);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }
    }
}
