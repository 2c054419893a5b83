/*
 * Tracks pH calibration progress: buffer steps take indexes 0 to 2 in the order pH 7, 4, 10, while
 * the other states take negative values.
 */
namespace LorraVex.Devices.Calibration.pH;

#pragma warning disable SA1602 // Enumeration items should be documented
/// <summary>
/// Represents the pH calibration state.
/// </summary>
public enum CalibrationState
{
    CAL_7 = 0,
    CAL_4 = 1,
    CAL_10 = 2,
    CAL_READY = -1,
    CAL_COMPLETE = -2,
    CAL_ERROR = -3
}
#pragma warning restore SA1602 // Enumeration items should be documented
