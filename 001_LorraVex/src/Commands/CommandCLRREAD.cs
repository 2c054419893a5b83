/*
 * Reserves eight data bytes but writes only the command and subcommand bytes. The rest keep the
 * values InitializeCommandBytes gives them.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// Command CLRREAD 
    /// </summary>
    public class CommandCLRREAD : BleCommand
    {
        public CommandCLRREAD(ILogger logger) : base(logger, 1, 1)
        {
            CommandName = "CommandCLRREAD";
            CommandBytes = InitializeCommandBytes(8, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }
    }
}
