/*
 * Empty message that LoggerStateMachine.ResetState publishes after it moves the machine to a
 * different state.
 */
using LorraVex.Common;

namespace LorraVex.Devices.Connection
{
    public class LoggerStateMachineInitialisedMessage : LorraVexMessege
    {
    }
}
