/*
 * Sends a 32-bit key to the device and keeps the key returned in the reply. Callers read the
 * returned key through GetEncryptionKey after the command is processed. Until an OK reply arrives,
 * that value stays 0.
 */
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using static LorraVex.Utilities.UtilityMethods;

namespace LorraVex.Commands
{
    public class CommandEXCHANGEKEY : BleCommand
    {
        private uint _responseEncryptionKeyValue;

        public CommandEXCHANGEKEY(ILogger logger, uint key) : base(logger, 0x04, 0x09)
        {
            CommandName = "CommandEXCHANGEKEY";
            int commandLength = 0x03;
            byte[] keyBytes = ConvertUnsignedIntegerToBytes(key);

            // The key bytes are reversed on little-endian hosts before being placed in the frame
            // at offset 5.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(keyBytes);
            }

            // The length is 3 plus the key bytes plus 1. A 4-byte key gives 8.
            commandLength += keyBytes.Length + 0x01;
            CommandBytes = InitializeCommandBytes(commandLength, true);
            CommandBytes[0x03] = CommandByte;
            CommandBytes[0x04] = SubCommandByte;
            Array.ConstrainedCopy(keyBytes, 0x00, CommandBytes, 0x05, keyBytes.Length);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                // The reply's first four bytes are read in host order with no reversal, unlike the
                // request.
                _responseEncryptionKeyValue = BitConverter.ToUInt32(commandResponse.ResponseData, 0);
            }

            // Returns true even on an error status. In that case the stored key is left as it was.
            return true;
        }

        public uint GetEncryptionKey()
        {
            return _responseEncryptionKeyValue;
        }

        public static string ParameterInfo() => "key: [" + PropertyValueType.UInt32.GetParameterTypeInfo() + "]";
    }
}
