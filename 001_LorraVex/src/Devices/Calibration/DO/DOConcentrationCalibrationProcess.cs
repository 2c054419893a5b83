/*
 * Runs a one- or two-point dissolved-oxygen concentration calibration and reports progress as
 * published DOCalibrationDataMessage snapshots. The constructor passes GetNewReadings to a
 * DOConcentrationCalibrationOperation as its reading callback. Each reading updates the shared
 * CurrentCalibration, joins _readings and is checked for stability while the run state is
 * Run_Started. Start records a point's reference DO and salinity. Stop switches to Run_Calibrating
 * and cycles the device through calibration mode, so the next reading captured in that state
 * becomes point one or two and yields slope and offset. SetCalibration writes these to the device,
 * using channel ordinals resolved when SensorPortName is set.
 */
using LorraVex.Firmware.Operations;
using LorraVex.Utilities;
using common = LorraVex.Common;
using sensor = LorraVex.Sensors;
using sys = System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorraVex.Logs;

namespace LorraVex.Devices.Calibration.DO
{
    public class DOConcentrationCalibrationProcess : IDOConcentrationCalibrationProcess, ICalibrationProcess
    {
        #region Private fields

        string _sensorPortName;

        private readonly Device _telnotroDevice;
        private readonly ILogger _logger;
        private readonly DOConcentrationCalibrationOperation calibrationOperation;
        private readonly List<DOCalibrationReading> _readings;
        /// <summary>
        /// Live reading shared by reference with every published message. Start fills in the
        /// reference DO and salinity, and GetNewReadings overwrites the temperature and DO values.
        /// </summary>
        private readonly DOCalibrationReading CurrentCalibration;

        /// <summary>
        /// More than this many readings must exist before the stability check runs, and the check
        /// then looks at this many of them.
        /// </summary>
        private const int _stableSampleCount = 10;
        /// <summary>
        /// Once more than this many readings exist, a run that has not stabilized is reported as
        /// READING_VALID_UNSTABLE.
        /// </summary>
        private const int _staleSampleCount = 35;
        /// <summary>
        /// Either 1 or 2. It decides which point the next captured reading fills and whether
        /// SetCalibration sends a one- or two-point calibration.
        /// </summary>
        private int _currentPoint = 1;
        /// <summary>
        /// Each point is (measured salinity-adjusted DO, reference DO, temperature), and (0,0,0)
        /// means unset.
        /// </summary>
        private sys.Tuple<double, double, double> _firstPoint;
        private sys.Tuple<double, double, double> _secondPoint;

        private DORunState _currentRunState;
        private ReadingStatus _currentReadingStatus;
        /// <summary>
        /// Only Stop and SetCalibration assign this, to Cal_Error or Cal_Complete; until then it
        /// holds the enum's default value.
        /// </summary>
        private DOCalibrationState _calibrationState;

        private float _slope;
        private float _offset;

        #endregion

        #region properties

        public string SensorPortName
        {
            get => _sensorPortName;

            // Setting the port re-resolves the temperature and DO channel ordinals on the device
            // and passes the name on to the operation.
            set
            {
                _sensorPortName = value;
                SetChannelOrdinals();
                calibrationOperation.SetSensorPortName(_sensorPortName);
            }
        }

        public int KSENSOR_ORD_TEMP { get; set; }
        public int KSENSOR_ORD_F_DO { get; set; }
        public int KSENSOR_ORD_DO { get; set; }

        #endregion

        #region public method

        public DOConcentrationCalibrationProcess(Device device, ILogger logger)
        {
            _telnotroDevice = device;
            _logger = logger;

            calibrationOperation = new DOConcentrationCalibrationOperation(device, logger, GetNewReadings);

            CurrentCalibration = new DOCalibrationReading();
            _readings = new List<DOCalibrationReading>();

            _currentRunState = DORunState.Run_Stopped;
            _currentReadingStatus = ReadingStatus.READING_IDLE;
            _firstPoint = new sys.Tuple<double, double, double>(0.0, 0.0, 0.0);
            _secondPoint = new sys.Tuple<double, double, double>(0.0, 0.0, 0.0);

            _slope = 0.0f;
            _offset = 0.0f;
        }

        /// <summary>
        /// LockChannels and UnlockChannels both start the operation call on the thread pool and
        /// return at once without keeping the task, so the caller does not observe completion or
        /// exceptions.
        /// </summary>
        public void LockChannels()
        {
            sys.Threading.Tasks.Task.Run(() => calibrationOperation.LockChannelsAndStart());
        }

        public void UnlockChannels()
        {
            sys.Threading.Tasks.Task.Run(() => calibrationOperation.UnlockChannelsAndStop());
        }

        /// <summary>
        /// Drops the second point and recalculates from the first alone, as a one-point
        /// calibration.
        /// </summary>
        public async Task Back()
        {
            _secondPoint = new sys.Tuple<double, double, double>(0.0, 0.0, 0.0);
            _currentPoint = 1;
            CalculateSlopeAndOffset();
        }

        /// <summary>
        /// Stops stability tracking, discards the gathered readings and publishes, so subscribers
        /// see a reading count of zero.
        /// </summary>
        public async Task Cancel()
        {
            await CancelReading();
            _readings.Clear();

            PublishMessage();
        }

        public Task CancelReading()
        {
            return sys.Threading.Tasks.Task.Run(() =>
            {
                _currentRunState = DORunState.Run_Stopped;
            });
        }

        public Task Next()
        {
            throw new sys.NotSupportedException();
        }

        /// <summary>
        /// Prepares a calibration point. currentPoint (1 or 2) selects which tuple the next capture
        /// fills, and expectedSalinityAdjustedDO becomes the reference DO. The salinity is sent to
        /// the operation before the run starts and the readings are cleared.
        /// </summary>
        public async Task Start(double expectedSalinityAdjustedDO, float salinity, int currentPoint)
        {
            _currentPoint = currentPoint;
            _currentReadingStatus = ReadingStatus.READING_STABILIZING;

            CurrentCalibration.Salinity = salinity;
            CurrentCalibration.ReferenceDO = expectedSalinityAdjustedDO;
            CurrentCalibration.CurrentStatus = ReadingStatus.READING_STABILIZING;

            calibrationOperation.SetSalinity(salinity);

            await Start();

            PublishMessage();
        }

        public Task Start()
        {
            return sys.Threading.Tasks.Task.Run(() =>
            {
                _currentRunState = DORunState.Run_Started;
                _readings.Clear();
            });
        }

        /// <summary>
        /// Confirms the current point. The run state becomes Run_Calibrating before the device
        /// steps, so the first reading delivered after StartReadingsRun is captured as the
        /// calibration point. If calibration mode cannot be enabled, the state is set to Cal_Error
        /// and readings are not restarted.
        /// </summary>
        public async Task Stop()
        {
            _logger.Debug("Confirming the calibration Point.");

            calibrationOperation.StopReadingsRun();

            _currentRunState = DORunState.Run_Calibrating;
            _currentReadingStatus = ReadingStatus.READING_CALIBRATING;

            PublishMessage();

            if (!await calibrationOperation.EnableCalibrationModeAsync())
            {
                _logger.Debug("After confirming calibration 123 parameter did not gave cal state on.");
                _calibrationState = DOCalibrationState.Cal_Error;
                PublishMessage();
                return;
            }
        
            await calibrationOperation.SetCalibrationSalinityParameter();
            await calibrationOperation.GetUncalibratedDOReadingAsync();
            await calibrationOperation.DisableCalibrationModeAsync();

            await calibrationOperation.StartReadingsRun();
        }
        /// <summary>
        /// Leaves the process in Run_Stopped and resets the operation's salinity to 0. While
        /// stopped, GetNewReadings keeps CurrentCalibration.Salinity unchanged.
        /// </summary>
        public void AddNewCalibrationPoint()
        {
            _currentRunState = DORunState.Run_Stopped;
            calibrationOperation.SetSalinity(0);
            PublishMessage();
        }

        /// <summary>
        /// Writes the computed calibration to the device in this order: enable calibration mode,
        /// send slope, offset and points, update calibration mode, then store the parameters and
        /// read back the calibration date. A failure in the first three steps ends in Cal_Error. A
        /// failed SetCalibrationParameters only skips the date update and still reaches
        /// Cal_Complete.
        /// </summary>
        public async Task SetCalibration()
        {
            if (!await calibrationOperation.EnableCalibrationModeAsync())
            {
                _logger.Debug("After confirming calibration 123 parameter did not gave cal state on.");
                _calibrationState = DOCalibrationState.Cal_Error;
                PublishMessage();
                return;
            }

            // Set slope and offset
            common.Models.DOConcentrationCalMeasurements calibrationParams = new common.Models.DOConcentrationCalMeasurements();
            calibrationParams.Slope = _slope;
            calibrationParams.Offset = _offset;
            calibrationParams.Ref1DO = (float)_firstPoint.Item2;
            calibrationParams.Measured1DO = (float)_firstPoint.Item1;
            calibrationParams.Temp1 = (float)_firstPoint.Item3;

            if (_currentPoint == 2)
            {
                calibrationParams.Ref2DO = (float)_secondPoint.Item2;
                calibrationParams.Measured2DO = (float)_secondPoint.Item1;
                calibrationParams.Temp2 = (float)_secondPoint.Item3;
            }

            calibrationParams.CalType = _currentPoint == 2 ? ParameterInfo.CalibrationType.TWO_POINT_DO_CONCENTRATION : ParameterInfo.CalibrationType.ONE_POINT_DO_CONCENTRATION;

            if (!await calibrationOperation.SetCalibration(calibrationParams))
            {
                _logger.Debug("Error while writing the calibration information");
                _calibrationState = DOCalibrationState.Cal_Error;
                PublishMessage();
                return;
            }

            if (await calibrationOperation.UpdateCalibrationModeAsync())
            {
                _logger.Debug("Calibration complete");
                if (await calibrationOperation.SetCalibrationParameters(calibrationParams))
                {
                    // Looks up the channel by KSENSOR_ORD_F_DO, so SensorPortName must have been
                    // set for this ordinal to refer to the freshwater DO channel.
                    sensor.DOChannel doChannel = (sensor.DOChannel)_telnotroDevice.Properties.ChannelBy((byte)KSENSOR_ORD_F_DO).Value;
                    uint hex = await calibrationOperation.GetDOCalibrationDate();
                    doChannel.RDOCalDate = hex;
                }
                _calibrationState = DOCalibrationState.Cal_Complete;
                PublishMessage();
            }
            else
            {
                _logger.Debug("After Update calibration mode Cal State was not off");
                _calibrationState = DOCalibrationState.Cal_Error;
                PublishMessage();
                return;

            }
        }
        #endregion

        #region private method

        /// <summary>
        /// Callback from the operation for each new sample. Salinity in the tuple is optional and
        /// is only copied into CurrentCalibration while the run is not stopped.
        /// </summary>
        private void GetNewReadings(object sender, (double temperature, double FreshwaterDO, double SalinityAdjustedDO, double? Salinity) e)
        {
            CurrentCalibration.Temp = e.temperature;
            CurrentCalibration.FreshwaterDO = e.FreshwaterDO;
            CurrentCalibration.SalinityAdjustedDO = e.SalinityAdjustedDO;

            if (_currentRunState != DORunState.Run_Stopped && e.Salinity.HasValue)
            {
                CurrentCalibration.Salinity = e.Salinity.Value;
            }

            // Each history entry takes the current salinity and zero for reference DO and
            // pressure. The list grows until Start or Cancel clears it.
            _readings.Add(new DOCalibrationReading(
                temp: e.temperature,
                freshwaterDO: e.FreshwaterDO,
                salinity: CurrentCalibration.Salinity,
                salinityAdjustedDO: e.SalinityAdjustedDO,
                refDO: 0.0,
                pressure: 0.0));

            // A calibrating run captures exactly one reading: it stores the point, recomputes
            // slope and offset and moves to Run_Calibrated, so later readings are not captured.
            if (_currentRunState == DORunState.Run_Calibrating)
            {
                if (_currentPoint == 1)
                {
                    _firstPoint = new sys.Tuple<double, double, double>(CurrentCalibration.SalinityAdjustedDO,CurrentCalibration.ReferenceDO , CurrentCalibration.Temp);
                }
                else
                {
                    _secondPoint = new sys.Tuple<double, double, double>(CurrentCalibration.SalinityAdjustedDO, CurrentCalibration.ReferenceDO, CurrentCalibration.Temp);
                }
                CalculateSlopeAndOffset();
                _currentRunState = DORunState.Run_Calibrated;
            }
            else if (_currentRunState == DORunState.Run_Started)
            {
                CheckIfReadingsAreStable();
            }
            PublishMessage();
        }

        /// <summary>
        /// Status rules: with 0 readings the status is idle and with 1 to 10 it is stabilizing.
        /// From 11 on it is VALID when the stability window passes, VALID_UNSTABLE once more than
        /// 35 readings exist, and otherwise still stabilizing.
        /// </summary>
        private void CheckIfReadingsAreStable()
        {
            if (_readings.Count > _stableSampleCount)
            {
                if (AreReadingsStable())
                {
                    _currentReadingStatus = ReadingStatus.READING_VALID;
                }
                else if (AreReadingsStale())
                {
                    _currentReadingStatus = ReadingStatus.READING_VALID_UNSTABLE;
                }
                else
                {
                    _currentReadingStatus = ReadingStatus.READING_STABILIZING;
                }
            }
            else if (_readings.Count > 0)
            {
                _currentReadingStatus = ReadingStatus.READING_STABILIZING;
            }
            else _currentReadingStatus = ReadingStatus.READING_IDLE;
        }

        /// <summary>
        /// Count is always above 10 here, so index is Count minus 11 and the window holds 10
        /// readings; with 15 readings it covers indices 4 to 13. The allowed spread is 0.04 for DO
        /// and 0.15 for temperature.
        /// </summary>
        private bool AreReadingsStable()
        {
            int index = _readings.Count < 11 ? 0 : _readings.Count - 11;
            return LoggerUtilities.IsDOCalibrationReadingStable(_readings.GetRange(index, _stableSampleCount), allowedDODifference:0.04f, allowedTempDifference:0.15f, false);
        }

        private bool AreReadingsStale()
        {
            return _readings.Count > _staleSampleCount;
        }
        private void SetChannelOrdinals()
        {
            var freshwaterDOChannel = _telnotroDevice.Properties.ChannelsFor(SensorPortName).
                FirstOrDefault(x => x.Value.SensorSpec.SensorType == sensor.SensorType.DOFreshwater);
            if (freshwaterDOChannel != null)
            {
                KSENSOR_ORD_F_DO = freshwaterDOChannel.Value.Ordinal;
            }

            var dOChannel = _telnotroDevice.Properties.ChannelsFor(SensorPortName).
                FirstOrDefault(x => x.Value.SensorSpec.SensorType == sensor.SensorType.DissolvedOxygen);
            if (dOChannel != null)
            {
                KSENSOR_ORD_DO = dOChannel.Value.Ordinal;
            }

            var tempChannel = _telnotroDevice.Properties.ChannelsFor(SensorPortName).
                FirstOrDefault(x => x.Value.SensorSpec.SensorType == sensor.SensorType.Temperature);
            if (tempChannel != null)
            {
                KSENSOR_ORD_TEMP = tempChannel.Value.Ordinal;
            }
        }

        /// <summary>
        /// For one point with reference DO (Item2) below 4, slope is 1 and offset is reference
        /// minus measured, so reference 3.0 and measured 2.8 give offset 0.2. For one point at 4 or
        /// above, (0,0) becomes the second point, so slope is reference divided by measured and
        /// offset is 0; 8.0 over 7.5 gives about 1.067. For two points, slope is (ref2 − ref1) /
        /// (meas2 − meas1) and offset is ref1 − slope × meas1, so (4.0, 4.2) and (8.0, 8.6) give
        /// slope 1.1 and offset −0.2.
        /// </summary>
        private void CalculateSlopeAndOffset()
        {
            _logger.Debug("Calculating Slope and Offset");
            if(_currentPoint == 1)
            {
                if(_firstPoint.Item2 < 4.0)
                {
                    _logger.Debug("One point calibration. Measured DO is less than 4mg/L");
                    _slope = 1.0f;
                    _offset = (float)(_firstPoint.Item2 - _firstPoint.Item1);
                    return;
                }
                else
                {
                    _logger.Debug("One point calibration. Measured DO is greater than 4mg/L taking 2nd point as (0,0)");
                    _secondPoint = new sys.Tuple<double, double, double>(0.0, 0.0, 0.0);
                }
            }

            _logger.Debug($"First Point = ({_firstPoint.Item1},{_firstPoint.Item2})");
            _logger.Debug($"Second Point = ({_secondPoint.Item1},{_secondPoint.Item2})");

            // Equal measured values make the divisor zero, which gives an infinite or NaN slope.
            _slope = (float)((_secondPoint.Item2 - _firstPoint.Item2) / (_secondPoint.Item1 - _firstPoint.Item1));
            _logger.Debug($"Slope is = {_slope}");

            // A second point at the origin means the line passes through (0,0), so the offset is
            // forced to zero.
            if(_secondPoint.Item1 == 0 && _secondPoint.Item2 == 0)
            {
                _offset = 0;
            }
            else
            {
                _offset = (float)(_firstPoint.Item2 - ((_slope) * (_firstPoint.Item1)));
            }
            _logger.Debug($"Offset is = {_offset}");
        }

        /// <summary>
        /// The message holds CurrentCalibration itself, not a copy, so later readings change what
        /// an earlier message's CurrentReading shows.
        /// </summary>
        private void PublishMessage()
        {
            DOCalibrationDataMessage message = new DOCalibrationDataMessage(_calibrationState, _currentRunState,
                _currentReadingStatus, CurrentCalibration, _readings.Count);

            message.Slope = _slope;
            message.Offset = _offset;
            common.Messenger.Current.Publish(message);
        }

        #endregion
    }
}
