using System;
using System.Text;
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Command to set LCD units button
/// </summary>
class CommandSETLCDUNITS : UsbCommand
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETLCDUNITS"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="byChannel">The channel for alteration</param>
    /// <param name="units">The new LCD units</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETLCDUNITS(ILogger logger, byte byChannel, String units, bool isUSBPhoenix = false) : base(logger, 0x05, 0x0F)
    {
        CommandName = "CommandSETLCDUNITS";
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        CommandBytes[2] = byChannel;
        // A null string is treated as empty, and the result is padded or cut to exactly three
        // characters. For example, "C" becomes "C  ". Non-ASCII characters encode as '?'.
        units = (units ?? string.Empty).PadRight(3).Substring(0, 3);
        byte[] unitBytes = Encoding.ASCII.GetBytes(units);
        // The units go in bytes 5 to 7; bytes 3 and 4 are left at their initial values.
        CommandBytes[5] = unitBytes[0];
        CommandBytes[6] = unitBytes[1];
        CommandBytes[7] = unitBytes[2];
    }

    #endregion

    #region class methods

    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for SetLCDUnits command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>The result of the base processing</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
