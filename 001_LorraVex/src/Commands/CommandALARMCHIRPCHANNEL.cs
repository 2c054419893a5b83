/*
 * Builds the request bytes for an alarm chirp on one channel. The action sets byte 5, followed by
 * the channel byte and three bytes of a fixed time value. ParameterInfo only describes the
 * constructor inputs as text.
 */
using System;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandALARMCHIRPCHANNEL : BleCommand
    {
        public enum CommandAction
        {
            Configure,
            Read,
            Stop
        }

        public CommandALARMCHIRPCHANNEL(ILogger logger, CommandAction commandAction, bool isAlarmOn, int channelNumber) : base(logger, 3, 32)
        {
            CommandName = "CommandALARMCHIRPCHANNEL";
            // The 7 data bytes span indices 3 to 9, and every one of them is written below.
            CommandBytes = InitializeCommandBytes(7, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // Configure sends 1 or 0 depending on isAlarmOn, Read sends 2 and Stop sends 3, so
            // isAlarmOn matters only for Configure.
            switch (commandAction)
            {
                case CommandAction.Configure:
                    CommandBytes[5] = isAlarmOn ? (byte)0x01 : (byte)0x00;
                    break;
                case CommandAction.Read:
                    CommandBytes[5] = (byte)0x02;
                    break;
                case CommandAction.Stop:
                    CommandBytes[5] = (byte)0x03;
                    break;
            }
            // The cast keeps only the low 8 bits, so channel 300 goes out as 44.
            CommandBytes[6] = (byte)channelNumber;
            // 60 * 7 * 24 is 10080, which the shifts below write to bytes 7 to 9 as 0x00, 0x27,
            // 0x60.
            ushort timeUTC = (ushort)(60 * 7 * 24);
            CommandBytes[7] = (byte)((timeUTC >> 16) & 0xFF);
            CommandBytes[8] = (byte)((timeUTC >> 8) & 0xFF);
            CommandBytes[9] = (byte)(timeUTC & 0xFF);
        }

        public static string ParameterInfo()
        {
            return $"CommandAction=[Read/0: 'while reading', Configure/1 : 'while configuring', Stop/2 : 'while stopping']," +
                    $" \nIsAlarmOn: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Boolean)}]," +
                    $" \nChannelNumber: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]";

        }
    }
}
