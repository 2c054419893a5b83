using System;
using LightInject;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Sets a list of sensors that will be used. If this command is not called then SETSENS-8 sets a default mix of 
/// sensors that are dependent on the time-zone. 
/// This command should be used for certification. 
/// It should not be used to either determine the TypeSensors 
/// that are set in an interval or to set a random composition of sensors
/// </summary>
public class CommandSETSENS : UsbCommand
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETSENS"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="sensorIDs">The list of sensor IDs that will be used</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETSENS(ILogger logger, byte[] sensorIDs, bool isUSBPhoenix = false) : base(logger, 0x07, 0xFF)
    {
        CommandName = "CommandSETSENS";
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        // The frame length is one plus the number of IDs, not the fixed 8 bytes, and there is no
        // subcommand byte. A null array throws.
        CommandBytes = InitializeCommandBytes(1+ sensorIDs.Length);
        CommandBytes[0] = CommandByte;
        Array.Copy(sensorIDs, 0, CommandBytes, 1, sensorIDs.Length);
    }
    #endregion

    #region method

    /// <summary>
    /// This method returns a string of properties of this class in the format of name: [type]
    /// </summary>
    /// <returns>string of of properties of this class in the format of name: [type]</returns>
    public static string ParameterInfo()
    {
        // ParameterInfo reports the IDs as a byte stream of any length.
        return $"sensorIDs: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream)}]";
    }
    #endregion

}
