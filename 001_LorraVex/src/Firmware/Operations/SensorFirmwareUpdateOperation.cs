/*
 * Uploads a firmware image to a sensor through its device, then follows the sensor's bootload job
 * until it ends, reporting each stage and its progress through the optional publishStatus
 * callback. The image goes out in 2048-byte chunks. Each chunk is staged as 128-byte SETBUFFER
 * packets and committed with WRITETOFLASH. BOOTLOADSENSOR then starts the bootload, and
 * GETSENSORINFO plus GETJOBSTATUS are polled to refresh the sensor's properties and progress. The
 * device's keep-alive and sensor-info operations are stopped before any command is sent and
 * restarted when the run ends, whatever the outcome.
 */
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Firmware.Operations
{
    public class SensorFirmwareUpdateOperation : Operation
    {
        private readonly ILogger _logger;
        private readonly IFirmwareManager _firmwareManager;
        /// <summary>
        /// Backing field for Instance; it stays null until the first read.
        /// </summary>
        private static SensorFirmwareUpdateOperation instance;

        /// <summary>
        /// Resolves the logger and firmware manager from NorsaFen.Current when constructed, so that
        /// container must be ready before the first instance is made.
        /// </summary>
        public SensorFirmwareUpdateOperation()
        {
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _firmwareManager = NorsaFen.Current.GetInstance<IFirmwareManager>();
        }

        /// <summary>
        /// Created lazily on first read; the constructor is public, so separate instances can still
        /// be made directly.
        /// </summary>
        public static SensorFirmwareUpdateOperation Instance { 
            get
            {
                if (instance == null) { instance = new SensorFirmwareUpdateOperation(); }
                return instance;
            }
        }

        /// <summary>
        /// Sensor Firmware update operation, returns a task
        /// </summary>
        /// <param name="device">Device</param>
        /// <param name="fwImage">Firmware Image</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <param name="publishStatus">Publish Firmware Status Function</param>
        public Task UpdateSensorFirmware(IDevice device, ISensorPort sensorPort, byte[] fwImage, CancellationToken cancellationToken, Action<IDevice, STATUS_CODES, string, FIRMWARE_UPDATE_STATUS, float> publishStatus)
        {
            // The whole run executes inside Task.Run. Early returns complete the task normally,
            // and exceptions inside the try are caught, so failures there reach the caller through
            // publishStatus and the log. The device must be a Device, since every command goes
            // through that cast.
            return Task.Run(async () =>
            {
                // Stop Keepalive and sensor info work
                if ((device as Device).KeepAliveOperation != null)
                {
                    // Each background operation is awaited until stopped, so none of their
                    // commands run alongside the upload.
                    await (device as Device).KeepAliveOperation.StopTask();
                }
                if ((device as Device).SensorInfoOperation != null)
                {
                    await (device as Device).SensorInfoOperation.StopTask();
                }
                _logger.Information("Starting sensor firmware update");
                try
                {
                    _logger.Verbose("Sensor firmare image in hex format: " + UtilityMethods.ByteArrayToHexString(fwImage));
                    var bufferSize = 2048;
                    // Worked example for a 5000-byte image: ceil(5000 / 2048) gives 3 chunks of
                    // 2048, 2048 and 904 bytes. An empty image gives 0 chunks and goes straight to
                    // bootloading.
                    var numberOfChunks = Math.Ceiling((double)fwImage.Length / bufferSize);
                    DeviceCommand cmd;
                    CommandResponse commandResponse;

                    bool isFWUpdateInProgress = false;
                    var packetSize = 128;
                    float progress = 0;
                    // Progress is counted per packet across the whole image. For 5000 bytes,
                    // ceil(5000 / 128) = 40 packets, so each adds 2.5 and the total reaches 100.
                    double totalPackets = (int)Math.Ceiling((double)fwImage.Length / packetSize);
                    float step = (float)(100d / totalPackets);

                    publishStatus?.Invoke(device, STATUS_CODES.STATUS_OK, "Uploading Image to Logger Head", FIRMWARE_UPDATE_STATUS.SENSOR_FW_UPLOADING_IMAGE, 0);

                    for (int chunk = 0; chunk < numberOfChunks; chunk++)
                    {
                        // if user clicks on stop button, stop the operation
                        if (cancellationToken.IsCancellationRequested)
                        {
                            // Cancellation returns without publishing a status, but the finally
                            // block still restarts the background work.
                            return;
                        }
                        // calculate buffer size for the current chunk.
                        //buffersize = 2048 bytes
                        //number of alignments = 2048/128 = 16 alignments
                        double currentBufferSize = Math.Min(bufferSize, fwImage.Length - chunk * bufferSize);
                        // divide buffer by packet size to obtain number of packets in the current chunk. 
                        var numberOfPackets = Math.Ceiling(currentBufferSize / packetSize);

                        // First set buffer all the packets and then SENDTOFLASH.
                        int start_index = chunk * bufferSize;
                        // Copies just this chunk's bytes, starting at chunk * 2048. The last chunk
                        // of the 5000-byte example starts at 4096 and holds 904 bytes.
                        var currentChunkBytes = fwImage.Skip(start_index).Take((int)currentBufferSize).ToArray();
                        // In the 904-byte chunk, ceil(904 / 128) gives 8 packets: seven of 128
                        // bytes and a final one of 8 bytes.
                        for (int i = 0; i < numberOfPackets; i++)
                        {
                            // Packet numbers restart at 1 in every chunk. Each payload is at most
                            // 128 bytes, and the final packet carries only what is left of the
                            // chunk.
                            cmd = new CommandSETBUFFER(_logger, (short)(i + 1), currentChunkBytes.Skip(i * packetSize).Take(Math.Min(packetSize, currentChunkBytes.Length - (i * packetSize))).ToArray());
                            // Commands run with CancellationToken.None, so a command in flight is
                            // never aborted; the caller's token is checked only after it returns.
                            commandResponse = await (device as Device).ExecuteCommand(cmd, CancellationToken.None);
                            if (cancellationToken.IsCancellationRequested)
                            {
                                return;
                            }
                            // A null response is treated as a failure and the upload stops.
                            if (commandResponse == null || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK) // Something went wrong while loading buffer
                            {
                                publishStatus?.Invoke(device, commandResponse?.CommandStatus ?? STATUS_CODES.STATUS_COMMAND_FAILED, "BOOTLOADING Sensor", FIRMWARE_UPDATE_STATUS.SENSOR_FW_IMAGE_UPLOAD_FAILED, 0);
                                return;
                            }
                            // Progress only grows after a packet succeeds. In the example, the
                            // first chunk's 16 packets bring it to 40 before that chunk's
                            // WRITETOFLASH.
                            progress += step;
                        }
                        //WRITETOFLASH command
                        publishStatus?.Invoke(device, STATUS_CODES.STATUS_OK, "Uploading Image to Logger Head", FIRMWARE_UPDATE_STATUS.SENSOR_FW_UPLOADING_IMAGE, progress);

                        // Commits the staged packets. It passes the zero-based chunk index and the
                        // chunk's byte count, both cast to short.
                        cmd = new CommandWRITETOFLASH(_logger, (short)chunk, (short)currentBufferSize);
                        commandResponse = await (device as Device).ExecuteCommand(cmd, CancellationToken.None);
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }
                        if (commandResponse == null || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            publishStatus?.Invoke(device, commandResponse?.CommandStatus ?? STATUS_CODES.STATUS_COMMAND_FAILED, "BOOTLOADING Sensor", FIRMWARE_UPDATE_STATUS.SENSOR_FW_IMAGE_UPLOAD_FAILED, 0);
                            return;
                        }
                    }

                    // BOOTLOADING operation 
                    publishStatus?.Invoke(device, STATUS_CODES.STATUS_OK, "BOOTLOADING Sensor", FIRMWARE_UPDATE_STATUS.SENSOR_FW_BOOTLOADING_IMAGE, 0);
                    // This command is built with a null logger, unlike the others, and targets the
                    // sensor by its serial number.
                    cmd = new CommandBOOTLOADSENSOR(null, sensorPort.ConnectedSensor.SerialNumber);
                    commandResponse = await (device as Device).ExecuteCommand(cmd, CancellationToken.None);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    // Only a response that arrives with a non-OK status ends the run here. A null
                    // response falls through to the polling loop.
                    if (commandResponse != null && commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, commandResponse.CommandStatus, "BOOTLOADING Sensor", FIRMWARE_UPDATE_STATUS.SENSOR_FW_BOOTLOAD_FAILED, 0);
                        return;
                    }

                    _logger.Information("Trying to get bootload job information using Get sensor info command");

                    // Need to get the job information so that we will be displaying correct information until bootload progress complete
                    while (true)
                    {
                        // The serial number is read again on every pass, since the loop updates
                        // the connected sensor object.
                        uint serialnumber = sensorPort.ConnectedSensor.SerialNumber;
                        var commandGetSensorInfo = new CommandGETSENSORINFO(_logger, serialnumber);
                        commandResponse = await (device as Device).ExecuteCommand(commandGetSensorInfo, CancellationToken.None);

                        // A missing response ends polling silently, with no status published.
                        if (commandResponse == null)
                        {
                            return;
                        }

                        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger?.Debug("SensorFW Operation: Command " + commandGetSensorInfo.CommandName + " failed");
                            return;
                        }

                        // A zero model number repeats the sensor info query straight away, with no
                        // delay between attempts.
                        if(commandGetSensorInfo.ModelNumber == 0)
                        {
                            continue;
                        }
                        (sensorPort.ConnectedSensor as LorraVex.Devices.Properties.Sensor).ModelNumber = commandGetSensorInfo.ModelNumber;
                        (sensorPort.ConnectedSensor as LorraVex.Devices.Properties.Sensor).HWRevision = commandGetSensorInfo.HardwareRevision;
                        (sensorPort.ConnectedSensor as LorraVex.Devices.Properties.Sensor).FWVersion = commandGetSensorInfo.FirmwareRevision;
                        (sensorPort.ConnectedSensor as LorraVex.Devices.Properties.Sensor).OperationStatus = commandGetSensorInfo.SensorStatus;
                        _logger.Debug($"SensorFW Operation: Operation Status {(sensorPort.ConnectedSensor as LorraVex.Devices.Properties.Sensor)?.OperationStatus?.JobId}");

                        // Re-checks for newer firmware against the model, hardware and firmware
                        // revisions just stored on the sensor.
                        var fwUpdateAvailable = _firmwareManager.IsNewSensorFirmwareAvailable(device, sensorPort);
                        (sensorPort.ConnectedSensor as LorraVex.Devices.Properties.Sensor).IsFWUpdateAvailable = fwUpdateAvailable;
                        // This flag covers every sensor port on the device, not just this one. At
                        // this point it still reflects IsUpdatingFirmware values from earlier
                        // passes.
                        isFWUpdateInProgress = device.Properties.SensorPorts.Any(s => s.Value.ConnectedSensor.IsUpdatingFirmware == true);
                        // If the device already has this property, it is updated in place;
                        // otherwise it is added through SetValue.
                        if (device.Properties.ContainsKey(nameof(device.Properties.IsSensorFirmwareUpdateInProgress)))
                        {
                            (device.Properties.IsSensorFirmwareUpdateInProgress as LorraVex.Devices.Properties.DeviceProperty).UpdateValueInternally(isFWUpdateInProgress, true);
                        }
                        else
                        {
                            device.Properties.SetValue(nameof(LorraVex.Devices.Properties.IDeviceProperties.IsSensorFirmwareUpdateInProgress), isFWUpdateInProgress, true, false);
                        }
                        var sensor = sensorPort.ConnectedSensor as LorraVex.Devices.Properties.Sensor;

                        // With no job id there is nothing to query, so it returns.
                        if ((sensor.OperationStatus?.JobId ?? 0) == 0)
                        {
                            _logger.Debug($"SensorFW Operation: Job Id is zero returning");
                            return;
                        }

                        _logger.Debug($"SensorFW Operation: Executing Get Job Status Command For Sensor: {sensor.SerialNumber} with Job Id: {sensor.OperationStatus?.JobId}");
                        // Safe to dereference OperationStatus here, because the zero or null job
                        // id case has already returned.
                        var commandGetJobStatus = new CommandGETJOBSTATUS(_logger, sensor.OperationStatus.JobId);
                        commandResponse = await (device as Device).ExecuteCommand(commandGetJobStatus, CancellationToken.None);
                        if (commandResponse == null)
                        {
                            return;
                        }
                        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger?.Debug("SensorFW Operation: Command " + commandGetJobStatus.CommandName + " failed");
                            return;
                        }
                        (sensor.OperationStatus as SensorOperationStatus).JobInfo = commandGetJobStatus.JobStatus;
                        // The sensor counts as updating only while its job is both in process and
                        // of bootload type.
                        sensor.IsUpdatingFirmware = sensor.OperationStatus.JobInfo.JobState == Devices.States.JobState.InProcess && sensor.OperationStatus.JobInfo.JobType == Devices.States.JobType.Bootload;
                        // The job's own Status value is published as the bootload progress figure.
                        publishStatus?.Invoke(device, STATUS_CODES.STATUS_OK, "BOOTLOADING Sensor", FIRMWARE_UPDATE_STATUS.SENSOR_FW_BOOTLOADING_IMAGE, (float)(sensor.OperationStatus as SensorOperationStatus).JobInfo.Status);

                        // Recomputed after this sensor's flag changed. The loop keeps polling
                        // while any sensor on the device is still updating, so another port's
                        // update can keep it running.
                        isFWUpdateInProgress = device.Properties.SensorPorts.Any(s => s.Value.ConnectedSensor.IsUpdatingFirmware == true);
                        if (device.Properties.ContainsKey(nameof(device.Properties.IsSensorFirmwareUpdateInProgress)))
                        {
                            (device.Properties.IsSensorFirmwareUpdateInProgress as LorraVex.Devices.Properties.DeviceProperty).UpdateValueInternally(isFWUpdateInProgress, true);
                        }
                        else
                        {
                            device.Properties.SetValue(nameof(LorraVex.Devices.Properties.IDeviceProperties.IsSensorFirmwareUpdateInProgress), isFWUpdateInProgress, true, false);
                        }
                        _logger.Information($"Is Sensor Firmware updating: {isFWUpdateInProgress}");
                        if (isFWUpdateInProgress)
                        {
                            continue; // continue to fetch job info
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and a failure status is published.
                    _logger.Error($"SensorFwUpdateOperation=> {ex.Message} {ex.StackTrace}");
                    // Any exception, including one raised during the upload stage, is reported as
                    // a bootload failure with progress 0.
                    publishStatus?.Invoke(device, STATUS_CODES.STATUS_COMMAND_FAILED, "BOOTLOADING Sensor", FIRMWARE_UPDATE_STATUS.SENSOR_FW_BOOTLOAD_FAILED, 0);
                }
                finally
                {
                    _logger.Information("Exiting sensor firmware update process");
                    // The restart is not awaited, so the returned task can complete before
                    // keep-alive and sensor-info work are running again.
                    Task.Run(async () =>
                    {
                        // Start Keepalive and sensor info work
                        if ((device as Device).KeepAliveOperation != null)
                        {
                            await (device as Device).KeepAliveOperation.StartTask();
                        }
                        if ((device as Device).SensorInfoOperation != null)
                        {
                            await (device as Device).SensorInfoOperation.StartTask();
                        }
                    });
                }
            });

            
        }
    }
}
