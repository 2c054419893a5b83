/*
 * Builds USB command 2/10 with a flag byte at offset 2. It keeps the raw bytes of the reply, plus
 * a long built from the first eight of them.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands
{
    public class CommandGETANALOG : UsbCommand
    {
        public byte[] CommandResponseBytes { get; set; }
        public long CommandResponseLong { get; set; }

        public CommandGETANALOG(ILogger logger, byte byFlagSet) : base(logger, 2, 10)
        {
            this.CommandName = "CommandGETANALOG";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
            CommandBytes[2] = byFlagSet;
        }

        /// <summary>
        /// Both properties are set only on an OK status and otherwise keep their previous values;
        /// the method returns false either way.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                CommandResponseBytes = (commandResponse as CommandResponse).ResponseData;

                _logger.Verbose($"CommandGETANALOG.ProcessCommandResults: Data {UtilityMethods.ByteArrayToHexString(CommandResponseBytes)}");
                CommandResponseLong = UtilityMethods.ConvertToLong(CommandResponseBytes, 0, 8);
            }
            return false;
        }
    }
}
