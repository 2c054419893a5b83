using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Returns a list of active attached sensors_TC_Outdoor from a logger.
/// </summary>
public class CommandGETSENS : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of <see cref="CommandGETSENS"/>
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    public CommandGETSENS(ILogger logger) : base(logger, 0x02, 0x05)
    {
        CommandName = "CommandGETSENS";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The reply buffer is 64 bytes, larger than the 8-byte request frame.
        _dataSizeNeeded = 64;
    }
    #endregion

    #region Class

    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for GETSENS command 
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        // The reply is handled by the base class; the sensor list is not decoded here.
        return base.ProcessCommandResults(commandResponse);
    }

    #endregion
}
