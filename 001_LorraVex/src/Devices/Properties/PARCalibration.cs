namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IPARCalibration"/>: a PAR sensor calibration constant.
/// </summary>
public class PARCalibration : IPARCalibration
{
    public uint CalibrationDate { get; set; }

    public float CalibrationValue { get; set; }

    public uint SerialNumber { get; set; }

    /// <summary>
    /// True when the sensor holds only the value calibrated at the factory.
    /// </summary>
    public bool HasOnlyFactoryCalibratedValue { get; set; }

    public object Clone() => MemberwiseClone();

    public bool Equals(IPARCalibration other)
    {
        return other != null
            && CalibrationDate == other.CalibrationDate
            && CalibrationValue.Equals(other.CalibrationValue)
            && SerialNumber == other.SerialNumber;
    }
}
