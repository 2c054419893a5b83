/*
 * Base class for device commands. It holds the command and subcommand bytes, the logger, a
 * three-byte overhead, a 20-second timeout and the expected response size. Subclasses fill in
 * CommandBytes and may override ProcessCommandResults.
 */
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class DeviceCommand : IDeviceCommand
    {
        #region IDeviceCommand members
        public byte[] CommandBytes { get; protected set; }
        public byte[] ArgumentBytes { get; protected set; }
        public string CommandName { get; protected set; }
        public float CommandTimeOut { get; protected set; }
        public bool ArgumentsNeedsDelay { get; protected set; }
        public bool IsArguementPacketResponseExpected { get; protected set; }
        public bool IsReponseExpected { get; protected set; }
        #endregion

        /// <summary>
        /// Zero unless a subclass sets it; GetExpectedResponseSize returns it unchanged.
        /// </summary>
        protected int _dataSizeNeeded;
        protected int _overheadLength;
        public byte CommandByte { get; protected set; }
        public byte SubCommandByte { get; protected set; }

        protected readonly ILogger _logger;
        public DeviceCommand(ILogger logger, byte commandByte, byte subCommandByte)
        {
            this._logger = logger;
            this._overheadLength = 3;
            this.CommandByte = commandByte;
            this.SubCommandByte = subCommandByte;
            this.CommandTimeOut = 20.0f;    //using 20s in this.
        }

        public int GetExpectedResponseSize()
        {
            return this._dataSizeNeeded;
        }

        /// <summary>
        /// The default accepts any response without inspecting it.
        /// </summary>
        public virtual bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return true;
        }

    }
}
