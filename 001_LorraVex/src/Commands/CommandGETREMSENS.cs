/*
 * Requests the remote sensor record and unpacks it into a model number, firmware version, serial
 * number, a 24-byte coefficient block and a calibration interval. The request holds only the
 * command and subcommand bytes. On an OK reply, ProcessCommandResults reads each field at a fixed
 * offset from the message data index. Any exception during those reads makes it return false, for
 * example BlockCopy throwing on a reply too short for the coefficient block.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    /// <summary>
    /// CommandGETREMSENS is responsible to read the sensor configuration connected to a logger
    /// </summary>
    public class CommandGETREMSENS : BleCommand
    {
        /// <summary>
        /// Calibration coefficients
        /// </summary>
        public byte[] Coefficients { get; private set; }
        /// <summary>
        /// Model number of the connected sensor.
        /// </summary>
        public UInt16 ModelNumber { get; private set; }
        /// <summary>
        /// Firmware Version
        /// </summary>
        public UInt16 FirmwareVersion { get; private set; }
        /// <summary>
        /// Serial Number
        /// </summary>
        public UInt32 SerialNumber { get; private set; }
        /// <summary>
        /// Calibration interval date.
        /// </summary>
        public uint CalibrationDateInterval { get; private set; }

        /// <summary>
        /// Constructor to set the data size needed and command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandGETREMSENS(ILogger logger)
            : base(logger, 4, 7)
        {
            CommandName = nameof(CommandGETREMSENS);
            _dataSizeNeeded = 41;
            CommandBytes = InitializeCommandBytes(METADATA.COMM_BYTE_SIZE_ON_TWO_BYTES);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                _logger.Verbose($"{nameof(CommandGETREMSENS)}.{nameof(ProcessCommandResults)}: Data " + UtilityMethods.ByteArrayToHexString(((commandResponse) as CommandResponse).ResponseData));
                // Allocated before the reads, so a failed parse still leaves a zero-filled 24-byte
                // array rather than null.
                Coefficients = new Byte[24];
                try
                {
                    // Offsets from the message data index: model at 0 and firmware at 2, serial at
                    // 4 to 7, coefficients at 8 to 31, and calibration interval at 32 to 35, which
                    // is 36 bytes in all.
                    ModelNumber = UtilityMethods.ConvertBytesToUInt16(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA);
                    FirmwareVersion = UtilityMethods.ConvertBytesToUInt16(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA + 2);
                    SerialNumber = UtilityMethods.ConvertBytesToUInt32(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA + 4);
                    Buffer.BlockCopy(((commandResponse) as CommandResponse).ResponseData, METADATA.COMM_BYTE_INDEX_MESSAGE_DATA + 8, Coefficients, 0, 24);
                    CalibrationDateInterval = UtilityMethods.ConvertBytesToUInt32(((commandResponse) as CommandResponse).ResponseData, 32 + METADATA.COMM_BYTE_INDEX_MESSAGE_DATA);
                }
                catch (Exception e)
                {
                    _logger.Verbose($"{nameof(CommandGETREMSENS)}.{nameof(ProcessCommandResults)}: Exception thrown: " + e.Message);
                    // Fields assigned before the failing read keep their new values, even though
                    // false is returned.
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
