namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents sensor calibration data structure.
/// </summary>
public interface IConductivityCalibration : ICloneable, IEquatable<IConductivityCalibration>
{
    /// <summary>
    /// Gets the sensor calibration date in Unix time.
    /// </summary>
    uint CalibrationDate { get; }

    /// <summary>
    /// Gets an array of sensor calibration points.
    /// </summary>
    List<IConductivityCalibrationPoint> Points { get; }
}
