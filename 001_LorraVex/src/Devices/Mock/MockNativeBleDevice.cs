/*
 * Builds simulated BLE devices for testing. Each device takes a random sample advertisement, gets
 * the current serial number inserted after the first byte, and has its trailing CRC recomputed
 * when the sample's PID is analog or soil-moisture. A static counter, starting at 20510001 and
 * shared by every call, hands out increasing serial numbers, and each device gets a new GUID as
 * its address.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LorraVex;
using LorraVex.Devices;
using LorraVex.Utilities;

namespace LorraVex.Devices.Mock
{
    public class MockNativeBleDevice 
    {
        /// <summary>
        /// Private, so devices are only made through CreateRandomDevice.
        /// </summary>
        private MockNativeBleDevice() { }

        public int SerialNumber { get; set; } = 0;

        public string DeviceAddress { get; set; }
        public byte[] AdvertisementData { get; set; }


        /// <summary>
        /// Incremented after each device is created, so serial numbers run upward across all calls.
        /// </summary>
        private static int currentSerialNumber = 20510001;
        private static Random _random = new Random();

        public static MockNativeBleDevice CreateRandomDevice()
        {
            var advertisments = _sampleAdvertisements;
            // Picks a random sample advertisement.
            var sample = advertisments.ElementAt(_random.Next(advertisments.Count));
            var _advertismentData = UtilityMethods.HexStringToByteArray(sample.advertisements);
            // The serial bytes come out in the reverse of ConvertIntegerToBytes' order and are
            // placed between the first advertisement byte and the rest, so the packet grows by
            // their length.
            var serialBytes = UtilityMethods.ConvertIntegerToBytes(currentSerialNumber).Reverse().ToArray();
            _advertismentData = _advertismentData.Take(1).Concat(serialBytes).Concat(_advertismentData.Skip(1)).ToArray();
            // An analog packet's CRC is made anew over the inserted serial.
            if (UtilityMethods.IsAnalogLogger((short)sample.pid) || UtilityMethods.IsSoilMoisture((short)sample.pid))
            {
                UpdateAnalogCrc(_advertismentData);
            }
            return new MockNativeBleDevice()
            {
                SerialNumber = currentSerialNumber++,
                DeviceAddress = Guid.NewGuid().ToString(),
                AdvertisementData = _advertismentData
            };
        }

        /// <summary>
        /// An analog packet closes with a CRC over the bytes before it, high byte first.
        /// </summary>
        public static void UpdateAnalogCrc(byte[] advertisementData)
        {
            // Runs over every byte except the last two and overwrites those two with the CRC, high
            // byte first; the array needs at least two bytes.
            var crc = UtilityMethods.ComputeCRC16(advertisementData.Take(advertisementData.Length - 2).ToArray(), null);
            advertisementData[^2] = (byte)(crc >> 8);
            advertisementData[^1] = (byte)crc;
        }

        static List<(int pid, string advertisements)> _sampleAdvertisements = new List<(int pid, string advertisements)>
        {
            (9476, "0a04250300000000100507730000"),
            (8709, "0a05220200000000129b617b61e0"),
            (9218, "0502240100000800122b078a2098"),
            (8708, "0a04220000000000320f1cff07e7"),
            (4357, "0b0511800032c61e9c214170706dc67e86fc4170706d8b38ff4742616d708a60ff9f41616d70b672cd"),
            (8965, "0a05230100000000120b07ff078b"),
            (8963, "0a0323020000000010fb06fc068a"),
            (9472, "0a00250000000000105908008000000000e7"),
            (8706, "0a02220000000000100f1c0010e7"),
            (9222, "0a06240000000000100000000000e7"),
            (8972, "0d0c23000000fa0000"),
            (10241, "0d0128000000fa0000"),
            (2577, "0a110a0000000000100f1c0010e7"),
            (10240, "0d0028000000fa0000")
        };
    }
}
