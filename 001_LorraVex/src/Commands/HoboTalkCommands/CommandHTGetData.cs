/*
 * Sends GetHTDAT over HoboTalk and scans the reply for the module block whose type number equals
 * CGMMCode, taking StationType from that block's type code. ProcessCommandResults returns true
 * only when such a block is found in an error-free reply. A null reply or a HoboTalk error code
 * marks the response failed. An error-free reply with no matching block leaves StationType
 * unchanged and returns false.
 */
using LorraVex.Common;
using LorraVex.HoboTalk;
using LorraVex.Logs;

namespace LorraVex.Commands.HoboTalkCommands
{
    public class CommandHTGetData : HoboTalkUsbCommand
    {
        private static byte CGMMCode = 0x05;

        public RXStationType StationType { get; private set; }

        /// <summary>
        /// Holds the last reply buffer; only ProcessCommandResults reads it.
        /// </summary>
        private byte[] responseData; 
        public CommandHTGetData(ILogger logger, byte sourceAddress) : base(logger, 0x00,0x03)
        {
            CommandName = "HoboTalkGetHTData";
            DestinationAddress = 0;
            SourceAddress = sourceAddress;
            Command = HTCommand.GetHTDAT;
            StationType = RXStationType.None;

            _dataSizeNeeded = (int)HoboTalk.ResponseLength.GET_HT_DATA;

            CommandBytes = InitializeCommandBytes();

        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {

            var response = (CommandResponse)commandResponse;

            
            if (response.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                responseData = response.ResponseData;
                
                // should have 4 bytes for each modules and 1 byte for the parity Byte at start.
                if (responseData == null)
                {
                    _logger.Debug($"HoboTalk Get HT Data returned no data.");
                    response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    return false;
                }

                ErrorCode = responseData[(int)DataLocations.HOBOTALK_ERROR_CODE];
                if (ErrorCode != HoboTalk.ERROR_CODE.NO_ERROR)
                {
                    _logger.Debug($"HoboTalk Get HT Data failed with code {ErrorCode}");
                    response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                }
                else
                {
                    // Blocks are four bytes long, starting at index 1 after the leading byte, and
                    // the bound i + 4 <= Length skips a trailing partial block. For a 9-byte reply
                    // the blocks are bytes 1-4 and 5-8, and i = 9 ends the loop.
                    for (int i = 1 ; i + 4 <= responseData.Length; i += 4)
                    {
                        //examine each 4 byte block.
                        if (responseData[i + (int)DataLocations.HOBOTALK_TYPE_NUMBER] == CGMMCode)
                        {
                            // found the right module
                            StationType = (RXStationType)responseData[i + (int)DataLocations.HOBOTALK_TYPE_CODE];
                            _logger.Information($"Found RX Station type {StationType}: {StationTypeName()}");
                            return true;
                        }
                    }
                    _logger.Debug("No CGMM information in Get HT Data return");
                  }

            }
            return false;
        }
        /// <summary>
        /// Maps StationType to a display name for the log line. Values outside the four named cases
        /// read as Unknown.
        /// </summary>
        private string StationTypeName()
        {
            string stationName = "";
            switch (StationType)
            {
                case RXStationType.None: stationName = "None"; break;
                case RXStationType.Cell: stationName = "Cellular";  break;
                case RXStationType.Ethernet: stationName = "Ethernet"; break;
                case RXStationType.Wifi: stationName = "Wifi"; break;
                default: stationName = "Unknown"; break;
            }
            return stationName;
        }
    }
}
