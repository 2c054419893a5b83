/*
 * Reads a data logger's memory into a byte buffer through device commands, hands the result to the
 * device's memory store, and publishes a progress or result message at each step.
 * OffloadMemoryData reads 2048-byte blocks around the end-of-file position reported by a status
 * command. OffloadUSBMemoryData reads USB loggers in 512- or 64-byte chunks, and reads each
 * non-IsUSBPhoenixLogger chunk twice until both copies match. ForceOffloadMemoryData reads the
 * whole memory with no status check. Each entry point stops the device's keep-alive and
 * sensor-info tasks first and restarts them in a finally block. Each also sets _onsetDevice,
 * OnsetDeviceSN and _percentage, which PublishResultMessage reads, so calls on one instance must
 * not overlap.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Devices.Readout;

/// <summary>
/// This class has logic to offload memory data from the device.
/// </summary>
public class OffloadMemoryOperation : Operation
{

    private readonly ILogger _logger;
    /// <summary>
    /// Progress in percent, carried by every published message. OffloadMemoryData computes its
    /// per-block step from whatever value is left here from earlier use of this instance, and only
    /// then resets it to zero.
    /// </summary>
    private float _percentage;
    /// <summary>
    /// When true, each offload method ends by logging the stored device data at verbose level as
    /// hex rows of 64 bytes.
    /// </summary>
    private readonly bool _bDebug;
    /// <summary>
    /// Serial number of the device being offloaded. Each entry point sets it before publishing
    /// anything, and it is stamped on every message and passed to the readout statistics.
    /// </summary>
    private string OnsetDeviceSN;

    /// <summary>
    /// The same logger is handed to every command object this class creates, so command-level
    /// logging goes to the same sink.
    /// </summary>
    public OffloadMemoryOperation(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// This function offload the data from the device memory through CommandDATAREAD command
    /// command.
    /// </summary>
    public async Task<bool> OffloadMemoryData(Device onsetDevice, CancellationToken cancellationToken)
    {
        // PublishResultMessage reads this field, so it must be set before the first publish below.
        _onsetDevice = onsetDevice;
        OnsetDeviceSN = onsetDevice.Properties.SerialNumber.Value;

        // Starts readout timing for this serial and model. The matching EndTime runs only when the
        // method reaches its final return true; every failure path returns from inside the try and
        // skips it.
        Utilities.StatsManager.Shared[Utilities.StatsManager.EVENT_READOUT].StartTime(OnsetDeviceSN, onsetDevice.Properties.ModelNumber.Value);

        // Holds the absolute addresses already read in the EOF phase. The bulk loop stops when it
        // reaches one of them, so those blocks are not read twice.
        var readAddresses = new List<int>();

        _logger.Debug($"OffloadMemoryData: *********** Beginning offload of logger {OnsetDeviceSN} ***********");
        // The background tasks are stopped before any command is sent and restarted in the finally
        // block on every exit path.
        if (onsetDevice.KeepAliveOperation != null)
            await onsetDevice.KeepAliveOperation.StopTask();
        if (onsetDevice.SensorInfoOperation != null)
            await onsetDevice.SensorInfoOperation.StopTask();

        // Stop the Timer for this offload

        try
        {
            // A cancellation here, or at any later check, is caught by the
            // OperationCanceledException handler and published as STATUS_CANCELLED.
            cancellationToken.ThrowIfCancellationRequested();
            PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Out ", READOUT_STATUS.PREPARING);

            // Status the logger before the offload
            var commandSTATUS = new LorraVex.Commands.CommandSTATUS64(_logger);
            // Task.Result blocks until the command completes. A fault inside the task comes out as
            // an AggregateException, which is why a handler below tests InnerException for
            // OperationCanceledException.
            var cmdResponse = onsetDevice.ExecuteCommand(commandSTATUS, cancellationToken).Result;

            // if it failed, the 'not a logger' and the 'not connected' cases should be picked up above,
            // so this would be an unexpected failure
            if ((cmdResponse == null) || (cmdResponse.CommandStatus != 0))
            {
                // Both a null response and a nonzero CommandStatus end the offload here, before
                // CLRREAD or any read is sent.
                _logger.Debug($"OffloadMemoryData: Command {commandSTATUS.CommandName} failed, offload abandoned");
                PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "STATUS64 command failed, abandoned", READOUT_STATUS.ERROR);
                return false;
            }
            else
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (_bDebug)
                {
                    _logger.Debug($"OffloadMemoryData: STATUS64: SF={commandSTATUS.SFBits}, DTFP={commandSTATUS.DataFilePointer} Intv={commandSTATUS.Interval}, Delay={commandSTATUS.Delay}, WrapCnt={commandSTATUS.WrapCount}");
                    _logger.Debug(
                        $"OffloadMemoryData: STATUS64: BlkCnt={commandSTATUS.BlockCount}, BlkSze={commandSTATUS.BlockSize}, AlrmChrp={commandSTATUS.AlarmChirp}");
                }

                // Bit value 2 set with bit value 16 clear is treated as "no data accumulated". For
                // example SFBits 0x02 abandons the offload, while 0x12 or 0x00 carries on.
                if (((commandSTATUS.SFBits & 2) == 2)
                    && ((commandSTATUS.SFBits & 16) == 0))
                {
                    _logger.Debug($"OffloadMemoryData: No data accumulated, Logging and the CLRREAD bit is clear, data file pointer at {commandSTATUS.DataFilePointer}");
                    PublishResultMessage(STATUS_CODES.STATUS_NOTHING_TO_DO, "No data to offload, abandoned", READOUT_STATUS.ERROR);
                    return false;
                }
                else
                {
                    // Have at least some data
                    int dataLoggerMemorySize = _onsetDevice.Properties.DeviceSize.Value;
                    // Worked example: DeviceSize 65536 and StartOfData 4096 give 32 total blocks,
                    // highest block 31, 30 data blocks and 61440 data bytes.
                    int startOfData = _onsetDevice.Properties.StartOfData.Value;
                    int dataLoggerTotalBlockCount = _onsetDevice.Properties.DeviceSize.Value / 2048;
                    int highestBlock = dataLoggerTotalBlockCount - 1;
                    int dataLoggerDataBlockCount = (_onsetDevice.Properties.DeviceSize.Value - startOfData) / 2048;
                    int dataLoggerDataMemorySize = _onsetDevice.Properties.DeviceSize.Value - startOfData;
                    _logger.Debug("\n\tDeviceSize: " + dataLoggerMemorySize + ",\n\tStart Of Data: " + startOfData
                                  + ",\n\tTotal Memory Block Count: " + dataLoggerTotalBlockCount
                                  + ",\n\tHighest Memory Block Number: " + highestBlock + ",\n\tData Block Count: " + dataLoggerDataBlockCount
                                  + ",\n\tData Memory Size:" + dataLoggerDataMemorySize);

                    // The pointer is compared against the data-area size (61440 in the example),
                    // not against the full device size.
                    var dataFilePointer = (int)commandSTATUS.DataFilePointer;
                    // Device pointer is set to zero when the logger memory is full.   When this happens,
                    // set the pointer to memory size.   In the next block calculations, we subtract out
                    // 1 block for the CLRREAD so this keeps us from overrunning memory.
                    if (_onsetDevice.Properties.IsJustPowered.Value
                         || (dataFilePointer == 4096)
                         || (dataFilePointer == 0) || (dataFilePointer > dataLoggerDataMemorySize))
                    {
                        // After this assignment, any of the listed cases yields an EOF block of
                        // 61440 / 2048 = 30 in the example.
                        _logger.Debug($"Setting Datafilepointer to memory size {dataLoggerDataMemorySize}. Old Datafile pointer value is {dataFilePointer}");
                        dataFilePointer = dataLoggerDataMemorySize;
                    }
                    // EOF block index within the device. A pointer of 5000 gives block 2, which
                    // covers addresses 4096 to 6143.
                    var eofBlockNumber = dataFilePointer / 2048;
                    // Starts at the whole device. It shrinks only when the logger has not wrapped
                    // and two blocks past the EOF still fit. For example, EOF block 2 with 32
                    // total blocks gives 4 blocks (8192 bytes); a wrapped logger or EOF block 30
                    // keeps 32.
                    int dataBlockCount = dataLoggerTotalBlockCount;

                    if ((commandSTATUS.WrapCount <= 0) && (eofBlockNumber + 1 + 1 < dataLoggerTotalBlockCount))
                        dataBlockCount = eofBlockNumber + 1 + 1;

                    // The buffer is indexed by absolute device address, so a block read at address
                    // A is copied to offset A. The StartOfData prefix is cut off only at the end.
                    var DataMemory = new byte[dataBlockCount * 2048];
                    cancellationToken.ThrowIfCancellationRequested();

                    // CLRREAD is sent after STATUS64 and before any DATAREAD. Its response
                    // replaces cmdResponse, which the first DATAREAD then overwrites.
                    var commandCLRREAD = new LorraVex.Commands.CommandCLRREAD(_logger);
                    cmdResponse = onsetDevice.ExecuteCommand(commandCLRREAD, cancellationToken).Result;

                    _logger.Debug($"OffloadMemoryData: StartOfData={startOfData}, TotlMemBlkCnt={dataLoggerTotalBlockCount}, DTFP={dataFilePointer}, " +
                                  $"EOFBlkNmbr={eofBlockNumber}, DataBlkCnt={dataBlockCount}, SpaceNeeded={dataBlockCount * 2048}");
                    {
                        // Read in the EOF block
                        var iReadAddress = eofBlockNumber * 2048;
                        // Recording the EOF block address lets the pre-EOF loop recognise it and
                        // stop there.
                        readAddresses.Add(iReadAddress);
                        _logger.Debug($"OffloadMemoryOperation: listOfIReadAdress reading data with starting address {iReadAddress}");
                        // Reads the block that holds the data file pointer, at the address derived
                        // from eofBlockNumber (4096 for EOF block 2).
                        var cmdDATAREAD = new CommandDATAREAD(_logger, iReadAddress, 2048);
                        cmdResponse = onsetDevice.ExecuteCommand(cmdDATAREAD, cancellationToken).Result;

                        if ((cmdResponse != null) && (cmdResponse.CommandStatus == 0))
                        {
                            try
                            {
                                _logger.Debug($"OffloadMemoryData: 1st EOF Block - Copying {cmdResponse.ResponseLength} bytes into target at address {iReadAddress}");
                                // ConstrainedCopy throws ArgumentException when ResponseLength
                                // bytes do not fit at iReadAddress. That exception is reported as
                                // STATUS_INSUFFICIENT_SPACE.
                                Array.ConstrainedCopy(cmdResponse.ResponseData, 0, DataMemory, iReadAddress, cmdResponse.ResponseLength);
                            }
                            catch (Exception ex)
                            {
                                _logger.Error($"OffloadMemoryData: 1st EOF block - copying threw exception {ex.Message}, offload abandoned");
                                PublishResultMessage(STATUS_CODES.STATUS_INSUFFICIENT_SPACE, "Storing to memory failed, abandoned", READOUT_STATUS.ERROR);
                                return false;
                            }
                        }
                        else
                        {
                            _logger.Debug($"OffloadMemoryData: 1st EOF block - Command {cmdDATAREAD.CommandName} #1 failed, offload abandoned");
                            PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "DATAREAD command failed, abandoned", READOUT_STATUS.ERROR);
                            return false;
                        }

                        cancellationToken.ThrowIfCancellationRequested();

                        // Records whether the block after the EOF block was also read. The
                        // wrapped-logger address and percentage calculations below skip one more
                        // block when it is true.
                        var gotBothEofs = false;

                        // The second EOF block exists only when the EOF block is not the last one.
                        // With 32 blocks, EOF block 31 skips this read.
                        if (eofBlockNumber < highestBlock)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            iReadAddress = (eofBlockNumber + 1) * 2048;
                            readAddresses.Add(iReadAddress);
                            _logger.Debug($"OffloadMemoryOperation: listOfIReadAdress reading data with starting address {iReadAddress}");
                            cmdDATAREAD = new CommandDATAREAD(_logger, iReadAddress, 2048);
                            cmdResponse = onsetDevice.ExecuteCommand(cmdDATAREAD, cancellationToken).Result;

                            if ((cmdResponse.CommandStatus == 0))
                            {
                                try
                                {
                                    _logger.Debug($"OffloadMemoryData: 2nd EOF Block - Copying {cmdDATAREAD.CommandName} {cmdResponse.CommandStatus} {cmdResponse.ResponseLength} bytes into target at address {iReadAddress}");
                                    Array.ConstrainedCopy(cmdResponse.ResponseData, 0, DataMemory, iReadAddress, cmdResponse.ResponseLength);
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error($"OffloadMemoryData: 2nd EOF block - copying threw exception {ex.Message}, offload abandoned");
                                    PublishResultMessage(STATUS_CODES.STATUS_INSUFFICIENT_SPACE, "Storing to memory failed, abandoned", READOUT_STATUS.ERROR);
                                    return false;
                                }
                            }
                            else
                            {
                                _logger.Debug($"OffloadMemoryData: 2nd EOF block - Command {cmdDATAREAD.CommandName} #2 failed, offload abandoned");
                                PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "DATAREAD command failed, abandoned", READOUT_STATUS.ERROR);
                                return false;
                            }

                            gotBothEofs = true;
                        }

                        cancellationToken.ThrowIfCancellationRequested();
                        var blockCount = 0;
                        // Pull in the data before the EOF

                        blockCount = eofBlockNumber - 1;
                        if (onsetDevice.Properties.DeviceType.Value == LorraVex.Devices.Properties.DeviceType.X14)
                        {
                            blockCount = eofBlockNumber - 3;
                            blockCount++;
                        }

                        // If logger has wrapped, then pick up where pointer is now to the end of the data blk
                        if (commandSTATUS.WrapCount > 0)
                        {
                            // For a wrapped logger, the address just past the EOF block or blocks
                            // is worked out so the blocks from there to the end of memory can be
                            // added to the count. Example: 32 blocks, EOF block 10, both EOFs
                            // read: address 24576 (block 12), so 20 blocks are added.
                            if (gotBothEofs)
                                iReadAddress = (eofBlockNumber * 2048) + 2048 + 2048;
                            else
                                iReadAddress = (eofBlockNumber * 2048) + 2048;
                            blockCount += dataLoggerTotalBlockCount - (iReadAddress / 2048);
                        }

                        // The bulk phase always starts at StartOfData. With StartOfData 4096 and
                        // EOF block 5, it reads blocks 2, 3 and 4, then stops at block 5, which is
                        // in readAddresses.
                        iReadAddress = startOfData;
                        _logger.Debug($"OffloadMemoryData: Starting first bulk phase for SN {onsetDevice.Properties.SerialNumber.Value}, starting at addresss {iReadAddress}, reading {blockCount} blocks");
                        // Stays 0 until one of the branches below assigns the per-read progress
                        // step.
                        float percentPerCommand = 0;
                        // if the logger is wrapped, and we've got both EOFs
                        if ((commandSTATUS.WrapCount > 0))
                        {
                            // Wrapped example: 30 data blocks with both EOFs read and _percentage
                            // 0 gives 100 / 28, about 3.57 percent per read.
                            var dataBlocksToRead = dataLoggerDataBlockCount - 1;
                            if (gotBothEofs)
                                dataBlocksToRead -= 1;
                            percentPerCommand = (100.0f - _percentage) / (float)dataBlocksToRead;
                        }
                        else
                        {
                            // When blockCount is 0, percentPerCommand is still 0 at this point, so
                            // the expression gives a step of 100.
                            percentPerCommand = (blockCount != 0) ? (100.0f - _percentage) / (float)blockCount : 100.0f - percentPerCommand;
                        }

                        // The reset comes after the step calculation, so the step still reflects
                        // the value left by the previous use.
                        _percentage = 0.0f;

                        PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Out ", READOUT_STATUS.READING);
                        // The loop ends on the first of three conditions: blockCount + 1
                        // iterations, iReadAddress reaching the full device size, or the
                        // already-read EOF address.
                        for (var blockIndex = 0; ((blockIndex <= blockCount) && (iReadAddress < dataLoggerMemorySize)); blockIndex++)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            // Progress is added before the read, so a failed read still leaves the
                            // step counted in the error message.
                            _percentage += percentPerCommand;

                            // If this is already offloaded during workaround then don't offload this again
                            if (readAddresses.Any(address => address == iReadAddress))
                            {
                                // Reaching an EOF-phase address means every block between
                                // StartOfData and the EOF is already in the buffer.
                                _logger.Debug($"OffloadMemoryData: Already offloaded data at reading {iReadAddress} breaking from the loop");
                                break;
                            }

                            // At this point cmdDATAREAD still refers to the previous command
                            // object; only its name is logged.
                            _logger.Debug($"OffloadMemoryData: Pre-EOF phase {cmdDATAREAD.CommandName} command # {blockIndex + 1}, reading at {iReadAddress}");
                            cmdDATAREAD = new CommandDATAREAD(_logger, iReadAddress, 2048);
                            cmdResponse = onsetDevice.ExecuteCommand(cmdDATAREAD, cancellationToken).Result;

                            if (cmdResponse.CommandStatus == 0)
                            {
                                try
                                {
                                    _logger.Debug($"OffloadMemoryData: Pre-EOF phase - Copying {cmdDATAREAD.CommandName} {cmdResponse.CommandStatus} {cmdResponse.ResponseLength} bytes into target at address {iReadAddress}");
                                    Array.ConstrainedCopy(cmdResponse.ResponseData, 0, DataMemory, iReadAddress, cmdResponse.ResponseLength);
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error($"OffloadMemoryData: Pre-EOF phase- copying threw exception {ex.Message}, offload abandoned");
                                    PublishResultMessage(STATUS_CODES.STATUS_INSUFFICIENT_SPACE, "Storing to memory failed, abandoned", READOUT_STATUS.ERROR);
                                    return false;
                                }
                            }
                            else
                            {
                                _logger.Debug($"OffloadMemoryData: Pre-EOF phase - Command {cmdDATAREAD.CommandName} #{blockIndex + 1} failed, offload abandoned");
                                PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "DATAREAD command failed, abandoned", READOUT_STATUS.ERROR);
                                return false;
                            }

                            // The next address advances by the bytes actually returned rather than
                            // a fixed 2048, so a short response shifts every later read address.
                            iReadAddress += cmdResponse.ResponseLength;

                            PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Out ", READOUT_STATUS.READING);
                        }
                        // If logger has wrapped, then pull in the data after the eof
                        if (commandSTATUS.WrapCount > 0)
                        {
                            if (gotBothEofs)
                                iReadAddress = (eofBlockNumber * 2048) + 2048 + 2048;
                            else
                                iReadAddress = (eofBlockNumber * 2048) + 2048;

                            // we've already read through the end so nothing to do.
                            if (iReadAddress >= onsetDevice.Properties.DeviceSize.Value)
                            {
                                // This happens when the EOF block, or the block after it, is the
                                // last block of the device.
                                _logger.Debug("OffloadMemoryData: No need for second phase readout, already read all of necessary memory");
                            }
                            else
                            {
                                // Reads from the block after the EOF block or blocks to the end of
                                // memory. Example: address 24576 with 32 blocks gives 20 reads.
                                blockCount = dataLoggerTotalBlockCount - (iReadAddress / 2048);
                                for (var blockIndex = 0; blockIndex < blockCount; blockIndex++)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();
                                    _logger.Debug($"OffloadMemoryData: Post-EOF phase - CommandDATAREAD # {blockIndex + 1}, reading at {iReadAddress}");
                                    cmdDATAREAD = new CommandDATAREAD(_logger, iReadAddress, 2048);
                                    cmdResponse = onsetDevice.ExecuteCommand(cmdDATAREAD, cancellationToken).Result;

                                    if ((cmdResponse.CommandStatus == 0))
                                    {
                                        try
                                        {
                                            _logger.Debug($"OffloadMemoryData: Post-EOF phase - Copying {cmdDATAREAD.CommandName} {cmdResponse.CommandStatus} {cmdResponse.ResponseLength} bytes into target at address {iReadAddress}");
                                            Array.ConstrainedCopy(cmdResponse.ResponseData, 0, DataMemory, iReadAddress, cmdResponse.ResponseLength);
                                        }
                                        catch (Exception ex)
                                        {
                                            _logger.Error($"OffloadMemoryData: Post-EOF phase - copying threw exception {ex.Message}, offload abandoned");
                                            PublishResultMessage(STATUS_CODES.STATUS_INSUFFICIENT_SPACE, "Storing to memory failed, abandoned", READOUT_STATUS.ERROR);
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        _logger.Debug($"OffloadMemoryData: Post-EOF phase - Command {cmdDATAREAD.CommandName} #{blockIndex + 1} failed, offload abandoned");
                                        PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "DATAREAD command failed, abandoned", READOUT_STATUS.ERROR);
                                        return false;
                                    }

                                    iReadAddress += cmdResponse.ResponseLength;
                                    // In this phase progress is added after a successful read,
                                    // unlike the pre-EOF loop.
                                    _percentage += percentPerCommand;

                                    PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Out ", READOUT_STATUS.READING);
                                }
                            }
                        }

                        // Reached only after every read phase has succeeded.
                        PublishResultMessage(STATUS_CODES.STATUS_OK, "Finishing up", READOUT_STATUS.FINISHING);
                        cancellationToken.ThrowIfCancellationRequested();
                        // Drops the first StartOfData bytes of the address-indexed buffer. For
                        // example, an 8192-byte buffer with StartOfData 4096 stores 4096 bytes. A
                        // buffer shorter than StartOfData gives a negative length, which throws
                        // into the generic handler.
                        var correctedData = new byte[DataMemory.Length - startOfData];
                        Array.ConstrainedCopy(DataMemory, startOfData, correctedData, 0, DataMemory.Length - startOfData);
                        onsetDevice.DeviceMemory.StoreNewData(correctedData);
                        // Logs both buffers in full as hex at debug level.
                        _logger.Debug(
                            $"Start Of Data : {startOfData}\n" +
                            $"Data memory {UtilityMethods.ByteArrayToHexString(DataMemory)}\n" +
                            $"OffloadedDataMemory {UtilityMethods.ByteArrayToHexString(correctedData)}");

                        if (_bDebug == true)
                        {
                            // Each row copies exactly 64 bytes. A stored length that is not a
                            // multiple of 64 therefore makes the final copy throw, which the
                            // generic handler reports as STATUS_INCONSISTENT_STATE.
                            var dataBytesRead = 0;
                            var bytesArray = new byte[64];
                            var strMemoryData = "";
                            do
                            {
                                cancellationToken.ThrowIfCancellationRequested();
                                Array.ConstrainedCopy(onsetDevice.DeviceMemory.GetDeviceData(), dataBytesRead, bytesArray, 0, 64);
                                strMemoryData = strMemoryData + UtilityMethods.ByteArrayToHexString(bytesArray) + "\n";
                                dataBytesRead += 64;
                            } while (dataBytesRead < onsetDevice.DeviceMemory.GetDeviceData().Length);

                            _logger.Verbose("OffloadMemoryData: Memory data = \n " + strMemoryData);
                        }

                        _logger.Debug($"OffloadMemoryData: Memory data offloaded, total bytes offloaded = {correctedData.Length}");
                        cancellationToken.ThrowIfCancellationRequested();
                        PublishResultMessage(STATUS_CODES.STATUS_OK, "Offload complete", READOUT_STATUS.COMPLETED);
                    }
                }
            }

        }
        catch (OperationCanceledException ex)
        {
            // Catches ThrowIfCancellationRequested and any cancellation surfacing directly from a
            // command.
            _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.", READOUT_STATUS.ERROR);
            return false;
        }
        catch (Exception ex) when (ex.InnerException is OperationCanceledException)
        {
            // Catches cancellation wrapped by Task.Result in an AggregateException, so it is still
            // reported as a user cancel.
            _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.", READOUT_STATUS.ERROR);
            return false;
        }
        catch (Exception ex)
        {
            // Any other failure, including a null response dereference or a copy error outside the
            // inner handlers, is reported as an inconsistent device state.
            _logger.Error($"OffloadMemoryData: Inconsistent found with device. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_INCONSISTENT_STATE, "Inconsistant device state found, reconfigure to proceed", READOUT_STATUS.ERROR);
            return false;
        }
        finally
        {
            //Restart keep alive task
            if (onsetDevice.KeepAliveOperation != null)
                await onsetDevice.KeepAliveOperation.StartTask();
            // Because these restarts sit in the finally block, they run on every exit, including
            // the early returns inside the try. The keep-alive task restarts first.
            if (onsetDevice.SensorInfoOperation != null)
                await onsetDevice.SensorInfoOperation.StartTask();
        }

        // Only reached on the success path, so failed offloads leave the readout timing without an
        // end.
        Utilities.StatsManager.Shared[Utilities.StatsManager.EVENT_READOUT].EndTime(OnsetDeviceSN, onsetDevice.Properties.ModelNumber.Value);

        return true;
    }

    /// <summary>
    /// For loggers where IsUSBPhoenixLogger is true, uses STATUS64 and READ512 and fills each
    /// 4096-byte block from eight 512-byte responses. Other USB loggers use STATUS(2, 2) and READ
    /// with one 64-byte chunk per block, and each chunk is read twice until both reads agree.
    /// </summary>
    public async Task<bool> OffloadUSBMemoryData(Device onsetDevice, CancellationToken cancellationToken)
    {
        _onsetDevice = onsetDevice;
        OnsetDeviceSN = onsetDevice.Properties.SerialNumber.Value;

        Utilities.StatsManager.Shared[Utilities.StatsManager.EVENT_READOUT].StartTime(OnsetDeviceSN, onsetDevice.Properties.ModelNumber.Value);

        var readAddresses = new List<int>();

        _logger.Debug($"OffloadUSBMemoryData: *********** Beginning offload of logger {OnsetDeviceSN} ***********");
        if (onsetDevice.KeepAliveOperation != null)
            await onsetDevice.KeepAliveOperation.StopTask();
        if (onsetDevice.SensorInfoOperation != null)
            await onsetDevice.SensorInfoOperation.StopTask();

        // Stop the Timer for this offload

        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Out ", READOUT_STATUS.PREPARING);

            // This flag selects the status command, both chunk sizes, the read command and the
            // wrap handling throughout the method.
            var isUsbPhoenixLogger = UtilityMethods.IsUSBPhoenixLogger(onsetDevice.Properties.ModelNumber.Value);
            // Status the logger before the offload
            LorraVex.Commands.USBCommands.CommandSTATUS commandSTATUS = isUsbPhoenixLogger == true
                ? new LorraVex.Commands.USBCommands.CommandSTATUS64(_logger)
                : new LorraVex.Commands.USBCommands.CommandSTATUS(_logger, 2, 2);
            // Task.Result blocks here as in OffloadMemoryData. A wrapped cancellation is caught by
            // the InnerException handler.
            var cmdResponse = onsetDevice.ExecuteCommand(commandSTATUS, cancellationToken).Result;

            // if it failed, the 'not a logger' and the 'not connected' cases should be picked up above,
            // so this would be an unexpected failure
            if (cmdResponse.CommandStatus != 0)
            {
                _logger.Debug($"OffloadUSBMemoryData: Command {commandSTATUS.CommandName} failed, offload abandoned");
                PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "CommandSTATUS command failed, abandoned", READOUT_STATUS.ERROR);
                return false;
            }
            else
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (_bDebug)
                    _logger.Debug($"OffloadUSBMemoryData: STATUS64: SF={commandSTATUS.SFBits}, DTFP={commandSTATUS.DataFilePointer} Intv={commandSTATUS.Interval}, Delay={commandSTATUS.Delay}");

                // Uses the same "no data accumulated" flag test as OffloadMemoryData.
                if (((commandSTATUS.SFBits & 2) == 2)
                    && ((commandSTATUS.SFBits & 16) == 0))
                {
                    _logger.Debug($"OffloadUSBMemoryData: No data accumulated, Logging and the CLRREAD bit is clear, data file pointer at {commandSTATUS.DataFilePointer}");
                    PublishResultMessage(STATUS_CODES.STATUS_NOTHING_TO_DO, "No data to offload, abandoned", READOUT_STATUS.ERROR);
                    return false;
                }
                else
                {
                    // Have at least some data
                    var dataLoggerMemorySize = _onsetDevice.Properties.DeviceSize.Value;
                    var startOfData = _onsetDevice.Properties.StartOfData.Value;
                    var dataLoggerDataMemorySize = dataLoggerMemorySize - startOfData;
                    // Bytes taken from each read response: 512 for READ512 and 64 for READ.
                    var dataBlockChunkSize = isUsbPhoenixLogger == true ? 512 : 64;
                    // Size of one counted block. A block of 4096 bytes takes eight 512-byte reads;
                    // a block of 64 bytes takes one read.
                    var readBlockChunkSize = isUsbPhoenixLogger == true ? 4096 : 64;

                    // The data file pointer is used directly as a byte address, not a block index.
                    // Zero is treated as full memory and mapped to the last byte address.
                    var eofBlockNumber = (int)commandSTATUS.DataFilePointer;
                    if (eofBlockNumber == 0)
                    {
                        _logger.Information("Logger memory is full");
                        eofBlockNumber = dataLoggerMemorySize - 1;
                    }

                    // Rounds up to whole read blocks. A pointer of 10000 with 4096-byte blocks
                    // gives 3 blocks (12288 bytes); a pointer of 1000 with 64-byte blocks gives 16
                    // blocks (1024 bytes).
                    var dataBlockCount = (eofBlockNumber / readBlockChunkSize) + 1;

                    var dataBlockMemory = new byte[dataBlockCount * readBlockChunkSize];

                    // A wrapped IsUSBPhoenixLogger device replaces the count and buffer with the
                    // whole memory, for example 16 blocks and 65536 bytes for a 65536-byte device.
                    if (isUsbPhoenixLogger && ((LorraVex.Commands.USBCommands.CommandSTATUS64)commandSTATUS).IsWrapped)
                    {
                        dataBlockCount = dataLoggerMemorySize / readBlockChunkSize;
                        dataBlockMemory = new byte[dataLoggerMemorySize];
                    }

                    // Used only in the log line below.
                    var dataBlockLastBlock = dataLoggerDataMemorySize / readBlockChunkSize;

                    _logger.Debug("\n\tDeviceSize: " + dataLoggerMemorySize + ",\n\tStart Of Data: " + startOfData + ",\n\tTotal Memory Block Count: "
                        + dataBlockCount + ",\n\tData Block Count: " + dataBlockLastBlock
                    + ",\n\tData Memory Size:" + dataLoggerDataMemorySize);

                    // The step is per chunk read. For example, 16 blocks of 4096 bytes with
                    // 512-byte chunks make 128 reads, about 0.78 percent each. With 64-byte blocks
                    // and chunks, the step is 100 divided by the block count.
                    float percentPerCommand;
                    if (dataBlockCount == 0)
                        percentPerCommand = 100;
                    else
                        percentPerCommand = 100f / (dataBlockCount * readBlockChunkSize / dataBlockChunkSize);

                    _percentage = 0.0f;

                    // Reading starts at address 0, not StartOfData, and the buffer is indexed by
                    // address. The StartOfData prefix is removed after reading.
                    var readAddress = 0;
                    var blockCount = 0;
                    byte[] bytesArray;
                    // The outer loop counts blocks, and the inner do-while repeats chunk reads
                    // until bytesRead reaches readBlockChunkSize.
                    while (blockCount < dataBlockCount)
                    {
                        PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Out ", READOUT_STATUS.READING);
                        var bytesRead = 0;

                        do
                        {
                            try
                            {
                                // Each chunk read is awaited rather than blocked on, so exceptions
                                // reach the handlers directly without an AggregateException
                                // wrapper.
                                var response = await ExecuteCommandRead(onsetDevice, readAddress, isUsbPhoenixLogger, cancellationToken);
                                cmdResponse = response.commandResponse;
                                var cmdDataDataread = response.commandDataRead;

                                cancellationToken.ThrowIfCancellationRequested();

                                if (cmdResponse.CommandStatus == 0)
                                {
                                    // Reads the same address a second time and compares the two
                                    // responses. Because && binds tighter than ||, an empty first
                                    // response skips the comparison.
                                    if (!isUsbPhoenixLogger)
                                    {
                                        bytesArray = cmdResponse.ResponseData;
                                        var response2 = await ExecuteCommandRead(onsetDevice, readAddress, isUsbPhoenixLogger, cancellationToken);
                                        cmdResponse = response2.commandResponse;
                                        cmdDataDataread = response2.commandDataRead;

                                        if (cmdResponse == null || cmdResponse.CommandStatus != 0 || bytesArray.Length != 0 &&
                                            !bytesArray.SequenceEqual(cmdResponse.ResponseData))
                                        {
                                            _logger.Debug($"OffloadUSBMemoryData: Data mismatch at address {readAddress}, executing command again");
                                            // In a do-while, continue jumps to the loop condition.
                                            // bytesRead has not changed, so the same address is
                                            // read again until two consecutive reads agree.
                                            continue;
                                        }
                                    }

                                    _logger.Debug($"OffloadUSBMemoryData: 1st EOF Block - Copying {cmdResponse.ResponseLength} bytes into target at address {readAddress}");
                                    // Exactly dataBlockChunkSize bytes are copied whatever
                                    // ResponseLength is. A shorter response makes ConstrainedCopy
                                    // throw, which the inner catch reports as
                                    // STATUS_INSUFFICIENT_SPACE.
                                    bytesRead += dataBlockChunkSize;
                                    Array.ConstrainedCopy(cmdResponse.ResponseData, 0, dataBlockMemory, readAddress, dataBlockChunkSize);
                                    readAddress += dataBlockChunkSize;

                                    _percentage += percentPerCommand;

                                    PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Out ", READOUT_STATUS.READING);
                                }
                                else
                                {
                                    // A nonzero status on the first read, or on the second read
                                    // for IsUSBPhoenixLogger devices, ends the offload. For other
                                    // devices a failed second read is retried.
                                    _logger.Debug($"OffloadUSBMemoryData: 1st EOF block - Command {cmdDataDataread.CommandName} #1 failed, offload abandoned");
                                    PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "DATAREAD command failed, abandoned", READOUT_STATUS.ERROR);
                                    return false;
                                }
                            }
                            catch (OperationCanceledException ex)
                            {
                                // Cancellation during a chunk read is reported here and never
                                // reaches the outer handlers.
                                _logger.Error($"OffloadUSBMemoryData: ExecuteCommandRead Cancelled. {ex.Message} \n {ex.StackTrace}");
                                PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.", READOUT_STATUS.ERROR);
                                return false;
                            }
                            catch (Exception ex)
                            {
                                // Any other error in a chunk read or copy is published as
                                // STATUS_INSUFFICIENT_SPACE, not as an inconsistent state.
                                _logger.Error($"OffloadUSBMemoryData: 1st EOF block - copying threw exception {ex.Message}, offload abandoned");
                                PublishResultMessage(STATUS_CODES.STATUS_INSUFFICIENT_SPACE, "Storing to memory failed, abandoned", READOUT_STATUS.ERROR);
                                return false;
                            }
                        } while (readBlockChunkSize > bytesRead);

                        blockCount += 1;
                    }

                    PublishResultMessage(STATUS_CODES.STATUS_OK, "Finishing up", READOUT_STATUS.FINISHING);
                    cancellationToken.ThrowIfCancellationRequested();
                    // As in OffloadMemoryData, only the bytes from StartOfData onward are passed
                    // to StoreNewData.
                    var correctedData = new byte[dataBlockMemory.Length - startOfData];
                    Array.ConstrainedCopy(dataBlockMemory, startOfData, correctedData, 0, dataBlockMemory.Length - startOfData);
                    onsetDevice.DeviceMemory.StoreNewData(correctedData);
                    _logger.Debug(
                        $"Start Of Data : {startOfData}\n" +
                        $"Data memory {UtilityMethods.ByteArrayToHexString(dataBlockMemory)}\n" +
                        $"OffloadedDataMemory {UtilityMethods.ByteArrayToHexString(correctedData)}");

                    if (_bDebug)
                    {
                        var dataBytesRead = 0;
                        var bytesArray2 = new byte[64];
                        var strMemoryData = "";
                        do
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            Array.ConstrainedCopy(onsetDevice.DeviceMemory.GetDeviceData(), dataBytesRead, bytesArray2, 0, 64);
                            strMemoryData = strMemoryData + UtilityMethods.ByteArrayToHexString(bytesArray2) + "\n";
                            dataBytesRead += 64;
                        } while (dataBytesRead < onsetDevice.DeviceMemory.GetDeviceData().Length);

                        _logger.Verbose("OffloadMemoryData: Memory data = \n " + strMemoryData);
                    }

                    _logger.Debug($"OffloadMemoryData: Memory data offloaded, total bytes offloaded = {correctedData.Length}");
                    cancellationToken.ThrowIfCancellationRequested();
                    PublishResultMessage(STATUS_CODES.STATUS_OK, "Offload complete", READOUT_STATUS.COMPLETED);

                    // Releases the local buffer references once the data is stored.
                    dataBlockMemory = null;
                    bytesArray = null;
                }
            }

        }
        catch (OperationCanceledException ex)
        {
            _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.", READOUT_STATUS.ERROR);
            return false;
        }
        catch (Exception ex) when (ex.InnerException is OperationCanceledException)
        {
            _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.", READOUT_STATUS.ERROR);
            return false;
        }
        catch (Exception ex)
        {
            _logger.Error($"OffloadMemoryData: Inconsistent found with device. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_INCONSISTENT_STATE, "Inconsistant device state found, reconfigure to proceed", READOUT_STATUS.ERROR);
            return false;
        }
        finally
        {
            //Restart keep alive task
            if (onsetDevice.KeepAliveOperation != null)
                await onsetDevice.KeepAliveOperation.StartTask();
            if (onsetDevice.SensorInfoOperation != null)
                await onsetDevice.SensorInfoOperation.StartTask();
            // Logged on every exit path, including failures.
            _logger.Debug($"Offload Completed for {onsetDevice.Properties.SerialNumber.Value}");
        }

        // As in OffloadMemoryData, reached only on the success path.
        Utilities.StatsManager.Shared[Utilities.StatsManager.EVENT_READOUT].EndTime(OnsetDeviceSN, onsetDevice.Properties.ModelNumber.Value);

        return true;
    }

    /// <summary>
    /// Builds a READ command, or READ512 for IsUSBPhoenixLogger devices, at the given address and
    /// awaits it. It returns the command together with the response so callers can log the command
    /// name on failure.
    /// </summary>
    private async Task<(LorraVex.Commands.CommandResponse commandResponse, UsbCommand commandDataRead)> ExecuteCommandRead(Device onsetDevice, int DeviceDataMemoryAddress, bool isUsbPhoenixLogger, CancellationToken cancellationToken)
    {
        var cmdDataDataread = isUsbPhoenixLogger == false ? (UsbCommand)
            new CommandREAD(_logger, DeviceDataMemoryAddress)
            : new CommandREAD512(_logger, DeviceDataMemoryAddress);
        var cmdResponse = await onsetDevice.ExecuteCommand(cmdDataDataread, cancellationToken);
        return (cmdResponse, cmdDataDataread);
    }

    /// <summary>
    /// This function force offload the data from the device memory through CommandDATAREAD command
    /// command.
    /// </summary>
    public async Task<bool> ForceOffloadMemoryData(Device onsetDevice, CancellationToken cancellationToken)
    {
        // The force path sends no status or CLRREAD command, and it records no readout timing.
        _onsetDevice = onsetDevice;
        OnsetDeviceSN = onsetDevice.Properties.SerialNumber.Value;

        _logger.Debug($"ForceOffloadMemoryData: *********** Beginning offload of logger {OnsetDeviceSN} ***********");
        if (onsetDevice.KeepAliveOperation != null)
            await onsetDevice.KeepAliveOperation.StopTask();
        if (onsetDevice.SensorInfoOperation != null)
            await onsetDevice.SensorInfoOperation.StopTask();

        try
        {
            PublishResultMessage(STATUS_CODES.STATUS_OK, "Force Reading Out ", READOUT_STATUS.READING);

            cancellationToken.ThrowIfCancellationRequested();

            // This uses IsUSBLogger rather than IsUSBPhoenixLogger, so every logger that test
            // accepts is read with 64-byte READ commands.
            var isUsbPhoenixLogger = UtilityMethods.IsUSBLogger(onsetDevice.Properties.ModelNumber.Value);

            var dataLoggerMemorySize = onsetDevice.Properties.DeviceSize.Value;
            var readBlockSize = isUsbPhoenixLogger ? 64 : 2048;
            // The read count is DeviceSize / readBlockSize, so the whole device is covered.
            var dataBlockCount = dataLoggerMemorySize / readBlockSize;
            // For example, 65536 bytes read in 2048-byte steps make 32 reads at 3.125 percent
            // each. If the device is smaller than one step, the count is 0, the loop does not run
            // and an all-zero image is stored.
            var percentPerCommand = (float)(100.0 / dataBlockCount);

            // Unlike the other two methods, the buffer covers the whole device, including the area
            // below StartOfData.
            var DataMemory = new byte[dataLoggerMemorySize];
            _percentage = 0.0f;

            _logger.Debug($"ForceOffloadMemoryData: Starting offload for SN {onsetDevice.Properties.SerialNumber.Value}, starting at addresss 0, reading {dataBlockCount} blocks");
            for (int dataBlockCountIndex = 0; dataBlockCountIndex < dataBlockCount; dataBlockCountIndex++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The read address comes from the loop index, so each read starts at a fixed
                // multiple of readBlockSize whatever length the previous response had.
                var readAddress = dataBlockCountIndex * readBlockSize;

                _logger.Debug($"ForceOffloadMemoryData: CommandDATAREAD # {dataBlockCountIndex + 1}, reading at {readAddress}");

                LorraVex.Commands.CommandResponse? cmdResponse;
                if (isUsbPhoenixLogger)
                {
                    var cmdDATAREAD = new CommandREAD(_logger, readAddress);
                    cmdResponse = onsetDevice.ExecuteCommand(cmdDATAREAD, cancellationToken).Result;
                }
                else
                {
                    var cmdDATAREAD = new CommandDATAREAD(_logger, readAddress, readBlockSize);
                    cmdResponse = onsetDevice.ExecuteCommand(cmdDATAREAD, cancellationToken).Result;
                }

                if ((cmdResponse.CommandStatus == 0))
                {
                    try
                    {
                        _logger.Debug($"ForceOffloadMemoryData: Copying {cmdResponse.ResponseLength} bytes into target at address {readAddress}");
                        // The full response is copied at readAddress. A response that runs past
                        // the end of the image throws and is reported as
                        // STATUS_INSUFFICIENT_SPACE.
                        Array.ConstrainedCopy(cmdResponse.ResponseData, 0, DataMemory, readAddress, cmdResponse.ResponseLength);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"ForceOffloadMemoryData: Copying threw exception {ex.Message}, offload abandoned");
                        PublishResultMessage(STATUS_CODES.STATUS_INSUFFICIENT_SPACE, "Storing to memory failed, abandoned", READOUT_STATUS.ERROR);
                        return false;
                    }
                }
                else
                {
                    _logger.Debug($"ForceOffloadMemoryData: CommandDATAREAD #{dataBlockCountIndex + 1} failed, offload abandoned");
                    PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "DATAREAD command failed, abandoned", READOUT_STATUS.ERROR);
                    return false;
                }

                _percentage += percentPerCommand;
                readAddress += cmdResponse.ResponseLength;
                PublishResultMessage(STATUS_CODES.STATUS_OK, "Force Reading Out ", READOUT_STATUS.READING);
            }

            cancellationToken.ThrowIfCancellationRequested();

            // The whole image is stored through StoreMemoryImage, with no StartOfData prefix
            // removed.
            onsetDevice.DeviceMemory.StoreMemoryImage(DataMemory);

            // Set to exactly 100 so the completion message does not carry a rounding error from
            // the summed steps.
            _percentage = 100.0f;

            _logger.Debug($"ForceOffloadMemoryData: Memory data offloaded, total bytes offloaded = {DataMemory.Length}");

            // The completion message is published before the optional debug dump below, so a
            // failure in the dump is still reported afterwards as an error.
            PublishResultMessage(STATUS_CODES.STATUS_OK, "Offload complete", READOUT_STATUS.COMPLETED);

            if (_bDebug == true)
            {
                var dataBytesRead = 0;
                var bytesArray = new byte[64];
                var strMemoryData = "";
                do
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    Array.ConstrainedCopy(onsetDevice.DeviceMemory.GetDeviceData(), dataBytesRead, bytesArray, 0, 64);
                    strMemoryData = strMemoryData + UtilityMethods.ByteArrayToHexString(bytesArray) + "\n";
                    dataBytesRead += 64;
                }
                while (dataBytesRead < onsetDevice.DeviceMemory.GetDeviceData().Length);

                _logger.Verbose("ForceOffloadMemoryData: Memory data = \n " + strMemoryData);
            }

        }
        catch (OperationCanceledException ex)
        {
            _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.", READOUT_STATUS.ERROR);
            return false;
        }
        catch (Exception ex) when (ex.InnerException is OperationCanceledException)
        {
            _logger.Error($"OffloadMemoryData: Operation Cancelled. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.", READOUT_STATUS.ERROR);
            return false;
        }
        catch (Exception ex)
        {
            _logger.Error($"OffloadMemoryData: Inconsistent found with device. {ex.Message} \n {ex.StackTrace}");
            PublishResultMessage(STATUS_CODES.STATUS_INCONSISTENT_STATE, "Inconsistant device state found, reconfigure to proceed", READOUT_STATUS.ERROR);
            return false;
        }
        finally
        {
            //Restart keep alive task
            if (onsetDevice.KeepAliveOperation != null)
                await onsetDevice.KeepAliveOperation.StartTask();
            if (onsetDevice.SensorInfoOperation != null)
                await onsetDevice.SensorInfoOperation.StartTask();
        }

        return true;
    }

    /// <summary>
    /// SubStatus repeats the status for any non-OK result. For STATUS_OK it becomes
    /// STATUS_BLUETOOTH_DISCONNECTED when the device reports it is no longer connected. Device,
    /// serial number and percentage come from the fields set by the current offload.
    /// </summary>
    private void PublishResultMessage(STATUS_CODES status, string message, READOUT_STATUS readoutStatus = READOUT_STATUS.ERROR)
    {
        Messenger.Current.Publish(new OffloadResultMessage()
        {
            Device = _onsetDevice,
            SerialNumber = OnsetDeviceSN,
            Status = status,
            SubStatus = (status == STATUS_CODES.STATUS_OK) ? (_onsetDevice.IsConnected ? STATUS_CODES.STATUS_OK : STATUS_CODES.STATUS_BLUETOOTH_DISCONNECTED): status,
            Messege = message,
            Percentage = _percentage,
            ReadoutStatus = readoutStatus
        });
    }
}
