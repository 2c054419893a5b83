/*
 * Declares a reduced advertisement view. Every member matches one of IAdvertisement's in both name
 * and type. It does not inherit from that interface, so a class must implement each interface
 * separately to satisfy both.
 */
namespace LorraVex.Advertisements
{
    using LorraVex.Devices.Properties;
    
    public interface IUSBAdvertisement
    {
        bool IsShuttle { get; }

        string SerialNumber { get; }

        short ModelNumber { get; }

        bool IsUSBPowered { get; }

        bool IsUSBControlled { get; }

        bool IsLogging { get; }

        string SerialNumberInHex { get; }

        string ModelNumberInHex { get; }

        string StatusInHex { get; }

        string SensorDataInHex { get; }

        bool IsNotReadOut { get; }

        int ShuttleClockDelta { get; }

        double BatteryPercentage { get; }

        DeviceType DeviceType { get; }

        bool IsAlarmed { get; }

        bool IsJustPowered { get; }

        byte BatteryMeasurement { get; }

        string AdvertisementPacketInHex { get; }
    }
}
