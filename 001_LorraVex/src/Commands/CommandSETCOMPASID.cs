/*
 * Sends the list of compatible sensor IDs for one channel. The frame holds the channel number, the
 * count, and then one byte per ID starting at byte 7, so its length grows with the list.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSETCOMPASID : BleCommand
    {
        public CommandSETCOMPASID(Logs.ILogger logger, int channelNumber, int[] compatibleSID) :
                      base(logger, 0x05, 0x27)
        {
            CommandName = "CommandSETCOMPASID";

            // The length is four fixed bytes (command, sub-command, channel, count) plus one per
            // ID. For IDs {3, 7} it is 6.
            int len = 4 + compatibleSID.Length;

            CommandBytes = InitializeCommandBytes(len, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // byte.Parse on the decimal text throws OverflowException if the channel number, the
            // count or any ID lies outside 0-255. Such values are rejected instead of wrapping.
            CommandBytes[5] = byte.Parse(channelNumber.ToString());
            CommandBytes[6] = byte.Parse(compatibleSID.Length.ToString());
            int j = 7;
            string sids = "";
            foreach(int sid in compatibleSID)
            {
                sids += $"{sid},";
                CommandBytes[j] = byte.Parse(sid.ToString());
                j += 1;
            }
            _logger.Debug($"{CommandName}: Mode = {channelNumber}, compatible sids = {sids}");
        }
        /// <summary>
        /// Returns the parameter info
        /// </summary>
        /// <returns></returns>
        public static string ParameterInfo()
        {
            return $"channelNumber : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\n" +
                $"compatibleSID: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32Array)}]";
        }
    }
}
