/*
 * Reads the device's event status as four 16-bit words: status bits, their sub-codes, fire bits
 * and their sub-codes. The constructor only frames the request. ProcessCommandResults fills the
 * four properties in order from one reply.
 */
using LorraVex.Common;
using LorraVex.Logs;
using static LorraVex.Utilities.UtilityMethods;

namespace LorraVex.Commands
{
    public class CommandEVENTST : BleCommand
    {
        /// <summary>
        /// The words are only assigned on success, so after a failed read they keep their earlier
        /// values.
        /// </summary>
        public short StatBits { get; private set; }
        public short StatBitsSubCodes { get; private set; }
        public short FireBits { get; private set; }
        public short FireBitsSubCodes { get; private set; }

        public CommandEVENTST(ILogger logger) : base(logger, 0x02, 0x03)
        {
            CommandName = "CommandEVENTST";
            CommandBytes = InitializeCommandBytes(0x08, true);
            CommandBytes[0x03] = CommandByte;
            CommandBytes[0x04] = SubCommandByte;
        }

        /// <summary>
        /// An error status leaves the words unread, and a reply shorter than 8 bytes, which cannot
        /// fill all four words, fails the command.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                return false;
            if (commandResponse.ResponseLength < 8)
            {
                commandResponse.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                return false;
            }
            // Each word is read little-endian and cast to short, so the high bit makes it
            // negative. For example, bytes 0x01 0x80 give 0x8001, which becomes -32767.
            StatBits = (short)ExtractIntegerLittleEndian(commandResponse.ResponseData, 0, SIZE_OF_INT16);
            StatBitsSubCodes = (short)ExtractIntegerLittleEndian(commandResponse.ResponseData, 2, SIZE_OF_INT16);
            FireBits = (short)ExtractIntegerLittleEndian(commandResponse.ResponseData, 4, SIZE_OF_INT16);
            FireBitsSubCodes = (short)ExtractIntegerLittleEndian(commandResponse.ResponseData, 6, SIZE_OF_INT16);
            return true;
        }
    }
}
