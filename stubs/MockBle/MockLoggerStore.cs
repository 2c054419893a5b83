// Device stand-in (MockBle): the simulated loggers of this session, one per serial number.
using System.Collections.Generic;
using LorraVex.Devices;
using LorraVex.Devices.Mock;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace MockBle
{
    /// <summary>
    /// The simulated loggers, one per serial number, made on first connect and kept for the session
    /// so that a logger keeps its configuration, logging state, clock and readings between
    /// connections.
    /// </summary>
    public class MockLoggerStore
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, MockLogger> _loggers = new Dictionary<string, MockLogger>();

        public MockLoggerStore()
        {
            Current = this;
        }

        /// <summary>
        /// The loggers of this session, for what is done to a logger by hand rather than through
        /// the app (a probe put into a solution).
        /// </summary>
        public static MockLoggerStore Current { get; private set; }

        public MockLogger GetOrAdd(IDevice device, ILogger logger)
        {
            lock (_lock)
            {
                var serialNumber = device.Properties.SerialNumber.Value;
                if (!_loggers.TryGetValue(serialNumber, out var mockLogger))
                {
                    // A logger the mock scanner advertises advertises its own state from now on.
                    mockLogger = UtilityMethods.IsGateway(device.Properties.ModelNumber.Value)
                        ? new MockGateway(serialNumber, device.Properties.ModelNumber.Value, logger, device.NativeDevice?.Ref as MockNativeBleDevice)
                        : new MockLogger(serialNumber, device.Properties.ModelNumber.Value, logger, device.NativeDevice?.Ref as MockNativeBleDevice);
                    _loggers.Add(serialNumber, mockLogger);
                }
                return mockLogger;
            }
        }

        /// <summary>
        /// Null when the logger was never connected.
        /// </summary>
        public MockLogger Find(IDevice device)
        {
            return Find(device.Properties.SerialNumber.Value);
        }

        public MockLogger Find(string serialNumber)
        {
            lock (_lock)
            {
                _loggers.TryGetValue(serialNumber, out var mockLogger);
                return mockLogger;
            }
        }
    }
}
