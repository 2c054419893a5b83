/*
 * Drives pH calibration on a connected device. Control commands start, stop or cancel calibration,
 * and SetCalibration writes the calibration and each buffer point, then stores them in the device
 * properties. A listener reports readings to the handler given at construction, with keep-alive
 * and sensor-info stopped while it or a write runs. The listener is a chain of one-shot timers:
 * each read schedules a tick one second later, and each tick reads again until the operation is
 * killed or the device disconnects.
 */
namespace LorraVex.Firmware.Operations;

using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.Models;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.pH;
using LorraVex.Firmware.Operations;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Operation class containing pH calibration commands
/// </summary>
public class PHCalibrationOperation : Operation
{
    /// <summary>The loop period of the readings.</summary>
    private const Int32 kLOOP_PERIOD_SECONDS = 1;

    private readonly ILogger _logger;

    private Device OnsetDevice;

    /// <summary>
    /// Holds only the next pending one-shot tick; RunReadings replaces it each cycle and
    /// StopListener disposes it so that no further tick fires.
    /// </summary>
    private Timer loopTimer;

    /// <summary>
    /// Read on timer threads and written by StopListener and StartListener from other threads,
    /// hence volatile.
    /// </summary>
    private volatile Boolean IsKilled;

    /// <summary>
    /// True while RunReadings executes; StopListener waits on ListenerStoppedEvent only when this
    /// is set.
    /// </summary>
    private volatile Boolean IsRunning;

    /// <summary>
    /// Delegate to get new readings
    /// </summary>
    private event EventHandler<Dictionary<Int32, Double>> OnNewReading;

    /// <summary>
    /// Starts true, so the first StartListener stops keep-alive; timer-driven calls then find it
    /// false and skip that step until StopListener sets it true again.
    /// </summary>
    private Boolean IsKeepAliveRunning = true;

    // Required by PC solution - PC side doesn't use tasks here to manage
    // the look life cycle, rather it uses a Timer to call back which creates a new one
    // as needed. Must wait on that loop and current instance to finish.
    // This is not the case in IOS and Android which use tasks
    private AutoResetEvent ListenerStoppedEvent = new AutoResetEvent(false);

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="onsetDevice"></param>
    public PHCalibrationOperation(Device onsetDevice, System.EventHandler<
        Dictionary<Int32, Double>> newReadingHandler, ILogger logger)
    {
        OnsetDevice = onsetDevice;
        _logger = logger;
        this.OnNewReading = newReadingHandler;
    }

    public async Task<Boolean> StopAllTasks()
    {
        return await Task.Run(async () =>
        {
            return true;
        });
    }

    /// <summary>
    /// Method to start a calibration
    /// </summary>
    /// <returns></returns>
    public Task<Boolean> StartCalibration()
    {
        // Runs on the thread pool; a status other than OK is logged at debug level and gives
        // false.
        return Task.Run(async () =>
        {
            CommandCONTROLPHCAL myCommand = new CommandCONTROLPHCAL(_logger, CommandCONTROLPHCAL.PHCAL_ControlType.TYPE_START);
            CommandResponse myCommandResponse = await this.OnsetDevice.ExecuteCommand(myCommand, CancellationToken.None);

            if (myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug("PHCalibrationOperation: Start command " + myCommand.CommandName + " failed");
                return false;
            }

            return true;
        });
    }

    /// <summary>
    /// Method to stop a calibration
    /// </summary>
    /// <returns></returns>
    public Task<Boolean> StopCalibration()
    {
        // Same shape as StartCalibration, with the stop control type.
        return Task.Run(async () =>
        {
            CommandCONTROLPHCAL myCommand = new CommandCONTROLPHCAL(_logger, CommandCONTROLPHCAL.PHCAL_ControlType.TYPE_STOP);
            CommandResponse myCommandResponse = await this.OnsetDevice.ExecuteCommand(myCommand, CancellationToken.None);
            if (myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug("PHCalibrationOperation: Stop command " + myCommand.CommandName + " failed");
                return false;
            }
            return true;
        });
    }

    /// <summary>
    /// Method to cancel a calibration
    /// </summary>
    /// <returns></returns>
    public Task<Boolean> CancelCalibration()
    {
        // Same shape as StartCalibration, with the cancel control type.
        return Task.Run(async () =>
        {
            CommandCONTROLPHCAL myCommand = new CommandCONTROLPHCAL(_logger, CommandCONTROLPHCAL.PHCAL_ControlType.TYPE_CANCEL);
            CommandResponse myCommandResponse = await this.OnsetDevice.ExecuteCommand(myCommand, CancellationToken.None);
            if (myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug("PHCalibrationOperation: Cancel command " + myCommand.CommandName + " failed");
                return false;
            }
            return true;
        });
    }

    /// <summary>
    /// Method to set calibration on the device
    /// </summary>
    /// <returns></returns>
    public Task<Boolean> SetCalibration(CalibrationObject calibration)
    {
        // Keep-alive and sensor info are stopped before any command and restarted in finally on
        // every outcome. That restart is not awaited, so the returned task can finish before they
        // are running again.
        return Task.Run(async () =>
        {
            await this.StopKeepAlive();

            try
            {
                CommandSETPHCAL myCommand = new CommandSETPHCAL(calibration, _logger);

                CommandResponse myCommandResponse = await this.OnsetDevice.ExecuteCommand(myCommand, CancellationToken.None);

                if (myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug("PHCalibrationOperation:  command " + myCommand.CommandName + " failed");

                    return false;
                }

                // Buffer points are sent one command each, in CalPoints order; the first failure
                // returns false with earlier points already on the device and the properties left
                // unchanged.
                foreach (ICalibrationPoint point in calibration.CalPoints)
                {
                    CommandSETPHBUFFER bufferCommand = new CommandSETPHBUFFER(point, _logger);

                    myCommandResponse = await this.OnsetDevice.ExecuteCommand(bufferCommand, CancellationToken.None);

                    if (myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger?.Debug("PHCalibrationOperation:  command " + bufferCommand.CommandName + " failed");
                        return false;
                    }
                }

                // Runs only after every command succeeded; an exception from it is caught below
                // and gives false even though the device was already written.
                UpdateDeviceProperties(calibration);
                return true;
            }
            catch (Exception)
            {
                // Any exception becomes false without being logged.
                return false;
            }
            finally
            {
                StartKeepAlive();
            }
        });
    }

    /// <summary>
    /// Replaces the PHCalibrations property with a one-entry array built from the new calibration
    /// and commits it.
    /// </summary>
    private void UpdateDeviceProperties(CalibrationObject newCalibration)
    {
        LorraVex.Devices.Properties.PHCalibration myPHCalibration = new LorraVex.Devices.Properties.PHCalibration();
        myPHCalibration.Slope = newCalibration.Slope;
        myPHCalibration.Offset = newCalibration.Offset;
        myPHCalibration.Date = UtilityMethods.secondsSinceIOSReference(newCalibration.Date);

        List<LorraVex.Devices.Properties.IBuffer> temp = new List<LorraVex.Devices.Properties.IBuffer>();
        // Always reads exactly three points, so CalPoints must hold at least three; any further
        // points were sent as buffers but are not stored here.
        for (Int32 i = 0; i < 3; i++)
        {
            LorraVex.Devices.Properties.Buffer buffer = new LorraVex.Devices.Properties.Buffer();

            // A skipped point becomes a disabled buffer with zero temperature, mV and pH, which
            // keeps the list at three entries so that positions match point indexes.
            if (newCalibration.CalPoints[i].Status == CalibrationPointStatus.POINT_STATUS_SKIPPED)
            {
                buffer.Temp = 0;
                buffer.MV = 0;
                buffer.pH = 0;
                buffer.IsEnabled = false;
            }
            else
            {
                buffer.Temp = (Single)newCalibration.CalPoints[i].Reading.TempC;
                buffer.MV = (Single)newCalibration.CalPoints[i].Reading.Mv;
                buffer.pH = (Single)newCalibration.CalPoints[i].Reading.BufferPH;
                buffer.IsEnabled = true;
            }

            temp.Add(buffer);
        }

        myPHCalibration.Buffers = temp;

        LorraVex.Devices.Properties.PHCalibrationArray myArray = new LorraVex.Devices.Properties.PHCalibrationArray();
        myArray.Add(myPHCalibration);
        this.OnsetDevice.Properties.SetValue<LorraVex.Devices.Properties.IpHCalibrationArray>("PHCalibrations", myArray, false, false, LorraVex.Devices.Properties.PropertyType.Configurable);
        this.OnsetDevice.Properties.PHCalibrations.Commit();
    }

    /// <summary>
    /// Starts keep-alive and then sensor info, awaiting each in turn and skipping any the device
    /// does not have.
    /// </summary>
    Task StartKeepAlive()
    {
        return Task.Run(async () =>
        {
            if (OnsetDevice.KeepAliveOperation != null)
            {
                await OnsetDevice.KeepAliveOperation.StartTask();
            }

            if (OnsetDevice.SensorInfoOperation != null)
            {
                await OnsetDevice.SensorInfoOperation.StartTask();
            }
        });
    }

    /// <summary>
    /// Stops the two operations in the same order that StartKeepAlive starts them.
    /// </summary>
    Task StopKeepAlive()
    {
        return Task.Run(async () =>
        {
            if (OnsetDevice.KeepAliveOperation != null)
            {
                await OnsetDevice.KeepAliveOperation.StopTask();
            }

            if (OnsetDevice.SensorInfoOperation != null)
            {
                await OnsetDevice.SensorInfoOperation.StopTask();
            }
        });
    }

    /// <summary>
    /// Method to start pH readings
    /// </summary>
    public async void StartListener()
    {
        if (this.IsKeepAliveRunning == true)
        {
            await this.StopKeepAlive();
            this.IsKeepAliveRunning = false;
        }

        _logger?.Debug("PHCalibrationOperation: StartListener started");

        // Clearing the kill flag here lets a new listener run after an earlier StopListener.
        this.IsKilled = false;

        // RunReadings runs synchronously on this thread and blocks on its read command before
        // scheduling the next tick.
        this.RunReadings();
    }

    /// <summary>
    /// Method to stop pH readings
    /// </summary>
    public async void StopListener()
    {
        // Keep-alive is restarted and awaited before the kill flag is set, so the read loop can
        // still run another cycle during that time.
        await StartKeepAlive();
        this.IsKeepAliveRunning = true;

        this.IsKilled = true;

        if (IsRunning)
        {
            // Waits at most one second for HandleTimerFired or RunReadings to signal that the loop
            // saw the kill flag; on timeout it carries on.
            this.ListenerStoppedEvent.WaitOne(new TimeSpan(0, 0, 1));
        }

        if (this.loopTimer != null)
        {
            // Disposing the timer drops a tick that has not fired yet; setting null lets a later
            // StopListener skip this step.
            this.loopTimer.Dispose();
            this.loopTimer = null;
        }

        _logger?.Debug("PHCalibrationOperation: StopListener stopped");
    }

    /// <summary>
    /// Timer entry point for next read cycle
    /// </summary>
    /// <param name="data"></param>
    private void HandleTimerFired(Object data)
    {
        _logger?.Debug("HandleTimerFired: started");

        // On kill or disconnect the chain ends here: the stop event is signalled and no new read
        // or tick is scheduled.
        if (this.IsInvalid() == true)
        {
            ListenerStoppedEvent.Set();
            return;
        }

        // The next cycle goes through StartListener, which resets the kill flag and runs the read
        // on this timer thread.
        this.StartListener();
    }

    /// <summary>
    /// Method to determine if Listener is invalid
    /// </summary>
    /// <returns></returns>
    private Boolean IsInvalid()
    {
        // The connection state is checked on every cycle, so a disconnect ends the loop without
        // StopListener.
        if (this.IsKilled == true ||
            this.OnsetDevice.IsConnected == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Method to run pH readings and call back on data event
    /// </summary>
    private void RunReadings()
    {
        try
        {
            // Set before the validity check so that a StopListener arriving now waits for this
            // cycle.
            IsRunning = true;
            if (this.IsInvalid() == true)
            {
                // The finally block still runs after this return and schedules one more tick; that
                // tick finds the same state in HandleTimerFired and ends the chain.
                ListenerStoppedEvent.Set();
                return;
            }

            _logger?.Debug("PHCalibrationOperation: RunReadings running");
            CommandNEWREAD64 myNewRead = new CommandNEWREAD64(_logger, OnsetDevice.Properties.Channels.Select(c => c.Value).ToList(), OnsetDevice.Properties.ModelNumber.Value);
            // Blocks on the command through Result, so this thread waits for the device; an
            // exception from it arrives wrapped in an AggregateException and is logged by the
            // outer catch.
            CommandResponse myCommandResponse = this.OnsetDevice.ExecuteCommand(myNewRead, CancellationToken.None).Result;
            // A failed status is only logged; the handler is still called below with whatever the
            // dictionary holds.
            if (myCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug("PHCalibrationOperation: RunReadings - Command " + myNewRead.CommandName + " failed");
            }

            // If the read command succeeds but the reading is invalid, the command doesn't throw
            // Send back the dictionary which may contain invalid readings for Bad, On DRY, etc.
            try
            {
                // A handler exception is caught here, so it is logged with its own message rather
                // than as a setup failure.
                OnNewReading?.Invoke(this, myNewRead.SensorReadingDictionary);
            }
            catch (Exception ex)
            {
                _logger?.Error("PHCalibrationOperation: Caught exception \"" + ex.Message + "\" invoking EventHandler");
            }
        }
        catch (Exception ex)
        {
            _logger?.Error("PHCalibrationOperation: Caught exception \"" + ex.Message + "\" while setting up NEWREAD64");
        }
        finally
        {
            _logger?.Debug("PHCalibrationOperation: RunReadings - Finishing the loop, will run again in " + kLOOP_PERIOD_SECONDS + " seconds - Exiting");
            // The due time is 1 × 1000 = 1000 ms with an infinite period, so the timer fires once;
            // the next cycle starts one second after this read finished, not at a fixed rate.
            this.loopTimer = new Timer(HandleTimerFired, 0, kLOOP_PERIOD_SECONDS * 1000, Timeout.Infinite);

            // Cleared last, after the next tick is already scheduled.
            IsRunning = false;
        }
    }
}
