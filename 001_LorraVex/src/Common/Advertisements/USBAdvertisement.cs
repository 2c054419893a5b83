/*
 * Describes a logger seen over USB, built from a serial number, raw bytes and a model number. The
 * constructor fills identity, battery and clock delta. Shuttle status and device type are
 * recomputed from the model number on every read.
 */
using System;
using LorraVex.Advertisements;
using LorraVex.Common.Models;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Common.Advertisements;

public class USBAdvertisement : EventArgs, IUSBAdvertisement
{
    private readonly ILogger _logger;
    private readonly byte[] rawData;
    public bool IsShuttle => ModelNumber.IsWaterProofShuttle();

    public string SerialNumber { get; private set; }
    public short ModelNumber { get; private set; }
    public bool IsUSBPowered { get; private set; }
    public bool IsUSBControlled { get; private set; }
    public bool IsLogging { get; private set; }
    public string SerialNumberInHex { get; private set; }
    public string ModelNumberInHex { get; private set; }
    public string StatusInHex { get; private set; }
    public string SensorDataInHex { get; private set; }
    public bool IsNotReadOut { get; private set; }
    public int ShuttleClockDelta { get; private set; }
    public double BatteryPercentage { get; private set; }
    public DeviceType DeviceType => ModelNumber.GetDeviceType();
    public bool IsAlarmed { get; private set; }
    public bool IsJustPowered { get; private set; }
    public byte BatteryMeasurement { get; private set; }
    public string AdvertisementPacketInHex { get; private set; }
    public USBLoggerInfo USBLoggerInfo { get; private set; }

    public USBAdvertisement(string serialNumber, byte[] rawData, short modelNumber, double? batteryPercentage = null, int shuttleClockDelta = 0, USBLoggerInfo uSBLoggerInfo = null)
    {
        // The logger comes from the global current instance rather than being passed in.
        _logger = NorsaFen.Current.Logger;
        this.rawData = rawData;
        this.SerialNumber = serialNumber;
        this.ModelNumber = modelNumber;
        // The hex form is not padded: model 26 gives "0x1A", and -1 gives "0xFFFF" because a short
        // formats as its 16-bit pattern.
        this.ModelNumberInHex = "0x" + this.ModelNumber.ToString("X");
        this.IsUSBControlled = true;
        // A missing battery reading becomes 0.
        this.BatteryPercentage = batteryPercentage.HasValue ? batteryPercentage.Value : 0;
        this.ShuttleClockDelta = shuttleClockDelta;
    }
}
