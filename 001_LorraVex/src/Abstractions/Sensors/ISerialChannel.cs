/*
 * Declares two channel shapes built on IChannel. The serial channel exposes its descriptive and
 * scaling fields, such as dates, unit and property strings, design limits, sample bits and
 * parameter maps. The UX120 channel adds an optional calibration multiplier, statistics and a
 * register gain.
 */
using LorraVex.Sensors;
using System;

namespace LorraVex.Abstractions.Sensors
{
    /// <summary>
    /// Equatable to both IChannel and ISerialChannel, so it can be compared with a channel typed
    /// either way.
    /// </summary>
    public interface ISerialChannel : IChannel, ICloneable, IEquatable<IChannel>, IEquatable<ISerialChannel>
    {
        byte ObusBehavior { get; }
        byte ObusRevision { get; }
        DateOnly CreationDate { get; }
        DateOnly ModificationDate { get; }
        byte PreConverter { get; }
        string PropertyString { get; }
        string UnitString { get; }
        System.Numerics.Vector2 DesignLimits { get; }
        string ProductPart { get; }
        string ProductName { get; }
        byte SubSensorNumber { get; }
        byte SampleBits { get; }
        int LxLinear { get; }
        int ParamBytes { get; }
        float Param0Map { get; }
        float Param1Map { get; }
        int SerialNumber { get; }

        SerialChannelType SerialChannelType
        {
            get; 
        }
    }

    public interface IUX120Channel : IChannel, ICloneable, IEquatable<IChannel>
    {
        float? CalibMultiplier { get; }
        short Statistics { get; }
        byte RegisterGain { get; }
    }
}
