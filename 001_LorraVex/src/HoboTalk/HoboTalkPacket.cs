using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Diagnostics;
using System.Linq;

namespace LorraVex.HoboTalk
{
    public static class HTConstants
    {
        public static byte HobotalkUndefinedAddress = 0xFF;
        public static int HidWriteSize = 64;
    }

    /// <summary>
    /// A data structure that stores information about HOBOTalk packets.
    /// </summary>
    public class HoboTalkPacket : IHoboTalkPacket
    {
        private const byte BOF1 = 0xC0;
        private const byte BOF2 = 0xFD;
        private const int OverheadSize = 10;

        public byte SourceAddress { get; set; }

        public byte DestinationAddress { get; set; }

        public HTCommand Command { get; set; }

        public byte[] Arguments { get; set; }

        public bool IsHeaderValid { get; private set; }

        public bool IsCrcValid { get; private set; }

        /// <summary>
        /// Intializes a HOBOTalkPacket from the given raw byte array. A logger object is required to
        /// provide feedback on the packet data for debugging.
        /// </summary>
        /// <param name="Logger">The logger object used to record debugging information.</param>
        /// <param name="raw">A byte array containing a raw HOBOTalk packet.</param>
        public HoboTalkPacket(ILogger Logger, byte[] raw)
        {
            // Both flags start true. A packet rejected as too short reports itself invalid, and
            // its fields stay at their defaults.
            IsHeaderValid = true;
            IsCrcValid = true;

            if (raw.Length < OverheadSize)
            {
                Logger.Debug("Raw array to small for HOBOTalkPacket.");
                IsHeaderValid = false;
                IsCrcValid = false;
                return;
            }

            //validate headers
            if (raw[0] != BOF1 || raw[1] != BOF2)
            {
                IsHeaderValid = false;
            }

            SourceAddress = raw[2];
            DestinationAddress = raw[3];

            //check that Packet Length and Command are correct
            byte check = HeaderCheck(raw);
            if (raw[6] != check)
            {
                Logger.Debug("Raw packet header check is invalid.");
                IsHeaderValid = false;
            }

            // The payload length is only trusted after the header sum matches, since the sum
            // covers those length bytes.
            if (IsHeaderValid == false)
            {
                return;
            }

            int payloadSize = PayloadLengthFromRaw(raw);

            //subtract 1 becasue the command is included in payloadSize by the packet defintiion
            payloadSize -= 1;

            // A length field of 0 leaves no room for the command byte and is rejected. A high bit
            // in byte 4 also reads as negative here.
            if (payloadSize < 0)
            {
                Logger.Debug($"Raw packet has invalid payload length {payloadSize + 1}.");
                IsHeaderValid = false;
                return;
            }

            Command = (HTCommand)raw[7];

            if (payloadSize > 0)
            {
                Arguments = new byte[payloadSize];
                // The copy is clamped to the received bytes, so a truncated packet keeps a
                // zero-padded Arguments array instead of throwing. The CRC check below then flags
                // it.
                Buffer.BlockCopy(raw, 8, Arguments, 0, Math.Min(payloadSize, raw.Length - 8));
            }

            //crc is the last two bytes
            int crcLoc = payloadSize + OverheadSize;

            if (crcLoc > raw.Length)
            {
                Logger.Debug($"Raw packet has incomplete data, expected {crcLoc} bytes but received {raw.Length}.");
                IsCrcValid = false;
                return;
            }

            short crcValue = BitConverter.ToInt16(raw, crcLoc - 2);

            if (UtilityMethods.CheckHoboTalkCRC(raw, crcLoc, 2) != true)
            {
                Logger.Debug("Raw packet has invalid CRC.");
                IsCrcValid = false;
            }
        }

        public HoboTalkPacket(HTCommand command, byte[] raw)
        {
            IsHeaderValid = true;
            IsCrcValid = true;

            if (raw[0] != BOF1 || raw[1] != BOF2)
            {
                IsHeaderValid = false;
            }
            SourceAddress = raw[2];
            DestinationAddress = raw[3];
            Command = command;
            // Arguments holds the entire raw buffer, header included, and the header sum and CRC
            // are never checked. Only the BOF bytes affect IsHeaderValid.
            Arguments = raw;
        }

        /// <summary>
        /// Both addresses are set to 0xFF, the undefined address, with a Nop command and no
        /// arguments.
        /// </summary>
        public HoboTalkPacket()
        {
            SourceAddress = HTConstants.HobotalkUndefinedAddress;
            DestinationAddress = HTConstants.HobotalkUndefinedAddress;
            Command = HTCommand.Nop;
        }


        /// <summary>
        /// Returns the size of the HOBOTalk payload from a raw packet. The size only includes the 
        /// command bytes and the arguments. The overhead size is handled internally by the HoboTalkPacket Class.
        /// </summary>
        /// <returns>The size of the payload in bytes.</returns>
        /// <param name="raw">Raw packet.</param>
        public static int PayloadLengthFromRaw(byte[] raw)
        {
            //byte swap change into little endian (assume 16 bit length)
            return (BitConverter.ToInt16(new byte[] { raw[5], raw[4] }, 0));
        }

        /// <summary>
        /// Returns the bytes of the packet encoded as follows:
        /// 0 - Header Byte 1
        /// 1 - Header Byte 2
        /// 2 - Source Address
        /// 3 - DestinationAddress
        /// 4 - Packet Length High
        /// 5 - Packet Length Low
        /// 6 - Checksum
        /// 7 - OpCode
        /// 8 - Argument 0 (Low byte)
        /// 9 - Argument 1 (High Byte)
        /// 10 - Argument ...
        /// N+1 - Argument N (Final byte in Packet)
        /// </summary>
        /// <returns>The packet bytes.</returns>
        public byte[] GetPacketBytes()
        {
            int argsLength = Arguments == null ? 0 : Arguments.Length;
            // The 1 is the command byte. OverheadSize is the 8 header bytes before the arguments
            // plus the 2 CRC bytes.
            int totalSize = argsLength + 1 + OverheadSize;

            // Whole 64-byte HID reports are needed to hold the frame. For example, 60 argument
            // bytes give totalSize 71, which is 1 full report plus a remainder, so 2 reports and a
            // 128-byte buffer.
            int hidWriteCount = (int)Math.Floor((double)totalSize / HTConstants.HidWriteSize);

            if (totalSize % HTConstants.HidWriteSize != 0)
            {
                hidWriteCount += 1;
            }

            byte[] data = new byte[HTConstants.HidWriteSize * hidWriteCount];
            data[0] = BOF1;
            data[1] = BOF2;
            data[2] = SourceAddress;
            data[3] = DestinationAddress;
            // The length field counts the command byte plus the arguments and is stored high byte
            // first. For example, 300 arguments give 301 = 0x012D, so byte 4 is 0x01 and byte 5 is
            // 0x2D.
            data[4] = (byte)((1 + argsLength >> 8) & 0xFF);
            data[5] = (byte)(1 + argsLength & 0xFF);
            // This must come after bytes 2 to 5 are written, because the check is their byte sum.
            data[6] = HeaderCheck(data);
            data[7] = (byte)Command;

            if (Arguments != null)
            {
                Buffer.BlockCopy(Arguments, 0, data, 8, Arguments.Length);
            }

            int crc = 0xffff;

            // The CRC covers the addresses, length, check, command and arguments, and excludes the
            // two BOF bytes. The loop stops just before the two CRC slots.
            for (int i = 2; i < argsLength + OverheadSize - 2; i++)
            {
                crc = (crc >> 8) ^ UtilityMethods.FCSTAB[(crc ^ data[i]) & 0xff];
            }

            crc = ~crc;
            // The CRC is stored low byte first, right after the last argument. Padding up to the
            // report size stays zero.
            data[argsLength + OverheadSize - 2] = (byte)(crc & 0xFF);
            data[argsLength + OverheadSize - 1] = (byte)((crc >> 8) & 0xFF);

            return data;
        }


        /// <summary>
        /// This is an 8-bit sum of the addresses and length bytes, wrapping modulo 256. For
        /// example, 0xFF + 0x01 + 0x00 + 0x05 = 0x105, which gives 0x05.
        /// </summary>
        private byte HeaderCheck(byte[] h)
        {
            if (h.Length < 6)
            {
                throw new IndexOutOfRangeException("Not enough space for Hobo Talk header");
            }

            return (byte)(h[2] + h[3] + h[4] + h[5]);
        }
    }
}
