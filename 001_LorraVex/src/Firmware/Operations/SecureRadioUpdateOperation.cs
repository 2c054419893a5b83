/*
 * Runs a secure radio firmware update on a connected device. It unpacks a zip that holds an init
 * entry (a name containing "dat") and an image entry (a name containing "bin"). The init bytes go
 * through create, PRN, write, checksum and execute commands. The image is then sent in objects of
 * up to 4096 bytes, each split into MTU-sized packets, and every object is checked against the
 * device's reported offset and CRC32 before it is executed. Progress and failures go to the
 * publishStatus callback. After the last object, PrepareForLoggerRestart hooks the disconnect and
 * DFU-mode events and the method waits for the device to drop, while CleanUp in the finally block
 * clears recovery mode, disconnects, resets IsRebooting and removes the handlers.
 */
using Microsoft.Maui.Devices;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Firmware.Operations
{
    /// <summary>
    /// One object is shared through Instance, and the completion sources below are fields rather
    /// than locals, so every update run on this object uses the same two sources.
    /// </summary>
    public class SecureRadioUpdateOperation : Operation
    {
        private readonly ILogger _logger;
        private readonly IConnector _nativeConnector;
        private readonly IDeviceManager _deviceManager;
        /// <summary>
        /// Created in PrepareForLoggerRestart and completed by LoggerDisconncted, or completed
        /// directly when the device is already gone. It is awaited at the end of UpdateSECURERADIO
        /// and at the start of ReconnectToDevice.
        /// </summary>
        private TaskCompletionSource<bool> _deviceDisconnection;
        /// <summary>
        /// Created afresh by ReconnectToDevice before each scan and completed by DFUModeDeviceFound
        /// with the device the manager reports.
        /// </summary>
        private TaskCompletionSource<IDevice> _scanForDevice;
        /// <summary>
        /// Largest image object per create/execute cycle. For example, a 10000-byte image is sent
        /// as objects of 4096, 4096 and 1808 bytes.
        /// </summary>
        private readonly int SECURE_RADIO_WRITE_CHUNK_SIZE = 4096;
        private static SecureRadioUpdateOperation instance;
        public SecureRadioUpdateOperation()
        {
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            // The connector registered under the "BLE" key is the one whose DeviceDisconnected
            // event is hooked during restart.
            _nativeConnector = NorsaFen.Current.GetInstance<IConnector>("BLE");
            _deviceManager = NorsaFen.Current.GetInstance<IDeviceManager>();
        }
        public static SecureRadioUpdateOperation Instance
        {
            get
            {
                // The object is built on the first read and reused for every later read.
                if (instance == null)
                {
                    instance = new SecureRadioUpdateOperation();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns FIRMWARE_UPDATED_DEVICE_DISCONNETED on success, DEVICE_DISCONNETED when a
        /// connection check fails between steps, CANCELLED on cancellation, and
        /// FIRMWARE_UPDATE_FAILED otherwise. A failed command also publishes a
        /// FIRMWARE_UPDATE_FAILED status with its own code.
        /// </summary>
        public async Task<FIRMWARE_UPDATE_STATUS> UpdateSECURERADIO(IDevice device, byte[] secureRadioFirmware, Action<IDevice, STATUS_CODES, string, FIRMWARE_UPDATE_STATUS, float> publishStatus)
        {
            FIRMWARE_UPDATE_STATUS result;
            var onsetDevice = (Device)device;
            // Running progress value passed with each packet. It grows by percentagePerWrite only
            // on first-pass writes, so it reaches about 100 after the last counted packet.
            float overalSECURERADIOPercentage = 0;
            try
            {
                {
                    // The exception is caught by the general catch below, so a null image yields
                    // FIRMWARE_UPDATE_FAILED, and CleanUp still runs.
                    if (secureRadioFirmware == null)
                    {
                        throw new FIRMWARE_NOT_FOUND_EXCEPTION(1, "RADIO update operation : RADIO firmware null");
                    }
                    publishStatus?.
                        Invoke(device, STATUS_CODES.STATUS_OK, "RADIO Update Started", FIRMWARE_UPDATE_STATUS.INITIATING_RADIO_UPDATE, 0);

                    byte[] datBytes;
                    byte[] binBytes;

                    // First throws InvalidOperationException when no entry name contains the text,
                    // which also ends in FIRMWARE_UPDATE_FAILED. Contains matches anywhere in the
                    // name, so the first matching entry in archive order is taken.
                    using (ZipArchive archive = new ZipArchive(new MemoryStream(secureRadioFirmware)))
                    {
                        var datFile = archive.Entries.First(f => f.Name.Contains("dat"));
                        // Entry Length is the uncompressed size. ReadExactlyAsync throws if the
                        // stream ends before that many bytes have been read.
                        datBytes = new byte[datFile.Length];
                        await datFile.Open().ReadExactlyAsync(datBytes, 0, datBytes.Length);
                        var binFile = archive.Entries.First(f => f.Name.Contains("bin"));
                        binBytes = new byte[binFile.Length];
                        await binFile.Open().ReadExactlyAsync(binBytes, 0, binBytes.Length);
                    }

                    // Each connection check returns from inside the try, so the finally block
                    // still calls CleanUp.
                    if (!onsetDevice.IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }
                    //Create a Secure DFU create Command
                    var cmdSecureDFUCreate = new CommandSECUREDFUCREATE(_logger, datBytes.Length, SECURE_DFU_CREATE_TYPE.DAT);
                    // Opens a DAT object on the device sized to the whole init packet, which is
                    // then written in a single command.
                    var response = await onsetDevice.ExecuteCommand(cmdSecureDFUCreate, CancellationToken.None);

                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, response.CommandStatus, "DFU Create failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }

                    if (!((Device)device).IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }

                    var cmdSetPrnClear = new CommandSECURESETPRN(_logger, 0);
                    // This sends the same PRN value 0 that CallPrnCommand later sends before the
                    // image.
                    response = await onsetDevice.ExecuteCommand(cmdSetPrnClear, CancellationToken.None);

                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, response.CommandStatus, "DFU PRN failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }

                    if (!onsetDevice.IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }

                    //Execute Secure write for DAT
                    var cmdSecureWriteDat = new CommandSECUREWRITE(_logger, datBytes, false, true);
                    response = await onsetDevice.ExecuteCommand(cmdSecureWriteDat, CancellationToken.None);

                    // The status is only checked when the command says a response is expected.
                    // Otherwise the response is ignored and the flow moves on.
                    if (cmdSecureWriteDat.IsReponseExpected && response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, response.CommandStatus, "DAT write failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }

                    if (!onsetDevice.IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }

                    //Check Execute checksum for verification.
                    var cmdChecksum = new CommandSECURECALCCHECKSUM(_logger);
                    // The device replies with the number of bytes it holds (Offset) and their
                    // CRC32, which are read from the command object rather than from the response.
                    response = await onsetDevice.ExecuteCommand(cmdChecksum, CancellationToken.None);
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, response.CommandStatus, "Calulate checksum failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }

                    if (!onsetDevice.IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }

                    // The device's offset and CRC32 are checked against the local init bytes. On a
                    // mismatch the method returns FIRMWARE_UPDATE_FAILED without publishing a
                    // status.
                    if (UtilityMethods.VerifyCRC(datBytes, cmdChecksum.Offset, cmdChecksum.CRC32))
                    {
                        //Send Execute Command to commit changes on logger
                        var cmdExecute = new CommandSECUREEXECUTE(_logger);
                        // Execute is only sent after the checksum matches, so the device commits
                        // exactly the verified init packet.
                        response = await onsetDevice.ExecuteCommand(cmdExecute, CancellationToken.None);
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            publishStatus?.
                        Invoke(device, response.CommandStatus, "Secure Execute failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                            return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                        }
                    }
                    else
                    {
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }

                    if (!onsetDevice.IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }

                    //Write bin

                    var mtu = onsetDevice.GetDeviceMtu();
                    // Packet size per write. An MTU of 247 gives 247-byte packets, while an MTU of
                    // 20 gives 240 bytes (20 × 12). An MTU of exactly 240 is not above 240, so it
                    // gives 2880.
                    var preparedImageSize = mtu > 240 ? mtu : mtu * 12;
                    // True when the MTU is above 240, that is, when each packet equals one MTU.
                    // This turns on the 30 ms pause after each write.
                    var isDataSameAsMTU = preparedImageSize == mtu;
                    var cmdSelect = new CommandSECURESELECT(_logger, SECURE_DFU_SELECT_TYPE.BIN);

                    // Selecting the BIN type comes before any image object is created.
                    response = await onsetDevice.ExecuteCommand(cmdSelect, CancellationToken.None);

                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.
                        Invoke(device, response.CommandStatus, "Secure select failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }

                    if (!onsetDevice.IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }

                    _logger.Debug($"Setting PRN as 0 before sending the bin file");
                    //PRN setting before sending the bin file
                    var (prnResult, status) = await CallPrnCommand(0, onsetDevice, publishStatus);

                    if (!prnResult)
                    {
                        return status;
                    }
                    long initialOffset = 0;
                    long chunkOffset = 0;
                    //Actual Size of the FwImage
                    long filesize = binBytes.Length;
                    //Total write commands for firmware image having all chunks
                    long totalCRCS = 0;
                    // This dry run counts packets without sending anything. For example, with
                    // 10000 bytes and 247-byte packets, the objects 4096, 4096 and 1808 need 17,
                    // 17 and 8 packets, so totalCRCS is 42.
                    while (initialOffset < filesize)
                    {
                        long remainingsize = filesize - initialOffset;
                        remainingsize = (remainingsize > SECURE_RADIO_WRITE_CHUNK_SIZE ? SECURE_RADIO_WRITE_CHUNK_SIZE : remainingsize);
                        while (chunkOffset < remainingsize)
                        {
                            long tempdiff = remainingsize - chunkOffset;
                            tempdiff = (tempdiff > preparedImageSize) ? (preparedImageSize) : tempdiff;
                            chunkOffset += tempdiff;
                            totalCRCS++;
                        }
                        initialOffset += chunkOffset;
                        //Reset the chunk offset
                        chunkOffset = 0;
                    }
                    //chunk index information
                    int CurrentWriteIndex = 0;
                    _logger.Debug($"SecureRadioUpdateOperation.UpdateRadio : Starting RADIO update with firmware image size {filesize}");

                    // Both offsets are reset because the counting loop reused them.
                    initialOffset = 0;
                    chunkOffset = 0;
                    // With 42 packets, each first-pass write adds about 2.38 percent. An empty
                    // image never enters the send loop.
                    float percentagePerWrite = 100f / totalCRCS;
                    // One write command is reused for every packet, and SetDataBytes loads each
                    // packet's bytes into it.
                    var cmdSecureWrite = new CommandSECUREWRITE(_logger, null, true, false);
                    // initialOffset is the absolute position of the current object in the image,
                    // and chunkOffset is the position inside that object.
                    while (initialOffset < filesize)
                    {

                        long length = filesize - initialOffset;
                        if (length > SECURE_RADIO_WRITE_CHUNK_SIZE)
                        {
                            length = SECURE_RADIO_WRITE_CHUNK_SIZE;
                        }
                        //create a command to inform how many bytes should be in this chunk
                        var cmdSecureCreate = new CommandSECUREDFUCREATE(_logger, (int)length, SECURE_DFU_CREATE_TYPE.BIN);
                        // Tells the device how many bytes the next object holds before its packets
                        // are sent.
                        response = await onsetDevice.ExecuteCommand(cmdSecureCreate, CancellationToken.None);

                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            publishStatus?.
                        Invoke(device, response.CommandStatus, "DFU create failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                            return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                        }

                        if (!onsetDevice.IsConnected)
                        {
                            return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                        }

                        //Prepare the data for this chunk
                        var imageChunk = binBytes.Skip((int)initialOffset).Take((int)length).ToArray();
                        // The value logged as chunk# is the object's byte offset in the image, not
                        // an object count.
                        _logger.Debug($"SecureRadioUpdateOperation.UpdateRadio : [imageChunk Size {imageChunk.Length},  chunk#{initialOffset}]");
                        // Zero means the first pass over this object. One retry is allowed, and
                        // only after a short device offset.
                        int retryCount = 0;
                        // Exits through break after the object is verified and executed, or
                        // through a return on failure.
                        while (true)
                        {
                            if (retryCount > 0)
                            {
                                _logger.Debug($"Starting retry from {chunkOffset}. as the CRC was not available from that position");
                            }
                            // On a retry, chunkOffset starts where the device reported its data
                            // stopped, so only the missing tail of the object is resent.
                            while (chunkOffset < length)
                            {
                                var tempdiff = length - chunkOffset;
                                tempdiff = (tempdiff > preparedImageSize) ? (preparedImageSize) : tempdiff;
                                var dataSize = tempdiff;

                                var isSetData = false;

                                _logger.Debug($"SecureRadioUpdateOperation.UpdateRadio : [PacketSize {dataSize},  packet#{chunkOffset / preparedImageSize}]");

                                // CurrentWriteIndex only grows on first-pass writes, so this
                                // matches the last packet counted in the dry run (index 41 of 42
                                // in the example). IsRebooting is set before that packet goes out.
                                if (CurrentWriteIndex == totalCRCS - 1)
                                {
                                    NorsaFen.Current.IsRebooting = true;
                                }

                                // The packet is the slice of the object from chunkOffset, dataSize
                                // bytes long.
                                cmdSecureWrite.SetDataBytes((int)dataSize, imageChunk.Skip((int)chunkOffset).Take((int)dataSize).ToArray(), true, isSetData);

                                response = await onsetDevice.ExecuteCommand(cmdSecureWrite, CancellationToken.None);

                                // Per the log text, full-MTU packets get no delay inside the data
                                // stream, so the pause is added here instead.
                                if (isDataSameAsMTU)
                                {
                                    _logger.Debug($"SecureRadioUpdateOperation : Adding a delay of 30 miliseconds in the operation, as the data is same as mtu so no delay was added in DataStream.");
                                    await Task.Delay(30);
                                }

                                // Packets whose command expects no response skip the status check.
                                if (cmdSecureWrite.IsReponseExpected && response.CommandStatus != STATUS_CODES.STATUS_OK)
                                {
                                    publishStatus?.
                        Invoke(device, response.CommandStatus, "Secure write failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                                }

                                //increment to the next position to write at
                                chunkOffset = chunkOffset + dataSize;
                                // Retried packets are left out of the index and the percentage, so
                                // both stay aligned with totalCRCS.
                                if (retryCount == 0)
                                {
                                    overalSECURERADIOPercentage += percentagePerWrite;
                                    CurrentWriteIndex++;
                                    _logger.Debug($"SecureRadioUpdateOperation.UpdateRadio : CurrentWriteIndex ({CurrentWriteIndex}/{totalCRCS}) ");
                                }
                                else
                                {
                                    _logger.Debug($"Retried Write. ChunkOffset now is [{chunkOffset}]");
                                }
                                //update any progress listeners
                                publishStatus?.
                        Invoke(device, STATUS_CODES.STATUS_OK, "Updating Radio", FIRMWARE_UPDATE_STATUS.UPDATING_RADIO, overalSECURERADIOPercentage);
                                // The connection is checked after every packet, so a drop
                                // mid-object stops the update within one write.
                                if (!onsetDevice.IsConnected)
                                {
                                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                                }
                            }

                            // Passes the absolute number of bytes sent so far. VerifyChecksum
                            // compares it with the offset the device reports.
                            var (isCRCMatching, secureWriteStatus, indexToRetryFrom) = await VerifyChecksum(publishStatus, onsetDevice, binBytes, (initialOffset + chunkOffset));


                            if (!isCRCMatching)
                            {
                                // For example, if initialOffset is 4096 and chunkOffset is 4096,
                                // the sent total is 8192. If the device reports 7800,
                                // sizeNotWritten is 392 and chunkOffset drops to 3704, so the last
                                // 392 bytes are resent. A reported offset of 0, or a second
                                // mismatch, ends the update.
                                if (retryCount == 0 && indexToRetryFrom > 0)
                                {
                                    retryCount++;
                                    var sizeNotWritten = (initialOffset + chunkOffset) - indexToRetryFrom;
                                    chunkOffset -= sizeNotWritten;
                                    _logger.Debug($"Going for a retry because {sizeNotWritten} were not written.");
                                    continue;
                                }
                                _logger.Debug($"SecureRadioUpdateOperation.UpdateRadio : CRC doesnt match.. CommandSECUREWRITE Failed ");
                                // A mismatched offset comes back as STARTED; the update has
                                // ended, so the caller is told it failed.
                                return secureWriteStatus == FIRMWARE_UPDATE_STATUS.STARTED ? FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED : secureWriteStatus;
                            }
                            else
                            {
                                //Commit the verified chunk on the logger
                                var cmdExecute = new CommandSECUREEXECUTE(_logger);
                                // Execute commits only an object whose offset and CRC matched.
                                response = await onsetDevice.ExecuteCommand(cmdExecute, CancellationToken.None);

                                if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                                {
                                    publishStatus?.
                                    Invoke(device, response.CommandStatus, "Secure Execute failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                                }
                                // Resetting here lets the next object use its own single retry.
                                retryCount = 0;
                                if (!onsetDevice.IsConnected)
                                {
                                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                                }
                                // The object's full length is added to the image position before
                                // moving on.
                                initialOffset += chunkOffset;
                                chunkOffset = 0;
                                break;
                            }
                        }

                        if (!onsetDevice.IsConnected)
                        {
                            return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                        }
                    }

                    // From here the device is expected to restart and drop the link.
                    _logger.Debug("SecureRadioUpdateOperation.UpdateRadio : Writing Fw Completed");

                    publishStatus?.
                        Invoke(device, STATUS_CODES.STATUS_OK, "Reconnecting to Logger", FIRMWARE_UPDATE_STATUS.RECONNECTING_TO_LOGGER, 0);
                    // This must run before the waits below, because it creates the completion
                    // source they await and attaches the handlers that complete it.
                    PrepareForLoggerRestart();
                    // A disconnect that happened before the handler was attached would never reach
                    // LoggerDisconncted, so the source is completed here instead.
                    if (!onsetDevice.IsConnected)
                    {
                        _deviceDisconnection.TrySetResult(true);
                    }
                    // On Windows the method waits up to 7 seconds and then disconnects the device
                    // itself. Other platforms wait for the disconnect with no time limit.
                    if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
                    {
                        _logger.Debug($"Waiting for 7 seconds in Windows, If the Device is not disconnected, then Manually disconnect the logger.");
                        await Task.WhenAny(Task.Delay(TimeSpan.FromSeconds(7)), _deviceDisconnection.Task);

                        if (!_deviceDisconnection.Task.IsCompleted)
                        {
                            _logger.Debug($"Manually disconnecting the logger..");
                            await NorsaFen.Current.DeviceManager.Disconnect(device);
                        }
                    }
                    else
                    {
                        await _deviceDisconnection.Task;
                    }
                    _logger.Debug("SecureRadioUpdateOperation.UpdateRadio : RADAIO UPDATE COMPLETED BUT DEVICE DISCONNECTED");
                    // Success is reported only after the device has disconnected.
                    result = FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED;
                }
            }
            catch (OperationCanceledException ex)
            {
                // A cancellation from any awaited step maps to CANCELLED, and no status is
                // published.
                _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
                result = FIRMWARE_UPDATE_STATUS.CANCELLED;

            }
            catch (Exception ex) when (ex.InnerException is OperationCanceledException)
            {
                // Catches a wrapper exception whose inner exception is a cancellation, so it is
                // also reported as CANCELLED.
                _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
                result = FIRMWARE_UPDATE_STATUS.CANCELLED;
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing zip entry or a null image, becomes
                // FIRMWARE_UPDATE_FAILED without a publishStatus call.
                _logger.Debug($"SecureRadioUpdateOperation.UpdateSECURERADIO : Operation failed, Exception {ex}, Stacktrace {ex.StackTrace}");
                result = FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
            }
            finally
            {
                // Runs after every outcome inside the try, including the early returns and
                // success.
                await CleanUp(device);
            }
            return result;
        }

        /// <summary>
        /// Sends the PRN command with the given value and checks the connection. It returns true
        /// with UPDATING_RADIO, or false with the status the caller should return.
        /// </summary>
        private async Task<(bool, FIRMWARE_UPDATE_STATUS)> CallPrnCommand(int prn, Device device, Action<IDevice, STATUS_CODES, string, FIRMWARE_UPDATE_STATUS, float> publishStatus)
        {
            var cmdSetPrnClear = new CommandSECURESETPRN(_logger, prn);
            var response = await device.ExecuteCommand(cmdSetPrnClear, CancellationToken.None);
            if (response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                publishStatus?.Invoke(device, response.CommandStatus, "Set PRN failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                return (false, FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED);
            }

            if (!device.IsConnected)
            {
                return (false, FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED);
            }
            return (true, FIRMWARE_UPDATE_STATUS.UPDATING_RADIO);
        }

        /// <summary>
        /// Makes up to five checksum attempts, 100 ms apart. It returns COMPLETED when the CRC
        /// matches, STARTED with the device offset when the offset differs, and
        /// FIRMWARE_UPDATE_FAILED with 0 on a command error or after five CRC mismatches.
        /// </summary>
        private async Task<(bool, FIRMWARE_UPDATE_STATUS, uint)> VerifyChecksum(
            Action<IDevice, STATUS_CODES, string, FIRMWARE_UPDATE_STATUS, float> publishStatus,
            Device onsetDevice, byte[] binBytes, long offset)
        {
            var loopCount = 0;
            //If the bin CRC doesnt match wait for 100ms and retry the command
            while (loopCount < 5)
            {
                _logger.Debug($"Calling Checksum Command : {loopCount} time");
                //Ckeck Execute checksum for verification.
                var cmdChecksum = new CommandSECURECALCCHECKSUM(_logger);
                var response = await onsetDevice.ExecuteCommand(cmdChecksum, CancellationToken.None);
                if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.
                        Invoke(onsetDevice, response.CommandStatus, "Calculate checksum failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return (false, FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                }
                // An offset mismatch is not retried here. It returns at once so the caller can
                // resend from the reported offset.
                if (offset != cmdChecksum.Offset)
                {
                    _logger.Debug($"Some data packets are lost, re-write that data. Data written till {offset}. Checksum offset is {cmdChecksum.Offset}.");
                    return (false, FIRMWARE_UPDATE_STATUS.STARTED, cmdChecksum.Offset);
                }
                if (UtilityMethods.VerifyCRC(binBytes, cmdChecksum.Offset, cmdChecksum.CRC32))
                {
                    _logger.Debug($"CRC verified Successfully.");
                    break;
                }
                // The message changes on the fifth attempt, but the 100 ms wait still runs before
                // the loop ends.
                _logger.Debug($"CRC failed" + (loopCount == 4 ? "." : ", so waiting 100 ms and retrying the command."));
                await Task.Delay(100);
                loopCount++;
            }
            // A loopCount of 5 can only be reached here when all five CRC checks failed, since a
            // match exits earlier with break.
            if (loopCount == 5)
            {
                return (false, FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
            }

            return (true, FIRMWARE_UPDATE_STATUS.COMPLETED, 0);
        }

        /// <summary>
        /// Attaches both event handlers and creates a new disconnect source, which replaces any
        /// earlier one. CleanUp later removes the handlers.
        /// </summary>
        private void PrepareForLoggerRestart()
        {
            _logger.Debug($"Preparing logger for restart");
            _deviceManager.DFUModeDeviceFound += DFUModeDeviceFound;
            NorsaFen.Current.IsRebooting = true;
            _nativeConnector.DeviceDisconnected += LoggerDisconncted;
            _deviceDisconnection = new();
        }

        /// <summary>
        /// Removing a handler that was never added does nothing in C#, so this is also correct
        /// after an early failure, before PrepareForLoggerRestart has run.
        /// </summary>
        private async Task CleanUp(IDevice device)
        {
            _logger.Debug($"Cleanup Device");
            ((Device)device).SetRecoveryMode(false);
            await ((Device)device).Disconnect();
            _logger.Debug($"Cleanup Device completed..");
            // Clears the flag set before the last packet and during restart preparation.
            NorsaFen.Current.IsRebooting = false;
            _nativeConnector.DeviceDisconnected -= LoggerDisconncted;
            _deviceManager.DFUModeDeviceFound -= DFUModeDeviceFound;
        }

        /// <summary>
        /// This waits for the disconnect, pauses 3 seconds, then scans for the same address until a
        /// DFU-mode device is reported through DFUModeDeviceFound, for at most 30 seconds or until
        /// the token is cancelled. If a device is found it is connected and returned.
        /// </summary>
        private async Task<IDevice> ReconnectToDevice(IDevice device, CancellationToken token)
        {
            // Requires PrepareForLoggerRestart to have run first, since that creates the source
            // awaited here.
            await _deviceDisconnection.Task;
            await Task.Delay(3000);
            _scanForDevice = new();
            _deviceManager.StartScanning(new string[] { device.DeviceAddress });
            // Cancelling the token ends the delay early. Scanning is then stopped before the
            // cancellation is rethrown below.
            await Task.WhenAny(_scanForDevice.Task, Task.Delay(TimeSpan.FromSeconds(30), token));
            // The source is only completed with TrySetResult, so reading Result after IsCompleted
            // does not block.
            device = _scanForDevice.Task.IsCompleted ? _scanForDevice.Task.Result : null;
            _deviceManager.StopScanning();
            token.ThrowIfCancellationRequested();
            if (device != null)
            {
                // Only a device found by the scan is connected. After a timeout, null is returned.
                device = await ((Device)device).Connect("", token);
            }

            return device;
        }

        private void DFUModeDeviceFound(object sender, IDevice device)
        {
            _logger.Debug($"SecureRadioUpdateOperation: DFU Mode Devie Found");
            // TrySetResult makes repeated reports after the first one have no effect.
            _scanForDevice.TrySetResult(device);
        }

        private void LoggerDisconncted(object sender, EventArgs e)
        {
            _logger.Debug($"SecureRadioUpdateOperation: Logger Disconnected");
            // TrySetResult ignores later disconnects, as well as one arriving after the method has
            // already completed the source directly.
            _deviceDisconnection.TrySetResult(true);
        }

    }
}
