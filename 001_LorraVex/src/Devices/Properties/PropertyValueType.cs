namespace LorraVex.Devices.Properties;

/// <summary>
/// Possible types of device properties which dicatetes to client how to parse the value.
/// </summary>
public enum PropertyValueType
{
    /// <summary>
    /// Numbering starts at 1, so 0 is not a valid value type, and Unknown follows Vector2.
    /// </summary>
    Byte = 1, SByte, Int16, UInt16, UInt32, UInt64, Int32, String, DateTime, TimeSpan, Boolean, Double, Nan, Float32, ByteStream, Float64, Int64, StringArray, Int16Array, Int32Array, FloatArray, Method, Dictionary, SensorId, PHCalibration, LoggingIntervals, ConductivityCalibration, Channel, SensorPort, Enum, EEPROMData, DateOnly, Vector2,
    Unknown
}
