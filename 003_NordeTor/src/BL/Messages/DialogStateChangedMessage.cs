/*
 * Dialog state that the sender fills after construction; every member is settable, and
 * IsInderminate starts true while Percentage starts at zero.
 */
using System;

namespace NordeTor.BL.Messages
{
    public class DialogStateChangedMessage : NordeTorMessage
    {
        public float Percentage { get; set; }
        public string Message { get; set; }
        public string Description { get; set; }
        public Guid ID { get; set; }
        public bool IsInderminate { get; set; } = true;

        public DialogStateChangedMessage()
        {
        }
    }
}
