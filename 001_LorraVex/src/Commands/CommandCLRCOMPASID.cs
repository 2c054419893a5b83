/*
 * Sends a payload-free request made of only the command and subcommand bytes. Reply handling is
 * inherited, because no ProcessCommandResults override is declared.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandCLRCOMPASID : BleCommand
    {
        /// <summary>
        /// Clears compas 
        /// </summary>
        /// <param name="logger"></param>
        public CommandCLRCOMPASID(ILogger logger) : base(logger, 5, 40)
        {
            CommandName = "CommandCLRCOMPASID";
            CommandBytes = InitializeCommandBytes(2, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }
    }
}
