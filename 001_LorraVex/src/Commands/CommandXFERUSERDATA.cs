/*
 * Builds BLE command 5/35, which sends one chunk of user event data together with its packet
 * position. Packet numbers are converted from one-based to zero-based before being stored as
 * single bytes.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

using System;

namespace LorraVex.Commands
{
    public class CommandXFERUSERDATA : BleCommand
    {
        public CommandXFERUSERDATA(ILogger logger, int packetNumber, int totalNumPackets, byte[] userEventDataChunk) : base(logger, 5, 35) {
            this.CommandName = "CommandXFERUSERDATA";
            // The length is held in a byte, so 4 plus the chunk length must stay within 255; a
            // null chunk counts as zero bytes.
            byte length = (byte)(4 + (userEventDataChunk != null ? userEventDataChunk.Length : 0));
            this.CommandBytes = InitializeCommandBytes(length);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // Example: packet 1 of 3 sends 2 at offset 5 and 0 at offset 6.
            int byTotalNumberOfPackets = totalNumPackets - 1;
            int byPacketNumber = packetNumber - 1;
            CommandBytes[5] = (byte)byTotalNumberOfPackets;
            CommandBytes[6] = (byte)byPacketNumber;
            // A null or empty chunk sends only the two packet bytes.
            if (userEventDataChunk != null && userEventDataChunk.Length > 0)
            {
                Array.ConstrainedCopy(userEventDataChunk, 0, CommandBytes, 7, userEventDataChunk.Length);
            }
            _logger.Debug($"{CommandName}: PacketNumber={packetNumber}, TotalNumberOfPackets={totalNumPackets}, UserEventDataChunk size={(userEventDataChunk != null ? userEventDataChunk.Length : 0)}");
        }
        public static string ParameterInfo()
        {
            return $"packetNumber:[{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]\ntotalNumPackets:[{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]\nuserEventDataChunk:[{UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream)}]";
        }
    }
}
