/*
 * Asks an RX station over HoboTalk for its full configuration and works out which communication
 * module it carries. The constructor wraps a GetConfigCmd with GetAll set in a message block,
 * sends it as the argument, and sets AdditionalRead, the flag that more data is to be read. Each
 * call to ProcessCommandResults strips a two-byte header from one reply chunk and queues the rest.
 * When a chunk's flag byte is zero, the chunks are joined and parsed, and StationType is set from
 * the module types found.
 */
using Google.Protobuf;
using LorraVex.Common;
using LorraVex.Common.Utilities;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using System;
using System.Collections.Generic;

namespace LorraVex.Commands.HoboTalkCommands
{
    public class CommandHTGetConfigType : HoboTalkUsbCommand
    {
        public byte ResponseNumber { get; private set; }

        public RXStationType StationType { get; private set; }

        /// <summary>
        /// Holds payload chunks in arrival order. They persist across calls, so one instance serves
        /// one request.
        /// </summary>
        private readonly List<byte[]> _bufferQueue;

        /// <summary>
        /// Running sum of the queued chunk lengths, used to size the joined buffer.
        /// </summary>
        private int _totalLength;

        public CommandHTGetConfigType(ILogger logger, byte sourceAddress) : base(logger, 0x0B, 1)
        {
            _dataSizeNeeded = 120;

            _totalLength = 0;

            CommandName = nameof(CommandHTGetConfigType);
            DestinationAddress = 11;
            SourceAddress = sourceAddress;
            Command = HTCommand.GetSYSID;

            _bufferQueue = new List<byte[]>();

            StationType = RXStationType.None;

            var msg = new GetConfigCmd { GetAll = true };

            var block = MakeMessageBlock(msg, HoboTalk.Command.Types.CommandType.GetConfig, GetConfigCmd.Extensions.GetConfig);

            ArgumentBytes = block.ToByteArray();

            AdditionalRead = true;

            CommandBytes = InitializeCommandBytes();
        }


        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            try
            {
                var response = (CommandResponse)commandResponse;
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    var responseData = response.ResponseData;

                    if (responseData == null)
                    {
                        _logger.Debug($"HoboTalk GetConfigType returned no data.");
                        response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                        return false;
                    }

                    ResponseNumber = responseData[0];

                    // A nonzero second byte means more chunks follow, and the payload starts at
                    // byte 2. For example, chunks carrying 100 and 40 payload bytes give
                    // _totalLength 140 and a 140-byte joined buffer.
                    AdditionalRead = responseData[1] != 0;

                    var buf = new byte[responseData.Length - 2];

                    Array.Copy(responseData, 2, buf, 0, responseData.Length - 2);

                    _bufferQueue.Add(buf);

                    _totalLength += buf.Length;

                    if (!AdditionalRead)
                    {
                        var result = new byte[_totalLength];

                        var index = 0;

                        foreach (var b in _bufferQueue)
                        {
                            Array.Copy(b, 0, result, index, b.Length);
                            index += b.Length;
                        }

                        ParseProtoBuff(result);
                    }
                }
                else
                {
                    // A failed transfer clears AdditionalRead so the more-data flag no longer asks
                    // for another read.
                    AdditionalRead = false;
                    _logger.Debug($"HoboTalk GetConfigType returned status {response.CommandStatus}");
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error in HoboTalk get config type: " + e.Message + ",\n" + e.StackTrace);
            }

            return false;
        }


        private void ParseProtoBuff(byte[] buff)
        {
            MessageBlock block = ByteToProtoBuff(buff);
            // Modules of any type other than the three listed leave StationType unchanged, and if
            // several match, the last one in the list wins.
            foreach (var cfg in block.Config)
            {
                var info = cfg.Info.GetExtension(ModuleInfo.Extensions.Module);
                if (info != null)
                {
                    switch (info.Type)
                    {
                        case ModuleType.CellModem:
                            StationType = RXStationType.Cell;
                            break;
                        case ModuleType.EthernetModule:
                            StationType = RXStationType.Ethernet;
                            break;
                        case ModuleType.WifiModule:
                            StationType = RXStationType.Wifi;
                            break;
                    }
                }
            }
        }
    }
}
