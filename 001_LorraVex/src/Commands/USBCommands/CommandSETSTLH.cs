using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// CommandSETSTLH is an obsolete commmand that is used to set the hard stop launch parameters for the instrument
/// </summary>
public class CommandSETSTLH:UsbCommand
{
    //Enable or disable hard stop launch
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETSTLH"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="enabled">Launch lockout time in milliseconds</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETSTLH(ILogger logger, byte enabled, bool isUSBPhoenix = false) : base(logger, 0x03, 0x08)
    {
        CommandName = "CommandSETSTLH";
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1]= SubCommandByte;
        // The enable flag is passed through as a raw byte.
        CommandBytes[2] = enabled;
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for SETSTLH command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>True on success, otherwise false.</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        // The return value comes from the base class.
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
