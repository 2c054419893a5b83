using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Used to indicate to the logger that start up processing has completed
/// </summary>
public class CommandLOCKOUT : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandLOCKOUT"/> class
    /// </summary>
    /// <param name="iLockoutMilliSeconds">launch lockout time in milliseconds</param>
    /// <param name="byChannelSelector">channel selector used  to launch lock</param>
    /// <param name="logger">logger used to log messaging</param>
    public CommandLOCKOUT(int iLockoutMilliSeconds, byte byChannelSelector, ILogger logger) : base(logger, 0x05, 0x10)
    {
        CommandName = "CommandLOCKOUT";
        _dataSizeNeeded = 64;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The channel selector goes in byte 2, then all 32 bits of the lockout go in bytes 3 to 6,
        // most significant first. For example, 1000 ms is sent as 00 00 03 E8.
        CommandBytes[2] = byChannelSelector;
        CommandBytes[3] = (byte)((iLockoutMilliSeconds >> 24) & 0xFF);
        CommandBytes[4] = (byte)((iLockoutMilliSeconds >> 16) & 0xFF);
        CommandBytes[5] = (byte)((iLockoutMilliSeconds >> 8) & 0xFF);
        CommandBytes[6] = (byte)(iLockoutMilliSeconds & 0xFF);
    }

    #endregion
}
