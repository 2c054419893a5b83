/*
 * Builds a HoboTalk close request and interprets its reply. The constructor sets the addressing
 * and command fields before calling InitializeCommandBytes. ProcessCommandResults reads the first
 * response byte as the error code, and any code other than NO_ERROR turns an OK transfer into
 * STATUS_COMMAND_FAILED and returns false.
 */
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands.HoboTalkCommands
{
    public class CommandHTClose : HoboTalkUsbCommand
    {
        public CommandHTClose(ILogger logger, byte sourceAddress) : base(logger, 0x00, 7)
        {
            _dataSizeNeeded = 2;
            CommandName = "CommandHTClose";
            DestinationAddress = 0x00;
            SourceAddress = sourceAddress;
            Command = HoboTalk.HTCommand.CloseHTSys;

            CommandBytes = InitializeCommandBytes();
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var response = (CommandResponse)commandResponse;
            if (response.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                ErrorCode = response.ResponseData[0];
                if (ErrorCode != HoboTalk.ERROR_CODE.NO_ERROR)
                {
                    // Code 1 gets its own log text and every other failing code is logged with its
                    // number; both paths mark the response failed.
                    if (ErrorCode == 1)
                    {
                        _logger.Debug("HoboTalk Close failed, the device did not have access.");
                    }
                    else
                    {
                        _logger.Debug($"HoboTalk Close failed with unknown error code {ErrorCode}.");
                    }
                    response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
