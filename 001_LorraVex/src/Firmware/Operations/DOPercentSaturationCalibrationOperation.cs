/*
 * Runs the percent-saturation step of dissolved-oxygen calibration on a connected device. A
 * background loop polls DYNAMICREAD and passes temperature, DO and barometric values to the
 * handler given at construction, and two write paths send calibration values to the DO channel
 * through SETPARAMS commands. LockChannelsAndStart starts the loop and UnlockChannelsAndStop ends
 * it; both calibration writers stop it first and do not restart it. The loop and StopReadingsRun
 * share a running flag and a cancellation token source, and the flag is cleared before the token
 * is cancelled so that an ending loop does not queue itself again.
 */
namespace LorraVex.Firmware.Operations;

using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.Models;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public class DOPercentSaturationCalibrationOperation : DOCalibrationOperation
{
    /// <summary>
    /// Cleared only by StopReadingsRun; while it stays true, a run that ends through a failed
    /// command or an exception queues a new run of itself.
    /// </summary>
    private bool _isNormalReadingsRunning = false;

    /// <summary>
    /// Created anew by each StartReadingsRun; its token goes to the delay and to each command so
    /// that a stop interrupts whichever one is pending.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Receives every reading as (temperature, DO percent, barometric pressure), from both the loop
    /// and GetUncalibratedDOReadingAsync.
    /// </summary>
    private event EventHandler<(double temp, double disO2Percent, double baroPress)> _onNewReading;

    public DOPercentSaturationCalibrationOperation(Device device, ILogger logger, EventHandler<(double temp, double disO2Percent, double baroPress)> newReadings) : base(device, logger)
    {
        this._onNewReading = newReadings;
    }

    public override async Task<bool> LockChannelsAndStart()
    {
        await base.LockChannelsAndStart();

        // The loop is started without awaiting it, so this returns true as soon as the base has
        // finished and before any reading arrives; the base result is not used.
        Task.Run(StartReadingsRun);
        return true;
    }

    public override async Task<bool> UnlockChannelsAndStop()
    {
        // The base is unlocked before the loop is stopped, and the result is true whatever the
        // base returned.
        await base.UnlockChannelsAndStop();

        this.StopReadingsRun();
        return true;
    }

    private async Task RunNormalReadingsAsync()
    {
        // Rebuilt on each cycle; its ChannelMeasurements are read only after an OK response.
        CommandDYNAMICREAD dynRead = null;
        try
        {
            /* while loop */
            while (_isNormalReadingsRunning)
            {
                /* check to see if we should stop the loop */
                if (_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    // Checked before the delay so that a stop between cycles ends the loop without
                    // sending another command.
                    break;
                }

                /* execute a delay timer ---> delay is (N + 1) * 0.5 seconds */
                await BufferDelayForCommandAsync(5, _cancellationTokenSource).ConfigureAwait(false);

                /* DynRead logic */
                dynRead = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);

                // Any exception from the command is caught below and logged; a restart follows
                // only while the flag is still set.
                CommandResponse response = await this._onsetDevice.ExecuteCommand(dynRead, _cancellationTokenSource.Token);

                if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Error($"Failed DynRead Command while running normal readings. {response?.CommandStatus}");
                    // A failed or missing response ends this run; finally then starts a fresh one
                    // if the flag is still set, and that run begins with its own delay.
                    break;
                }

                /* Check for cancellation before invoking the event - This is for safety */
                if (_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    // StopReadingsRun can be called while the command is in flight, for example by
                    // a calibration write, so a reading taken across a stop is not reported.
                    break;
                }

                /* Extract measurements from the DynRead class*/
                double temp = dynRead.ChannelMeasurements.First(x => x.ChannelOrdinal == _tempChanOrdinal).ChannelMeasurement;

                // First throws if no measurement has the requested ordinal; the catch below logs
                // that and this run ends.
                double 
                    disO2Percent = dynRead.ChannelMeasurements.First(x => x.ChannelOrdinal == _freshwaterDOChannelOrdinal).ChannelMeasurement;

                double baroPress = 0;

                // The barometric channel is read only when the model number equals 0x2800; for any
                // other model 0 is passed on.
                if (_onsetDevice.Properties.ModelNumber.Value == 0x2800)
                {
                    baroPress = dynRead.ChannelMeasurements.First(x => x.ChannelOrdinal == _baroPressureChannelOrdinal).ChannelMeasurement;
                }
                

                _onNewReading?.Invoke(this, (temp, disO2Percent, baroPress));

                /* Clean up command if needed */
                dynRead = null;
            }
        }
        catch (Exception ex)
        {
            /* Log exception */
            _logger.Error($"Caught Exception While running Readings - {ex.StackTrace}");
        }
        finally
        {
            /* Check if the normal readings loop should be started again */
            if (_isNormalReadingsRunning)
            {
                // The new run is discarded rather than awaited and reuses the current token
                // source, since StartReadingsRun is not called again.
                _ = Task.Run(RunNormalReadingsAsync);
            }
        }
    }

    public async Task StartReadingsRun()
    {
        // The flag is set before the token source exists; the loop reads both on its first pass.
        _isNormalReadingsRunning = true;

        // A new source is needed because a cancelled token stays cancelled; reusing it would end
        // the next loop at its first check.
        _cancellationTokenSource = new CancellationTokenSource();

        await RunNormalReadingsAsync();
    }

    /// <summary>
    /// Works before any start, because the null-conditional skips a missing token source; clearing
    /// the flag first keeps finally in RunNormalReadingsAsync from queueing another run.
    /// </summary>
    public void StopReadingsRun()
    {
        _isNormalReadingsRunning = false;

        _cancellationTokenSource?.Cancel();
    }


    /// <summary>
    /// Writes the calibration to the DO channel in three SETPARAMS batches. It returns false at the
    /// first failed or missing response and leaves the earlier batches on the device. Exceptions
    /// are logged and also give false.
    /// </summary>
    public async Task<bool> SetCalibration(DOPercentSaturationMeasurements calibrationParams)
    {
        _logger.Debug("Starting writing DO percent saturation calibration.");

        this.StopReadingsRun();

        try
        {
            /* Set the DO concentration hidden parameters so new readings conenct to the percent saturation */

            var hiddenCalParams = new Dictionary<string, object>
            {
                { "RDOCalConcSlopeReg", 0f},
                { "RDOCalConcOffsetReg", 0f}
            };

            // The serializer receives the channel ordinal minus one, so ordinal 2 is sent as 1;
            // every write in this class uses the same index.
            byte[] serializedCalParams = ParameterSerializer.Serialize(hiddenCalParams, _freshwaterDOChannelOrdinal - 1);

            CommandSETPARAMS myCommand = new CommandSETPARAMS(_logger, serializedCalParams);

            CommandResponse myCommandResponse = await this._onsetDevice.ExecuteCommand(myCommand, CancellationToken.None);

            if (myCommandResponse == null || myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                return false;
            }

            /* Set the rest of the Params */
            var calibrationHiddenParams = new Dictionary<string, object>
            {   
                { "RDOCalSalinity", calibrationParams.RDOCalSalinity},
                { "RDOCalBaro", calibrationParams.RDOCalBaro},
                { "RDOCalPct100BaroReg",  calibrationParams.RDOCalPct100BaroReg * 10f },
                { "RDOCalPct100DO2Reg", calibrationParams.RDOCalPct100DO2Reg}
            };

            // Of the values just collected, only RDOCalPct100BaroReg is scaled, multiplied by 10
            // before serialization, so 101.3 is written as 1013.
            serializedCalParams = ParameterSerializer.Serialize(calibrationHiddenParams, _freshwaterDOChannelOrdinal - 1);

            myCommand = new CommandSETPARAMS(_logger, serializedCalParams);

            myCommandResponse = await this._onsetDevice.ExecuteCommand(myCommand, CancellationToken.None);

            if (myCommandResponse == null || myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                return false;
            }

            // The third batch is sent only if the first two succeeded.
            calibrationHiddenParams = new Dictionary<string, object>
            {   
                { "RDOCalPct100SalinityReg", calibrationParams.RDOCalPct100SalinityReg},
                { "RDOCalPc100TEMPReg", calibrationParams.RDOCalPct100TempReg},
                { "RDOCalPct0DO2Reg", calibrationParams.RDOCalPct0DO2Reg },
                { "RDOCalPct0TEMPReg", calibrationParams.RDOCalPct0TempReg }
            };

            serializedCalParams = ParameterSerializer.Serialize(calibrationHiddenParams, _freshwaterDOChannelOrdinal - 1);

            myCommand = new CommandSETPARAMS(_logger, serializedCalParams);

            myCommandResponse = await this._onsetDevice.ExecuteCommand(myCommand, CancellationToken.None);

            if (myCommandResponse == null || myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                return false;
            }

            return true;
        }
        catch (Exception e)
        {
            _logger.Error("Set Calibration Message : " + e.Message + ".");
            _logger.Error("Set Calibration Stacktrace : " + e.StackTrace + ".");

            return false;
        }
        finally
        {
            _logger.Debug("Finished the percent saturation Calibration");
        }
    }

    /// <summary>
    /// Writes one SETPARAMS batch. Unlike SetCalibration, it first copies the same values onto the
    /// cached DOChannel object, so that object holds them even when the command then fails.
    /// </summary>
    public async Task<bool> SetCalibrationParameters(DOPercentSaturationMeasurements calibrationParams)
    {
        _logger.Debug("Starting writing DO percent saturation calibration.");

        this.StopReadingsRun();

        try
        {
            /* Set the DO concentration hidden parameters so new readings conenct to the percent saturation */
            var chan = (DOChannel)_onsetDevice.Properties.ChannelBy(_freshwaterDOChannelOrdinal).Value;

            chan.RDOCalType = calibrationParams.CalType;
            chan.RDOCalMeasured1 = calibrationParams.RDOCalPct100DO2Reg;
            chan.RDOCalTemp1 = calibrationParams.RDOCalPct100TempReg;
            chan.RDOCalMeasured2 = calibrationParams.RDOCalPct0DO2Reg;
            chan.RDOCalTemp2 = calibrationParams.RDOCalPct0TempReg;
            chan.RDOCal100Baro = calibrationParams.RDOCalPct100BaroReg;

            // CalType is sent as uint. The 100 % and 0 % points go under the keys numbered 1 and
            // 2, and the barometric value is not scaled as it is in SetCalibration.
            var hiddenCalParams = new Dictionary<string, object>
            {
                { "RDOCalType", (uint)calibrationParams.CalType},
                { "RDOCalMeasured1", calibrationParams.RDOCalPct100DO2Reg},
                { "RDOCalTemp1", calibrationParams.RDOCalPct100TempReg},
                { "RDOCalMeasured2", calibrationParams.RDOCalPct0DO2Reg},
                { "RDOCalTemp2", calibrationParams.RDOCalPct0TempReg },
                { "RDOCal100Baro", calibrationParams.RDOCalPct100BaroReg }
            };

            byte[] serializedCalParams = ParameterSerializer.Serialize(hiddenCalParams, _freshwaterDOChannelOrdinal - 1);

            CommandSETPARAMS myCommand = new CommandSETPARAMS(_logger, serializedCalParams);

            CommandResponse myCommandResponse = await this._onsetDevice.ExecuteCommand(myCommand, CancellationToken.None);

            if (myCommandResponse == null || myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                return false;
            }

            _logger.Debug("Setting loggers parameters for Config Screen Done");
            return true;
        }
        catch (Exception e)
        {
            _logger.Error("Set Calibration Parameters Message : " + e.Message + ".");
            _logger.Error("Set Calibration Parameters Stacktrace : " + e.StackTrace + ".");

            return false;
        }
        finally
        {
            _logger.Debug("Finished the percent saturation Calibration");
        }
    }

    /// <summary>
    /// Reports one uncalibrated reading through the same handler as the loop. A null result raises
    /// nothing, and a missing channel makes First throw to the caller because there is no catch
    /// here.
    /// </summary>
    public async Task GetUncalibratedDOReadingAsync()
    {
        List<MBUSChannelMeasurement> channelReadings = await GetUncalibratedReadingAsync();

        if (channelReadings != null)
        {
            double channelMeasurement = channelReadings.First(x => x.ChannelOrdinal == _freshwaterDOChannelOrdinal).ChannelMeasurement;

            double temp = channelReadings.First(x => x.ChannelOrdinal == _tempChanOrdinal).ChannelMeasurement;

            double baro = 0;

            if (_onsetDevice.Properties.ModelNumber.Value == 0x2800)
            {
                baro = channelReadings.First(x => x.ChannelOrdinal == _baroPressureChannelOrdinal).ChannelMeasurement;
            }

            _onNewReading?.Invoke(this, (temp, channelMeasurement, baro));
        }
    }
}
