/*
 * Runs a repeating keep-alive poll against one connected device. Each pass sends the status and
 * read commands that suit the device's type and model, writes the decoded results into the
 * device's properties, and publishes a RealtimeDataMessage. StartTask starts a pass under the
 * inherited operation lock. The pass's finally block then arms a one-shot Timer, and when it fires
 * HandleTimerFired either starts the next pass or, if the operation was killed or the device
 * disconnected, sets keepaliveStoppedEvent and schedules nothing. StopTask sets the kill flag,
 * waits up to one loop period for a running pass to signal, and then disables and disposes the
 * timer. The constructor picks the one status decoder that matches the device family, and the
 * branches of ExecuteKeepAlive read from it.
 */
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Common;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Channels;
using LorraVex.Common.Sensors;
using LorraVex.Common.Models;
using LorraVex.Models;
using LorraVex.Sensors.Xfers;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Abstractions.Sensors;

namespace LorraVex.Devices.Connection
{
    /// <summary>
    /// Keep-alive operation for a single device. The instance holds per-device decoder state
    /// between passes, so each device needs its own instance. Passes are serialized through
    /// _operationLock, which comes from the Operation base class.
    /// </summary>
    public class KeepConnectionAliveOperation : Operation
    {
        /// <summary>
        /// May be null: most calls go through the null-conditional operator, so the operation can
        /// be built without a logger for most paths.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// When false, the generic logger path stops after STATUS64. It skips the event status,
        /// alarm state, alarm chirp and sensor reads, so the message published at the end of the
        /// pass carries no sensor readings from that path.
        /// </summary>
        private readonly bool Publish;
        /// <summary>
        /// Set back to true by every StartTask call, and the timer re-enters through StartTask each
        /// period. In the non-dynamic generic logger path, a true value sends NEWREAD64 a second
        /// time in the same pass and then clears the flag.
        /// </summary>
        private bool FirstPass = true;
        private Device TelnotroDevice;
        /// <summary>
        /// Defaults to 5 seconds and is changed to 2 in the constructor for model number 8193. It
        /// sets the delay of the next timer, the longest time StopTask waits for a running pass,
        /// and how far back the message timestamp is set.
        /// </summary>
        private readonly int LOOP_PERIOD_SECONDS = 5;
        /// <summary>
        /// A one-shot timer, made again at the end of every pass with a period of -1, so each
        /// instance fires HandleTimerFired once.
        /// </summary>
        private Timer loopTimer;
        /// <summary>
        /// Auto-reset, so a single Set releases one WaitOne in StopTask and the event then clears
        /// itself. Every place that sees IsInvalid() sets it, whether inside a pass or in the timer
        /// callback.
        /// </summary>
        private AutoResetEvent keepaliveStoppedEvent = new AutoResetEvent(initialState: false);
        /// <summary>
        /// Set by StopTask and cleared by StartTask. IsInvalid checks it between command groups, so
        /// a stop takes effect at the next check rather than in the middle of a command.
        /// </summary>
        private bool IsKilled;
        /// <summary>
        /// True from just after the firmware-update check until the finally block of
        /// ExecuteKeepAlive. StopTask waits on keepaliveStoppedEvent only while it is true.
        /// </summary>
        private bool IsRunning;
        /// <summary>
        /// Status decoder for the generic logger path and the model 8193 path. The constructor
        /// builds it for development devices and for models outside the USB families.
        /// </summary>
        private MXLoggerStatus loggerStatus;
        /// <summary>
        /// Status decoder for USB loggers that are not Phoenix models, fed from the STATUS command
        /// returned by GetUSBLoggerBasicInfoAsync.
        /// </summary>
        private USeriesLoggerStatus usb8BitLoggerStatus;
        /// <summary>
        /// Status decoder for USB Phoenix loggers, fed from STATUS64 inside
        /// GetUSBPhoenixCurrentReadingsAsync.
        /// </summary>
        private USBPhoenixLoggerStatus usbPhoenixLoggerStatus;
        /// <summary>
        /// Built only for gateways. The gateway branch of ExecuteKeepAlive updates it and reads it
        /// back.
        /// </summary>
        private MXGatewayStatus gatewayStatus;

        /// <summary>
        /// Lets callers read the kill flag that StopTask sets and StartTask clears.
        /// </summary>
        public bool Killed => IsKilled;

        /// <summary>
        /// Takes no device traffic: it only stores its arguments and picks a status decoder from
        /// the model number. For a non-gateway device the model number must be present. StartOfData
        /// and DeviceSize must also carry values for every family except development devices,
        /// because the code reads them with .Value, which throws InvalidOperationException on a
        /// null nullable.
        /// </summary>
        public KeepConnectionAliveOperation(Device telnotroDevice, ILogger logger, bool publish)
        {
            TelnotroDevice = telnotroDevice;
            _logger = logger;
            Publish = publish;
            // Gateways and loggers use different decoders, and exactly one of the decoder fields
            // is assigned per instance.
            if (!telnotroDevice.IsGateway)
            {
                // Read with the null-conditional operator so that development devices, which never
                // use these values, may lack the properties.
                int? num = telnotroDevice.Properties.StartOfData?.Value;
                int? num2 = telnotroDevice.Properties.DeviceSize?.Value;
                // The checks run in order and the first match wins. Development devices get an
                // MXLoggerStatus with start and size of zero, whatever the device reports.
                if (UtilityMethods.IsDevelopmentDevice(telnotroDevice.Properties.ModelNumber.Value))
                {
                    loggerStatus = new MXLoggerStatus(0u, 0u, _logger);
                }
                else if (UtilityMethods.IsUSeriesLogger(telnotroDevice.Properties.ModelNumber.Value))
                {
                    // The nullable ints are cast to uint for the decoder. A negative property
                    // value would wrap to a large unsigned number.
                    usb8BitLoggerStatus = new USeriesLoggerStatus((uint)num.Value, (uint)num2.Value, _logger);
                }
                else if (UtilityMethods.IsUSBPhoenixLogger(telnotroDevice.Properties.ModelNumber.Value))
                {
                    usbPhoenixLoggerStatus = new USBPhoenixLoggerStatus((uint)num.Value, (uint)num2.Value, _logger);
                }
                else
                {
                    // All remaining logger models fall back to MXLoggerStatus built from the
                    // device's start of data and size.
                    loggerStatus = new MXLoggerStatus((uint)num.Value, (uint)num2.Value, _logger);
                }
                // Model number 8193 polls every 2 seconds instead of 5. Unless the device is RX,
                // gateway, shuttle or USB, the same model number also selects its own branch in
                // ExecuteKeepAlive.
                if (telnotroDevice.Properties.ModelNumber.Value == 8193)
                {
                    LOOP_PERIOD_SECONDS = 2;
                }
            }
            else
            {
                // The gateway decoder takes no size parameters; its content comes from each
                // GATEWAYSTATUS response.
                gatewayStatus = new MXGatewayStatus();
            }
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object. It removes
        /// RealtimeDataMessage_Handler from NorsaFen.Current's RealtimeDataMessage subscriptions.
        /// </summary>
        ~KeepConnectionAliveOperation()
        {
            NorsaFen.Current.Unsubscribe<RealtimeDataMessage>(RealtimeDataMessage_Handler);
        }

        /// <summary>
        /// Has no await, so the returned task completes as soon as RunKeepAlive returns. Any later
        /// part of the pass continues on its own, and the next pass is scheduled from that pass's
        /// finally block, not by the caller.
        /// </summary>
        public async Task StartTask()
        {
            _logger?.Debug("StartTask: KeepConnectionAlive started");
            // Clearing the kill flag here lets a StopTask/StartTask pair restart polling on the
            // same instance.
            IsKilled = false;
            FirstPass = true;
            RunKeepAlive();
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread. The data argument receives the state value
        /// 0 supplied when the timer is created and is not read.
        /// </summary>
        private void HandleTimerFired(object data)
        {
            _logger?.Debug("HandleTimerFired: started");
            // When the operation is killed or the device is disconnected, no new pass starts and
            // therefore no new timer is created, so the chain of passes ends here after signalling
            // any waiting StopTask.
            if (IsInvalid())
            {
                keepaliveStoppedEvent.Set();
            }
            else
            {
                // Starts the next pass. This goes through StartTask, which also resets IsKilled
                // and FirstPass.
                StartTask();
            }
        }

        /// <summary>
        /// Contains no await and blocks the calling thread for up to LOOP_PERIOD_SECONDS while a
        /// pass is in progress. It returns even if the wait times out.
        /// </summary>
        public async Task StopTask()
        {
            // Set before the wait so that the running pass's next IsInvalid check returns true and
            // sets keepaliveStoppedEvent.
            IsKilled = true;
            if (IsRunning)
            {
                // Bounded by one loop period, for example 5 seconds by default or 2 seconds for
                // model 8193, so a pass stuck on a command cannot hold StopTask forever.
                keepaliveStoppedEvent.WaitOne(new TimeSpan(0, 0, LOOP_PERIOD_SECONDS));
            }
            if (loopTimer != null)
            {
                // Change(-1, -1) is Timeout.Infinite for both the due time and the period, which
                // cancels a pending callback before the timer is disposed.
                loopTimer.Change(-1,-1);
                loopTimer.Dispose();
                // Cleared so that a second StopTask call skips disposal.
                loopTimer = null;
            }
            _logger?.Debug("StopOperation: KeepConnectionAlive stopped");
        }

        /// <summary>
        /// Shared stop test: true when the operation is killed or the device reports itself
        /// disconnected. Callers that get true set keepaliveStoppedEvent and return. The pass's
        /// finally block still arms one more timer, and HandleTimerFired then sees the same state
        /// and ends the chain.
        /// </summary>
        private bool IsInvalid()
        {
            if (IsKilled)
            {
                return true;
            }
            if (!TelnotroDevice.IsConnected)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Holds _operationLock while ExecuteKeepAlive runs. Because ExecuteKeepAlive is async
        /// void, the call returns and the lock is released at its first await that does not
        /// complete at once; work after that point runs outside the lock.
        /// </summary>
        private void RunKeepAlive()
        {
            lock (_operationLock)
            {
                ExecuteKeepAlive();
            }
        }

        /// <summary>
        /// Produces the current readings and status of a USB Phoenix logger. It sends NEWREAD64,
        /// STATUS64 and EVENTST64 in that order and stops at the first failure, returning the array
        /// built so far, which is empty at that point. On success it updates the device's readings,
        /// data file pointer, memory and state flags as a side effect. It returns null only when
        /// the device has no SensorReadings property.
        /// </summary>
        private async Task<SensorReadingArray> GetUSBPhoenixCurrentReadingsAsync(Device telnotroDevice, IUsbDeviceBasicInfoService usbBasicInfoService)
        {
            // Declared at method level because the state-channel closure below captures it
            // together with stateValue.
            string stateLabel;
            // Snapshot of the channel values, taken once so the loop below iterates a fixed list.
            List<IChannel> channelList = ((IEnumerable<IDeviceProperty<IChannel>>)TelnotroDevice.Properties.Channels).Select((IDeviceProperty<IChannel> c) => c.Value).ToList();
            SensorReadingArray sensorReadingArray = new SensorReadingArray();
            short _modelNumber = telnotroDevice.Properties.ModelNumber.Value;
            // A null return tells the caller to leave the message without readings. The failure
            // returns below give an empty array instead, which the caller treats as success.
            if (TelnotroDevice.Properties.SensorReadings == null)
            {
                return null;
            }
            // Each reading is cast to the concrete SensorReading so it can be updated in place; a
            // different ISensorReading implementation would make the cast throw.
            List<SensorReading> sensorReadings = TelnotroDevice.Properties.SensorReadings.Value.Select((ISensorReading sensorReading) => (SensorReading)sensorReading).ToList();
            double stateValue = 0.0;
            // Calibration input for NEWREAD64. It stays an empty list for every model except
            // UX100, which adds exactly one array.
            List<float[]> coefficient = new List<float[]>();
            // For UX100, EEPROM data is loaded once and stored on the device. Later passes find
            // EEPROMData set and skip the service calls.
            if (UtilityMethods.IsUX100Logger(_modelNumber))
            {
                if (TelnotroDevice.Properties.EEPROMData?.Value == null)
                {
                    // If the service has no cached EEPROM data for this address, GetCoefficients
                    // is awaited first, and the data is then read back from the service.
                    if (usbBasicInfoService.GetEEPROMData(TelnotroDevice.DeviceAddress) == null)
                    {
                        await usbBasicInfoService.GetCoefficients(TelnotroDevice.DeviceAddress, _modelNumber);
                    }
                    TelnotroDevice.Properties.SetValue<IEEPROMData>("EEPROMData", usbBasicInfoService.GetEEPROMData(TelnotroDevice.DeviceAddress), false, false, PropertyType.Configurable);
                    // Commit is called after SetValue so the stored EEPROM data is kept as the
                    // committed value and is still there on the next pass.
                    TelnotroDevice["EEPROMData"].Commit();
                }
                IEEPROMData eepromData = TelnotroDevice.Properties.EEPROMData?.Value;
                // Uses the first channel's calibration bytes as floats. When no EEPROM data is
                // available it adds an empty float array, so the list still has one entry.
                coefficient.Add((eepromData == null ? null : UtilityMethods.ToFloatArray(eepromData.Channels[0].ChannelCalib)) ?? Array.Empty<float>());
            }
            LorraVex.Commands.USBCommands.CommandNEWREAD64 newRead64Command = new LorraVex.Commands.USBCommands.CommandNEWREAD64(_logger, _modelNumber, coefficient);
            // All commands here use CancellationToken.None, so only the device layer can end a
            // command early; StopTask cannot.
            CommandResponse newReadCommandResult = await telnotroDevice.ExecuteCommand(newRead64Command, CancellationToken.None);
            if (newReadCommandResult == null || newReadCommandResult.CommandStatus != 0)
            {
                _logger?.Error("GetCurrentReadingsAsync: CommandNEWREAD64 failed with status " + (newReadCommandResult == null ? "null" : newReadCommandResult.CommandStatus.ToString()));
                // A failed read returns the still-empty array and leaves the device properties
                // from the previous pass unchanged.
                return sensorReadingArray;
            }
            byte[] newReadData = newReadCommandResult.ResponseData;
            _logger?.Debug($"GetCurrentReadingsAsync: ModelNumber = {_modelNumber}, ResponseData Length = {newReadData.Length}");
            // STATUS64 supplies Delay, which is used in the runtime percentage, and
            // DataFilePointer, which is clamped at the end, as well as the values given to the
            // Phoenix status decoder.
            LorraVex.Commands.USBCommands.CommandSTATUS64 statusCommand = new LorraVex.Commands.USBCommands.CommandSTATUS64(_logger);
            CommandResponse statusCommandResult = await telnotroDevice.ExecuteCommand(statusCommand, CancellationToken.None);
            if (statusCommandResult == null || statusCommandResult.CommandStatus != 0)
            {
                _logger?.Error($"GetCurrentReadingsAsync: CommandSTATUS64 failed with status {statusCommandResult?.CommandStatus}");
                return sensorReadingArray;
            }
            _logger?.Debug($"GetCurrentReadingsAsync: Status Data - SFBits: {statusCommand.SFBits}, DataFilePointer: {statusCommand.DataFilePointer}, Interval: {statusCommand.Interval}, Delay: {statusCommand.Delay}");
            // EVENTST64 supplies StatBits for state channels and FireBits for event channels.
            CommandEVENTST64 eventStatusCommand = new CommandEVENTST64(_logger);
            CommandResponse eventStatusCommandResult = await telnotroDevice.ExecuteCommand(eventStatusCommand, CancellationToken.None);
            if (eventStatusCommandResult == null || eventStatusCommandResult.CommandStatus != 0)
            {
                _logger?.Error($"GetCurrentReadingsAsync: CommandEVENTST64 failed with status {eventStatusCommandResult?.CommandStatus}");
                return sensorReadingArray;
            }
            _logger.Debug($"GetCurrentReading: STAT = {eventStatusCommand.StatBits}, Subcode =  {eventStatusCommand.StatBitsSubCodes}, FIRE = {eventStatusCommand.FireBits} , Subcode2 = {eventStatusCommand.FireBitsSubCodes}");
            // Only index 0 carries a value: the raw reading of the current channel.
            int[] dataPoints = new int[3];
            double percentageChange;
            // Starts empty and is replaced by a one-element array when a Pulse channel is read.
            // Channels are visited in ChannelId order, so a derived channel only sees this cycle's
            // pulse value if the pulse channel has a lower ChannelId.
            double[] pulseChannelValues = new double[0];
            // UX90 loggers decode each channel from the NEWREAD64 bytes. All other Phoenix models
            // take one value per sensor type from the command's ParameterDetails.
            if (UtilityMethods.IsUX90Logger(telnotroDevice.Properties.ModelNumber.Value))
            {
                // Visits channels that have logging enabled plus the battery channel whatever its
                // logging flag, in ascending ChannelId order.
                foreach (IChannel channel in from x in channelList
                                             where x.IsLoggingEnabled || x.SensorSpec.SensorType == SensorType.Battery
                                             select x into c
                                             orderby c.ChannelId
                                             select c)
                {
                    dataPoints[1] = 0;
                    // The battery channel is read as an 8-bit field and every other channel as a
                    // 32-bit field.
                    int bitsToRead = ((channel.SensorSpec.SensorType == SensorType.Battery) ? 8 : 32);
                    if (channel is IUX90Channel uX90Channel)
                    {
                        if (uX90Channel.UX90ChannelType != UX90ChannelType.Event || uX90Channel.UX90ChannelType != UX90ChannelType.State)
                        {
                            IUX90Channel valueChannel = (IUX90Channel)channel;
                            try
                            {
                                // Reads bitsToRead bits at the channel's Offset in the response.
                                // If the offset falls outside the data, the exception is logged
                                // and the raw value is taken as 0.
                                dataPoints[0] = UtilityMethods.GetXBits(newReadData, valueChannel.Offset, bitsToRead);
                            }
                            catch (Exception ex)
                            {
                                _logger?.Error("GetCurrentReadingsAsync: Error getting XBits for channel " + valueChannel.ChannelName + ": " + ex.Message);
                                dataPoints[0] = 0;
                            }
                            // Runtime channels report how much of the current logging interval has
                            // elapsed, as a percentage.
                            if (valueChannel.ChannelEnabled && valueChannel.UX90ChannelType == UX90ChannelType.Runtime)
                            {
                                // The logging interval less the STATUS64 delay, floored at 1
                                // second so the division below can never be by zero. For example,
                                // a 60 s interval with Delay 0 gives 60.
                                int interval = Math.Max(1, (int)(TelnotroDevice.Properties.LoggingInterval.Value.TotalSeconds - statusCommand.Delay));
                                // Seconds left in the interval, never negative. With interval 60
                                // and raw 15, 45 remain; a raw value of 60 or more gives 0, which
                                // is 100%.
                                int remainingsecs = Math.Max(0, interval - dataPoints[0]);
                                double percentagePerSecond = 100.0 / (double)interval;
                                // With 45 seconds left of 60: 100 − 45 × (100 / 60) = 25.0. The
                                // next line clamps the result to the range 0–100.
                                percentageChange = 100.0 - (double)remainingsecs * percentagePerSecond;
                                percentageChange = Math.Max(Math.Min(percentageChange, 100.0), 0.0);
                                ((IEnumerable<SensorReading>)sensorReadings.OrderBy((SensorReading s) => s.Ordinal)).ToList().ForEach(delegate (SensorReading c)
                                {
                                    // A reading whose ordinal matches no channel is treated as
                                    // logging-enabled.
                                    bool? isLoggingEnabled = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.IsLoggingEnabled;
                                    bool valueOrDefault = isLoggingEnabled ?? true;
                                    if (c.Ordinal == valueChannel.ChannelId)
                                    {
                                        // Only the reading for this channel is updated. For
                                        // example, its label becomes "25.00 % " followed by the
                                        // channel's closed name.
                                        c.UpdateValue(percentageChange, valueChannel.ChannelEventName, ReadingValueType.Valid, valueOrDefault, channelEnabled: true, percentageChange.ToString("F2") + " % " + valueChannel.ChannelClosedName, "");
                                    }
                                });
                                _logger.Debug("getCurrentReading: Raw value = " + dataPoints[0] + ", Interval = " + telnotroDevice.Properties.LoggingInterval.Value.ToString() + ", Remainder = " + statusCommand.Delay + ", result = " + percentageChange);
                            }
                            else if (valueChannel.ChannelEnabled && valueChannel.UX90ChannelType == UX90ChannelType.Pulse)
                            {
                                // Converts the raw count through the channel's transfer function.
                                // The result becomes both this channel's reading and the only
                                // input for derived channels later in the loop.
                                double realData = valueChannel.Xfer.DataRawToReal(dataPoints[0]);
                                pulseChannelValues = new double[1] { realData };
                                ((IEnumerable<SensorReading>)sensorReadings.Where((SensorReading c) => c.Ordinal == valueChannel.ChannelId)).ToList().ForEach(delegate (SensorReading c)
                                {
                                    bool? isLoggingEnabled = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.IsLoggingEnabled;
                                    bool valueOrDefault = isLoggingEnabled ?? true;
                                    if (c.Ordinal == valueChannel.ChannelId)
                                    {
                                        c.UpdateValue(realData, "", ReadingValueType.Valid, valueOrDefault, channelEnabled: true, realData.ToString());
                                    }
                                });
                            }
                        }
                    }
                    // Event and State channels are decoded from EVENTST64 bits, not from the
                    // NEWREAD64 bytes.
                    if (channel is IUX90Channel eventOrStateChannel && (eventOrStateChannel.UX90ChannelType == UX90ChannelType.Event || eventOrStateChannel.UX90ChannelType == UX90ChannelType.State))
                    {
                        IUX90Channel ux90channel = (IUX90Channel)channel;
                        int eventSensorChnlStartIdx;
                        // Maps ChannelId to the bit index of its event field: 1 → 6, 2 → 8, 3 →
                        // 10, and any other id → 12, so each listed channel owns two adjacent
                        // bits.
                        if (channel.ChannelId == 1)
                        {
                            eventSensorChnlStartIdx = 6;
                        }
                        else if (channel.ChannelId == 2)
                        {
                            eventSensorChnlStartIdx = 8;
                        }
                        else if (channel.ChannelId == 3)
                        {
                            eventSensorChnlStartIdx = 10;
                        }
                        else
                        {
                            eventSensorChnlStartIdx = 12;
                        }
                        // The channel keeps this index, and the state test below reads it back
                        // through FirstEventIndex.
                        ux90channel.SetFirstEventIndex(eventSensorChnlStartIdx);
                        if (ux90channel.UX90ChannelType == UX90ChannelType.State)
                        {
                            // Tests one StatBits bit. For example, ChannelId 2 with StatBits
                            // 0x0100 has bit 8 set, giving the open name and value 0.0; a clear
                            // bit gives the closed name and 1.0.
                            if (((eventStatusCommand.StatBits >> ux90channel.FirstEventIndex) & 1) == 1)
                            {
                                stateLabel = ux90channel.ChannelOpenName;
                                stateValue = 0.0;
                            }
                            else
                            {
                                stateLabel = ux90channel.ChannelClosedName;
                                stateValue = 1.0;
                            }
                            ((IEnumerable<SensorReading>)sensorReadings.OrderBy((SensorReading s) => s.Ordinal)).ToList().ForEach(delegate (SensorReading c)
                            {
                                bool? isStateLoggingEnabled = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.IsLoggingEnabled;
                                bool stateLogging = isStateLoggingEnabled ?? true;
                                if (c.Ordinal == ux90channel.ChannelId)
                                {
                                    c.UpdateValue(stateValue, ux90channel.ChannelEventName, ReadingValueType.Valid, stateLogging, channelEnabled: true, stateLabel);
                                }
                            });
                        }
                        else if (ux90channel.UX90ChannelType == UX90ChannelType.Event)
                        {
                            double eventValue;
                            // Event channels test the FireBits bit one above their start index.
                            // For ChannelId 1 that is bit 7.
                            if (((eventStatusCommand.FireBits >> (eventSensorChnlStartIdx + 1)) & 1) == 1)
                            {
                                eventValue = ux90channel.EventValue;
                            }
                            else
                            {
                                eventValue = 0.0;
                            }
                            ((IEnumerable<SensorReading>)sensorReadings.OrderBy((SensorReading s) => s.Ordinal)).ToList().ForEach(delegate (SensorReading c)
                            {
                                bool? isEventLoggingEnabled = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.IsLoggingEnabled;
                                bool eventLogging = isEventLoggingEnabled ?? true;
                                if (c.Ordinal == ux90channel.ChannelId)
                                {
                                    // Adds EventValue to the reading's current value, so the value
                                    // grows on every pass in which the fire bit is set for as long
                                    // as the same reading object persists.
                                    c.UpdateValue(c.Value + eventValue, ux90channel.ChannelEventName, ReadingValueType.Valid, eventLogging, channelEnabled: true, $"{c.Value + eventValue} * {ux90channel.ChannelUnit}", ux90channel.CustomUnit);
                                }
                            });
                        }
                    }
                    // Checks for the concrete UX90Channel class. Instances of other classes fall
                    // through to the battery handling and the configured sensor 168 handling.
                    if (!(channel is UX90Channel))
                    {
                        if (channel.SensorSpec.SensorType == SensorType.Battery)
                        {
                            // Battery values come from the NEWREAD64 ParameterDetails, not from
                            // the channel's bits. A missing Voltage entry makes the unboxing cast
                            // throw, which ends this method and is caught in ExecuteKeepAlive.
                            Dictionary<SensorType, object> parameterDetails = newRead64Command.ParameterDetails;
                            double batteryVoltage = (double)parameterDetails.FirstOrDefault((KeyValuePair<SensorType, object> x) => x.Key == SensorType.Voltage).Value;
                            (TelnotroDevice.Properties.IsLowBattery as DeviceProperty).UpdateValueInternally((channel.Xfer as IBatteryXfer).IsLowBattery(batteryVoltage));
                            (TelnotroDevice.Properties.BatteryVoltageAtStart as DeviceProperty)?.UpdateValueInternally(batteryVoltage);
                            (TelnotroDevice.Properties.BatteryPercentage as DeviceProperty)?.UpdateValueInternally(parameterDetails.FirstOrDefault((KeyValuePair<SensorType, object> x) => x.Key == SensorType.Battery).Value);
                            (TelnotroDevice.Properties.Battery as DeviceProperty)?.UpdateValueInternally(parameterDetails.FirstOrDefault((KeyValuePair<SensorType, object> x) => x.Key == SensorType.Battery).Value);
                        }
                        else if (channel.ConfiguredSensorId == 168)
                        {
                            // Configured sensor 168 is computed from this cycle's pulse values
                            // through the channel's transfer function.
                            ISensorSpec sensorSpec = channel.SensorSpec;
                            if (channel.Xfer != null)
                            {
                                try
                                {
                                    double derivedValue = 0.0;
                                    if (channel.IsDerived)
                                    {
                                        // Non-derived channels with this sensor id keep the value
                                        // 0.0.
                                        derivedValue = channel.Xfer.KeepAliveDataRawToReal(-1, pulseChannelValues, null);
                                    }
                                    SensorReading readingToUpdate = sensorReadings.FirstOrDefault((SensorReading s) => s.Ordinal == channel.Ordinal);
                                    // A reading that exists and has logging enabled is updated in
                                    // place; otherwise a new reading is added, with isDerived
                                    // false and isConfigurable true.
                                    if (readingToUpdate != null && readingToUpdate.IsLoggingEnabled)
                                    {
                                        readingToUpdate.UpdateValue(derivedValue, channel.ChannelName, UtilityMethods.GetReadingValueType(sensorSpec, derivedValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled, derivedValue.ToString() + " " + channel.CustomUnit, channel.CustomUnit);
                                    }
                                    else
                                    {
                                        sensorReadings.Add(new SensorReading(sensorSpec, derivedValue, channel.CustomUnit ?? "", channel.Ordinal, isDerived: false, isConfigurable: true, channel.Order, channel.DefaultVisible, channel.Type, UtilityMethods.GetReadingValueType(sensorSpec, derivedValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled, channel.ChannelName));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure in one channel is logged with the configured
                                    // sensor id in hex and does not stop the remaining channels.
                                    _logger.Error($"GetCurrentReadingsAsync: Caught exception \"{ex.Message}\" while setting up UX90 sensor {channel.ConfiguredSensorId:X2} => {ex.StackTrace}");
                                }
                            }
                        }
                    }
                }
                // Only logging-enabled readings reach the returned array, in ordinal order.
                foreach (SensorReading loggedReading in from x in sensorReadings
                                                        where x.IsLoggingEnabled
                                                        orderby x.Ordinal
                                                        select x)
                {
                    sensorReadingArray.Add(loggedReading);
                }
            }
            else
            {
                // Non-UX90 Phoenix models update the battery properties from the first battery
                // channel, if there is one.
                IChannel channel = ((IEnumerable<IChannel>)from c in (IEnumerable<IDeviceProperty<IChannel>>)TelnotroDevice.Properties.Channels
                                                           select c.Value).FirstOrDefault((Func<IChannel, bool>)((IChannel c) => c.SensorSpec.SensorType == SensorType.Battery));
                if (channel != null)
                {
                    // Uses the dictionary indexer, so a missing Battery entry throws
                    // KeyNotFoundException rather than giving a default.
                    double parameterValue = (double)newRead64Command.ParameterDetails[SensorType.Battery];
                    (TelnotroDevice.Properties.IsLowBattery as DeviceProperty).UpdateValueInternally((channel.Xfer as IBatteryXfer).IsLowBattery(parameterValue));
                    (TelnotroDevice.Properties.BatteryPercentage as DeviceProperty)?.UpdateValueInternally(parameterValue);
                    (TelnotroDevice.Properties.Battery as DeviceProperty)?.UpdateValueInternally(parameterValue);
                }
                ((IEnumerable<SensorReading>)from s in sensorReadings
                                             orderby s.Ordinal
                                             select s).ToList().ForEach(delegate (SensorReading c)
                                             {
                                                 // Each reading takes the ParameterDetails value for
                                                 // its own sensor type and is marked Valid. Unlike
                                                 // the UX90 path, every reading is added to the array
                                                 // whatever its logging flag.
                                                 bool? isLoggingEnabled = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.IsLoggingEnabled;
                                                 bool isLogging = isLoggingEnabled ?? true;
                                                 string channelName = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.ChannelName;
                                                 c.UpdateValue((double)Enumerable.FirstOrDefault(newRead64Command.ParameterDetails, (KeyValuePair<SensorType, object> x) => x.Key == c.SensorSpec.SensorType).Value, channelName ?? string.Empty, ReadingValueType.Valid, isLogging, channelEnabled: true);
                                                 sensorReadingArray.Add(c);
                                             });
            }
            (TelnotroDevice.Properties.SensorReadings as DeviceProperty).UpdateValueInternally(sensorReadingArray);
            // The stored pointer is never below StartOfData. For example, a device pointer of 100
            // with StartOfData 512 gives 512, and 700 stays 700.
            uint dataFilePointer = (uint)(((long)statusCommand.DataFilePointer > TelnotroDevice.Properties.StartOfData.Value) ? (int)statusCommand.DataFilePointer : TelnotroDevice.Properties.StartOfData.Value);
            (TelnotroDevice.Properties.DataFilePointer as DeviceProperty).UpdateValueInternally((int)dataFilePointer);
            // The decoder is loaded from STATUS64 first, because the property updates that follow
            // all read from it.
            usbPhoenixLoggerStatus.SetStatusValues(statusCommand);
            (TelnotroDevice.Properties.Memory as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.GetMemoryPercentage(TelnotroDevice));
            (TelnotroDevice.Properties.IsLogging as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.IsLogging());
            (TelnotroDevice.Properties.IsJustPowered as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.IsJustPowered());
            (TelnotroDevice.Properties.IsConfigured as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.isConfigured());
            (TelnotroDevice.Properties.IsStoppedWithNoRestart as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.IsStoppedWithNoRestart());
            (TelnotroDevice.Properties.IsNotReadOut as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.NotReadout());
            (TelnotroDevice.Properties.IsAwaitingDelayedStart as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.IsDelaying());
            (TelnotroDevice.Properties.IsAwaitingPushButtonStart as DeviceProperty).UpdateValueInternally(usbPhoenixLoggerStatus.IsAwaitingPushButtonStart());
            // The same array was just stored as the device's SensorReadings, so the caller reads
            // the updated readings from the device.
            return sensorReadingArray;
        }

        /// <summary>
        /// One keep-alive pass. It branches in order on development device, RX, gateway, Shuttle,
        /// USB, model 8193, and then the generic logger path, and each branch sends its own
        /// commands. Any exception is caught and logged, and the finally block always arms the next
        /// timer, even after an early return.
        /// </summary>
        private async void ExecuteKeepAlive()
        {
            try
            {
                try
                {
                    // While a sensor firmware update is in progress the pass does nothing. The
                    // finally block still arms the timer, so polling is paused rather than
                    // stopped.
                    if (TelnotroDevice.Properties.IsSensorFirmwareUpdateInProgress?.Value ?? false)
                    {
                        return;
                    }
                    // Set only after the firmware check, so a skipped pass leaves StopTask free to
                    // continue without waiting.
                    IsRunning = true;
                    if (IsInvalid())
                    {
                        keepaliveStoppedEvent.Set();
                        return;
                    }
                    // Development devices only receive STATUS64. The result is logged on failure
                    // and otherwise unused, and no message is published.
                    if (UtilityMethods.IsDevelopmentDevice(TelnotroDevice.Properties.ModelNumber.Value))
                    {
                        LorraVex.Commands.CommandSTATUS64 developmentStatusCommand = new LorraVex.Commands.CommandSTATUS64(_logger);
                        CommandResponse developmentResponse = TelnotroDevice.ExecuteCommand(developmentStatusCommand, CancellationToken.None).Result;
                        if (developmentResponse == null || developmentResponse.CommandStatus != 0)
                        {
                            _logger?.Debug("RunKeepAlive: Command " + developmentStatusCommand.CommandName + " failed");
                        }
                        return;
                    }
                    _logger?.Debug("RunKeepAlive: KeepConnectionAlive running");
                    // The message is timestamped one loop period in the past, for example now
                    // minus 5 seconds, or now minus 2 seconds for model 8193.
                    RealtimeDataMessage realtimeDataMessage = new RealtimeDataMessage(DateTime.Now.AddSeconds(-LOOP_PERIOD_SECONDS));
                    // RX devices only refresh their system id; the published message then carries
                    // only its timestamp.
                    if (TelnotroDevice.Properties.DeviceType.Value == DeviceType.RX)
                    {
                        await TelnotroDevice.ExecuteRXStationGetSysID(CancellationToken.None);
                    }
                    else if (TelnotroDevice.Properties.IsGateway.Value)
                    {
                        CommandGATEWAYSTATUS gatewayStatusCommand = new CommandGATEWAYSTATUS(_logger);
                        // Blocks on .Result instead of awaiting, so these commands run on the
                        // current thread.
                        CommandResponse response = TelnotroDevice.ExecuteCommand(gatewayStatusCommand, CancellationToken.None).Result;
                        if (response.CommandStatus != 0)
                        {
                            _logger?.Debug("RunKeepAlive: Command " + gatewayStatusCommand.CommandName + " failed");
                        }
                        else
                        {
                            // The gateway decoder parses the raw response bytes, and the same
                            // decoded fields are copied into both the device properties and the
                            // outgoing message.
                            gatewayStatus.UpdateStatus(response.ResponseData);
                            (TelnotroDevice.Properties.LoggersInRange as DeviceProperty).UpdateValueInternally(gatewayStatus.NumbersOfLoggersInRange);
                            (TelnotroDevice.Properties.IsGatewayConfigured as DeviceProperty).UpdateValueInternally(gatewayStatus.IsGatewayConfigured);
                            (TelnotroDevice.Properties.IsGatewayRunning as DeviceProperty).UpdateValueInternally(gatewayStatus.IsGatewayRunning);
                            (TelnotroDevice.Properties.GatewayVersion as DeviceProperty).UpdateValueInternally(gatewayStatus.GatewayVersion);
                            (TelnotroDevice.Properties.GatewayNetworkStatus as DeviceProperty).UpdateValueInternally(gatewayStatus.NetworkStatus);
                            (TelnotroDevice.Properties.LastTimeConnectedToInTemp as DeviceProperty).UpdateValueInternally(gatewayStatus.LastTimeConnectedToItc);
                            (TelnotroDevice.Properties.LastTimeConnectedToLogger as DeviceProperty).UpdateValueInternally(gatewayStatus.LastConnectedTime);
                            (TelnotroDevice.Properties.MessageCode as DeviceProperty).UpdateValueInternally(gatewayStatus.MessageCode);
                            realtimeDataMessage.LastConnectedTime = gatewayStatus.LastConnectedTime;
                            realtimeDataMessage.LastTimeConnectedToItc = gatewayStatus.LastTimeConnectedToItc;
                            realtimeDataMessage.IsGatewayConfigured = gatewayStatus.IsGatewayConfigured;
                            realtimeDataMessage.IsGatewayRunning = gatewayStatus.IsGatewayRunning;
                            realtimeDataMessage.NumberOfLoggersInRange = gatewayStatus.NumbersOfLoggersInRange;
                            realtimeDataMessage.NetworkStatus = gatewayStatus.NetworkStatus;
                            realtimeDataMessage.MessageCode = gatewayStatus.MessageCode;
                        }
                        // Checked between the two gateway commands so that a stop or disconnect
                        // skips the network-type request.
                        if (IsInvalid())
                        {
                            keepaliveStoppedEvent.Set();
                            return;
                        }
                        // The network type is read with a separate command; on success it is
                        // copied to the decoder, the message and the device property.
                        CommandGATEWAYNETWORKTYPE networkTypeCommand = new CommandGATEWAYNETWORKTYPE(_logger);
                        response = TelnotroDevice.ExecuteCommand(networkTypeCommand, CancellationToken.None).Result;
                        if (response.CommandStatus != 0)
                        {
                            _logger?.Debug("RunKeepAlive: Command " + networkTypeCommand.CommandName + " failed");
                        }
                        else
                        {
                            gatewayStatus.UpdateNetwoktype(networkTypeCommand.NetworkType);
                            realtimeDataMessage.NetworkType = gatewayStatus.NetworkType;
                            (TelnotroDevice.Properties.GatewayNetworkType as DeviceProperty).UpdateValueInternally(gatewayStatus.NetworkType);
                        }
                    }
                    else if (TelnotroDevice.Properties.DeviceType.Value == DeviceType.Shuttle)
                    {
                        // Shuttle devices report battery from the status command and clock drift
                        // from GETRLY. A failed status skips the clock request.
                        CommandSHUTTLESTATUS shuttleStatusCommand = new CommandSHUTTLESTATUS(_logger);
                        CommandResponse shuttleResponse = await TelnotroDevice.ExecuteCommand(shuttleStatusCommand, CancellationToken.None);
                        if (shuttleResponse.CommandStatus == 0)
                        {
                            (TelnotroDevice.Properties.BatteryPercentage as DeviceProperty)?.UpdateValueInternally(shuttleStatusCommand.BatteryPercentage);
                            (TelnotroDevice.Properties.BatteryVoltageAtStart as DeviceProperty)?.UpdateValueInternally(shuttleStatusCommand.BatteryVoltage);
                            CommandGETRLY shuttleClockCommand = new CommandGETRLY(_logger);
                            CommandResponse clockResponse = await TelnotroDevice.ExecuteCommand(shuttleClockCommand, CancellationToken.None);
                            if (clockResponse?.CommandStatus == STATUS_CODES.STATUS_OK)
                            {
                                DateTime shuttleClock = shuttleClockCommand.ShuttleClock;
                                // A default DateTime means no clock was parsed, and
                                // ShuttleClockDelta then keeps its previous value.
                                if (shuttleClock != default(DateTime))
                                {
                                    // The delta is measured between the host's local time and the
                                    // shuttle clock when the reply is processed.
                                    int clockDelta = UtilityMethods.GetClockDelta(DateTime.Now, shuttleClock);
                                    (TelnotroDevice.Properties.ShuttleClockDelta as DeviceProperty).UpdateValueInternally(clockDelta);
                                }
                            }
                        }
                    }
                    else if (TelnotroDevice.Properties.DeviceType.Value == DeviceType.USB)
                    {
                        // The USB info service is resolved from NorsaFen.Current on every pass.
                        IUsbDeviceBasicInfoService usbBasicInfoService = NorsaFen.Current.GetInstance<IUsbDeviceBasicInfoService>("");
                        if (UtilityMethods.IsUSBPhoenixLogger(TelnotroDevice.Properties.ModelNumber.Value))
                        {
                            // Phoenix loggers are fully handled by
                            // GetUSBPhoenixCurrentReadingsAsync. The message takes the device's
                            // readings, sorted by Order, whenever the method returns non-null.
                            SensorReadingArray phoenixReadings = await GetUSBPhoenixCurrentReadingsAsync(TelnotroDevice, usbBasicInfoService);
                            if (phoenixReadings != null)
                            {
                                realtimeDataMessage.SensorReadings = TelnotroDevice.SensorReadings.OrderBy((SensorReading s) => s.Order).ToList();
                            }
                        }
                        else
                        {
                            // Other USB loggers get their sensor values and STATUS command in one
                            // service call.
                            USBLoggerInfo usbLoggerInfo = await usbBasicInfoService.GetUSBLoggerBasicInfoAsync(TelnotroDevice.DeviceAddress, TelnotroDevice.Properties.ModelNumber.Value);
                            // The EEPROM data is copied to the device only while the device has no
                            // such property and the service holds it; unlike the Phoenix path, it
                            // is not committed here.
                            if (TelnotroDevice.Properties.EEPROMData == null && usbBasicInfoService.GetEEPROMData(TelnotroDevice.DeviceAddress) != null)
                            {
                                TelnotroDevice.Properties.SetValue<IEEPROMData>("EEPROMData", usbBasicInfoService.GetEEPROMData(TelnotroDevice.DeviceAddress), false, false, PropertyType.Configurable);
                            }
                            (TelnotroDevice.Properties.BatteryVoltageAtStart as DeviceProperty)?.UpdateValueInternally((double)usbLoggerInfo.SensorDetails.FirstOrDefault((KeyValuePair<SensorType, object> x) => x.Key == SensorType.Voltage).Value);
                            // The first battery channel decides whether the battery properties are
                            // refreshed from the service's Battery entry.
                            IChannel batteryChannel = ((IEnumerable<IDeviceProperty<IChannel>>)TelnotroDevice.Properties.Channels).Select((IDeviceProperty<IChannel> c) => c.Value).FirstOrDefault((IChannel c) => c.SensorSpec.SensorType == SensorType.Battery);
                            if (batteryChannel != null)
                            {
                                double batteryValue = (double)usbLoggerInfo.SensorDetails[SensorType.Battery];
                                (TelnotroDevice.Properties.IsLowBattery as DeviceProperty).UpdateValueInternally((batteryChannel.Xfer as IBatteryXfer).IsLowBattery(batteryValue));
                                (TelnotroDevice.Properties.BatteryPercentage as DeviceProperty)?.UpdateValueInternally(batteryValue);
                                (TelnotroDevice.Properties.Battery as DeviceProperty)?.UpdateValueInternally(batteryValue);
                            }
                            // Readings are cast to SensorReading so each one can be updated in
                            // place with the service's value for its sensor type.
                            List<SensorReading> usbSensorReadings = TelnotroDevice.Properties.SensorReadings?.Value.Select((ISensorReading sensorReading) => (SensorReading)sensorReading).ToList();
                            ISensorReadingArray usbSensorReadingArray = new SensorReadingArray();
                            usbSensorReadings.OrderBy((SensorReading s) => s.Ordinal).ToList().ForEach(delegate (SensorReading c)
                            {
                                bool? isLoggingEnabled = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.IsLoggingEnabled;
                                bool isLogging = isLoggingEnabled ?? true;
                                string channelName = TelnotroDevice.Properties.ChannelBy((byte)c.Ordinal, "")?.Value?.ChannelName;
                                // A sensor type missing from SensorDetails yields a default pair
                                // whose null Value makes the cast throw, and the outer catch ends
                                // the pass.
                                c.UpdateValue((double)usbLoggerInfo.SensorDetails.FirstOrDefault((KeyValuePair<SensorType, object> x) => x.Key == c.SensorSpec.SensorType).Value, channelName ?? string.Empty, ReadingValueType.Valid, isLogging, true, "", "");
                                usbSensorReadingArray.Add(c);
                            });
                            (TelnotroDevice.Properties.SensorReadings as DeviceProperty).UpdateValueInternally(usbSensorReadingArray);
                            realtimeDataMessage.SensorReadings = TelnotroDevice.SensorReadings.OrderBy((SensorReading s) => s.Order).ToList();
                            LorraVex.Commands.USBCommands.CommandSTATUS usbStatusCommand = usbLoggerInfo.StatusCommand;
                            // Same clamp as elsewhere: the data file pointer is never stored below
                            // StartOfData.
                            uint usbDataFilePointer = (uint)(((long)usbStatusCommand.DataFilePointer > TelnotroDevice.Properties.StartOfData.Value) ? (int)usbStatusCommand.DataFilePointer : TelnotroDevice.Properties.StartOfData.Value);
                            (TelnotroDevice.Properties.DataFilePointer as DeviceProperty).UpdateValueInternally((int)usbDataFilePointer);
                            // The decoder is loaded from the STATUS command before the state and
                            // memory properties are read from it.
                            usb8BitLoggerStatus.SetStatusValues(usbStatusCommand);
                            (TelnotroDevice.Properties.Memory as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.GetMemoryPercentage(TelnotroDevice));
                            (TelnotroDevice.Properties.IsLogging as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.IsLogging());
                            (TelnotroDevice.Properties.IsJustPowered as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.IsJustPowered());
                            (TelnotroDevice.Properties.IsConfigured as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.isConfigured());
                            (TelnotroDevice.Properties.IsStoppedWithNoRestart as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.IsStoppedWithNoRestart());
                            (TelnotroDevice.Properties.IsNotReadOut as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.NotReadout());
                            (TelnotroDevice.Properties.IsAwaitingDelayedStart as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.IsDelaying());
                            (TelnotroDevice.Properties.IsAwaitingPushButtonStart as DeviceProperty).UpdateValueInternally(usb8BitLoggerStatus.IsAwaitingPushButtonStart());
                        }
                    }
                    else if (TelnotroDevice.Properties.ModelNumber.Value == 8193)
                    {
                        // The model 8193 path first refreshes the wiper state from GETWIPERSTATUS;
                        // a failure is only logged.
                        CommandGETWIPERSTATUS wiperStatusCommand = new CommandGETWIPERSTATUS(_logger);
                        CommandResponse wiperResponse = await TelnotroDevice.ExecuteCommand(wiperStatusCommand, CancellationToken.None);
                        if (wiperResponse.CommandStatus != 0)
                        {
                            _logger?.Debug("RunKeepAlive: Command " + wiperStatusCommand.CommandName + " failed");
                        }
                        else
                        {
                            // The wiper values are stored by property name through SetValue, which
                            // creates or replaces the properties.
                            TelnotroDevice.Properties.SetValue<double>("CurrentWiperPosition", wiperStatusCommand.CurrentWiperPosition, true, false, PropertyType.Configurable);
                            TelnotroDevice.Properties.SetValue<bool>("IsObstructed", wiperStatusCommand.IsObstructed, false, false, PropertyType.Configurable);
                            TelnotroDevice.Properties.SetValue<bool>("IsTestInProgress", wiperStatusCommand.IsTestInProgress, false, false, PropertyType.Configurable);
                            TelnotroDevice.Properties.SetValue<bool>("IsLowBattery", wiperStatusCommand.IsLowBattery, false, false, PropertyType.Configurable);
                            _logger.Debug($"Wiper Status => Current Position {wiperStatusCommand.CurrentWiperPosition}, Is Obstrcted {wiperStatusCommand.IsObstructed}, Is Test InProgress {wiperStatusCommand.IsTestInProgress}");
                        }
                        // The logger status is read even when the wiper command failed. Its
                        // failure is logged and the decoding below still runs on the command
                        // object.
                        LorraVex.Commands.CommandSTATUS64 wiperLoggerStatusCommand = new LorraVex.Commands.CommandSTATUS64(_logger);
                        CommandResponse wiperLoggerStatusResponse = await TelnotroDevice.ExecuteCommand(wiperLoggerStatusCommand, CancellationToken.None);
                        if (wiperLoggerStatusResponse.CommandStatus != 0)
                        {
                            _logger?.Debug("RunKeepAlive: Command " + wiperLoggerStatusCommand.CommandName + " failed");
                        }
                        if (IsInvalid())
                        {
                            keepaliveStoppedEvent.Set();
                            return;
                        }
                        // Clamped so the stored data file pointer is never below StartOfData.
                        uint wiperDataFilePointer = (uint)(((long)wiperLoggerStatusCommand.DataFilePointer > TelnotroDevice.Properties.StartOfData.Value) ? (int)wiperLoggerStatusCommand.DataFilePointer : TelnotroDevice.Properties.StartOfData.Value);
                        (TelnotroDevice.Properties.DataFilePointer as DeviceProperty).UpdateValueInternally((int)wiperDataFilePointer);
                        // The restart-on-button-push setting and the IsUberLogger result shape how
                        // the decoder reads the status.
                        loggerStatus.SetStatusValues(wiperLoggerStatusCommand, TelnotroDevice.Properties.RestartOnButtonPush.Value, UtilityMethods.IsUberLogger(TelnotroDevice.Properties.ModelNumber.Value));
                        (TelnotroDevice.Properties.IsUSBControlled as DeviceProperty).UpdateValueInternally(false);
                        (TelnotroDevice.Properties.IsUSBPowered as DeviceProperty).UpdateValueInternally(loggerStatus.IsUsbPowered());
                        (TelnotroDevice.Properties.IsLogging as DeviceProperty).UpdateValueInternally(loggerStatus.IsLogging());
                        (TelnotroDevice.Properties.IsJustPowered as DeviceProperty).UpdateValueInternally(loggerStatus.IsJustPowered());
                        (TelnotroDevice.Properties.IsAwaitingPushButtonStart as DeviceProperty).UpdateValueInternally(loggerStatus.IsAwaitingPushButtonStart());
                        (TelnotroDevice.Properties.IsAwaitingButtonRestart as DeviceProperty).UpdateValueInternally(loggerStatus.IsAwaitingButtonRestart());
                        (TelnotroDevice.Properties.IsAlarmed as DeviceProperty).UpdateValueInternally(loggerStatus.IsAlarmed());
                        (TelnotroDevice.Properties.IsConfigured as DeviceProperty).UpdateValueInternally(loggerStatus.isConfigured());
                        (TelnotroDevice.Properties.IsStoppedWithNoRestart as DeviceProperty).UpdateValueInternally(loggerStatus.IsStoppedWithNoRestart());
                        (TelnotroDevice.Properties.IsNotReadOut as DeviceProperty).UpdateValueInternally(loggerStatus.NotReadout());
                        (TelnotroDevice.Properties.IsAwaitingDelayedStart as DeviceProperty).UpdateValueInternally(loggerStatus.IsDelaying());
                        // The readings are replaced by an empty array, or the property is created
                        // if missing, before the RSSI read and the dynamic read rebuild them.
                        ISensorReadingArray wiperSensorReadingArray = new SensorReadingArray();
                        if (TelnotroDevice.Properties.SensorReadings != null)
                        {
                            (TelnotroDevice.Properties.SensorReadings as DeviceProperty).UpdateValueInternally(wiperSensorReadingArray, false);
                        }
                        else
                        {
                            TelnotroDevice.Properties.SetValue<ISensorReadingArray>("SensorReadings", wiperSensorReadingArray, false, false, PropertyType.Configurable);
                        }
                        // RSSI is read twice from the raw device property, once for the device
                        // field and once for the Rssi property.
                        TelnotroDevice.Rssi = (short)TelnotroDevice.GetRawProperty<ushort>(DeviceRawProperty.RSSI).Result;
                        (TelnotroDevice.Properties.Rssi as DeviceProperty).UpdateValueInternally((short)TelnotroDevice.GetRawProperty<ushort>(DeviceRawProperty.RSSI).Result);
                        if (IsInvalid())
                        {
                            keepaliveStoppedEvent.Set();
                            return;
                        }
                        // Maps channel ordinal to measured value.
                        Dictionary<int, double> wiperChannelValues = new Dictionary<int, double>();
                        List<SensorReading> wiperSensorReadings = TelnotroDevice.Properties.SensorReadings.Value.Select((ISensorReading sensorReading) => (SensorReading)sensorReading).ToList();
                        CommandDYNAMICREAD wiperDynamicReadCommand = new CommandDYNAMICREAD(_logger, TelnotroDevice.Properties.ModelNumber.Value);
                        CommandResponse wiperDynamicReadResponse = await TelnotroDevice.ExecuteCommand(wiperDynamicReadCommand, CancellationToken.None);
                        if (wiperDynamicReadResponse == null || wiperDynamicReadResponse.CommandStatus != 0)
                        {
                            _logger?.Debug("RunKeepAlive: Command " + wiperDynamicReadCommand.CommandName + " failed");
                        }
                        if (wiperDynamicReadCommand.ChannelMeasurements?.Count > 0)
                        {
                            // If the same ordinal appears twice the later value wins. For example,
                            // measurements 1.2 then 1.5 for ordinal 3 leave 1.5.
                            foreach (MBUSChannelMeasurement measurement in wiperDynamicReadCommand.ChannelMeasurements)
                            {
                                if (wiperChannelValues.ContainsKey((int)measurement.ChannelOrdinal))
                                {
                                    wiperChannelValues[(int)measurement.ChannelOrdinal] = measurement.ChannelMeasurement;
                                }
                                else
                                {
                                    wiperChannelValues.Add((int)measurement.ChannelOrdinal, measurement.ChannelMeasurement);
                                }
                            }
                        }
                        foreach (IChannel channel in ((IEnumerable<IDeviceProperty<IChannel>>)TelnotroDevice.Properties.Channels).Select((IDeviceProperty<IChannel> c) => c.Value).ToList())
                        {
                            ISensorSpec sensorSpec = channel.SensorSpec;
                            // First throws InvalidOperationException when a channel has no
                            // measurement. There is no per-channel catch here, so the outer catch
                            // ends the pass before the message is published.
                            double channelValue = wiperChannelValues.First((KeyValuePair<int, double> s) => s.Key == channel.Ordinal).Value;
                            if (channel.Xfer != null)
                            {
                                // A battery channel whose unit is named Voltage updates
                                // BatteryVoltageAtStart; any other battery channel updates Battery
                                // and the low-battery flag.
                                if (sensorSpec.SensorType == SensorType.Battery)
                                {
                                    if (channel.Unit.UnitName == "Voltage")
                                    {
                                        (TelnotroDevice.Properties.BatteryVoltageAtStart as DeviceProperty).UpdateValueInternally(channelValue);
                                    }
                                    else
                                    {
                                        (TelnotroDevice.Properties.Battery as DeviceProperty).UpdateValueInternally(channelValue);
                                        (TelnotroDevice.Properties.IsLowBattery as DeviceProperty).UpdateValueInternally((channel.Xfer as IBatteryXfer).IsLowBattery(channelValue));
                                    }
                                }
                                // Existing readings are updated in place; readings missing for a
                                // channel are created from the channel's settings.
                                SensorReading existingReading = wiperSensorReadings.FirstOrDefault((SensorReading s) => s.Ordinal == channel.Ordinal);
                                if (existingReading != null)
                                {
                                    existingReading.UpdateValue(channelValue, channel.ChannelName, UtilityMethods.GetReadingValueType(sensorSpec, channelValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled, "", "");
                                }
                                else
                                {
                                    wiperSensorReadings.Add(new SensorReading(sensorSpec, channelValue, channel.CustomUnit ?? "", channel.Ordinal, isDerived: false, isConfigurable: true, channel.Order, channel.DefaultVisible, channel.Type, UtilityMethods.GetReadingValueType(sensorSpec, channelValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled, channel.ChannelName));
                                }
                            }
                        }
                        // The rebuilt array is ordered by ordinal, while the message copy is
                        // ordered by Order.
                        wiperSensorReadingArray = new SensorReadingArray();
                        wiperSensorReadings.OrderBy((SensorReading s) => s.Ordinal).ToList().ForEach(delegate (SensorReading c)
                        {
                            wiperSensorReadingArray.Add(c);
                        });
                        (TelnotroDevice.Properties.SensorReadings as DeviceProperty).UpdateValueInternally(wiperSensorReadingArray);
                        realtimeDataMessage.SensorReadings = TelnotroDevice.SensorReadings.OrderBy((SensorReading s) => s.Order).ToList();
                    }
                    else
                    {
                        // Both calibration flags default to false, and only the pH calibration
                        // read below changes them.
                        realtimeDataMessage.IsCalibrationOld = false;
                        realtimeDataMessage.IsCalibrationFactory = false;
                        CommandResponse response;
                        // Model number 9472 also reads its pH calibration on every pass.
                        if (TelnotroDevice.Properties.ModelNumber.Value == 9472)
                        {
                            CommandGETPHCAL phCalibrationCommand = new CommandGETPHCAL(_logger);
                            response = TelnotroDevice.ExecuteCommand(phCalibrationCommand, CancellationToken.None).Result;
                            if (response.CommandStatus != 0)
                            {
                                _logger?.Debug("RunKeepAlive: Command " + phCalibrationCommand.CommandName + " failed");
                            }
                            else
                            {
                                // The response is parsed from byte 2 on: an unsigned 16-bit slope
                                // divided by 10000, a signed 16-bit offset divided by -1000, and a
                                // 32-bit date. For example, raw 9850 gives a slope of 0.985 and
                                // raw 25 gives an offset of -0.025.
                                int offset = 2;
                                double slope = UtilityMethods.ConvertBytesToUInt16(response.ResponseData, offset) / 10000.0;
                                offset += 2;
                                double calibrationOffset = UtilityMethods.ConvertBytesToInt16(response.ResponseData, offset) / -1000.0;
                                offset += 2;
                                uint calibrationDate = UtilityMethods.ConvertBytesToUInt32(response.ResponseData, offset);
                                offset += 4;
                                // A calibration date of 0 marks factory calibration, and the
                                // device is then flagged as not calibrated.
                                realtimeDataMessage.IsCalibrationFactory = calibrationDate == 0u;
                                // The age test receives the date converted by
                                // DateForIntervalSinceIOSReference together with the model number.
                                realtimeDataMessage.IsCalibrationOld = LoggerUtilities.IsCalibrationOld(UtilityMethods.DateForIntervalSinceIOSReference(calibrationDate), TelnotroDevice.Properties.ModelNumber.Value);
                                TelnotroDevice.IsCalibrated = !realtimeDataMessage.IsCalibrationFactory;
                                (TelnotroDevice.Properties.IsCalibrationFactory as DeviceProperty).UpdateValueInternally(calibrationDate == 0u);
                                (TelnotroDevice.Properties.IsCalibrationOld as DeviceProperty).UpdateValueInternally(LoggerUtilities.IsCalibrationOld(UtilityMethods.DateForIntervalSinceIOSReference(calibrationDate), TelnotroDevice.Properties.ModelNumber.Value));
                                (TelnotroDevice.Properties.IsCalibrated as DeviceProperty).UpdateValueInternally(!TelnotroDevice.Properties.IsCalibrationFactory.Value);
                                List<IBuffer> buffers = new List<IBuffer>();
                                // Three buffer records follow the date, each made of mV,
                                // temperature and pH as 4-byte floats, so the layout reaches byte
                                // 46.
                                for (int i = 0; i < 3; i++)
                                {
                                    float bufferMV = UtilityMethods.ConvertToFloat(response.ResponseData, offset);
                                    offset += 4;
                                    float bufferTemp = UtilityMethods.ConvertToFloat(response.ResponseData, offset);
                                    offset += 4;
                                    float bufferPH = UtilityMethods.ConvertToFloat(response.ResponseData, offset);
                                    offset += 4;
                                    // A buffer with pH 0 is stored as disabled, and its solution
                                    // type comes from BufferTypeForPH.
                                    buffers.Add(new LorraVex.Devices.Properties.Buffer
                                    {
                                        MV = bufferMV,
                                        Temp = bufferTemp,
                                        pH = bufferPH,
                                        IsEnabled = bufferPH != 0.0,
                                        SolutionBuffer = LoggerUtilities.BufferTypeForPH(bufferPH)
                                    });
                                }
                                PHCalibration phCalibration = new PHCalibration
                                {
                                    Slope = slope,
                                    Date = (int)calibrationDate,
                                    Offset = calibrationOffset,
                                    Buffers = buffers
                                };
                                // Only one calibration record is kept; it replaces the property
                                // value and is committed.
                                IpHCalibrationArray phCalibrations = new PHCalibrationArray { phCalibration };
                                (TelnotroDevice.Properties.PHCalibrations as DeviceProperty).UpdateValueInternally(phCalibrations);
                                TelnotroDevice.Properties.PHCalibrations.Commit();
                            }
                            if (IsInvalid())
                            {
                                keepaliveStoppedEvent.Set();
                                return;
                            }
                        }
                        // MX2001 loggers also refresh the identity and calibration coefficients of
                        // their remote sensor.
                        if (UtilityMethods.IsMX2001(TelnotroDevice.Properties.ModelNumber.Value))
                        {
                            CommandGETREMSENS remoteSensorCommand = new CommandGETREMSENS(_logger);
                            response = TelnotroDevice.ExecuteCommand(remoteSensorCommand, CancellationToken.None).Result;
                            if (response.CommandStatus != 0)
                            {
                                _logger?.Debug("RunKeepAlive: Command " + remoteSensorCommand.CommandName + " failed");
                            }
                            else
                            {
                                (TelnotroDevice.Properties.RemoteSensorPID as DeviceProperty).UpdateValueInternally((short)remoteSensorCommand.ModelNumber);
                                (TelnotroDevice.Properties.RemoteSensorSerialNumber as DeviceProperty).UpdateValueInternally((int)remoteSensorCommand.SerialNumber);
                                (TelnotroDevice.Properties.RemoteSensorFirmwareVersion as DeviceProperty).UpdateValueInternally((short)remoteSensorCommand.FirmwareVersion);
                                (TelnotroDevice.Properties.RemoteSensorCalibrationDateInterval as DeviceProperty).UpdateValueInternally((int)remoteSensorCommand.CalibrationDateInterval);
                                (TelnotroDevice.Properties.ChannelCalibration as DeviceProperty).UpdateValueInternally(remoteSensorCommand.Coefficients);
                                // A remote sensor reporting zero for all four of model, serial,
                                // firmware and calibration interval flags the message as an
                                // invalid MX2001 state.
                                realtimeDataMessage.IsInvalidLoggerStateForMX2001 = remoteSensorCommand.ModelNumber == 0 && remoteSensorCommand.SerialNumber == 0u && remoteSensorCommand.FirmwareVersion == 0 && remoteSensorCommand.CalibrationDateInterval == 0u;
                            }
                        }
                        // For loggers with dynamic channels the readings are reset to empty, or
                        // the property is created, before they are rebuilt below.
                        if (UtilityMethods.HasDynamicChannels(TelnotroDevice))
                        {
                            ISensorReadingArray emptySensorReadingArray = new SensorReadingArray();
                            if (TelnotroDevice.Properties.SensorReadings != null)
                            {
                                (TelnotroDevice.Properties.SensorReadings as DeviceProperty).UpdateValueInternally(emptySensorReadingArray, false);
                            }
                            else
                            {
                                TelnotroDevice.Properties.SetValue<ISensorReadingArray>("SensorReadings", emptySensorReadingArray, false, false, PropertyType.Configurable);
                            }
                        }
                        TelnotroDevice.Rssi = (short)TelnotroDevice.GetRawProperty<ushort>(DeviceRawProperty.RSSI).Result;
                        (TelnotroDevice.Properties.Rssi as DeviceProperty).UpdateValueInternally((short)TelnotroDevice.GetRawProperty<ushort>(DeviceRawProperty.RSSI).Result);
                        // STATUS64 is always sent. Its result gates the Publish block, and its
                        // data file pointer and status bits feed loggerStatus.
                        LorraVex.Commands.CommandSTATUS64 loggerStatusCommand = new LorraVex.Commands.CommandSTATUS64(_logger);
                        response = TelnotroDevice.ExecuteCommand(loggerStatusCommand, CancellationToken.None).Result;
                        if (response.CommandStatus != 0)
                        {
                            _logger?.Debug("RunKeepAlive: Command " + loggerStatusCommand.CommandName + " failed");
                        }
                        if (IsInvalid())
                        {
                            keepaliveStoppedEvent.Set();
                            return;
                        }
                        uint loggerDataFilePointer = (uint)(((long)loggerStatusCommand.DataFilePointer > TelnotroDevice.Properties.StartOfData.Value) ? (int)loggerStatusCommand.DataFilePointer : TelnotroDevice.Properties.StartOfData.Value);
                        (TelnotroDevice.Properties.DataFilePointer as DeviceProperty).UpdateValueInternally((int)loggerDataFilePointer);
                        // loggerStatus must be loaded here, before the event values and property
                        // reads in the Publish block.
                        loggerStatus.SetStatusValues(loggerStatusCommand, TelnotroDevice.Properties.RestartOnButtonPush.Value, UtilityMethods.IsUberLogger(TelnotroDevice.Properties.ModelNumber.Value));
                        // Sensor reads are skipped while any connected sensor on a port has a
                        // Bootload job in process. The event, status and alarm updates still run.
                        bool noSensorBootloading = true;
                        if (TelnotroDevice.Properties.SensorPorts != null)
                        {
                            if (((IEnumerable<IDeviceProperty<ISensorPort>>)TelnotroDevice.Properties.SensorPorts).Any((IDeviceProperty<ISensorPort> s) => s.Value.ConnectedSensor?.OperationStatus?.JobInfo != null && s.Value.ConnectedSensor.OperationStatus.JobInfo.JobType == JobType.Bootload && s.Value.ConnectedSensor.OperationStatus.JobInfo.JobState == JobState.InProcess))
                            {
                                noSensorBootloading = false;
                            }
                        }
                        // Event, alarm and reading updates happen only when publishing is enabled
                        // and STATUS64 succeeded.
                        if (Publish && response.CommandStatus == 0)
                        {
                            LorraVex.Commands.CommandEVENTST eventStatusCommand = new LorraVex.Commands.CommandEVENTST(_logger);
                            response = TelnotroDevice.ExecuteCommand(eventStatusCommand, CancellationToken.None).Result;
                            if (response.CommandStatus != 0)
                            {
                                _logger?.Debug("RunKeepAlive: Command " + eventStatusCommand.CommandName + " failed");
                            }
                            // Each bit field is cast to ushort, keeping only its low 16 bits, even
                            // if EVENTST failed.
                            loggerStatus?.SetEventValues((ushort)eventStatusCommand.FireBits, (ushort)eventStatusCommand.FireBitsSubCodes, (ushort)eventStatusCommand.StatBits, (ushort)eventStatusCommand.StatBitsSubCodes);
                            (TelnotroDevice.Properties.IsUSBControlled as DeviceProperty).UpdateValueInternally(false);
                            (TelnotroDevice.Properties.IsUSBPowered as DeviceProperty).UpdateValueInternally(loggerStatus.IsUsbPowered());
                            (TelnotroDevice.Properties.IsLogging as DeviceProperty).UpdateValueInternally(loggerStatus.IsLogging());
                            (TelnotroDevice.Properties.IsJustPowered as DeviceProperty).UpdateValueInternally(loggerStatus.IsJustPowered());
                            (TelnotroDevice.Properties.IsAwaitingPushButtonStart as DeviceProperty).UpdateValueInternally(loggerStatus.IsAwaitingPushButtonStart());
                            (TelnotroDevice.Properties.IsAwaitingButtonRestart as DeviceProperty).UpdateValueInternally(loggerStatus.IsAwaitingButtonRestart());
                            (TelnotroDevice.Properties.IsAlarmed as DeviceProperty).UpdateValueInternally(loggerStatus.IsAlarmed());
                            (TelnotroDevice.Properties.IsConfigured as DeviceProperty).UpdateValueInternally(loggerStatus.isConfigured());
                            (TelnotroDevice.Properties.IsStoppedWithNoRestart as DeviceProperty).UpdateValueInternally(loggerStatus.IsStoppedWithNoRestart());
                            (TelnotroDevice.Properties.IsNotReadOut as DeviceProperty).UpdateValueInternally(loggerStatus.NotReadout());
                            (TelnotroDevice.Properties.IsAwaitingDelayedStart as DeviceProperty).UpdateValueInternally(loggerStatus.IsDelaying());
                            // The alarm query covers ordinals up to 6 by default. For
                            // dynamic-channel loggers it uses the highest ordinal among the
                            // channels.
                            int lastChannelOrdinal = 6;
                            if (UtilityMethods.HasDynamicChannels(TelnotroDevice))
                            {
                                lastChannelOrdinal = UtilityMethods.GetOrderedChannelsByOrdinal(TelnotroDevice.Properties.Channels).Last().Ordinal;
                            }
                            CommandGETALARMSTATE alarmStateCommand = new CommandGETALARMSTATE(_logger, lastChannelOrdinal);
                            response = TelnotroDevice.ExecuteCommand(alarmStateCommand, CancellationToken.None).Result;
                            if (response == null || response.CommandStatus != 0)
                            {
                                _logger?.Debug("RunKeepAlive: " + alarmStateCommand.CommandName + " failed");
                            }
                            else
                            {
                                (TelnotroDevice.Properties.Alarms as DeviceProperty).UpdateValueInternally(alarmStateCommand.Flags);
                            }
                            if (noSensorBootloading)
                            {
                                Dictionary<int, double> channelValues = new Dictionary<int, double>();
                                // Dynamic-channel loggers return measurements keyed by ordinal;
                                // later duplicates overwrite earlier ones.
                                if (UtilityMethods.HasDynamicChannels(TelnotroDevice))
                                {
                                    CommandDYNAMICREAD dynamicReadCommand = new CommandDYNAMICREAD(_logger, TelnotroDevice.Properties.ModelNumber.Value);
                                    response = TelnotroDevice.ExecuteCommand(dynamicReadCommand, CancellationToken.None).Result;
                                    if (response == null || response.CommandStatus != 0)
                                    {
                                        _logger?.Debug("RunKeepAlive: Command " + dynamicReadCommand.CommandName + " failed");
                                    }
                                    if (dynamicReadCommand.ChannelMeasurements?.Count > 0)
                                    {
                                        foreach (MBUSChannelMeasurement measurement in dynamicReadCommand.ChannelMeasurements)
                                        {
                                            if (channelValues.ContainsKey((int)measurement.ChannelOrdinal))
                                            {
                                                channelValues[(int)measurement.ChannelOrdinal] = measurement.ChannelMeasurement;
                                            }
                                            else
                                            {
                                                channelValues.Add((int)measurement.ChannelOrdinal, measurement.ChannelMeasurement);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Other loggers decode NEWREAD64 against the full channel list
                                    // and expose the result as a dictionary keyed by ordinal.
                                    LorraVex.Commands.CommandNEWREAD64 newReadCommand = new LorraVex.Commands.CommandNEWREAD64(_logger, ((IEnumerable<IDeviceProperty<IChannel>>)TelnotroDevice.Properties.Channels).Select((IDeviceProperty<IChannel> c) => c.Value).ToList(), TelnotroDevice.Properties.ModelNumber.Value);
                                    response = TelnotroDevice.ExecuteCommand(newReadCommand, CancellationToken.None).Result;
                                    if (response == null || response.CommandStatus != 0)
                                    {
                                        _logger?.Debug("RunKeepAlive: Command " + newReadCommand.CommandName + " failed");
                                    }
                                    // While FirstPass is set, the read is sent a second time and
                                    // only the second result is used.
                                    if (FirstPass)
                                    {
                                        FirstPass = false;
                                        response = TelnotroDevice.ExecuteCommand(newReadCommand, CancellationToken.None).Result;
                                        if (response == null || response.CommandStatus != 0)
                                        {
                                            _logger?.Debug("RunKeepAlive: Second command " + newReadCommand.CommandName + " failed");
                                        }
                                        if (IsInvalid())
                                        {
                                            keepaliveStoppedEvent.Set();
                                            return;
                                        }
                                    }
                                    // The dictionary is replaced by the command's own
                                    // SensorReadingDictionary whether or not the command
                                    // succeeded.
                                    channelValues = newReadCommand.SensorReadingDictionary;
                                }
                                if (IsInvalid())
                                {
                                    keepaliveStoppedEvent.Set();
                                    return;
                                }
                                // The alarm chirp state is sent from GetAlarmStatus. Byte 2 of the
                                // reply equal to 1 sets IsAlarmChirping.
                                CommandALARMCHIRP alarmChirpCommand = new CommandALARMCHIRP(_logger, UtilityMethods.GetAlarmStatus());
                                response = TelnotroDevice.ExecuteCommand(alarmChirpCommand, CancellationToken.None).Result;
                                if (response == null || response.CommandStatus != 0)
                                {
                                    _logger?.Debug("RunKeepAlive: Command " + alarmChirpCommand.CommandName + " failed");
                                }
                                else
                                {
                                    (TelnotroDevice.Properties.IsAlarmChirping as DeviceProperty).UpdateValueInternally(response.ResponseData[2] == 1);
                                }
                                _logger?.Debug("RunKeepAlive: Parsing the data for logger serial number " + TelnotroDevice.Properties.SerialNumber.Value);
                                // The memory percentage is computed twice from the same decoder,
                                // once for the message and once for the Memory property.
                                realtimeDataMessage.MemoryStat = loggerStatus.GetMemoryPercentage(TelnotroDevice);
                                (TelnotroDevice.Properties.Memory as DeviceProperty).UpdateValueInternally(loggerStatus.GetMemoryPercentage(TelnotroDevice));
                                // Readings from the property are updated in place, so values
                                // written earlier in this loop are what later derived channels
                                // read.
                                List<SensorReading> sensorReadings = TelnotroDevice.Properties.SensorReadings.Value.Select((ISensorReading sensorReading) => (SensorReading)sensorReading).ToList();
                                if (UtilityMethods.HasDynamicChannels(TelnotroDevice))
                                {
                                    // Dynamic-channel loggers compute derived channels from this
                                    // pass's measurements and take direct channels straight from
                                    // them.
                                    foreach (IChannel channel in ((IEnumerable<IDeviceProperty<IChannel>>)TelnotroDevice.Properties.Channels).Select((IDeviceProperty<IChannel> c) => c.Value).ToList())
                                    {
                                        ISensorSpec sensorSpec = channel.SensorSpec;
                                        if (channel.Xfer != null)
                                        {
                                            try
                                            {
                                                double channelValue = 0.0;
                                                if (channel.IsDerived)
                                                {
                                                    // Derived inputs are the measurements whose ordinal
                                                    // is in DependentOn, in dictionary order rather than
                                                    // DependentOn order.
                                                    double[] dependentValues = channelValues.Where((KeyValuePair<int, double> x) => channel.DependentOn.Contains(x.Key)).Select((KeyValuePair<int, double> x) => x.Value).ToArray();
                                                    if (channel.SensorSpec.SensorType == SensorType.PercentFieldCapacity && channel.IsLoggingEnabled)
                                                    {
                                                        // Percent field capacity combines the first
                                                        // dependent value with the device's FieldCapacity
                                                        // setting.
                                                        double[] fieldCapacityInputs = new double[] { dependentValues[0], TelnotroDevice.Properties.FieldCapacity.Value };
                                                        channelValue = channel.Xfer.KeepAliveDataRawToReal(-1, fieldCapacityInputs);
                                                    }
                                                    else
                                                    {
                                                        channelValue = channel.Xfer.KeepAliveDataRawToReal(-1, dependentValues, null);
                                                    }
                                                }
                                                else
                                                {
                                                    // A direct channel without a measurement makes First
                                                    // throw, which the per-channel catch logs before the
                                                    // loop moves on.
                                                    channelValue = channelValues.First((KeyValuePair<int, double> s) => s.Key == channel.Ordinal).Value;
                                                }
                                                if (sensorSpec.SensorType == SensorType.Battery)
                                                {
                                                    if (channel.Unit.UnitName == "Voltage")
                                                    {
                                                        (TelnotroDevice.Properties.BatteryVoltageAtStart as DeviceProperty).UpdateValueInternally(channelValue);
                                                    }
                                                    else
                                                    {
                                                        (TelnotroDevice.Properties.Battery as DeviceProperty).UpdateValueInternally(channelValue);
                                                        (TelnotroDevice.Properties.IsLowBattery as DeviceProperty).UpdateValueInternally((channel.Xfer as IBatteryXfer).IsLowBattery(channelValue));
                                                    }
                                                    // A battery channel with logging disabled updates
                                                    // the battery properties only and gets no reading.
                                                    if (!channel.IsLoggingEnabled)
                                                    {
                                                        continue;
                                                    }
                                                }
                                                // Existing readings are updated in place and missing
                                                // ones are created; the same rule is used in the
                                                // model 8193 path.
                                                SensorReading existingReading = sensorReadings.FirstOrDefault((SensorReading s) => s.Ordinal == channel.Ordinal);
                                                if (existingReading != null)
                                                {
                                                    existingReading.UpdateValue(channelValue, channel.ChannelName, UtilityMethods.GetReadingValueType(sensorSpec, channelValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled, "", "");
                                                }
                                                else
                                                {
                                                    sensorReadings.Add(new SensorReading(sensorSpec, channelValue, channel.CustomUnit ?? "", channel.Ordinal, isDerived: false, isConfigurable: true, channel.Order, channel.DefaultVisible, channel.Type, UtilityMethods.GetReadingValueType(sensorSpec, channelValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled, channel.ChannelName));
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                _logger.Error($"Run Keep Alive Caught exception \"{ex.Message}\" while setting up MBUS sensor report {channel.ConfiguredSensorId:X2} => {ex.StackTrace}");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-dynamic loggers work through each channel with its
                                    // sensor port, and can refresh derived channels from other
                                    // readings.
                                    foreach (IChannel channel in ((IEnumerable<IDeviceProperty<IChannel>>)TelnotroDevice.Properties.Channels).Select((IDeviceProperty<IChannel> c) => c.Value).ToList())
                                    {
                                        // The port is cast to the concrete SensorPort so that
                                        // IsPluggedIn can be written.
                                        SensorPort sensorPort = (SensorPort)TelnotroDevice.Properties.SensorPort(channel).Value;
                                        ISensorSpec sensorSpec = channel.SensorSpec;
                                        if (channel.Xfer != null)
                                        {
                                            try
                                            {
                                                // A derived, non-configurable channel with no value
                                                // of its own is computed from the SIValue of the
                                                // readings it depends on. These may already hold
                                                // this pass's values if their channels were handled
                                                // earlier in the loop.
                                                if (!channelValues.Any((KeyValuePair<int, double> s) => s.Key == channel.Ordinal) && channel.IsDerived && !channel.IsConfigurable)
                                                {
                                                    int[] dependantOnSensors = channel.DependentOn;
                                                    double[] dependentValues = sensorReadings.Where((SensorReading s) => dependantOnSensors.Contains(s.Ordinal)).Select((SensorReading s) => s.SIValue).ToArray();
                                                    double derivedValue;
                                                    // Soil moisture models use the first dependent value
                                                    // and the field capacity. The result is NaN unless
                                                    // the soil type is not
                                                    // ApparentDielectricPermittivity and percent field
                                                    // capacity is enabled.
                                                    if (UtilityMethods.IsSoilMoisture(TelnotroDevice.Properties.ModelNumber.Value))
                                                    {
                                                        List<double> soilInputs = new List<double> { dependentValues[0], (double)TelnotroDevice.Properties.FieldCapacity.Value };
                                                        if (TelnotroDevice.Properties.SoilType.Value != SoilType.ApparentDielectricPermittivity && TelnotroDevice.Properties.IsPercentFieldCapacityEnabled.Value)
                                                        {
                                                            derivedValue = channel.Xfer.KeepAliveDataRawToReal(-1, soilInputs.ToArray());
                                                        }
                                                        else
                                                        {
                                                            derivedValue = double.NaN;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        derivedValue = channel.Xfer.KeepAliveDataRawToReal(-1, dependentValues);
                                                    }
                                                    // First requires a reading for this derived channel
                                                    // to exist already; if none exists the per-channel
                                                    // catch logs it.
                                                    SensorReading derivedReading = sensorReadings.First((SensorReading s) => s.Ordinal == channel.Ordinal);
                                                    derivedReading.UpdateReading(sensorSpec, derivedValue, channel.CustomUnit ?? "", channel.Ordinal, channel.ChannelName, UtilityMethods.GetReadingValueType(sensorSpec, derivedValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled);
                                                    if (UtilityMethods.IsMX2001(TelnotroDevice.Properties.ModelNumber.Value))
                                                    {
                                                        // A derived value equal to -888.888 marks the MX2001
                                                        // port as not plugged in; any other value marks it
                                                        // plugged in.
                                                        sensorPort.IsPluggedIn = derivedValue != -888.888;
                                                    }
                                                }
                                                else
                                                {
                                                    double channelValue = channelValues.First((KeyValuePair<int, double> s) => s.Key == channel.Ordinal).Value;
                                                    // The battery value sets the low-battery flag and
                                                    // the starting voltage, and Battery gets the Xfer's
                                                    // percentage of the same value.
                                                    if (sensorSpec.SensorType == SensorType.Battery)
                                                    {
                                                        (TelnotroDevice.Properties.IsLowBattery as DeviceProperty).UpdateValueInternally((channel.Xfer as IBatteryXfer).IsLowBattery(channelValue));
                                                        (TelnotroDevice.Properties.BatteryVoltageAtStart as DeviceProperty).UpdateValueInternally(channelValue);
                                                        (TelnotroDevice.Properties.Battery as DeviceProperty).UpdateValueInternally((channel.Xfer as IBatteryXfer).GetRealValueAsPercentage(channelValue));
                                                        if (!channel.IsLoggingEnabled)
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    // Configured sensor 43 on MX2001 is recomputed from
                                                    // its raw value, the first dependent reading's
                                                    // SIValue and the remote sensor calibration
                                                    // coefficients.
                                                    if (channel.ConfiguredSensorId == 43 && UtilityMethods.IsMX2001(TelnotroDevice.Properties.ModelNumber.Value))
                                                    {
                                                        double[] remoteInputs = new double[2];
                                                        remoteInputs[0] = channelValue;
                                                        // The dependent value comes from the device's
                                                        // current readings. If there is none,
                                                        // dependentValues[0] throws and the per-channel
                                                        // catch logs it.
                                                        double[] dependentValues = TelnotroDevice.SensorReadings.Where((SensorReading s) => channel.DependentOn.Contains(s.Ordinal)).Select((SensorReading s) => s.SIValue).ToArray();
                                                        remoteInputs[1] = dependentValues[0];
                                                        channelValue = channel.Xfer.KeepAliveDataRawToReal((int)channelValue, UtilityMethods.ToFloatArray(TelnotroDevice.Properties.ChannelCalibration.Value), remoteInputs);
                                                    }
                                                    // As for derived channels, -888.888 sets the port's
                                                    // IsPluggedIn to false.
                                                    if (UtilityMethods.IsMX2001(TelnotroDevice.Properties.ModelNumber.Value))
                                                    {
                                                        sensorPort.IsPluggedIn = channelValue != -888.888;
                                                    }
                                                    SensorReading existingReading = sensorReadings.FirstOrDefault((SensorReading s) => s.Ordinal == channel.Ordinal);
                                                    if (existingReading != null)
                                                    {
                                                        // Interchangeable ports rewrite the whole reading,
                                                        // sensor spec included, since the attached sensor
                                                        // can differ from the stored one; fixed ports update
                                                        // only the value.
                                                        if (sensorPort.IsInterchangeable)
                                                        {
                                                            existingReading.UpdateReading(sensorSpec, channelValue, channel.CustomUnit ?? "", channel.Ordinal, channel.ChannelName, UtilityMethods.GetReadingValueType(sensorSpec, channelValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled);
                                                        }
                                                        else
                                                        {
                                                            existingReading.UpdateValue(channelValue, channel.ChannelName, UtilityMethods.GetReadingValueType(sensorSpec, channelValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), channel.IsLoggingEnabled, channel.ChannelEnabled, "", "");
                                                        }
                                                    }
                                                    else if (UtilityMethods.IsMBusLogger(TelnotroDevice.Properties.ModelNumber.Value))
                                                    {
                                                        sensorReadings.Add(new SensorReading(sensorSpec, channelValue, channel.CustomUnit ?? "", channel.Ordinal, isDerived: false, isConfigurable: true, channel.Order, channel.DefaultVisible, channel.Type, UtilityMethods.GetReadingValueType(sensorSpec, channelValue, TelnotroDevice.Properties.ModelNumber.Value, channel.ScalingRange), true, channel.ChannelEnabled, channel.ChannelName));
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                _logger?.Error("RunKeepAlive: Caught exception \"" + ex.Message + "\" while setting up sensor report => " + ex.StackTrace);
                                            }
                                        }
                                    }
                                }
                                // The rebuilt array is ordered by ordinal, and the message copy is
                                // ordered by Order.
                                ISensorReadingArray sensorReadingArray = new SensorReadingArray();
                                sensorReadings.OrderBy((SensorReading s) => s.Ordinal).ToList().ForEach(delegate (SensorReading c)
                                {
                                    sensorReadingArray.Add(c);
                                });
                                (TelnotroDevice.Properties.SensorReadings as DeviceProperty).UpdateValueInternally(sensorReadingArray);
                                realtimeDataMessage.SensorReadings = TelnotroDevice.SensorReadings.OrderBy((SensorReading s) => s.Order).ToList();
                            }
                        }
                        // The stop check comes before publishing, so a stopped or disconnected
                        // device does not publish this pass's message from the generic path.
                        if (IsInvalid())
                        {
                            keepaliveStoppedEvent.Set();
                            return;
                        }
                    }
                    // Every branch except the development device path and the early exits reaches
                    // this publish, each with whatever fields it set.
                    Messenger.Current.Publish<RealtimeDataMessage>(realtimeDataMessage);
                    if (IsInvalid())
                    {
                        keepaliveStoppedEvent.Set();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged at debug level and swallowed, so one failed pass never
                    // breaks the timer chain.
                    _logger?.Debug("RunKeepAlive: Caught exception " + ex.Message + ". \n " + ex.StackTrace);
                }
            }
            finally
            {
                // Runs after every return, including the early exits, so each pass ends with
                // exactly one new timer.
                _logger?.Debug($"RunKeepAlive: Finishing the loop, will run again in {LOOP_PERIOD_SECONDS} seconds - Exiting");
                // Due after LOOP_PERIOD_SECONDS × 1000 ms, for example 5000 ms, with a period of
                // -1, so the timer fires once and the next pass arms its own.
                loopTimer = new Timer(HandleTimerFired, 0, LOOP_PERIOD_SECONDS * 1000, -1);
                // Cleared last, after the next timer is already armed.
                IsRunning = false;
            }
        }

        /// <summary>
        /// Only logs the message's SampleTimeStamp and has no other effect.
        /// </summary>
        private void RealtimeDataMessage_Handler(RealtimeDataMessage obj)
        {
            _logger?.Debug($"RealtimeDataMessage_Handler: In KeepAlive: Timestamp = {obj.SampleTimeStamp}");
        }
    }
}
