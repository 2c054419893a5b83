/*
 * Builds a raw command buffer from a command name and a text argument; the passkey command is the
 * only one handled.
 */
using System;
using System.Text;

namespace LorraVex.Commands
{
    public class OutboundCommands
    {
        static int COMMAND_OVERHEAD_LENGTH = 6;
        /// <summary>
        /// Allocates length + 5 bytes. Bytes 0 and 1 are set to 1, byte 2 to the length truncated
        /// to a byte, and bytes 3 and 4 to the command and subcommand.
        /// </summary>
        private static byte[] setupCommand(int length, byte command, byte subCommand)
        {
            var buf = new byte[length + 5];
            buf[0] = 1;
            buf[1] = 1;
            buf[2] = (byte)(length);
            buf[3] = command;
            buf[4] = subCommand;
            return buf;
        }
        /// <summary>
        /// Any name other than PASSKEY returns null. For the argument "1234", the length is 11,
        /// giving a 16-byte buffer with 0x01 at offset 5 and the ASCII text at offsets 6 to 9; the
        /// rest stays zero.
        /// </summary>
        public static byte[] constructCommand(String commandName, string argument)
        {
            switch (commandName)
            {
                case "PASSKEY":
                    {
                        //length of the command, single byte
                        var buf = setupCommand(COMMAND_OVERHEAD_LENGTH + 1 + argument.Length, 0x05, 0x1C);

                        buf[5] = 0x01;
                        Array.Copy(Encoding.ASCII.GetBytes(argument), 0, buf, 6, argument.Length);
                        return buf;
                    }
                default:
                    return null;
            }
        }
    }
}
