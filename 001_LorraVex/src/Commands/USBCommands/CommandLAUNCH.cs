using System;
using LightInject;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands;
/// <summary>
/// LAUNCH directs launching process to use push-button or to use LCD
/// </summary>
public class CommandLAUNCH : UsbCommand
{

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandLAUNCH"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="dtfp"> represents start time (if it is day or date format) </param>
    /// <param name="intvl">frequency at which each channel is sampled</param>
    /// <param name="delay">determines the amount of time that must elapse after LAUNCH before logging is started</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandLAUNCH(ILogger logger, short dtfp, ushort intvl, int delay, bool isUSBPhoenix = false) : base(logger, 0x06, 0xFF)
    {
        CommandName = "CommandLAUNCH";
        // Phoenix loggers reply with 64 bytes and other loggers with 8.
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        // This command has no subcommand byte: dtfp takes bytes 1 and 2 directly, most significant
        // byte first.
        CommandBytes[1] = (byte)((dtfp >> 8) & 0xFF);
        CommandBytes[2] = (byte)(dtfp & 0xFF);
        CommandBytes[3] = (byte)((intvl >> 8) & 0xFF);
        CommandBytes[4] = (byte)(intvl & 0xFF);
        // Only the low 24 bits of delay are sent. For example, 0x01000010 goes out as 00 00 10, so
        // values above 0xFFFFFF wrap.
        CommandBytes[5] = (byte)((delay >> 16) & 0xFF);
        CommandBytes[6] = (byte)((delay >> 8) & 0xFF);
        CommandBytes[7] = (byte)(delay & 0xFF);
    }
    #endregion

    #region class methods

    /// <summary>
    /// This method returns a string of properties of this class in the format of name: [type]
    /// </summary>
    /// <returns>string of of properties of this class in the format of name: [type]</returns>
    public static string ParameterInfo()
    {
        return $"dtfp: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int16)}]\nintvl: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}]\ndelay: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]";
    }
    #endregion
}
