/*
 * Requests the current reference reading and decodes one float from the reply into
 * CalculatedWaterLevel. The request is just the two-byte command and subcommand pair, and a non-OK
 * status returns false without touching the property.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// CommandGETREFREADING is used to get the current reference reading
    /// </summary>
    public class CommandGETREFREADING : BleCommand
    {
        /// <summary>
        /// Set only on an OK reply; a failed reply leaves the earlier value, or zero if it was
        /// never set.
        /// </summary>
        public float CalculatedWaterLevel { get; private set; }

        /// <summary>
        /// Constructor to set the data size needed and command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandGETREFREADING(ILogger logger) :
            base(logger, COMMAND_BYTES.MESSAGE_CLASS_GLOBAL_REQUESTS, COMMAND_BYTES.METHOD_GLOBAL_REQUESTS_GET_CURRENT_READING)
        {
            CommandName = nameof(CommandGETREFREADING);
            CommandBytes = InitializeCommandBytes(2);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                _logger.Verbose($"{nameof(CommandGETSENSHW)}.{nameof(ProcessCommandResults)}: Data " + UtilityMethods.ByteArrayToHexString(((commandResponse) as CommandResponse).ResponseData));
                // The float is read from the message data index onward; any bytes after it are
                // only logged in hex.
                CalculatedWaterLevel = UtilityMethods.ConvertToFloat(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA);
                return true;
            }
            return false;
        }
    }
}
