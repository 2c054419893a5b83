/*
 * Reads the device's alarm-state flags as a raw byte array. The caller chooses how many bytes to
 * take, and they are read starting at offset 2 of the reply.
 */
using LorraVex.Logs;
using System;

namespace LorraVex.Commands
{
    public class CommandGETALARMSTATE : BleCommand
    {
        public byte[] Flags { get; set; }
        /// <summary>
        /// The number of flag bytes to copy, fixed at construction.
        /// </summary>
        private readonly int _size;

        public CommandGETALARMSTATE(ILogger logger, int size) : base(logger, 0x02, 0x0C)
        {
            CommandName = "CommandGETALARMSTATE";
            CommandBytes = InitializeCommandBytes(0x08, true);
            CommandBytes[0x03] = CommandByte;
            CommandBytes[0x04] = SubCommandByte;
            _size = size;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                // A new array on every OK reply. On failure, Flags keeps its old contents.
                Flags = new byte[_size];
                // ConstrainedCopy throws if the reply holds fewer than 2 + _size bytes.
                Array.ConstrainedCopy(commandResponse.ResponseData, 0x02, Flags, 0x00, Flags.Length);
                return true;
            }

            return false;
        }
    }
}
