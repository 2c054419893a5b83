/*
 * Declares the async store for conductivity calibrations. A calibration is saved whole, read back
 * by sensor serial number, and removed either whole or one point at a time.
 */
using NordeTor.UI.Models.Database;
using System.Threading.Tasks;

namespace NordeTor.UI.Services.DatabaseService;

/// <summary>
/// Keeps conductivity calibrations and their points per sensor.
/// </summary>
public interface IConductivityCalibrationService
{
    Task AddOrUpdateConductivityCalibration(ConductivityCalibrationModel conductivityCalibration);

    Task<ConductivityCalibrationModel> GetConductivityCalibration(uint sensorSN);

    Task<bool> RemoveCalibration(ConductivityCalibrationModel conductivityCalibration);

    Task<bool> RemoveCalibrationPoint(ConductivityCalibrationPointInfoModel calibrationPoint);
}
