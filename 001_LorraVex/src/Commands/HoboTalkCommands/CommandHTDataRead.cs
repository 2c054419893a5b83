using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands.HoboTalkCommands
{
    /// <summary>
    /// Reads a range of device memory in one multi-frame reply and reassembles the data bytes into
    /// one buffer.
    /// </summary>
    public class CommandHTDataRead : HoboTalkUsbCommand
    {
        // The total data we are expecting to get back.
        private uint _totalLength;

        private const uint HT_DATA_INDEX = 7;
        private const uint HT_GET_DATA_MULTI_HEADER_SIZE = 5u;

        public byte[] ResponseData { get; set; }

        public CommandHTDataRead(ILogger logger, byte sourceAddress, uint startingAddr, uint chunkSize) : base(logger, 0x0D,2)
        {
            _logger.Debug($"CommandHTDataRead: startingAddr={startingAddr}, chunkSize={chunkSize}");

            // Leaves headroom for per-frame framing: a 1000-byte chunk expects 1512 bytes, and a
            // 5000-byte chunk expects 9096.
            _dataSizeNeeded = chunkSize > 4096 ? (int)(chunkSize + 4096) : (int)(chunkSize + 512);

            _totalLength = chunkSize;

            CommandName = "CommandHTDataRead";
            SourceAddress = sourceAddress;
            DestinationAddress = 13;
            Command = HoboTalk.HTCommand.GetDataMulti;

            ArgumentBytes = new byte[8];

            // Start Address
            ArgumentBytes[0] = (byte)((startingAddr >> 24) & 0xFF);
            ArgumentBytes[1] = (byte)((startingAddr >> 16) & 0xFF);
            ArgumentBytes[2] = (byte)((startingAddr >> 8) & 0xFF);
            ArgumentBytes[3] = (byte)((startingAddr >> 0) & 0xFF);

            // End Address
            var endAddr = startingAddr + (chunkSize - 1); //the last bytes to be read
            ArgumentBytes[4] = (byte)((endAddr >> 24) & 0xFF);
            ArgumentBytes[5] = (byte)((endAddr >> 16) & 0xFF);
            ArgumentBytes[6] = (byte)((endAddr >> 8) & 0xFF);
            ArgumentBytes[7] = (byte)((endAddr >> 0) & 0xFF);

            CommandBytes = InitializeCommandBytes();
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            try
            {
                var response = (CommandResponse)commandResponse;
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    if (((CommandResponse)commandResponse).ResponseData == null)
                    {
                        response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                        _logger.Error($"{CommandName} failed to read data: response buffer is null.");
                        return false;
                    }

                    // now the message should be an array (or more) of "*<zz>\t<MessageType><HTLength(uint16_t)><DataType=3 Get_Data><Data...><CRC(uint16_t)><CR><LF>"
                    // we gotta pull the data out
                    var readBuffer = new byte[_totalLength];

                    var index = -1;
                    var foundData = false;
                    var foundFinal = false;
                    uint htLength = 0;
                    uint bytesRead = 0;
                    var subIndex = 0;

                    do
                    {
                        foundData = false;

                        // the returned string is in network byte order with source and dest reversed (so data can only come back from the rx station to the host)
                        uint src = 0;
                        uint dst = 0;
                        htLength = 0;

                        // Each pass searches from subIndex, just past the previous frame's data,
                        // so frames are consumed in order.
                        foundData = FindHOBOTalkMessage(((CommandResponse)commandResponse).ResponseData, subIndex, ref index, ref src, ref dst, ref htLength);

                        if (foundData)
                        {
                            if (((CommandResponse)commandResponse).ResponseData[index + (int)HT_DATA_INDEX] == (byte)HoboTalk.HTDataType.GetData) //weve found more data
                            {
                                // Data starts after the 7-byte frame header and the 5-byte GetData
                                // header, so the payload is htLength minus 5.
                                subIndex = index + (int)HT_DATA_INDEX + (int)HT_GET_DATA_MULTI_HEADER_SIZE; //move the marker to the number of data bytes in the string
                                if (htLength < HT_GET_DATA_MULTI_HEADER_SIZE)
                                {
                                    foundData = false;
                                }
                                else
                                {
                                    var length = htLength - HT_GET_DATA_MULTI_HEADER_SIZE; //decrease the number of data bytes by the number in the GetData header
                                    // Bounds are checked before copying so a short or oversized
                                    // frame ends the loop instead of throwing.
                                    if ((long)subIndex + length > ((CommandResponse)commandResponse).ResponseData.Length
                                        || (long)bytesRead + length > readBuffer.Length)
                                    {
                                        foundData = false;
                                    }
                                    else
                                    {
                                        System.Array.Copy(((CommandResponse)commandResponse).ResponseData, subIndex, readBuffer, bytesRead, length);
                                        // The 2 skipped bytes are the trailing CR LF; the CRC is
                                        // not skipped, and the next search steps over it.
                                        subIndex += (int)length + 2; //skip the number of data bytes and the control characters <CR><LF>
                                        bytesRead += length;
                                    }
                                }
                            }
                            else if (((CommandResponse)commandResponse).ResponseData[index + (int)HT_DATA_INDEX] == (byte)HoboTalk.HTDataType.GetDataFin) //theres no more to be had
                            {
                                foundFinal = true;
                            }
                            else
                            {
                                foundData = false;
                            }
                        }
                    } while (foundData && !foundFinal && htLength > 0);

                    // Success depends only on the final marker; a shortfall in data leaves zero
                    // bytes at the end of the buffer.
                    if (foundFinal)
                    {
                        ResponseData = readBuffer;
                        _logger.Debug("Data From the command is " + System.BitConverter.ToString(ResponseData).Replace("-", ""));
                        return true;
                    }
                    response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    _logger.Error("Unable to read entire data message");
                    return false;
                }
            }
            catch (System.Exception e)
            {
                _logger.Error($"{CommandName} failed to process command results: " + e.Message);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Scans for the frame start tags, then checks a one-byte checksum: the sum of the four
        /// header bytes modulo 256.
        /// </summary>
        private bool FindHOBOTalkMessage(byte[] data, int startIndex, ref int foundIndex, ref uint source, ref uint dest, ref uint htLength)
        {
            var retVal = false;

            //we take the data buffer and look for the pattern of 0xC0 0xFD and a valid crc.
            //we are interested in the source and destination addresses, and the length

            for (var i = startIndex; i < data.Length - 7; i++) //the -7 is to be sure we have space for our checks without error
            {
                if (data[i] == (byte)HoboTalk.SpecialTags.BaseFrame && data[i + 1] == (byte)HoboTalk.SpecialTags.BaseCommandFrame) //found a match for the pattern
                {
                    uint crc = 0;
                    for (long j = i + 2; j < i + 2 + 4; j++)
                    {
                        crc += data[j];
                        crc &= 0xFF; //modulo 256
                    }

                    //check against the crc in the response
                    if (crc != data[i + 2 + 4])
                    {
                        // A checksum mismatch ends the whole search instead of trying the next
                        // position, so one bad frame fails the lookup.
                        break;
                    }

                    retVal = true;
                    foundIndex = i;
                    source = data[i + 2];
                    dest = data[i + 3];
                    // Length is big-endian: bytes 0x01 and 0x10 give 272.
                    htLength = ((uint)data[i + 4] << 8) + data[i + 5];
                    break;
                }
            }

            return retVal;
        }
    }
}
