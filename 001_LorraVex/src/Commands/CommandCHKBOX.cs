/*
 * Builds the daily check request, where byte 4 selects set config, get config, insert check or
 * change time, and byte 4 takes that code instead of SubCommandByte. The constructor keeps the
 * subcommand so that ProcessCommandResults decodes reply data only for get config with an OK
 * status. Every other case just reports the status.
 */
using System;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.States;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandCHKBOX : BleCommand
    {
        private readonly CHKBOXSubcommand _subCommand;
        /// <summary>
        /// Stays null until an OK get config reply is parsed, and a later failure leaves the
        /// previous object in place.
        /// </summary>
        public IDailyCheckStatus DailyCheckStatus;

        public CommandCHKBOX(ILogger logger, CHKBOXSubcommand subCommand, bool enable, DailyCheckType checkFunction, uint timeToMidnight) : base(logger, 13, 0x06)
        {
            CommandName = "CHKBOX";
            // Eleven data bytes cover indices 3 to 13. Set config, the longest layout, writes up
            // to index 10.
            int DataLength = 5 + 6;

            _subCommand = subCommand;

            CommandBytes = InitializeCommandBytes(DataLength, true);
            CommandBytes[3] = CommandByte;
            // Converted once and used by set config and change time. Get config and insert check
            // send only the subcommand byte.
            byte[] midnightByte = UtilityMethods.ConvertUnsignedIntegerToBytes(timeToMidnight);

            switch (subCommand)
            {
                case CHKBOXSubcommand.CHKBOXSubcommandSetConfig:
                    {
                        CommandBytes[4] = 0x00;
                        CommandBytes[5] = enable ? (byte)1 : (byte)0;
                        // Never is checked next so it overrides the 2 this line sets for anything
                        // other than OnceDaily.
                        CommandBytes[6] = checkFunction == DailyCheckType.OnceDaily ? (byte)1 : (byte)2;
                        // The resulting byte 6 is 1 for OnceDaily, 0 for Never and 2 for any other
                        // type.
                        if (checkFunction == DailyCheckType.Never)
                        {
                            CommandBytes[6] = 0;                            
                        }
                        // Set config puts the four time bytes at 7 to 10. Change time puts the
                        // same bytes at 5 to 8, because it has no enable or type byte before them.
                        CommandBytes[7] = midnightByte[0];
                        CommandBytes[8] = midnightByte[1];
                        CommandBytes[9] = midnightByte[2];
                        CommandBytes[10] = midnightByte[3];
                    }
                    break;
                case CHKBOXSubcommand.CHKBOXSubcommandGetConfig:
                    {
                        CommandBytes[4] = 0x01;
                    }
                    break;
                case CHKBOXSubcommand.CHKBOXSubcommandInsertCheck:
                    {
                        CommandBytes[4] = 0x02;
                    }
                    break;
                case CHKBOXSubcommand.CHKBOXSubcommandChangeTime:
                    {
                        CommandBytes[4] = 0x03;
                        CommandBytes[5] = midnightByte[0];
                        CommandBytes[6] = midnightByte[1];
                        CommandBytes[7] = midnightByte[2];
                        CommandBytes[8] = midnightByte[3];
                    }
                    break;
            }
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var rs = (CommandResponse)commandResponse;
            if (rs.CommandStatus == STATUS_CODES.STATUS_OK && _subCommand == CHKBOXSubcommand.CHKBOXSubcommandGetConfig)
            {
                var dataIndex = 2;
                var chkVersionBuffer = new Byte[2];
                // Reply byte 2 is the enable flag, and only the value 1 counts as enabled. Only
                // the first of the two buffer bytes is filled.
                Array.ConstrainedCopy(rs.ResponseData, dataIndex, chkVersionBuffer, 0, 1);
                bool isDailyCheckEnabled = chkVersionBuffer[0] == 0x01;

                dataIndex = dataIndex + 1;

                // Reply byte 3 holds two 4-bit fields read with GetXBits at bit offsets 24 and 28.
                // The first field holds the completion flags and the second holds the check type.
                var chkConfigValue = UtilityMethods.GetXBits(rs.ResponseData, dataIndex * 8, 4);

                // Bit 1 of the flag field, as Get1Bit numbers it, marks the first check, and bit 0
                // marks the second.
                bool isFirstCheckCompleted = Convert.ToBoolean(UtilityMethods.Get1Bit(Convert.ToByte(chkConfigValue), 1));
                bool isSecondCheckCompleted = Convert.ToBoolean(UtilityMethods.Get1Bit(Convert.ToByte(chkConfigValue), 0));

                DailyCheckType checkFunction = (DailyCheckType)UtilityMethods.GetXBits(rs.ResponseData, (dataIndex * 8) + 4, 4);
                dataIndex = dataIndex + 1;

                chkVersionBuffer = new Byte[4];
                Array.ConstrainedCopy(rs.ResponseData, dataIndex, chkVersionBuffer, 0, 4);
                // Bytes 4 to 7 hold the seconds to midnight. The reply must therefore have at
                // least 8 bytes, or ConstrainedCopy throws, and nothing here catches it.
                uint secondsToMidnight = UtilityMethods.ConvertBytesToUInt32(chkVersionBuffer, 0);

                bool canPerformCheck;
                // A twice-daily check with 50000 seconds to midnight is more than half a day away,
                // so it depends on the first check. With 30000 seconds it depends on the second.
                // OnceDaily always uses the first check, and any other type follows the same
                // half-day split.
                if (checkFunction == DailyCheckType.OnceDaily)
                {
                    canPerformCheck = !isFirstCheckCompleted;
                }
                else if (secondsToMidnight > 43200)//.5 * 60 * 60 * 24
                {
                    canPerformCheck = !isFirstCheckCompleted;
                }
                else
                {
                    canPerformCheck = !isSecondCheckCompleted;
                }

                DailyCheckStatus = new DailyCheckStatus()
                {
                    IsDailyCheckEnabled = isDailyCheckEnabled,
                    IsFirstCheckCompleted = isFirstCheckCompleted,
                    IsSecondCheckCompleted = isSecondCheckCompleted,
                    CheckFunction = checkFunction,
                    SecondsToMidnight = secondsToMidnight,
                    CanPerformCheck = canPerformCheck
                };
            }
            return (rs.CommandStatus == Common.STATUS_CODES.STATUS_OK);
        }

        public static string ParameterInfo()
        {
            return $"CHKBOXSubcommand=[CHKBOXSubcommandSetConfig/0: 'set config', CHKBOXSubcommandGetConfig/1 : 'get config', CHKBOXSubcommandInsertCheck/2 : 'Insert Check', CHKBOXSubcommandChangeTime/3 : 'change time']," +
                    $" \nenable: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Boolean)}]," +
                    $" \nChkBoxCheckFunction: [CHKBOXCheckFunctionNull/0: 'None',CHKBOXCheckFunction24Hour/1: 'Once Daily Check',CHKBOXCheckFunction12Hour/2: 'Twice Daily Check']" +
                    $"\ntimeToMidnight:[{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt32)}]";
        }
    }
}
