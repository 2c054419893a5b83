/*
 * Work item that connects to a device by serial number and password, offloads its memory, and
 * stores the header and data in Result. RunAsync looks up the device, connects, chooses a forced
 * or normal offload from the header state, and disconnects unless told to stay connected. It then
 * turns the outcome into success, a specific exception or a cancellation. The three settings
 * round-trip through GetSerializedObject and the dictionary constructor, and Abort cancels the
 * token that RunAsync checks between steps.
 */
using LorraVex.Bulk.Exceptions;
using LorraVex.Common.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Bulk.WorkItems
{
    [ReviewLater]
    public class OffloadWorkItem : BaseWorkItem
    {
        private readonly string _serialNumber;
        private readonly string _password;
        private readonly bool _stayConnected;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly ILogger _logger;

        /// <summary>
        /// Reads the same three keys that GetSerializedObject writes; a missing key throws, and a
        /// value that is not a string becomes null through as.
        /// </summary>
        public OffloadWorkItem(Dictionary<string, object> info) : this(info["SerialNumber"] as string, info["Password"] as string,
            Convert.ToBoolean(info["StayConnected"]))
        { }
        public OffloadWorkItem(string serialNumber, string password, bool stayConnected = false)
        {
            Name = serialNumber;
            _serialNumber = serialNumber;
            _password = password;
            // Each item owns its token source and only Abort cancels it; it is never reset, so an
            // aborted item throws on every later run.
            _cancellationTokenSource = new CancellationTokenSource();
            _stayConnected = stayConnected;
            _logger = NorsaFen.Current.GetInstance<ILogger>();
        }

        public override async Task<object> RunAsync(object args)
        {
            CancellationToken token = _cancellationTokenSource.Token;
            // An item aborted before it runs fails with OperationCanceledException, which
            // RetryFailurePolicy treats as a stop rather than a retry.
            token.ThrowIfCancellationRequested();

            // Fails before any connection attempt when the device manager has no device for this
            // serial number.
            IDevice device = NorsaFen.Current.DeviceManager.FindBySerialNumber(_serialNumber);
            if (device == null)
            {
                _logger.Information($"Device Advertisement Not Found For Device: {_serialNumber}");
                throw new DeviceAdvertisementNotFoundException(_serialNumber);
            }

            _logger.Information($"Connecting to device: {_serialNumber}");
            IDevice connectedDevice = await device.Connect(_password, token);
            // A null connection is told apart by the token: a cancel surfaces as
            // OperationCanceledException, anything else as DeviceConnectionFailedException.
            if (connectedDevice == null)
            {
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }
                else
                {
                    throw new DeviceConnectionFailedException(_serialNumber);
                }
            }

            Device deviceImpl = connectedDevice as Device;
            // A cancel that arrived during connect first disconnects, so the link is not left
            // open, and then throws.
            if (token.IsCancellationRequested)
            {
                if (deviceImpl.IsConnected)
                {
                    await deviceImpl.Disconnect();
                }
                token.ThrowIfCancellationRequested();
            }

            // A FWUpdate header state counts as corrupt data and fails before any offload.
            if (IsDataCurrupt(deviceImpl.Properties.HeaderState.Value))
            {
                throw new DataCorruptException(deviceImpl.Properties.SerialNumber.Value);
            }

            bool offloadResult;
            // Corrupt or Partial headers use the forced offload; every other state uses the normal
            // one.
            if (IsHeaderCorrupt(deviceImpl.Properties.HeaderState.Value))
            {
                offloadResult = await deviceImpl.ForceOffloadDeviceMemory(token);
            }
            else
            {
                offloadResult = await deviceImpl.OffloadDeviceMemory(token);
            }

            // The disconnect happens before the result is checked, so the link closes even after a
            // failed offload, unless stayConnected was set.
            if (!_stayConnected)
            {
                await deviceImpl.Disconnect();
            }

            // A new logger counts as a successful offload whatever the offload returned.
            if (deviceImpl.IsNewLogger())
            {
                offloadResult = true;
            }

            // Failure without a cancel throws OffloadFailedException, failure with a cancel throws
            // OperationCanceledException, and success stores GetHeaderAndDeviceData(0) in Result.
            if (!offloadResult && !token.IsCancellationRequested)
            {
                _logger.Information($"Offload Failed For Device: {deviceImpl.Properties.SerialNumber.Value}");
                throw new OffloadFailedException(deviceImpl.Properties.SerialNumber.Value);
            }
            else if (!offloadResult && token.IsCancellationRequested)
            {
                _logger.Information($"Offload Cancelled For Device: {deviceImpl.Properties.SerialNumber.Value}");
                token.ThrowIfCancellationRequested();
            }
            else if (offloadResult)
            {
                _logger.Information($"Offload Completed For Device: {deviceImpl.Properties.SerialNumber.Value}");
                Result = deviceImpl.DeviceMemory.GetHeaderAndDeviceData(0);
            }

            _logger.Information($"Disconnected from device: {deviceImpl.Properties.SerialNumber.Value}");
            // The offloaded data is passed back through Result; the return value is always null.
            return null;
        }

        private bool IsHeaderCorrupt(HeaderState headerState)
        {
            return headerState == HeaderState.Corrupt || headerState == HeaderState.Partial;
        }

        private bool IsDataCurrupt(HeaderState headerState)
        {
            return headerState == HeaderState.FWUpdate;
        }

        public override void TakeDown() { }

        /// <summary>
        /// Builds the Type, Parameters and FailurePolicies shape, with Parameters using the keys
        /// the dictionary constructor reads; any exception is logged and null is returned.
        /// </summary>
        public override Dictionary<string, object> GetSerializedObject()
        {
            try
            {
                var parameters = new Dictionary<string, object>
                {
                    { "SerialNumber", _serialNumber },
                    { "Password",_password },
                    { "StayConnected",_stayConnected }
                };

                var serialized = new Dictionary<string, object>
                {
                    { "Type", "OffloadWorkItem" },
                    { "Parameters", parameters},
                    { "FailurePolicies",SerializeFailurePolicies()}
                };

                return serialized;
            }
            catch(Exception ex)
            {
                _logger.Error(ex.ToString());
            }
           
            return null;
        }

        /// <summary>
        /// Cancels through the base class and then this item's own token, so a RunAsync in progress
        /// sees the cancel at its next check.
        /// </summary>
        public override void Abort()
        {
            base.Abort();
            _cancellationTokenSource.Cancel();
        }
    }
}
