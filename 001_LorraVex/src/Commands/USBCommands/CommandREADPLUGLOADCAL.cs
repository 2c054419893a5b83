using System;
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Reads the plug load calibration value on a plug load.
/// </summary>
public class CommandREADPLUGLOADCAL : UsbCommand
{
    /// <summary>
    /// Pug load calibration value, measured in units of volts per relative timer tick
    /// </summary>
    public float CalibrationValue;

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandREADPLUGLOADCAL"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="registerGain">
    /// Specifies the plug load register gain (range 0-2).
    /// Plug load register gain 0 has a multiplier of 1 (default),
    /// gain 1 has a multiplier of 16, and gain 2 has a multiplier of 64.
    /// </param>
    public CommandREADPLUGLOADCAL(ILogger logger, byte registerGain) : base(logger, 0x03, 0x04)
    {
        CommandName = "CommandREADPLUGLOADCAL";
        _dataSizeNeeded = 64;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // The gain goes in the high nibble and the low bit is always set. For example, gain 2
        // gives 0x21.
        CommandBytes[2] = (byte)((registerGain << 4) + 1);
    }
    #endregion

    #region Class

    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for CommandREADPLUGLOADCAL command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>True when the command is properly processed</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        var response = ((CommandResponse)commandResponse).ResponseData;

        // The value is decoded only when the status is ErrorNone and the reply echoes 03 04;
        // otherwise CalibrationValue keeps its previous value.
        if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK && response[0] == 0x03 && response[1] == 0x04)
        {
            // Bytes 2 to 5 form a big-endian IEEE float. The bits are assembled into an int and
            // then reinterpreted, which assumes a little-endian host for GetBytes and ToSingle.
            var responseValue = ((response[2] & 0xff) << 24) | ((response[3] & 0xff) << 16) | ((response[4] & 0xff) << 8) | (response[5] & 0xff);
            CalibrationValue = BitConverter.ToSingle(BitConverter.GetBytes(responseValue), 0);
            return true;
        }
        // Returns false when nothing was decoded.
        return false;
    }
    #endregion
}
