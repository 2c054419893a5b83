/*
 * Runs a PIC firmware update on a device as a fixed sequence of commands: start, bootload, query,
 * chunked programming, program complete, CRC verify, reset and a final read clear. The image is
 * padded with 0xFF to a multiple of 20 bytes, and its CRC16 is taken over the padded bytes, so the
 * verify step gets the checksum of exactly what was sent. Apart from the reset, whose failure
 * counts only when a response is expected, each command must return STATUS_OK. After most steps
 * the device must also still report connected. A failed command publishes FIRMWARE_UPDATE_FAILED,
 * a lost connection returns DEVICE_DISCONNETED without publishing, and any exception is logged and
 * mapped to FIRMWARE_UPDATE_FAILED.
 */
using Common = LorraVex.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Devices;
using LorraVex.Commands;
using LorraVex.Platform;
using LorraVex.Utilities;
using System.Linq;
using LorraVex.Firmware;
using ILogger = LorraVex.Logs.ILogger;

namespace LorraVex.Firmware.Operations
{
    /// <summary>
    /// Singleton holding a logger and platform info resolved once in the private constructor;
    /// UpdatePIC keeps all its working state in locals, so nothing carries over between calls.
    /// </summary>
    public class PICUpdateOperation : Common.Operation
    {
        private static PICUpdateOperation instance;
        private readonly ILogger _logger;
        private readonly IPlatformInfo _platformInfo;

        private PICUpdateOperation()
        {
            // Both dependencies are resolved from NorsaFen.Current with an empty key and stay
            // fixed for the lifetime of the single instance.
            _logger = NorsaFen.Current.GetInstance<Logs.ILogger>("");
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>("");
        }

        public static PICUpdateOperation Instance
        {
            get
            {
                //create instance for the first time
                if (instance == null)
                {
                    // Created lazily on the first read of Instance; every later read returns the
                    // same object.
                    instance = new PICUpdateOperation();
                }
                return instance;
            }
        }

        /// <summary>
        /// Alignment unit for padding: the image length is rounded up to a multiple of this value.
        /// </summary>
        private static readonly int PIC_FW_WRITE_SIZE = 20;
        /// <summary>
        /// Bytes sent per programming command; the last chunk can be shorter, e.g. a 2500-byte
        /// image goes out as 1000, 1000 and 500.
        /// </summary>
        private static readonly int PIC_WRITE_CHUNK_SIZE = 1000;

        public async Task<FIRMWARE_UPDATE_STATUS> UpdatePIC(IDevice device, byte[] PIC_Firmware, Action<Devices.IDevice, Common.STATUS_CODES, string, FIRMWARE_UPDATE_STATUS, float> publishStatus)
        {
            try
            {
                float availablePercentageSlab = 100;
                float completedPercentage = 0;

                // A null image throws before any status is published; the catch below turns it
                // into FIRMWARE_UPDATE_FAILED, so callers get a return value rather than an
                // exception.
                if (PIC_Firmware == null)
                {
                    throw new Common.APIExceptions.FIRMWARE_NOT_FOUND_EXCEPTION(1, "PIC update operation : PIC firmware null");
                }
                publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "PIC Update Started", FIRMWARE_UPDATE_STATUS.INITIATING_PIC_UPDATE, 0);

                //set 0xFF to align bytes to the write size
                uint paddingValue = 0xFF;
                // Example: a 1005-byte image leaves 5, so 15 bytes of 0xFF are appended to give
                // 1020; an image already a multiple of 20, including an empty one, is left
                // unchanged.
                int remainingBytes = PIC_Firmware.Length % PIC_FW_WRITE_SIZE;
                if (remainingBytes != 0)
                {
                    remainingBytes = PIC_FW_WRITE_SIZE - remainingBytes;
                    byte[] afterPadding = new byte[remainingBytes];
                    for (int i = 0; i < remainingBytes; i++)
                    {
                        afterPadding[i] = (byte)paddingValue;
                    }
                    PIC_Firmware = PIC_Firmware.Concat(afterPadding).ToArray();
                }
                // The CRC is computed after padding so it covers the same bytes the loop below
                // sends, and it is passed to the verify command later.
                ushort firmwareCRC = UtilityMethods.ComputeCRC16(PIC_Firmware, null);

                //Start firmware update
                CommandWRITE commWrite = new CommandWRITE(_logger, 0, new byte[] { 70, 87, 85, 80 });
                // The direct cast means a device that is not a Devices.Device throws here and ends
                // in the catch block.
                CommandResponse commandResponse = await ((Devices.Device)device).ExecuteCommand(commWrite, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "Error starting the firmware update", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "Initialising PIC update", FIRMWARE_UPDATE_STATUS.UPDATING_PIC, 0);

                // Disconnection checks return without calling publishStatus, unlike command
                // failures, which publish before returning.
                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                //BOOTLOAD
                publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "BOOTLOADING Device for PIC update", FIRMWARE_UPDATE_STATUS.BOOTLOAD, 0);
                CommandBOOTLOAD commBootload = new CommandBOOTLOAD(_logger, false);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commBootload, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "Bootload failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                //Give few seconds to logger in order to restart in Bootloader
                await Task.Delay(2000);

                //QUERY_DEVICE
                CommandPDFUQUERYDEVICE commPDFUQUERY = new CommandPDFUQUERYDEVICE(_logger);
                // Sent only after the fixed 2-second wait that follows a successful bootload.
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commPDFUQUERY, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "Query Device Failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                //If QUERY remains connected move forward
                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                int iDataPos = 0, iWriteCount = 0;
                long iByteCount = PIC_WRITE_CHUNK_SIZE;
                long iEndPos = PIC_Firmware.Length;

                //Calculating number of writes
                int totalIndivisualWrites = (int)(iEndPos / PIC_WRITE_CHUNK_SIZE) + ((iEndPos % PIC_WRITE_CHUNK_SIZE != 0) ? 1 : 0);
                // Progress share per chunk, based on the chunk count from ceiling division: 2500
                // bytes give 2 full chunks plus 1, so 3 writes of about 33.3 percent each. An
                // empty image gives 0 writes, so this float division yields infinity without
                // throwing, and the loop is skipped.
                float percentagePerWrite = availablePercentageSlab / totalIndivisualWrites;

                publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "Uploading PIC image to the logger", FIRMWARE_UPDATE_STATUS.UPDATING_PIC, 0);
                _logger.Debug("PICUpdateOperation.UpdateRadio : Starting PIC update with firmware image size " + iEndPos);

                // One command object is reused for every chunk, and its data is replaced before
                // each send; the flag passed is true only when the current platform is UWP.
                CommandPDFUPROGDEV commProgDev = new CommandPDFUPROGDEV(_logger,_platformInfo.CurrentPlatform== Platform.Platform.UWP);
                while (iDataPos < iEndPos)
                {
                    // Skip and Take copy the slice that starts at iDataPos; on the last pass Take
                    // returns only the bytes that are left.
                    byte[] imageChunk = PIC_Firmware.Skip(iDataPos).Take((int)iByteCount).ToArray();
                    _logger.Debug("PICUpdateOperation.UpdateRadio : [imageChunk Size " + imageChunk.Length + ",  #" + iWriteCount + "]");

                    commProgDev.SetDataBytes(imageChunk.Length, imageChunk);
                    commandResponse = await ((Devices.Device)device).ExecuteCommand(commProgDev, CancellationToken.None);
                    if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                    {
                        publishStatus?.Invoke(device, commandResponse.CommandStatus, "Send PIC bytes failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                        return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                    }
                    // Advances by a full chunk even after a short last chunk, so iDataPos moves
                    // past iEndPos and the while condition ends the loop; for 2500 bytes it goes
                    // 1000, 2000, 3000.
                    iDataPos = iDataPos + PIC_WRITE_CHUNK_SIZE;
                    iByteCount = Math.Min(iEndPos - iDataPos, PIC_WRITE_CHUNK_SIZE);

                    if (iDataPos + iByteCount > iEndPos)
                    {
                        break;
                    }
                    iWriteCount++;

                    //Percentage calculator for downloading
                    completedPercentage = completedPercentage + percentagePerWrite;
                    // Published after each successful chunk, so for 3 chunks progress reads about
                    // 33.3, 66.7 and 100.
                    publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "Updating PIC", FIRMWARE_UPDATE_STATUS.UPDATING_PIC, completedPercentage);
                    if (!(device as Devices.Device).IsConnected)
                    {
                        return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                    }
                }
                CommandPDFUPROGCOMPLETE commProgDevComp = new CommandPDFUPROGCOMPLETE(_logger);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commProgDevComp, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "PIC failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                // Carries the CRC16 of the padded image; a non-OK response fails the update before
                // reset.
                CommandPDFUVERIFYPROGRAM commPDFUVERIFYPROGRAM = new CommandPDFUVERIFYPROGRAM(_logger, firmwareCRC);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commPDFUVERIFYPROGRAM, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "Verify Failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                CommandPDFURESETDEVICE commPDFURSTDEV = new CommandPDFURESETDEVICE(_logger);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commPDFURSTDEV, CancellationToken.None);
                // A reset failure is ignored unless the command reports that a response is
                // expected.
                if (commPDFURSTDEV.IsReponseExpected && commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "Reset Device failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }

                if (!(device as Devices.Device).IsConnected)
                {
                    return FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED;
                }

                //Restart the logger
                await Task.Delay(5000);
                // Sent after a fixed 5-second wait following the reset; no connection check comes
                // after it.
                CommandCLRREAD commandCLRREAD = new CommandCLRREAD(_logger);
                commandResponse = await ((Devices.Device)device).ExecuteCommand(commandCLRREAD, CancellationToken.None);
                if (commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                {
                    publishStatus?.Invoke(device, commandResponse.CommandStatus, "clear read failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0);
                    return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
                }
                publishStatus?.Invoke(device, Common.STATUS_CODES.STATUS_OK, "PIC Update Complete", FIRMWARE_UPDATE_STATUS.COMPLETED_PIC, availablePercentageSlab - completedPercentage);
                return FIRMWARE_UPDATE_STATUS.COMPLETED_PIC;
            }
            catch (Exception err)
            {
                // Every exception, including the null-image one and cast failures, is logged with
                // its stack trace and reported only as FIRMWARE_UPDATE_FAILED, with no
                // publishStatus call.
                _logger.Debug("PICUpdateOperation.UpdatePIC : Operation failed, Exception " + err.ToString() + ", Stacktrace " + err.StackTrace);
                return FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED;
            }
        }
    }
}
