/*
 * Requests shuttle status over USB. On an OK reply it turns the raw value at offset 1 into a
 * battery voltage and a percentage through ShuttleXfer.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Common.Sensors.Xfer.USBXfer;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands
{
    public class CommandSHUTTLESTATUS : UsbCommand
    {

        public CommandSHUTTLESTATUS(ILogger logger) : base(logger, 0x02, 0x02)
        {
            CommandName = nameof(CommandSHUTTLESTATUS);

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
        }

        public double BatteryVoltage { get; set; }
        public double BatteryPercentage { get; set; }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var byResponseData = (commandResponse as CommandResponse).ResponseData;

            // The raw reply is logged before the status check, so failed replies are logged too.
            _logger.Verbose("CommandSHUTTLESTATUS.ProcessCommandResults: Data " + UtilityMethods.ByteArrayToHexString(byResponseData));

            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                var transferObj = new ShuttleXfer();

                // DataRawToReal gets no extra context (null), and the percentage is derived from
                // the converted voltage, not from the raw value.
                int iBatteryRaw = (int)UtilityMethods.ExtractInteger(byResponseData, 1, 1);
                BatteryVoltage = transferObj.DataRawToReal(iBatteryRaw, null);
                BatteryPercentage = transferObj.GetRealValueAsPercentage(BatteryVoltage);
            }

            // Returns true only when the device reported no error and the battery values were read.
            return ((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK;
        }
    }
}
