/*
 * Conductivity calibration progress: values 0 to 7 name a point step, while negative values mean
 * stopped, finished or failed.
 */
namespace LorraVex.Devices.Calibration.Conductivity
{
    public enum CalibrationState
    {
        CAL_0 = 0,
        CAL_1 = 1,
        CAL_2 = 2,
        CAL_3 = 3,
        CAL_4 = 4,
        CAL_5 = 5,
        CAL_6 = 6,
        CAL_7 = 7,
        /// <summary>
        /// Negative numbers keep these end states apart from the point steps, so the two ranges
        /// never overlap.
        /// </summary>
        CAL_READY = -1,             // stopped
        CAL_COMPLETE = -2,          // Done, no errors
        CAL_ERROR = -3              // Done with error
    }
}
