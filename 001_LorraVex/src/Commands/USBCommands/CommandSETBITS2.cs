using System;
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Sets the bit-size of various channel sensors that are recorded in a given interval.
/// </summary>
public class CommandSETBITS2 : UsbCommand
{
    /// <summary>
    /// Holds the individual sensor bit-sizes
    /// </summary>
    private readonly byte[] _sensorBitSizes;

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETBITS2"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="sensorBitSizes">An array of each of the sensor sizes</param>
    public CommandSETBITS2(ILogger logger, byte[] sensorBitSizes) : base(logger, 0x05, 0x20)
    {
        CommandName = "CommandSETBITS2";
        _sensorBitSizes = sensorBitSizes;
        _dataSizeNeeded = 64;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // As in CommandSETBITS, only the first six sizes are sent. This variant always expects a
        // 64-byte reply.
        Array.ConstrainedCopy(_sensorBitSizes, 0, CommandBytes, 2, Math.Min(_sensorBitSizes.Length, 6));
    }

    #endregion
}
