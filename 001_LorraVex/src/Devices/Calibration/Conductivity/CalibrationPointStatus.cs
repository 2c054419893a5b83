/*
 * Outcome of one conductivity calibration point: pending, stable, unstable or skipped.
 */
namespace LorraVex.Devices.Calibration.Conductivity
{
    public enum CalibrationPointStatus
    {
        POINT_STATUS_PENDING,
        POINT_STATUS_STABLE,
        POINT_STATUS_UNSTABLE,
        POINT_STATUS_SKIPPED
    }
}
