/*
 * Sends device commands as BLE GATT writes through a UWPBLEMediator and gathers the replies into a
 * CommandResponse. ExecuteCommand serializes commands with a static semaphore. It writes the
 * command bytes to the command characteristic, then the argument bytes to the argument
 * characteristic, split into MTU-sized chunks when they do not fit one packet. Incoming data
 * reaches OnProcessData, which the constructor installs as the mediator's ProcessDataAction and
 * which feeds each packet to the current CommandResponse. The CommandResponse property and the
 * cancellation flag are shared between the sending path and that callback, so only one command may
 * be in flight at a time.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;
using LorraVex.Common;
using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using Windows.Foundation;
using System.Diagnostics;

namespace LorraVex.UWP.BLE
{
    public class UWPBLEDataStream : IDataStream
    {
        private readonly ILogger _logger;
        private readonly UWPBLEMediator bleMediator;

        private static object TheNDSLock = new object();
        private Timer connectTimer;

        public TaskCompletionSource<STATUS_CODES> tcs;

        private bool IsGATTCallbackEstablished;
        public UWPBLEDataStream(UWPBLEMediator mediator, ILogger logger)
        {
            bleMediator = mediator;
            bleMediator.ProcessDataAction = OnProcessData;
            _logger = logger;
        }

        private bool isCancellationRequested;
        /// <summary>
        /// Static, so commands from every instance of this class are sent strictly one after
        /// another; ExecuteCommand holds it from before its first write until it returns or throws.
        /// </summary>
        private static SemaphoreSlim sendSemaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Replaced at the start of each command; OnProcessData writes incoming packets into
        /// whichever response is current.
        /// </summary>
        public CommandResponse CommandResponse { get; set; }

        public void EstablishGATTCallback()
        {
            bleMediator.OnsetCommandCharacteristic.ValueChanged += CharacteristicValueChanged;
            IsGATTCallbackEstablished = true;
        }

        public async Task<ICommandResponse> ExecuteCommand(IDevice device, IDeviceCommand outboundCommand, CancellationToken token)
        {

            await sendSemaphoreSlim.WaitAsync(token);   // Wait to up, block the command to be in sequence
            try
            {
                // Cleared for each new command so a cancellation from the previous one does not
                // keep OnProcessData returning true.
                isCancellationRequested = false;
                // Double check that device is not disconnected
                if (!device.IsConnected)
                {
                    _logger.Debug($"SendCommand: Command {outboundCommand.CommandName} Cancelling because device no more connected");
                    return new CommandResponse(0) { CommandStatus = outboundCommand.IsReponseExpected ? STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST : STATUS_CODES.STATUS_OK };
                }
                // A command that expects a reply starts with connection lost status, one that does
                // not starts with OK; the buffer size comes from the command's expected response
                // size.
                CommandResponse = new CommandResponse(outboundCommand.GetExpectedResponseSize()) { CommandStatus = outboundCommand.IsReponseExpected ? STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST : STATUS_CODES.STATUS_OK };
                (bool commandResultExpected, bool argumentResultExpected) = GetIfResultExpected(outboundCommand);

                bool isCommandSent = false;
                Task<(bool success, byte[] resultBytes)> argumentTask = null;


                // Command bytes go first; the reply flag passed here is false whenever arguments
                // follow, so the reply is awaited on the argument write instead.
                if (outboundCommand.CommandBytes != null && outboundCommand.CommandBytes.Length > 0)
                {
                    // In this case the result task is the Command Task: Command result and Argument result have to maps to the same CommandResult
                    argumentTask = SendCommand(outboundCommand, commandResultExpected, (int)outboundCommand.CommandTimeOut, token);
                    await argumentTask;
                    isCommandSent = true;
                }

                token.ThrowIfCancellationRequested();
                // Arguments are sent only if there were no command bytes or the command write
                // succeeded; reading Result does not block because the task was awaited above.
                if (outboundCommand.ArgumentBytes != null && outboundCommand.ArgumentBytes.Length > 0 && (argumentTask == null || argumentTask.Result.success))
                {
                    if (isCommandSent)
                    {
                        // Add breathing in between the 2 bluetooth packet of Commands and Arguments
                        // to keep the device in sync
                        await Task.Delay(50);
                    }

                    // argumentTask now holds the argument write, so the check below judges the
                    // last write that ran.
                    argumentTask = SendArguments(outboundCommand, argumentResultExpected, (int)outboundCommand.CommandTimeOut, token);
                }
                // A write that fails all its attempts is reported as not sent; a command that
                // expects a reply keeps the connection lost status it started with.
                if (argumentTask != null && !(await argumentTask).success && !outboundCommand.IsReponseExpected)
                    CommandResponse.CommandStatus = STATUS_CODES.STATUS_CANNOT_SEND_COMMAND;

                // A timed out response is returned without ProcessCommandResults being called.
                if (CommandResponse.CommandStatus != STATUS_CODES.STATUS_COMMAND_TIMED_OUT)
                    outboundCommand.ProcessCommandResults(CommandResponse);

                _logger.Verbose($"UWPBLEDataStream.SendCommand: {outboundCommand.CommandName}, task result = {CommandResponse.CommandStatus}, data response = {UtilityMethods.ByteArrayToHexString(CommandResponse.ResponseData)}");
                return CommandResponse;
            }
            catch (OperationCanceledException)
            {
                // this means that the user cancelled
                isCancellationRequested = true;
                throw;
            }
            finally
            {
                sendSemaphoreSlim.Release();
            }
        }

        async Task<(bool success, byte[] resultBytes)> SendCommand(IDeviceCommand outboundCommand, bool isCommandResultExpected, int commandTimeOut, CancellationToken token)
        {
            // The cast supplies the characteristic ids; CurrentCommand is set on the shared
            // response before the write.
            var myCommand = (IBleCommand)outboundCommand;
            CommandResponse.CurrentCommand = outboundCommand;
            _logger.Debug($"SendCommand: Command {myCommand.CommandName}, command <{UtilityMethods.ByteArrayToHexString(myCommand.CommandBytes)}>, " +
                $"Service: <{myCommand.BLECharacteristic.ServiceId}>, Characteristic: <{myCommand.BLECharacteristic.CommandCharacteristicId}>");
            
            return await WriteCharacteristics(myCommand.CommandName, myCommand.BLECharacteristic.CommandCharacteristicId, outboundCommand.GetExpectedResponseSize(), myCommand.CommandBytes, isCommandResultExpected, commandTimeOut, false);
        }

        async Task<(bool success, byte[] resultBytes)> SendArguments(IDeviceCommand outboundCommand, bool isArgumentResultExpected, int timeOut, CancellationToken token)
        {
            var myCommand = (IBleCommand)outboundCommand;
            CommandResponse.CurrentCommand = outboundCommand;
            // Construct a task that will be immediately updated 
            Task<(bool success, byte[] resultBytes)> argumentTask = null;
            // The MTU reported by the mediator is used as the largest argument payload per write.
            var packetByteCount = bleMediator.GetMtu();
            _logger.Debug($"Packet Count set is {packetByteCount}");
            // Arguments that fit one packet go out in a single write.
            if(myCommand.ArgumentBytes.Length <= packetByteCount)
            {
                _logger.Debug($"SendArguments: Command {myCommand.CommandName}, arguments <{UtilityMethods.ByteArrayToHexString(myCommand.ArgumentBytes)}>, " +
                $"Service: <{myCommand.BLECharacteristic.ServiceId}>, Characteristic: <{myCommand.BLECharacteristic.ArgumentCharacteristicId}>");
                return await WriteCharacteristics(myCommand.CommandName, myCommand.BLECharacteristic.ArgumentCharacteristicId, outboundCommand.GetExpectedResponseSize(), myCommand.ArgumentBytes, isArgumentResultExpected, timeOut, true);
            }
            else
            {
                _logger.Debug($"SendArguments: Command {myCommand.CommandName}, Argument Chunk <{UtilityMethods.ByteArrayToHexString(myCommand.ArgumentBytes)}>, " +
                         $"Service: <{myCommand.BLECharacteristic.ServiceId}>, Characteristic: <{myCommand.BLECharacteristic.ArgumentCharacteristicId}>");

                var argumentSubChunk = packetByteCount;     // Restore back to original size assigned or MTU whichever is smaller
                var isLastPacket = false;               // whether the parameter  is going to be sent in the last packet or not
                var isResultExpected = false;
                for (int imageSubChunk = 0; imageSubChunk < myCommand.ArgumentBytes.Length;)
                {
                    // This branch is reached only when the arguments are longer than the MTU, so
                    // the chunk size always equals the MTU; Take shortens the last chunk to what
                    // is left.
                    argumentSubChunk = Math.Min(myCommand.ArgumentBytes.Length - 1, packetByteCount);
                    var packet = myCommand.ArgumentBytes.Skip(imageSubChunk).Take(argumentSubChunk).ToArray();

                    // Example: 50 argument bytes with an MTU of 20 give offsets 0, 20 and 40. Only
                    // at 40 does 40 + 20 reach 50, so the third packet of 10 bytes is the last one
                    // and the only one that carries the reply flag.
                    if ((imageSubChunk + packetByteCount) >= myCommand.ArgumentBytes.Length)
                        isLastPacket = true;

                    isResultExpected = isLastPacket ? isArgumentResultExpected : false;
                    _logger.Debug($"SendArguments: [imageChunk Size {myCommand.ArgumentBytes.Length}, imageSubChunk #{imageSubChunk}] isResultExtected {isResultExpected} arguments <{UtilityMethods.ByteArrayToHexString(packet)}>, " +
                                 $"Service: <{myCommand.BLECharacteristic.ServiceId}>, Characteristic: <{myCommand.BLECharacteristic.ArgumentCharacteristicId}> ");

                    // Each chunk write completes before the next starts; a failed chunk ends the
                    // transfer, otherwise the last task is returned.
                    argumentTask = WriteCharacteristics(myCommand.CommandName, myCommand.BLECharacteristic.ArgumentCharacteristicId, outboundCommand.GetExpectedResponseSize(), packet, isResultExpected, timeOut, true);
                    var chunkResult = await argumentTask;
                    if (!chunkResult.success)
                        return chunkResult;

                    // Commands that ask for it get a 50 ms pause after every chunk, including the
                    // last.
                    if (myCommand.ArgumentsNeedsDelay)
                    {
                        // Add breathing in between the 2 bluetooth packet
                        // to keep the device in sync
                        await Task.Delay(50);
                    }

                    imageSubChunk += packetByteCount;
                }
            }
            // Returns the result of the last chunk written, which has already completed.
            return await argumentTask;
        }

        (bool, bool) GetIfResultExpected(IDeviceCommand deviceCommand)
        {
            // When arguments are present the reply is expected on the argument write and never on
            // the command write; with no arguments the command write carries the command's own
            // reply flag. Example: a command with arguments that expects a reply yields (false,
            // true).
            var argumentResultExpected = false;
            var commandResultExpected = deviceCommand.IsReponseExpected;
            if ((deviceCommand as DeviceCommand).ArgumentBytes != null && (deviceCommand as DeviceCommand).ArgumentBytes.Length > 0)
            {
                commandResultExpected = false;
                argumentResultExpected = deviceCommand.IsReponseExpected; // If Arguments sent, check if results expected
            }

            return (commandResultExpected, argumentResultExpected);
        }

        /// <summary>
        /// Looks up the GATT characteristic once, then tries the write up to five times. It pauses
        /// 20 ms after a write that reports failure and 500 ms after one that throws. The first
        /// success is returned as is; after five failures it returns (false, null).
        /// </summary>
        protected virtual async Task<(bool success, byte[] resultBytes)> WriteCharacteristics(string commandName, string characteristic, int dataSizeNeeded, byte[] bytesToWrite, bool isResultExpected, int timeOut, bool isArguments)
        {
            var gattCharacteristics = bleMediator.GetCharacteristics(characteristic);
            for (int retry = 0; retry < 5; retry++)
            {
                try
                {
                    var result = await bleMediator.WriteCharacteristics(gattCharacteristics, bytesToWrite, isResultExpected, timeOut);

                    if (result.success == true)
                        return result;
                    else await Task.Delay(20);
                   
                }
                catch (Exception e)
                {
                    _logger.Error($"UWPNateiveDataStream : WriteCharacteristic => {commandName}, {e.ToString()}");
                    await Task.Delay(500);
                }
            }
            return (false, null);
        }

        /// <summary>
        /// Returns true when the packet produced a status other than OK or when the current command
        /// was cancelled. It also returns true when no response is current, since the null status
        /// then compares unequal to OK. Otherwise it returns the done flag from ProcessPacket.
        /// </summary>
        protected virtual bool OnProcessData(byte[] data)
        {
            var result = CommandResponse?.ProcessPacket(data, _logger);

            if (result?.commandStatusCode != STATUS_CODES.STATUS_OK)
                return true;

            if (isCancellationRequested)
                return true;

            return result == null ? false : result.Value.done;
        }

        /// <summary>
        /// Runs on the thread pool. RSSI comes from the device object; any other property is read
        /// as a string from the characteristic looked up by the enum value's name and parsed into
        /// T. Int64 is parsed as a double and converted by Convert.ChangeType. A failed read, a
        /// parse error or a conversion error ends with 0 converted to T.
        /// </summary>
        public virtual Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty)
        {
            return Task.Run(async () =>
            {
                try
                {
                    if (rawProperty == DeviceRawProperty.RSSI)
                    {
                        return (T)Convert.ChangeType(device.Rssi, typeof(T));
                    }

                    var result = await bleMediator.ReadStringValue(bleMediator.GetCharacteristics(rawProperty.ToString()));
                    if (result.status)
                    {
                        var strValue = result.strValue;
                        object resultVariable = "";

                        if (typeof(T).Equals(typeof(float)))
                        {
                            resultVariable = float.Parse(strValue);
                        }
                        else if (typeof(T).Equals(typeof(Int16)))
                        {
                            resultVariable = Int16.Parse(strValue);
                        }
                        else if (typeof(T).Equals(typeof(UInt16)))
                        {
                            resultVariable = UInt16.Parse(strValue);
                        }
                        else if (typeof(T).Equals(typeof(int)) || typeof(T).Equals(typeof(Int32)))
                        {
                            resultVariable = Int32.Parse(strValue);
                        }
                        else if (typeof(T).Equals(typeof(double)) || typeof(T).Equals(typeof(Int64)))
                        {
                            resultVariable = double.Parse(strValue);
                        }
                        else if (typeof(T).Equals(typeof(string)))
                        {
                            resultVariable = strValue;
                        }

                        return (T)Convert.ChangeType(resultVariable, typeof(T));
                    }
                }
                catch (Exception e)
                {
                    _logger.Error($"UWPNateiveDataStream : GetDeviceRawProperty => {rawProperty}, {e.ToString()}");
                }

                return (T)Convert.ChangeType(0, typeof(T));
            });
        }

        public int GetMtu()
        {
            return bleMediator.GetMtu();
        }

        private void CharacteristicValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            var reader = DataReader.FromBuffer(args.CharacteristicValue);
            reader.ByteOrder = ByteOrder.LittleEndian;
            var bytes = new byte[reader.UnconsumedBufferLength];
            reader.ReadBytes(bytes);
        }

    }
}
