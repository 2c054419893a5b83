/*
 * Builds gateway command 128, sub-command 16, which carries one chunk of raw data with its packet
 * index and length. The constructor lays out the bytes once. ProcessCommandResults then reads the
 * gateway's response code out of the device's reply.
 */
using System;
using System.Linq;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSETDATA : GatewayDeviceCommand
    {
        public CommandSETDATA(ILogger logger, byte[] data, int packetIndex) : base(logger,128,16)
        {
            CommandName = "CommandSETDATA";

            CommandBytes = InitializeCommandBytes(6 + data.Length);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // Both casts keep only the low 16 bits. A packetIndex of 65537 goes out as 1, and a
            // chunk of 40000 bytes reports a length of -25536.
            var cycleBytes = UtilityMethods.ConvertShortToBytes((Int16)packetIndex);
            var lengthBytes = UtilityMethods.ConvertShortToBytes((Int16)data.Length);
            CommandBytes[5] = cycleBytes[0];
            CommandBytes[6] = cycleBytes[1];
            CommandBytes[7] = lengthBytes[0];
            CommandBytes[8] = lengthBytes[1];

            // The index sits at 5–6 and the length at 7–8, so the payload starts at index 9.
            Array.ConstrainedCopy(data, 0, CommandBytes, 9, data.Length);
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {            
            if(commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                try
                {
                        // Only reply bytes 2 to 5 are decoded. An exception while decoding is
                        // logged and gives false, and a non-OK status also gives false.
                        GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception exc)
                {
                    _logger.Debug("CommandSETDATA.ProcessCommandResults: Error while setting the SSID "+exc.ToString()+" "+exc.StackTrace);
                    return false;
                }

                return true;
            }
            return false;
        }
        public static string ParameterInfo()
        {
            return "data : [" + UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.ByteStream) + "]" +
            "\npacketIndex : [" + UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int64)+"]";
        }
    }
}
