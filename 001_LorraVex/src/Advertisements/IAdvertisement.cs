/*
 * Describes a decoded device advertisement: status flags for logging, alarms, USB power and
 * gateway state, plus serial and model identity, battery reading, signal strength and a hex
 * rendering of each packet section. NetworkStatus is a method, while every other member is a
 * read-only property.
 */
namespace LorraVex.Advertisements
{
    using LorraVex.Common.Models;
    using LorraVex.Devices.Properties;
    using LorraVex.Devices.States;

    public interface IAdvertisement
    {
        bool IsInRecoveryMode { get; }

        bool IsAnalog { get; }

        bool IsGateway { get; }

        bool IsShuttle { get; }

        string SerialNumber { get; }

        short ModelNumber { get; }

        bool IsStoppedWithNoRestart { get; }

        bool IsPasswordLocked { get; }

        bool IsAlarmed { get; }

        bool IsUSBPowered { get; }

        bool IsUSBControlled { get; }

        bool IsJustPowered { get; }

        bool IsLogging { get; }

        bool IsAwaitingDelayedStart { get; }

        bool IsAwaitingPushButtonStart { get; }

        bool IsNotReadOut { get; }

        bool IsGatewayConfigured { get; }

        bool IsGatewayRunning { get; }

        bool ButtonPressedRecently { get; }

        GatewayNetworkStatus NetworkStatus();


        /// <summary>
        /// The raw battery byte is exposed next to the percentage, and the interface leaves the
        /// conversion between them to the implementer.
        /// </summary>
        byte BatteryMeasurement { get; }

        double BatteryPercentage { get; }

        byte PacketRevision { get; }

        /// <summary>
        /// Despite its Get prefix this is a property, so callers read it without parentheses.
        /// </summary>
        int GetGatewayConfigId { get; }


        string PacketRevisionInHex { get; }

        string SerialNumberInHex { get; }

        string ModelNumberInHex { get; }

        string FlagsInHex { get; }

        string AlarmsInHex { get; }

        string StatusInHex { get; }

        string SensorDataInHex { get; }

        string AdvertisementPacketInHex { get; }

        short Rssi { get; }

        int ShuttleClockDelta { get; }

        USBLoggerInfo USBLoggerInfo { get; }

        DeviceType DeviceType { get; }
    }
}
