/*
 * Runs a radio firmware update over a fixed series of commands sent to a connected device. The
 * image is padded with 0xFF to a multiple of 20 bytes and its CRC16 is computed. Then the start,
 * init packet, init complete, receipt, image-receive, chunked write, validate and activate
 * commands run in that order, and the update stops on any non-OK status or lost connection.
 * Progress reaches the caller through the publishStatus callback. Before activation,
 * PrepareForLoggerRestart subscribes to disconnect and DFU-mode events and creates the task that
 * the update awaits until the device drops, and CleanUp afterwards disconnects the device and
 * undoes that setup.
 */
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;

namespace LorraVex.Firmware.Operations
{
    public class RadioV2UpdateOperation
    {
        /// <summary>
        /// Size in bytes of one firmware write unit; the image is padded up to a multiple of it,
        /// and 500 / 20 = 25 such units make up one chunk.
        /// </summary>
        private static readonly int RADIO_FW_WRITE_SIZE = 20;
        private static readonly int RADIO_WRITE_CHUNK_SIZE = 500; // Radio firmware file data are written to Radio in 500 sized chunks
        /// <summary>
        /// Created lazily by Instance; since every caller shares it, the task sources below are
        /// shared across updates.
        /// </summary>
        private static RadioV2UpdateOperation instance;

        private readonly ILogger _logger = null;
        private readonly IConnector _nativeConnector;
        private readonly IDeviceManager _deviceManager;
        /// <summary>
        /// Completed by LoggerDisconncted; recreated in PrepareForLoggerRestart before activation
        /// and awaited after it.
        /// </summary>
        private TaskCompletionSource<bool> _deviceDisconnection;
        /// <summary>
        /// Completed by DFUModeDeviceFound with the device found while ReconnectToDevice is
        /// scanning.
        /// </summary>
        private TaskCompletionSource<IDevice> _scanForDevice;

        private RadioV2UpdateOperation()
        {
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            // The connector is looked up under the "BLE" key; its DeviceDisconnected event is what
            // ends the wait after activation.
            _nativeConnector = NorsaFen.Current.GetInstance<IConnector>("BLE");
            _deviceManager = NorsaFen.Current.GetInstance<IDeviceManager>();
        }

        public static RadioV2UpdateOperation Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RadioV2UpdateOperation();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns FIRMWARE_UPDATE_FAILED on a failed command or any exception, DEVICE_DISCONNETED
        /// when the link drops between steps, and FIRMWARE_UPDATED_DEVICE_DISCONNETED once
        /// activation succeeds and the device disconnects; publishStatus may be null.
        /// </summary>
        public async Task<FIRMWARE_UPDATE_STATUS> UpdateRADIO(IDevice device, byte[] RADIO_Firmware, Action<IDevice, STATUS_CODES, string, FIRMWARE_UPDATE_STATUS, float> publishStatus)
        {
            try
            {
                float availablePercentageSlab = 100;
                float completedPercentage = 0;

                // The method's own catch handles this exception, so a null image yields
                // FIRMWARE_UPDATE_FAILED without a failure status being published.
                if (RADIO_Firmware == null)
                {
                    throw new FIRMWARE_NOT_FOUND_EXCEPTION(1, "RADIO update operation : RADIO firmware null");
                }

                // Publish Start Status
                publishStatus?.Invoke(device, STATUS_CODES.STATUS_OK, "RADIO Update Started", FIRMWARE_UPDATE_STATUS.INITIATING_RADIO_UPDATE, 0);

                uint availableByteInLastUpdateChunk = 0xFF;
                // Example: a 1030-byte image leaves 1030 % 20 = 10, so 20 - 10 = 10 bytes of 0xFF
                // are appended, giving 1040 bytes; an image already a multiple of 20 is left as
                // is.
                var sizeofLastUpdateChunk = RADIO_Firmware.Length % RADIO_FW_WRITE_SIZE;
                if (sizeofLastUpdateChunk != 0)
                {
                    sizeofLastUpdateChunk = RADIO_FW_WRITE_SIZE - sizeofLastUpdateChunk;

                    var chunk = new byte[sizeofLastUpdateChunk];
                    for (int i = 0; i < sizeofLastUpdateChunk; i++)
                    {
                        chunk[i] = (byte)availableByteInLastUpdateChunk;
                    }
                    RADIO_Firmware = RADIO_Firmware.Concat(chunk).ToArray();
                }

                // The CRC covers the padded image, so it matches the bytes actually written.
                var firmwareCRC = UtilityMethods.ComputeCRC16(RADIO_Firmware, null);

                // The start command is given the padded length, not the caller's original length.
                var CommandRADIOV2DFUSTART = new CommandRADIOV2DFUSTART(_logger, RADIO_Firmware.Length);
                var cmdResponse = await ((Device)device).ExecuteCommand(CommandRADIOV2DFUSTART);
                if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, cmdResponse.CommandStatus, "DFU start failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                else if (((Device)device).IsConnected == false)
                {
                    // A lost connection ends the update without publishing a status; the finally
                    // block still runs CleanUp.
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                var dfuInitPkt = new CommandDFUINITPKT(_logger, firmwareCRC);
                cmdResponse = await ((Device)device).ExecuteCommand(dfuInitPkt);
                if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, cmdResponse.CommandStatus, "DFU init pkt failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                else if (((Device)device).IsConnected == false)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                var commandDFUINITPKTCOMPLETE = new CommandDFUINITPKTCOMPLETE(_logger);
                cmdResponse = await ((Device)device).ExecuteCommand(commandDFUINITPKTCOMPLETE);
                if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, cmdResponse.CommandStatus, "", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                else if (((Device)device).IsConnected == false)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                // Passes 500 / 20 = 25, the number of 20-byte units in one 500-byte chunk.
                var commandDFURECEIPT = new CommandDFURECEIPT(_logger, (ushort)(RADIO_WRITE_CHUNK_SIZE / RADIO_FW_WRITE_SIZE));
                cmdResponse = await ((Device)device).ExecuteCommand(commandDFURECEIPT);
                if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, cmdResponse.CommandStatus, "DFU receipt failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                else if (((Device)device).IsConnected == false)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                var CommandDFUIMGRCV = new CommandDFUIMGRCV(_logger);
                cmdResponse = await ((Device)device).ExecuteCommand(CommandDFUIMGRCV);
                if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, cmdResponse.CommandStatus, "", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                else if (((Device)device).IsConnected == false)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                int iDataPos = 0;
                int iWriteCount = 0;
                long chunkSize = RADIO_WRITE_CHUNK_SIZE;
                long iEndPos = RADIO_Firmware.Length;
                // Ceiling division: for 1040 bytes, 1040 / 500 = 2 with 40 left over, so 3 writes,
                // each worth 100 / 3, about 33.3 percent.
                int numberOfWrites = (int)(iEndPos / RADIO_WRITE_CHUNK_SIZE) + ((iEndPos % RADIO_WRITE_CHUNK_SIZE) != 0 ? 1 : 0);
                float percentagePerWrite = availablePercentageSlab / numberOfWrites;
                _logger.Debug($"RadioV2UpdateOperation.UpdateRadio : Starting RADIO update with firmware image size {iEndPos}");
                // One write command is reused for every chunk; SetDataBytes reloads its payload
                // before each send.
                var commandDFUWRITE = new CommandDFUWRITE(_logger, true);

                while (iDataPos < iEndPos)
                {
                    // Take yields fewer bytes on the last chunk: with 1040 bytes the third read
                    // starts at 1000 and returns 40.
                    var imageChunk = RADIO_Firmware.Skip(iDataPos).Take((int)chunkSize).ToArray();
                    _logger.Debug($"RadioV2UpdateOperation.UpdateRadio : [imageChunk Size {imageChunk.Length},  #{iWriteCount}]");

                    commandDFUWRITE.SetDataBytes((int)chunkSize, imageChunk);
                    cmdResponse = await ((Device)device).ExecuteCommand(commandDFUWRITE);
                    if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, cmdResponse.CommandStatus, "DFU write failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }

                    // The position moves by a full 500 even after a short final chunk, so it
                    // passes the end and the while condition ends the loop.
                    iDataPos += RADIO_WRITE_CHUNK_SIZE;

                    // Length of the next chunk; it becomes zero or negative once the whole image
                    // has been sent.
                    chunkSize = Math.Min(iEndPos - iDataPos, RADIO_WRITE_CHUNK_SIZE);
                    if (iDataPos + chunkSize > iEndPos)
                    {
                        break;//break here since no more chunks are there.. here unlike devicefw op, we have more iteration than commands
                    }
                    // Counting and progress also run after the final write, so completedPercentage
                    // reaches 100 (3 × 33.3 in the 1040-byte example).
                    iWriteCount++;
                    completedPercentage += percentagePerWrite;
                    publishStatus?.Invoke(device, STATUS_CODES.STATUS_OK, "Updating Radio", FIRMWARE_UPDATE_STATUS.UPDATING_RADIO, completedPercentage);

                    // The connection is checked after each chunk's progress report, before the
                    // next write is sent.
                    if (((Device)device).IsConnected == false)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }
                }

                var commandDFUValidate = new CommandDFUVALIDATE(_logger);
                cmdResponse = await ((Device)device).ExecuteCommand(commandDFUValidate);
                if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, cmdResponse.CommandStatus, "DFU validate failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                else if (((Device)device).IsConnected == false)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }
                // Subscriptions and the disconnection task must exist before activation, because
                // the device may disconnect as soon as it activates the new image and an event
                // raised earlier would be missed.
                PrepareForLoggerRestart();

                var commandDFUActivate = new CommandDFUACTIVATE(_logger);
                cmdResponse = await ((Device)device).ExecuteCommand(commandDFUActivate);
                if (cmdResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, cmdResponse.CommandStatus, "DFU activate failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                //wait until device disconnected
                await _deviceDisconnection.Task;
                _logger.Debug("RadioV2UpdateOperation.UpdateRadio : RADAIO UPDATE COMPLETED BUT DEVICE DISCONNECTED");

                // No reconnect is attempted here; the method returns once the disconnect event has
                // fired, and only LoggerDisconncted completes the awaited task.
                return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED; //no device wait as radio update always start logger if success..
            }
            catch (Exception ex)
            {
                // Any exception from any step, including the null-image one, is logged and turned
                // into a failed result.
                _logger.Debug("RadioV2UpdateOperation.UpdateRadio : Operation failed, Exception " + ex.ToString() + ", Stacktrace " + ex.StackTrace);
                return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
            }
            finally
            {
                // Runs on every return path, whether the update succeeded, failed or threw.
                await CleanUp(device);
            }
        }

        /// <summary>
        /// Takes the device out of recovery mode, disconnects it, clears the global rebooting flag
        /// and removes the handlers PrepareForLoggerRestart added, so later updates on the shared
        /// instance start without them.
        /// </summary>
        private async Task CleanUp(IDevice device)
        {
            _logger.Debug("Cleanup Device");
            ((Device)device).SetRecoveryMode(false);
            await ((Device)device).Disconnect();
            _logger.Debug("Cleanup Device completed..");
            NorsaFen.Current.IsRebooting = false;
            _nativeConnector.DeviceDisconnected -= LoggerDisconncted;
            _deviceManager.DFUModeDeviceFound -= DFUModeDeviceFound;
        }

        /// <summary>
        /// This waits for the disconnect, allows 3 s for the logger to boot, then scans only for
        /// the original address. It completes when DFUModeDeviceFound supplies a device, with no
        /// device after 30 seconds, or as cancelled with the token.
        /// </summary>
        private async Task<IDevice> ReconnectToDevice(IDevice device, CancellationToken token)
        {
            //Wait for device to disconnect..
            await _deviceDisconnection.Task;

            //device has disconnected, let logger boot up, and then scan for device
            await Task.Delay(3000); //device delay before scaning and trying to connect 
            // A fresh source for each scan, so a device found by an earlier scan is not reused.
            _scanForDevice = new TaskCompletionSource<IDevice>();

            _deviceManager.StartScanning([device.DeviceAddress]);
            // The token only cancels the timeout delay; either outcome ends the wait, and scanning
            // is stopped below before cancellation is rethrown.
            await Task.WhenAny(_scanForDevice.Task, Task.Delay(TimeSpan.FromSeconds(30), token));
            // Null when the 30-second wait ends with no device found.
            device = _scanForDevice.Task.IsCompleted ? _scanForDevice.Task.Result : null;
            _deviceManager.StopScanning();
            token.ThrowIfCancellationRequested();

            //Found new device, try to connect 
            if (device != null)
                device = await ((Device)device).Connect("", token);
            return device;
        }

        private void PrepareForLoggerRestart()
        {
            _deviceManager.DFUModeDeviceFound += DFUModeDeviceFound;
            // Set here and cleared in CleanUp, so it stays set from validation until the update
            // finishes.
            NorsaFen.Current.IsRebooting = true;
            _nativeConnector.DeviceDisconnected += LoggerDisconncted;
            //Create a new Task..
            _deviceDisconnection = new TaskCompletionSource<bool>();
        }

        private void DFUModeDeviceFound(object sender, IDevice e)
        {
            // TrySetResult keeps only the first device reported; later reports are ignored instead
            // of throwing.
            _scanForDevice.TrySetResult(e);
        }

        private void LoggerDisconncted(object sender, EventArgs e)
        {
            // TrySetResult lets repeated disconnect events pass without throwing after the first
            // one completes the wait.
            _deviceDisconnection.TrySetResult(true);
        }
    }
}
