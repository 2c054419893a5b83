/*
 * Holds the latest data for one device and whether it still counts as recent. A one-shot timer
 * clears IsRecent a second after construction or after the last Refresh, and the BLE dispatcher
 * publishes only recent entries. Advertising bytes and scan response bytes live in separate
 * fields, so each kind of packet replaces only its own buffer.
 */
using LorraVex.Common.Models;
using LorraVex.Devices.Properties;
using System.Threading;

namespace LorraVex.Advertisements
{
    public class AdvertisementIndex
    {
        private static readonly int ADV_EXPIRY_TIME = 1000;
        private readonly Timer timer;
        public object Ref { get; set; }
        public bool IsRecent { get; set; }
        public byte[] AdvData { get; set; }
        public bool IsRecovering { get; set; }
        public short Rssi { get; set; }
        public string DeviceAddress { get; set; }
        public DeviceConnectionType ConnectionType { get; set; }
        public byte[] ScanData { get; set; }

        public string DeviceName { get; set; }
        public bool IsScanResponse { get; set; }
        public short ModelNumber { get; set; }
        public int ShuttleClockDelta { get; set; }
        public USBLoggerInfo USBLoggerInfo { get; set; }

        public double BatteryPercentage { get; set; }
        public double BatteryMeasurement { get; set; }
        public AdvertisementIndex(object device, string deviceAddress, string deviceName, byte[] manData, DeviceConnectionType connectionType, bool isRecovering, short rssi, bool isScanResponse = false, short modelNumber = 0)
        {
            Ref = device;
            // Period 0 means MarkStale runs once, unless Refresh pushes the due time back first.
            timer = new Timer(MarkStale, null, ADV_EXPIRY_TIME, 0);
            IsRecent = true;
            IsRecovering = isRecovering;
            DeviceName = deviceName;
            // A packet goes into either ScanData or AdvData; the other field stays null until a
            // packet of that kind arrives.
            if (isScanResponse)
            {
                ScanData = manData;
            }
            else
            {
                AdvData = manData;
            }
            Rssi = rssi;
            DeviceAddress = deviceAddress;
            ConnectionType = connectionType;
            IsScanResponse = isScanResponse;
            ModelNumber = modelNumber;
        }

        /// <summary>
        /// Updates the handle, data, signal strength and recovery flag, but keeps the name,
        /// address, connection type and model number set at construction.
        /// </summary>
        public void Refresh(object device, byte[] manData, short rssi, bool isRecovering, bool isScanResponse = false)
        {
            Ref = device;
            timer.Change(ADV_EXPIRY_TIME, 0);
            IsRecent = true;
            if (isScanResponse)
            {
                ScanData = manData;
            }
            else
            {
                AdvData = manData;
            }
            IsRecovering = isRecovering;
            Rssi = rssi;
            IsScanResponse = isScanResponse;
        }

        private void MarkStale(object state)
        {
            IsRecent = false;
        }
    }
}
