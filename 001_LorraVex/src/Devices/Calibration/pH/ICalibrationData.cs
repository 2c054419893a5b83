using LorraVex.Common.Utilities;

namespace LorraVex.Devices.Calibration.pH;

/// <summary>
/// Represents the pH calibration data.
/// </summary>
public interface ICalibrationData
{
    /// <summary>
    /// These members are read-only, so a set of calibration data is only ever built by the
    /// implementing type.
    /// </summary>
    DateTime Date { get; }

    double Slope { get; }

    double Offset { get; }

    /// <summary>
    /// This holds one entry per buffer used, and may hold fewer than three when a point was
    /// skipped.
    /// </summary>
    List<ICalibrationPoint> CalPoints { get; }
}
