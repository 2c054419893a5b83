/*
 * Runs one bulk job for a single logger found by serial number: it connects, stops logging and
 * downloads the memory, then can reconfigure and upload the device through callbacks the caller
 * supplies. RunAsync drives the whole sequence and reports progress through CurrentStatus.
 * DeviceStatusChangedHandlerBlock and CalibratedCheck also set CurrentStatus, so RunAsync and its
 * catch block can keep a more specific failure status. Cancellation comes from a token source the
 * caller passes in, which Abort cancels. Unless stayConnected is set, the finally block
 * disconnects the device whatever the outcome.
 */
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Bulk.Exceptions;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.HoboTalk;
using System;
using System.Collections.Generic;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Bulk.WorkItems
{
    public class DownloadAndConfigureWorkItem : BaseWorkItem
    {
        readonly string _serialNumber;
        readonly string _password;
        readonly bool _stayConnected;

        readonly CancellationTokenSource _cancellationTokenSource;
        readonly ILogger _logger;
        /// <summary>
        /// Given the downloaded device and a flag (RunAsync's only call passes false), returns the
        /// device to configure, or null, which marks the item Faulted and stops before configuring.
        /// </summary>
        readonly Func<IDevice, bool, Task<Device>> _configureLogger;
        /// <summary>
        /// Called only after configuration reports FINISHED; a true result upgrades the final
        /// status to ConfigureandUploadProcessComplete.
        /// </summary>
        readonly Func<Device, Task<bool>> _uploadLogger;


        public DownloadAndConfigureWorkItem(string serialNumber, string password,
            CancellationTokenSource cancellationTokenSource, bool stayConnected = false, Func<IDevice,bool, Task<Device>> configureLogger = null,
            Func<Device,Task<bool>> uploadLogger = null)
        {
            Name = serialNumber;
            _serialNumber = serialNumber;
            _password = password;
            _cancellationTokenSource = cancellationTokenSource;
            _stayConnected = stayConnected;
            _configureLogger = configureLogger;
            _uploadLogger = uploadLogger;
            _logger = NorsaFen.Current.GetInstance<ILogger>();
        }

        public override async Task<object> RunAsync(object args)
        {
            // The lookup runs before the try so the catch and finally blocks can use the device
            // for logging and disconnecting; a serial number with no known advertisement yields
            // null.
            var device = NorsaFen.Current.DeviceManager.FindBySerialNumber(_serialNumber) as Device;
            var isUploadCompleted = false;
            try
            {
                var cancellationToken = _cancellationTokenSource.Token;
                cancellationToken.ThrowIfCancellationRequested();

                if (device == null)
                {
                    _logger.Information($"Device Advertisement Not Found For Device: {_serialNumber}");
                    CurrentStatus = WorkItemStatus.Faulted;
                    throw new DeviceAdvertisementNotFoundException(_serialNumber);
                }

                _logger.Information($"Connecting to device: {_serialNumber}");

                if (!device.IsConnected)
                {
                    CurrentStatus = WorkItemStatus.Running;
                    // Connect may return null on failure or cancellation; the handler passed here
                    // can set AuthenticationFailed during the attempt, and the null check below
                    // keeps that status instead of overwriting it.
                    device = await device.Connect(_password, cancellationToken, DeviceStatusChangedHandlerBlock) as Device;
                }

                if (device == null)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                    else
                    {
                        if(CurrentStatus != WorkItemStatus.AuthenticationFailed)
                        {
                            CurrentStatus = WorkItemStatus.ConnectionFailed;
                        }

                        throw new DeviceConnectionFailedException(_serialNumber);
                    }
                }

                // A connect that succeeded just as cancellation arrived leaves the device open, so
                // it is disconnected here before the cancellation is thrown.
                if (cancellationToken.IsCancellationRequested)
                {
                    if (device.IsConnected)
                    {
                        await device.Disconnect();
                    }

                    cancellationToken.ThrowIfCancellationRequested();
                }

                // The returned flag is not checked; the download goes ahead whether or not logging
                // was stopped.
                await StopLogging(device);

                CurrentStatus = WorkItemStatus.Preparing;

                var offloadResult = false;

                // A Corrupt or Partial header, or the FWUpdate state, takes the forced download
                // path; every other header state uses the normal offload.
                if (IsHeaderCorrupt(device.HeaderState) || IsDataCurrupt(device.HeaderState))
                {
                    offloadResult = await device.ForceOffloadDeviceMemory(cancellationToken);
                }
                else
                {
                    offloadResult = await device.OffloadDeviceMemory(cancellationToken);
                }

                // A logger for which IsNewLogger is true counts as downloaded even when the
                // offload returned false, so it still goes on to the calibration check and
                // configuration.
                if (UtilityMethods.IsNewLogger(device))
                {
                    offloadResult = true;
                }

                // A false result is split by the token: without cancellation it becomes an
                // OffloadFailedException, and with cancellation it surfaces as an
                // OperationCanceledException.
                if (!offloadResult && !cancellationToken.IsCancellationRequested)
                {
                    _logger.Information($"Offload Failed For Device: {device.Properties.SerialNumber.Value}");
                    CurrentStatus = WorkItemStatus.Faulted;
                    throw new OffloadFailedException(device.Properties.SerialNumber.Value);
                }

                if (!offloadResult && cancellationToken.IsCancellationRequested)
                {
                    _logger.Information($"Offload Cancelled For Device: {device.Properties.SerialNumber.Value}");
                    CurrentStatus = WorkItemStatus.Faulted;
                    cancellationToken.ThrowIfCancellationRequested();
                }
                else if (offloadResult == true)
                {

                    // RX stations other than Cell stations, and uncalibrated loggers of model
                    // 9472, are rejected after the download. The status is set before the throw,
                    // and the catch block keeps it.
                    if (!CalibratedCheck(device))
                    {
                        throw new Exception("Calibration not found");
                    }

                    _logger.Information($"Offload Completed For Device: {device.Properties.SerialNumber.Value}");
                    // Result is set before the configure callback runs, so it holds the header and
                    // data even if configuration later fails.
                    Result = device.DeviceMemory.GetHeaderAndDeviceData();

                    if (_configureLogger != null)
                    {
                        var deviceToUpload = await _configureLogger(device, false);
                        if (deviceToUpload != null)
                        {

                            // Configuration uses the device the callback returned, which may
                            // differ from the downloaded one; the disconnect below and the finally
                            // block act on the downloaded device.
                            CurrentStatus = WorkItemStatus.Configuring;

                            var progressStatus = await deviceToUpload.ConfigureDevice(null);
                            // An unknown error marks the item Faulted but does not stop it; if the
                            // progress state is also FINISHED, the block below replaces Faulted
                            // with a completion status.
                            if(progressStatus != null && progressStatus.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.UNKNOWN_ERROR)
                            {
                                CurrentStatus = WorkItemStatus.Faulted;
                            }

                            if (progressStatus != null && progressStatus.ProgressState == ConfigurationProgressStatus.PROGRESS_STATE.FINISHED)
                            {
                                // With no upload callback the upload counts as not done, which
                                // gives ConfigurationComplete.
                                isUploadCompleted = _uploadLogger != null && await _uploadLogger(deviceToUpload);

                                if (isUploadCompleted)
                                {
                                    CurrentStatus = WorkItemStatus.ConfigureandUploadProcessComplete;
                                }
                                else
                                {
                                    CurrentStatus = WorkItemStatus.ConfigurationComplete;
                                }

                                if (device.IsConnected)
                                {
                                    await device.Disconnect();
                                }
                            }
                        }
                        else
                        {
                            CurrentStatus = WorkItemStatus.Faulted;
                            return null;
                        }

                       

                    }

                }

                // Every successful path returns null; the downloaded data goes back to the caller
                // through Result instead.
                return null;
            }
            catch (Exception ex)
            {
                // Any failure, including cancellation, ends with the status Faulted, except
                // authentication failures and the calibration checks, which keep their status.
                if (CurrentStatus != WorkItemStatus.AuthenticationFailed &&
                    CurrentStatus != WorkItemStatus.DeviceNotSupported &&
                    CurrentStatus != WorkItemStatus.CalibrationNotFound)
                {
                    CurrentStatus = WorkItemStatus.Faulted;
                }
                // The null-conditional covers a missing device, either after a failed lookup or
                // after a connect that returned null.
                _logger.Error($"Caught Exception in Download and Configure Work Item for {device?.Properties.SerialNumber.Value ?? "Serial Number Unknown"} Error {ex.Message} {ex.StackTrace}");
                throw;
            }
            finally
            {
                // With stayConnected set, the device is left open for later steps; the log line
                // below is written in every case.
                if (!_stayConnected && device != null && device.IsConnected)
                {
                    device.Disconnect();
                }

                _logger.Information($"Disconnected from device: {_serialNumber}");
            }
        }

        /// <summary>
        /// Only the authentication-failed status is acted on; every other message is ignored.
        /// </summary>
        Task DeviceStatusChangedHandlerBlock(ILorraVexMessage deviceStatusChangedMessage)
        {
            if (deviceStatusChangedMessage.Status == STATUS_CODES.STATUS_AUTHENTICATION_FAILED)
            {
                CurrentStatus = WorkItemStatus.AuthenticationFailed;
            }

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
            // The token source comes from the caller, so cancelling it also cancels any other work
            // that shares the same source.
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// The RX check runs first, so an RX station that is not a Cell station reports
        /// DeviceNotSupported even if it is also uncalibrated. The model check applies to every
        /// device that passes the first check.
        /// </summary>
        bool CalibratedCheck(Device device)
        {

            if (device.DeviceType == LorraVex.Devices.Properties.DeviceType.RX && device.Properties.RXStationType.Value != RXStationType.Cell)
            {
                CurrentStatus = WorkItemStatus.DeviceNotSupported;
                return false;
            }
            
            if (device.Properties.ModelNumber.Value == 9472 && device.Properties.IsCalibrated.Value == false)
            {
                CurrentStatus = WorkItemStatus.CalibrationNotFound;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks readiness at most twice and waits 3 seconds after each failed check, so a device
        /// that never becomes ready gives up after about 6 seconds. When the device is ready, it
        /// returns true only if logging was on and the stop call succeeded; a device that was not
        /// logging returns false without any stop call.
        /// </summary>
        async Task<bool> StopLogging(Device device)
        {
            var tries = 0;
            do
            {
                if (device.IsConnected && device.IsLoggerReadyForConfigurationAndReadout())
                {
                    return device.Properties.IsLogging.Value && await device.StopLogging();
                }

                await Task.Delay(3000);
                tries++;
            } while (tries < 2);

            return false;
        }
    }
}
