namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents sensor calibration point data structure.
/// </summary>
public interface IConductivityCalibrationPoint : ICloneable, IEquatable<IConductivityCalibrationPoint>
{
    /// <summary>
    /// Gets the sensor calibration points temperature. This is used for temperature compensation.
    /// Set to 0 for OEM calibration. R12P sensor only.
    /// </summary>
    float Temperature { get; }

    /// <summary>
    /// Gets the lower calibration point reference conductivity in uS/cm at 25 deg C.
    /// </summary>
    float ReferenceConductivity { get; }

    /// <summary>
    /// Gets the measured conductivity with the conductivity solution in uS/cm.
    /// </summary>
    float MeasuredConductivity { get; }

    /// <summary>
    /// Gets the self compensatory measured conductivity.
    /// </summary>
    float SCMeasuredConductivity { get; }

    /// <summary>
    /// Gets the self compensatory reference conductivity.
    /// </summary>
    float SCReferenceConductivity { get; }
}
