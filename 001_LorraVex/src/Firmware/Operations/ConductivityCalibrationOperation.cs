using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Firmware.Operations
{
	/// <summary>
	/// Operation to run readings with NEWREAD64 on a state machine
	/// </summary>
	public class ConductivityCalibrationOperation : Operation
	{
		/// <summary>
		/// A ILogger implementation
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		/// Timer to manage the run loop
		/// </summary>
		private Timer operationLoopTimer;

		/// <summary>
		/// Timer for control the readings loop
		/// </summary>
		private Timer readingsLoopTimer;

		/// <summary>
		/// Flag to stop the calibration listener loop
		/// </summary>
		private bool IsKilled;

		/// <summary>
		/// Flag to indicate readings are running
		/// </summary>
		private bool IsRunning;

		/// <summary>
		/// The constant which defines timer fire period 
		/// </summary>
		private const int kLOOP_PERIOD_SECONDS = 2;

		/// <summary>
		/// The sensor port name
		/// </summary>
		private string _sensorPort;

		/// <summary>
		/// The temp chan ordinal
		/// </summary>
		private int _tempChanOrdinal;

		/// <summary>
		/// The conductivity chan ordinal
		/// </summary>
		private int _conductivityChanOrdinal;

		/// <summary>
		/// The sp conductivity chan ordinal
		/// </summary>
		private int _spConductivityChanOrdinal;

		/// <summary>
		/// The event handler hooked up to an event to retrieve a reading
		/// </summary>
		private event EventHandler<ConductivityCalibrationReading> _onCalibrationReading;

		/// <summary>
		/// The event handler hooked up to an event to retrieve a measurement
		/// </summary>
		private event EventHandler<ConductivityMeasurementsDataMessage> _onCalibrationMeasurment;

		/// <summary>
		/// Flag to indicate the measurement readings loop is active
		/// </summary>
		private bool IsReadingsRunning = true;

		/// <summary>
		/// Event to manage thread locking
		/// </summary>
		private readonly AutoResetEvent _listenerStoppedEvent = new AutoResetEvent(false);

		/// <summary>
		/// Lock shared by the listener stop and the listener tick restart
		/// </summary>
		private readonly object _listenerLock = new object();

		/// <summary>
		/// Temp coefficient used in math for electrical conductivity calculations
		/// </summary>
		private float _tempCoefficient = 1.91f;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConductivityCalibrationOperation"/> class.
		/// </summary>
		/// <param name="onsetDevice">The onset device to use for getting data.</param>
		/// <param name="calibrationMeasurementHandler">Event handler method for gathering measurements.</param>
		/// <param name="calibrationReadingHandler">Event handler method for gathering readings.</param>
		public ConductivityCalibrationOperation(Device onsetDevice, EventHandler<ConductivityMeasurementsDataMessage> calibrationMeasurementHandler, EventHandler<ConductivityCalibrationReading> calibrationReadingHandler, ILogger logger)
		{
			_onsetDevice = onsetDevice;
			_logger = logger;
			_onCalibrationMeasurment = calibrationMeasurementHandler;
			_onCalibrationReading = calibrationReadingHandler;
		}

		/// <summary>
		/// Sets the name of the sensor port.
		/// </summary>
		/// <param name="sensorPortName">Name of the sensor port.</param>
		public void SetSensorPortName(string sensorPortName)
		{
			_sensorPort = sensorPortName;
			// Each ordinal falls back to 0 when the port has no channel of that type; a 0 ordinal
			// then fails the First lookups in RunReadingsAsync and the ContainsKey check in
			// RunReadings.
			_tempChanOrdinal = _onsetDevice.Properties.ChannelsFor(sensorPortName).FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.Temperature)?.Value.Ordinal ?? 0;
			_conductivityChanOrdinal = _onsetDevice.Properties.ChannelsFor(sensorPortName).FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.Conductivity)?.Value.Ordinal ?? 0;
			_spConductivityChanOrdinal = _onsetDevice.Properties.ChannelsFor(sensorPortName).FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.SpecificConductivity)?.Value.Ordinal ?? 0;
		}

		/// <summary>
		/// Sets the temperature coefficient.
		/// </summary>
		public void SetTempCoefficient(float tempCoefficient)
		{
			_tempCoefficient = tempCoefficient;
		}

		/// <summary>
		/// Locks the logger channels and starts the readings.
		/// </summary>
		public async Task<bool> LockChannelsAndStart()
		{
			_logger.Debug("Locking the channel for conductivity cal");
			// Channels are locked before keep-alive and sensor-info polling stop, so no other
			// command traffic interleaves with the calibration reads.
			await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, true), CancellationToken.None);
			await StopKeepAliveAndSensorInfoAsync();
			// Not awaited; the reading loop keeps itself going through readingsLoopTimer.
			IsReadingsRunning = true;
			_ = Task.Run(StartReadingsRun);
			return true;
		}

		/// <summary>
		/// Unlock the logger channels and stops the readings
		/// </summary>
		public async Task<bool> UnlockChannelsAndStop()
		{
			_logger.Debug("Unlocking the channel for conductivity cal");
			// Order is the reverse of LockChannelsAndStart: unlock, stop the reading loop, then
			// resume background polling.
			await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, false), CancellationToken.None);
			StopReadingsRun();
			await StartKeepAliveAndSensorInfoAsync();
			return true;
		}

		/// <summary>
		/// Runs the readings.
		/// </summary>
		private async Task RunReadingsAsync()
		{
			try
			{
				if (!IsReadingsRunning)
				{
					return;
				}

				// The serial number can be null when no sensor is connected, and it is then passed
				// to the command as is.
				var sensorserialNum = ((IDeviceProperty<ISensorPort>)_onsetDevice.Properties[_sensorPort])?.Value?.ConnectedSensor?.SerialNumber.ToString();

				var dynRead = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);
				if (await _onsetDevice.ExecuteCommand(dynRead, CancellationToken.None) == null)
				{
					_logger.Error("RunReadingsAsync : DynamicRead reading measurement failed");
					return;
				}
				double tempReading = dynRead.ChannelMeasurements.First(x => x.ChannelOrdinal == _tempChanOrdinal).ChannelMeasurement;
				double ecUserCalReading = dynRead.ChannelMeasurements.First(x => x.ChannelOrdinal == _conductivityChanOrdinal).ChannelMeasurement;
				double scUserCalReading = dynRead.ChannelMeasurements.First(x => x.ChannelOrdinal == _spConductivityChanOrdinal).ChannelMeasurement;
				// The constant 7 is passed through to the command unchanged.
				var command = new CommandRETURNMEASUREMENTS(_logger, sensorserialNum, 7);
				if (await _onsetDevice.ExecuteCommand(command, CancellationToken.None) == null)
				{
					_logger.Error("RunReadingsAsync : Electrical Conductivity Factory Cal reading measurement failed");
					return;
				}
				var returnMeasurement = command.Measurement;
				_onCalibrationMeasurment?.Invoke(this, new ConductivityMeasurementsDataMessage(tempReading, returnMeasurement, ecUserCalReading, scUserCalReading));
			}
			catch (Exception ex)
			{
				_logger.Error($"Caught exception while running readings. {ex}");
			}
			finally
			{
				// Runs even after failures or an early return, so the loop continues every 2
				// seconds until IsReadingsRunning is cleared. Dueperiod -1 makes the timer
				// one-shot.
				readingsLoopTimer = new Timer(HandleReadingTimerFired, 0, kLOOP_PERIOD_SECONDS * 1000, -1);
			}
		}

		/// <summary>
		/// Handles the reading timer fired.
		/// </summary>
		/// <param name="data">The data.</param>
		private void HandleReadingTimerFired(object data)
		{
			// Checked on every tick because disposing the timer does not stop a callback that is
			// already queued.
			if (!IsReadingsRunning)
			{
				return;
			}

			_ = Task.Run(StartReadingsRun);
		}

		/// <summary>
		/// Start the readings run.
		/// </summary>
		private async Task StartReadingsRun()
		{
			_logger.Debug("Getting readings for conductivity cal before starting page.");
			await RunReadingsAsync();
		}

		/// <summary>
		/// Stop the readings run.
		/// </summary>
		private void StopReadingsRun()
		{
			// The flag is cleared before the timer is disposed so a pass already in progress does
			// not reschedule; its finally block still creates one timer, which then sees the flag
			// and stops.
			IsReadingsRunning = false;
			if (readingsLoopTimer != null)
			{
				readingsLoopTimer.Dispose();
				readingsLoopTimer = null;
			}
		}

		/// <summary>
		/// Sets the calibration.
		/// </summary>
		public async Task<bool> SetCalibration(CalibrationObject calibration)
		{
			// Stops the polling reads so they do not interleave with the parameter writes below.
			StopReadingsRun();

			try
			{
				_logger.Debug("Finishing the Conductivity Calibration.");
				var channelProp = _onsetDevice.Properties.ChannelBy(_conductivityChanOrdinal, "").Value as ElectricalConductivityChannel;

				(channelProp.ConductivityCalbration as ConductivityCalibration).CalibrationDate = 0;
				(channelProp.ConductivityCalbration as ConductivityCalibration).Points = new List<IConductivityCalibrationPoint>();
				_logger.Debug("Emptying the Calibration points in channel");

				foreach (var reading in calibration.CalPoints.Select(x => x.Reading))
				{
					(channelProp.ConductivityCalbration as ConductivityCalibration).Points.Add(new ConductivityCalibrationPoint
					{
						MeasuredConductivity = (float)reading.ECConductivityFactoryCal,
						ReferenceConductivity = (float)reading.ECConductivitySolution,
						Temperature = (float)reading.TempC,
						SCMeasuredConductivity = (float)reading.ScCalibratedVal,
						SCReferenceConductivity = (float)reading.SConductivitySolution
					});
					_logger.Debug($"Point adding. Current count = {channelProp.ConductivityCalbration.Points.Count}");
					_logger.Debug($"Point info. Ref Cond {reading.SConductivitySolution}. Measured = {reading.ScCalibratedVal}." + $" EC Measured {reading.ECConductivityFactoryCal}. EC Solution {reading.ECConductivitySolution}");
				}

				// reset the zero params that are there
				var devicePropData = ParameterSerializer.Serialize(_onsetDevice, new string[] { "CalibrationEpochTime" }, _conductivityChanOrdinal - 1);
				var cmd = new CommandSETPARAMS(_logger, devicePropData);
				await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);
				var resetCommand = new CommandRESETPARAMS(_logger, (short)(_conductivityChanOrdinal - 1));
				await _onsetDevice.ExecuteCommand(resetCommand, CancellationToken.None);

				_logger.Debug("Setting the calibration to the logger");
				(channelProp.ConductivityCalbration as ConductivityCalibration).CalibrationDate = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

				CommandResponse response;
				// The first batch always carries the epoch and points 0 and 1; later batches carry
				// two points each, up to point 7.
				var str = new string[] { "CalibrationEpochTime", "ECMeasuredPoint0", "ECExpectedPoint0", "SCMeasuredPoint0", "SCExpectedPoint0", "SCTemperaturePoint0", "ECMeasuredPoint1", "ECExpectedPoint1", "SCMeasuredPoint1", "SCExpectedPoint1", "SCTemperaturePoint1" };
				devicePropData = ParameterSerializer.Serialize(_onsetDevice, str, _conductivityChanOrdinal - 1);

				cmd = new CommandSETPARAMS(_logger, devicePropData);
				response = await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);

				if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
				{
					return false;
				}

				str = new string[] { "ECMeasuredPoint2", "ECExpectedPoint2", "SCMeasuredPoint2", "SCExpectedPoint2", "SCTemperaturePoint2", "ECMeasuredPoint3", "ECExpectedPoint3", "SCMeasuredPoint3", "SCExpectedPoint3", "SCTemperaturePoint3" };
				devicePropData = ParameterSerializer.Serialize(_onsetDevice, str, _conductivityChanOrdinal - 1);
				// A zero at index 2 of the serialized batch is treated as an empty batch, and the
				// method stops with success without sending it.
				if (devicePropData[2] > 0)
				{
					cmd = new CommandSETPARAMS(_logger, devicePropData);
					response = await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);
				}
				else
				{
					return true;
				}

				if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
				{
					return false;
				}

				str = new string[] { "ECMeasuredPoint4", "ECExpectedPoint4", "SCMeasuredPoint4", "SCExpectedPoint4", "SCTemperaturePoint4", "ECMeasuredPoint5", "ECExpectedPoint5", "SCMeasuredPoint5", "SCExpectedPoint5", "SCTemperaturePoint5" };
				devicePropData = ParameterSerializer.Serialize(_onsetDevice, str, _conductivityChanOrdinal - 1);
				if (devicePropData[2] > 0)
				{
					cmd = new CommandSETPARAMS(_logger, devicePropData);
					response = await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);
				}
				else
				{
					return true;
				}

				if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
				{
					return false;
				}

				str = new string[] { "ECMeasuredPoint6", "ECExpectedPoint6", "SCMeasuredPoint6", "SCExpectedPoint6", "SCTemperaturePoint6", "ECMeasuredPoint7", "ECExpectedPoint7", "SCMeasuredPoint7", "SCExpectedPoint7", "SCTemperaturePoint7" };
				devicePropData = ParameterSerializer.Serialize(_onsetDevice, str, _conductivityChanOrdinal - 1);
				// If this batch is empty, the previous batch's successful response is checked
				// again, so the method still returns true.
				if (devicePropData[2] > 0)
				{
					cmd = new CommandSETPARAMS(_logger, devicePropData);
					response = await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);
				}


				if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
				{
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				_logger.Error("Set Calibration Message : " + ex.Message + ".");
				_logger.Error("Set Calibration Stacktrace : " + ex.StackTrace + ".");
				return false;
			}
			finally
			{
				_logger.Debug("Finished the conductivity Calibration");
			}
		}

		/// <summary>
		/// Start the keeep alives
		/// </summary>
		/// <returns>The keeep alives.</returns>
		private Task StartKeepAliveAndSensorInfoAsync()
		{
			return Task.Run(async () =>
			{
				_logger.Debug("Starting the KeepAliveOperation again.");
				if (_onsetDevice.KeepAliveOperation != null)
				{
					await _onsetDevice.KeepAliveOperation.StartTask();
				}
				if (_onsetDevice.SensorInfoOperation != null)
				{
					await _onsetDevice.SensorInfoOperation.StartTask();
				}
			});
		}

		/// <summary>
		/// Stop the keep alives
		/// </summary>
		/// <returns>The keep alives.</returns>
		private Task StopKeepAliveAndSensorInfoAsync()
		{
			return Task.Run(async () =>
			{
				_logger.Debug("Stopping the KeepAliveOperation.");
				if (_onsetDevice.KeepAliveOperation != null)
				{
					await _onsetDevice.KeepAliveOperation.StopTask();
				}
				if (_onsetDevice.SensorInfoOperation != null)
				{
					await _onsetDevice.SensorInfoOperation.StopTask();
				}
			});


		}

		/// <summary>
		/// Start the listener for calibration reading
		/// </summary>
		public void StartListener()
		{
			if (IsReadingsRunning)
			{
				StopReadingsRun();
			}
			_logger?.Debug("ConductivityCalibrationOperation: Calibrating Reading Op started");
			IsKilled = false;
			// Not awaited; RunReadings keeps going through operationLoopTimer until IsKilled is
			// set or the device disconnects.
			Task.Run(RunReadings);
		}

		/// <summary>
		/// Stop the listener for calibration.
		/// </summary>
		public void StopListener()
		{
			// Restarts the reading loop 1.5 seconds after the listener stops, so the two loops do
			// not send commands at the same time.
			lock (_listenerLock)
			{
				IsReadingsRunning = true;
				var delayTask = Task.Delay(1500);
				Task.WhenAll(delayTask).ContinueWith(obj => StartReadingsRun());
				IsKilled = true;
			}
			if (IsRunning)
			{
				// Waits up to 2 seconds for a pass in progress to signal that it has exited; if
				// the wait times out, stopping continues anyway.
				_listenerStoppedEvent.WaitOne(new TimeSpan(0, 0, 2));
			}

			if (operationLoopTimer != null)
			{
				operationLoopTimer.Dispose();
				operationLoopTimer = null;
			}

			_logger?.Debug("ConductivityCalibrationOperation: StopListener stopped");
		}

		/// <summary>
		/// Handles the timer fired.
		/// </summary>
		/// <param name="data">Data.</param>
		private void HandleTimerFired(object data)
		{
			_logger?.Debug("HandleTimerFired: started");

			if (IsInvalid())
			{
				_listenerStoppedEvent.Set();
				return;
			}

			// Each tick restarts through ContinueListener, which also stops the reading loop again.
			Task.Run(ContinueListener);

		}

		/// <summary>
		/// Continues the listener loop unless it has been stopped.
		/// </summary>
		private void ContinueListener()
		{
			lock (_listenerLock)
			{
				if (IsInvalid())
				{
					_listenerStoppedEvent.Set();
					return;
				}
				if (IsReadingsRunning)
				{
					StopReadingsRun();
				}
				Task.Run(RunReadings);
			}
		}

		/// <summary>
		/// Determines if is invalid or not.
		/// </summary>
		/// <returns><c>true</c>, if is invalid was ised, <c>false</c> otherwise.</returns>
		private bool IsInvalid()
		{
			if (IsKilled || !_onsetDevice.IsConnected)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Runs the readings.
		/// </summary>
		private async Task RunReadings()
		{
			try
			{
				IsRunning = true;
				if (IsInvalid())
				{
					_listenerStoppedEvent.Set();
					return;
				}

				_logger?.Debug($"ConductivityCalibrationOperation: RunReadings running");
				var newread64Command = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);

				// A null response throws here and the outer catch logs it; the timer in finally
				// still reschedules the loop.
				if ((await _onsetDevice.ExecuteCommand(newread64Command, CancellationToken.None)).CommandStatus != STATUS_CODES.STATUS_OK)
				{
					_logger?.Debug($"ConductivityCalibrationOperation: RunReadings - Command {newread64Command.CommandName} failed");
				}
				try
				{
					var updateDictionary = new Dictionary<int, double>();
					double conductivityECFacCal = 0;
					double calculatedSCValue = 0;
					if (newread64Command.ChannelMeasurements != null)
					{
						foreach (var value in newread64Command.ChannelMeasurements)
						{
							// A duplicate ordinal in the response throws, and the inner catch
							// drops the whole reading.
							updateDictionary.Add((int)value.ChannelOrdinal, value.ChannelMeasurement);
						}
						if (!updateDictionary.ContainsKey(_conductivityChanOrdinal))
						{
							// Returns without raising a reading, but the finally block still
							// schedules the next pass.
							return;
						}
						var conductivityCommand = new CommandRETURNMEASUREMENTS(_logger, ((IDeviceProperty<ISensorPort>)_onsetDevice.Properties[_sensorPort]).Value.ConnectedSensor.SerialNumber.ToString(), 7);
						if ((await _onsetDevice.ExecuteCommand(conductivityCommand, CancellationToken.None)).CommandStatus != STATUS_CODES.STATUS_OK)
						{
							_logger?.Debug($"RunReadings: {conductivityCommand.CommandName} failed");
						}
						else
						{
							conductivityECFacCal = conductivityCommand.Measurement;
							// Compensates to 25 °C: SC = EC × 100 / (100 + k·(T − 25)). With EC
							// 1000, k 1.91, and T 35, this gives 1000 × 100 / 119.1 ≈ 839.6.
							calculatedSCValue = conductivityCommand.Measurement * (100 / (100 + _tempCoefficient * (updateDictionary[_tempChanOrdinal] - 25)));
						}
					}

					// If the temperature or SC ordinal is missing, the indexer throws and the
					// reading is dropped. When the factory-cal read fails, both computed values
					// are sent as 0.
					_onCalibrationReading?.Invoke(this, new ConductivityCalibrationReading(
						updateDictionary[_tempChanOrdinal],
						calculatedSCValue,
						updateDictionary[_spConductivityChanOrdinal],
						conductivityECFacCal,
						updateDictionary[_conductivityChanOrdinal],
						_tempCoefficient));
				}
				catch (Exception e)
				{
					_logger?.Error($"ConductivityCalibrationOperation: Caught exception \"{e.Message}\" invoking EventHandler");
				}
			}
			catch (Exception e)
			{
				_logger?.Error($"ConductivityCalibrationOperation: Caught exception \"{e.Message}\" while setting up NEWREAD64");
			}
			finally
			{
				_logger?.Debug($"ConductivityCalibrationOperation: RunReadings - Finishing the loop, will run again in {kLOOP_PERIOD_SECONDS} seconds - Exiting");
				// Rescheduled even after failures; the next tick checks IsInvalid to end the loop.
				operationLoopTimer = new Timer(HandleTimerFired, 0, kLOOP_PERIOD_SECONDS * 1000, -1);
				IsRunning = false;
			}
		}
	}
}
