/*
 * Buffer solution kinds for calibration points and buffers: pH 7, 4, 10, or Unknown.
 */
namespace LorraVex.Devices.Calibration.pH;

public enum pHSolution
{
    pH7,
    pH4,
    pH10,
    Unknown
}
