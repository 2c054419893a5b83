using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Select the active memory bank of a multi-bank Hobo Guf logger. This command is typically 
/// used in conjunction with the CommandREAD or CommandREAD512 command, since those commands 
/// can only read data at the location pointed to by DTFP. 
/// </summary>
public class CommandSELECTBANK : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSELECTBANK"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="bankSelectionByte">bankSelectionByte - says which bank to read</param>
    public CommandSELECTBANK(ILogger logger, byte bankSelectionByte) : base(logger, 0x03, 0x0A)
    {
        CommandName = "CommandSELECTBANK";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // Uses the same command and subcommand pair, 03 0A, as CommandRESTARTBTN, so the bank byte
        // sits where that command puts its restart option.
        CommandBytes[2] = bankSelectionByte;
    }
    #endregion
}
