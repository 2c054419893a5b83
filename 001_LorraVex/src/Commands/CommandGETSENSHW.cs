using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// CommandGETSENSHW is responsible to get connected sensors info
    /// </summary>
    public class CommandGETSENSHW : BleCommand
    {
        /// <summary>
        /// Returns connected Sensor ids
        /// </summary>
        public int[] ConnectedSIDs { get; private set; }
        /// <summary>
        /// Constructor to set the data size needed and command bytes.
        /// </summary>
        /// <param name="logger"></param>
        public CommandGETSENSHW(ILogger logger) :
            base(logger, COMMAND_BYTES.MESSAGE_CLASS_GLOBAL_REQUESTS, COMMAND_BYTES.METHOD_GLOBAL_REQUESTS_GET_SENSHW)
        {
            CommandName = nameof(CommandGETSENSHW);
            // Reply buffer size to wait for when reading the sensor IDs.
            _dataSizeNeeded = 20;
            CommandBytes = InitializeCommandBytes(2);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }

        /// <summary>
        /// Each of the four sensor slots is read as one unsigned byte.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                _logger.Verbose($"{nameof(CommandGETSENSHW)}.{nameof(ProcessCommandResults)}: Data " + UtilityMethods.ByteArrayToHexString(((commandResponse) as CommandResponse).ResponseData));
                // Always exactly four slots, one byte each from the message data index on, as the
                // other commands here read their replies.
                ConnectedSIDs = new int[4];
                ConnectedSIDs[0] = UtilityMethods.ConvertBytesToUInt8(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA);
                ConnectedSIDs[1] = UtilityMethods.ConvertBytesToUInt8(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA + 1);
                ConnectedSIDs[2] = UtilityMethods.ConvertBytesToUInt8(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA + 2);
                ConnectedSIDs[3] = UtilityMethods.ConvertBytesToUInt8(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA + 3);
                return true;
            }
            return false;
        }
    }
}
