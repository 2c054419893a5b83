using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// LCDLAUNCH signals LCD Button Start Processing
/// </summary>
public class CommandLCDLAUNCH : UsbCommand
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandLCDLAUNCH"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="state">Identifies the state of the logger to start as STARTNOW or ARMED or START_NEXT_INTERVAL</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandLCDLAUNCH(ILogger logger, LaunchState state, bool isUSBPhoenix) : base(logger, 0x03, 0x10)
    {
        CommandName = "CommandLCDLAUNCH";
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The LaunchState value is cast straight to one byte, so its enum values must fit in 0 to
        // 255.
        CommandBytes[2] = (byte)state;
    }
    #endregion

    #region Class

    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response 
    /// </summary>
    /// <param name="commandResponse">The response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
