/*
 * Status of one pH calibration point; POINT_STATUS_PENDING is 0 and so is the default value.
 */
namespace LorraVex.Devices.Calibration.pH;

public enum CalibrationPointStatus
{
    POINT_STATUS_PENDING,
    POINT_STATUS_STABLE,
    POINT_STATUS_UNSTABLE,
    POINT_STATUS_SKIPPED,
}
