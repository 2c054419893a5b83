/*
 * Drives a pH calibration through the buffer steps pH 7, pH 4 and pH 10 and publishes a
 * PHCalibrationDataMessage after each change. Start begins the device calibration once, marks the
 * current buffer's point pending and starts a listener whose readings arrive in AddReading. Stop
 * ends listening and saves the point if the reading status allows it. Next and Back move
 * CurrentCalibrationState between steps. Stepping forward from CAL_READY or CAL_ERROR writes the
 * CalibrationObject to the device and ends device calibration mode.
 */
using common = LorraVex.Common;
using LorraVex.Firmware;
using LorraVex.Firmware.Operations;
using LorraVex.Logs;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorraVex.Devices.Calibration.pH
{
    public class PHCalibrationProcess : ICalibrationProcess
    {
        #region Private Fields
        private readonly ILogger _logger;
        Device TelnotroDevice;

        PHCalibrationOperation pHCalOperation;
        RunState CurrentRunState;
        CalibrationState CurrentCalibrationState;
        PHCalibrationReading CurrentReading;
        List<IPHCalibrationReading> Readings;
        CalibrationObject Calibration;
        /// <summary>
        /// Set once the device calibration has been started, so repeated Start calls begin it only
        /// once and Cancel only cancels a started one. It is cleared after a successful finish or a
        /// cancel.
        /// </summary>
        bool CalibrationStarted;

        /// <summary>
        /// At least this many readings are needed before stability is judged.
        /// </summary>
        private const int kGATHERING_LENGTH = 15;
        /// <summary>
        /// Reading dictionary keys: ordinal 1 holds temperature and ordinal 2 holds millivolts.
        /// </summary>
        private const int kSENSOR_ORD_TEMP = 1;
        private const int kSENSOR_ORD_MV = 2;
        /// <summary>
        /// Beyond this many readings, an unsettled but in-range reading counts as VALID_UNSTABLE.
        /// </summary>
        private const int kSTALE_COUNT = 35;
        private const double kSTABLE_DELTA = 10.0;

        #endregion

        #region PHCalibrationProcess Constructor
        /// <summary>
        /// Starts stopped at the pH 7 step and publishes once, so listeners get an initial state.
        /// </summary>
        public PHCalibrationProcess(Device telnotroDevice, ILogger logger)
        {
            TelnotroDevice = telnotroDevice;
            _logger = logger;
            CurrentRunState = RunState.RUN_STOPPED;
            CurrentCalibrationState = CalibrationState.CAL_7;
            CurrentReading = new PHCalibrationReading();
            Readings = new List<IPHCalibrationReading>();
            Calibration = new CalibrationObject();

            pHCalOperation = new PHCalibrationOperation(telnotroDevice, AddReading, logger);

            PublishMessage();
        }
        #endregion

        #region Public Async Calibration Run Methods

        /// <summary>
        /// Stops listening and drops the readings. If the device calibration was started, it is
        /// cancelled before publishing.
        /// </summary>
        public Task Cancel()
        {
            return Task.Run(async () =>
            {
                await CancelReading();
                Readings.Clear();
                if (CalibrationStarted)
                {
                    await pHCalOperation.CancelCalibration();
                    CalibrationStarted = false;
                }
                PublishMessage();
            });
        }
        /// <summary>
        /// Each Start resets the current buffer's point to pending and clears the readings, so a
        /// rerun of the same step begins from scratch.
        /// </summary>
        public Task Start()
        { 
            return Task.Run(async () =>
            {
                if (!CalibrationStarted)
                {
                    CalibrationStarted = true;
                    await pHCalOperation.StartCalibration();
                }
                CurrentRunState = RunState.RUN_RUNNING;
                ResetCurrentCalPoint();
                Readings.Clear();
                pHCalOperation.StartListener();
                PublishMessage();
            });
        }

        /// <summary>
        /// Stopping keeps the gathered readings, and SaveCurrentCalPoint judges them to decide
        /// whether the point is kept.
        /// </summary>
        public Task Stop()
        {
            return Task.Run(async () =>
            {
                pHCalOperation.StopListener();
                CurrentRunState = RunState.RUN_STOPPED;
                SaveCurrentCalPoint();
                PublishMessage();
            });
        }

        public Task CancelReading()
        {
            return Task.Run(async () =>
            {
                pHCalOperation.StopListener();
                CurrentRunState = RunState.RUN_STOPPED;
                PublishMessage();
            });
        }

        /// <summary>
        /// Only READING_VALID and READING_VALID_UNSTABLE readings are stored, as STABLE and
        /// UNSTABLE points; any other status leaves the point unchanged, which is pending after
        /// Start. The cast to pHSolution goes by underlying value, so CAL_7, CAL_4 and CAL_10 must
        /// share their numbers with pH7, pH4 and pH10.
        /// </summary>
        async void SaveCurrentCalPoint()
        {
            ReadingStatus readingStatus = CurrentReadingStatus();
            CalibrationPointStatus calPointStatus = CalibrationPointStatus.POINT_STATUS_STABLE;
            if (readingStatus == ReadingStatus.READING_VALID)
            {
                calPointStatus = CalibrationPointStatus.POINT_STATUS_STABLE;
            }
            else if (readingStatus == ReadingStatus.READING_VALID_UNSTABLE)
            {
                calPointStatus = CalibrationPointStatus.POINT_STATUS_UNSTABLE;
            }
            else
            {
                return;
            }
            Calibration.UpdateCalibrationPoint(CurrentReading.TempC, CurrentReading.Mv,
                CurrentReading.BufferPH, calPointStatus, (pHSolution)CurrentCalibrationState);
            Calibration.UpdateSlopeOffset();
        }

        async void ResetCurrentCalPoint()
        {
            Calibration.UpdateCalibrationPoint(0.0, 0.0, 0.0,
                CalibrationPointStatus.POINT_STATUS_PENDING, (pHSolution)CurrentCalibrationState);
        }
        #endregion

        #region Public Async Calibration State Methods

        public Task Next()
        {
            return Task.Run(async () =>
            {
                CalibrationStateStep(true);
            });
        }

        public Task Back()
        {
            return Task.Run(() =>
            {
                try
                {
                    CalibrationStateStep(false);
                }
                catch (Exception e)
                {
                    _logger.Error(e.ToString());
                }
            });
        }

        /// <summary>
        /// Going forward, CAL_7 advances only once the pH 7 point is valid, and CAL_4 marks a
        /// pending pH 4 point skipped and always advances. CAL_10 skips a pending pH 10 point only
        /// if two points are already accepted, and advances to CAL_READY only when the calibration
        /// is valid, otherwise staying put. Going back moves one buffer back, CAL_7 stays put, and
        /// CAL_READY or CAL_ERROR returns to CAL_10. Any other state is ignored without publishing.
        /// </summary>
        private void CalibrationStateStep(bool isForward)
        {
            switch (CurrentCalibrationState) {
                case CalibrationState.CAL_7:
                    if (Calibration.IsOffsetValid())
                    {
                        CurrentCalibrationState = isForward ? CalibrationState.CAL_4 : CalibrationState.CAL_7;
                    }
                    PublishMessage();
                    break;
                case CalibrationState.CAL_4:
                    if (isForward)
                    {
                        if (Calibration.IsPointPending(pHSolution.pH4))
                        {
                            Calibration.SkipPoint(pHSolution.pH4);
                        }
                        CurrentCalibrationState = CalibrationState.CAL_10;
                    }
                    else
                    {
                        CurrentCalibrationState = CalibrationState.CAL_7;
                    }
                    PublishMessage();
                    break;

                case CalibrationState.CAL_10:
                    if (isForward)
                    {
                        if (Calibration.IsValid())
                        {
                            if (Calibration.IsPointPending(pHSolution.pH10))
                            {
                                Calibration.SkipPoint(pHSolution.pH10);
                            }
                        }
                        if (Calibration.IsValid())
                        {
                            CurrentCalibrationState = CalibrationState.CAL_READY;
                        }
                    }
                    else
                    {
                        CurrentCalibrationState = CalibrationState.CAL_4;
                    }
                    PublishMessage();
                    break;

                case CalibrationState.CAL_ERROR:
                case CalibrationState.CAL_READY:
                    if (isForward)
                    {
                        // FinishCalibration is async void, so Next's task completes before the
                        // device writes finish. The outcome arrives as CAL_COMPLETE or CAL_ERROR
                        // in a published message.
                        FinishCalibration();
                    }
                    else
                    {
                        CurrentCalibrationState = CalibrationState.CAL_10;
                        PublishMessage();
                    }
                    break;
            }
        }

        /// <summary>
        /// Stamps the calibration with the current UTC time, writes it, then stops device
        /// calibration. Either failure leaves CalibrationStarted set and publishes CAL_ERROR, from
        /// which Next tries again.
        /// </summary>
        private async void FinishCalibration()
        {
            Calibration.UpdateDate(DateTime.Now.ToUniversalTime());
            if (!await pHCalOperation.SetCalibration(Calibration))
            {
                CurrentCalibrationState = CalibrationState.CAL_ERROR;
                PublishMessage();
             
                return;
            }
            if (!await pHCalOperation.StopCalibration())
            {
                CurrentCalibrationState = CalibrationState.CAL_ERROR;
                PublishMessage();

                return;
            }
            CalibrationStarted = false;
            CurrentCalibrationState = CalibrationState.CAL_COMPLETE;
            PublishMessage();
        }
        #endregion

        #region Read Calibration Readings

        /// <summary>
        /// Called by the operation for each sample, with values keyed by channel ordinal. Buffer pH
        /// is computed from mV and temperature. A missing key throws, is logged, and the sample is
        /// dropped.
        /// </summary>
        private void AddReading(object obj, Dictionary<int, double> reading)
        {
            try
            {
                double temp = reading[kSENSOR_ORD_TEMP];
                double mv = reading[kSENSOR_ORD_MV];
                double bufferpH = LoggerUtilities.BufferpH(mv, temp);
 
                // save constructed reading
                CurrentReading = new PHCalibrationReading(temp, mv, bufferpH);
                Readings.Add(CurrentReading);
                PublishMessage();
            }
            catch (Exception e)
            {
                _logger.Error("PHCalibration.AddReadings : Exception Caught on " + e.Message);
            }
        }
        #endregion

        #region Private/Internal Methods

        private void PublishMessage()
        {
            PHCalibrationDataMessage message = new PHCalibrationDataMessage(CurrentRunState,
                        CurrentCalibrationState, CurrentReadingStatus(), CurrentReading, Calibration);
            common.Messenger.Current.Publish(message);
        }

        /// <summary>
        /// With fewer than 15 readings, the status is IDLE when there are none and STABILIZING
        /// otherwise. From 15 on, a stable window or more than 35 readings gives VALID or
        /// VALID_UNSTABLE when the latest mV is acceptable for the current buffer step, and INVALID
        /// when it is not. Otherwise the status stays STABILIZING.
        /// </summary>
        ReadingStatus CurrentReadingStatus()
        {
            if (Readings.Count >= kGATHERING_LENGTH)
            {
                if (IsReadingsStable())
                {
                    if (LoggerUtilities.IsCalibrationReadingValid(CurrentReading.Mv, CurrentCalibrationState))
                    {
                        return ReadingStatus.READING_VALID;
                    }
                    return ReadingStatus.READING_INVALID;
                }
                else if (IsReadingsStale())
                {
                    if (LoggerUtilities.IsCalibrationReadingValid(CurrentReading.Mv, CurrentCalibrationState))
                    {
                        return ReadingStatus.READING_VALID_UNSTABLE;
                    }
                    return ReadingStatus.READING_INVALID;
                }
                return ReadingStatus.READING_STABILIZING;
            }
            else if (Readings.Count > 0)
            {
                return ReadingStatus.READING_STABILIZING;
            }

            return ReadingStatus.READING_IDLE;
        }

        /// <summary>
        /// The window holds 10 readings starting 11 from the end, so the newest is left out; with
        /// 15 readings it spans indices 4 to 13.
        /// </summary>
        bool IsReadingsStable()
        {
            return LoggerUtilities.IsCalibrationReadingsStable(Readings.GetRange(Readings.Count - 11, kGATHERING_LENGTH - 5));
        }

        bool IsReadingsStale()
        {
            return Readings.Count > kSTALE_COUNT;
        }

        #endregion
    }
}
