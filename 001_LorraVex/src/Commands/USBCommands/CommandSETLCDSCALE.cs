using LightInject;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Configures the LCD scale display factors for a specified channel
/// </summary>
public class CommandSETLCDSCALE : UsbCommand
{
    /// <summary>
    /// Sets the LCD scale option on the logger.
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="byChannel">The sensor channel on which this will be set</param>
    /// <param name="byOption">An option value for the LCD scale. Valid range is [0..3] where 0 = X0, 1 = X1, 2 = X10, 3 = X100</param>
    /// <param name="iScaling">The scaling value to be set in decipmls the valid range is [-9999..9999]</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETLCDSCALE(ILogger logger, byte byChannel, byte byOption, int iScaling, bool isUSBPhoenix = false) : base(logger, 0x05, 0x0E)
    {
        CommandName = "CommandSETLCDSCALE";
        CommandBytes = InitializeCommandBytes(8);
        // The reply size is set after the frame is allocated, and the order does not matter.
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        CommandBytes[2] = byChannel;
        CommandBytes[3] = byOption;
        // The scaling value is sent as a full 32-bit big-endian value. For example, -1 becomes FF
        // FF FF FF. No range check is made here.
        CommandBytes[4] = (byte)((iScaling >> 24) & 0xFF);
        CommandBytes[5] = (byte)((iScaling >> 16) & 0xFF);
        CommandBytes[6] = (byte)((iScaling >> 8) & 0xFF);
        CommandBytes[7] = (byte)(iScaling & 0xFF);
    }

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for SETLCDSCALE command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
