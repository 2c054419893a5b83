/*
 * Requests system identification over HoboTalk with GetSYSID. From an error-free reply of at least
 * ResponseLength.GET_SYS_ID bytes it fills FirmwareVersion, HardwareVersion and SerialNumber. The
 * reply is kept in _responseData so the three private parsers can read their fixed offsets from
 * DataLocations. A HoboTalk error code marks the response failed and a short reply marks it
 * STATUS_UNEXPECTED_HOBOTALK_RESPONSE; both return false and leave the properties unchanged.
 */
using System;
using System.Text;
using LorraVex.Common;
using LorraVex.HoboTalk;
using LorraVex.Logs;

namespace LorraVex.Commands.HoboTalkCommands
{
    public class CommandHTGetSysId : HoboTalkUsbCommand, IDeviceCommand
    {
        public string FirmwareVersion { get; private set; }

        public string HardwareVersion { get; private set; }

        public int SerialNumber { get; private set; }

        /// <summary>
        /// Set by ProcessCommandResults before any parser runs. The parsers rely on it being
        /// non-null and long enough.
        /// </summary>
        private byte[] _responseData;

        public CommandHTGetSysId(ILogger logger, byte sourceAddress) : base(logger, 0x00,1)
        {
            _dataSizeNeeded = 64;

            CommandName = nameof(CommandHTGetSysId);
            DestinationAddress = 0;
            SourceAddress = sourceAddress;
            Command = HTCommand.GetSYSID;

            CommandBytes = InitializeCommandBytes();
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var response = (CommandResponse)commandResponse;

            if (response.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                _responseData = response.ResponseData;
                
                ErrorCode = _responseData[(int)DataLocations.HOBOTALK_ERROR_CODE];
                
                if (ErrorCode != HoboTalk.ERROR_CODE.NO_ERROR)
                {
                    response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    _logger.Debug($"Response is HoboTalk error code {ErrorCode}");
                }
                else if (_responseData.Length < (int)HoboTalk.ResponseLength.GET_SYS_ID)
                {
                    // We don't have enough information in the response packet.
                    response.CommandStatus = STATUS_CODES.STATUS_UNEXPECTED_HOBOTALK_RESPONSE;
                    _logger.Debug($"Get_SysId response has insufficient length. Expected 31 bytes but recieved {_responseData.Length}");
                }
                else
                {
                    FirmwareVersion = ParseFirmwareVersion();
                    HardwareVersion = ParseHardwareVersion();
                    SerialNumber = ParseSerialNumber();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the six bytes at HOBOTALK_FM_VERSION as ASCII, and any padding bytes stay in the
        /// returned string.
        /// </summary>
        private string ParseFirmwareVersion()
        {
            var fmBuffer = new byte[6];
            Array.Copy(_responseData, (int)HoboTalk.DataLocations.HOBOTALK_FM_VERSION, fmBuffer, 0, fmBuffer.Length);
            return Encoding.ASCII.GetString(fmBuffer);
        }

        private string ParseHardwareVersion()
        {
            var hwBuffer = new byte[6];
            Array.Copy(_responseData, (int)HoboTalk.DataLocations.HOBOTALK_HW_VERSION, hwBuffer, 0, hwBuffer.Length);
            return Encoding.ASCII.GetString(hwBuffer);
        }

        /// <summary>
        /// Reverses the four bytes at HOBOTALK_SERIAL_NUMBER before BitConverter.ToInt32, so on a
        /// little-endian host the field is read most significant byte first. For example, bytes 00
        /// 00 01 02 give 258.
        /// </summary>
        private int ParseSerialNumber()
        {
            var snBuffer = new byte[] { _responseData[(int)HoboTalk.DataLocations.HOBOTALK_SERIAL_NUMBER + 3], _responseData[(int)HoboTalk.DataLocations.HOBOTALK_SERIAL_NUMBER + 2], _responseData[(int)HoboTalk.DataLocations.HOBOTALK_SERIAL_NUMBER + 1], _responseData[(int)HoboTalk.DataLocations.HOBOTALK_SERIAL_NUMBER] };
            return BitConverter.ToInt32(snBuffer, 0);
        }
    }
}
