using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Returns the secs parameter from logger
/// </summary>
public class CommandGETSECS : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandGETSECS"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    public CommandGETSECS(ILogger logger) : base(logger, 2, 0x06)
    {
        // The frame is 8 bytes with the command and subcommand in bytes 0 and 1; the remaining
        // bytes are left as InitializeCommandBytes sets them.
        CommandName = "CommandGETSECS";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
    }
    #endregion

    #region Class

    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for GETSECS command 
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        // There is no parsing of its own; the result comes entirely from the base class.
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
