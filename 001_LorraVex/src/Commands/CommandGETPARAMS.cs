/*
 * Reads a list of named parameters for one channel or for the device itself. The constructor turns
 * each name into a two-byte ID through ParameterInfo and writes the channel, the count and the IDs
 * into the request. ProcessCommandResults then walks the reply in eight-byte entries until it has
 * stored as many parameters as were requested. Each one goes under its name, with its channel byte
 * and decoded value. The requested count is the only state the two steps share.
 */
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Commands
{
    /// <summary>
    /// CommandGETPARAMS is responsible to read the configuration of the root server device or child 
    /// </summary>
    public class CommandGETPARAMS : BleCommand
    {
        /// <summary>
        /// The count of IDs written into the request; the reply loop stops once this many
        /// parameters have been stored.
        /// </summary>
        private readonly byte _noOfParamsRequested;
        /// <summary>
        /// Parameters - contains the parameters read from the device.
        /// </summary>
        public Dictionary<string, Tuple<byte, Object>> Parameters { get; private set; }

        /// <summary>
        /// CommandGETPARAMS object is used to request the channel configuration of the child device
        /// or the device configuration of the root server. Pass the params to be read and corresponding channel/sensor number.
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="channelNumber">The channel / sensor number for which data has to be read. To read the device configuration pass -1 </param>
        /// <param name="paramsKey">The ordered list of parameters to be read.</param>
        public CommandGETPARAMS(ILogger logger, Int16 channelNumber, params string[] paramsKey) :
            base(logger, COMMAND_BYTES.GROUP_COMM_FRONT_BYTE, COMMAND_BYTES.SUB_COMM_BYTE_GETPARAM)
        {
            CommandName = nameof(CommandGETPARAMS);
            byte[] temp = UtilityMethods.ConvertShortToBytes(channelNumber);
            // A channel equal to the device-parameters constant is sent as 0xFF 0xFF in place of
            // its converted bytes.
            if (channelNumber == METADATA.COMM_BYTE_CH_NUMBER_FOR_DEVICE_PARAMS)
                temp = new byte[] { 0xFF, 0xFF };
            byte[] array = new byte[paramsKey.Length * METADATA.COMM_BYTE_SIZE_ON_TWO_BYTES];
            for (int i = 0; i < paramsKey.Length; i++)
            {
                // Each ID takes two bytes at offset i*2, in the order the names were given, so two
                // names fill a four-byte array.
                Array.Copy(UtilityMethods.ConvertUShortToBytes(ParameterInfo.GetParameterID(paramsKey[i])), 0, array, i * 2, 2);
            }
            // The frame holds the ID bytes plus the three-byte and two-byte size constants. The
            // channel goes at index 5, the count at index 7, and the IDs fill the tail of the
            // frame.
            CommandBytes = InitializeCommandBytes(array.Length + METADATA.COMM_BYTE_SIZE_ON_THREE_BYTES + METADATA.COMM_BYTE_SIZE_ON_TWO_BYTES);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
            Array.Copy(temp, 0, CommandBytes, 5, METADATA.COMM_BYTE_SIZE_ON_TWO_BYTES);
            // The count is the ID byte length halved, so two names store 2. The byte cast wraps if
            // more than 255 names are passed.
            CommandBytes[7] = _noOfParamsRequested = (byte)(array.Length / 2);
            Array.Copy(array, 0, CommandBytes, CommandBytes.Length - array.Length, array.Length);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // Besides an OK status, the reply byte at index 3 must be zero; any other value marks
            // the command failed.
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK
                && ((CommandResponse)commandResponse).ResponseData[3] == 0x00)
            {
                Parameters = new Dictionary<string, Tuple<byte, object>>();
                var parameterMap = ParameterInfo.GetParameterMappings();

                // Entries start at index 4. Each is a two-byte ID, a channel byte, a type byte and
                // a four-byte value slot, so entries begin at 4, 12, 20 and so on.
                int index = 4;
                while (Parameters.Count < _noOfParamsRequested)
                {
                    ushort metaParameterID = UtilityMethods.ConvertBytesToUInt16(((CommandResponse)commandResponse).ResponseData, index);
                    // First throws if the reply carries an ID with no mapping, and nothing in this
                    // method catches it.
                    ParameterMetadata parameterMetadata = parameterMap.Values.First(x => x.ID == metaParameterID);

                    index += 2;

                    byte channelID = ((CommandResponse)commandResponse).ResponseData[index];
                    index += 1;

                    byte dataType = ((CommandResponse)commandResponse).ResponseData[index];
                    index += 1;

                    // A type byte that disagrees with the mapped type fails the whole command.
                    // Parameters keeps only the entries read before it.
                    if (dataType != (byte) parameterMetadata.ParameterType)
                    {
                        ((CommandResponse)commandResponse).CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                        return false;
                    }

                    Object paramValue = null;

                    try
                    {
                        switch ((ParameterType)dataType)
                        {
                            case ParameterType.UInt32:
                                paramValue = UtilityMethods.ConvertBytesToUInt32(((CommandResponse)commandResponse).ResponseData, index);
                                break;
                            case ParameterType.Int32:
                                paramValue = UtilityMethods.ConvertBytesToInt32(((CommandResponse)commandResponse).ResponseData, index);
                                break;
                            case ParameterType.Float:
                                paramValue = UtilityMethods.ConvertToFloat(((CommandResponse)commandResponse).ResponseData, index);
                                break;
                            case ParameterType.Double:
                                paramValue = UtilityMethods.ConvertBytesToDouble(((CommandResponse)commandResponse).ResponseData, index);
                                break;
                            // Boolean leaves the value null. Unknown types and conversion
                            // exceptions both store float.NaN.
                            case ParameterType.Boolean:
                                break;
                            default:
                                paramValue = float.NaN;
                                break;
                        }
                    }
                    catch
                    {
                        _logger.Error("Incorrect parameter type provided from API. Parameter type is - " + dataType.ToString("X2"));
                        paramValue = float.NaN;
                    }
                    // The index moves four bytes for every type, whatever the decoder read.
                    index += 4;

                    // Dictionary Add throws if two entries resolve to the same parameter name.
                    Parameters.Add(ParameterInfo.GetParameterName(metaParameterID), new Tuple<byte, Object>(channelID, paramValue));
                }
                return true;
            }
            else
            {
                ((CommandResponse)commandResponse).CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                return false;
            }
        }
    }
}
