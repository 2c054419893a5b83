/*
 * Builds a one-byte secure-radio request that asks the device for a checksum. On an OK reply it
 * reads an offset and a CRC32 from the response. The request has no header and goes to the Nordic
 * secure radio characteristic with a 60-second timeout.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class  CommandSECURECALCCHECKSUM: BleCommand
    {
        public uint Offset { get; private set; }
        public uint CRC32 { get; private set; }
        public CommandSECURECALCCHECKSUM(ILogger logger) : base(logger, 0x03, 0x00) 
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandSECURECALCCHECKSUM";

            CommandTimeOut = 60.0f; // 60 Seconds
            
            // 4028
            CommandBytes = InitializeCommandBytes(1, false);

            CommandBytes[0] = CommandByte;
        }

        public override bool ProcessCommandResults( ICommandResponse commandResponse)
        {
            // Offset comes from response bytes 3-6 and CRC32 from bytes 7-10, read by BitConverter
            // in host byte order. On any other status both keep their earlier values, and true is
            // returned either way.
            if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                Offset = BitConverter.ToUInt32((commandResponse as CommandResponse).ResponseData, 3);
                CRC32 = BitConverter.ToUInt32((commandResponse as CommandResponse).ResponseData, 7);
            }
            return true;
        }
    }
    
}
