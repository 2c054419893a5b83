/*
 * A USB command that carries HoboTalk source and destination address bytes and an HTCommand.
 */
namespace LorraVex.Commands
{
    using LorraVex.HoboTalk;

    public interface IHoboTalkUsbCommand : IUsbCommand, IDeviceCommand
    {
        byte SourceAddress { get; }

        byte DestinationAddress { get; }

        HTCommand Command { get; }
    }
}
