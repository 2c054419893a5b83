using LorraVex.Common;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Utilities;
namespace LorraVex.Commands.USBCommands
{
    /// <summary>
    /// 64-byte status variant; fields sit two bytes later than in CommandSTATUS and the data
    /// pointer widens to 4 bytes.
    /// </summary>
    public class CommandSTATUS64 : CommandSTATUS
    {
        /// <summary>
        /// The base constructor sets an 8-byte response size, which is overwritten with 64 below.
        /// </summary>
        public CommandSTATUS64(ILogger logger) : base(logger, 0x04, 0X05)
        {
            CommandName = nameof(CommandSTATUS64);

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;

            _dataSizeNeeded = 64;
        }


        public bool IsWrapped { get; private set; }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // Flags are at byte 2 here, not byte 0 as in the 8-byte reply.
                SFBits = (byte)UtilityMethods.ExtractInteger(
                    ((CommandResponse)commandResponse).ResponseData,
                    2, 1);
                // These bits are part of the SFBits as mutually exclusive states for the device
                // SFBITS = 2 ACTIVBIT = Device is actively logging to flash, 
                // SFBITS = 4 DLSTBIT = Device is waiting to log after delay has expired, 
                // SFBITS = 8 BTCWBIT = Device is waiting for a coupler to start or stop the device
                // If none of these bits are set, the device is stopped
                if ((SFBits & 0x02) != 0)
                {
                    DeviceStatus = DeviceStatus.LOGGING;
                }
                else if ((SFBits & 0x04) != 0)
                {
                    DeviceStatus = DeviceStatus.AWAITING_DELAYED_START;
                }
                else if ((SFBits & 0x08) != 0) //get the Push Button start
                {
                    DeviceStatus = DeviceStatus.AWAITING_BUTTON_START;
                }
                else    // Not waiting for a push button press, so we're stopping.
                {
                    DeviceStatus = DeviceStatus.STOPPED;
                }

                // Layout: byte 2 flags, bytes 3-6 pointer, 7-8 interval, 9-11 delay, 12 wrap flag.
                DataFilePointer = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 3, 4);
                Interval = (ushort)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 7, 2);
                Delay = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 9, 3);
                // Only the value 1 counts as wrapped; any other byte reads as not wrapped.
                IsWrapped = UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 12, 1) == 1;

                _logger.Information($"{nameof(CommandSTATUS64)} Command DeviceStatus = {DeviceStatus.ToString()}, DataFilePointer = {DataFilePointer}");

                return true;
            }
            return false;
        }
    }
}
