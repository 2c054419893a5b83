/*
 * Extends a calibration process with the steps of a DO percent-saturation calibration: start a
 * point from a measured DO value and a point index, lock or unlock channels, add points, and apply
 * a measurement set.
 */
using LorraVex.Common.Models;
using LorraVex.Devices.Calibration;
using System.Threading.Tasks;

namespace LorraVex.Abstractions.Devices.Calibration.DO
{
    public interface IDOPercentSaturationCalibrationProcess : ICalibrationProcess
    {
        string SensorPortName { get; }
        int KSENSOR_ORD_F_DO { get; }
        Task Start(double measuredDO, int currentPoint);

        void LockChannels();

        void UnlockChannels();

        void AddNewCalibrationPoint();

        Task SetCalibration(DOPercentSaturationMeasurements calibrationParams);
    }

}
