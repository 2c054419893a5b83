/*
 * Declares read-only views of data read from a device. The EEPROM record holds crystal and phase
 * calibration, temperature trim, the calibration date, a serial string and per-channel entries.
 * Each channel entry pairs a group index with calibration bytes, and the shuttle info is a raw
 * byte stream. Each of the three types can be cloned and compared for equality with another of its
 * own type.
 */
using LorraVex.Common.Utilities;
using LorraVex.Sensors;
using System;
using System.Collections.Generic;

namespace LorraVex.Abstractions.Devices.Properties
{
    [ReviewLater("Rename this to follow pascal case for consistency")]
    public interface IEEPROMData : ICloneable, IEquatable<IEEPROMData>
    {
        short CrystalCalib { get; }
        DateTime CalibrationDate { get; }
        List<IEEPROMChannel> Channels { get; }
        string EEPROMSerialString { get; }
        byte[] PhaseCalib { get; }
        int TemperatureTrim { get; }
    }

    [ReviewLater("Rename this to follow pascal case for consistency")]
    public interface IEEPROMChannel : ICloneable, IEquatable<IEEPROMChannel>
    {
        int GroupIndex { get; }
        byte[] ChannelCalib { get; }
    }

    public interface IShuttleInfo : ICloneable, IEquatable<IShuttleInfo>
    {
        byte[] ShuttleInfoStream { get; }
    }
}
