/*
 * Builds the attribute command that sets temperature units, writing the numeric value of the
 * SENSOR_VALUE_UNITS argument as one byte at offset 5.
 */
using static LorraVex.Common.Definitions;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETTEMPUNITS : BleCommand
    {
        public CommandSETTEMPUNITS(Logs.ILogger logger, SENSOR_VALUE_UNITS sensorUnits) :
            base(logger, 3, BtleCommandTypes.AttributeSubCommandByte.SET_TEMPUNITS)
        {
            CommandName = "CommandSETTEMPUNITS";

            _logger.Debug($"{CommandName}: Sensor units = {sensorUnits}");

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The cast keeps only the low byte of the enum value; ParameterInfo lists 0 for US
            // units and 1 for SI units.
            CommandBytes[5] = (byte)sensorUnits;
        }

        public static string ParameterInfo()
        {
            return "sensorUnits = [UNITS_US/0: 'US Unit', UNITS_SI/1 : 'SI Unit']";
        }
    }
}
