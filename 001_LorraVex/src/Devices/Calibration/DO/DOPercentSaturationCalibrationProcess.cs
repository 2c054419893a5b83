/*
 * Runs a percent-saturation DO calibration on one sensor port, driven by readings that a
 * DOPercentSaturationCalibrationOperation pushes back through GetNewReadings. Start clears the
 * reading list and enters Run_Started, where each new reading is checked for stability. Stop puts
 * the device in calibration mode and sets Run_Calibrating, so the next reading is stored as the
 * first or second point. SetCalibration then writes the final parameters. Run state, reading
 * status, calibration state and the current reading are shared between these calls and the
 * callback, and changes are broadcast as DOCalibrationDataMessage. SensorPortName should be set
 * first so channel ordinals and the operation's port are known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using LorraVex.Abstractions.Devices.Calibration.DO;
using LorraVex.Common;
using LorraVex.Common.Models;
using LorraVex.Devices.Properties;
using LorraVex.Firmware.Operations;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Devices.Calibration.DO
{
    public class DOPercentSaturationCalibrationProcess : IDOPercentSaturationCalibrationProcess
    {
        private string _sensorPortName = null;
private readonly Device telnotroDevice;
private readonly ILogger _logger;
private readonly List<DOCalibrationReading> _readings;

/// <summary>
/// Holds the latest reading values rounded to two decimals, and every published message carries it.
/// </summary>
private readonly DOCalibrationReading CurrentCalibration;

/// <summary>
/// Stability is checked only once the list holds more than this many readings, and this is also the
/// length of the window checked.
/// </summary>
private const int _stableSampleCount = 10;

/// <summary>
/// Read only by AreReadingsStale, which treats more than 35 collected readings as stale.
/// </summary>
private const int _staleSampleCount = 35;

private DORunState _currentRunState;

private ReadingStatus _currentReadingStatus;

private DOCalibrationState _calibrationState;

private Tuple<double> _firstPoint;

private Tuple<double> _secondPoint;
private readonly DOPercentSaturationCalibrationOperation calibrationOperation;

public string SensorPortName
{
    get
    {
        return this._sensorPortName;
    }
    set
    {
        this._sensorPortName = value;
        // The field is assigned first because SetChannelOrdinals reads the port name back through
        // this property.
        this.SetChannelOrdinals();
        this.calibrationOperation.SetSensorPortName(this._sensorPortName);
    }
}

public int KSENSOR_ORD_TEMP { get; set; }

public int KSENSOR_ORD_F_DO { get; set; }

public int KSENSOR_ORD_DO { get; set; }

public int KSENSOR_ORD_BARO_PRESSURE { get; set; }

/// <summary>
/// A value of 1 sends the captured value to _firstPoint; any other number sends it to _secondPoint.
/// </summary>
private int _currentPoint = 1;
public DOPercentSaturationCalibrationProcess(Device device, ILogger logger)
{
    this.telnotroDevice = device;
    this._logger = logger;
    // Readings from the operation arrive on GetNewReadings as a (temperature, saturation,
    // barometric pressure) tuple.
    this.calibrationOperation = new DOPercentSaturationCalibrationOperation(device, logger, new EventHandler<(double, double, double)>(GetNewReadings));
    CurrentCalibration = new DOCalibrationReading();
    _readings = new List<DOCalibrationReading>();
    _currentRunState = DORunState.Run_Stopped;
    _currentReadingStatus = ReadingStatus.READING_IDLE;
    _firstPoint = new Tuple<double>(0);
    _secondPoint = new Tuple<double>(0);
}

public void LockChannels()
{
    // Not awaited, so the method returns before the channels are locked and a failure inside the
    // task is not seen here.
    Task.Run(calibrationOperation.LockChannelsAndStart);
}

public void UnlockChannels()
{
    Task.Run(calibrationOperation.UnlockChannelsAndStop);
}

public async Task Cancel()
{
    await CancelReading();
    // Clearing under the same lock that GetNewReadings uses keeps a reading from being added
    // mid-clear, so the message that follows reports the emptied count.
    lock (_readings)
        _readings.Clear();
    PublishMessage();
}

public Task CancelReading()
{
    return Task.Run(() =>
    {
        _currentRunState = DORunState.Run_Stopped;
    });
}

public async Task Start(double measuredDO, int currentPoint)
{
    _currentPoint = currentPoint;

    _currentReadingStatus = ReadingStatus.READING_STABILIZING;

    // Shown only until the next reading arrives, when GetNewReadings overwrites it with the
    // measured saturation.
    CurrentCalibration.FreshwaterDO = measuredDO;
    CurrentCalibration.CurrentStatus = ReadingStatus.READING_STABILIZING;

    await Start();
    PublishMessage();
}

public Task Start()
{
    return Task.Run(() =>
    {
        lock (_readings)
        {
            _currentRunState = DORunState.Run_Started;
            // Emptying the list restarts the count, so stability can only be reported after eleven
            // fresh readings.
            _readings.Clear();
        }
    });
}

public async Task Stop()
{
    _logger.Debug("Confirming the calibration Point.");
    calibrationOperation.StopReadingsRun();

    // Set after stopping the readings run and before restarting it, so the next reading
    // GetNewReadings receives is captured as the calibration point.
    _currentRunState = DORunState.Run_Calibrating;
    _currentReadingStatus = ReadingStatus.READING_CALIBRATING;

    PublishMessage();

    // If calibration mode cannot be enabled, the error is published and the readings run stays
    // stopped.
    if (!await calibrationOperation.EnableCalibrationModeAsync())
    {
        _logger.Debug("After confirming calibration 123 parameter did not gave cal state on.");
        _calibrationState = DOCalibrationState.Cal_Error;
        PublishMessage();
        return;
    }

    await calibrationOperation.GetUncalibratedDOReadingAsync();

    await calibrationOperation.DisableCalibrationModeAsync();

    // Restarts the run so readings reach GetNewReadings again and the pending capture can happen.
    calibrationOperation.StartReadingsRun();
}

public void AddNewCalibrationPoint()
{
    // Only stops the run and publishes; no point data changes here.
    _currentRunState = DORunState.Run_Stopped;
    PublishMessage();
}

public Task Next()
{
    // Saturation points are started explicitly through Start with a point number, not stepped.
    throw new NotSupportedException();
}

/// <summary>
/// Going back drops the second point, so the next captured value fills the first point again.
/// </summary>
public Task Back()
{
    _secondPoint = new Tuple<double>(0);
    _currentPoint = 1;
    return Task.CompletedTask;
}

public async Task SetCalibration(DOPercentSaturationMeasurements calibrationParams)
{
    // Works in a fixed order: enable calibration mode, write the measurements, then call
    // UpdateCalibrationModeAsync. The parameters are sent only after that last step succeeds, and
    // any failing step publishes Cal_Error and returns.
    if (!await calibrationOperation.EnableCalibrationModeAsync())
    {
        _logger.Debug("After confirming calibration 123 parameter did not gave cal state on.");
        _calibrationState = DOCalibrationState.Cal_Error;
        PublishMessage();
        return;
    }

    if (! await calibrationOperation.SetCalibration(calibrationParams))
    {
        _logger.Debug("Error while writing the calibration information");
        _calibrationState = DOCalibrationState.Cal_Error;
        PublishMessage();
        return;
    }


    if (await calibrationOperation.UpdateCalibrationModeAsync())
    {
        await calibrationOperation.SetCalibrationParameters(calibrationParams);
        _logger.Debug("Calibration complete");
        _calibrationState = DOCalibrationState.Cal_Complete;
        PublishMessage();
    }
    else
    {
        _logger.Debug("After Update calibration mode Cal State was not off");
        _calibrationState = DOCalibrationState.Cal_Error;
        PublishMessage();
    }
}


private void GetNewReadings(object sender, (double temp, double saturation, double baroPressure) e)
{
    // Rounding applies only to this displayed copy; the reading added to the list below keeps the
    // unrounded values.
    CurrentCalibration.Temp = Math.Round(e.temp, 2);
    CurrentCalibration.FreshwaterDO = Math.Round(e.saturation, 2);
    CurrentCalibration.Pressure = Math.Round(e.baroPressure, 2);

    lock (_readings)
    {
        _readings.Add(new DOCalibrationReading(e.temp, e.saturation, 0, 0, 0, e.baroPressure));

        // Only the first reading after Stop is captured. Moving to Run_Calibrated ends both
        // capture and stability checks for later readings.
        if (_currentRunState == DORunState.Run_Calibrating)
        {
            if (_currentPoint == 1)
                _firstPoint = new Tuple<double>(CurrentCalibration.FreshwaterDO);
            else
                _secondPoint = new Tuple<double>(CurrentCalibration.FreshwaterDO);

            _currentRunState = DORunState.Run_Calibrated;
        }
        else if (_currentRunState == DORunState.Run_Started)
        {
            // Stability is evaluated only while a run started by Start is active.
            CheckIfReadingsAreStable();
        }
    }

    // Published for every reading, outside the lock, whatever the run state.
    PublishMessage();
}


private void CheckIfReadingsAreStable()
{
    // Called right after an add, so the count is at least one. Readings 1 to 10 report
    // stabilizing, and from the eleventh reading on the status follows AreReadingsStable.
    if (_readings.Count > _stableSampleCount)
    {
        if (AreReadingsStable())
            _currentReadingStatus = ReadingStatus.READING_VALID;
        else
            _currentReadingStatus = ReadingStatus.READING_STABILIZING;
    }
    else if (_readings.Count > 0)
    {
        _currentReadingStatus = ReadingStatus.READING_STABILIZING;
    }
    else
    {
        _currentReadingStatus = ReadingStatus.READING_IDLE;
    }
}

private bool AreReadingsStable()
{
    // With 11 readings, first is 0 and the window covers indices 0–9. With 20 readings, first is 9
    // and the window covers indices 9–18: ten readings ending just before the newest.
    int first = _readings.Count < (_stableSampleCount + 1) ? 0 : _readings.Count - (_stableSampleCount + 1);

    return LoggerUtilities.IsDOCalibrationReadingStable(
        _readings.GetRange(first, _stableSampleCount), 0.04f, 0.15f, true);
}

private bool AreReadingsStale()
{
    return _readings.Count > _staleSampleCount;
}

private void SetChannelOrdinals()
{
    // Each ordinal takes the first channel on the port with the matching sensor type; when none
    // matches, the previous ordinal is kept.
    IDeviceProperty<IChannel> doFChannelObject = telnotroDevice.Properties.ChannelsFor(SensorPortName).FirstOrDefault(
        x => x.Value.SensorSpec.SensorType == SensorType.DOFreshwater);

    if (doFChannelObject != null)
        KSENSOR_ORD_F_DO = doFChannelObject.Value.Ordinal;


    IDeviceProperty<IChannel> doChannelObject = telnotroDevice.Properties.ChannelsFor(SensorPortName).FirstOrDefault(
        x => x.Value.SensorSpec.SensorType == SensorType.DissolvedOxygen);

    if (doChannelObject != null)
        KSENSOR_ORD_DO = doChannelObject.Value.Ordinal;


    IDeviceProperty<IChannel> tempChannelObject = telnotroDevice.Properties.ChannelsFor(SensorPortName).FirstOrDefault(
        x => x.Value.SensorSpec.SensorType == SensorType.Temperature);

    if (tempChannelObject != null)
        KSENSOR_ORD_TEMP = tempChannelObject.Value.Ordinal;


    IDeviceProperty<IChannel> baroPressureChannelObject = telnotroDevice.Properties.ChannelsFor(SensorPortName).FirstOrDefault(
        x => x.Value.SensorSpec.SensorType == SensorType.BarometricPressure);

    if (baroPressureChannelObject != null)
        KSENSOR_ORD_BARO_PRESSURE = baroPressureChannelObject.Value.Ordinal;
}

private void PublishMessage()
{
    // Reads the list count without taking the lock.
    var message = new DOCalibrationDataMessage(_calibrationState, _currentRunState, _currentReadingStatus, CurrentCalibration, _readings.Count);
    Messenger.Current.Publish(message);
}
    }
}
