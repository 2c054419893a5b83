/*
 * Message type whose only content is a LoggertStateChangedEvent describing a logger state change.
 */
using LorraVex.Common;

namespace LorraVex.Devices.Connection
{
    public class LoggerStateChangedMessage : LorraVexMessege
    {
        public LoggertStateChangedEvent Event { get; set; }
    }
}
