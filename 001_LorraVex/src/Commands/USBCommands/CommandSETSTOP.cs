using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Sets time at which to stop logging.
/// </summary>
public class CommandSETSTOP : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETSTOP"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="stopTime">The SetStop epoch time (dtic)</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETSTOP(ILogger logger, uint stopTime, bool isUSBPhoenix = false) : base(logger, 0x05, 0x09)
    {
        CommandName = "CommandSETSTOP";
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The stop time is sent as a 32-bit big-endian value in bytes 2 to 5.
        CommandBytes[2] = (byte)((stopTime >> 24) & 0xFF);
        CommandBytes[3] = (byte)((stopTime >> 16) & 0xFF);
        CommandBytes[4] = (byte)((stopTime >> 8) & 0xFF);
        CommandBytes[5] = (byte)(stopTime & 0xFF);
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for SETSTOP command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>False; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        // The base class handles the reply.
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
