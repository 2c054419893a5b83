using LorraVex.Common;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands
{
    /// <summary>
    /// Parses the 8-byte status reply; the command and sub-command bytes are parameters so
    /// CommandSTATUS64 can reuse this class.
    /// </summary>
    public class CommandSTATUS : UsbCommand
    {
        public CommandSTATUS(ILogger logger, byte commandByte = 0x02, byte subCommandByte = 0x02):base(logger, commandByte, subCommandByte)
        {
            CommandName = nameof(CommandSTATUS);

            _dataSizeNeeded = 8;
            IsReponseExpected = true;

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
        }

        public byte SFBits { get; set; }

        public uint DataFilePointer { get; set; }

        public ushort Interval { get; set; }

        public uint Delay { get; set; }

        public DeviceStatus DeviceStatus { get; set; }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // Byte 0 holds the state flags; the checks below test bits in priority order, so
                // if several are set, logging wins over delayed start, which wins over coupler
                // start.
                SFBits = (byte)UtilityMethods.ExtractInteger(
                    ((CommandResponse)commandResponse).ResponseData,
                    0, 1);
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
                else if ((SFBits & 0x08) != 0)
                {
                    DeviceStatus = DeviceStatus.AWAITING_COUPLER_START;
                }
                else    // Not currently logging, so we're stopped.
                {
                    DeviceStatus = DeviceStatus.STOPPED;
                }

                // Reply layout: byte 0 flags, bytes 1-2 data pointer, bytes 3-4 interval, bytes
                // 5-7 delay. The pointer here is only 16 bits wide.
                DataFilePointer = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 1, 2);
                Interval = (ushort)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 3, 2);
                // Delay is 24 bits, so its maximum is 16777215.
                Delay = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 5, 3);

                _logger.Information($"STATUS Command DeviceStatus = {DeviceStatus.ToString()}, DataFilePointer = {DataFilePointer}");

                return true;
            }
            return false;
        }
    }
}
