using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements the <see cref="IConductivityCalibration"/> interface.
/// </summary>
public class ConductivityCalibration : IConductivityCalibration
{
  /// <inheritdoc/>
  public uint CalibrationDate { get; set; }
  /// <inheritdoc/>
  public List<IConductivityCalibrationPoint> Points { get; set; }
  /// <inheritdoc/>
  public object Clone()
  {
    return new ConductivityCalibration
    {
      CalibrationDate = CalibrationDate,
      Points = Points == null ? null : new List<IConductivityCalibrationPoint>(Points)
    };
  }
  /// <summary>
  /// Compares this conductivity calibration to another object.
  /// </summary>
  /// <param name="other">The other object.</param>
  /// <returns>True if equal, False otherwise.</returns>
  public bool Equals(IConductivityCalibration other)
  {
    // Both other and Points must not be null, since both are dereferenced here.
    return
      CalibrationDate == other.CalibrationDate &&
      other.Points != null && Points.SequenceEqual(other.Points);
  }
  /// <inheritdoc/>
  public override bool Equals(object obj)
  {
    // Null and implementations other than ConductivityCalibration give false, even when their
    // content is equal.
    if (obj is ConductivityCalibration other)
    {
      return Equals(other);
    }
    return false;
  }
}
