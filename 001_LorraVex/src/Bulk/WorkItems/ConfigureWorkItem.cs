/*
 * Connects to a device found by serial number, configures it, and optionally runs a callback and
 * then disconnects. The device is looked up, connected with the password when it is not already
 * connected, and then configured. The callback receives whether the configure state reached
 * completion. After that, the device is disconnected unless stayConnected was set, with the
 * disconnect outcome stored in Result. A configuration that did not finish throws a failure
 * exception, or a cancellation exception when the token was cancelled. RunAsync always returns
 * null.
 */
using LorraVex.Bulk.Exceptions;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Logs;
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Bulk.WorkItems
{
    public class ConfigureWorkItem : BaseWorkItem
    {
        #region Private Members
        private readonly string _serialNumber;
        private readonly string _password;
        private readonly bool _stayConnected;
        /// <summary>
        /// Created once in the constructor and never replaced here, so after Abort every later
        /// RunAsync throws at the first token check.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly ILogger _logger;
        private readonly Func<IWorkItem, Device, bool, Task> _postLaunchBlock;
        #endregion

        #region Constructor
        public ConfigureWorkItem(string serialNumber, string password, bool stayConnected = false, Func<IWorkItem, Device, bool, Task> postLaunchBlock = null)
        {
            _serialNumber = serialNumber;
            _password = password;
            _cancellationTokenSource = new CancellationTokenSource();
            _stayConnected = stayConnected;
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _postLaunchBlock = postLaunchBlock;
        }
        
        #endregion Constructor
        public override async Task<object> RunAsync(object args)
        {
            var cancellationToken = _cancellationTokenSource.Token;
            cancellationToken.ThrowIfCancellationRequested();
            var baseDevice = NorsaFen.Current.DeviceManager.FindBySerialNumber(_serialNumber);
            if (baseDevice == null)
            {
                _logger.Information("Device Advertisement Not Found For Device: " + _serialNumber);
                throw new DeviceAdvertisementNotFoundException(_serialNumber);
            }

            _logger.Information("Connecting to device: " + _serialNumber);
            var device = baseDevice as Device;

            if (!device.IsConnected)
                await device.Connect(_password, cancellationToken, null);

            // A failed connection is reported as a connection failure only when it was not caused
            // by cancellation. When it was, the device is disconnected and the cancellation is
            // rethrown.
            if (!device.IsConnected && !cancellationToken.IsCancellationRequested)
                throw new DeviceConnectionFailedException(device.Properties.SerialNumber.Value);

            if (cancellationToken.IsCancellationRequested)
            {
                await device.Disconnect("");
                cancellationToken.ThrowIfCancellationRequested();
            }
            ConfigurationProgressStatus configurationStatus = await device.ConfigureDevice(null);

            if (_postLaunchBlock != null)
            {
                await _postLaunchBlock(this, device, configurationStatus.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURATION_COMPLETED);
            }

            if (!_stayConnected)
            {
                var isDeviceDisconnected = await device.Disconnect("");
                Result = isDeviceDisconnected;
            }

            // Checked after the disconnect, so the device is released even when configuration
            // fails.
            if (configurationStatus.ProgressState != ConfigurationProgressStatus.PROGRESS_STATE.FINISHED)
            {
                if (!cancellationToken.IsCancellationRequested)
                {
                    throw new DeviceConfigurationFailedException(configurationStatus.ExceptionMessage);
                }
                else if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }
            _logger.Information("Disconnected from device: " + _serialNumber);
            return null;
        }

        public override void TakeDown()
        {

        }
        public override Dictionary<string, object> GetSerializedObject()
        {
            var item = new Dictionary<string, object>();
            return item;
        }

        /// <summary>
        /// Only cancels the token. Unlike the base Abort, it neither changes CurrentStatus nor
        /// publishes the abort message.
        /// </summary>
        public override void Abort()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
