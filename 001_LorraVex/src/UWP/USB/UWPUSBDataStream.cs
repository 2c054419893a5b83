/*
 * Sends a device command over a USB HID link and gathers its reply into a shared CommandResponse.
 * A public or internal ExecuteCommand takes a one-slot semaphore and calls ExecuteCommandAsync,
 * which builds a fresh CommandResponse, sends through SendCommand and loops while the command asks
 * for more reads. SendCommand hands the mediator a static ManualResetEventSlim, blocks until the
 * mediator signals that enough data has arrived, then reads the assembled bytes. The event is
 * reset after each read and on release, so the next command starts unsignalled.
 */
#nullable enable
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using LorraVex.UWP.USB;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.ViewManagement;
using LorraVex.Commands.HoboTalkCommands;
using LorraVex.Devices.Read;
using LorraVex.Utilities.Startup_Protocols;

namespace LorraVex.UWP.USB
{
    /// <summary>
    /// Data stream is the layer that converts your request to commands that will eventually communicate with the device
    /// and get the response back
    /// </summary>
    internal class UWPUSBDataStream : IDataStream
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Replaced on every ExecuteCommandAsync run, written to by SendCommand, and returned by
        /// both ExecuteCommand overloads after the semaphore is released.
        /// </summary>
        public CommandResponse? CommandResponse { get; set; }
        private readonly UWPUSBMediator _uwpUsbMediator;
        /// <summary>
        /// Static, so one event is shared by every instance; the mediator sets it from its
        /// input-report handler once the expected byte count or end marker has arrived.
        /// </summary>
        private static ManualResetEventSlim _dataAvailableEvent = new ManualResetEventSlim(false); // Initialize as not signaled
        /// <summary>
        /// Capacity 1 lets only one command per instance run through ExecuteCommandAsync at a time.
        /// </summary>
        private readonly SemaphoreSlim _sendSemaphoreSlim;

        public UWPUSBDataStream(UWPUSBMediator uwpUsbMediator, ILogger logger)
        {
            _uwpUsbMediator = uwpUsbMediator;
            _logger = logger;
            _sendSemaphoreSlim = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Every packet is passed to ProcessPacket and, unless the status is
        /// STATUS_COMMAND_TIMED_OUT, to the command's own ProcessCommandResults. The loop then runs
        /// again for as long as AdditionalRead stays true.
        /// </summary>
        private async Task ExecuteCommandAsync(IDeviceCommand command, CancellationToken token)
        {
            // The status starts as not responding and is only overwritten once a send result is in
            // hand.
            CommandResponse = new CommandResponse(command.GetExpectedResponseSize())
            {
                
                CommandStatus = STATUS_CODES.STATUS_DEVICE_NOT_RESPONDING
            };

            bool moreData = true;
            (bool writeStatus, byte[] responseData) = await SendCommand(command, token);
            while (moreData)
            {
                // The send outcome sets the status first, and ProcessPacket can then change it, so
                // the checks below see the packet's verdict.
                CommandResponse.CommandStatus = writeStatus ? STATUS_CODES.STATUS_OK : STATUS_CODES.STATUS_CANNOT_SEND_COMMAND;
                CommandResponse.ProcessPacket(responseData, _logger);
                
                if (CommandResponse.CommandStatus == STATUS_CODES.STATUS_UNEXPECTED_HOBOTALK_RESPONSE)
                {
                    _logger.Error($"_sendSemaphoreSlim failure unexpected response {CommandResponse.HoboTalkPacket!.SourceAddress},{(byte)CommandResponse.HoboTalkPacket!.Command}");
                }
                if (CommandResponse.CommandStatus != STATUS_CODES.STATUS_COMMAND_TIMED_OUT)
                {
                    command.ProcessCommandResults(CommandResponse);
                }

                // The command itself decides whether another chunk of reply follows, which lets
                // multi-part responses reuse this same CommandResponse.
                moreData = (command as IUsbCommand).AdditionalRead;
                if (moreData)
                {
                    // HoboTalk commands only read again. Other commands go back through
                    // SendCommand, which uses readOnly just in its log line, so their command
                    // bytes are written again before the read.
                    if(command is HoboTalkUsbCommand)
                    {
                        try
                        {
                            byte[] bytesRead = await _uwpUsbMediator.ReadAsync(token, command.GetExpectedResponseSize(), command).ConfigureAwait(false);
                            _logger.Debug($"Additional read for command: Command {command.CommandName} completed successfully. Data Sent => {UtilityMethods.ByteArrayToSpacedHexString(bytesRead)}");
                            _dataAvailableEvent.Reset();
                            (writeStatus,responseData) = (true, bytesRead);
                        }
                        catch (Exception ex)
                        {
                            _dataAvailableEvent.Reset();
                            _logger.Error($"Exception occured while executing additional read for command {command.CommandName}: {ex}");
                            (writeStatus, responseData) = (false, Array.Empty<byte>());
                        }
                    }
                    else
                    {
                        (writeStatus, responseData) = await SendCommand(command, token, true);
                    }
                }
            }
        }

        /// <summary>
        /// Allows a command to be executed that isn't specific to a device. An example would be a hid device command
        /// that allows the windows hid devices to be enumerated
        /// </summary>
        /// <param name="command"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        internal async Task<ICommandResponse> ExecuteCommand(IDeviceCommand command, CancellationToken token)
        {
            await _sendSemaphoreSlim.WaitAsync(token);
            _logger.Debug($"Aquire _sendSemaphoreSlim {command.CommandByte},{command.SubCommandByte}");
            try
            {
                // A 500 ms timer races the first run; if the timer finishes first,
                // ExecuteCommandAsync is started a second time.
                Task delayTask = Task.Delay(500, token);

                // Execute the command asynchronously or A check to find the hanging of device response
                if (await Task.WhenAny(ExecuteCommandAsync(command, token), delayTask) == delayTask)
                {
                    _logger.Debug($"Execute command Timeout. Retrying {command.CommandName}: {command.CommandByte} {command.SubCommandByte}");
                    // The retry runs under the semaphore this call already holds. The first
                    // ExecuteCommandAsync is not cancelled and keeps running alongside.
                    await ExecuteCommandAsync(command, token);
                }
            }
            catch (OperationCanceledException ex)
            {
                _logger.Error($"Operation Cancelled Exception: {ex.Message}, Current Command: {command.CommandName}");
                throw;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception occured while executing command {command.CommandName}: {e.Message}");
                throw;
            }
            finally
            {
                _logger.Debug($"Release _sendSemaphoreSlim {command.CommandByte},{command.SubCommandByte}");
                _sendSemaphoreSlim.Release();
                // Resetting here leaves the shared event unsignalled even if a late report set it
                // after the last read.
                _dataAvailableEvent.Reset();
            }
            // Returns whatever CommandResponse holds at this point, which is the instance created
            // by the most recent ExecuteCommandAsync run.
            return CommandResponse;
        }

        /// <summary>
        /// Execute on sepcific Hid device
        /// </summary>
        /// <param name="device"></param>
        /// <param name="command"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<ICommandResponse> ExecuteCommand(IDevice device, IDeviceCommand command, CancellationToken token)
        {
            await _sendSemaphoreSlim.WaitAsync(token);
            _logger.Debug($"Aquire _sendSemaphoreSlim {command.CommandByte},{command.SubCommandByte}");
            try
            {
                // When the device is disconnected, a status-only response is returned without
                // touching the CommandResponse property. Commands that expect no reply report
                // STATUS_OK and the rest report not responding.
                if (!device.IsConnected)
                {
                    _logger.Debug($"SendCommand: Command {command.CommandName} Cancelling because device no more connected");
                    return new CommandResponse(0)
                    {
                        CommandStatus = command.IsReponseExpected ? STATUS_CODES.STATUS_DEVICE_NOT_RESPONDING : STATUS_CODES.STATUS_OK
                    };
                }
                /* Execute the command asynchronously*/
                await ExecuteCommandAsync(command, token);
            }
            catch (OperationCanceledException ex)
            {
                _logger.Error($"Operation Cancelled Exception: {ex.Message}, Current Command: {command.CommandName}");
                throw;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception occured while executing command {command.CommandName}: {e}");
                throw;
            }
            finally
            {
                _logger.Debug($"Release _sendSemaphoreSlim {command.CommandByte},{command.SubCommandByte}");
                _sendSemaphoreSlim.Release();
            }
            // Unlike the internal overload, this path has no timeout race and does not reset the
            // shared event in finally.
            return CommandResponse;
        }

        /// <summary>
        /// Returns (true, bytes) once a write and read complete, or (false, empty array) on any
        /// exception; ExecuteCommandAsync turns false into STATUS_CANNOT_SEND_COMMAND. Both
        /// branches write, wait and read in the same way and differ only in what they log.
        /// </summary>
        private async Task<(bool writeStatus, byte[] data)> SendCommand(IDeviceCommand outboundCommand, CancellationToken token, bool readOnly = false)
        {
            CommandResponse.CurrentCommand = outboundCommand;
            _logger.Debug($"SendCommand: Command {outboundCommand.CommandName}, readOnly {readOnly}, command <{UtilityMethods.ByteArrayToSpacedHexString(outboundCommand.CommandBytes)}>");

            try
            {
                // The mediator's DataReceived checks CurrentCommand for CommandHTDataRead, so it
                // must be set before the write triggers any reply.
                _uwpUsbMediator.CurrentCommand = outboundCommand;

                if (outboundCommand is HoboTalkUsbCommand)
                {
                    await _uwpUsbMediator.WriteAsync(outboundCommand.CommandBytes, _dataAvailableEvent, outboundCommand.GetExpectedResponseSize(), token, outboundCommand is HoboTalkUsbCommand).ConfigureAwait(false);
                    // Blocks the calling thread until the mediator sets the event. A cancelled
                    // token throws OperationCanceledException, which the catch below turns into a
                    // false result.
                    _dataAvailableEvent.Wait(token);
                    byte[] bytesRead = await _uwpUsbMediator.ReadAsync(token, outboundCommand.GetExpectedResponseSize(), outboundCommand).ConfigureAwait(false);
                    _logger.Debug($"SendCommand: Command {outboundCommand.CommandName} completed successfully. Data Sent => {UtilityMethods.ByteArrayToSpacedHexString(bytesRead)}");
                    _dataAvailableEvent.Reset();
                    return (true, bytesRead);
                }
                else
                {
                    await _uwpUsbMediator.WriteAsync(outboundCommand.CommandBytes, _dataAvailableEvent, outboundCommand.GetExpectedResponseSize(), token, outboundCommand is HoboTalkUsbCommand).ConfigureAwait(false);
                    _dataAvailableEvent.Wait(token);
                    byte[] bytesRead = await _uwpUsbMediator.ReadAsync(token, outboundCommand.GetExpectedResponseSize(), outboundCommand).ConfigureAwait(false);
                    _logger.Debug($"SendCommand: Command {outboundCommand.CommandName} completed successfully");
                    _dataAvailableEvent.Reset();
                    return (true, bytesRead);

                }
            }
            catch (Exception ex)
            {
                // Resetting on failure stops a signal left over from this attempt from releasing
                // the next command's Wait early.
                _dataAvailableEvent.Reset();
                _logger.Error(ex.Message);
            }

            return (false, Array.Empty<byte>());
        }

        public Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports an MTU of 0 on this transport.
        /// </summary>
        public int GetMtu() { return 0; } // not needed for USB
    }
}
