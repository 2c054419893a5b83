/*
 * Builds the attribute command that selects sensors, copying the caller's sensor ID bytes into the
 * frame from offset 4, directly after the command byte.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETSENS : BleCommand
    {
        public CommandSETSENS(Logs.ILogger logger, byte[] sensorIDs) :
            base(logger, 7, BtleCommandTypes.AttributeSubCommandByte.SET_SENS)
        {
            CommandName = "CommandSETSENS";

            CommandBytes = InitializeCommandBytes(1 + sensorIDs.Length);

            CommandBytes[3] = CommandByte;

            // At most seven IDs are copied, and any further entries in sensorIDs are left out.
            Array.ConstrainedCopy(sensorIDs, 0, CommandBytes, 4, Math.Min(sensorIDs.Length, 7));
        }

        public static string ParameterInfo()
        {
            return $"sensorIDs: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.ByteStream)}]";
        }
    }
}
