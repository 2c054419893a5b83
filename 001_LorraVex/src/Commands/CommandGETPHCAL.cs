using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// CommandGETPHCAL is used to get the pH calibration data for the probe
    /// </summary>
    public class CommandGETPHCAL : BleCommand
    {
        /// <summary>
        /// Constructor to set the data size needed and command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandGETPHCAL(ILogger logger) :
            base(logger, 4, 8)
        {
            CommandName = nameof(CommandGETPHCAL);
            // Reply buffer size to wait for when reading the calibration data.
            _dataSizeNeeded = 46;
            CommandBytes = InitializeCommandBytes(METADATA.COMM_BYTE_GET_SENSOR_CALIBRATION_LEN);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }

        /// <summary>
        /// The calibration bytes are only logged here; no values are kept, so callers get just
        /// success or failure.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                _logger.Verbose($"{nameof(CommandGETPHCAL)}.{nameof(ProcessCommandResults)}: Data " + UtilityMethods.ByteArrayToHexString(((commandResponse) as CommandResponse).ResponseData));
                return true;
            }
            return false;
        }
    }
}
