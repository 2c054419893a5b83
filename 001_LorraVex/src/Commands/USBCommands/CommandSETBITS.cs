using System;
using LightInject;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// Sets the bit-size of various channel sensors that are recorded in a given interval.
/// </summary>
public class CommandSETBITS : UsbCommand
{
    /// <summary>
    /// Holds the individual sensor bit-sizes
    /// </summary>
    private readonly byte[] _sensorBitSizes;

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandSETBITS"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="sensorBitSizes">An array of each of the sensor sizes</param>
    /// <param name="isUSBPhoenix">Indicates whether logger is a USB or USB Phoenix logger</param>
    public CommandSETBITS(ILogger logger, byte[] sensorBitSizes, bool isUSBPhoenix = false) : base(logger, 0x05, 0x0A)
    {
        CommandName = "CommandSETBITS";
        _sensorBitSizes = sensorBitSizes;
        _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // At most six bit sizes fit into bytes 2 to 7, and any extra are dropped. A null array
        // throws.
        Array.ConstrainedCopy(_sensorBitSizes, 0, CommandBytes, 2, Math.Min(_sensorBitSizes.Length, 6));
    }

    #endregion
}
