/*
 * Launch progress stored in one byte: Complete is 0 and InProgress is 1.
 */
namespace LorraVex.Commands.USBCommands
{
    public enum LaunchState : byte {
        Complete,
        InProgress
    }
}
