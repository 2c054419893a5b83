/*
 * Sends the delay applied before a button-push start as a three-byte value. When the option is
 * disabled, the value 1 is sent instead.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSETBUTTONSTARTDELAY : BleCommand
    {
        public CommandSETBUTTONSTARTDELAY(Logs.ILogger logger, bool isButtonPushDelayStartOptionEnabled, uint delay) :
                      base(logger, 0x03, 0x17)
        {
            CommandName = "CommandSETBUTTONSTARTDELAY";

            CommandBytes = InitializeCommandBytes(8, true);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // write "1" for no button start delay, if disabled
            uint data = (!isButtonPushDelayStartOptionEnabled) ? 1 : delay;

            // 3 bytes of data
            CommandBytes[5] = (byte)((data >> 16) & (0xFF));
            // The value is written most significant byte first across bytes 5-7, so only its low
            // 24 bits are sent. A delay of 70000 (0x011170) goes out as 01 11 70, and a disabled
            // option goes out as 00 00 01.
            CommandBytes[6] = (byte)((data >> 8) & (0xFF));
            CommandBytes[7] = (byte)((data >> 0) & (0xFF));
        }

        public static string ParameterInfo()
        {
            return $"isButtonPushDelayStartOptionEnabled: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Boolean)}]\n" +
                $"delay: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]";
        }
    }
}
