/*
 * Builds the argument-free USB command 9/2. On an OK status, it reads PId as an unsigned 16-bit
 * value from offset 2 of the reply.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands
{
    public class CommandGETBASE : UsbCommand
    {
        public int PId { get; set; }

        public CommandGETBASE(ILogger logger) : base(logger, 9, 2)
        {
            CommandName = "CommandGETBASE";
            CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
        }

        /// <summary>
        /// PId keeps its previous value on a failed status; the method returns false in both cases.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                _logger.Verbose($"CommandGETBASE.ProcessCommandResults: Data {UtilityMethods.ByteArrayToHexString((commandResponse as CommandResponse).ResponseData)}");
                this.PId = UtilityMethods.ConvertBytesToUInt16((commandResponse as CommandResponse).ResponseData, 2);
            }
            return false;
        }

    }
}
