// Device stand-in (MockBle): the USB scanner, which finds the simulated USB loggers plugged in.
using System.Collections.Generic;
using System.Linq;
using LorraVex.Advertisements;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;

namespace MockBle
{
    /// <summary>
    /// Simulated USB scanner. Its loggers are plugged in for the session: a U24-001 conductivity
    /// logger, a U26-001 dissolved oxygen logger, a UX90-001 (which offers beep) and a waterproof
    /// shuttle. A scan announces each of them through the USB advertisement dispatcher with its HID
    /// device, as the USB scanner does when the device watcher adds a device; the dispatcher reads
    /// the logger's basic information, and the serial number becomes the device address.
    /// </summary>
    public class MockUsbScanner : IScanner
    {
        private readonly USBAdvertisementDispatcher _dispatcher;
        private readonly ILogger _logger;
        private readonly List<(MockUsbLogger Logger, MockUsbHidDevice HidDevice)> _pluggedIn;

        public MockUsbScanner(USBAdvertisementDispatcher dispatcher, ILogger logger)
        {
            _dispatcher = dispatcher;
            _logger = logger;
            _pluggedIn = new List<(MockUsbLogger, MockUsbHidDevice)>();
            foreach (var (serialNumber, modelNumber) in new (string, short)[] { ("20912342", Definitions.U24_001), ("20912345", Definitions.U26_001), ("21104359", Definitions.UX90_001) })
            {
                var mockLogger = UtilityMethods.RequiresEEPromDataForConductivity(modelNumber) ? new MockUsbConductivityLogger(serialNumber, modelNumber, logger) : new MockUsbLogger(serialNumber, modelNumber, logger);
                _pluggedIn.Add((mockLogger, new MockUsbHidDevice(serialNumber, modelNumber)));
            }
            _pluggedIn.Add((new MockUsbShuttle("20990001", logger), new MockUsbHidDevice("20990001", MockUsbShuttle.WaterproofShuttleModelNumber)));
        }

        public bool IsScanning { get; private set; }

        /// <summary>
        /// Each call announces the plugged-in loggers again, as a device watcher started anew
        /// enumerates what is attached: the app starts discovery each time the Devices tab is shown,
        /// after emptying its list.
        /// </summary>
        public void StartScanning(string filter)
        {
            IsScanning = true;
            _logger.Debug("MockUsbScanner: Scanning started");
            foreach (var (mockLogger, hidDevice) in _pluggedIn)
            {
                _dispatcher.RegisterUSBConnection(hidDevice, hidDevice.DevicePath, System.Text.Encoding.ASCII.GetBytes(UtilityMethods.ModelNameFromNumber(mockLogger.ModelNumber)), hidDevice);
            }
        }

        public void StopScanning()
        {
            IsScanning = false;
        }

        /// <summary>
        /// The plugged-in logger with this serial number (or HID device path), or null.
        /// </summary>
        public MockUsbLogger Find(string serialNumberOrPath)
        {
            return _pluggedIn.FirstOrDefault(p => p.Logger.SerialNumber == serialNumberOrPath || p.HidDevice.DevicePath == serialNumberOrPath).Logger;
        }
    }
}
