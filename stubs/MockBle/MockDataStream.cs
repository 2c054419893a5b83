// Device stand-in (MockBle): carries commands to a simulated logger and its replies back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;

namespace MockBle
{
    /// <summary>
    /// Carries commands to a simulated logger and its replies back, the way a native data stream
    /// does: the logger answers the command's bytes, the answer is cut into the packets that the
    /// transport delivers, and the project's CommandResponse parses them before the command
    /// processes the result.
    /// </summary>
    public class MockDataStream : IDataStream
    {
        /// <summary>
        /// Payload bytes of one BLE packet after the protocol overhead.
        /// </summary>
        private const int PacketSize = 20;

        private readonly MockLoggerStore _loggers;
        private readonly ILogger _logger;

        /// <summary>
        /// Static and shared with MockUsbDataStream, so commands to every logger, BLE or USB, are
        /// sent one at a time, as CommandResponse parses one command at a time.
        /// </summary>
        internal static readonly SemaphoreSlim sendSemaphoreSlim = new SemaphoreSlim(1, 1);

        public MockDataStream(MockLoggerStore loggers, ILogger logger)
        {
            _loggers = loggers;
            _logger = logger;
        }

        public async Task<ICommandResponse> ExecuteCommand(IDevice device, IDeviceCommand command, CancellationToken token)
        {
            await sendSemaphoreSlim.WaitAsync(token);
            try
            {
                var mockLogger = _loggers.Find(device);
                if (mockLogger == null || !mockLogger.IsConnected)
                {
                    _logger.Debug($"MockDataStream.ExecuteCommand: Command {command.CommandName} cancelled, mock logger not connected");
                    return new CommandResponse(0) { CommandStatus = command.IsReponseExpected ? STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST : STATUS_CODES.STATUS_OK };
                }

                // Like a native stream, the status stays connection lost until a reply is parsed.
                var commandResponse = new CommandResponse(command.GetExpectedResponseSize()) { CommandStatus = command.IsReponseExpected ? STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST : STATUS_CODES.STATUS_OK };
                CommandResponse.CurrentCommand = command;

                var answer = mockLogger.Answer(command);
                _logger.Verbose($"MockDataStream.ExecuteCommand: {command.CommandName} <{UtilityMethods.ByteArrayToHexString(command.CommandBytes)}> answered {answer.Status}");

                if (command.IsReponseExpected)
                {
                    foreach (var packet in (command is IBleCommand) ? BlePackets(command, answer.Status, answer.Payload) : UsbPackets(command, answer.Status, answer.Payload))
                    {
                        token.ThrowIfCancellationRequested();
                        var result = commandResponse.ProcessPacket(packet, _logger);
                        if (result.CommandStatus != STATUS_CODES.STATUS_OK || result.IsResponseProcessingCompleted)
                            break;
                    }
                }

                if (commandResponse.CommandStatus != STATUS_CODES.STATUS_COMMAND_TIMED_OUT)
                    command.ProcessCommandResults(commandResponse);

                return commandResponse;
            }
            finally
            {
                sendSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// RSSI comes from the device, as the native streams give it; the mock characteristics hold
        /// no other raw property, so those read 0.
        /// </summary>
        public Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty)
        {
            try
            {
                if (rawProperty == DeviceRawProperty.RSSI)
                {
                    return Task.FromResult((T)Convert.ChangeType(unchecked((ushort)device.Rssi), typeof(T)));
                }
            }
            catch (Exception e)
            {
                _logger.Error($"MockDataStream : GetDeviceRawProperty => {rawProperty}, {e}");
            }
            return Task.FromResult((T)Convert.ChangeType(0, typeof(T)));
        }

        public int GetMtu()
        {
            return PacketSize;
        }

        /// <summary>
        /// The logger's BLE reply as CommandResponse reads it. A payload that fits one packet goes
        /// as [1, 1, length, command, sub-command, status, payload]; for the launch and sensor
        /// commands (6, 7) the status takes the sub-command's place, and the data read (10) marks
        /// success with 1 there. A longer payload goes as a first packet [1, count, 0, command,
        /// status, payload…], middle packets [sequence, payload…] and a last packet [count,
        /// length, payload…].
        /// </summary>
        private static IEnumerable<byte[]> BlePackets(IDeviceCommand command, STATUS_CODES status, byte[] payload)
        {
            payload ??= new byte[0];
            var commandByte = command.CommandByte;
            var succeeded = status == STATUS_CODES.STATUS_OK;

            // Bootloader replies are read by their first bytes: the secure bootloader answers
            // [0x60, request, result] (result 1 is success), the checksum with its offset and CRC
            // after that; the radio bootloader answers [0x10, request, result] (result 1 is
            // success, 6 failed) and acknowledges image packets with the number of bytes received
            // [0x11, count…]; the program bootloader answers with the number of the step it did.
            switch (command)
            {
                case CommandRADIOV2DFUSTART:
                case CommandDFUINITPKTCOMPLETE:
                case CommandDFUVALIDATE:
                    yield return new byte[] { 0x10, commandByte, (byte)(succeeded ? 1 : 6) };
                    yield break;
                case CommandDFUWRITE:
                    yield return new byte[] { 0x11 }.Concat(payload).ToArray();
                    yield break;
                case CommandSECURECALCCHECKSUM:
                    yield return new byte[] { 0x60, 3, (byte)(succeeded ? 1 : 0) }.Concat(payload).ToArray();
                    yield break;
                case CommandSECUREDFUCREATE:
                case CommandSECUREEXECUTE:
                case CommandSECURESELECT:
                case CommandSECURESETPRN:
                case CommandSECUREWRITE:
                    yield return new byte[] { 0x60, commandByte, (byte)(succeeded ? 1 : 0) }.Concat(payload).ToArray();
                    yield break;
                case CommandPDFUQUERYDEVICE:
                    yield return new byte[] { (byte)(succeeded ? 2 : 0) }.Concat(payload).ToArray();
                    yield break;
                case CommandPDFUPROGCOMPLETE:
                    yield return new byte[] { (byte)(succeeded ? 6 : 0) };
                    yield break;
                case CommandPDFUVERIFYPROGRAM:
                    yield return new byte[] { (byte)(succeeded ? 7 : 0) };
                    yield break;
            }

            if (payload.Length <= PacketSize - 6)
            {
                var packet = new byte[6 + payload.Length];
                packet[0] = 1;
                packet[1] = 1;
                packet[2] = (byte)payload.Length;
                packet[3] = commandByte;
                switch (commandByte)
                {
                    case 6:
                    case 7:
                        packet = packet.Take(5 + payload.Length).ToArray();
                        packet[4] = (byte)status;
                        Array.Copy(payload, 0, packet, 5, payload.Length);
                        yield return packet;
                        yield break;
                    case 10:
                        packet[4] = (byte)(status == STATUS_CODES.STATUS_OK ? 1 : 0);
                        packet[5] = (byte)status;
                        break;
                    default:
                        packet[4] = command.SubCommandByte;
                        packet[5] = (byte)status;
                        break;
                }
                Array.Copy(payload, 0, packet, 6, payload.Length);
                yield return packet;
                yield break;
            }

            // First packet carries PacketSize - 5 bytes, middle ones PacketSize - 1, the last one
            // PacketSize - 2 (possibly none).
            var chunks = new List<byte[]>();
            var offset = Math.Min(PacketSize - 5, payload.Length);
            chunks.Add(payload.Take(offset).ToArray());
            while (payload.Length - offset > PacketSize - 2)
            {
                chunks.Add(payload.Skip(offset).Take(PacketSize - 1).ToArray());
                offset += PacketSize - 1;
            }
            var lastChunk = payload.Skip(offset).ToArray();
            var packetCount = (byte)(chunks.Count + 1);

            yield return new byte[] { 1, packetCount, 0, commandByte, (byte)status }.Concat(chunks[0]).ToArray();
            for (int i = 1; i < chunks.Count; i++)
            {
                yield return new byte[] { (byte)(i + 1) }.Concat(chunks[i]).ToArray();
            }
            yield return new byte[] { packetCount, (byte)lastChunk.Length }.Concat(lastChunk).ToArray();
        }

        /// <summary>
        /// The logger's USB reply as CommandResponse reads it: the first byte 1 acknowledges, the
        /// next two echo the command and sub-command, the payload follows. A failed command is not
        /// acknowledged.
        /// </summary>
        private static IEnumerable<byte[]> UsbPackets(IDeviceCommand command, STATUS_CODES status, byte[] payload)
        {
            payload ??= new byte[0];
            if (status != STATUS_CODES.STATUS_OK)
            {
                yield return new byte[] { 0, 0, 0 };
                yield break;
            }
            yield return new byte[] { 1, command.CommandByte, command.SubCommandByte }.Concat(payload).ToArray();
        }
    }
}
