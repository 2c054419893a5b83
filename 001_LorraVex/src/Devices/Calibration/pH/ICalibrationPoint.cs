using LorraVex.Common.Utilities;

namespace LorraVex.Devices.Calibration.pH;

/// <summary>
/// Represents a single calibration point.
/// </summary>
public interface ICalibrationPoint
{
    /// <summary>
    /// A point ties a raw reading to the buffer it was taken in and to its stability outcome.
    /// </summary>
    IPHCalibrationReading Reading { get; }

    CalibrationPointStatus Status { get; }

    pHSolution Type { get; }

    /// <summary>
    /// Decides whether this point may count toward the slope and offset.
    /// </summary>
    public bool IsValid();
}
