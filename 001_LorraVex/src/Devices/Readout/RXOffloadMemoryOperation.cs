/*
 * Reads a data logger's memory over HoboTalk and turns it into an in-memory .rxhobo file image.
 * OffloadMemoryDataAsync drives the sequence: it reads the config, sets the Description and
 * StartTZString properties, gets the memory and page sizes from the parser, and reads the data
 * file pointer. It then calls OffloadAndParseAsync, which reads block after block through
 * GetBlockDataAsync, and finally ConstructRxHoboFile, which uses WriteTag to write a header, the
 * config and the data into the device's DeviceMemory. Progress goes out through
 * PublishResultMessage, which reads the shared _percentage and _onsetDevice fields. Each call
 * resets those fields, so overlapping calls on one instance would mix their state.
 */
using LorraVex.Commands;
using LorraVex.Commands.HoboTalkCommands;
using LorraVex.Common;
using LorraVex.Common.HOBO;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Devices.Readout
{
    public class RXOffloadMemoryOperation : Operation
    {
        private readonly ILogger _logger;
        private readonly RXHOBOParser _parser;
        /// <summary>
        /// Set on each call from the caller's flag. When true, the block size is four times the
        /// page size and each chunk grows from 1 KB to 16 KB.
        /// </summary>
        private bool shouldDoFasterDownload;
        /// <summary>
        /// Reported with every status message. It goes 0, 5 after the config, 7 after the DFP,
        /// rises from 7 toward 97 while blocks are read, then 97 and 100.
        /// </summary>
        private float _percentage = 0;
        /// <summary>
        /// Holds the last built file image and is replaced on each successful offload.
        /// </summary>
        private byte[] rxHoboFileData;

        public RXOffloadMemoryOperation(ILogger logger)
        {
            _logger = logger;
            // One parser per instance, reused by every offload this instance runs.
            _parser = new RXHOBOParser();
        }

        /// <summary>
        /// Returns true only when every step succeeds. A failed command, any exception or
        /// cancellation publishes a status message and returns false instead of throwing.
        /// </summary>
        public async Task<bool> OffloadMemoryDataAsync(Device device, bool isFasterDownloadSupported, CancellationToken token)
        {
            try
            {
                // Must be set before the first PublishResultMessage so that messages carry the
                // device and serial number, and before GetBlockDataAsync, which reads through this
                // field.
                _onsetDevice = device;
                _percentage = 0;
                shouldDoFasterDownload = isFasterDownloadSupported;

                // 1. Get configuration
                PublishResultMessage(STATUS_CODES.STATUS_OK, "Reading Configuration", READOUT_STATUS.PREPARING);
                // The config comes first because the deployment name, the time zone, the memory
                // size and the page size all come from it.
                var cmdGetConfig = new CommandHTGetCellConfig(_logger, device.Properties.HoboTalkAddress.Value, true);
                var response = await device.ExecuteCommand(cmdGetConfig, token).ConfigureAwait(false);
                byte[] configData;
                // A null response and a non-OK status are both treated as failure.
                if (response != null && response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    configData = cmdGetConfig.ResponseData;
                    _percentage = 5;
                    PublishResultMessage(STATUS_CODES.STATUS_OK, "Processing Configuration", READOUT_STATUS.PREPARING);
                }
                else
                {
                    _logger.Debug($"Config retrieval failed..");
                    PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "Config retrieval failed");
                    return false;
                }

                token.ThrowIfCancellationRequested();
                MessageBlock configBlock = cmdGetConfig.ByteToProtoBuff(configData);
                // First throws if no config record has Uid 0; the general catch then reports the
                // failure and the method returns false.
                HoboInfo hoboInfo = configBlock.Config.First(x => x.Uid == 0).HoboInfo;
                // UTC is the fallback when there is no HoboInfo, no offset or no matching system
                // zone.
                TimeZoneInfo tzInfo = TimeZoneInfo.Utc;
                if (hoboInfo != null)
                {
                    if (hoboInfo.HasDeploymentName)
                    {
                        device.Properties.SetValue("Description", hoboInfo.DeploymentName);
                    }
                    if (hoboInfo.HasTimeZoneOffset)
                    {
                        // The offset is in seconds, so -18000 gives -5 hours. Zones are matched by
                        // base offset only, and the first system zone with that offset in
                        // enumeration order is used.
                        var span = TimeSpan.FromSeconds(hoboInfo.TimeZoneOffset);
                        var systemTimeZones = TimeZoneInfo.GetSystemTimeZones();
                        foreach (var tz in systemTimeZones)
                        {
                            if (tz.BaseUtcOffset == span)
                            {
                                tzInfo = tz;
                                break;
                            }
                        }
                    }
                }
                // Written in every case, so it holds UTC's Id when no zone was matched.
                device.Properties.SetValue("StartTZString", tzInfo.Id);

                PublishResultMessage(STATUS_CODES.STATUS_OK, "Preparing Sensors", READOUT_STATUS.PREPARING);
                token.ThrowIfCancellationRequested();

                // 2. Calculate memory size
                PublishResultMessage(STATUS_CODES.STATUS_OK, "Preparing Memory", READOUT_STATUS.PREPARING);
                token.ThrowIfCancellationRequested();
                uint memorySize = 0;
                uint pageSize = 0;
                // Both values come from the config through the parser and decide the block size
                // and the block count in OffloadAndParseAsync.
                _parser.GetMemorySize(configBlock, ref memorySize, ref pageSize);
                token.ThrowIfCancellationRequested();

                // 3. Read current data file pointer
                uint currentDfp = 0;
                var cmdGetDfp = new CommandHTGetDFP(_logger, device.Properties.HoboTalkAddress.Value);
                response = await device.ExecuteCommand(cmdGetDfp, token).ConfigureAwait(false);
                if (response != null && response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    // The DFP becomes the start address of the read and is later written as the
                    // End of Data tag.
                    currentDfp = cmdGetDfp.Dfp;
                    _percentage = 7;
                    PublishResultMessage(STATUS_CODES.STATUS_OK, "Starting Memory Read", READOUT_STATUS.READING);
                }
                else
                {
                    _logger.Debug($"Data file pointer retrival failed..");
                    PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "Data file pointer retrieval failed");
                    return false;
                }

                // 4. Read memory
                _logger.Debug($"Memory Size {memorySize}, Page Size {pageSize}, Current DFP {currentDfp}.");
                // No ending address is passed. A null result means a block failed on all attempts
                // or the data could not be laid out; cancellation is rethrown instead and reaches
                // the catch below.
                byte[] dataFile = await OffloadAndParseAsync(memorySize, pageSize, currentDfp, null, token).ConfigureAwait(false);
                if (dataFile == null)
                {
                    PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "Memory read failed");
                    return false;
                }

                _percentage = 97;
                PublishResultMessage(STATUS_CODES.STATUS_OK, "Constructing Data File", READOUT_STATUS.FINISHING);
                // 5. Construct an RX HOBO file (header + config + data)
                var modelNumber = device.Properties.ModelNumber.Value;
                var serialNumber = device.Properties.SerialNumber.Value;
                // startOfData comes back as 41 plus the config length and marks where the data
                // begins in the image.
                rxHoboFileData = ConstructRxHoboFile(configData, dataFile, currentDfp, modelNumber, serialNumber, out int startOfData);
                // The memory object is given the data offset and the full image length before the
                // image is stored.
                device.DeviceMemory = new DeviceMemory((uint)startOfData, (uint)rxHoboFileData.Length);
                device.DeviceMemory.StoreMemoryImage(rxHoboFileData);
                _logger.Debug($"Constructed .rxhobo file of {rxHoboFileData.Length} bytes.");

                _percentage = 100;
                PublishResultMessage(STATUS_CODES.STATUS_OK, "Offload complete", READOUT_STATUS.COMPLETED);
            }
            catch (OperationCanceledException)
            {
                // Reached by cancellation from any ThrowIfCancellationRequested call or await here
                // or in the block loop, and reported as STATUS_CANCELLED.
                _logger.Information("Offload memory operation was cancelled.");
                PublishResultMessage(STATUS_CODES.STATUS_CANCELLED, "Operation cancelled by user.");
                return false;
            }
            catch (Exception ex)
            {
                // Covers everything else, including a missing Uid 0 config record and errors from
                // the parser or from building the file.
                _logger.Error($"Error while Offloading the RX Manager. \n{ex}");
                PublishResultMessage(STATUS_CODES.STATUS_COMMAND_FAILED, "Offload failed");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Offloads memory from the device and uses the RXHOBOParser to determine when to stop reading blocks.
        /// </summary>
        private async Task<byte[]> OffloadAndParseAsync(uint memorySize, uint pageSize, uint startingAddress, uint? endingAddress, CancellationToken token)
        {
            uint nextReadAddress = startingAddress;
            bool stopParsing = false;
            // The parameter is replaced here, so the parser calls below also see the larger size.
            // For example, a 2048-byte page becomes an 8192-byte block.
            pageSize = shouldDoFasterDownload ? pageSize*4 : pageSize;
            uint lastPageAddress = 0;
            uint nextReadLength = pageSize;
            token.ThrowIfCancellationRequested();

            _logger.Information($"Offloading. MemorySize = {memorySize}, StartingAddress = {startingAddress}, EndingAddress = {endingAddress}");
            byte[] dataFile = null;
            try
            {
                // 1. Setup the next read address and length.
                _parser.SetupNextReadAddressAndLength(memorySize, pageSize, startingAddress, endingAddress, ref nextReadAddress, ref lastPageAddress, ref nextReadLength);
                _logger.Information($"Last Page Address = {lastPageAddress}");

                // A starting estimate that also acts as a hard cap; for example, 65536 / 8192 + 1
                // gives 9 blocks. The parser may change it after the first block.
                int totalBlocksToRead = (int)(memorySize / pageSize) + 1;
                int blocksRead = 0;
                int count = 0;
                bool isWrapping = false;
                float progressStep = 0;
                do
                {
                    // The cap is checked before each read, so no more than totalBlocksToRead
                    // blocks are read even if the parser never sets stopParsing.
                    if (totalBlocksToRead == count)
                    {
                        _logger.Information("All blocks read. Stopping parsing.");
                        _logger.Debug($"IsWrapping = {isWrapping}, NextReadAddress = {nextReadAddress}, LastPageAddress = {lastPageAddress}");
                        stopParsing = true;
                        break;
                    }
                    count++;

                    // 2. Read block.
                    token.ThrowIfCancellationRequested();
                    byte[] data = null;
                    _logger.Debug($"Reading block {count}. ReadAddress = {nextReadAddress}, ReadLength = {nextReadLength}");
                    // Keeps the last failure so it can be rethrown after three failed attempts.
                    Exception offloadException = null;
                    // Up to three attempts per block; the caller's cancellation is rethrown at once
                    // rather than retried, and the last failure is rethrown once all three fail.
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            data = await GetBlockDataAsync(nextReadAddress, nextReadLength, token);
                            break;
                        }
                        catch (OperationCanceledException) when (token.IsCancellationRequested)
                        {
                            // Propagate cancellation to outer handler.
                            _logger.Error("Offload block Operation cancelled");
                            throw;
                        }
                        catch (Exception ex)
                        {
                            offloadException = ex;
                            _logger.Error("Unable to offload block from address: "
                                + nextReadAddress.ToString()
                                + ", length: " + nextReadLength.ToString()
                                + ". Retrying");
                        }
                    }
                    // data is still null only when all three attempts failed.
                    if(data == null) 
                    {
                        _logger.Error("Unable to offload RX");
                        // Caught by the general catch below, which logs it and makes the method
                        // return null.
                        throw offloadException;
                    }
                        
                    token.ThrowIfCancellationRequested();
                    // 3. On first read, parse the block to determine the size of the data file.
                    if (count == 1)
                    {
                        // Only the first block is parsed. The parser can change the block count
                        // and reports whether the memory has wrapped.
                        _parser.ParseBlock(pageSize, startingAddress, ref totalBlocksToRead, ref isWrapping, data);
                        // A wrapped memory needs the whole memory size; otherwise only the bytes
                        // up to the start address are needed. For example, a DFP of 3000 with no
                        // wrap gives a 3000-byte file.
                        uint fileSize = isWrapping ? memorySize : startingAddress;
                        dataFile = new byte[fileSize];
                        // Spreads 90 points over the blocks so progress ends at 7 + 90 = 97. For
                        // example, 9 blocks give 10 points each.
                        progressStep = 90.0F / totalBlocksToRead;
                        if (isWrapping)
                        {
                            lastPageAddress = nextReadAddress;
                            _logger.Information($"Detected wrapping. Updating last page address to {lastPageAddress}");
                        }
                    }

                    // 4. Copy block to dataFile.
                    if (dataFile != null)
                    {
                        // Each block is copied to its own device address inside dataFile. A block
                        // that runs past the end of dataFile makes Array.Copy throw, which ends in
                        // a null result.
                        Array.Copy(data, 0, dataFile, (int)nextReadAddress, (int)nextReadLength);
                    }

                    // 5. Determine the next read address and length.
                    _parser.UpdateNextReadAddressAndLength(memorySize, pageSize, ref nextReadAddress, ref stopParsing, out nextReadLength, isWrapping);

                    blocksRead += 1;
                    // Progress is based on blocks actually read, so it can stop short of 97 if the
                    // parser stops early.
                    _percentage = 7 + (blocksRead * progressStep);
                    PublishResultMessage(STATUS_CODES.STATUS_OK, $"Reading Memory ({blocksRead}/{totalBlocksToRead})", READOUT_STATUS.READING);
                    // Cleared so the next block's retry loop starts from a clean state.
                    data = null;
                    offloadException = null;
                } while (!stopParsing);

                return dataFile;
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
                // Only the caller's cancellation is rethrown. A chunk timeout that gets past the
                // retry loop goes to the catch below instead.
                _logger.Error($"Offload Operation cancelled");
                throw;
            }
            catch (Exception ex)
            {
                // Swallowed after logging, so the caller gets null and reports "Memory read
                // failed".
                _logger.Error($"Error occured while offloading the block. \n{ex}");
            }

            return null;
        }

        private byte[] ConstructRxHoboFile(byte[] configData, byte[] dataFile, uint dfp, short modelNumber, string serialNumber, out int startOfData)
        {
            // 41 bytes in total: the 4-byte header, the model tag (3 + 2), the serial tag (3 + 8)
            // and three 4-byte tags (3 × 7).
            int tagListSize = 41; // Header (4 bytes) and tags: Identifier (2 bytes), Length (1), Data (length)
            // For example, 200 bytes of config gives startOfData = 241.
            startOfData = tagListSize + configData.Length; // Header + Config
            int dataSize = tagListSize; // Header only to be written at the top.
            // The image is laid out as tags, then config, then data, with no gaps.
            byte[] result = new byte[startOfData + dataFile.Length];

            // Write header
            int i = 0;
            // The four ASCII bytes "HOBO" open the file.
            result[i++] = (byte)'H';
            result[i++] = (byte)'O';
            result[i++] = (byte)'B';
            result[i++] = (byte)'O';

            // Write the tags into buffer.
            // Model Number
            i = WriteTag(result, i, 0x8802, 2, modelNumber);
            // Serial Number
            i = WriteTag(result, i, 0x8806, 8, serialNumber);
            // Start of Data
            i = WriteTag(result, i, 0x880D, 4, startOfData);
            // End of Data (Data File Pointer)
            i = WriteTag(result, i, 0x8841, 4, (int)dfp);
            // Size of Data
            i = WriteTag(result, i, 0x881D, 4, dataSize);

            // Write config data
            Array.Copy(configData, 0, result, i, configData.Length);
            // Moves past the config so the data file starts exactly at startOfData.
            i += configData.Length;

            // Write datafile to the end
            Array.Copy(dataFile, 0, result, i, dataFile.Length);
            return result;
        }

        /// <summary>
        /// Writes a tag (identifier, length and big-endian data) into the buffer.
        /// </summary>
        /// <returns>The index following the written tag.</returns>
        private int WriteTag(byte[] buffer, int index, ushort tagNumber, byte length, object value)
        {
            // Writing index 1 before index 0 reverses BitConverter's order. On little-endian hosts
            // this gives big-endian, so 0x8802 is written as 0x88 then 0x02.
            byte[] tagIdentifier = BitConverter.GetBytes(tagNumber);
            buffer[index++] = tagIdentifier[1];
            buffer[index++] = tagIdentifier[0];
            // The declared length is written as given, whatever the value holds.
            buffer[index++] = length;

            // The length decides how the value is encoded. The boxed value must be exactly short
            // or ushort (int or uint for length 4), or the unboxing cast throws
            // InvalidCastException.
            if (length == 2)
            {
                byte[] modelBytes;
                if (value is short)
                {
                    short modelNumber = (short)value;
                    modelBytes = BitConverter.GetBytes(modelNumber);
                }
                else
                {
                    modelBytes = BitConverter.GetBytes((ushort)value);
                }
                buffer[index++] = modelBytes[1];
                buffer[index++] = modelBytes[0];
            }
            else if (length == 4)
            {
                byte[] data;
                if (value is int)
                {
                    int endOfData = (int)value;
                    data = BitConverter.GetBytes(endOfData);
                }
                else
                {
                    data = BitConverter.GetBytes((uint)value);
                }
                // Most significant byte first, so 241 is written as 00 00 00 F1.
                buffer[index++] = data[3];
                buffer[index++] = data[2];
                buffer[index++] = data[1];
                buffer[index++] = data[0];
            }
            else if (length == 8)
            {
                string deviceId = value as string;
                if (deviceId != null)
                {
                    // The serial is truncated to 8 ASCII bytes. Shorter serials leave the rest of
                    // the 8 bytes at the zeros of the new buffer.
                    byte[] serialNumber = Encoding.ASCII.GetBytes(deviceId);
                    int strLength = Math.Min(serialNumber.Length, 8);
                    Array.Copy(serialNumber, 0, buffer, index, strLength);
                    index += 8;
                }
            }

            // Callers chain this returned index into the next WriteTag call.
            return index;
        }

        /// <summary>
        /// Offloads a block from the device.
        /// </summary>
        private async Task<byte[]> GetBlockDataAsync(uint address, uint length, CancellationToken token)
        {
            // The whole block is filled chunk by chunk, each chunk placed at its offset within the
            // block.
            byte[] data = new byte[length];
            uint dataFileAddress = address;
            uint offloadChunkSize = (shouldDoFasterDownload) ? (uint)(16 * 1024) : 1024;
            uint bytesRead = 0;

            do
            {
                //Determine the size of next chunk
                //limit to block size, and end of memory reached.
                if ((length - bytesRead) < offloadChunkSize)
                    offloadChunkSize = (length - bytesRead);

                token.ThrowIfCancellationRequested();
                // Each chunk gets its own 10-second limit linked to the caller's token; a timeout
                // surfaces as cancellation, which the block retry loop retries unless the caller's
                // token is cancelled.
                var chunkCtsWithTimeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));

                // The command is cancelled by either the caller's token or the 10-second chunk
                // timeout, whichever fires first.
                var linkedChunkToken = CancellationTokenSource.CreateLinkedTokenSource(token, chunkCtsWithTimeout.Token);
                var cmdRead = new CommandHTDataRead(_logger, _onsetDevice.Properties.HoboTalkAddress.Value, dataFileAddress, offloadChunkSize);

                var response = await _onsetDevice.ExecuteCommand(cmdRead, linkedChunkToken.Token).ConfigureAwait(false);
                if (response != null && response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    // ConstrainedCopy throws without copying anything if the response is shorter
                    // than the chunk. The block retry loop then repeats the whole block.
                    Array.ConstrainedCopy(cmdRead.ResponseData, 0, data, (int)bytesRead, (int)offloadChunkSize);
                }
                else
                {
                    _logger.Debug($"Failed to read block data at address {dataFileAddress} with length {offloadChunkSize}");
                    // Any failed chunk fails the whole block, and the caller retries it from its
                    // first chunk.
                    throw new Exception("Failed to read block data.");
                }

                dataFileAddress += offloadChunkSize;
                bytesRead += offloadChunkSize;
                // A 100 ms pause follows every chunk, the last one included.
                await Task.Delay(100);

            } while (bytesRead < length);

            return data;
        }

        /// <summary>
        /// Publishes a message which is used for displaying the state of the operation in the view.
        /// </summary>
        /// <param name="status">Indicates if the opertion was successfull or not.</param>
        /// <param name="message">A Status or error messege used for the view.</param>
        private void PublishResultMessage(STATUS_CODES status, string message, READOUT_STATUS readoutStatus = READOUT_STATUS.ERROR)
        {
            // SubStatus repeats a non-OK status. For an OK status it becomes NOT_CONNECTED if the
            // device has disconnected. The percentage is whatever _percentage holds at publish
            // time, and calls that omit readoutStatus report ERROR.
            Messenger.Current.Publish(new OffloadResultMessage
            {
                Device = _onsetDevice,
                SerialNumber = _onsetDevice?.Properties.SerialNumber.Value,
                Status = status,
                SubStatus = (status != STATUS_CODES.STATUS_OK ? status : (_onsetDevice != null && !_onsetDevice.IsConnected) ? STATUS_CODES.STATUS_NOT_CONNECTED : STATUS_CODES.STATUS_OK),
                Messege = message,
                Percentage = _percentage,
                ReadoutStatus = readoutStatus,

            });
        }
    }
}
