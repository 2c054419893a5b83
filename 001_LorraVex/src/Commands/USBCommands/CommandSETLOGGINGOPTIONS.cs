using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Enables or Disables the Logging Options Capability of instrument, such as:
/// unlock the Logger to allow alterations, enable or disable Min/Max/Avg Statistics and enable or disable SetStopTime inhibit.
/// </summary>
public class CommandSETLOGGINGOPTIONS : UsbCommand
{
    #region constants

    private const byte FEATURE_ENABLED = 0x01;
    private const byte FEATURE_DISABLED = 0x00;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETLOGGINGOPTIONS"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="channelMask">channel mask that identifies sensor channel alterations</param>
    /// <param name="channelStatistics">the statistics to enable or disable on the logger</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETLOGGINGOPTIONS(ILogger logger, byte channelMask, short channelStatistics, bool isUSBPhoenix) : base(logger, 0x05, 0x16)
    {
        CommandName = "CommandSETLOGGINGOPTIONS";
        _logger.Debug($"{CommandName}: Channel mask = {channelMask}, Channel statistics= {channelStatistics}");
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        CommandBytes[2] = channelMask;
        // Bit 1 of channelStatistics drives byte 3, bit 0 drives byte 4, and bit 2 drives byte 5,
        // so the byte order is not the bit order. For example, 0b011 gives 01 01 00.
        CommandBytes[3] = (channelStatistics & (1 << 1)) > 0
                                            ? FEATURE_ENABLED
                                            : FEATURE_DISABLED;
        CommandBytes[4] = (channelStatistics & (1 << 0)) > 0
                                            ? FEATURE_ENABLED
                                            : FEATURE_DISABLED;
        CommandBytes[5] = (channelStatistics & (1 << 2)) > 0
                                            ? FEATURE_ENABLED
                                            : FEATURE_DISABLED;
        // Byte 6 is always sent as zero.
        CommandBytes[6] = 0x00;
    }
    #endregion

    #region class methods

    /// <summary>
    /// This method returns a string of properties of this class in the format of name: [type]
    /// </summary>
    /// <returns>string of of properties of this class in the format of name: [type]</returns>
    public static string ParameterInfo()
    {

        // The names listed here do not match the constructor's parameters, which are channelMask
        // and a short statistics mask.
        return $"channelMask: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]\n" +
               $"optionsMask: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]\n" +
               $"inhibitOption: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]";
    }

    #endregion
}
