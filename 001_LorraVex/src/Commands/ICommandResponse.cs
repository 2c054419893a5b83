namespace LorraVex.Commands
{
    using LorraVex.Common;

    /// <summary>
    /// The result of one command as the transports hand it to the command: the reply bytes, how many
    /// of them were received, and the status.
    /// </summary>
    public interface ICommandResponse
    {
        byte[] ResponseData { get; set; }

        int ResponseLength { get; set; }

        STATUS_CODES CommandStatus { get; set; }
    }
}
