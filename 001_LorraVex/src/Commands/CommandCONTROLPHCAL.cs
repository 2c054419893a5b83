/*
 * Sends a single control byte after the command bytes and returns true only when the reply status
 * is OK.
 */
using LorraVex.Devices.Properties;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandCONTROLPHCAL : BleCommand
    {
        /// <summary>
        /// The implicit values 0, 1 and 2 become byte 5 unchanged, so member order defines the
        /// bytes sent.
        /// </summary>
        public enum PHCAL_ControlType
        {
            TYPE_START,
            TYPE_STOP,
            TYPE_CANCEL,
        }

        public CommandCONTROLPHCAL(ILogger logger, PHCAL_ControlType type) : base(logger, 5, 37)
        {
            CommandName = "CommandCONTROLPHCAL";
            CommandBytes = InitializeCommandBytes(3, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = (byte)type;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return ((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK;
        }

        public static string ParameterInfo()
        {
            return "type=[TYPE_START/0: 'Start', TYPE_STOP/1 : 'Stop', TYPE_CANCEL/2 : 'Cancel']";
        }
    }
}
