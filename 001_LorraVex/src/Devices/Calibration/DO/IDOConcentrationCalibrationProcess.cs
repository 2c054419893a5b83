using System.Threading.Tasks;
namespace LorraVex.Devices.Calibration.DO
{
    /// <summary>
    /// Calibraiton interface for Dissolved Oxygent sensor DO-MX504
    /// </summary>
    public interface IDOConcentrationCalibrationProcess : ICalibrationProcess
    {
        /// <summary>
        /// Sensor port which this calibration is targeting for.
        /// Dissolved Oxygen sensor requires 2 ports
        /// </summary>
        string SensorPortName { get; }

        /// <summary>
        /// Starts the calibration process
        /// </summary>
        /// <param name="expectedSalinityAdjustedDO">Expected mg/L of dissolved oxygen after salinity adjustment</param>
        /// <param name="salinity">Salinity</param>
        /// <param name="currentPoint">current point</param>
        /// <returns></returns>
        Task Start(double expectedSalinityAdjustedDO, float salinity, int currentPoint);

        /// <summary>
        /// Locks the DO percentage and DO concentration channels and does not report any previously unreported or uncollected data
        /// </summary>
        void LockChannels();

        /// <summary>
        /// Unlocks the DO percentage and DO concentration channels
        /// </summary>
        void UnlockChannels();

        /// <summary>
        /// Whenever required, this can be used to collected  a new point.
        /// </summary>
        void AddNewCalibrationPoint();

        /// <summary>
        /// Sets the calibration points for the sensor
        /// </summary>
        /// <returns></returns>
        Task SetCalibration();
    }
}
