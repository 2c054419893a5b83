using System;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace LorraVex.Firmware.Operations
{
	/// <summary>
	/// Operation class for MX BootloadOperation
	/// </summary>
	public class BootloadOperation : Operation
	{
		/// <summary>
		/// A singleton instance of this object
		/// </summary>
		private static BootloadOperation instance;

		/// <summary>
		/// The logger
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		/// Device Manager from NorsaFen
		/// </summary>
		private readonly IDeviceManager _deviceManager;

		/// <summary>
		/// Calls BLE Native Handler
		/// </summary>
		private readonly IConnector _nativeConnector;

		/// <summary>
		/// Variable to wait until the device is found after rebooting
		/// </summary>
		private TaskCompletionSource<IDevice> _scanForDevice;

		/// <summary>
		/// Wait Object to wait till logger disconnects from the app
		/// </summary>
		private TaskCompletionSource<bool> _deviceDisconnection;

		/// <summary>
		///  Initializes a new instance of the <see cref="BootloadOperation"/> class.
		/// </summary>
		private BootloadOperation()
		{
			_logger = NorsaFen.Current.GetInstance<ILogger>();
			_nativeConnector = NorsaFen.Current.GetInstance<IConnector>("BLE");
			_deviceManager = NorsaFen.Current.DeviceManager;
		}

		/// <summary>
		/// Gets the singleton instance of this class
		/// </summary>
		/// <value>Operation Singleton Instance</value>
		public static BootloadOperation Instance
		{
			get
			{
				// Lazy creation without locking, so two threads reaching this at the same time can
				// each construct an instance.
				return instance ?? (instance = new BootloadOperation());
			}
		}

		/// <summary>
		/// Used The BootloadDevice
		/// </summary>
		/// <param name="device">Device to be bootloaded</param>
		/// <param name="connectionMode">Connection Mode used to connect in MX(BLE/USB)</param>
		/// <param name="isBootRadio">Boot Radio or Not</param>
		/// <param name="token">CancellationToken</param>
		/// <returns>Returns the Bootloaded device</returns>
		public async Task<IDevice> BootloadDevice(IDevice device, DeviceConnectionMode connectionMode, bool isBootRadio = false, CancellationToken token = default)
		{
			_logger.Information("BootloadDevice: Bootload Device Called. Device => " + device.DeviceAddress);
			// Subscribed before the reboot so the bootloader advertisement is not missed; this
			// handler is never unsubscribed, so each call adds another subscription.
			_deviceManager.DFUModeDeviceFound += NordicDeviceFound;

			// Stays true for the whole reboot and is only cleared on the normal path; an exception
			// or cancellation leaves it set.
			NorsaFen.Current.IsRebooting = true;

			_nativeConnector.DeviceDisconnected += LoggerDisconncted;
			// Created before the bootload command is sent so a disconnect raised by the reboot
			// always has a fresh task to complete.
			_deviceDisconnection = new TaskCompletionSource<bool>();

			// Fire-and-forget after a 1 second delay, so the disconnect wait below is already in
			// place; failures of the command fault the disconnect wait.
			_ = Task.Run(async () =>
			{
				try
				{
					await Task.Delay(1000);
					var dropLocationsOperation = new CommandBOOTLOAD(_logger, isBootRadio);
					await ((Device)device).ExecuteCommand(dropLocationsOperation, token);
				}
				catch (Exception ex)
				{
					_deviceDisconnection.TrySetException(ex);
				}
			});

			// On Windows the disconnect event may not arrive, so the wait is capped at 7 seconds
			// and the link is closed by hand.
			if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.WinUI)
			{
				_logger.Debug("Waiting for 7 seconds in Windows, If the Device is not disconnected, then Manually disconnect the logger.");

				await Task.WhenAny(Task.Delay(TimeSpan.FromSeconds(7)), _deviceDisconnection.Task);
				if (_deviceDisconnection.Task.IsFaulted)
				{
					await _deviceDisconnection.Task;
				}
				if (!_deviceDisconnection.Task.IsCompleted)
				{
					_logger.Debug("Manually disconnecting the logger..");
					await NorsaFen.Current.DeviceManager.Disconnect(device);
				}
			}
			else
			{
				// On other platforms this waits with no timeout for the disconnect event.
				await _deviceDisconnection.Task;
			}

			// Reset before scanning starts so a device found by this scan completes the current
			// wait, not a previous one.
			_scanForDevice = new TaskCompletionSource<IDevice>();

			_deviceManager.StartScanning(new string[] { device.DeviceAddress });
			_logger.Information("BootloadDevice: Scanning For Devices => " + device.DeviceAddress);

			// Completes through the DFU-mode found event; a device that does not reappear within
			// 30 seconds ends the wait with no device, and a cancelled token ends it at once and
			// is thrown below, once the reboot flag is cleared.
			await Task.WhenAny(_scanForDevice.Task, Task.Delay(TimeSpan.FromSeconds(30), token));
			device = _scanForDevice.Task.IsCompleted ? _scanForDevice.Task.Result : null;
			_deviceManager.StopScanning();

			// Null when the device did not reappear (or a handler passes a null device); the
			// caller then reports it disconnected.
			if (device != null)
			{
				device = await device.Connect(connectionMode, token);

			}

			NorsaFen.Current.IsRebooting = false;
			_nativeConnector.DeviceDisconnected -= LoggerDisconncted;
			token.ThrowIfCancellationRequested();

			return device;
		}

		/// <summary>
		/// Lightweight event that gets fired from BLE DeviceDisconnected
		/// </summary>
		private void LoggerDisconncted(object sender, EventArgs e)
		{
			_logger.Information("BootloadOperation: Logger Disconnected Called");
			// TrySetResult tolerates repeated disconnect events.
			_deviceDisconnection.TrySetResult(true);
		}

		/// <summary>
		/// Event fired when Nordic Device is found
		/// </summary>
		/// <param name="device">Device Instance</param>
		private void NordicDeviceFound(object sender, IDevice device)
		{
			_logger.Information("BootloadOperation: NordicDeviceFound Called");
			// TrySetResult keeps only the first device found.
			_scanForDevice.TrySetResult(device);
		}
	}
}
