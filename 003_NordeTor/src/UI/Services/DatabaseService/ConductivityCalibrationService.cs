/*
 * Stores, loads and deletes conductivity calibrations and their calibration points in SQLite
 * through two repositories. One repository holds calibration records and is used only through its
 * WithChildren calls; the other holds single point records. Every method catches exceptions and
 * logs them with the method name. Failures therefore reach callers only as a null result, a false
 * result or, for the save, no sign at all.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace NordeTor.UI.Services.DatabaseService;

public class ConductivityCalibrationService : IConductivityCalibrationService
{
    private readonly ISqliteRepository<ConductivityCalibrationModel> _calibrationRepository;
    /// <summary>
    /// Used only by RemoveCalibrationPoint, which deletes one point record on its own rather than
    /// through its parent calibration.
    /// </summary>
    private readonly ISqliteRepository<ConductivityCalibrationPointInfoModel> _calibrationPointRepository;
    public ConductivityCalibrationService(ISqliteRepository<ConductivityCalibrationModel> calibrationRepository, ISqliteRepository<ConductivityCalibrationPointInfoModel> calibrationPointRepository)
    {
        _calibrationRepository = calibrationRepository;
        _calibrationPointRepository = calibrationPointRepository; 
    }
    /// <summary>
    /// Add or update conductivity calibration
    /// </summary>
    public async Task AddOrUpdateConductivityCalibration(ConductivityCalibrationModel conductivityCalibration)
    {
        try
        {
            // An exception here is logged and swallowed, so the caller cannot tell a failed save
            // from a successful one.
            await _calibrationRepository.AddOrUpdateRecordWithChildren(conductivityCalibration);
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, "Exception Caught in AddOrUpdateConductivityCalibration = " + ex.Message, ex.StackTrace, nameof(AddOrUpdateConductivityCalibration));
        }
    }
    /// <summary>
    /// Gets the conductivity calibration by sensor sn.
    /// </summary>
    /// <returns>The conductivity calibration by sensor sn.</returns>
    /// <param name="sensorSN">Sensor sn.</param>
    public async Task<ConductivityCalibrationModel> GetConductivityCalibration(uint sensorSN)
    {
        try
        {
            // Matches on serial number alone; if several calibrations share it, the first record
            // returned is the one used.
            var calibration = await _calibrationRepository.FindRecordsWithChildren(x =>
                x.SensorSerialNumber == sensorSN);
            // An empty result makes First throw. The catch below then logs and returns null, so
            // null means either no calibration for this serial number or a failed query.
            return calibration?.First();
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this,
                "Exception Caught in GetConductivityCalibration = " + ex.Message, ex.StackTrace, nameof(GetConductivityCalibration));
            return null;
        }
    }
    public async Task<bool> RemoveCalibration(ConductivityCalibrationModel conductivityCalibration)
    {
        try
        {
            await _calibrationRepository.DeleteRecordWithChildren(conductivityCalibration);
            // true only means the delete call did not throw.
            return true;
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this,
                "Exception Caught in RemoveCalibration = " + ex.Message, ex.StackTrace, nameof(RemoveCalibration));
            return false;
        }
    }

    public async Task<bool> RemoveCalibrationPoint(ConductivityCalibrationPointInfoModel calibrationPoint)
    {
        try
        {
            // Passes on the repository's own result, so false can come from the repository as well
            // as from a caught exception.
            return await _calibrationPointRepository.DeleteRecord(calibrationPoint);
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this,
                "Exception Caught in RemoveCalibrationPoint = " + ex.Message, ex.StackTrace, nameof(RemoveCalibrationPoint));
            return false;
        }
    }
}
