/*
 * Sends BLE command 144, sub-command 17, whose payload is an arbitrary byte array copied after the
 * header. It marks the reply as failed when the reply's result code is not zero.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETPARAMS : BleCommand
    {
        public CommandSETPARAMS(ILogger logger, byte[] argumentBytes) : base(logger, 144, 17)
        {
            CommandName = "CommandSETPARAMS";

            // The size comes from argumentBytes, so for an empty array the copy loop below writes
            // nothing.
            CommandBytes = InitializeCommandBytes(argumentBytes.Count() + 2);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // Argument byte i goes to index 5 + i, so three argument bytes land at 5, 6 and 7.
            var index = 5;
            for(var i = 0; i < argumentBytes.Count(); i++)
            {
                CommandBytes[index] = argumentBytes[i];
                index++;
            }
        }
        public static string ParameterInfo()
        {
            return "argumentBytes: [" + UtilityMethods.GetParameterTypeInfo (PropertyValueType.ByteStream) + "]";
        }
           
        /// <summary>
        /// The status is changed on the response object itself, so callers that read the response
        /// afterwards see the failure. The cast requires the object to be a CommandResponse.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            //byte[3] of response data is CommandRC, which should always be 0.
            if(commandResponse.CommandStatus == STATUS_CODES.STATUS_OK && commandResponse.ResponseData[3] != 0)
            {
                ((CommandResponse)commandResponse).CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
            }
            return false;
        }

    }
}
