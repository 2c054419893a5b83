using System;
using System.Collections.Generic;
using System.Linq;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandDFUINITPKT : BleCommand
    {
        /// <summary>
        /// Builds the DFU init packet that is sent as the argument bytes.
        /// </summary>
        public CommandDFUINITPKT(ILogger logger, ushort imageCRC) : base(logger, 2, 0)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
            IsReponseExpected = false;
            CommandName = "CommandDFUINITPKT";

            CommandBytes = InitializeCommandBytes(2, false);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;

            // Order matters: two keys, app address, type, API value, then CRC, each with its bytes
            // reversed.
            List<byte> initPktData = new List<byte>();

            // initial value the CRC calcultation is based on
            ushort key1 = 0xffff;
            initPktData = initPktData.Concat(UtilityMethods.ConvertShortToBytes((short)key1).Reverse()).ToList();

            // initial value the CRC calcultation is based on
            ushort key2 = 0xffff;
            initPktData = initPktData.Concat(UtilityMethods.ConvertShortToBytes((short)key2).Reverse()).ToList();

            // Set the location in flash for the application image
            uint appAddr = 0xffffffff;
            // Each 16-bit field adds two bytes and the address adds four: 2+2+4+2+2+2 = 14 bytes
            // in all.
            initPktData = initPktData.Concat(UtilityMethods.ConvertIntegerToBytes((int)appAddr).Reverse()).ToList();

            // "Device type for which the DFU is applicable"
            ushort type = 1;// 1:Application
            initPktData = initPktData.Concat(UtilityMethods.ConvertShortToBytes((short)type).Reverse()).ToList();

            // "Unique identifier for the device used to isolate applications for different devices"
            ushort otaApiVer = 65534; // Unlocked                        
            initPktData = initPktData.Concat(UtilityMethods.ConvertShortToBytes((short)otaApiVer).Reverse()).ToList();

            // The CRC corresponsing to the application image
            initPktData = initPktData.Concat(UtilityMethods.ConvertShortToBytes((short)imageCRC).Reverse()).ToList();
            ArgumentBytes = initPktData.ToArray();
        }

        public static string ParameterInfo()
        {
            return "imageCRC: [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16) + "]";
        }

        /// <summary>
        /// No reply is awaited, so the result is always true.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var status = ((CommandResponse)commandResponse).CommandStatus;
            return true;
        }
    }
}
