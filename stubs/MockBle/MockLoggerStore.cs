// Device stand-in (MockBle): the simulated loggers of this session, one per serial number.
using System.Collections.Generic;
using LorraVex.Devices;
using LorraVex.Devices.Mock;
using LorraVex.Logs;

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

        public MockLogger GetOrAdd(IDevice device, ILogger logger)
        {
            lock (_lock)
            {
                var serialNumber = device.Properties.SerialNumber.Value;
                if (!_loggers.TryGetValue(serialNumber, out var mockLogger))
                {
                    // A logger the mock scanner advertises advertises its own state from now on.
                    mockLogger = new MockLogger(serialNumber, device.Properties.ModelNumber.Value, logger, device.NativeDevice?.Ref as MockNativeBleDevice);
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
            lock (_lock)
            {
                _loggers.TryGetValue(device.Properties.SerialNumber.Value, out var mockLogger);
                return mockLogger;
            }
        }
    }
}
