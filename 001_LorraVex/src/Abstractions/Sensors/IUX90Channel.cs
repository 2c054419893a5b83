/*
 * Declares the contract for a UX90 channel and the enums that classify serial and UX90 channel
 * kinds. The channel is an IChannel that can be cloned and compared for equality with any IChannel
 * or another UX90 channel. Names, bit size, offset and channel type are read-only, while the event
 * value, scaling, pulse and unit settings can be set.
 */
namespace LorraVex.Abstractions.Sensors
{
    using System;
    using LorraVex.Sensors;

    public interface IUX90Channel : IChannel, ICloneable, IEquatable<IChannel>, IEquatable<IUX90Channel>
    {
        string ChannelEventName { get; }

        string ChannelClosedName { get; }

        int ChannelBitSize { get; }

        string ChannelOpenName { get; }

        UX90ChannelType UX90ChannelType { get; }

        int Offset { get; }

        int FirstEventIndex { get; }
        /// <summary>
        /// FirstEventIndex has no setter, so this method is the only way the interface offers to
        /// change it.
        /// </summary>
        void SetFirstEventIndex(int firstEventIndex);

        float EventValue { get; set; }

        float LCDScale { get; set; }

        bool IsChannelScalingSelectorSelected { get; set; }

        float MaxPulseFrequency { get; set; }
        short LockOutTime { get; set; }

        int ScalingRange { get; set; }
        byte ScalingSelector { get; set; }

        string ChannelUnit { get; set; }

        int CalibrationOption { get; }

    }

    /// <summary>
    /// Values start at 1, so a field left at its default of 0 matches none of the named kinds.
    /// </summary>
    public enum SerialChannelType
    {
        Pressure = 1,
        LeafWetness = 2,
        PAR = 3,
        SolarRadiation = 4,
        Pulse = 5,
        Rain = 6,
        Temperature = 7,
        RH = 8,
        SoilMoisture = 9,
        WindDirection = 10,
        External = 11
    }

    /// <summary>
    /// Values start at 4, so casting a raw number below 4 yields an unnamed enum value rather than
    /// Pulse.
    /// </summary>
    public enum UX90ChannelType
    {
        Pulse = 4,
        State = 5,
        Event = 6,
        Runtime = 7,
        Unknown = 8,
        /// <summary>
        /// State inputs by their labels, and the other channel kinds the UI tells apart. No file
        /// gives their values: the next free ones are assigned.
        /// </summary>
        OffOn = 9,
        OpenClosed = 10,
        LowHigh = 11,
        AnalogCurrentHoboUA001Closed = 12,
        Concentration = 13,
        Cyclots = 14,
        DIIN = 15,
        SWITCH = 16
    }
}
