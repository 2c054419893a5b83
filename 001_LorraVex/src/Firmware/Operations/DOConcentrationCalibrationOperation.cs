/*
 * Runs a dissolved-oxygen concentration calibration on a device while streaming live readings to a
 * handler supplied by the caller. Starting the operation locks channels through the base class and
 * launches a self-rescheduling loop. Each pass of the loop sends a dynamic-read command, takes the
 * DO and temperature channel values, adjusts DO for the set salinity and raises the reading event.
 * Stopping clears the running flag and cancels the shared token source, which ends the loop after
 * its current pass. The calibration writers stop readings first, then send two SetParams
 * dictionaries serialized for the DO channel, and return false at the first failed status or
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Common;
using LorraVex.Commands;
using LorraVex.Common.Models;
using LorraVex.Devices;
using LorraVex.Firmware.Operations;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Firmware.Operations
{
    public class DOConcentrationCalibrationOperation : DOCalibrationOperation
    {
        /// <summary>
        /// Checked at the start of every loop pass and again in its finally block; StopReadingsRun
        /// clears it so no further pass is scheduled.
        /// </summary>
        private bool _isNormalReadingsRunning = false;
        /// <summary>
        /// Tuple order is temperature, raw DO, salinity-adjusted DO, then the optional percent
        /// value, which the uncalibrated read path always leaves null.
        /// </summary>
        private event EventHandler<(double temperature, double rawdo, double saldo, double? PercentDo)> _onNewReading;
        /// <summary>
        /// Used both in the live salinity adjustment and as the RDOCalSalinity value written by
        /// SetCalibration; stays 0 until SetSalinity is called.
        /// </summary>
        private float _salinity;
        /// <summary>
        /// Replaced on each StartReadingsRun; each loop pass captures the instance current at its
        /// start.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public DOConcentrationCalibrationOperation(Device device, ILogger logger, EventHandler<(double, double, double, double?)> newReadings) : base(device, logger)
        {
            // The supplied handler becomes the event's only initial subscriber; a null handler is
            // tolerated because every raise uses ?.Invoke.
            _onNewReading = newReadings;
        }

        public void SetSalinity(float salinity)
        {
            _salinity = salinity;
        }

        /// <summary>
        /// The base locking is awaited before the loop starts. The loop is started without
        /// awaiting, so this returns true at once whatever the base call returned.
        /// </summary>
        public override async Task<bool> LockChannelsAndStart()
        {
            await base.LockChannelsAndStart();

            _ = Task.Run(StartReadingsRun);

            return true;
        }

        public override async Task<bool> UnlockChannelsAndStop()
        {
            // The base unlock runs first and readings stop afterwards, so a pass already in flight
            // can still raise one more reading.
            await base.UnlockChannelsAndStop();
            StopReadingsRun();
            return true;
        }

        /// <summary>
        /// Performs one pass of the reading loop. Instead of looping, the finally block schedules
        /// the next pass on the thread pool, so success, a failed status and an exception all
        /// continue the loop unless a stop was requested. The token source is captured in cts so
        /// the finally check uses this run's token even if the field is replaced.
        /// </summary>
        private async Task RunNormalReadingsAsync()
        {
            CommandDYNAMICREAD command = null;
            var cts = _cancellationTokenSource;

            try
            {
                if (!_isNormalReadingsRunning) return;

                if (_cancellationTokenSource.Token.IsCancellationRequested) return;

                // Runs before every command, so consecutive passes are spaced by this base-class
                // delay instead of issuing reads back to back.
                await BufferDelayForCommandAsync(5, _cancellationTokenSource);

                // A fresh command is built on every pass for the device's model number.
                command = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);

                var commandResponse =
                    await _onsetDevice.ExecuteCommand(command, _cancellationTokenSource.Token);

                // A null response or a non-OK status only logs and returns; finally still
                // schedules the next pass, so the loop retries.
                if (commandResponse is null || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Error("Failed DynRead Command while running normal readings. " + commandResponse?.CommandStatus);
                    return;
                }

                // Checked again after the command returns, so no reading is raised when a stop was
                // requested while the command was running.
                if (_cancellationTokenSource.Token.IsCancellationRequested) return;

                // First throws when no measurement carries the DO or temperature ordinal; the
                // catch logs it and the loop carries on.
                var DOReading = command.ChannelMeasurements.First(x => x.ChannelOrdinal == _freshwaterDOChannelOrdinal).ChannelMeasurement;

                var tempReading = command.ChannelMeasurements.First(x => x.ChannelOrdinal == _tempChanOrdinal).ChannelMeasurement;

                double SalDo = CalculateSalinityAdjustedDO(DOReading, tempReading, _salinity);

                // The percent value is optional: FirstOrDefault with ?. yields null when no
                // measurement has this SID, instead of throwing.
                var PercentDoReading = command.ChannelMeasurements.FirstOrDefault(x => x.ChannelSID == 259)?.ChannelMeasurement;

                _onNewReading?.Invoke(this, (tempReading, DOReading, SalDo, PercentDoReading));

                command = null;
            }
            catch (OperationCanceledException)
            {
                _logger.Debug("Operation Cancelled");
            }
            catch (Exception e)
            {
                _logger.Error($"Caught Exception While running Readings - {e.StackTrace}");
            }
            finally
            {
                // Reschedules only while the flag is set and this run's token is not cancelled;
                // the lambda checks cancellation again when the task actually starts.
                if (_isNormalReadingsRunning && !cts.IsCancellationRequested)
                {
                    _ = Task.Run(() => cts.IsCancellationRequested ? Task.CompletedTask : RunNormalReadingsAsync());
                }
            }
        }

        /// <summary>
        /// Multiplies the reading by exp(S·(A0 + A1·Ts + A2·Ts² + A3·Ts³) + A4·S²). With salinity 0
        /// the exponent is 0, so the raw reading comes back unchanged. With temperature 25 and
        /// salinity 35, Ts ≈ −0.0876, the exponent ≈ −0.199 and the factor ≈ 0.82, so a reading of
        /// 8.0 becomes about 6.56.
        /// </summary>
        private double CalculateSalinityAdjustedDO(double fdoreading, double tempreading, float salinity)
        {
            // Generate Coefficients
            double A0 = -6.24609e-3;
            double A1 = -7.423444e-3;
            double A2 = -1.048635e-2;
            double A3 = -7.987907e-3;

            double A4 = -4.679983e-7;

            // At temperature 25 this is ln(273.15 / 298.15) ≈ −0.0876. Math.Log returns NaN when
            // the ratio is negative, so a temperature of 298.15 or more yields a NaN or infinite
            // result.
            double Ts = Math.Log((298.15 - tempreading) / (273.15 + tempreading));

            double SalAdj = Math.Exp(salinity * (A0 + A1 * Ts + A2 * Ts * Ts + A3 * Ts * Ts * Ts) + A4 * salinity * salinity) * fdoreading;

            return SalAdj;
        }

        /// <summary>
        /// The flag and a new token source are set before the first pass, so a source cancelled by
        /// an earlier stop does not end the new run. The awaited call returns after the first pass,
        /// and later passes run detached.
        /// </summary>
        public async Task StartReadingsRun()
        {
            _isNormalReadingsRunning = true;
            _cancellationTokenSource = new CancellationTokenSource();
            await RunNormalReadingsAsync();

        }

        /// <summary>
        /// Does nothing to the token source when no run has been started yet, because of ?.
        /// </summary>
        public void StopReadingsRun()
        {
            _isNormalReadingsRunning = false;
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Writes only RDOCalSalinity = 0 to the DO channel. The serializer gets the channel
        /// ordinal minus one, and the command response is not checked.
        /// </summary>
        public async Task SetCalibrationSalinityParameter()
        {
            // Reset the calibration salinity
            Dictionary<string, object> calibrationParamsDict = new Dictionary<string, object>
            {
                { "RDOCalSalinity", 0.0f },
            };

            // Serialize the dictionary into a binary format
            byte[] serializedData = ParameterSerializer.Serialize(calibrationParamsDict, _freshwaterDOChannelOrdinal - 1);

            // Send the serialized data to the device
            var command = new CommandSETPARAMS(_logger, serializedData);
            await _onsetDevice.ExecuteCommand(command, CancellationToken.None);
        }

        /// <summary>
        /// Performs a single read through the base class. Nothing is raised when it returns null,
        /// and the percent slot is always null on this path.
        /// </summary>
        public async Task GetUncalibratedDOReadingAsync()
        {
            var readingMeasurements = await GetUncalibratedReadingAsync();

            if (readingMeasurements != null)
            {
                var DOReading = readingMeasurements.First(x => x.ChannelOrdinal == _freshwaterDOChannelOrdinal).ChannelMeasurement;

                var tempReading = readingMeasurements.First(x => x.ChannelOrdinal == _tempChanOrdinal).ChannelMeasurement;

                double SalDo = CalculateSalinityAdjustedDO(DOReading, tempReading, _salinity);

                _onNewReading?.Invoke(this, (tempReading, DOReading, SalDo, null));
            }
        }

        /// <summary>
        /// Stops readings, then sends two SetParams writes in order: first the six
        /// percent-calibration registers cleared to 0, then salinity, barometric 0, slope and
        /// offset. When the first write fails, the second is not sent.
        /// </summary>
        public async Task<bool> SetCalibration(DOConcentrationCalMeasurements calibrationParams)
        {
            _logger.Debug("Starting writing DO concentration calibration.");

            // Cancel the running doreadings during calibration
            StopReadingsRun();

            try
            {
                // First SetParams Command : 

                Dictionary<string, object> clearCalibrationParamsDict = new Dictionary<string, object>
                {
                    { "RDOCalPct100BaroReg", 0.0f },
                    { "RDOCalPct100DO2Reg", 0.0f },
                    { "RDOCalPct100SalinityReg", 0.0f },
                    { "RDOCalPc100TEMPReg", 0.0f },
                    { "RDOCalPct0DO2Reg", 0.0f },
                    { "RDOCalPct0TEMPReg", 0.0f }

                };

                // Serialize the dictionary into a binary format
                byte[] clearSerializedData = ParameterSerializer.Serialize(clearCalibrationParamsDict, _freshwaterDOChannelOrdinal - 1);

                // Send the serialized data to the device
                var command = new CommandSETPARAMS(_logger, clearSerializedData);
                // CancellationToken.None keeps the write independent of the readings token that
                // StopReadingsRun has just cancelled.
                var response = await _onsetDevice.ExecuteCommand(command, CancellationToken.None);

                if (response is null || response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Debug("Setting Calibration while SetParams Failed.");
                    return false;
                }


                // Second SetParams Command : 

                // Update calibration parameters with calculated slope and offset
                Dictionary<string, object> calibrationParamsDict = new Dictionary<string, object>
                {
                    { "RDOCalSalinity", _salinity },
                    { "RDOCalBaro", 0.0f },
                    { "RDOCalConcSlopeReg", calibrationParams.Slope },
                    { "RDOCalConcOffsetReg", calibrationParams.Offset }
                };

                // Serialize the dictionary into a binary format
                byte[] serializedData = ParameterSerializer.Serialize(calibrationParamsDict, _freshwaterDOChannelOrdinal - 1);

                // Send the serialized data to the device
                command = new CommandSETPARAMS(_logger, serializedData);
                response = await _onsetDevice.ExecuteCommand(command, CancellationToken.None);

                // A failure here returns false after the cleared registers from the first command
                // have already been written.
                if (response is null || response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Debug("Setting Calibration while SetParams Failed.");
                    return false;
                }

                return true;
            }

            catch (Exception ex)
            {
                _logger.Debug("Error while writing DO concentration calibration.");
                _logger.Error("Set Calibration Error : " + ex.StackTrace);
                return false;
            }

            finally
            {
                // Runs on every exit, including the early false returns and the catch path.
                _logger.Debug("Finished DO concentration calibration.");
            }
        }

        /// <summary>
        /// Copies the calibration values into the in-memory DOChannel first, then sends them to the
        /// device in two SetParams commands covering point 1 and then point 2.
        /// </summary>
        public async Task<bool> SetCalibrationParameters(DOConcentrationCalMeasurements calibrationParams)
        {
            _logger.Debug("Starting writing DO concentration calibration parameters for UI.");

            // Cancel the running doreadings during calibration
            StopReadingsRun();

            try
            {
                // First SetParams Command : 

                // Update the channel's calibration parameters
                var parameterSet = (DOChannel)_onsetDevice.Properties.ChannelBy(_freshwaterDOChannelOrdinal, "").Value;

                // The channel found by ordinal is cast to DOChannel above, and any other type
                // throws, which the catch turns into false. These in-memory changes are made
                // before either command and remain even if both sends fail.
                parameterSet.RDOCalType = calibrationParams.CalType;
                parameterSet.ConcentrationSlope = calibrationParams.Slope;
                parameterSet.ConcentrationOffset = calibrationParams.Offset;
                parameterSet.RDOCalRef1 = calibrationParams.Ref1DO;
                parameterSet.RDOCalMeasured1 = calibrationParams.Measured1DO;
                parameterSet.RDOCalTemp1 = calibrationParams.Temp1;
                parameterSet.RDOCalRef2 = calibrationParams.Ref2DO;
                parameterSet.RDOCalMeasured2 = calibrationParams.Measured2DO;
                parameterSet.RDOCalTemp2 = calibrationParams.Temp2;

                // CalType is cast to uint before serialization; the type and point 1 go in this
                // command, and point 2 follows only if it succeeds.
                var firstParamsDict = new Dictionary<string, object>
                {
                    { "RDOCalType", (uint)calibrationParams.CalType },
                    { "RDOCalRef1", calibrationParams.Ref1DO },
                    { "RDOCalMeasured1", calibrationParams.Measured1DO },
                    { "RDOCalTemp1", calibrationParams.Temp1 }
                };

                // Serialize the dictionary into a binary format
                var serializedData = ParameterSerializer.Serialize(firstParamsDict, _freshwaterDOChannelOrdinal - 1);

                // Send the serialized data to the device
                var command = new CommandSETPARAMS(_logger, serializedData);
                var response = await _onsetDevice.ExecuteCommand(command, CancellationToken.None);

                if (response is null || response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Debug("Setting UI calibration parameters while SetParams Failed.");
                    return false;
                }

                // Second SetParams Command : 

                var secondParamsDict = new Dictionary<string, object>
                {
                    { "RDOCalRef2", calibrationParams.Ref2DO },
                    { "RDOCalMeasured2", calibrationParams.Measured2DO },
                    { "RDOCalTemp2", calibrationParams.Temp2 }
                };

                // Serialize the dictionary into a binary format
                serializedData = ParameterSerializer.Serialize(secondParamsDict, _freshwaterDOChannelOrdinal - 1);

                // Send the serialized data to the device
                command = new CommandSETPARAMS(_logger, serializedData);
                response = await _onsetDevice.ExecuteCommand(command, CancellationToken.None);

                if (response is null || response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Debug("Setting UI calibration parameters while SetParams Failed.");
                    return false;
                }

                // Reached only when both commands returned an OK status.
                return true;
            }

            catch (Exception ex)
            {
                _logger.Debug("Error while writing DO concentration calibration parameters.");
                _logger.Error("Set Calibration Parameters Error : " + ex.StackTrace);
                return false;
            }

            finally
            {
                _logger.Debug("Finished DO concentration calibration parameters.");
            }
        }
    }
}
