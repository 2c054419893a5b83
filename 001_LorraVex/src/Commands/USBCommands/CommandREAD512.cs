using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Reads 512 bytes of memory at position indicated by DTFP (Data Transfer Pointer) on Phoenix in SlipMode.
/// </summary>
public class CommandREAD512 : UsbCommand
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandREAD512"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="iDtfp">DTFP (Data Transfer Pointer) address to start the read</param>
    public CommandREAD512(ILogger logger, int iDtfp) : base(logger, 0x0A, 0x0)
    {
        CommandName = "CommandREAD512";
        _dataSizeNeeded = 512;
        IsReponseExpected = true;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // All 32 bits of iDtfp are sent, big-endian, in bytes 2 to 5. The reply is 512 bytes.
        CommandBytes[2] = (byte)((iDtfp >> 24) & 0xFF);
        CommandBytes[3] = (byte)((iDtfp >> 16) & 0xFF);
        CommandBytes[4] = (byte)((iDtfp >> 8) & 0xFF);
        CommandBytes[5] = (byte)(iDtfp & 0xFF);

    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for CommandREAD512 command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
