/*
 * Owns one open HID device, writes command bytes to it, and assembles the input reports it sends
 * back into responses. Reports arrive on the HidDevice event, and DataReceived either completes
 * the single pending read or queues them. It also sets the caller's event once enough bytes are
 * queued. WriteAsync splits outgoing data into fixed-size chunks, and ReadAsync pulls chunks
 * through ReadChunckAsync, drops each report ID byte and stops at the size found in the reply
 * header. Opening and cleanup are reference-counted under a static semaphore, so repeated opens of
 * the same id share one device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Devices.HumanInterfaceDevice;
using Windows.Storage.Streams;
using Windows.UI.ViewManagement;
using Microsoft.AspNetCore.SignalR;
using LorraVex.Commands;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Commands.HoboTalkCommands;
using System.Net.NetworkInformation;
using System.Runtime;
using System.Runtime.InteropServices.WindowsRuntime;
using LorraVex.Devices.Connection;

namespace LorraVex.UWP.USB
{
    /// <summary>
    /// UWP HID Device helper
    /// </summary>
    internal class UWPUSBMediator
    {
        /// <summary>
        /// Static, so opening and cleanup are serialised across all mediator instances, not just
        /// this one.
        /// </summary>
        private static SemaphoreSlim hidSemaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Replaced in WriteAsync by the event the data stream passes in, so the signal reaches
        /// whichever caller last wrote.
        /// </summary>
        private ManualResetEventSlim _dataAvailableEvent = new ManualResetEventSlim(false); // Initialize as not signaled

        /// <summary>
        /// Holds reports that arrived while no read was waiting. Accesses lock on the queue object
        /// itself.
        /// </summary>
        private readonly Queue<byte[]> _readQueue;
        private readonly SemaphoreSlim _readLock;
        private readonly ILogger _logger;
        
        /// <summary>
        /// At most one read waits at a time because ReadChunckAsync holds _readLock while this is
        /// set.
        /// </summary>
        private TaskCompletionSource<byte[]>? _readChunkTaskCompletionSource;
        
        private HidDevice? _hidDevice;

        private string? currentHidDeviceId;

        /// <summary>
        /// Counts successful opens of currentHidDeviceId not yet matched by CleanUp; the device is
        /// only disposed when this reaches 0.
        /// </summary>
        int referenceCount = 0;

        public IDeviceCommand? CurrentCommand { get; set; }

        /// <summary>
        /// Set by each WriteAsync; 0 makes every incoming report set the data event.
        /// </summary>
        private int expectedResponseSize = 0;

        public UWPUSBMediator(ILogger logger)
        {
            _logger = logger;
            _readQueue = new Queue<byte[]>();
            _readLock = new SemaphoreSlim(1, 1);
        }

        internal async Task<bool> SetHidDeviceFromId(string id)
        {
            bool success = false;

            // By using the semaphore it should prevent multiple calls before a reasonable re-entrant has been reached
            await hidSemaphoreSlim.WaitAsync(CancellationToken.None);
            try
            {
                // A repeat request for the open id only adds a reference. This check runs inside the
                // semaphore.
                if (currentHidDeviceId == id)
                {
                    // The same id opened twice gives a count of 2, and two CleanUp calls are then
                    // needed to close it.
                    referenceCount++;
                    return true;
                }

                // If a different device is already open, this reports failure without opening the
                // requested id or changing the reference count.
                if (_hidDevice != null) return false;

                var hidDevice = await HidDevice.FromIdAsync(id, Windows.Storage.FileAccessMode.ReadWrite);
                _hidDevice = hidDevice;
                // If FromIdAsync yields null, _hidDevice stays null, success stays false, and a
                // later call can try again.
                if (_hidDevice != null)
                {
                    _logger.Debug($"Device Info : \n\t Id: {id}, \n\t UsagePage : {_hidDevice.UsagePage}, \n\t UsageId : {_hidDevice.UsageId}, \n\t Id: {_hidDevice.ProductId}, \n\t Vendor Id: {_hidDevice.VendorId}");
                    _logger.Information("Subscribed for event handler InputReportReceived");
                    _hidDevice.InputReportReceived += HidDeviceInputReportReceived;
                    currentHidDeviceId = id;
                    referenceCount = 1;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Failed to acquire HID device for device id {id}: {ex}");
            }
            finally { hidSemaphoreSlim.Release(); }

            return success;
        }

        /// <summary>
        /// The copy keeps the report ID at index 0, which ReadAsync later skips.
        /// </summary>
        private void HidDeviceInputReportReceived(HidDevice sender, HidInputReportReceivedEventArgs args)
        {
            using (var stream = args.Report.Data.AsStream())
            {
                var bytes = new byte[args.Report.Data.Length];
                stream.Read(bytes, 0, (int)args.Report.Data.Length);
                DataReceived(bytes);
            }
        }

        private IBuffer WriteTransForm(byte[] data, bool isHoboTalkCommand)
        {
            byte[] byteArray = UtilityMethods.InsertReportIdAtIndexZero(data);
            // HoboTalk data is sent whole with its report ID prefix. Other commands are cut to 9
            // bytes, meaning the report ID plus 8 data bytes.
            byteArray = isHoboTalkCommand ? byteArray : byteArray.Take(9).ToArray();
            return byteArray.AsBuffer();
        }

        private void DataReceived(byte[] bytesRead)
        {
            _logger.Information("Data received =>" + UtilityMethods.ByteArrayToSpacedHexString(bytesRead));
            lock (_readQueue)
            {
                // No active read
                var readSource = _readChunkTaskCompletionSource;
                // TrySetResult fails when the pending read was already completed or cancelled, so
                // the report is queued rather than lost.
                if (readSource == null || !readSource.TrySetResult(bytesRead))
                {
                    _readQueue.Enqueue(bytesRead);
                }

                // Reports handed straight to a waiting read are not in the queue, so only queued
                // bytes count toward expectedResponseSize. A data-read command also signals as
                // soon as this report carries the end marker.
                if(expectedResponseSize == 0 || ( expectedResponseSize != 0 && (_readQueue.Sum(b => b.Length) >= expectedResponseSize) || (CurrentCommand is CommandHTDataRead && FindEndOfDataMessage(bytesRead)) ) )
                {
                    _dataAvailableEvent.Set();
                }
            }
        }

        /// <summary>
        /// Sends data in HidWriteSize chunks, reusing one buffer. The expected size and the
        /// caller's event are stored first so the replies to this write are measured against them.
        /// </summary>
        internal async Task WriteAsync(byte[] data, ManualResetEventSlim manualResetEventSlim, int responseSize, CancellationToken cancellationToken, bool isHoboTalkCommand)
        {
            byte[] temp = new byte[HTConstants.HidWriteSize];
            int bytesWritten = 0;
            expectedResponseSize = responseSize;
            _dataAvailableEvent = manualResetEventSlim;
            while (bytesWritten < data.Length)
            {
                Array.Copy(data, bytesWritten, temp, 0, Math.Min(data.Length - bytesWritten, HTConstants.HidWriteSize));
                await WriteChunckAsync(temp, cancellationToken, isHoboTalkCommand);
                // The offset grows by a full chunk even after a short final chunk, so the loop
                // ends once it reaches or passes data.Length.
                bytesWritten += HTConstants.HidWriteSize;
            }

        }
        internal async Task WriteChunckAsync(byte[] data, CancellationToken cancellationToken, bool isHoboTalkCommand)
        {
            _logger.Information("Calling WriteChunckAsync");

            // clear any unread data
            if (_readQueue.Count > 0)
            {
                // Stale reports are dropped before writing so they cannot be read back as the
                // reply to this command.
                lock (_readQueue) _readQueue.Clear();
                _logger.Warning("Writing to device but data has already been received that has not been read. Clearing the _readQueue");
            }

            try
            {
                _logger.Information("Write Transform");
                IBuffer buffer = WriteTransForm(data, isHoboTalkCommand);

                uint bytesWritten = 0;
                // HoboTalk commands go out as output reports; others go as feature reports and are
                // skipped if no device is open.
                if (isHoboTalkCommand)
                {
                    var hidOutputReport = _hidDevice.CreateOutputReport();
                    hidOutputReport.Data = buffer;
                    bytesWritten = await _hidDevice.SendOutputReportAsync(hidOutputReport).AsTask(cancellationToken);
                    _logger.Information($"Data written succesfully {bytesWritten == hidOutputReport.Data.Length}");
                }
                else
                {
                    _logger.Information("Sending report??");
                    if (_hidDevice != null)
                    {
                        var hidFeatureReport = _hidDevice.CreateFeatureReport();
                        hidFeatureReport.Data = buffer;
                        _logger.Information("awaiting the operation");
                        bytesWritten = await _hidDevice.SendFeatureReportAsync(hidFeatureReport).AsTask(cancellationToken);
                        _logger.Information($"Data written succesfully {bytesWritten == hidFeatureReport.Data.Length}");
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception caught in WriteChunkAsync. {ex}");

                // The queue is cleared and the exception rethrown, so SendCommand's catch reports
                // the write as failed.
                _readQueue.Clear();
                throw;
            }
        }

        /// <summary>
        /// Reads the first chunk, works out how many payload bytes the reply needs, and keeps
        /// reading chunks until that many are collected. Any exception, including cancellation, is
        /// logged and null is returned.
        /// </summary>
        internal async Task<byte[]> ReadAsync(CancellationToken cancellationToken, int responseSize, IDeviceCommand command)
        {
            byte[] result = null;
            try
            {
                _logger.Information($"Calling {nameof(ReadAsync)} with response size {responseSize}");
                using (System.IO.MemoryStream mStream = new System.IO.MemoryStream())
                {
                    var bytes = await ReadChunckAsync(cancellationToken);
                    // Byte 0 of each report is the report ID, so a 65-byte report adds 64 bytes of
                    // reply data.
                    mStream.Write(bytes, 1, bytes.Length - 1); // Start the byte after the report Id

                    // For HoboTalk commands the target comes from the header in the first chunk.
                    // For example, a payload length of 20 gives 29 bytes, which one 64-byte chunk
                    // already covers, so the loop is skipped.
                    int totalSizeNeeded = command is HoboTalkUsbCommand ? HTBufferLength(bytes, command) : responseSize;
                    _logger.Debug($"Total Size required => {totalSizeNeeded}");
                    int size = bytes.Length - 1;
                    while (size < totalSizeNeeded)
                    {
                        bytes = await ReadChunckAsync(cancellationToken);
                        if (bytes == null)
                            break;

                        // Start the byte after the report Id
                        mStream.Write(bytes, 1, bytes.Length - 1);

                        // A data-read reply stops at the chunk holding the end marker even if
                        // fewer bytes than expected have arrived.
                        if (command is CommandHTDataRead && FindEndOfDataMessage(bytes))
                            break;

                        size += bytes.Length - 1;
                    }

                    result = mStream.ToArray();
                }
            }
            catch(Exception ex)
            {
                _logger.Error($"Exception occure while reading the data from buffer: {ex}");
            }
            return result;
        }

        /// <summary>
        /// Data-read commands use their fixed expected size. Any other command gets the payload
        /// length parsed from the header with the report ID removed, plus a 9-byte header.
        /// </summary>
        internal int HTBufferLength(byte[] header, IDeviceCommand command)
        {
            int headerLength = 9;

            if (command is CommandHTDataRead)
                return command.GetExpectedResponseSize();

            byte[] trimmedHeader = new byte[header.Length - 1];
            Array.Copy(header, 1, trimmedHeader, 0, trimmedHeader.Length);
            int payloadLength = HoboTalkPacket.PayloadLengthFromRaw(trimmedHeader);
            return payloadLength + headerLength;
        }

        /// <summary>
        /// Scans each 8-byte window for fixed values at offsets 0, 1, 2 and 7. The bound Length - 7
        /// keeps index + 7 in range, and arrays shorter than 8 bytes return false.
        /// </summary>
        private bool FindEndOfDataMessage(byte[] data)
        {
            bool isEOD = false;
            for (int index = 0; index < data.Length - 7; index++)
            {
                if (data[index] == 0xC0 && data[index + 1] == 0xFD && data[index + 2] == 0x0D && data[index + 7] == 0x4)
                {
                    isEOD = true;
                    break;
                }
            }
            return isEOD;
        }
        internal async Task<byte[]> ReadChunckAsync(CancellationToken cancellationToken = default)
        {
            // Serialises readers so only one TaskCompletionSource can be pending for DataReceived
            // to complete.
            await _readLock.WaitAsync(cancellationToken);
            try
            {
                byte[]? dataRead = null;

                TaskCompletionSource<byte[]>? readSource = null;

                // Check is already queued
                lock (_readQueue)
                {
                    // A queued report is returned at once; otherwise a completion source is
                    // published for DataReceived to fill.
                    if (_readQueue.Count == 0)
                        _readChunkTaskCompletionSource = readSource = new TaskCompletionSource<byte[]>();
                    else dataRead = _readQueue.Dequeue();
                }
                if (readSource != null)
                {
                    // Cancelling the token cancels the pending task, so the await throws
                    // OperationCanceledException and the catch clears the queue.
                    using (cancellationToken.Register(() => readSource.TrySetCanceled()))
                    {
                        _logger.Debug("Awaiting completion source...");
                        dataRead = await readSource.Task;

                        _readChunkTaskCompletionSource = null;  // We're done here
                    }
                }

                return dataRead;
            }
            catch (Exception ex)
            {
                lock (_readQueue) _readQueue.Clear();
                _logger.Error($"Exception caught in ReadChunkAsync. {ex}");

                throw;
            }
            finally
            {
                // Cleared in every outcome so DataReceived queues reports instead of completing a
                // finished task.
                _readChunkTaskCompletionSource = null; // faulted or not, invalidate the task
                _readLock.Release();
            }
        }

        /// <summary>
        /// Each CleanUp undoes one SetHidDeviceFromId for the same id. When the count reaches 0 it
        /// unsubscribes, disposes the device and clears the id, so a new id can be opened.
        /// </summary>
        public async Task CleanUp(string id)
        {
            // Ids other than the open one are ignored. This check runs before the semaphore is
            // taken.
            if(id != currentHidDeviceId) 
            { 
                _logger.Debug("Error: Attempt to cleanup non current HID " + id);
                return;
            }
            await hidSemaphoreSlim.WaitAsync(CancellationToken.None);
            try
            {
                referenceCount--;
                // With a count of 2, the first call leaves 1 and returns; only the second tears
                // the device down.
                if(referenceCount > 0)
                {
                    _logger.Debug($"Decrementing reference. {referenceCount} left for id {id}");
                    return;
                }
                _logger.Information($"Unsubscribing from handlers. Cleaning Up: {id}");
                _hidDevice.InputReportReceived -= HidDeviceInputReportReceived;
                _hidDevice.Dispose();
                _hidDevice = null;
                currentHidDeviceId = null;
                _dataAvailableEvent.Reset();
            }
            catch(Exception ex)
            {
                _logger.Error($"Error occure while clanup operation: {ex}");
            }
            finally
            {
                hidSemaphoreSlim.Release();
            }
        }

    }
}
