/*
 * Extends a device command with an AdditionalRead flag.
 */
namespace LorraVex.Commands
{
    public interface IUsbCommand : IDeviceCommand
    {
        bool AdditionalRead { get; }
    }
}
