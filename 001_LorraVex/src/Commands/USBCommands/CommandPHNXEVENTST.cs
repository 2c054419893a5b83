using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Reads the Phoenix event status. This command is available for Phoenix loggers only.
/// </summary>
public class CommandPHNXEVENTST : UsbCommand
{
    /// <summary>
    /// Retrieves the stat bits parameter that was retrieved from the Logger
    /// </summary>
    public short StatBits { get; private set; }

    /// <summary>
    /// Retrieves the stat bits subcodes parameter that was retrieved from the Logger
    /// </summary>
    public short StatBitsSubCodes { get; private set; }

    /// <summary>
    /// Retrieves the fire bits parameter that was retrieved from the Logger
    /// </summary>
    public short FireBits { get; private set; }

    /// <summary>
    /// Retrieves the fire bits subcodes parameter that was retrieved from the Logger
    /// </summary>
    public short FireBitsSubCodes { get; private set; }

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandPHNXEVENTST"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    public CommandPHNXEVENTST(ILogger logger) : base(logger, 0x02, 0x03)
    {
        CommandName = "CommandPHNXEVENTST";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for CommandPHNXEVENTST command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>true</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        // There is no status or length check here. The reply must be at least 14 bytes, or the
        // extraction fails.
        var response = ((CommandResponse)commandResponse).ResponseData;
        //stat bits
        StatBits = (short)UtilityMethods.ExtractIntegerLittleEndian(response, 2, 2);
        //stat bits subcodes
        StatBitsSubCodes = (short) UtilityMethods.ExtractIntegerLittleEndian(response, 4, 2);
        //Fire bits
        FireBits = (short)UtilityMethods.ExtractIntegerLittleEndian(response, 10, 2);
        //Fire bits subcodes
        FireBitsSubCodes = (short)UtilityMethods.ExtractIntegerLittleEndian(response, 12, 2);
        // Always returns true once the fields are extracted.
        return true;
    }
    #endregion
}
