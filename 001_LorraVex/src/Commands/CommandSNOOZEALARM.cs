/*
 * Builds a sensor-action command that snoozes an alarm. The frame holds only the command byte at
 * offset 3 and the SNOOZEALARM sub-command at offset 4, and the constructor takes no arguments for
 * it.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSNOOZEALARM : BleCommand
    {
        public CommandSNOOZEALARM(Logs.ILogger logger) :
            base(logger, BtleCommandTypes.CommandType.SENSORACTIONS, BtleCommandTypes.SensorActionCommandByte.SNOOZEALARM)
        {
            CommandName = "CommandSNOOZEALARM";

            CommandBytes = InitializeCommandBytes(2);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }
    }
}
