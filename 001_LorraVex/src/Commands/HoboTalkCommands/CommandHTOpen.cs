/*
 * Opens a HoboTalk session with OpenHTSys, sending one argument byte that is 1 for a preemptive
 * open and 0 otherwise. On an OK transfer the reply's error code decides the result. NO_ERROR
 * stores the address byte from the reply in AssignedHoboTalkAddress and returns true, ERROR_ACCESS
 * becomes STATUS_DEVICE_BUSY, and every other code becomes STATUS_COMMAND_FAILED.
 */
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands.HoboTalkCommands
{
    public class CommandHTOpen : HoboTalkUsbCommand
    {
        /// <summary>
        /// Meaningful only after ProcessCommandResults has returned true; until then it stays 0.
        /// </summary>
        public byte AssignedHoboTalkAddress { get; private set; }

        public CommandHTOpen(ILogger logger, byte sourceAddress, bool preemptiveOpen = false) : base(logger, 0x00,5)
        {
            _dataSizeNeeded = 2;
            CommandName = "CommandHTOpen";
            DestinationAddress = 0;
            SourceAddress = sourceAddress;
            Command = HoboTalk.HTCommand.OpenHTSys;

            ArgumentBytes = new byte[] {preemptiveOpen ? (byte)1 : (byte)0  };

            CommandBytes = InitializeCommandBytes();

        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var response = (CommandResponse)commandResponse;

            if (response.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                var responseData = response.ResponseData;
                ErrorCode = responseData[(int)HoboTalk.DataLocations.HOBOTALK_ERROR_CODE]; //should be 0 if everythings fine.
                if (ErrorCode != HoboTalk.ERROR_CODE.NO_ERROR)
                {
                    _logger.Debug($"HoboTalk close failed with code {ErrorCode}: {ParseErrorCode()}");
                    // Access errors get their own status so a busy device can be told apart from
                    // other failures.
                    if (ErrorCode == HoboTalk.ERROR_CODE.ERROR_ACCESS)
                    {
                        response.CommandStatus = STATUS_CODES.STATUS_DEVICE_BUSY;
                    }
                    else
                    {
                        response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    }
                }
                else
                {
                    AssignedHoboTalkAddress = response.ResponseData[(int)HoboTalk.DataLocations.HOBOTALK_ADDRESS];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns ErrorCode into text for the debug log. NO_ERROR gives an empty string, and codes
        /// outside the listed cases give Unknown error code.
        /// </summary>
        private string ParseErrorCode()
        {
            string retVal = "";

            switch (ErrorCode)
            {
                case HoboTalk.ERROR_CODE.NO_ERROR:
                    retVal = "";
                    break;
                case HoboTalk.ERROR_CODE.ERROR_CGM_OFF:
                    retVal = "CGM is OFF";
                    break;
                case HoboTalk.ERROR_CODE.ERROR_CGM_NOT_MOUNTED:
                    retVal = "CGM is unresponsive";
                    break;
                case HoboTalk.ERROR_CODE.ERROR_CGM_NO_HOST:
                    retVal = "CGM is on but no host session";
                    break;
                case HoboTalk.ERROR_CODE.ERROR_HOST_NOT_NONE:
                    retVal = "CGM is on with active host session";
                    break;
                default:
                    retVal = "Unknown error code";
                    break;
            }

            return retVal;
        }
    }
}
