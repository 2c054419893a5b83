/*
 * Builds a three-byte request of command byte, subcommand byte and a lock flag. Reply handling is
 * inherited, because no ProcessCommandResults override is declared here.
 */
using LorraVex.Devices.Properties;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// Command CHANNELCONTROL 
    /// </summary>
    public class CommandCHANNELCONTROL : BleCommand
    {

        public CommandCHANNELCONTROL(ILogger logger, bool isLock) : base(logger, 144, 20)
        {
            CommandName = "CommandCHANNELCONTROL";
            CommandBytes = InitializeCommandBytes(3, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // True becomes 1 and false becomes 0.
            CommandBytes[5] = isLock ? (byte)0x01 : (byte)0x00;
        }
    }
}
