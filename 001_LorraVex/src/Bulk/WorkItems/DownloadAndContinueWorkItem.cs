/*
 * Downloads the memory of one logger found by serial number without stopping or reconfiguring it,
 * and exposes the downloaded header and data through Result. RunAsync connects, skips loggers that
 * are awaiting a start or have a Corrupt, Partial, FWUpdate or MFG header, and calls optional
 * hooks just before and just after the offload. StatusChangedHandler records device statuses in
 * _deviceStatus, and RunAsync reads that field after a failed connect to choose between
 * AuthenticationFailed and ConnectionFailed. Abort cancels the caller's token source, and the
 * finally block disconnects unless stayConnected is set.
 */
using System;
using LorraVex.Bulk.Exceptions;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.States;
using LorraVex.HoboTalk;
using LorraVex.Sensors;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Common.Utilities;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Bulk.WorkItems
{
    [ReviewLater("Not using in HC but has reference in VM")]
    public class DownloadAndContinueWorkItem : BaseWorkItem
    {
        public readonly string SerialNumber;
        readonly string _password;
        readonly bool _stayConnected;

        readonly CancellationTokenSource _cancellationTokenSource;
        readonly ILogger _logger;
        /// <summary>
        /// Every status message during Connect overwrites this field, so it holds the last status
        /// seen rather than the first.
        /// </summary>
        private STATUS_CODES _deviceStatus;
        private readonly Func<IWorkItem, Device, Task> _preDownloadBlock;
        /// <summary>
        /// Receives the work item, the device, the raw offload result and a flag that RunAsync
        /// always sets to false.
        /// </summary>
        private readonly Func<IWorkItem, Device, bool, bool, Task> _postDownloadBlock;

        public DownloadAndContinueWorkItem(string serialNumber, string password, CancellationTokenSource cancellationTokenSource, bool stayConnected = false, Func<IWorkItem, Device, Task> preDownloadBlock = null, Func<IWorkItem, Device, bool, bool, Task> postDownloadBlock = null)
        {
            Name = serialNumber;
            this.SerialNumber = serialNumber;
            _password = password;
            _cancellationTokenSource = cancellationTokenSource;
            _stayConnected = stayConnected;
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _preDownloadBlock = preDownloadBlock;
            _postDownloadBlock = postDownloadBlock;
        }

        public override async Task<object> RunAsync(object args)
        {

            var device = NorsaFen.Current.DeviceManager.FindBySerialNumber(SerialNumber) as Device;

            try
            {

                var cancellationToken = _cancellationTokenSource.Token;
                cancellationToken.ThrowIfCancellationRequested();
                if (device == null)
                {
                    _logger.Information($"Device Advertisement Not Found For Device: {SerialNumber}");
                    throw new DeviceAdvertisementNotFoundException(SerialNumber);
                }

                _logger.Information($"Connecting to device: {SerialNumber}");

                if (!device.IsConnected)
                {
                    device =
                        await device.Connect(_password, cancellationToken, StatusChangedHandler) as Device;
                }

                if (device == null)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                    else
                    {
                        // A not-responding status is also reported as AuthenticationFailed; any
                        // other last status, including none at all, becomes ConnectionFailed.
                        if (_deviceStatus == STATUS_CODES.STATUS_AUTHENTICATION_FAILED || _deviceStatus == STATUS_CODES.STATUS_DEVICE_NOT_RESPONDING)
                        {
                            CurrentStatus = WorkItemStatus.AuthenticationFailed;
                        }
                        else
                        {
                            CurrentStatus = WorkItemStatus.ConnectionFailed;
                        }
                        throw new DeviceConnectionFailedException(SerialNumber);
                    }
                }

                // A null property counts as not awaiting.
                var isAwaitingPushButtonStart = device.Properties.IsAwaitingPushButtonStart != null
                                                && device.Properties.IsAwaitingPushButtonStart.Value;
                var isAwaitingDelayedStart = device.Properties.IsAwaitingDelayedStart != null
                                             && device.Properties.IsAwaitingDelayedStart.Value;


                // These loggers get EmptyLogger and a null return with no download and no
                // exception; the finally block still disconnects them.
                if (isAwaitingPushButtonStart || isAwaitingDelayedStart ||
                    IsHeaderCorrupt(device.HeaderState) || IsDataCurrupt(device.HeaderState) || device.HeaderState == HeaderState.MFG)
                {
                    CurrentStatus = WorkItemStatus.EmptyLogger;
                    return null;
                }


                if (cancellationToken.IsCancellationRequested)
                {
                    if (device.IsConnected)
                    {
                        await device.Disconnect();
                    }

                    cancellationToken.ThrowIfCancellationRequested();
                }

                if (_preDownloadBlock != null)
                {
                    await _preDownloadBlock.Invoke(this, device);
                }

                // There is no forced offload path here, because Corrupt, Partial and FWUpdate
                // headers have already returned above.
                var offloadResult = await device.OffloadDeviceMemory(cancellationToken);

                if (_postDownloadBlock != null)
                {
                    // The hook sees the raw result, before the IsNewLogger override below can turn
                    // false into true.
                    await _postDownloadBlock.Invoke(this, device, offloadResult, false);
                }

                if (UtilityMethods.IsNewLogger(device))
                {
                    offloadResult = true;
                }

                // Neither failure branch changes CurrentStatus, and the catch block leaves it
                // unchanged as well.
                if (!offloadResult && !cancellationToken.IsCancellationRequested)
                {
                    _logger.Information($"Offload Failed For Device: {device.Properties.SerialNumber.Value}");
                    throw new OffloadFailedException(device.Properties.SerialNumber.Value);
                }

                if (!offloadResult && cancellationToken.IsCancellationRequested)
                {
                    _logger.Information($"Offload Cancelled For Device: {device.Properties.SerialNumber.Value}");
                    cancellationToken.ThrowIfCancellationRequested();
                }
                else if (offloadResult == true)
                {
                    _logger.Information($"Offload Completed For Device: {device.Properties.SerialNumber.Value}");
                    Result = device.DeviceMemory.GetHeaderAndDeviceData();
                }

                return null;
            }
            catch (Exception ex)
            {
                _logger.Error($"Caught Exception in Download and Continue Work Item for {device?.Properties.SerialNumber.Value ?? "Serial Number Unknown"} Error {ex.Message} {ex.StackTrace}");
                throw ex;
            }
            finally
            {
                // Disconnect is awaited here, so RunAsync completes only after the device has been
                // released.
                if (!_stayConnected && device != null)
                {
                    await device?.Disconnect();
                }

                _logger.Information($"Disconnected from device: {SerialNumber}");
            }

        }

        Task StatusChangedHandler(ILorraVexMessage arg)
        {
            _deviceStatus = arg.Status;
            return Task.CompletedTask;
        }

        bool IsHeaderCorrupt(HeaderState headerState)
        {
            return headerState == HeaderState.Corrupt || headerState == HeaderState.Partial;
        }

        bool IsDataCurrupt(HeaderState headerState)
        {
            return headerState == HeaderState.FWUpdate;
        }
        public override void TakeDown()
        {
        }

        public override Dictionary<string, object> GetSerializedObject()
        {
            return new Dictionary<string, object>();
        }

        public override void Abort()
        {
            base.Abort();
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Checks readiness at most twice, 5 ms apart, and returns the same way whether or not the
        /// device became ready.
        /// </summary>
        async Task WaitTillReadyForDownload(Device device)
        {
            var tries = 0;
            do
            {
                if (device.IsConnected && device.IsLoggerReadyForConfigurationAndReadout())
                {
                    return;
                }
                await Task.Delay(5);
                tries++;
            } while (tries < 2);
        }
    }
}
