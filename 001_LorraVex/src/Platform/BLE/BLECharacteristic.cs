/*
 * Describes a BLE service together with its command and argument characteristic UUIDs, and tells
 * whether a UUID reported by a device belongs to one of them. The constructor is private, so the
 * three static instances are the only ones. Both matching methods compare just the first
 * hyphen-separated segment, parsed as a hexadecimal integer, so letter case and the later segments
 * are ignored.
 */
using System;
using System.Linq;
using LorraVex.Platform.Devices.BLE;

namespace LorraVex.Platform.BLE
{
    public class BLECharacteristic: IBLECharacteristic
    {
        public static BLECharacteristic ONSET_LOGGER_CHARACTERISTICS_UUID = new BLECharacteristic("65E16E4F-ED4E-4641-AC49-83CCBCE6CBCF", "65E16F4F-ED4E-4641-AC49-83CCBCE6CBCF", "65E16F52-ED4E-4641-AC49-83CCBCE6CBCF");
        public static BLECharacteristic NORDIC_RADIO_CHARACTERISTICS_UUID = new BLECharacteristic("00001530-1212-EFDE-1523-785FEABCD123", "00001531-1212-EFDE-1523-785FEABCD123", "00001532-1212-EFDE-1523-785FEABCD123");
        public static BLECharacteristic NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID = new BLECharacteristic("0000FE59-0000-1000-8000-00805F9B34FB", "8EC90001-F315-4F60-9FB8-838830DAEA50", "8EC90002-F315-4F60-9FB8-838830DAEA50");

        public string ServiceId { get; }
        public string CommandCharacteristicId { get; }
        public string ArgumentCharacteristicId { get; }

        private BLECharacteristic(string serviceIds, string commandCharacteristicIds, string argumentCharacteristicId)
        {
            ServiceId = serviceIds;
            CommandCharacteristicId = commandCharacteristicIds;
            ArgumentCharacteristicId = argumentCharacteristicId;
        }

        /// <summary>
        /// Example: "65e16e4f-0000-0000-0000-000000000000" matches the first static instance
        /// because both first segments parse to 0x65E16E4F. A first segment that is not hex makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public bool IsExpectedService(string serviceId)
        {
            var serviceSegment1 = Convert.ToInt32(serviceId.Split('-').First(), 16);
            var serviceSegment2 = Convert.ToInt32(ServiceId.Split('-').First(), 16);
            return serviceSegment1 == serviceSegment2;
        }

        /// <summary>
        /// True when the segment equals the command or the argument characteristic's segment;
        /// ServiceId is not compared here.
        /// </summary>
        public bool IsExpectedCharacterstic(string characteristicId)
        {

            var charSegment1 = Convert.ToInt32(characteristicId.Split('-').First(), 16);
            var charSegment2 = Convert.ToInt32(CommandCharacteristicId.Split('-').First(), 16);
            var charSegment3 = Convert.ToInt32(ArgumentCharacteristicId.Split('-').First(), 16);
            return charSegment2 == charSegment1 || charSegment3 == charSegment1;
        }
    }
}
