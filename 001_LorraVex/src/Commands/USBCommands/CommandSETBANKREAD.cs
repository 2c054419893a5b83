using System.Linq;
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Selects the active GU readback memory bank. The readback memory bank is effective for 
/// the UFR-512, and must be used first to float previously recorded data from the EEPROM  
/// where it is normally stored up to the SRAM so that it can be read using the READ command.  
/// </summary>
public class CommandSETBANKREAD : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETBANKREAD"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="bankSelectionByte">bankSelectionByte</param>
    public CommandSETBANKREAD(ILogger logger, byte bankSelectionByte) : base(logger, 0x01, 0x0C)
    {
        CommandName = "CommandSETBANKREAD";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The bank is selected by the single byte in position 2.
        CommandBytes[2] = bankSelectionByte;
    }
    #endregion
}
