using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Creates the command for SETTEMPUNITS on the logger.
/// </summary>
public class CommandSETTEMPUNITS : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETTEMPUNITS"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="sensorUnits">Temperature sensor unit in SITemp or UsTemp </param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETTEMPUNITS(ILogger logger, Common.Definitions.SENSOR_VALUE_UNITS sensorUnits,  bool isUSBPhoenix) : base(logger, 0x03, 0x0E)
    {
        CommandName = "CommandSETTEMPUNITS";
        _logger.Debug($"{CommandName}: Sensor units = {sensorUnits}");
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The enum is cast to one byte. ParameterInfo lists 0 as US units and 1 as SI units.
        CommandBytes[2] = (byte)sensorUnits;
    }
    #endregion

    #region Class Methods

    /// <summary>
    /// This method returns a string of properties of this class in the format of name: [type]
    /// </summary>
    /// <returns>string of of properties of this class in the format of name: [type]</returns>
    public static string ParameterInfo()
    {
        return "sensorUnits = [UNITS_US/0: 'US Unit', UNITS_SI/1 : 'SI Unit']";
    }
    #endregion
}
