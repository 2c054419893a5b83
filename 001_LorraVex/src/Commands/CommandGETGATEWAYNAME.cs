/*
 * Builds the request that asks a gateway for its name: a frame of the no-recording metadata length
 * carrying only the command and subcommand bytes. It adds no response parsing of its own.
 */
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandGETGATEWAYNAME : GatewayDeviceCommand
    {
        /// <summary>
        /// Constructor to set the data size needed and command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandGETGATEWAYNAME(ILogger logger) :
            base(logger, COMMAND_BYTES.COMM_FRONT_BYTE, COMMAND_BYTES.SUB_COMM_BYTE_O2GETTINGGATEWAYNAME)
        {
            CommandName = nameof(CommandGETGATEWAYNAME);
            // The needed data size is 100, while the frame itself stays at the metadata length.
            _dataSizeNeeded = 100;
            CommandBytes = InitializeCommandBytes(METADATA.GATEWAY_COMM_METADATA_NORECORDING_LEN);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }
    }
}
