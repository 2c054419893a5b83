using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Creates interval information in logger memory.
/// In order to use the CommandGDFREC command to start a LOG, interval configurations 
/// must be included in the memory bank of the logger. 
/// </summary>
public class CommandNEWINTVL : UsbCommand
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandNEWINTVL"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="intervalNumber">represents an interval number where the parameters should be set</param>
    /// <param name="sampleCount">Represents count of samples that are recorded in each association rule</param>
    /// <param name="loggingInterval">Represents the time period between associate record for a given logger interval</param>
    /// <param name="isUSBPhoenix">Indicates logger is USB or USB Phoenix</param>
    public CommandNEWINTVL(ILogger logger, ushort intervalNumber, ushort sampleCount, ushort loggingInterval, bool isUSBPhoenix = false) : base(logger, 0x05, 0x04)
    {
        CommandName = "CommandNEWINTVL";
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // Only the low byte of intervalNumber is sent, so interval 256 is sent as 0. ParameterInfo
        // reports this parameter as a Byte.
        CommandBytes[2] = (byte)(intervalNumber & 0xFF);
        // sampleCount and loggingInterval are each sent big-endian in two bytes. For example, 300
        // becomes 01 2C.
        CommandBytes[3] = (byte)((sampleCount >> 8) & 0xFF);
        CommandBytes[4] = (byte)(sampleCount & 0xFF);
        CommandBytes[5] = (byte)((loggingInterval >> 8) & 0xFF);
        CommandBytes[6] = (byte)(loggingInterval & 0xFF);
    }
    #endregion

    #region Class methods

    /// <summary>
    /// This method returns a string of properties of this class in the format of name: [type]
    /// </summary>
    /// <returns>string of of properties of this class in the format of name: [type]</returns>
    public static string ParameterInfo()
    {
        return $"interval: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]\n " +
                 $"sampleCount: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}] " +
                 $"loggingInterval: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}]";
    }
    #endregion
}
