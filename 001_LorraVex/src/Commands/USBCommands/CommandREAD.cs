using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Reads 64 bytes of memory at position indicated by DTFP (Data Transfer Pointer) on Hobo Guf.
/// This command is available on all Hobo Guf loggers, including 64kB memory units.
/// </summary>
public class CommandREAD : UsbCommand
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandREAD"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="iDtfp">DTFP (Data Transfer Pointer) address to start the read</param>
    public CommandREAD(ILogger logger, int iDtfp) : base(logger, 0x04, 0x0)
    {
        CommandName = "CommandREAD";
        // Each read returns a 64-byte block, and a reply is expected.
        _dataSizeNeeded = 64;
        IsReponseExpected = true;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // Only the low 16 bits of iDtfp are sent, big-endian, so addresses above 0xFFFF wrap. For
        // example, 0x10040 is sent as 00 40.
        CommandBytes[2] = (byte)((iDtfp >> 8) & 0xFF);
        CommandBytes[3] = (byte)(iDtfp & 0xFF);

    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for CommandREAD command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
