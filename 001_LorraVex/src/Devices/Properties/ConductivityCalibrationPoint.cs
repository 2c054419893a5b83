namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IConductivityCalibrationPoint"/> interface.
/// </summary>
public class ConductivityCalibrationPoint : IConductivityCalibrationPoint
{
  /// <inheritdoc/>
  public float Temperature { get; set; }
  /// <inheritdoc/>
  public float ReferenceConductivity { get; set; }
  /// <inheritdoc/>
  public float MeasuredConductivity { get; set; }
  /// <inheritdoc/>
  public float SCMeasuredConductivity { get; set; }
  /// <inheritdoc/>
  public float SCReferenceConductivity { get; set; }
  /// <inheritdoc/>
  public object Clone()
  {
    // All five values are floats, so the copy shares no state with this point.
    return new ConductivityCalibrationPoint()
    {
      Temperature = Temperature,
      SCMeasuredConductivity = SCMeasuredConductivity,
      SCReferenceConductivity = SCReferenceConductivity,
      ReferenceConductivity = ReferenceConductivity,
      MeasuredConductivity = MeasuredConductivity
    };
  }
  /// <summary>
  /// Compares this conductivity calibration to another object.
  /// </summary>
  /// <param name="other">The other object.</param>
  /// <returns>True if equal, False otherwise.</returns>
  public bool Equals(IConductivityCalibrationPoint other)
  {
    // Fields are compared with exact float equality, so a point holding NaN never equals anything,
    // not even itself. The other argument must not be null.
    return
      Temperature == other.Temperature &&
      SCMeasuredConductivity == other.SCMeasuredConductivity &&
      SCReferenceConductivity == other.SCReferenceConductivity &&
      ReferenceConductivity == other.ReferenceConductivity &&
      MeasuredConductivity == other.MeasuredConductivity;
  }
  /// <inheritdoc/>
  public override bool Equals(object obj)
  {
    // Only ConductivityCalibrationPoint instances can match, so null and other interface
    // implementations give false.
    if (obj is ConductivityCalibrationPoint other)
    {
      return Equals(other);
    }
    return false;
  }
}
