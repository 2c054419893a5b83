// Device stand-in (MockBle): carries commands to a simulated USB logger and its replies back.
using System;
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
    /// Carries commands to a simulated USB logger and its replies back, the way the USB data
    /// stream does over the HID device: the command counts as sent, the logger's report (the
    /// payload after the report id) goes to the project's CommandResponse, the command processes
    /// the result, and a command that asks for an additional read is sent again until it asks no
    /// more. A logger that does not know the command does not acknowledge it.
    /// </summary>
    public class MockUsbDataStream : IDataStream
    {
        private readonly MockUsbScanner _scanner;
        private readonly ILogger _logger;

        /// <summary>
        /// MockDataStream's, so commands to every logger, BLE or USB, are sent one at a time, as
        /// CommandResponse parses one command at a time.
        /// </summary>
        private static readonly SemaphoreSlim sendSemaphoreSlim = MockDataStream.sendSemaphoreSlim;

        public MockUsbDataStream(MockUsbScanner scanner, ILogger logger)
        {
            _scanner = scanner;
            _logger = logger;
        }

        public async Task<ICommandResponse> ExecuteCommand(IDevice device, IDeviceCommand command, CancellationToken token)
        {
            var mockLogger = _scanner.Find(device.Properties.SerialNumber.Value);
            if (mockLogger == null || !mockLogger.IsConnected)
            {
                _logger.Debug($"MockUsbDataStream.ExecuteCommand: Command {command.CommandName} cancelled, mock USB logger not connected");
                return new CommandResponse(0) { CommandStatus = command.IsReponseExpected ? STATUS_CODES.STATUS_DEVICE_NOT_RESPONDING : STATUS_CODES.STATUS_OK };
            }
            return await ExecuteCommand(mockLogger, command, token);
        }

        /// <summary>
        /// Runs a command on a logger that is not (or not yet) connected as a device, as the basic
        /// information of a logger that was just plugged in is read.
        /// </summary>
        internal async Task<CommandResponse> ExecuteCommand(MockUsbLogger mockLogger, IDeviceCommand command, CancellationToken token)
        {
            await sendSemaphoreSlim.WaitAsync(token);
            try
            {
                var commandResponse = new CommandResponse(command.GetExpectedResponseSize()) { CommandStatus = STATUS_CODES.STATUS_DEVICE_NOT_RESPONDING };
                CommandResponse.CurrentCommand = command;
                var moreData = true;
                while (moreData)
                {
                    token.ThrowIfCancellationRequested();
                    var report = mockLogger.Answer(command);
                    _logger.Verbose($"MockUsbDataStream.ExecuteCommand: {command.CommandName} <{UtilityMethods.ByteArrayToHexString(command.CommandBytes)}> answered <{(report == null ? "nothing" : UtilityMethods.ByteArrayToHexString(report))}>");
                    if (report == null)
                    {
                        commandResponse.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                        break;
                    }

                    // The write went out, so the status starts as sent; the reply decides the rest.
                    commandResponse.CommandStatus = STATUS_CODES.STATUS_OK;
                    commandResponse.ProcessPacket(report, _logger);
                    command.ProcessCommandResults(commandResponse);
                    moreData = (command as IUsbCommand)?.AdditionalRead ?? false;
                }
                return commandResponse;
            }
            finally
            {
                sendSemaphoreSlim.Release();
            }
        }

        public Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always 0 on USB, where chunking follows the HID report size instead.
        /// </summary>
        public int GetMtu() { return 0; }
    }
}
