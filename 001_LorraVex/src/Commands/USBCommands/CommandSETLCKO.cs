using LightInject;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Creates the command for the LCD lockoutbutton on the logger.
/// </summary>
internal class CommandSETLCKO : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETLCKO"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="intLockoutMilliSeconds">Sets the milliseconds for "start lockout" </param>
    /// <param name="shChannelMap">Sets the channels for which the lockout applies</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETLCKO(ILogger logger, int intLockoutMilliSeconds, int shChannelMap, bool isUSBPhoenix = false) : base(logger, 0x05, 0x0B)
    {
        CommandName = "CommandSETLCKO";
        // Phoenix loggers reply with 64 bytes and other loggers with 8.
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The channel map and the lockout are each cut to 16 bits, big-endian. A lockout of 70000
        // ms is sent as 0x1170, which is 4464.
        CommandBytes[2] = (byte)((shChannelMap >> 8) & 0xFF);
        CommandBytes[3] = (byte)(shChannelMap & 0xFF);
        CommandBytes[4] = (byte)((intLockoutMilliSeconds >> 8) & 0xFF);
        CommandBytes[5] = (byte)(intLockoutMilliSeconds & 0xFF);
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for SETLCKO command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
