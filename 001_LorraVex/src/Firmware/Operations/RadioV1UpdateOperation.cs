/*
 * Runs a radio firmware update through a series of DFU commands: start with the image length, send
 * the CRC16 of the padded image, set a receipt value, begin image receive, write the image in
 * 500-byte chunks, validate, then activate. Activation restarts the device. Before sending it, the
 * class subscribes to the BLE connector's disconnect event and the device manager's DFU-mode
 * discovery event, and sets NorsaFen.Current.IsRebooting. The update then waits for the disconnect
 * and returns FIRMWARE_UPDATED_DEVICE_DISCONNETED. Two TaskCompletionSource fields carry those
 * events from the handlers to the awaiting code, and CleanUp runs in a finally block to disconnect
 * the device and undo the subscriptions and the reboot flag.
 */
using Common = LorraVex.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Devices;
using LorraVex.Commands;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System.Linq;
using LorraVex.Devices.Manager;
using LorraVex.Firmware;
using ILogger = LorraVex.Logs.ILogger;

namespace LorraVex.Firmware.Operations
{
    /// <summary>
    /// Singleton whose completion sources and event subscriptions are instance fields, so they are
    /// shared by every call made on the instance.
    /// </summary>
    public class RadioV1UpdateOperation : Common.Operation
    {
        private static RadioV1UpdateOperation instance = null;
        /// <summary>
        /// Created in PrepareForLoggerRestart and completed by LoggerDisconncted; both the
        /// post-activation wait and ReconnectToDevice await it, so it must be set up before either
        /// await.
        /// </summary>
        private TaskCompletionSource<bool> _deviceDisconnection;
        /// <summary>
        /// Recreated for each rescan in ReconnectToDevice and completed with the first device
        /// passed to DFUModeDeviceFound.
        /// </summary>
        private TaskCompletionSource<Devices.IDevice> _scanForDevice;

        private readonly ILogger _logger;
        private readonly IConnector _nativeConnector;
        private readonly IDeviceManager _deviceManager;


        private RadioV1UpdateOperation()
        {
            _logger = NorsaFen.Current.GetInstance<Logs.ILogger>("");
            // Resolved under the "BLE" key; its DeviceDisconnected event is what completes
            // _deviceDisconnection after activation.
            _nativeConnector = NorsaFen.Current.GetInstance<Platform.Devices.IConnector>("BLE");
            _deviceManager = NorsaFen.Current.GetInstance<IDeviceManager>("");
        }

        //there should only be one object of this class
        public static RadioV1UpdateOperation Instance
        {
            get
            {
                //create instance for the first time
                if (instance == null)
                {
                    // Created lazily on the first read of Instance; every later read returns the
                    // same object.
                    instance = new RadioV1UpdateOperation();
                }
                return instance;
            }
        }

        /// <summary>
        /// Padding unit for the image and also the divisor used for the receipt value.
        /// </summary>
        private static readonly int RADIO_FW_WRITE_SIZE = 20;
        /// <summary>
        /// Bytes per DFU write; together with the 20-byte unit this gives the receipt value 500 /
        /// 20 = 25.
        /// </summary>
        private static readonly int RADIO_WRITE_CHUNK_SIZE = 500;

        public async Task<FIRMWARE_UPDATE_STATUS> UpdateRADIO(IDevice device, byte[] RADIO_Firmware, Action<Devices.IDevice, Common.STATUS_CODES, string, FIRMWARE_UPDATE_STATUS, float> publishStatus)
        {
            try
            {

                float availablePercentageSlab = 100;
                float completedPercentage = 0;

                // A null image throws before any status is published; the catch returns
                // FIRMWARE_UPDATE_FAILED, and the finally block still runs CleanUp on the device.
                if (RADIO_Firmware == null)
                {
                    throw new Common.APIExceptions.FIRMWARE_NOT_FOUND_EXCEPTION(1, "RADIO update operation : RADIO firmware null");
                }
                publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "RADIO Update Started", FIRMWARE_UPDATE_STATUS.INITIATING_RADIO_UPDATE, 0);

                //set 0xFF to align bytes to the write size
                uint paddingValue = 0xFF;
                // Example: a 1234-byte image leaves 14, so 6 bytes of 0xFF are appended to give
                // 1240.
                int remainingBytes = RADIO_Firmware.Length % RADIO_FW_WRITE_SIZE;
                if (remainingBytes != 0)
                {
                    remainingBytes = RADIO_FW_WRITE_SIZE - remainingBytes;
                    byte[] afterPadding = new byte[remainingBytes];
                    for (int i = 0; i < remainingBytes; i++)
                    {
                        afterPadding[i] = (byte)paddingValue;
                    }
                    RADIO_Firmware = RADIO_Firmware.Concat(afterPadding).ToArray();
                }
                // Computed after padding so it covers the bytes the write loop sends; it goes to
                // the device in the DFU init step.
                ushort firmwareCRC = UtilityMethods.ComputeCRC16(RADIO_Firmware, null);

                //START_DFU
                CommandRADIOV1DFUSTART commStartDFU = new CommandRADIOV1DFUSTART(_logger, RADIO_Firmware.Length);
                // Given the padded length, so the size announced here matches the total bytes sent
                // by the write loop.
                CommandResponse commandResponse = await ((Devices.Device)device).ExecuteCommand(commStartDFU, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "START DFU failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                //DFU_INIT
                CommandDFUCRCINIT commDfuCtrlInit = new CommandDFUCRCINIT(_logger, firmwareCRC);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commDfuCtrlInit, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "DFU INIT failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                //DFU_RECEIPT
                CommandDFURECEIPT commDfuReceipt = new CommandDFURECEIPT(_logger, (ushort)(RADIO_WRITE_CHUNK_SIZE / RADIO_FW_WRITE_SIZE));
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commDfuReceipt, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "DFU RECEIPT", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                //DFU_IMAGE_RCV
                CommandDFUIMGRCV commDfuImageRcv = new CommandDFUIMGRCV(_logger);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commDfuImageRcv, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    // This failure publishes an empty message, unlike the other steps.
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                int iDataPos = 0, iWriteCount = 0;
                long iByteCount = RADIO_WRITE_CHUNK_SIZE;
                long iEndPos = RADIO_Firmware.Length;

                //Calculating number of writes
                int totalIndivisualWrites = (int)(iEndPos / RADIO_WRITE_CHUNK_SIZE) + ((iEndPos % RADIO_WRITE_CHUNK_SIZE != 0) ? 1 : 0);
                // Example: 1240 bytes give 2 full chunks plus 1, so 3 writes of about 33.3
                // percent; an empty image gives infinity without throwing, and the loop is
                // skipped.
                float percentagePerWrite = availablePercentageSlab / totalIndivisualWrites;

                _logger.Debug("RadioV1UpdateOperation.UpdateRadio : Starting RADIO update with firmware image size " + iEndPos);

                // A single command object is reused for every chunk, with its data replaced before
                // each send.
                CommandDFUWRITE commDfuWrite = new CommandDFUWRITE(_logger, true);
                while (iDataPos < iEndPos)
                {
                    byte[] imageChunk = RADIO_Firmware.Skip(iDataPos).Take((int)iByteCount).ToArray();
                    _logger.Debug("RadioV1UpdateOperation.UpdateRadio : [imageChunk Size " + imageChunk.Length + ",  #" + iWriteCount + "]");

                    // iByteCount equals the chunk length here: 500 for full chunks and the
                    // remainder for the last one, e.g. 240 for a 1240-byte image.
                    commDfuWrite.SetDataBytes((int)(iByteCount), imageChunk);
                    commandResponse = await ((Devices.Device)device).ExecuteCommand(commDfuWrite, CancellationToken.None);
                    if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, commandResponse.CommandStatus, "DFU write failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }
                    // Advances by a full chunk even after a short last one, so iDataPos passes
                    // iEndPos and the while condition ends the loop; for 1240 bytes it goes 500,
                    // 1000, 1500.
                    iDataPos = iDataPos + RADIO_WRITE_CHUNK_SIZE;
                    iByteCount = Math.Min(iEndPos - iDataPos, RADIO_WRITE_CHUNK_SIZE);

                    if (iDataPos + iByteCount > iEndPos)
                    {
                        break;
                    }
                    iWriteCount++;

                    //Percentage calculator for downloading
                    completedPercentage = completedPercentage + percentagePerWrite;
                    // Published after each successful chunk, so for 3 chunks progress reads about
                    // 33.3, 66.7 and 100.
                    publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "Updating Radio", FIRMWARE_UPDATE_STATUS.UPDATING_RADIO, completedPercentage);
                    if (!(device as Devices.Device).IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }
                }

                //DFU_VALIDATE_BYTES
                CommandDFUVALIDATE commDfuValidate = new CommandDFUVALIDATE(_logger);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commDfuValidate, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "DFU validate failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                //Preparing to call DFU_CMD_ACTIVATE, it resets the logger, re-discovery sequence needs to be maintained
                PrepareForLoggerRestart();

                //DFU_ACTIVATE
                CommandDFUACTIVATE commDfuActivate = new CommandDFUACTIVATE(_logger);
                // The handlers and the disconnection source are set up before this send, so a
                // disconnect raised while activating still completes the wait below.
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commDfuActivate, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "DFU activate failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                //Wait for the logger to disconnect as it restarts after activation
                await _deviceDisconnection.Task;
                // Reached only after LoggerDisconncted completes _deviceDisconnection; that wait
                // has no timeout.
                _logger.Debug("RadioV1UpdateOperation.UpdateRadio : RADAIO UPDATE COMPLETED BUT DEVICE DISCONNECTED");
                // Success is reported with this status, and publishStatus is not called for it.
                return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED;
            }
            catch (Exception err)
            {
                // Any exception is logged and reported only as FIRMWARE_UPDATE_FAILED; the finally
                // block still runs afterwards.
                _logger.Debug("RadioV1UpdateOperation.UpdateRadio : Operation failed, Exception " + err.ToString() + ", Stacktrace " + err.StackTrace);
                return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
            }
            finally
            {
                // Runs after success, after every early return and after a caught exception, so
                // the device is disconnected and the handlers are removed on each of these paths.
                await CleanUp(device);
            }
        }

        /// <summary>
        /// Removing a handler that was never added, as happens when the update fails before
        /// activation, has no effect on a C# event, so CleanUp can follow a failure at any step.
        /// </summary>
        private async Task CleanUp(IDevice device)
        {
            _logger.Debug("Cleanup Device");

            (device as Devices.Device).SetRecoveryMode(false);
            await (device as Devices.Device).Disconnect("");
            _logger.Debug("Cleanup Device completed..");

            _nativeConnector.DeviceDisconnected -= LoggerDisconncted;
            _deviceManager.DFUModeDeviceFound -= DFUModeDeviceFound;
            // Clears the reboot flag that PrepareForLoggerRestart set.
            NorsaFen.Current.IsRebooting = false;
        }

        /// <summary>
        /// The rescan starts only after the disconnect and a 3-second wait. It completes when
        /// DFUModeDeviceFound supplies the device, with no device after 30 seconds, or as
        /// cancelled with the token. A null result skips the connect step.
        /// </summary>
        private async Task<IDevice> ReconnectToDevice(IDevice device, CancellationToken token)
        {
            // Relies on PrepareForLoggerRestart having run, since that is where
            // _deviceDisconnection is created.
            await _deviceDisconnection.Task;
            await Task.Delay(3000);
            // Created before scanning starts, so a device reported straight away already has a
            // source to complete.
            _scanForDevice = new TaskCompletionSource<IDevice>();
            _deviceManager.StartScanning(new string[] { device.DeviceAddress });
            // A cancelled token cancels the delay task, which also lets WhenAny finish.
            await Task.WhenAny(_scanForDevice.Task, Task.Delay(TimeSpan.FromSeconds(30), token));
            // Result is read only when the source has completed, so this line does not block.
            device = _scanForDevice.Task.IsCompleted ? _scanForDevice.Task.Result : null;
            _deviceManager.StopScanning();
            // Scanning is stopped before the cancellation check, so a cancelled call still leaves
            // the scanner stopped.
            token.ThrowIfCancellationRequested();

            if (device != null)
            {
                // The connected device returned by Connect replaces the discovered one as the
                // result.
                device = await (device as Devices.Device).Connect("", token);
            }
            return device;

        }

        /// <summary>
        /// Adds both handlers, sets the reboot flag and creates a fresh disconnection source, all
        /// before activation is sent.
        /// </summary>
        private void PrepareForLoggerRestart()
        {
            _deviceManager.DFUModeDeviceFound += DFUModeDeviceFound;
            NorsaFen.Current.IsRebooting = true;
            _nativeConnector.DeviceDisconnected += LoggerDisconncted;
            _deviceDisconnection = new TaskCompletionSource<bool>();
        }

        private void DFUModeDeviceFound(object sender, IDevice e)
        {
            // TrySetResult keeps only the first device; later discovery events do nothing.
            _scanForDevice.TrySetResult(e);
        }

        private void LoggerDisconncted(object sender, EventArgs e)
        {
            // TrySetResult means repeated disconnect events after the first one do nothing.
            _deviceDisconnection.TrySetResult(true);
        }
    }
}
