using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands
{
    /// <summary>
    /// Base for 8-byte USB commands; the expected response size defaults to 8 and subclasses widen
    /// it.
    /// </summary>
    public class UsbCommand : DeviceCommand, IUsbCommand, IDeviceCommand
    {
        //
        // Summary:
        //     Flag specifying whether there is more data to read and the command will need
        //     to be sent again
        public bool AdditionalRead { get; protected set; }

        public UsbCommand(ILogger logger, byte commandByte, byte subCommandByte):base(logger, commandByte, subCommandByte)
        {
            _dataSizeNeeded = 8;
        }

        /// <summary>
        /// Virtual so subclasses can supply a different buffer; this default is zero-filled, so
        /// unset bytes go out as 0.
        /// </summary>
        protected virtual byte[] InitializeCommandBytes(int length)
        {
            return new byte[length];
        }
    }
}
