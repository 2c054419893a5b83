using LightInject;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Sets which sensors are enabled or disabled in various intervals
/// </summary>
public class CommandSETCHAN : UsbCommand
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETCHAN"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="shChanSelector">An unsigned 16-bit integer  bit-mask used to identify which of the sensor channels will be enabled</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETCHAN(ILogger logger, short shChanSelector, bool isUSBPhoenix = false) : base(logger, 0x03,0x01)
    {
        CommandName = "CommandSETCHAN";
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The 16-bit channel mask is sent big-endian, so bit 15 of the short lands in bit 7 of
        // byte 2.
        CommandBytes[2] = (byte)((shChanSelector >> 8) & 0xFF);
        CommandBytes[3] = (byte)(shChanSelector & 0xFF);
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response 
    /// </summary>
    /// <param name="commandResponse">The response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        // There is no decoding of its own; the base class handles the reply.
        return base.ProcessCommandResults(commandResponse);
    }
    #endregion
}
