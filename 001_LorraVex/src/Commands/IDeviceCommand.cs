namespace LorraVex.Commands
{
    /// <summary>
    /// Common shape for commands over any transport; CommandBytes is CommandByte followed by
    /// SubCommandByte.
    /// </summary>
    public interface IDeviceCommand
    {
        byte CommandByte { get; }

        byte SubCommandByte { get; }

        /// <summary>
        /// Command bytes comprise of CommandByte + SubCommandByte.
        /// </summary>
        byte[] CommandBytes { get; }

        byte[] ArgumentBytes { get; }

        string CommandName { get; }

        /// <summary>
        /// A float, so fractional timeouts are allowed.
        /// </summary>
        float CommandTimeOut { get; }

        bool ArgumentsNeedsDelay { get; }

        bool IsArguementPacketResponseExpected { get; }

        /// <summary>
        /// To denote whether response is expected for a command.
        /// i.e Start & stop command on UX90 doesn't needs command response from the device.
        /// </summary>
        bool IsReponseExpected { get; }

        /// <summary>
        /// Process command results. On a supported device for the given command
        /// the response is processed in this Method.
        /// Derives class use this Method to extract data from the device.
        /// </summary>
        /// <param name="commandResponse">Command response.</param>
        bool ProcessCommandResults(ICommandResponse commandResponse);

        /// <summary>
        /// Size the transport waits for before calling ProcessCommandResults.
        /// </summary>
        int GetExpectedResponseSize();
    }
}
