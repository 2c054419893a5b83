namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents PAR sensor calibration information.
/// </summary>
public interface IPARCalibration : ICloneable, IEquatable<IPARCalibration>
{
    /// <summary>
    /// CalibrationDate is a uint and SerialNumber is held as a number.
    /// </summary>
    uint CalibrationDate { get; }

    float CalibrationValue { get; }

    uint SerialNumber { get; }
}
