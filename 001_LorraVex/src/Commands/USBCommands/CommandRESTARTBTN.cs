using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Indicates to the logger that it should be woken (if it previously had been put to sleep via the STOP command) or otherwise restart processing. 
/// </summary>
public class CommandRESTARTBTN : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandRESTARTBTN"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="restartOption">Identifies logger restart type as no sleep, sleep and enter armed state and sleep and wake up into standard mode</param>
    /// <param name="isUSBPhoenix">Indicates logger is USB or USB Phoenix</param>
    public CommandRESTARTBTN(ILogger logger, byte restartOption, bool isUSBPhoenix) : base(logger, 0x03, 0x0A)
    {
        CommandName = "CommandRESTARTBTN";
        // Phoenix loggers reply with 64 bytes and other loggers with 8.
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The restart option is passed through as a single raw byte.
        CommandBytes[2] = restartOption;
    }

    #endregion

    #region Class methods

    /// <summary>
    /// This method returns a string of properties of this class in the format of name: [type]
    /// </summary>
    /// <returns>string of of properties of this class in the format of name: [type]</returns>
    public static string ParameterInfo()
    {
        return "restartOption: [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte) + "]";
    }
    #endregion
}
