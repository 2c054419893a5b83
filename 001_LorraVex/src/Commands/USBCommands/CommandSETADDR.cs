using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Sets the (ADdRess) register of the 1 Wire Master Interface that allows access to the remote 
/// on-board sensor EEPROM 
/// </summary>
public class CommandSETADDR : UsbCommand
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETADDR"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    public CommandSETADDR(ILogger logger) : base(logger, 0x03, 0x00)
    {
        CommandName = "CommandSETADDR";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        // The frame carries no address value; only the command and subcommand are set.
        CommandBytes[1] = SubCommandByte;
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        // Reply handling is left to the base class.
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
